/*
 * A double-buffered picture box that hands painting, mouse and resize events to a W20Dis, in the
 * same order as the real-time display box. dis handles input before the base raises the events,
 * and draws after the base Paint event.
 */
using System;
using System.Windows.Forms;

namespace Common
{
    public class WaveScanBox : PictureBox
    {
        public WaveScanBox() : base()
        {
            this.DoubleBuffered = true;
            this.dis = new Display.W20Dis(this);
            // Starts the view with an x range from 200 to 800 and a zero z range, placed into
            // disChain through Replace.
            Display.DisLg dlg = new Display.DisLg(true);
            dlg.xFrom = 200; dlg.xTo = 800; dlg.zFrom = dlg.zTo = 0;
            dis.disChain.Replace(dlg, true);
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            dis.Paint(this, pe);
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            dis.MouseClick(this, e);
            base.OnMouseClick(e);
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            dis.MouseDoubleClick(this, e);
            base.OnMouseDoubleClick(e);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            dis.MouseDown(this, e);
            base.OnMouseDown(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            dis.MouseMove(this, e);
            base.OnMouseMove(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            dis.MouseUp(this, e);
            base.OnMouseUp(e);
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            dis.SizeChanged(this, e);
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// 波长扫描图形
        /// </summary>
        public Display.W20Dis dis;
    }
}
