/*
 * A double-buffered picture box that hands painting, mouse and resize events to its U20Dis,
 * passing itself as the sender. Mouse and resize events reach dis before the base raises them to
 * other handlers, while painting runs the base Paint event first and lets dis draw last.
 */
using System;
using System.Windows.Forms;

namespace Common
{
    public class DisplayBox : PictureBox
    {
        public DisplayBox() : base()
        {
            this.DoubleBuffered = true;
            // dis is created here with this box and is used by every override, so it must stay
            // non-null.
            this.dis = new Display.U20Dis(this);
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
        /// 实时曲线图形
        /// </summary>
        public Display.U20Dis dis;
    }
}
