/*
 * An internal double-buffered picture box whose FuncDis draws after the base paint; LinkFunc only
 * forwards a compound setup to it and returns its string.
 */
using System.Windows.Forms;

namespace Common
{
    class FuncBox : PictureBox
    {
        public string LinkFunc(MethodUC.Compounds calib, U2000.calibrate.Cmpd cmpd)
        {
            return dis.LinkFunc(calib, cmpd);
        }
        public FuncBox() : base()
        {
            this.DoubleBuffered = true;
            dis = new Display.FuncDis(this);
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            dis.Paint(this, pe);
        }

        Display.FuncDis dis;
    }
}
