/*
 * Makes the base analyse create Peak objects through NewPeak, adding checks for whether a peak
 * lies in the shown x range and whether it contains a point.
 */

namespace Common.Data
{
    public class Analyse : U2000.analysis.analyse
    {
        public Analyse()
        {
        }

        public override U2000.analysis.peak NewPeak(bool positive)
        {
            return new Peak(this, positive);
        }
    }
    public class Peak : U2000.analysis.peak
    {
        public string rpt_title = "";
        private bool indisplay;

        public Peak(U2000.analysis.analyse analyse, bool positive)
            : base(analyse,positive)
        {
        }
        /// <summary>
        /// The peak is visible when its pf1v to pf2v span overlaps xFrom to xTo strictly. With
        /// xFrom 200 and xTo 800, a peak from 150 to 200 is out and one from 150 to 210 is in. The
        /// result is cached for Contain, so this must be called first.
        /// </summary>
        public bool InDisplay(Common.Display.DisLg disLg)
        {
            if (pf2v.X <= disLg.xFrom || pf1v.X >= disLg.xTo) return (indisplay = false);
            return (indisplay = true);
        }
        public bool Contain(System.Drawing.PointF logic)
        {
            if (!indisplay) return false;
            if (logic.X <= n1v.X || logic.X >= n2v.X) return false;
            return true;
        }
    }
}
