/*
 * The display of wavelength scans (W20): the spectrum counterpart of U20Dis.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Common.Data;

namespace Common.Display
{
    public class W20Dis : ListDis
    {
        List<W20> w20s = new List<W20>();

        public W20Dis(Control control) : base(control)
        {
        }

        public void AppendW20(params W20[] items) { throw new NotImplementedException(); }
        public void DeleteW20(W20 w20) { throw new NotImplementedException(); }
        public void ClearItems() { throw new NotImplementedException(); }

        public override int Count { get { return w20s.Count; } }
        public override object RetItem(int index) { return index >= 0 && index < w20s.Count ? w20s[index] : null; }
    }
}
