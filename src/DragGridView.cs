/*
 * Lets the user reorder rows by dragging a selection within the grid. A press on an already
 * selected row defers the base mouse-down so the multi-row selection survives. A left-button move
 * then starts DoDragDrop with the selected rows. Drag-over tracks the target row in hover and
 * repaints it with a hatched marker, and the drop moves the rows before that target. srows, hover
 * and lstHover carry the state between these handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Common
{
    public class DragGridView : DataGridView
    {
        private bool draging;
        private DataGridViewSelectedRowCollection srows = null;
        private int hover = -1;
        private int lstHover;
        private Pen pen;
        public DragGridView() : base()
        {
            HatchBrush hb = new HatchBrush(HatchStyle.Percent50, Color.Black, Color.White);
            pen = new Pen(hb);
            pen.Width = 5;
        }
        private IndexComparer ic;
        protected override void OnMouseDown(MouseEventArgs e)
        {
            System.Windows.Forms.DataGridView.HitTestInfo hti = HitTest(e.X,e.Y);
            int r = hti.RowIndex;
            // draging is set only when pressing on a selected row; base.OnMouseDown is then
            // skipped, so base handling cannot change the selection before the drag starts.
            if (0<=r && r < this.RowCount) draging = this.Rows[r].Selected;
            else draging = false;
            if (r < 0) ClearSelection();
            if (!draging) base.OnMouseDown(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Replays the skipped mouse-down, so a press and release without dragging still
            // selects the clicked row as usual.
            if (draging) base.OnMouseDown(e);
            base.OnMouseUp(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!draging) return;
            if (e.Button == MouseButtons.Left)
            {
                if (srows == null)
                {
                    DataGridView.HitTestInfo hti = HitTest(e.X, e.Y);
                    srows = null;
                    if (hti.RowIndex >= 0 && SelectedRows.Count > 0)
                        srows = SelectedRows;
                }
                if (srows != null)
                {
                    // DoDragDrop blocks until the drop ends; however it ends, the captured rows
                    // and the marker are cleared, so the next drag takes the selection of then.
                    DoDragDrop(srows, DragDropEffects.Move);
                    srows = null;
                    if (0 <= hover && hover < RowCount) InvalidateRow(hover);
                    hover = lstHover = -1;
                }
            }
        }
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);

            if (!drgevent.Data.GetDataPresent(typeof(DataGridViewSelectedRowCollection)))
            {
                drgevent.Effect = DragDropEffects.None;
            }
            else
            {
                // Drag coordinates arrive in screen space. Hovering over one of the dragged rows,
                // or rows dragged from another grid, counts as no target, and only the old and new hover rows are repainted to move
                // the marker.
                Point p = PointToClient(new Point(drgevent.X, drgevent.Y));
                DataGridView.HitTestInfo hti = HitTest(p.X, p.Y);
                hover = hti.RowIndex;
                if (hover == -1)
                {
                    if (lstHover != -1) InvalidateRow(lstHover);
                }
                else if (hover != lstHover) if (srows == null || srows.Contains(Rows[hover]))
                    {
                        hover = -1;
                        if (lstHover != -1) InvalidateRow(lstHover);
                    }
                    else
                    {
                        if (lstHover != -1) InvalidateRow(lstHover);
                        if (hover != -1) InvalidateRow(hover);
                    }
                lstHover = hover;
                drgevent.Effect = DragDropEffects.Move;
            }
        }
        protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e)
        {
            base.OnRowPostPaint(e);
            if (hover != e.RowIndex) return;
            Point l1 = e.RowBounds.Location; l1.Y += 5;
            Point l2 = l1;
            // The marker spans the row header plus every visible column; for example, a header of
            // 41 and two visible columns of 100 end it at x 241.
            int w = (RowHeadersVisible) ? RowHeadersWidth : 0;
            for (int k = 0; k < ColumnCount; k++) if (Columns[k].Visible) w += Columns[k].Width;
            l2.X = w;
            e.Graphics.DrawLine(pen, l1, l2);
        }
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            Type gt = typeof(DataGridViewSelectedRowCollection);
            if (!drgevent.Data.GetDataPresent(gt)) return;
            object o = drgevent.Data.GetData(gt);
            if (o == null) return;
            DataGridViewSelectedRowCollection dragRows = o as DataGridViewSelectedRowCollection;
            // Only drops carrying as many rows as this grid captured, onto a tracked target row,
            // are handled.
            if (dragRows.Count == 0 || srows == null ||
            dragRows.Count != srows.Count ||
            hover == -1) return;
            DataGridViewRow[] rs = new DataGridViewRow[dragRows.Count];
            for (int k = 0; k < dragRows.Count; k++) rs[k] = dragRows[k];
            if (ic == null) ic = new IndexComparer();
            // Sorting by current index keeps the moved rows in their on-screen order, whatever
            // order the selection collection lists them in.
            Array.Sort<DataGridViewRow>(rs, ic);
            Point p = PointToClient(new Point(drgevent.X, drgevent.Y));
            DataGridView.HitTestInfo hti;
            hti = HitTest(p.X, p.Y);
            int hoverIndex = hti.RowIndex;
            if (hoverIndex < 0)
            {
                foreach (DataGridViewRow dr in rs)
                {
                    // Moves the rows to the end in index order; Rows.Remove and Rows.Add need a
                    // grid without a DataSource.
                    Rows.Remove(dr);
                    Rows.Add(dr);
                }
            }
            else
            {
                if (Rows[hoverIndex].Selected) return;
                DataGridViewRow hoverRow = Rows[hoverIndex];
                foreach (DataGridViewRow dr in rs) Rows.Remove(dr);
                // The target's index is read again after removal, because removing rows above it
                // shifts it. For example, rows 0 to 5 with 1 and 2 dropped on row 4 become
                // 0,3,1,2,4,5.
                hoverIndex = hoverRow.Index;
                for (int k = 0; k < rs.Length; k++) Rows.Insert(hoverIndex + k, rs[k]);
            }
            ClearSelection();
            // Reselects the moved rows so they can be dragged again.
            foreach (DataGridViewRow dr in rs) dr.Selected = true;
        }
        private class IndexComparer : IComparer<DataGridViewRow>
        {
            public int Compare(DataGridViewRow row1, DataGridViewRow row2)
            {
                return row1.Index.CompareTo(row2.Index);
            }
        }
    }
}
