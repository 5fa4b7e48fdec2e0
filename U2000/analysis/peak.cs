/*
 * One detected peak: its points in logical coordinates (minutes, signal), baseline and signal
 * runs, area and height, width construction points and the results the data layer fills in.
 */
using System;
using System.Drawing;
using U2000.calibrate;

namespace U2000.analysis
{
    public class peak : IDisposable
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

        /// <summary>
        /// Makes the width construction points and Width: style 0 (WidthStyle.General) at
        /// percent of the height, style 1 (Tangent) by the tangents at the inflection points,
        /// their crossings with the baseline and the line at percent of the height.
        /// </summary>
        public void Widths(int style, float percent)
        {
            throw new NotImplementedException();
        }

        /// <summary>Nothing to release; callers scope a peak with using.</summary>
        public void Dispose()
        {
        }
    }
}
