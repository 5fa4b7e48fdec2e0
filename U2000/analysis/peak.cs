/*
 * One detected peak: its points in logical coordinates (minutes, signal), baseline and signal
 * runs, area and height, width construction points and the results the data layer fills in.
 */
using System;
using System.Drawing;
using U2000.calibrate;

namespace U2000.analysis
{
    public class peak
    {
        /// <summary>A custom result column's value.</summary>
        public class Custom
        {
            public float value = float.NaN;
        }

        protected analyse analyse;

        public PointF pf1v, pf2v, n1v, n2v, pkv, bk1v, bk2v;
        public PointF wthL, wthR, wthLb, wthRb;
        public PointF wthL1t, wthL1b, wthR1t, wthR1b, wthL1bb, wthL1tt, wthR1bb, wthR1tt;
        /// <summary>Baseline and signal from sample pf1 on.</summary>
        public float[] bs = new float[0], vs = new float[0];
        public int pf1;
        public bool selected;
        public bool Positive;
        public string name = "", manu_name, GroupName = "";
        public float area, height, areaPer, heightPer, amount = float.NaN, amountPer = float.NaN;
        public Custom[] customs = new Custom[] { new Custom(), new Custom(), new Custom(), new Custom() };
        /// <summary>Peak width (minutes) as the last Widths call made it, and the width at half height.</summary>
        public float Width = float.NaN, HalfWidth = float.NaN;
        /// <summary>Signal to noise: height over the baseline noise around the peak.</summary>
        public float SN = float.NaN;
        /// <summary>Tailing factor at 5% of the height.</summary>
        public float TailF = float.NaN;
        /// <summary>
        /// Column results that the record's Calculate fills from its Calcu settings: capacity
        /// factor, theoretical plates, plate height and resolution from the peak before.
        /// </summary>
        public float Capacity = float.NaN, Plates = float.NaN, HETP = float.NaN, Resolution = float.NaN;
        public Cmpd cmpd;
        /// <summary>Position of the peak in the result list, -1 when not listed.</summary>
        public int rindex = -1;

        public peak(analyse analyse, bool positive)
        {
            this.analyse = analyse;
            this.Positive = positive;
        }

        /// <summary>Sample index of the apex.</summary>
        internal int npk;
        /// <summary>Sample index of the last sample of the peak.</summary>
        internal int pf2n { get { return pf1 + vs.Length - 1; } }

        /// <summary>
        /// Makes the width construction points and Width: style 0 (WidthStyle.General) at
        /// percent of the height, style 1 (Tangent) by the tangents at the inflection points,
        /// their crossings with the baseline (Width runs between these) and the line at percent
        /// of the height.
        /// </summary>
        public void Widths(int style, float percent)
        {
            float p = percent / 100;
            if (style == WidthStyle.Tangent)
            {
                Tangent(-1, p, out wthL, out wthLb, out wthL1t, out wthL1b, out wthL1tt, out wthL1bb);
                Tangent(1, p, out wthR, out wthRb, out wthR1t, out wthR1b, out wthR1tt, out wthR1bb);
                Width = wthRb.X - wthLb.X;
                return;
            }
            float tl = Cross(-1, p), tr = Cross(1, p);
            wthL = At(tl, p * height); wthLb = At(tl, 0);
            wthR = At(tr, p * height); wthRb = At(tr, 0);
            Width = tr - tl;
        }

        /// <summary>
        /// Takes samples n1..n2 of the smoothed signal as the peak's signal run and the straight
        /// line through the anchors b1, b2 as its baseline.
        /// </summary>
        internal void Set(int n1, int n2, PointF b1, PointF b2)
        {
            pf1 = n1; bk1v = b1; bk2v = b2;
            vs = new float[n2 - n1 + 1]; bs = new float[vs.Length];
            for (int i = 0; i < vs.Length; i++)
            {
                vs[i] = analyse.smooth[n1 + i];
                bs[i] = Base((n1 + i) / analyse.Freq60);
            }
        }

        /// <summary>
        /// Takes the rider r (a peak on this one's tail or front) under this peak: the peak
        /// stretches over r and its signal there is r's baseline (tangent skim).
        /// </summary>
        internal void Ride(peak r)
        {
            float[] v = vs; int o = pf1;
            Set(Math.Min(pf1, r.pf1), Math.Max(pf2n, r.pf2n), bk1v, bk2v);
            Array.Copy(v, 0, vs, o - pf1, v.Length);
            for (int i = r.pf1; i <= r.pf2n; i++) vs[i - pf1] = r.bs[i - r.pf1];
            Calc();
        }

