/*
 * A frame display of a list of records with a current one: the base of U20Dis and W20Dis.
 * Derived displays fill names, colors and extends in draw_init; draw_finish lays the legend of
 * names into rcNames, where a click makes that record current. The range providers fit the
 * whole run(s) or scale to the second-highest peak, for U20 chromatograms and W20 spectra.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Common.Data;

namespace Common.Display
{
    public class ListDis : FrameDis
    {
        /// <summary>Legend texts, colours and record states, one per item, filled by draw_init.</summary>
        public string[] names = new string[0];
        /// <summary>Screen boxes of the legend entries of the last draw (empty when no legend).</summary>
        public RectangleF[] rcNames = new RectangleF[0];
        public Color[] colors = new Color[0];
        /// <summary>Record states; a state of 1 (new, not from disk) is marked "*" in the legend.</summary>
        public int[] extends = new int[0];
        public Color bkGndColor = Color.Gray;
        public int CurIndex = 0;

        /// <summary>Raised with the new current item when the current item changes.</summary>
        public event SelectionChanged OnSelectChanged;

        public ListDis(Control control) : base(control)
        {
        }

        public virtual object CurItem { get { return RetItem(CurIndex); } }
        public virtual int Count { get { return 0; } }
        public virtual object RetItem(int index) { return null; }
        /// <summary>Removes item index and returns the new current index.</summary>
        protected virtual int CloseItem(int index) { return CurIndex; }

        public void SelectChanged()
        {
            if (OnSelectChanged != null) OnSelectChanged(CurItem);
        }

        #region Legend

        /// <summary>
        /// With two or more names, stacks them at the top right of the plot, each behind a short
        /// line in its colour, and boxes the current one.
        /// </summary>
        protected override void draw_finish()
        {
            base.draw_finish();
            rcNames = new RectangleF[names.Length < 2 ? 0 : names.Length];
            float top = frmRC.Top + 3;
            for (int i = 0; i < rcNames.Length; i++)
            {
                string text = names[i] + (i < extends.Length && extends[i] == 1 ? " *" : "");
                SizeF sz = g.MeasureString(text, opt.Font);
                RectangleF rc = new RectangleF(frmRC.Right - sz.Width - 24, top, sz.Width + 20, sz.Height);
                Color color = i < colors.Length ? colors[i] : frmColor;
                sb.Color = opt.BackColor;
                g.FillRectangle(sb, rc);
                pen.Color = sb.Color = color;
                pen.DashStyle = DashStyle.Solid;
                g.DrawLine(pen, rc.Left + 2, rc.Top + rc.Height / 2, rc.Left + 16, rc.Top + rc.Height / 2);
                g.DrawString(text, opt.Font, sb, rc.Left + 18, rc.Top);
                if (i == CurIndex) g.DrawRectangle(pen, rc.X, rc.Y, rc.Width, rc.Height);
                rcNames[i] = rc;
                top += sz.Height + 1;
            }
        }

        /// <summary>Index of the legend entry under pt, or -1.</summary>
        public int NameAt(Point pt)
        {
            for (int i = 0; i < rcNames.Length; i++)
                if (rcNames[i].Contains(pt)) return i;
            return -1;
        }

        /// <summary>A hand over a legend entry; the frame then neither zooms nor pans.</summary>
        public override void MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.None)
                ctrl.Cursor = NameAt(e.Location) >= 0 ? Cursors.Hand : Cursors.Default;
            base.MouseMove(sender, e);
        }

        /// <summary>A left click on a legend entry makes its item current.</summary>
        public override void MouseClick(object sender, MouseEventArgs e)
        {
            base.MouseClick(sender, e);
            int i = NameAt(e.Location);
            if (e.Button != MouseButtons.Left || i < 0 || i == CurIndex || i >= Count) return;
            CurIndex = i;
            SelectChanged();
            ctrl.Invalidate();
        }

        #endregion

        #region Ranges

        public override DisLg DisLgAll1st() { return disLg1st(false, true); }
        public override DisLg DisLgAll2nd() { return disLg2nd(false, true); }
        public override DisLg DisLgCur1st() { return disLg1st(true, true); }
        public override DisLg DisLgCur2nd() { return disLg2nd(true, true); }

        /// <summary>
        /// The range showing the whole run of the current item (current) or of all items; the y
        /// range is fitted only when y is true, otherwise it keeps the current one. Null when no
        /// item has data.
        /// </summary>
        protected DisLg disLg1st(bool current, bool y)
        {
            return range(current, y, false);
        }

        /// <summary>
        /// Like disLg1st, but the top of the y range is the second-highest peak, so the smaller
        /// peaks fill the frame; with fewer than two peaks it is the top of the data.
        /// </summary>
        protected DisLg disLg2nd(bool current, bool y)
        {
            return range(current, y, true);
        }

        private DisLg range(bool current, bool y, bool second)
        {
            float x0 = float.MaxValue, x1 = float.MinValue, y0 = float.MaxValue, y1 = float.MinValue;
            bool any = false;
            for (int i = 0; i < Count; i++)
            {
                if (current && i != CurIndex) continue;
                float a, b, lo, hi, top2;
                if (!extent(RetItem(i), out a, out b, out lo, out hi, out top2)) continue;
                any = true;
                x0 = Math.Min(x0, a);
                x1 = Math.Max(x1, b);
                y0 = Math.Min(y0, lo);
                y1 = Math.Max(y1, second && top2 > lo ? top2 : hi);
            }
            if (!any) return null;
            DisLg lg = disChain.Current != null ? disChain.Current.Clone() : new DisLg(true);
            lg.xFrom = x0;
            lg.xTo = x1;
            if (y)
            {
                float span = y1 > y0 ? y1 - y0 : 1;
                lg.yFrom = y0 - span * 0.05f;
                lg.yTo = y1 + span * 0.1f;
            }
            return lg;
        }

        /// <summary>
        /// The x span, the lowest and highest value and the second-highest peak (MinValue when
        /// there are fewer than two peaks) of a U20 run or a W20 scan; false when it has no data.
        /// </summary>
        private static bool extent(object item, out float x0, out float x1, out float lo, out float hi, out float top2)
        {
            x0 = x1 = lo = hi = 0;
            top2 = float.MinValue;
            U20 u20 = item as U20;
            if (u20 != null && u20.analyse != null)
            {
                List<float> v = u20.analyse.smooth.Count != 0 ? u20.analyse.smooth : u20.ordinate_values;
                float f = u20.analyse.Freq60;
                if (v.Count == 0 || f <= 0) return false;
                lo = hi = v[0];
                foreach (float a in v) { lo = Math.Min(lo, a); hi = Math.Max(hi, a); }
                x1 = v.Count / f;
                float top1 = float.MinValue;
                foreach (U2000.analysis.peak p in u20.analyse.mpeaks)
                    rank(p.pkv.Y, ref top1, ref top2);
                return true;
            }
            W20 w20 = item as W20;
            if (w20 == null || w20.curve.dots.Count < 2) return false;
            List<PointF> dots = w20.curve.dots;
            x0 = Math.Min(dots[0].X, dots[dots.Count - 1].X);
            x1 = Math.Max(dots[0].X, dots[dots.Count - 1].X);
            lo = w20.curve.minV;
            hi = w20.curve.maxV;
            top2 = secondTop(dots, (hi - lo) / 20);
            return true;
        }

        /// <summary>Keeps the highest and second-highest of the values passed in.</summary>
        private static void rank(float v, ref float top1, ref float top2)
        {
            if (v > top1) { top2 = top1; top1 = v; }
            else if (v > top2) top2 = v;
        }

        /// <summary>
        /// Second-highest top of a scan: a top counts once the values fall more than thr below
        /// it, and the next can start only after they rise more than thr above the valley.
        /// </summary>
        private static float secondTop(List<PointF> dots, float thr)
        {
            float top1 = float.MinValue, top2 = float.MinValue;
            float top = dots[0].Y, low = dots[0].Y;
            bool rising = true;
            foreach (PointF d in dots)
            {
                if (rising)
                {
                    if (d.Y > top) top = d.Y;
                    else if (d.Y < top - thr) { rank(top, ref top1, ref top2); rising = false; low = d.Y; }
                }
                else if (d.Y < low) low = d.Y;
                else if (d.Y > low + thr) { rising = true; top = d.Y; }
            }
            if (rising && top > low + thr) rank(top, ref top1, ref top2);
            return top2;
        }

        #endregion
    }
}
