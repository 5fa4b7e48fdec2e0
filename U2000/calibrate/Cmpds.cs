/*
 * The compound table: compounds with their calibration levels and curves. CalculateFunc turns
 * every level into a point (amount by response, after the response, amount and internal-standard
 * rules) and fits each compound's curve through its used points; Amount goes back from a peak's
 * response to its amount through that curve.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using U2000.analysis;

namespace U2000.calibrate
{
    public enum RespStyle { rsArea, rsHeight, rsSqrtArea, rsLnArea, rsLgArea }
    public enum AmtStyle { asOrigin, asLnOrigin, asLgOrigin }
    public enum CurveFit { cfFree, cfPtToPt, cfLinear, cfQuadratic, cfCubic }
    public enum OriStyle { osIgnore, osWith, osPass }

    public class Cmpds
    {
        public RespStyle RespStyle = RespStyle.rsArea;
        public AmtStyle AmtStyle = AmtStyle.asOrigin;
        public string AmtUnit = "";
        public List<Cmpd> List = new List<Cmpd>();

        /// <summary>Same settings, compounds, committed levels and curve choices.</summary>
        public bool Identical(Cmpds o)
        {
            return o != null && Same(Write, o.Write);
        }
        /// <summary>A deep copy of o's stored state (pending levels are not copied), refitted.</summary>
        public void From(Cmpds o)
        {
            Copy(o.Write, Read);
        }
        /// <summary>Reads what Write wrote, links the internal standards and refits every curve.</summary>
        public void Read(BinaryReader br)
        {
            RespStyle = (RespStyle)br.ReadInt32();
            AmtStyle = (AmtStyle)br.ReadInt32();
            AmtUnit = br.ReadString();
            List = new List<Cmpd>();
            for (int i = br.ReadInt32(); i > 0; i--)
            {
                Cmpd c = new Cmpd();
                c.name = br.ReadString();
                c.PeakRT = br.ReadSingle();
                c.timeWidth = br.ReadSingle();
                c.IstdNo = br.ReadInt32();
                c.istdAmount = br.ReadSingle();
                c.cusFactors = br.ReadString();
                c.func.curveFit = (CurveFit)br.ReadInt32();
                c.func.original = (OriStyle)br.ReadInt32();
                for (int j = br.ReadInt32(); j > 0; j--)
                {
                    Level l = new Level();
                    l.amount = br.ReadSingle();
                    l.used = br.ReadBoolean();
                    l.unit = br.ReadString();
                    for (int k = br.ReadInt32(); k > 0; k--)
                        l.dots.Add(new OriDot { area = br.ReadSingle(), height = br.ReadSingle(), file = br.ReadString() });
                    c.levels.Add(l);
                }
                for (int j = br.ReadInt32(); j > 0; j--) c.pkRTs.Add(br.ReadSingle());
                List.Add(c);
            }
            foreach (Cmpd c in List)
                c.istd = c.IstdNo >= 0 && c.IstdNo < List.Count ? List[c.IstdNo] : null;
            CalculateFunc();
        }
        /// <summary>The internal standard is stored as its index in List.</summary>
        public void Write(BinaryWriter bw)
        {
            bw.Write((int)RespStyle);
            bw.Write((int)AmtStyle);
            bw.Write(AmtUnit ?? "");
            bw.Write(List.Count);
            foreach (Cmpd c in List)
            {
                bw.Write(c.name ?? "");
                bw.Write(c.PeakRT);
                bw.Write(c.timeWidth);
                bw.Write(c.istd == null ? -1 : List.IndexOf(c.istd));
                bw.Write(c.istdAmount);
                bw.Write(c.cusFactors ?? "");
                bw.Write((int)c.func.curveFit);
                bw.Write((int)c.func.original);
                bw.Write(c.levels.Count);
                foreach (Level l in c.levels)
                {
                    bw.Write(l.amount);
                    bw.Write(l.used);
                    bw.Write(l.unit ?? "");
                    bw.Write(l.dots.Count);
                    foreach (OriDot d in l.dots)
                    {
                        bw.Write(d.area);
                        bw.Write(d.height);
                        bw.Write(d.file ?? "");
                    }
                }
                bw.Write(c.pkRTs.Count);
                foreach (float t in c.pkRTs) bw.Write(t);
            }
        }

        /// <summary>
        /// Refits every compound from its used levels: fills each level's Response and Amount
        /// (the point on the curve), CalcuV (the amount read back from the curve) and Depart
        /// (its deviation from the level's amount, %). An internal standard that is the compound
        /// itself or no longer in List is dropped; IstdNo follows istd.
        /// </summary>
        public void CalculateFunc()
        {
            foreach (Cmpd c in List)
                if (c.istd == c || !List.Contains(c.istd)) c.istd = null;
            SyncIstd();
            foreach (Cmpd c in List)
            {
                List<PointF> used = new List<PointF>(), all = new List<PointF>();
                foreach (Level l in c.levels)
                {
                    LevelPoint(c, l);
                    if (!l.FuncPt.IsValid) continue;
                    all.Add(l.FuncPt.AsPointF);
                    if (l.used) used.Add(l.FuncPt.AsPointF);
                }
                c.func.Fit(used, all, c.cusFactors);
                foreach (Level l in c.levels)
                {
                    double x = c.func.ok ? c.func.Nearest(l.Response, l.Amount) : double.NaN;
                    l.CalcuV = (float)x;
                    double a0 = AmtInv(l.Amount), a1 = AmtInv(x);
                    double dep = (a1 - a0) / a0 * 100;
                    l.Depart = Func.Finite(dep) ? (float)dep : float.NaN;
                }
            }
        }

        /// <summary>
        /// Adds a compound for a peak at rt (minutes), named Cmpd1, Cmpd2, ... with a window of
        /// ±0.02 min, in retention-time order; nothing when a compound's window already holds rt.
        /// </summary>
        public void AddCompound(float rt)
        {
            if (List.Exists(c => Math.Abs(c.PeakRT - rt) <= c.timeWidth)) return;
            int n = 1;
            while (List.Exists(c => c.name == "Cmpd" + n)) n++;
            Cmpd cmpd = new Cmpd { name = "Cmpd" + n, PeakRT = rt, timeWidth = 0.02f };
            int i = List.FindIndex(c => c.PeakRT > rt);
            List.Insert(i < 0 ? List.Count : i, cmpd);
            SyncIstd();
        }
        /// <summary>
        /// Matches the run's result peaks to the compounds: each compound takes the peak nearest
        /// its PeakRT within ±timeWidth (a peak goes to one compound only) and adds its area and
        /// height to its pending level, and the peak's time to pkrts. True when any matched.
        /// </summary>
        public bool AddStand(U2000.data.u20 run)
        {
            if (run == null) return false;
            string file = string.IsNullOrEmpty(run.fName) ? run.fullname : run.fName;
            List<peak> taken = new List<peak>();
            foreach (Cmpd c in List)
            {
                peak best = null;
                foreach (peak p in run.RltPeaks)
                {
                    float d = Math.Abs(p.pkv.X - c.PeakRT);
                    if (d <= c.timeWidth && !taken.Contains(p) && (best == null || d < Math.Abs(best.pkv.X - c.PeakRT))) best = p;
                }
                if (best == null) continue;
                taken.Add(best);
                c.level.dots.Add(new OriDot { area = best.area, height = best.height, file = file });
                c.level.unit = run.detector_unit;
                c.pkrts.Add(best.pkv.X);
            }
            return taken.Count != 0;
        }
        /// <summary>
        /// The amount of cmpd for a peak of it, by its calibration curve under RespStyle and
        /// AmtStyle; with an internal standard the istd's peak (or null) gives the ratios. NaN
        /// when it can't be had.
        /// </summary>
        public float Amount(Cmpd cmpd, peak pk, peak istdPeak)
        {
            if (cmpd == null || pk == null || !cmpd.func.ok) return float.NaN;
            double raw = Raw(pk.area, pk.height);
            if (cmpd.istd != null)
            {
                if (istdPeak == null) return float.NaN;
                raw /= Raw(istdPeak.area, istdPeak.height);
            }
            double a = AmtInv(cmpd.func.AmountOf(Resp(raw)));
            if (cmpd.istd != null) a *= cmpd.istdAmount;
            return Func.Finite(a) ? (float)a : float.NaN;
        }

        void SyncIstd()
        {
            foreach (Cmpd c in List) c.IstdNo = c.istd == null ? -1 : List.IndexOf(c.istd);
        }
        /// <summary>
        /// A level's point: Response is the mean of its dots' responses, Amount its amount under
        /// AmtStyle. With an internal standard each dot's area (height) is divided by that of the
        /// standard's dot from the same file, and the amount by the amount of the standard's
        /// level holding that file; the response type then applies to the ratio.
        /// </summary>
        void LevelPoint(Cmpd c, Level l)
        {
            Level il = null;
            double amt = l.amount;
            if (c.istd != null)
            {
                il = c.istd.levels.Find(s => s.dots.Exists(sd => l.dots.Exists(d => d.file == sd.file)));
                amt = il == null ? double.NaN : l.amount / (double)il.amount;
            }
            double sum = 0;
            int n = 0;
            foreach (OriDot d in l.dots)
            {
                double raw = Raw(d.area, d.height);
                if (c.istd != null)
                {
                    OriDot sd = il == null ? null : il.dots.Find(s => s.file == d.file);
                    raw = sd == null ? double.NaN : raw / Raw(sd.area, sd.height);
                }
                double y = Resp(raw);
                if (Func.Finite(y)) { sum += y; n++; }
            }
            l.Response = n == 0 ? float.NaN : (float)(sum / n);
            l.Amount = (float)Amt(amt);
        }
        double Raw(float area, float height)
        {
            return RespStyle == RespStyle.rsHeight ? height : area;
        }
        double Resp(double raw)
        {
            switch (RespStyle)
            {
                case RespStyle.rsSqrtArea: return raw >= 0 ? Math.Sqrt(raw) : double.NaN;
                case RespStyle.rsLnArea: return raw > 0 ? Math.Log(raw) : double.NaN;
                case RespStyle.rsLgArea: return raw > 0 ? Math.Log10(raw) : double.NaN;
                default: return raw;
            }
        }
        double Amt(double a)
        {
            if (AmtStyle == AmtStyle.asOrigin) return a;
            if (!(a > 0)) return double.NaN;
            return AmtStyle == AmtStyle.asLnOrigin ? Math.Log(a) : Math.Log10(a);
        }
        double AmtInv(double x)
        {
            return AmtStyle == AmtStyle.asLnOrigin ? Math.Exp(x) : AmtStyle == AmtStyle.asLgOrigin ? Math.Pow(10, x) : x;
        }

        /// <summary>Whether two writers write the same bytes.</summary>
        internal static bool Same(WriteB a, WriteB b)
        {
            byte[] x = Image(a), y = Image(b);
            if (x.Length != y.Length) return false;
            for (int i = 0; i < x.Length; i++) if (x[i] != y[i]) return false;
            return true;
        }
        /// <summary>Feeds what write writes to read.</summary>
        internal static void Copy(WriteB write, ReadB read)
        {
            using (MemoryStream ms = new MemoryStream(Image(write)))
            using (BinaryReader br = new BinaryReader(ms)) read(br);
        }
        static byte[] Image(WriteB write)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms)) write(bw);
                return ms.ToArray();
            }
        }
    }

    public class Cmpd
    {
        public string name = "";
        public float PeakRT, timeWidth;
        public Cmpd istd;
        /// <summary>Index of istd in the table, -1 for none; CalculateFunc keeps it in step.</summary>
        public int IstdNo = -1;
        /// <summary>Amount of the internal standard in a sample.</summary>
        public float istdAmount;
        /// <summary>
        /// The free equation's coefficients a0, a1, a2, a3 of Y = a0 + a1·X + a2·X² + a3·X³,
        /// separated by commas, semicolons or spaces (used when the curve type is free).
        /// </summary>
        public string cusFactors = "";
        public Func func = new Func();
        /// <summary>The level being gathered from standard runs, not yet committed.</summary>
        public Level level = new Level();
        public List<Level> levels = new List<Level>();
        /// <summary>Retention times of the pending level's runs, and of the committed ones.</summary>
        public List<float> pkrts = new List<float>(), pkRTs = new List<float>();

        public override string ToString() { return name; }
    }

    public class OriDot
    {
        public float area, height;
        public string file;
    }

    public class Level
    {
        /// <summary>The amount entered for the level; the others are filled by CalculateFunc.</summary>
        public float amount, Response, Amount, CalcuV, Depart;
        public bool used = true;
        public string unit = "";
        public List<OriDot> dots = new List<OriDot>();
        public int SecsNum { get { return dots.Count; } }
        public FuncPoint FuncPt { get { return new FuncPoint(Amount, Response); } }
    }

    /// <summary>A level's point on the curve: amount by response.</summary>
    public struct FuncPoint
    {
        public float X, Y;
        public FuncPoint(float x, float y) { X = x; Y = y; }
        public bool IsValid { get { return !float.IsNaN(X) && !float.IsNaN(Y) && !float.IsInfinity(X) && !float.IsInfinity(Y); } }
        public PointF AsPointF { get { return new PointF(X, Y); } }
    }

    /// <summary>
    /// A calibration curve Y = f(X), X the amount and Y the response (both after their
    /// transforms), with its display range.
    /// </summary>
    public class Func
    {
        public CurveFit curveFit = CurveFit.cfLinear;
        public OriStyle original = OriStyle.osIgnore;
        public bool ok;
        public float xFrom, xTo, yFrom, yTo;
        /// <summary>
        /// The fitted factors: polynomial coefficients from the lowest power up (the constant,
        /// or X¹ when a fitted curve passes the origin, so a linear one through the origin has
        /// one factor); for point to point the X, Y pairs of its points.
        /// </summary>
        public float[] cusFactors = new float[0];

        double[] k = new double[0];
        /// <summary>The power of the first factor.</summary>
        int p0;
        double corr = double.NaN, resid = double.NaN;

        /// <summary>The response for an amount; NaN when the curve is not ok.</summary>
        public double CalcuValue(double amount)
        {
            if (!ok) return double.NaN;
            if (curveFit == CurveFit.cfPtToPt)
            {
                int i = 0, n = k.Length / 2;
                while (i < n - 2 && amount > k[2 * i + 2]) i++;
                return k[2 * i + 1] + (amount - k[2 * i]) * (k[2 * i + 3] - k[2 * i + 1]) / (k[2 * i + 2] - k[2 * i]);
            }
            double y = 0;
            for (int i = k.Length - 1; i >= 0; i--) y = y * amount + k[i];
            return p0 == 1 ? y * amount : y;
        }
        /// <summary>Every amount within xFrom..xTo with the response, in ascending order.</summary>
        public float[] Calcu_amountF(float response)
        {
            return InRange(Roots(response)).ConvertAll(x => (float)x).ToArray();
        }
        public string GetEquationStr()
        {
            if (!ok) return "Y=";
            if (curveFit == CurveFit.cfPtToPt) return "Y=point to point (" + k.Length / 2 + " points)";
            string s = "";
            for (int i = k.Length - 1; i >= 0; i--)
            {
                int pw = i + p0;
                if (k[i] == 0 && (s != "" || i != 0)) continue;
                string v = Math.Abs(k[i]).ToString("G6", CultureInfo.InvariantCulture);
                s += (k[i] < 0 ? "-" : s == "" ? "" : "+") + (pw == 0 ? v : v == "1" ? "" : v) + (pw == 0 ? "" : pw == 1 ? "X" : pw == 2 ? "X²" : "X³");
            }
            return "Y=" + s;
        }
        /// <summary>The correlation coefficient of the fitted points, "" when not ok.</summary>
        public string GetCorrFactorTxt()
        {
            return ok && Finite(corr) ? corr.ToString("0.00000", CultureInfo.InvariantCulture) : "";
        }
        /// <summary>The residual standard deviation of the fitted points followed by link (the response unit).</summary>
        public string GetResiduumTxt(string link)
        {
            return ok && Finite(resid) ? resid.ToString("G4", CultureInfo.InvariantCulture) + (string.IsNullOrEmpty(link) ? "" : " " + link) : "";
        }

        /// <summary>
        /// Fits the curve through the used points (with the origin as a point under osWith, and
        /// for point to point under osPass too; fitted polynomials under osPass have no constant),
        /// or takes the free factors; sets ok, the statistics and the range over all points and
        /// the origin.
        /// </summary>
        internal void Fit(List<PointF> used, List<PointF> all, string free)
        {
            List<double> xs = used.ConvertAll(p => (double)p.X), ys = used.ConvertAll(p => (double)p.Y);
            if (original == OriStyle.osWith || (original == OriStyle.osPass && curveFit == CurveFit.cfPtToPt)) { xs.Add(0); ys.Add(0); }
            p0 = 0;
            int m = 0;
            switch (curveFit)
            {
                case CurveFit.cfFree:
                    k = FreeFactors(free);
                    break;
                case CurveFit.cfPtToPt:
                    k = Points(xs, ys);
                    m = k.Length / 2;
                    if (m < 2) k = null;
                    break;
                default:
                    int deg = curveFit - CurveFit.cfLinear + 1;
                    p0 = original == OriStyle.osPass ? 1 : 0;
                    m = deg + 1 - p0;
                    k = LeastSquares(xs, ys, p0, deg);
                    break;
            }
            ok = k != null && k.Length != 0 && Array.TrueForAll(k, Finite);
            if (!ok) k = new double[0];
            cusFactors = Array.ConvertAll(k, v => (float)v);

            corr = resid = double.NaN;
            if (ok && xs.Count != 0)
            {
                double mean = 0, ssr = 0, sst = 0;
                foreach (double y in ys) mean += y / ys.Count;
                for (int i = 0; i < xs.Count; i++)
                {
                    ssr += Math.Pow(ys[i] - CalcuValue(xs[i]), 2);
                    sst += Math.Pow(ys[i] - mean, 2);
                }
                corr = sst > 0 ? Math.Sqrt(Math.Max(0, 1 - ssr / sst)) : double.NaN;
                resid = Math.Sqrt(ssr / (xs.Count > m ? xs.Count - m : xs.Count));
            }

            double x0 = 0, x1 = 0, y0 = 0, y1 = 0;
            foreach (PointF p in all)
            {
                x0 = Math.Min(x0, p.X); x1 = Math.Max(x1, p.X);
                y0 = Math.Min(y0, p.Y); y1 = Math.Max(y1, p.Y);
            }
            foreach (double x in new double[] { x0, x1 })
            {
                double y = CalcuValue(x);
                if (Finite(y)) { y0 = Math.Min(y0, y); y1 = Math.Max(y1, y); }
            }
            Widen(ref x0, ref x1);
            Widen(ref y0, ref y1);
            xFrom = (float)x0; xTo = (float)x1; yFrom = (float)y0; yTo = (float)y1;
        }
        /// <summary>
        /// The amount for a response: the one within the range, or, when none is, the one nearest
        /// the range; NaN when there are several within the range or none at all.
        /// </summary>
        internal double AmountOf(double response)
        {
            List<double> r = Roots(response), inRange = InRange(r);
            if (inRange.Count == 1) return inRange[0];
            if (inRange.Count > 1 || r.Count == 0) return double.NaN;
            double mid = (xFrom + xTo) / 2.0, half = (xTo - xFrom) / 2.0;
            r.Sort((a, b) => (Math.Abs(a - mid) - half).CompareTo(Math.Abs(b - mid) - half));
            return r[0];
        }
        /// <summary>The amount with the response nearest x; NaN when there is none.</summary>
        internal double Nearest(double response, double x)
        {
            List<double> r = Roots(response);
            if (r.Count == 0) return double.NaN;
            r.Sort((a, b) => Math.Abs(a - x).CompareTo(Math.Abs(b - x)));
            return r[0];
        }
        List<double> InRange(List<double> r)
        {
            double tol = 1e-6 * (xTo - xFrom);
            return r.FindAll(x => x >= xFrom - tol && x <= xTo + tol);
        }
        internal static bool Finite(double v) { return !double.IsNaN(v) && !double.IsInfinity(v); }

        /// <summary>All real amounts with the response, in ascending order.</summary>
        List<double> Roots(double y)
        {
            List<double> r = new List<double>();
            if (!ok || !Finite(y)) return r;
            if (curveFit == CurveFit.cfPtToPt)
            {
                int n = k.Length / 2;
                for (int i = 0; i < n - 1; i++)
                {
                    double xa = k[2 * i], ya = k[2 * i + 1], xb = k[2 * i + 2], yb = k[2 * i + 3];
                    if (ya == yb) continue;
                    double x = xa + (y - ya) * (xb - xa) / (yb - ya);
                    if ((i == 0 || x >= xa) && (i == n - 2 || x <= xb) && !r.Exists(v => Math.Abs(v - x) <= 1e-12 * (Math.Abs(x) + 1))) r.Add(x);
                }
            }
            else
            {
                double[] a = new double[k.Length + p0];
                Array.Copy(k, 0, a, p0, k.Length);
                a[0] -= y;
                // Drop leading powers that are nil over the range's scale.
                double sc = Math.Max(1, Math.Max(Math.Abs(xFrom), Math.Abs(xTo))), big = 0;
                for (int i = 0; i < a.Length; i++) big = Math.Max(big, Math.Abs(a[i]) * Math.Pow(sc, i));
                int d = a.Length - 1;
                while (d > 0 && Math.Abs(a[d]) * Math.Pow(sc, d) <= 1e-12 * big) d--;
                r = PolyRoots(a, d);
            }
            r.Sort();
            return r;
        }
        /// <summary>Real roots of a[0] + a[1]x + ... + a[d]x^d for d up to 3, polished by Newton steps.</summary>
        static List<double> PolyRoots(double[] a, int d)
        {
            List<double> r = new List<double>();
            if (d == 1) r.Add(-a[0] / a[1]);
            else if (d == 2)
            {
                double disc = a[1] * a[1] - 4 * a[2] * a[0];
                if (disc < 0) return r;
                double q = -0.5 * (a[1] + (a[1] < 0 ? -1 : 1) * Math.Sqrt(disc));
                r.Add(q / a[2]);
                if (q != 0) r.Add(a[0] / q);
            }
            else if (d == 3)
            {
                double A = a[2] / a[3], B = a[1] / a[3], C = a[0] / a[3];
                double p = B - A * A / 3, q = 2 * A * A * A / 27 - A * B / 3 + C;
                double disc = q * q / 4 + p * p * p / 27;
                if (disc > 0)
                {
                    double s = Math.Sqrt(disc);
                    r.Add(Cbrt(-q / 2 + s) + Cbrt(-q / 2 - s) - A / 3);
                }
                else if (p == 0) r.Add(-A / 3);
                else
                {
                    double m = 2 * Math.Sqrt(-p / 3);
                    double phi = Math.Acos(Math.Max(-1, Math.Min(1, 3 * q / (p * m)))) / 3;
                    for (int i = 0; i < 3; i++) r.Add(m * Math.Cos(phi - 2 * Math.PI * i / 3) - A / 3);
                }
            }
            for (int i = 0; i < r.Count; i++)
                for (int it = 0; it < 3; it++)
                {
                    double f = 0, df = 0, x = r[i];
                    for (int j = d; j >= 0; j--) { df = df * x + f; f = f * x + a[j]; }
                    if (df != 0 && Finite(x - f / df)) r[i] = x - f / df;
                }
            List<double> u = new List<double>();
            foreach (double x in r) if (!u.Exists(v => Math.Abs(v - x) <= 1e-9 * (Math.Abs(x) + 1))) u.Add(x);
            return u;
        }
        static double Cbrt(double v) { return v < 0 ? -Math.Pow(-v, 1 / 3.0) : Math.Pow(v, 1 / 3.0); }

        /// <summary>Least squares of Σ c_j·x^(j+p0) for j up to deg-p0, on X scaled to ±1; null when under-determined.</summary>
        static double[] LeastSquares(List<double> xs, List<double> ys, int p0, int deg)
        {
            int m = deg + 1 - p0;
            double s = 0;
            foreach (double x in xs) s = Math.Max(s, Math.Abs(x));
            if (xs.Count < m || s == 0) return null;
            double[,] g = new double[m, m + 1];
            for (int i = 0; i < xs.Count; i++)
            {
                double u = xs[i] / s;
                for (int j = 0; j < m; j++)
                {
                    double fj = Math.Pow(u, j + p0);
                    for (int l = 0; l < m; l++) g[j, l] += fj * Math.Pow(u, l + p0);
                    g[j, m] += fj * ys[i];
                }
            }
            double tol = 0;
            for (int j = 0; j < m; j++) tol = Math.Max(tol, Math.Abs(g[j, j]));
            tol *= 1e-10;
            for (int c = 0; c < m; c++)
            {
                int piv = c;
                for (int j = c + 1; j < m; j++) if (Math.Abs(g[j, c]) > Math.Abs(g[piv, c])) piv = j;
                if (Math.Abs(g[piv, c]) <= tol) return null;
                for (int l = 0; l <= m; l++) { double t = g[c, l]; g[c, l] = g[piv, l]; g[piv, l] = t; }
                for (int j = 0; j < m; j++)
                {
                    if (j == c) continue;
                    double f = g[j, c] / g[c, c];
                    for (int l = c; l <= m; l++) g[j, l] -= f * g[c, l];
                }
            }
            double[] k = new double[m];
            for (int j = 0; j < m; j++) k[j] = g[j, m] / g[j, j] / Math.Pow(s, j + p0);
            return k;
        }
        /// <summary>The points sorted by X, points of one X merged into their mean, as X, Y pairs.</summary>
        static double[] Points(List<double> xs, List<double> ys)
        {
            SortedDictionary<double, List<double>> byX = new SortedDictionary<double, List<double>>();
            for (int i = 0; i < xs.Count; i++)
            {
                if (!byX.ContainsKey(xs[i])) byX[xs[i]] = new List<double>();
                byX[xs[i]].Add(ys[i]);
            }
            List<double> k = new List<double>();
            foreach (KeyValuePair<double, List<double>> p in byX)
            {
                double sum = 0;
                foreach (double y in p.Value) sum += y;
                k.Add(p.Key); k.Add(sum / p.Value.Count);
            }
            return k.ToArray();
        }
        /// <summary>The free equation's coefficients (up to four); null when they don't parse.</summary>
        static double[] FreeFactors(string free)
        {
            string[] parts = (free ?? "").Split(new char[] { ',', ';', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length > 4) return null;
            double[] k = new double[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out k[i])) return null;
            return k;
        }
        /// <summary>Adds a twentieth of the span above (and below when the range goes below zero).</summary>
        static void Widen(ref double from, ref double to)
        {
            double span = to - from;
            if (span <= 0) span = Math.Max(1, Math.Abs(to));
            to += span / 20;
            if (from < 0) from -= span / 20;
        }
    }
}