        /// <summary>
        /// Computes the points, apex, height and area (magnitudes, signal by seconds), half width,
        /// tailing factor and the width at half height from vs and bs.
        /// </summary>
        internal void Calc()
        {
            int last = vs.Length - 1, top = 0;
            pf1v = analyse.RetDot(pf1); pf2v = analyse.RetDot(pf1 + last);
            n1v = new PointF(pf1v.X, bs[0]); n2v = new PointF(pf2v.X, bs[last]);
            double sum = 0;
            for (int i = 0; i <= last; i++)
            {
                if (Y(i) > Y(top)) top = i;
                if (i > 0) sum += (Y(i) + Y(i - 1)) / 2;
            }
            area = (float)(sum / analyse.argu.freq);
            npk = pf1 + top;
            height = Y(top);
            pkv = new PointF(npk / analyse.Freq60, vs[top]);
            HalfWidth = Cross(1, 0.5f) - Cross(-1, 0.5f);
            float a = pkv.X - Cross(-1, 0.05f), b = Cross(1, 0.05f) - pkv.X;
            TailF = a > 0 ? (a + b) / (2 * a) : float.NaN;
            Widths(WidthStyle.General, 50);
        }

        /// <summary>Baseline value at time t (minutes): the line through bk1v and bk2v.</summary>
        internal float Base(float t)
        {
            if (bk2v.X == bk1v.X) return bk1v.Y;
            return bk1v.Y + (bk2v.Y - bk1v.Y) * (t - bk1v.X) / (bk2v.X - bk1v.X);
        }

        /// <summary>Signal above the baseline at run index i, in the peak's direction.</summary>
        private float Y(int i)
        {
            return Positive ? vs[i] - bs[i] : bs[i] - vs[i];
        }

        /// <summary>The point at time t lying y above the baseline in the peak's direction.</summary>
        private PointF At(float t, float y)
        {
            return new PointF(t, Base(t) + (Positive ? y : -y));
        }

        /// <summary>
        /// Time where the curve, followed from the apex to the left (dir -1) or right (dir 1),
        /// falls to fraction p of the height; the peak's limit when it never does.
        /// </summary>
        private float Cross(int dir, float p)
        {
            float lv = p * height, F = analyse.Freq60;
            int i = npk - pf1;
            while (i + dir >= 0 && i + dir < vs.Length && Y(i + dir) > lv) i += dir;
            int j = i + dir;
            float t = (pf1 + i) / F;
            if (j < 0 || j >= vs.Length || Y(i) <= Y(j)) return t;
            return t + dir * (Y(i) - lv) / (Y(i) - Y(j)) / F;
        }

        /// <summary>
        /// The tangent at the steepest point of the left (dir -1) or right (dir 1) flank: w at
        /// fraction p of the height, wb where it crosses the baseline, t and b the curve points
        /// around the inflection (top and bottom), tt and bb the ends of the drawn line.
        /// </summary>
        private void Tangent(int dir, float p, out PointF w, out PointF wb, out PointF t, out PointF b,
            out PointF tt, out PointF bb)
        {
            float F = analyse.Freq60, m = 0;
            int top = npk - pf1, k = top, from = dir < 0 ? 1 : Math.Max(1, top), to = dir < 0 ? Math.Min(top, vs.Length - 2) : vs.Length - 2;
            for (int i = from; i <= to; i++)
            {
                float s = (Y(i + 1) - Y(i - 1)) * F / 2;
                if (dir * s < dir * m) { m = s; k = i; }
            }
            float ti = (pf1 + k) / F, yi = Y(k);
            Func<float, PointF> on = y => { float x = m == 0 ? ti : ti + (y - yi) / m; return At(x, y); };
            w = on(p * height); wb = on(0);
            tt = on(1.1f * height); bb = on(-0.1f * height);
            int it = Math.Max(0, Math.Min(vs.Length - 1, k - dir)), ib = Math.Max(0, Math.Min(vs.Length - 1, k + dir));
            t = new PointF((pf1 + it) / F, vs[it]);
            b = new PointF((pf1 + ib) / F, vs[ib]);
        }
    }
}
