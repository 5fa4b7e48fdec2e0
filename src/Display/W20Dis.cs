/*
 * The display of wavelength scans (W20): the spectrum counterpart of U20Dis. Each scan gets a
 * colour of its own from opt.Colors and is drawn through W20.Draw over a wavelength axis, on a
 * control (WaveScanBox) or, with no control, for print (Printer.SpecGraph). unitY is set by
 * DisW20UC.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Common.Data;

namespace Common.Display
{
    public class W20Dis : ListDis
    {
        List<W20> w20s = new List<W20>();

        /// <summary>Scans are compared in colour by default; the print path sets Single itself.</summary>
        public W20Dis(Control control) : base(control)
        {
            Single = false;
            txtX = "Wavelength";
            unitX = "[nm]";
        }

        /// <summary>
        /// Appends the scans (a scan already shown, or one with the same file, is replaced) and
        /// makes the last one current; when that one has data the range is fitted to all scans.
        /// </summary>
        public void AppendW20(params W20[] items)
        {
            object old = CurItem;
            foreach (W20 w20 in items)
            {
                if (w20 == null) continue;
                w20s.RemoveAll(w => w == w20 || (!string.IsNullOrEmpty(w.fullname) && w.fullname == w20.fullname));
                w20.SiglColor = w20.IsBkGnd ? bkGndColor : opt.ForeColor;
                Color color = opt.Colors[w20s.Count % opt.Colors.Length];
                foreach (Color c in opt.Colors)
                    if (!w20s.Exists(w => w.MultiColor == c)) { color = c; break; }
                w20.MultiColor = color;
                w20s.Add(w20);
                CurIndex = w20s.Count - 1;
            }
            if (CurItem == old) return;
            if ((CurItem as W20).curve.dots.Count >= 2) disChain.Append(DisLgAll1st());
            if (ctrl != null) ctrl.Invalidate();
            SelectChanged();
        }

        /// <summary>Removes the scan; the current scan stays current when another one goes.</summary>
        public void DeleteW20(W20 w20)
        {
            int i = w20s.IndexOf(w20);
            if (i < 0) return;
            object old = CurItem;
            w20s.RemoveAt(i);
            if (i < CurIndex || CurIndex >= w20s.Count) CurIndex--;
            if (ctrl != null) ctrl.Invalidate();
            if (CurItem != old) SelectChanged();
        }

        public void ClearItems()
        {
            if (w20s.Count == 0) return;
            w20s.Clear();
            CurIndex = 0;
            SelectChanged();
            if (ctrl != null) ctrl.Invalidate();
        }

        public override int Count { get { return w20s.Count; } }
        public override object RetItem(int index) { return index >= 0 && index < w20s.Count ? w20s[index] : null; }

        protected override void draw_init()
        {
            base.draw_init();
            names = new string[w20s.Count];
            colors = new Color[w20s.Count];
            extends = new int[w20s.Count];
            for (int i = 0; i < w20s.Count; i++)
            {
                names[i] = w20s[i].name;
                colors[i] = Single ? w20s[i].SiglColor : w20s[i].MultiColor;
                extends[i] = w20s[i].state;
            }
        }

        /// <summary>The current scan is drawn last, so its labels lie on top.</summary>
        protected override void draw_context()
        {
            base.draw_context();
            for (int i = 0; i < w20s.Count; i++)
                if (i != CurIndex) w20s[i].Draw(this, false, w20s.Count);
            W20 cur = CurItem as W20;
            if (cur != null) cur.Draw(this, true, w20s.Count);
        }
    }
}
