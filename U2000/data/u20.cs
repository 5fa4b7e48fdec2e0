/*
 * The chromatogram record base: file-name parts, raw signal, background, analysis, result
 * peaks, compound table and calculation settings, and the processing chain over them
 * (analysis, manual commands, result peaks, calculation, finishing).
 */
using System;
using System.Collections.Generic;
using System.IO;
using U2000.analysis;
using U2000.calibrate;

namespace U2000.data
{
    public class u20
    {
        public string fullname = "", path = "", fName = "", name = "", ext = "";
        public string detector_unit = "";
        public int state;
        /// <summary>Raw signal, one value a sample at analyse.argu.freq.</summary>
        public List<float> ordinate_values = new List<float>();
        /// <summary>Background run deducted from the signal when the integral asks for it; null for none.</summary>
        public Background background;
        public analyse analyse { get; set; } = new analyse();
        public List<peak> RltPeaks = new List<peak>();
        public Cmpds cmpds = new Cmpds();
        public Calcu calcu = new Calcu();

        /// <summary>
        /// Takes the settings from the method first when init; then hands the raw signal (minus the
        /// background resampled to the record's frequency, when the integral deducts it) to
        /// analyse.Run, which smooths it and, when detect, finds the peaks. Nothing is run when
        /// neither smoothing nor detection is asked for.
        /// </summary>
        public virtual void analysis(bool init, bool smooth, bool detect)
        {
            if (init) ParasFromMethod();
            if (!smooth && !detect) return;

            List<float> values = ordinate_values;
            if (analyse.Integral.DeductBkgnd && background != null && background.smooth.Count != 0)
            {
                values = new List<float>(ordinate_values.Count);
                for (int i = 0; i < ordinate_values.Count; i++)
                    values.Add(ordinate_values[i] - background.At(i / analyse.argu.freq));
            }
            analyse.Run(values, detect);
        }

