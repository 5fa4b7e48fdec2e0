/*
 * Peak analysis of one chromatogram: smoothing, peak detection under the integration parameters
 * and their time program, manual commands, noise and drift.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace U2000.analysis
{
    public class analyse
    {
        /// <summary>Acquisition arguments: the sampling frequency in Hz.</summary>
        public class Argu
        {
            public float freq = 1;
        }
        public Argu argu = new Argu();

        public Integral Integral { get; set; } = new Integral();

        /// <summary>Smoothed signal, one value a sample.</summary>
        public List<float> smooth = new List<float>();
        public List<peak> mpeaks = new List<peak>();
        public List<Group> groups = new List<Group>();
        public List<Parallel> parallelENs = new List<Parallel>();
        public List<Parallel> parallelEDs = new List<Parallel>();
        public List<int> frac_starts = new List<int>();
        public List<int> frac_ends = new List<int>();
        /// <summary>Noise of the last noise command, signal units.</summary>
        public float baseTest1;
        /// <summary>The raw signal of the last Run; noise and drift are measured on it.</summary>
        private float[] raw = new float[0];

        /// <summary>Samples a minute.</summary>
        public float Freq60 { get { return argu.freq * 60; } }
        /// <summary>Length of the signal in minutes.</summary>
        public float Minutes { get { return smooth.Count / Freq60; } }

        /// <summary>
        /// Smooths values into smooth (a centred moving average over about half a second) and,
        /// when detect is true, detects the peaks under Integral (and its time program) into
        /// mpeaks; groups, parallels and fractions are cleared.
        /// </summary>
        public void Run(List<float> values, bool detect)
        {
            raw = values.ToArray();
            int n = raw.Length, k = (int)(argu.freq / 4);
            List<float> sm = new List<float>(n);
            for (int i = 0; i < n; i++)
            {
                int r = Math.Min(k, Math.Min(i, n - 1 - i));
                double sum = 0;
                for (int j = i - r; j <= i + r; j++) sum += raw[j];
                sm.Add((float)(sum / (2 * r + 1)));
            }
            smooth = sm;
            if (!detect) return;
            mpeaks.Clear(); groups.Clear(); parallelENs.Clear(); parallelEDs.Clear();
            frac_starts.Clear(); frac_ends.Clear();
            Detect();
            Results();
        }

        public virtual peak NewPeak(bool positive)
        {
            return new peak(this, positive);
        }

        public int RetXn(float t)
        {
            return Math.Max(0, Math.Min(smooth.Count - 1, (int)Math.Round(t * Freq60)));
        }

        public PointF RetDot(int i)
        {
            return new PointF(i / Freq60, i >= 0 && i < smooth.Count ? smooth[i] : float.NaN);
        }

        /// <summary>
        /// The peak start, apex or end sample nearest to t, within a hundredth of the run (at
        /// least two samples); -1 when there is none.
        /// </summary>
        public int get_pforn(float t)
        {
            int best = -1;
            float near = Math.Max(Minutes / 100, 2 / Freq60);
            foreach (peak p in mpeaks)
                foreach (int i in new int[] { p.pf1, p.npk, p.pf2n })
                {
                    float d = Math.Abs(i / Freq60 - t);
                    if (d <= near) { near = d; best = i; }
                }
            return best;
        }

        #region detection

        /// <summary>Integration parameters in force at one time.</summary>
        private class Para
        {
            public float MinWidth, MinHeight, MinArea, Drift, Negtive, HoldLevel;
            public bool Lock, Hold, Tail;
        }

        /// <summary>The global parameters, overridden by every time program row covering t.</summary>
        private Para ParaAt(float t)
        {
            Integral g = Integral;
            Para p = new Para
            {
                MinWidth = g.MinWidth, MinHeight = g.MinHeight, MinArea = g.MinArea, Drift = g.Drift,
                Negtive = g.Negtive, Lock = t < g.LockTime
            };
            foreach (ProgPara pp in g.pps)
            {
                if (t < pp.TimeA || t > pp.TimeB) continue;
                if (!float.IsNaN(pp.MinWidth)) p.MinWidth = pp.MinWidth;
                if (!float.IsNaN(pp.MinHeight)) p.MinHeight = pp.MinHeight;
                if (!float.IsNaN(pp.MinArea)) p.MinArea = pp.MinArea;
                if (!float.IsNaN(pp.Drift)) p.Drift = pp.Drift;
                if (!float.IsNaN(pp.Negtive)) p.Negtive = pp.Negtive;
                p.Lock |= pp.Lock; p.Tail |= pp.Tail;
                if (pp.Hold) { p.Hold = true; p.HoldLevel = smooth[RetXn(pp.TimeA)]; }
            }
            return p;
        }

        private static float Median(float[] a)
        {
            float[] c = (float[])a.Clone();
            Array.Sort(c);
            return c[c.Length / 2];
        }

        /// <summary>
        /// Slope detection. The slope over the finding width (a quarter of MinWidth, doubled after
        /// AutoWidthT), less the typical (median) baseline slope, is compared with a threshold: the
        /// larger of Drift and a low threshold of five times the slope noise (not under 1e-5 of the
        /// signal range over MinWidth). A cluster starts where the slope passes the threshold,
        /// holds a new peak at each valley, and ends where the slope stays inside it for two
        /// finding widths; start and end are then moved out to where the slope passes the low
        /// threshold. Negative clusters are followed too, and reported when Negtive allows.
        /// </summary>
        private void Detect()
        {
            int n = smooth.Count;
            if (n < 5) return;
            float F = Freq60;
            float[] s = smooth.ToArray(), d = new float[n], thr = new float[n];
            int[] h = new int[n];
            Para[] ps = new Para[n];
            for (int i = 0; i < n; i++)
            {
                ps[i] = ParaAt(i / F);
                h[i] = Math.Max(1, (int)Math.Round(ps[i].MinWidth * F / 4));
                if (i / F >= Integral.AutoWidthT) h[i] *= 2;
                int a = Math.Max(0, i - h[i]), b = Math.Min(n - 1, i + h[i]);
                d[i] = (s[b] - s[a]) * F / (b - a);
            }
            float med = Median(d), range = 0;
            for (int i = 0; i < n; i++)
            {
                d[i] -= med;
                range = Math.Max(range, Math.Abs(s[i] - s[0]));
            }
            float[] dev = new float[n], low = new float[n];
            for (int i = 0; i < n; i++) dev[i] = Math.Abs(d[i]);
            float auto = 5 * 1.4826f * Median(dev);
            for (int i = 0; i < n; i++)
            {
                low[i] = Math.Max(auto, 1e-5f * range / Math.Max(ps[i].MinWidth, 1 / F));
                thr[i] = Math.Max(ps[i].Drift, low[i]);
            }

            int prevEnd = 0;
            for (int i = 1; i < n - 1; i++)
            {
                int sg = d[i] > thr[i] ? 1 : d[i] < -thr[i] ? -1 : 0;
                if (sg == 0 || ps[i].Lock) continue;
                int st = i;
                while (st > prevEnd && sg * d[st - 1] > low[st - 1]) st--;
                List<int> bounds = new List<int> { st };
                bool down = false, fell = false;
                int apex = i, flat = -1, k = i + 1;
                for (; k < n; k++)
                {
                    float e = sg * d[k];
                    if (!down)
                    {
                        if (e <= 0) { down = true; fell = false; apex = k; flat = -1; }
                        continue;
                    }
                    if (e < -thr[k]) { fell = true; flat = -1; continue; }
                    if (e > thr[k])
                    {
                        if (fell)
                        {
                            int v = apex;
                            for (int j = apex; j <= k; j++) if (sg * s[j] < sg * s[v]) v = j;
                            if (v > bounds[bounds.Count - 1] + 1) bounds.Add(v);
                        }
                        down = false;
                        continue;
                    }
                    if (flat < 0) flat = k;
                    // The flat must last two finding widths and a quarter of the peak so far
                    // (all of it before the fall, so that a broad apex is not taken for the end
                    // and a broad valley is not taken for one).
                    int span = flat - bounds[bounds.Count - 1];
                    if (k - flat >= Math.Max(2 * h[k], fell ? span / 4 : span)) break;
                }
                int end = n - 1;
                if (k < n)
                    for (end = flat; end < n - 1 && sg * d[end] < -low[end]; ) end++;
                if (end > bounds[bounds.Count - 1] + 1) bounds.Add(end);
                else bounds[bounds.Count - 1] = end;
                if (bounds.Count > 1 && end > st) Cluster(s, sg, bounds, ps);
                prevEnd = end;
                i = Math.Max(i, Math.Max(k, end));
            }
        }

        /// <summary>
        /// Turns one cluster (start, valleys, end) into peaks on a common straight baseline (held
        /// level under Hold), merging a peak that fails the minimums into its neighbour; peaks
        /// starting in a Tail range ride on the tail of the peak before.
        /// </summary>
        private void Cluster(float[] s, int sg, List<int> bounds, Para[] ps)
        {
            float F = Freq60;
            int last = bounds[bounds.Count - 1];
            PointF A = RetDot(bounds[0]), B = RetDot(last);
            if (ps[bounds[0]].Hold) A.Y = B.Y = ps[bounds[0]].HoldLevel;
            for (int k = 0; k + 1 < bounds.Count; k++)
            {
                int a = bounds[k], b = bounds[k + 1], top = a;
                double sum = 0;
                for (int i = a; i <= b; i++)
                {
                    float y = sg * (s[i] - Line(A, B, i / F));
                    if (y > sg * (s[top] - Line(A, B, top / F))) top = i;
                    if (i > a) sum += (y + sg * (s[i - 1] - Line(A, B, (i - 1) / F))) / 2;
                }
                float height = sg * (s[top] - Line(A, B, top / F)), area = (float)(sum / argu.freq);
                Para p = ps[top];
                bool ok = (b - a) / F >= p.MinWidth && area >= p.MinArea
                    && (sg > 0 ? height >= p.MinHeight : !float.IsNaN(p.Negtive) && height >= Math.Abs(p.Negtive));
                if (ok) continue;
                if (bounds.Count == 2) return;
                bounds.RemoveAt(k > 0 ? k : 1);
                k = -1;
            }
            peak parent = null;
            for (int k = 0; k + 1 < bounds.Count; k++)
            {
                int a = bounds[k], b = bounds[k + 1];
                bool rider = parent != null && ps[a].Tail;
                peak q = NewPeak(sg > 0);
                q.Set(a, b, rider ? RetDot(a) : A, rider ? RetDot(b) : B);
                q.Calc();
                mpeaks.Add(q);
                if (rider) parent.Ride(q);
                else parent = q;
            }
        }

        private static float Line(PointF a, PointF b, float t)
        {
            return a.X == b.X ? a.Y : a.Y + (b.Y - a.Y) * (t - a.X) / (b.X - a.X);
        }

        /// <summary>
        /// Sorts the peaks by apex time and sets their area and height percentages and their
        /// signal to noise: the height over the noise beside the run of touching peaks around.
        /// </summary>
        private void Results()
        {
            mpeaks.Sort((x, y) => x.pkv.X.CompareTo(y.pkv.X));
            float sa = 0, sh = 0;
            foreach (peak p in mpeaks) { sa += p.area; sh += p.height; }
            foreach (peak p in mpeaks)
            {
                p.areaPer = sa > 0 ? 100 * p.area / sa : 0;
                p.heightPer = sh > 0 ? 100 * p.height / sh : 0;
                int a = p.pf1, b = p.pf2n;
                for (bool more = true; more; )
                {
                    more = false;
                    foreach (peak q in mpeaks)
                    {
                        if (q.pf1 < a && q.pf2n >= a) { a = q.pf1; more = true; }
                        if (q.pf2n > b && q.pf1 <= b) { b = q.pf2n; more = true; }
                    }
                }
                int from = 0, to = raw.Length - 1;
                foreach (peak q in mpeaks)
                {
                    if (q.pf2n < a) from = Math.Max(from, q.pf2n + 1);
                    if (q.pf1 > b) to = Math.Min(to, q.pf1 - 1);
                }
                float noise = NoiseNear(a, b, from, to);
                p.SN = noise > 0 ? p.height / noise : float.NaN;
            }
        }

        #endregion

        #region noise

        /// <summary>
        /// Least squares line through raw samples a..b: value at a, slope a sample, and the
        /// lowest and highest residuals from it.
        /// </summary>
        private void Fit(int a, int b, out float c, out float k, out float lo, out float hi)
        {
            int m = b - a + 1;
            double sx = 0, sy = 0, sxx = 0, sxy = 0;
            for (int i = 0; i < m; i++)
            {
                sx += i; sy += raw[a + i]; sxx += (double)i * i; sxy += i * (double)raw[a + i];
            }
            double den = m * sxx - sx * sx;
            k = den == 0 ? 0 : (float)((m * sxy - sx * sy) / den);
            c = (float)((sy - k * sx) / m);
            lo = float.MaxValue; hi = float.MinValue;
            for (int i = 0; i < m; i++)
            {
                float r = raw[a + i] - (c + k * i);
                lo = Math.Min(lo, r); hi = Math.Max(hi, r);
            }
        }

        /// <summary>The box between the fitted line shifted by the lowest and highest residuals.</summary>
        private Parallel Box(int a, int b, float c, float k, float lo, float hi)
        {
            float ta = a / Freq60, tb = b / Freq60, cb = c + k * (b - a);
            return new Parallel
            {
                UL = new PointF(ta, c + hi), UR = new PointF(tb, cb + hi),
                DL = new PointF(ta, c + lo), DR = new PointF(tb, cb + lo)
            };
        }

        /// <summary>
        /// Peak-to-peak noise around the drift line of the raw signal beside the samples n1..n2:
        /// the mean over a window as long as them (at least 10 samples) before and one after,
        /// each kept within from..to; NaN when neither has 5 samples.
        /// </summary>
        private float NoiseNear(int n1, int n2, int from, int to)
        {
            int L = Math.Max(10, n2 - n1), cnt = 0;
            float sum = 0, c, k, lo, hi;
            int[][] ws = { new[] { Math.Max(from, n1 - L), n1 - 1 }, new[] { n2 + 1, Math.Min(to, n2 + L) } };
            foreach (int[] w in ws)
            {
                if (w[1] - w[0] + 1 < 5) continue;
                Fit(w[0], w[1], out c, out k, out lo, out hi);
                sum += hi - lo; cnt++;
            }
            return cnt == 0 ? float.NaN : sum / cnt;
        }

        /// <summary>
        /// Noise over n1..n2: the mean peak-to-peak residual from the drift line in half-minute
        /// segments, each of which gets a box in parallelENs.
        /// </summary>
        private bool Noise(ManuCommand cmd, int n1, int n2, string unit)
        {
            int segs = Math.Max(1, (int)((n2 - n1) / Freq60 / 0.5f));
            float sum = 0, c, k, lo, hi;
            List<Parallel> boxes = new List<Parallel>();
            for (int m = 0; m < segs; m++)
            {
                int a = n1 + (n2 - n1) * m / segs, b = n1 + (n2 - n1) * (m + 1) / segs;
                if (b - a + 1 < 5) { cmd.result = txts.U2000.NotEnoughField; return false; }
                Fit(a, b, out c, out k, out lo, out hi);
                sum += hi - lo;
                boxes.Add(Box(a, b, c, k, lo, hi));
            }
            baseTest1 = sum / segs;
            parallelENs.AddRange(boxes);
            cmd.result = sigvalue(baseTest1, unit);
            return true;
        }

        /// <summary>Drift over n1..n2: the slope of the fitted line, unit a minute, and its box.</summary>
        private bool Drift(ManuCommand cmd, int n1, int n2, string unit)
        {
            if (n2 - n1 + 1 < 5) { cmd.result = txts.U2000.NotEnoughField; return false; }
            float c, k, lo, hi;
            Fit(n1, n2, out c, out k, out lo, out hi);
            parallelEDs.Add(Box(n1, n2, c, k, lo, hi));
            cmd.result = sigvalue(k * Freq60, unit + "/min");
            return true;
        }

        #endregion

        #region manual

        /// <summary>
        /// Runs one manual command (see ManualStyle); false when it cannot be done. The peaks
        /// concerned by a range are those with their apex inside it.
        /// </summary>
        public bool Execute(ManuCommand cmd, string unit)
        {
            float t1 = cmd.time1, t2 = cmd.time2;
            bool one = float.IsNaN(t2);
            if (!one && t2 < t1) { t1 = cmd.time2; t2 = cmd.time1; }
            int n1 = RetXn(t1), n2 = one ? n1 : RetXn(t2);
            bool two = !one && n2 > n1;
            bool ok;
            switch (cmd.style)
            {
                case ManualStyle.AddText:
                case ManualStyle.NewArrow:
                case ManualStyle.EraseText:
                    return true;
                case ManualStyle.man_noise:
                case ManualStyle.man_drift:
                    if (!two || raw.Length != smooth.Count) { cmd.result = txts.U2000.ParaFail; return false; }
                    return cmd.style == ManualStyle.man_noise ? Noise(cmd, n1, n2, unit) : Drift(cmd, n1, n2, unit);
                case ManualStyle.AddPosi:
                case ManualStyle.AddNeg:
                    ok = two && Add(cmd.style == ManualStyle.AddPosi, n1, n2);
                    break;
                case ManualStyle.Integral:
                    if (!two) return false;
                    int a = get_pforn(t1), b = get_pforn(t2);
                    if (a >= 0) n1 = a;
                    if (b >= 0) n2 = b;
                    if (n1 > n2) { a = n1; n1 = n2; n2 = a; }
                    double net = 0;
                    for (int i = n1; i <= n2; i++) net += smooth[i] - Line(RetDot(n1), RetDot(n2), i / Freq60);
                    ok = n2 > n1 && Add(net >= 0, n1, n2);
                    break;
                case ManualStyle.Delete:
                    ok = mpeaks.RemoveAll(p => In(p, n1, n2)) > 0;
                    break;
                case ManualStyle.Split:
                    ok = Split(n1);
                    break;
                case ManualStyle.MoveV:
                    ok = !one && Move(RetXn(cmd.time1), RetXn(cmd.time2));
                    break;
                case ManualStyle.Area_Adjust:
                    ok = Move(n1, n1);
                    break;
                case ManualStyle.SinglePeak:
                    ok = two && Merge(n1, n2);
                    break;
                case ManualStyle.HoldBase:
                case ManualStyle.ForwH:
                case ManualStyle.BackH:
                    ok = Level(cmd.style, n1, n2);
                    break;
                case ManualStyle.TgntHead:
                case ManualStyle.TgntTail:
                    ok = Skim(cmd.style == ManualStyle.TgntTail, n1, n2);
                    break;
                case ManualStyle.Group:
                    ok = Group(cmd, n1, n2);
                    break;
                default:
                    return false;
            }
            if (ok) Results();
            return ok;
        }

        /// <summary>The peak has its apex in n1..n2 or, for one point (n1 == n2), contains it.</summary>
        private static bool In(peak p, int n1, int n2)
        {
            return n1 == n2 ? p.pf1 <= n1 && n1 <= p.pf2n : n1 <= p.npk && p.npk <= n2;
        }

        private peak Make(bool positive, int n1, int n2, PointF b1, PointF b2)
        {
            peak p = NewPeak(positive);
            p.Set(n1, n2, b1, b2);
            p.Calc();
            return p;
        }

        /// <summary>Replaces the peaks with their apex in n1..n2 by one on the chord n1..n2.</summary>
        private bool Add(bool positive, int n1, int n2)
        {
            if (n2 - n1 < 2) return false;
            mpeaks.RemoveAll(p => In(p, n1, n2));
            mpeaks.Add(Make(positive, n1, n2, RetDot(n1), RetDot(n2)));
            return true;
        }

        /// <summary>Splits the peak containing sample n by a drop line at n.</summary>
        private bool Split(int n)
        {
            peak p = mpeaks.Find(q => q.pf1 < n && n < q.pf2n);
            if (p == null) return false;
            mpeaks.Remove(p);
            mpeaks.Add(Make(p.Positive, p.pf1, n, p.bk1v, p.bk2v));
            mpeaks.Add(Make(p.Positive, n, p.pf2n, p.bk1v, p.bk2v));
            return true;
        }

        /// <summary>
        /// Moves the peak start or end nearest sample from to sample to, in every peak that has
        /// it; a baseline anchored there moves along.
        /// </summary>
        private bool Move(int from, int to)
        {
            int bnd = -1;
            foreach (peak p in mpeaks)
                foreach (int i in new int[] { p.pf1, p.pf2n })
                    if (bnd < 0 || Math.Abs(i - from) < Math.Abs(bnd - from)) bnd = i;
            if (bnd < 0) return false;
            List<peak> ps = mpeaks.FindAll(p => p.pf1 == bnd || p.pf2n == bnd);
            foreach (peak p in ps)
                if ((p.pf1 == bnd ? p.pf2n - to : to - p.pf1) < 1) return false;
            foreach (peak p in ps)
            {
                int a = p.pf1 == bnd ? to : p.pf1, b = p.pf2n == bnd ? to : p.pf2n;
                PointF b1 = RetXn(p.bk1v.X) == bnd ? RetDot(to) : p.bk1v;
                PointF b2 = RetXn(p.bk2v.X) == bnd ? RetDot(to) : p.bk2v;
                mpeaks[mpeaks.IndexOf(p)] = Make(p.Positive, a, b, b1, b2);
            }
            return true;
        }

        /// <summary>Merges the peaks with their apex in n1..n2 into one under their baselines' ends.</summary>
        private bool Merge(int n1, int n2)
        {
            List<peak> ps = mpeaks.FindAll(p => In(p, n1, n2));
            if (ps.Count < 2) return false;
            peak f = ps[0], l = ps[0], big = ps[0];
            foreach (peak p in ps)
            {
                if (p.pf1 < f.pf1) f = p;
                if (p.pf2n > l.pf2n) l = p;
                if (p.area > big.area) big = p;
            }
            float ta = f.pf1 / Freq60, tb = l.pf2n / Freq60;
            mpeaks.RemoveAll(p => ps.Contains(p));
            mpeaks.Add(Make(big.Positive, f.pf1, l.pf2n, new PointF(ta, f.Base(ta)), new PointF(tb, l.Base(tb))));
            return true;
        }

        /// <summary>
        /// Gives the peaks with their apex in n1..n2 a level baseline: HoldBase at the baseline
        /// level at n1, ForwH at the level of each peak's start, BackH at that of its end.
        /// </summary>
        private bool Level(ManualStyle style, int n1, int n2)
        {
            List<peak> ps = mpeaks.FindAll(p => In(p, n1, n2));
            if (ps.Count == 0) return false;
            peak at = mpeaks.Find(p => p.pf1 <= n1 && n1 <= p.pf2n);
            float hold = at != null ? at.Base(n1 / Freq60) : smooth[n1];
            foreach (peak p in ps)
            {
                float lv = style == ManualStyle.HoldBase ? hold : style == ManualStyle.ForwH ? p.bs[0] : p.bs[p.bs.Length - 1];
                mpeaks[mpeaks.IndexOf(p)] = Make(p.Positive, p.pf1, p.pf2n,
                    new PointF(p.pf1 / Freq60, lv), new PointF(p.pf2n / Freq60, lv));
            }
            return true;
        }

        /// <summary>
        /// Tangent skim: each peak with its apex in n1..n2 that touches the peak before (tail) or
        /// after (head) gets the chord over its span as baseline and rides on that peak.
        /// </summary>
        private bool Skim(bool tail, int n1, int n2)
        {
            bool any = false;
            foreach (peak r in mpeaks.FindAll(p => In(p, n1, n2)))
            {
                peak parent = mpeaks.Find(p => p != r && (tail ? p.pf2n == r.pf1 : p.pf1 == r.pf2n));
                if (parent == null) continue;
                peak q = Make(r.Positive, r.pf1, r.pf2n, RetDot(r.pf1), RetDot(r.pf2n));
                mpeaks[mpeaks.IndexOf(r)] = q;
                parent.Ride(q);
                any = true;
            }
            return any;
        }

        /// <summary>Names the peaks with their apex in n1..n2 as group cmd.result and lists the group.</summary>
        private bool Group(ManuCommand cmd, int n1, int n2)
        {
            List<peak> ps = mpeaks.FindAll(p => In(p, n1, n2));
            if (ps.Count == 0 || String.IsNullOrEmpty(cmd.result)) return false;
            foreach (peak p in ps) p.GroupName = cmd.result;
            groups.Add(new Group { name = cmd.result, time1 = cmd.time1, time2 = cmd.time2, peaks = ps });
            return true;
        }

        #endregion

        /// <summary>
        /// The value with four significant digits (no trailing zeros) and the unit, e.g.
        /// "0.0123 mAu".
        /// </summary>
        public static string sigvalue(float v, string unit)
        {
            string s;
            if (float.IsNaN(v) || float.IsInfinity(v) || v == 0) s = v.ToString();
            else
            {
                int dec = Math.Max(0, Math.Min(9, 3 - (int)Math.Floor(Math.Log10(Math.Abs(v)))));
                s = v.ToString("0." + new string('#', dec));
            }
            return String.IsNullOrEmpty(unit) ? s : s + " " + unit;
        }
    }
}
