/*
 * Calculation settings: criterion presets, width, efficiency and resolution formulas, the
 * uncalibrated factor, amount scale, dead time, column length, result style and four custom
 * result columns.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace U2000.calibrate
{
    public enum CalcuCriteria { China, Europe, Japan, Custom }
    /// <summary>Peak width at a height percentage (General) or by tangents (Tangent).</summary>
    public static class WidthStyle { public const int General = 0, Tangent = 1; }
    public static class EfficiencyStyle { public const int Formula1 = 0, Formula2 = 1, Formula3 = 2; }
    public static class ResolutionStyle { public const int Formula1 = 0, Formula2 = 1; }
    /// <summary>Result rows: every detected peak, only calibrated peaks, or one per compound.</summary>
    public static class ResultStyle { public const int DetectPeaks = 0, CalibPeaks = 1, ByCompounds = 2; }

    public class Calcu
    {
        public CalcuCriteria Criteria = CalcuCriteria.China;
        public int WidthStyle = calibrate.WidthStyle.General;
        public float Width0 = 50, Width1 = 60.7f;
        public int EfficiencyStyle = calibrate.EfficiencyStyle.Formula1;
        public int ResolutionStyle = calibrate.ResolutionStyle.Formula1;
        public RespStyle UncalStyle = RespStyle.rsArea;
        public float UncalFactor = 1;
        public bool UseAmtScale;
        public float AmtScaleF = 1;
        public string ScaleUnit = "";
        public float UnretainT, ColumnL;
        public bool HideInternal;
        public int ResultStyle = calibrate.ResultStyle.DetectPeaks;
        public List<CusCalcu> CusCalcus = new List<CusCalcu> { new CusCalcu(), new CusCalcu(), new CusCalcu(), new CusCalcu() };

        public bool Identical(Calcu o) { throw new NotImplementedException(); }
        public void From(Calcu o) { throw new NotImplementedException(); }
        public void Read(BinaryReader br) { throw new NotImplementedException(); }
        public void Write(BinaryWriter bw) { throw new NotImplementedException(); }
    }

    public class CusCalcu
    {
        public string header = "", formula = "";
        public string Line { get { return header + " = " + formula; } }

        /// <summary>
        /// The formula's value for peak p, other compounds' values taken from peaks (by
        /// compound name); NaN when the formula is empty or can't be evaluated.
        /// </summary>
        public float Evaluate(U2000.analysis.peak p, List<U2000.analysis.peak> peaks)
        {
            throw new NotImplementedException();
        }
    }
}
