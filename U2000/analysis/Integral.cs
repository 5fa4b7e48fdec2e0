/*
 * Integration parameters: the global ones, the time program that overrides them inside time
 * ranges, and the manual commands that run after the automatic detection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace U2000.analysis
{
    public class Integral
    {
        /// <summary>Deduct the background run from the signal before detection.</summary>
        public bool DeductBkgnd = false;
        /// <summary>Minimum peak width, minutes.</summary>
        public float MinWidth = 0.02f;
        /// <summary>Minimum peak height, signal units.</summary>
        public float MinHeight = 0;
        /// <summary>Minimum peak area, signal units by seconds.</summary>
        public float MinArea = 0;
        /// <summary>No peak is detected before this time, minutes.</summary>
        public float LockTime = 0;
        /// <summary>Time after which the peak-finding width doubles, minutes; NaN for never.</summary>
        public float AutoWidthT = float.NaN;
        /// <summary>Slope, signal units a minute, below which the signal counts as baseline.</summary>
        public float Drift = 0;
        /// <summary>
        /// Negative peaks deeper than this offset below the baseline are detected (given as -15 or
        /// 15); NaN for none.
        /// </summary>
        public float Negtive = float.NaN;
        public float SampleAmount = 1;
        public List<ProgPara> pps = new List<ProgPara>();
        public List<ManuCommand> mcs = new List<ManuCommand>();
    }

    /// <summary>
    /// One row of the time program: inside TimeA..TimeB its non-NaN values replace the global
    /// ones; Lock detects no peak, Hold keeps the baseline level, Tail treats peaks as riding on
    /// the tail of the one before.
    /// </summary>
    public class ProgPara
    {
        public float TimeA, TimeB;
        public float MinWidth = float.NaN, MinHeight = float.NaN, MinArea = float.NaN;
        public float Drift = float.NaN, Negtive = float.NaN;
        public bool Lock, Hold, Tail;
    }

    /// <summary>
    /// Manual commands over time1..time2: add a positive or negative peak on the chord, delete
    /// the peaks, split a peak at time1, move the peak limit nearest time1 to time2, merge the
    /// peaks into a single one, hold the baseline level of time1, skim the peaks on the head of
    /// the next or the tail of the one before, level the baseline forward from each start or
    /// back from each end, group the peaks, measure noise or drift, integrate time1..time2 by
    /// hand, move the nearest limit to time1 (Area_Adjust); the labels belong to the display.
    /// </summary>
    public enum ManualStyle
    {
        AddPosi, AddNeg, Delete, Split, MoveV, SinglePeak, HoldBase, TgntHead, TgntTail,
        ForwH, BackH, Group, man_noise, man_drift, Integral, Area_Adjust, AddText, NewArrow, EraseText
    }

    /// <summary>
    /// A manual command over time1..time2 (minutes; time2 is NaN for one-point commands), with
    /// the text of its result.
    /// </summary>
    public class ManuCommand
    {
        public ManualStyle style;
        public float time1, time2;
        public string result = "";

        public ManuCommand(ManualStyle style, float time1, float time2)
        {
            this.style = style;
            this.time1 = time1;
            this.time2 = time2;
        }
    }

    /// <summary>
    /// A box of two parallel lines drawn around the baseline by noise and drift: upper left and
    /// right, lower left and right, in logical coordinates.
    /// </summary>
    public class Parallel
    {
        public PointF UL, UR, DL, DR;
    }

    /// <summary>
    /// A named group of the peaks inside a time range.
    /// </summary>
    public class Group
    {
        public string name;
        public float time1, time2;
        public List<peak> peaks = new List<peak>();
    }
}