        /// <summary>Runs analysis(init, true, detect); false when it fails.</summary>
        public bool Analysis(bool init, bool detect)
        {
            try
            {
                analysis(init, true, detect);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Runs the integral's manual commands in order over the detected peaks.</summary>
        public void Manual_Execute()
        {
            foreach (ManuCommand cmd in analyse.Integral.mcs)
                analyse.Execute(cmd, detector_unit);
        }

        /// <summary>Points analyse.Integral, cmpds and calcu at the method's settings (the record's own by default).</summary>
        public virtual void ParasFromMethod() { }

        /// <summary>
        /// Matches the detected peaks to the compounds (a peak inside PeakRT ± timeWidth, the
        /// nearest pair first, each peak and compound used once) and builds RltPeaks by
        /// calcu.ResultStyle: every detected peak, only matched ones, or one row per compound (a
        /// compound without a peak gets an empty row of its name). HideInternal leaves out the
        /// peaks of internal standards.
        /// </summary>
        public virtual void PrepareRltPeaks()
        {
            RltPeaks.Clear();
            foreach (peak p in analyse.mpeaks) p.cmpd = null;

            var pairs = new List<Tuple<float, Cmpd, peak>>();
            foreach (Cmpd c in cmpds.List)
                foreach (peak p in analyse.mpeaks)
                {
                    float d = Math.Abs(p.pkv.X - c.PeakRT);
                    if (d <= c.timeWidth) pairs.Add(Tuple.Create(d, c, p));
                }
            pairs.Sort((a, b) => a.Item1.CompareTo(b.Item1));
            var matched = new Dictionary<Cmpd, peak>();
            foreach (var t in pairs)
                if (t.Item3.cmpd == null && !matched.ContainsKey(t.Item2))
                {
                    t.Item3.cmpd = t.Item2;
                    matched[t.Item2] = t.Item3;
                }

            if (calcu.ResultStyle == ResultStyle.ByCompounds)
                foreach (Cmpd c in cmpds.List)
                {
                    peak p;
                    if (!matched.TryGetValue(c, out p))
                    {
                        p = analyse.NewPeak(true);
                        p.cmpd = c;
                        p.name = c.name;
                        p.pkv = new System.Drawing.PointF(float.NaN, float.NaN);
                        p.area = p.height = float.NaN;
                    }
                    if (!(calcu.HideInternal && IsIstd(c))) RltPeaks.Add(p);
                }
            else
                foreach (peak p in analyse.mpeaks)
                {
                    if (calcu.ResultStyle == ResultStyle.CalibPeaks && p.cmpd == null) continue;
                    if (calcu.HideInternal && p.cmpd != null && IsIstd(p.cmpd)) continue;
                    RltPeaks.Add(p);
                }
        }

        /// <summary>True when some compound uses c as its internal standard.</summary>
        private bool IsIstd(Cmpd c)
        {
            return cmpds.List.Exists(o => o.istd == c);
        }

        /// <summary>
        /// Fills the result columns: widths of every detected peak, amounts of the result peaks
        /// (by the compound table, or the uncalibrated factor), amount scale, percentages, column
        /// performance (capacity, plates, HETP, resolution with the peak before) and the custom
        /// columns.
        /// </summary>
        public void Calculate()
        {
            float percent = calcu.WidthStyle == WidthStyle.General ? calcu.Width0 : calcu.Width1;
            foreach (peak p in analyse.mpeaks) p.Widths(calcu.WidthStyle, percent);

            foreach (peak p in RltPeaks)
            {
                if (!analyse.mpeaks.Contains(p)) { p.amount = float.NaN; continue; }
                if (p.cmpd != null)
                {
                    peak istdPeak = p.cmpd.istd == null ? null : analyse.mpeaks.Find(o => o.cmpd == p.cmpd.istd);
                    p.amount = cmpds.Amount(p.cmpd, p, istdPeak);
                }
                else p.amount = calcu.UncalFactor * Response(calcu.UncalStyle, p);
                if (calcu.UseAmtScale) p.amount *= calcu.AmtScaleF;

                float tR = p.pkv.X;
                p.Capacity = calcu.UnretainT > 0 ? (tR - calcu.UnretainT) / calcu.UnretainT : float.NaN;
                switch (calcu.EfficiencyStyle)
                {
                    case EfficiencyStyle.Formula1: p.Plates = 5.54f * Sq(tR / p.HalfWidth); break;
                    case EfficiencyStyle.Formula2: p.Plates = 16 * Sq(tR / p.Width); break;
                    // Area is in signal by seconds, so the time goes in seconds too.
                    default: p.Plates = (float)(2 * Math.PI) * Sq(tR * 60 * p.height / p.area); break;
                }
                p.HETP = calcu.ColumnL > 0 ? calcu.ColumnL / p.Plates : float.NaN;

                peak before = null;
                foreach (peak o in analyse.mpeaks)
                    if (o.pkv.X < tR && (before == null || o.pkv.X > before.pkv.X)) before = o;
                if (before == null) p.Resolution = float.NaN;
                else if (calcu.ResolutionStyle == ResolutionStyle.Formula1)
                    p.Resolution = 2 * (tR - before.pkv.X) / (before.Width + p.Width);
                else p.Resolution = 1.18f * (tR - before.pkv.X) / (before.HalfWidth + p.HalfWidth);
            }

            Percents(p => p.area, (p, v) => p.areaPer = v);
            Percents(p => p.height, (p, v) => p.heightPer = v);
            Percents(p => p.amount, (p, v) => p.amountPer = v);
            foreach (peak p in RltPeaks)
                for (int i = 0; i < p.customs.Length && i < calcu.CusCalcus.Count; i++)
                    p.customs[i].value = calcu.CusCalcus[i].Evaluate(p, RltPeaks);
        }

        static float Sq(float v) { return v * v; }

        /// <summary>The response of a peak in the given style.</summary>
        static float Response(RespStyle style, peak p)
        {
            switch (style)
            {
                case RespStyle.rsHeight: return p.height;
                case RespStyle.rsSqrtArea: return (float)Math.Sqrt(p.area);
                case RespStyle.rsLnArea: return (float)Math.Log(p.area);
                case RespStyle.rsLgArea: return (float)Math.Log10(p.area);
                default: return p.area;
            }
        }

        /// <summary>Sets each result peak's share (percent) of the sum of the finite values; NaN rows stay NaN.</summary>
        void Percents(Func<peak, float> get, Action<peak, float> set)
        {
            double sum = 0;
            foreach (peak p in RltPeaks)
                if (!float.IsNaN(get(p)) && !float.IsInfinity(get(p))) sum += get(p);
            foreach (peak p in RltPeaks)
                set(p, sum == 0 || float.IsNaN(get(p)) ? float.NaN : (float)(get(p) * 100 / sum));
        }

        /// <summary>
        /// Finishes the results: each detected peak gets its 1-based row in RltPeaks (-1 when not
        /// listed) and, when groups, every group of the analysis is refilled with the result peaks
        /// inside its time range, whose GroupName becomes the group's name.
        /// </summary>
        public void Make(bool groups)
        {
            foreach (peak p in analyse.mpeaks) p.rindex = -1;
            for (int i = 0; i < RltPeaks.Count; i++) RltPeaks[i].rindex = i + 1;
            if (!groups) return;

            foreach (peak p in RltPeaks) p.GroupName = "";
            foreach (Group g in analyse.groups)
            {
                g.peaks.Clear();
                foreach (peak p in RltPeaks)
                    if (p.pkv.X >= g.time1 && p.pkv.X <= g.time2)
                    {
                        g.peaks.Add(p);
                        p.GroupName = g.name;
                    }
            }
        }
    }

    /// <summary>
    /// A background run deducted from the signal: its smoothed values at freq Hz and the file it
    /// came from.
    /// </summary>
    public class Background
    {
        public float freq = 1;
        public List<float> smooth = new List<float>();
        public string file = "";

        /// <summary>The background at t seconds, linear between samples, held at its ends.</summary>
        public float At(float t)
        {
            float x = t * freq;
            if (x <= 0) return smooth[0];
            int i = (int)x;
            if (i >= smooth.Count - 1) return smooth[smooth.Count - 1];
            return smooth[i] + (smooth[i + 1] - smooth[i]) * (x - i);
        }

        public void Read(BinaryReader br)
        {
            file = br.ReadString();
            freq = br.ReadSingle();
            int n = br.ReadInt32();
            smooth = new List<float>(n);
            for (int i = 0; i < n; i++) smooth.Add(br.ReadSingle());
        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(file ?? "");
            bw.Write(freq);
            bw.Write(smooth.Count);
            foreach (float v in smooth) bw.Write(v);
        }
    }

    public class ManuName
    {
        public float time;
        public string name = "";
    }
}
