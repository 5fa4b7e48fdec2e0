/*
 * Keeps the quantitative-calculation settings of a method in D and describes how they differ from
 * another part's settings for the audit trail. Changes passes each setting to change as a label,
 * this part's value, the compared part's value and, for coded values, a formatter that turns the
 * code into display text. Identical, From, Read and Write each run the base part first and then
 * hand the Calcu object to its own method of the same name. Write stores a version tag before the
 * settings, and Read uses it to choose how to read them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using U2000.calibrate;
using U2000.analysis;
using Common.UserMgr;

namespace Common.MethodUC
{
    /// <summary>
    /// 定量计算
    /// </summary>
    public class Calculate : mPart
    {
        public List<string> CurNames = new List<string>();
        public U2000.calibrate.Calcu D = new U2000.calibrate.Calcu();

        /// <summary>
        /// The peak-width, efficiency and resolution entries are listed only when the compared
        /// part's criterion is Custom. Custom calculations are matched by header: headers found
        /// only in D are listed with the new value "×", and every header in the compared part is
        /// listed against D's formula, or against "" when D has none.
        /// </summary>
        public override List<AuditItem> Changes(mPart part)
        {
            List<AuditItem> l = base.Changes(part);
            Calcu g = (part as Calculate).D;

            init_chg(l, Txts.Calculate.Calculate + ": ");
            change(Txts.Calculate.Criterion, D.Criteria, g.Criteria, CriteriaValue);
            if (g.Criteria == U2000.calibrate.CalcuCriteria.Custom)
            {
                change(Txts.ItgResult.Width, D.WidthStyle, g.WidthStyle, WidthStyleValue);
                // The compared part's width style picks the field: style 0 lists Width0, any other
                // style lists Width1.
                if (g.WidthStyle == WidthStyle.General) change(Txts.Calculate.General + Txts.Calculate.HeightPer, D.Width0, g.Width0);
                else change(Txts.Calculate.Tangent + Txts.Calculate.HeightPer, D.Width1, g.Width1);
                change(Txts.ItgResult.Effciency, D.EfficiencyStyle, g.EfficiencyStyle, FormulaNo);
                change(Txts.ItgResult.Resolution, D.ResolutionStyle, g.ResolutionStyle, FormulaNo);
            }
            change(Txts.Calculate.UncalibPeak + ", " + Txts.Calculate.UncalStyle, D.UncalStyle, g.UncalStyle, RespStyleValue);
            change(Txts.Calculate.UncalibPeak + ", " + Txts.Calculate.UncalFactor, D.UncalFactor, g.UncalFactor);
            change(Txts.Calculate.UseAmtScale, D.UseAmtScale, g.UseAmtScale, BoolValue);
            change(Txts.Calculate.UseAmtScale, D.AmtScaleF, g.AmtScaleF);
            change(Txts.Calculate.UseAmtScale + ", " + Txts.Calculate.NewUnit, D.ScaleUnit, g.ScaleUnit);
            change(Txts.Calculate.UnretainTime, D.UnretainT, g.UnretainT);
            change(Txts.Calculate.ColumnLength, D.ColumnL, g.ColumnL);
            change(Txts.Calculate.HideInternal, D.HideInternal, g.HideInternal, BoolValue);
            change(Txts.Calculate.ResultTable, D.ResultStyle, g.ResultStyle, ResultStyleValue);
            // Example: D holds headers A and B, the compared part holds B and C. This loop lists
            // only A, as Custom1 with "×".
            for (int i = 0; i < D.CusCalcus.Count; i++)
            {
                CusCalcu c = D.CusCalcus[i];
                bool same = false;
                for (int k = 0; k < g.CusCalcus.Count; k++)
                    if (g.CusCalcus[k].header == c.header) same = true;
                if (!same) change(Txts.Calculate.Custom + (i + 1) + ", " + c.header, c.formula, "×");
            }
            // Continuing the example, this loop lists B as Custom1 with D's formula against the
            // new one, and C as Custom2 with "" against its formula. If D repeats a header, the
            // last match is used because the inner loop does not stop.
            for (int i = 0; i < g.CusCalcus.Count; i++)
            {
                CusCalcu c = g.CusCalcus[i];
                string s = "";
                for (int k = 0; k < D.CusCalcus.Count; k++)
                    if (D.CusCalcus[k].header == c.header) s = D.CusCalcus[k].formula;
                change(Txts.Calculate.Custom + (i + 1) + ", " + c.header, s, c.formula);
            }
            return l;
        }
        /// <summary>
        /// Any value other than China, Europe or Japan is shown as the Custom text.
        /// </summary>
        public static string CriteriaValue(object value)
        {
            CalcuCriteria s = (CalcuCriteria)value;
            return s == CalcuCriteria.China ? Txts.Calculate.China :
                s == CalcuCriteria.Europe ? Txts.Calculate.Europe :
                s == CalcuCriteria.Japan ? Txts.Calculate.Japan : Txts.Calculate.Custom;
        }

        string WidthStyleValue(object value)
        {
            return (int)value == WidthStyle.General ? Txts.Calculate.General : Txts.Calculate.Tangent;
        }

        /// <summary>
        /// Formula codes are stored from zero and shown from one, so 0 becomes Formula1.
        /// </summary>
        string FormulaNo(object value)
        {
            return Txts.Calculate.Formula + ((int)value + 1);
        }

        /// <summary>
        /// 0 shows detected peaks, 1 shows calibrated peaks, and any other value shows the
        /// by-compound style.
        /// </summary>
        string ResultStyleValue(object value)
        {
            return (int)value == ResultStyle.DetectPeaks ? Txts.Calculate.DetectPeaks :
                (int)value == ResultStyle.CalibPeaks ? Txts.Calculate.CalibPeaks : Txts.Calculate.ByCompounds;
        }
        /// <summary>
        /// part must be a Calculate; otherwise Cl is null and reading Cl.D throws.
        /// </summary>
        public override bool Identical(mPart part)
        {
            if (!base.Identical(part)) return false;
            Calculate Cl = part as Calculate;
            return D.Identical(Cl.D);
        }
        public override void From(mPart part)
        {
            base.From(part);
            Calculate Cl = part as Calculate;
            D.From(Cl.D);
        }
        /// <summary>
        /// The Int32 tag read here matches the 0 that Write stores. Any other tag reads nothing
        /// more and leaves D unchanged, so the rest of the stream is read from the wrong place.
        /// </summary>
        public override void Read(System.IO.BinaryReader br)
        {
            base.Read(br);
            Int32 i = br.ReadInt32();
            switch (i)
            {
                case 0:
                    D.Read(br);
                    break;
            }
        }
        public override void Write(System.IO.BinaryWriter bw)
        {
            base.Write(bw);
            bw.Write(0);
            D.Write(bw);
        }
    }
}
