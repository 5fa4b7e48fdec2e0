/*
 * Owner-draws a drop-down list whose items appear as sample lines. An item's dash style comes from
 * its position through retStyle, not from its text, and retIndex maps a style back to a position
 * for selection.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Common
{
    public class LineStyleBox : ComboBox
    {
        SolidBrush sbBack = new SolidBrush(Color.White);
        Pen pen = new Pen(Color.Black);

        public LineStyleBox()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            sbBack.Color = Color.White;
            pen.Color = Color.Black;
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected || (e.State & DrawItemState.HotLight) == DrawItemState.HotLight)
            {
                sbBack.Color = Color.LightBlue;
                pen.Color = Color.White;
            }
            e.Graphics.FillRectangle(sbBack, e.Bounds);
            Point p1 = e.Bounds.Location; p1.X += 5; p1.Y += e.Bounds.Height / 2;
            // The line runs from 5 pixels in to 15 pixels short of the item width, at mid height.
            Point p2 = p1; p2.X = e.Bounds.Width - 15;
            pen.DashStyle = this.retStyle(e.Index);
            e.Graphics.DrawLine(pen, p1, p2);
        }
        /// <summary>
        /// Positions 0 to 4 give Solid, Dash, Dot, DashDot and DashDotDot; any other index,
        /// including -1 drawn for an empty box, gives Dot.
        /// </summary>
        public DashStyle retStyle(int index)
        {
            switch (index)
            {
                case 0: return DashStyle.Solid;
                case 1: return DashStyle.Dash;
                case 2: return DashStyle.Dot;
                case 3: return DashStyle.DashDot;
                case 4: return DashStyle.DashDotDot;
                default: return DashStyle.Dot;
            }
        }
        /// <summary>
        /// Inverse of retStyle; Custom returns -1, which as a SelectedIndex clears the selection.
        /// </summary>
        public int retIndex(DashStyle dashStyle)
        {
            switch (dashStyle)
            {
                case DashStyle.Solid: return 0;
                case DashStyle.Dash: return 1;
                case DashStyle.Dot: return 2;
                case DashStyle.DashDot: return 3;
                case DashStyle.DashDotDot: return 4;
                default: return -1;
            }
        }
    }
}
