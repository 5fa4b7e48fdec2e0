/*
 * A frame display of a list of records with a current one: the base of U20Dis and W20Dis.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common.Display
{
    public class ListDis : FrameDis
    {
        public string[] names = new string[0];
        public RectangleF[] rcNames = new RectangleF[0];
        public Color[] colors = new Color[0];
        public int[] extends = new int[0];
        public Color bkGndColor = Color.Gray;
        public int CurIndex = 0;

        public event EventHandler OnSelectChanged;

        public ListDis(Control control) : base(control)
        {
        }

        public virtual object CurItem { get { return RetItem(CurIndex); } }
        public virtual int Count { get { return 0; } }
        public virtual object RetItem(int index) { return null; }
        protected virtual int CloseItem(int index) { return CurIndex; }

        public void SelectChanged()
        {
            if (OnSelectChanged != null) OnSelectChanged(this, EventArgs.Empty);
        }

        protected DisLg disLg1st(bool current, bool y)
        {
            throw new NotImplementedException();
        }

        protected DisLg disLg2nd(bool current, bool y)
        {
            throw new NotImplementedException();
        }
    }
}
