/*
 * Calculation settings: criterion presets, width, efficiency and resolution formulas, the
 * uncalibrated factor, amount scale, dead time, column length, result style and four custom
 * result columns, whose formulas CusCalcu evaluates per peak.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using U2000.analysis;

namespace U2000.calibrate
{
    public enum CalcuCriteria { China, Europe, Japan, Custom }
    /// <summary>Peak width at a height percentage (General) or by tangents (Tangent).</summary>
    public static class WidthStyle { public const int General = 0, Tangent = 1; }
    public static class EfficiencyStyle { public const int Formula1 = 0, Formula2 = 1, Formula3 = 2; }
    public static class ResolutionStyle { public const int Formula1 = 0, Formula2 = 1; }
    /// <summary>Result rows: every detected peak, only calibrated peaks, or one per compound.</summary>
    public static class ResultStyle { public const int DetectPeaks = 0, CalibPeaks = 1, ByCompounds = 2; }

    /// <summary>
    /// The settings start as the China criterion presets them (CalculateUC: tangent width at
    /// 40 %, efficiency and resolution formula 2).
    /// </summary>
    public class Calcu
    {
        public CalcuCriteria Criteria = CalcuCriteria.China;
        public int WidthStyle = calibrate.WidthStyle.Tangent;
        public float Width0 = 50, Width1 = 40;
        public int EfficiencyStyle = calibrate.EfficiencyStyle.Formula2;
        public int ResolutionStyle = calibrate.ResolutionStyle.Formula2;
        public RespStyle UncalStyle = RespStyle.rsArea;
        public float UncalFactor = 1;
        public bool UseAmtScale;
        public float AmtScaleF = 1;
        public string ScaleUnit = "";
        public float UnretainT, ColumnL;
        public bool HideInternal;
        public int ResultStyle = calibrate.ResultStyle.DetectPeaks;
        public List<CusCalcu> CusCalcus = new List<CusCalcu> { new CusCalcu(), new CusCalcu(), new CusCalcu(), new CusCalcu() };

        public bool Identical(Calcu o) { return o != null && Cmpds.Same(Write, o.Write); }
        public void From(Calcu o) { Cmpds.Copy(o.Write, Read); }
        /// <summary>Reads what Write wrote; the custom columns are made up to four.</summary>
        public void Read(BinaryReader br)
        {
            Criteria = (CalcuCriteria)br.ReadInt32();
            WidthStyle = br.ReadInt32();
            Width0 = br.ReadSingle();
            Width1 = br.ReadSingle();
            EfficiencyStyle = br.ReadInt32();
            ResolutionStyle = br.ReadInt32();
            UncalStyle = (RespStyle)br.ReadInt32();
            UncalFactor = br.ReadSingle();
            UseAmtScale = br.ReadBoolean();
            AmtScaleF = br.ReadSingle();
            ScaleUnit = br.ReadString();
            UnretainT = br.ReadSingle();
            ColumnL = br.ReadSingle();
            HideInternal = br.ReadBoolean();
            ResultStyle = br.ReadInt32();
            CusCalcus = new List<CusCalcu>();
            for (int i = br.ReadInt32(); i > 0; i--)
                CusCalcus.Add(new CusCalcu { header = br.ReadString(), formula = br.ReadString() });
            while (CusCalcus.Count < 4) CusCalcus.Add(new CusCalcu());
        }
        public void Write(BinaryWriter bw)
        {
            bw.Write((int)Criteria);
            bw.Write(WidthStyle);
            bw.Write(Width0);
            bw.Write(Width1);
            bw.Write(EfficiencyStyle);
            bw.Write(ResolutionStyle);
            bw.Write((int)UncalStyle);
            bw.Write(UncalFactor);
            bw.Write(UseAmtScale);
            bw.Write(AmtScaleF);
            bw.Write(ScaleUnit ?? "");
            bw.Write(UnretainT);
            bw.Write(ColumnL);
            bw.Write(HideInternal);
            bw.Write(ResultStyle);
            bw.Write(CusCalcus.Count);
            foreach (CusCalcu c in CusCalcus)
            {
                bw.Write(c.header ?? "");
                bw.Write(c.formula ?? "");
            }
        }
    }

    /// <summary>
    /// A custom result column: a header and a formula of the tokens RtT (retention time, min),
    /// Ara (area), Hgt (height), Wth (width, s), HfW (half width, s), Amt (amount), each for the
    /// peak itself or as Name.Token for the peak of compound Name; numbers, + - * / ( ), a
    /// prefix √ and a prefix minus.
    /// </summary>
    public class CusCalcu
    {
        public string header = "", formula = "";
        /// <summary>"header = formula"; "" for an unused column.</summary>
        public string Line { get { return string.IsNullOrEmpty(header) && string.IsNullOrEmpty(formula) ? "" : header + " = " + formula; } }

        /// <summary>
        /// The formula's value for peak p, other compounds' values taken from peaks (by
        /// compound name); NaN when the formula is empty or can't be evaluated.
        /// </summary>
        public float Evaluate(peak p, List<peak> peaks)
        {
            if (p == null || string.IsNullOrWhiteSpace(formula)) return float.NaN;
            try
            {
                Parser ps = new Parser { s = formula, self = p, peaks = peaks ?? new List<peak>() };
                double v = ps.Sum();
                ps.Blank();
                if (ps.i != formula.Length || double.IsInfinity(v)) return float.NaN;
                return (float)v;
            }
            catch (FormatException) { return float.NaN; }
        }

        /// <summary>Recursive descent over the formula; a FormatException stops it.</summary>
        class Parser
        {
            public string s;
            public int i;
            public peak self;
            public List<peak> peaks;
            static readonly string[] tokens = { "RtT", "Ara", "Hgt", "Wth", "HfW", "Amt" };

            public void Blank() { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }
            bool Take(char c)
            {
                Blank();
                if (i < s.Length && s[i] == c) { i++; return true; }
                return false;
            }
            public double Sum()
            {
                double v = Product();
                while (true)
                    if (Take('+')) v += Product();
                    else if (Take('-')) v -= Product();
                    else return v;
            }
            double Product()
            {
                double v = Unary();
                while (true)
                    if (Take('*')) v *= Unary();
                    else if (Take('/')) v /= Unary();
                    else return v;
            }
            double Unary()
            {
                if (Take('√')) return Math.Sqrt(Unary());
                if (Take('-')) return -Unary();
                if (Take('(')) { double v = Sum(); if (!Take(')')) throw new FormatException(); return v; }
                Blank();
                int start = i;
                while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i > start) return double.Parse(s.Substring(start, i - start), NumberStyles.Float, CultureInfo.InvariantCulture);
                return Operand();
            }
            /// <summary>Name.Token (the longest compound name among peaks that fits) or Token.</summary>
            double Operand()
            {
                peak named = null;
                int len = -1;
                foreach (peak p in peaks)
                    if (!string.IsNullOrEmpty(p.name) && p.name.Length > len && string.CompareOrdinal(s, i, p.name + ".", 0, p.name.Length + 1) == 0
                        && Token(i + p.name.Length + 1) != null) { named = p; len = p.name.Length; }
                if (named != null) i += len + 1;
                string t = Token(i);
                if (t == null) throw new FormatException();
                i += t.Length;
                peak pk = named ?? self;
                switch (t)
                {
                    case "RtT": return pk.pkv.X;
                    case "Ara": return pk.area;
                    case "Hgt": return pk.height;
                    case "Wth": return pk.Width * 60;
                    case "HfW": return pk.HalfWidth * 60;
                    default: return pk.amount;
                }
            }
            string Token(int at)
            {
                foreach (string t in tokens)
                    if (string.CompareOrdinal(s, at, t, 0, t.Length) == 0) return t;
                return null;
            }
        }
    }
}
