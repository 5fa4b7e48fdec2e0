/*
 * Builds synthetic chromatograms from Gaussian peaks on a sloping baseline, runs Analyse on them
 * and checks the peak list it finds against the shapes put in. Every test goes through Run, which
 * sets a 10 Hz rate and an Integral whose defaults a callback may change before the run. Times
 * reduces a result to apex times rounded to hundredths, so that whole lists can be compared. The
 * tests cover detection limits, time-program ranges, manual commands that edit the peak list in
 * place, and the noise and drift measured on a plain baseline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Data;
using U2000.analysis;
using Xunit;

namespace Tests
{
    public class AnalysisTests
    {
        /// <summary>
        /// 10 samples per second, so F60 = 600 samples per minute: sample i lies at i / 600
        /// minutes, and the 10-minute signal has 6000 samples.
        /// </summary>
        const float Freq = 10, F60 = 600;

        /// <summary>A Gaussian peak: apex time, height (negative for a dip), sigma, all in minutes.</summary>
        class G
        {
            public float t, h, s;
            public G(float t, float h, float s) { this.t = t; this.h = h; this.s = s; }
            /// <summary>
            /// The Gaussian integral |h|·s·√(2π) is in height·minutes because s is in minutes, so
            /// ×60 gives height·seconds. For P1: 100 × 0.05 × 2.5066 × 60 ≈ 752.
            /// </summary>
            public float Area { get { return (float)(Math.Abs(h) * s * Math.Sqrt(2 * Math.PI) * 60); } }
        }

        /// <summary>
        /// P2, of height 2, is the peak the minimum height and area tests drop; N is a dip 30 below
        /// the baseline. The apexes lie at least 1.5 minutes apart, many sigmas, so the peaks do
        /// not overlap.
        /// </summary>
        static readonly G P1 = new G(2.0f, 100, 0.05f), P2 = new G(3.5f, 2, 0.05f),
            P3 = new G(5.0f, 40, 0.08f), N = new G(7.5f, -30, 0.05f);

        /// <summary>10 minutes at 10 Hz on the baseline 5 + 0.5 t, with the given peaks.</summary>
        static List<float> Signal(params G[] gs)
        {
            List<float> v = new List<float>();
            for (int i = 0; i < 10 * F60; i++)
            {
                // t is in minutes; the baseline at minute t is 5 + 0.5t, e.g. 6 at t = 2.
                double t = i / F60, y = 5 + 0.5 * t;
                foreach (G g in gs) y += g.h * Math.Exp(-(t - g.t) * (t - g.t) / (2 * g.s * g.s));
                v.Add((float)y);
            }
            return v;
        }

        static Analyse Run(Action<Integral> set, params G[] gs)
        {
            Analyse a = new Analyse();
            a.argu.freq = Freq;
            a.Integral = new Integral { Drift = 2, Negtive = 5 };
            // The callback runs after the defaults Drift 2 and Negtive 5 are set, so it can
            // override either of them.
            if (set != null) set(a.Integral);
            a.Run(Signal(gs), true);
            return a;
        }

        static float[] Times(analyse a)
        {
            // Rounding to two decimals absorbs sub-sample errors of the apex, so an apex at 1.999
            // compares equal to 2.
            return a.mpeaks.Select(p => (float)Math.Round(p.pkv.X, 2)).ToArray();
        }

        [Fact]
        public void PeaksComeBackAtTheirApexWithTheirAreaHeightAndWidths()
        {
            G[] gs = { P1, P2, P3, N };
            Analyse a = Run(null, gs);
            // One smoothed value per input sample.
            Assert.Equal(10 * (int)F60, a.smooth.Count);
            Assert.Equal(4, a.mpeaks.Count);
            for (int i = 0; i < 4; i++)
            {
                peak p = a.mpeaks[i];
                Assert.IsType<Peak>(p);
                Assert.Equal(gs[i].h > 0, p.Positive);
                // The apex must lie within 1.5 samples, 1.5/600 minute, of the Gaussian's centre.
                Assert.InRange(p.pkv.X, gs[i].t - 1.5f / F60, gs[i].t + 1.5f / F60);
                Assert.InRange(p.height / Math.Abs(gs[i].h), 0.995f, 1.001f);
                Assert.InRange(p.area / gs[i].Area, 0.99f, 1.01f);
                // The full width at half height of a Gaussian is 2√(2 ln 2)σ ≈ 2.3548σ, in minutes
                // like s.
                Assert.InRange(p.HalfWidth / (2.3548f * gs[i].s), 0.98f, 1.02f);
                // A symmetric peak gives a tailing factor near 1.
                Assert.InRange(p.TailF, 0.97f, 1.03f);
                // The baseline is the straight line under the peak, as long as its signal run.
                Assert.Equal(p.vs.Length, p.bs.Length);
                // The start point n1v lies on the generating baseline 5 + 0.5t, to one decimal.
                Assert.Equal(5 + 0.5f * p.n1v.X, p.n1v.Y, 1);
                // RetXn turns a time back into the sample index that pf1 holds.
                Assert.Equal(p.pf1, a.RetXn(p.pf1v.X));
                // The expected 4σ: a Gaussian's inflection points lie at e^-0.5 ≈ 60.65% of its
                // height, and tangents through them meet the baseline 2σ on each side of the apex.
                p.Widths(1, 60.7f);
                Assert.InRange(p.Width / (4 * gs[i].s), 0.96f, 1.04f);
                // The left width point lies in time between its baseline point and the apex.
                Assert.InRange(p.wthL.X, p.wthLb.X, p.pkv.X);
                p.Widths(0, 50);
                Assert.InRange(p.Width / (2.3548f * gs[i].s), 0.98f, 1.02f);
                // At 50% the left width point lies half the height from its baseline point, above
                // it for a peak and below it for the dip.
                Assert.Equal(p.wthL.Y - p.wthLb.Y, (gs[i].h > 0 ? 0.5f : -0.5f) * p.height, 2);
            }
            // The area and height percentages each add up to 100 over the reported peaks.
            Assert.Equal(100, a.mpeaks.Sum(p => p.areaPer), 2);
            Assert.Equal(100, a.mpeaks.Sum(p => p.heightPer), 2);
            // get_pforn maps a time inside a peak to that peak's start index; 9.5 minutes lies
            // after every peak, so it returns -1.
            Assert.Equal(a.mpeaks[0].pf1, a.get_pforn(a.mpeaks[0].pf1v.X + 0.01f));
            Assert.Equal(-1, a.get_pforn(9.5f));
        }

        [Fact]
        public void PeaksUnderTheMinimumsAreNotReported()
        {
            // A minimum height of 5 drops P2, whose height is 2.
            Assert.Equal(new[] { 2f, 5f, 7.5f }, Times(Run(i => i.MinHeight = 5, P1, P2, P3, N)));
            // 1.5 × P2's area is about 22.6; this drops P2, while P3 (about 481) and N (about 226)
            // stay.
            Assert.Equal(new[] { 2f, 5f, 7.5f }, Times(Run(i => i.MinArea = P2.Area * 1.5f, P1, P2, P3, N)));
            // A NaN Negtive leaves the dip out, while the default 5 set in Run keeps it.
            Assert.Equal(new[] { 2f, 3.5f, 5f }, Times(Run(i => i.Negtive = float.NaN, P1, P2, P3, N)));
            // -35 also leaves out N, whose depth is 30.
            Assert.Equal(new[] { 2f, 3.5f, 5f }, Times(Run(i => i.Negtive = -35, P1, P2, P3, N)));
            // LockTime 4 drops P1 and P2, whose apexes come before minute 4.
            Assert.Equal(new[] { 5f, 7.5f }, Times(Run(i => i.LockTime = 4, P1, P2, P3, N)));
        }

        [Fact]
        public void ATimeProgramRangeChangesDetectionOnlyInsideIt()
        {
            // MinHeight 50 between 4.5 and 5.5 minutes drops P3 (height 40), while P2, of height 2
            // but outside the range, is still reported.
            Assert.Equal(new[] { 2f, 3.5f, 7.5f }, Times(Run(i => i.pps.Add(
                new ProgPara { TimeA = 4.5f, TimeB = 5.5f, MinHeight = 50 }), P1, P2, P3, N)));
            // Lock over 1.5 to 2.5 minutes removes P1 alone.
            Assert.Equal(new[] { 3.5f, 5f, 7.5f }, Times(Run(i => i.pps.Add(
                new ProgPara { TimeA = 1.5f, TimeB = 2.5f, Lock = true }), P1, P2, P3, N)));

            // Hold: the baseline stays level at the range's start instead of following the slope.
            Analyse held = Run(i => i.pps.Add(new ProgPara { TimeA = 4, TimeB = 6, Hold = true }), P1, P3);
            Assert.Equal(held.mpeaks[1].bk1v.Y, held.mpeaks[1].bk2v.Y);
            // The held level is the baseline's value at the range start, 5 + 0.5 × 4 = 7; P1,
            // outside the range, keeps a sloping chord.
            Assert.Equal(5 + 0.5f * 4, held.mpeaks[1].bk1v.Y, 1);
            Assert.NotEqual(held.mpeaks[0].bk1v.Y, held.mpeaks[0].bk2v.Y, 2);

            // Tail: a small peak on the tail of a big one gets its own chord as baseline, and the
            // big one keeps the area beneath that chord.
            G big = new G(5, 100, 0.1f), small = new G(5.3f, 10, 0.03f);
            // The same two peaks are analysed without and with a Tail range that starts at 5.15,
            // between the two apexes.
            Analyse drop = Run(null, big, small);
            Analyse tail = Run(i => i.pps.Add(new ProgPara { TimeA = 5.15f, TimeB = 6, Tail = true }), big, small);
            Assert.Equal(new[] { 5f, 5.3f }, Times(drop));
            Assert.Equal(new[] { 5f, 5.3f }, Times(tail));
            Assert.True(tail.mpeaks[1].area < drop.mpeaks[1].area);
            Assert.True(tail.mpeaks[0].area > drop.mpeaks[0].area);
            // Only the split of the area between the peaks changes: the totals agree to the
            // nearest unit.
            Assert.Equal(drop.mpeaks.Sum(p => p.area), tail.mpeaks.Sum(p => p.area), 0);
            // The big peak's end moves out to the small peak's end.
            Assert.Equal(tail.mpeaks[1].pf2v.X, tail.mpeaks[0].pf2v.X);
        }

        [Fact]
        public void ManualCommandsChangeThePeakList()
        {
            Analyse a = Run(null, P1, P2, P3, N);
            // P3 is at index 2 before any command; its area is the reference for the split and the
            // merge.
            float whole = a.mpeaks[2].area;

            // Delete returns true only when a peak lies in the range, so the repeat finds none and
            // returns false.
            Assert.True(a.Execute(new ManuCommand(ManualStyle.Delete, 1.9f, 2.1f), "mV"));
            Assert.Equal(new[] { 3.5f, 5f, 7.5f }, Times(a));
            Assert.False(a.Execute(new ManuCommand(ManualStyle.Delete, 1.9f, 2.1f), "mV"));

            // The split is at P3's apex; P3 is symmetric, so each half holds half its area, and
            // the list becomes P2, two halves, N.
            Assert.True(a.Execute(new ManuCommand(ManualStyle.Split, 5, float.NaN), "mV"));
            Assert.Equal(4, a.mpeaks.Count);
            Assert.Equal(whole / 2, a.mpeaks[1].area, 0);
            Assert.Equal(whole / 2, a.mpeaks[2].area, 0);
            // No peak covers minute 9, so nothing is split.
            Assert.False(a.Execute(new ManuCommand(ManualStyle.Split, 9, float.NaN), "mV"));

            // The two halves merge back into one.
            Assert.True(a.Execute(new ManuCommand(ManualStyle.SinglePeak, 4.5f, 5.5f), "mV"));
            Assert.Equal(new[] { 3.5f, 5f, 7.5f }, Times(a));
            Assert.Equal(whole, a.mpeaks[1].area, 0);

            // The range 1.65 to 2.35 is ±7σ around P1, so adding it back recovers nearly all of
            // its area; percentages are recomputed over the new list.
            Assert.True(a.Execute(new ManuCommand(ManualStyle.AddPosi, 1.65f, 2.35f), "mV"));
            Assert.Equal(new[] { 2f, 3.5f, 5f, 7.5f }, Times(a));
            Assert.InRange(a.mpeaks[0].area / P1.Area, 0.99f, 1.01f);
            Assert.Equal(100, a.mpeaks.Sum(p => p.areaPer), 2);

            // Manual integration snaps to the nearby peak ends and replaces the negative peak.
            peak n = a.mpeaks[3];
            // Both limits lie 0.02 minute inside N's own.
            Assert.True(a.Execute(new ManuCommand(ManualStyle.Integral, n.pf1v.X + 0.02f, n.pf2v.X - 0.02f), "mV"));
            Assert.False(a.mpeaks[3].Positive);
            // The same start index as before shows the limit moved back out to N's.
            Assert.Equal(n.pf1, a.mpeaks[3].pf1);
            Assert.Equal(n.area, a.mpeaks[3].area, 1);

            // Area adjust moves the nearest limit, and the baseline anchored there, to the time
            // given: the chord to 2 sigma cuts a triangle off the 97.7% of the area left.
            Assert.True(a.Execute(new ManuCommand(ManualStyle.Area_Adjust, 2.1f, float.NaN), "mV"));
            // 2.1 is 2σ past P1's apex, so the limit nearest to it is the end.
            Assert.Equal(2.1f, a.mpeaks[0].pf2v.X, 2);
            Assert.Equal(a.mpeaks[0].pf2v, a.mpeaks[0].bk2v);
            // The peak stands 100·e^-2 ≈ 13.5 above the baseline at 2σ; the chord from the start
            // at 1.65 to 2.1 spans 0.45 minute, so the triangle is ½ × 13.5 × 0.45 × 60 ≈ 183,
            // against 0.9772 × 752 ≈ 735.
            float cut = 0.5f * (float)(100 * Math.Exp(-2)) * 0.45f * 60;
            Assert.InRange(a.mpeaks[0].area / (0.9772f * P1.Area - cut), 0.99f, 1.01f);

            // The group name comes from the command's result; P2 and P3, with apexes at 3.5 and 5,
            // fall inside 3 to 6.
            Assert.True(a.Execute(new ManuCommand(ManualStyle.Group, 3, 6) { result = "g" }, "mV"));
            Assert.Equal(new[] { "", "g", "g", "" }, a.mpeaks.Select(p => p.GroupName).ToArray());
            Assert.Equal(2, a.groups[0].peaks.Count);
            // AddText succeeds at minute 3, away from any peak.
            Assert.True(a.Execute(new ManuCommand(ManualStyle.AddText, 3, float.NaN), "mV"));
        }

        [Fact]
        public void NoiseAndDriftMeasureTheBaselineThatWasMade()
        {
            // Baseline 2 + 0.3 t with a ±0.01 square noise.
            Analyse a = new Analyse();
            a.argu.freq = Freq;
            List<float> v = new List<float>();
            // The alternating +0.01 and -0.01 makes the peak-to-peak noise 0.02 and leaves the
            // slope at 0.3 per minute; 4 minutes give 2400 samples.
            for (int i = 0; i < 4 * F60; i++) v.Add(2 + 0.3f * i / F60 + (i % 2 == 0 ? 0.01f : -0.01f));
            a.Run(v, false);

            ManuCommand noise = new ManuCommand(ManualStyle.man_noise, 1, 3);
            Assert.True(a.Execute(noise, "mV"));
            // Noise is the 0.02 peak-to-peak spread over minutes 1 to 3.
            Assert.Equal(0.02f, a.baseTest1, 3);
            // The result text is that noise formatted by sigvalue in the given unit.
            Assert.Equal(analyse.sigvalue(a.baseTest1, "mV"), noise.result);
            // Four noise segments are drawn over the range; the first spans the whole 0.02 between
            // its upper and lower lines.
            Assert.Equal(4, a.parallelENs.Count);
            Assert.Equal(0.02f, a.parallelENs[0].UL.Y - a.parallelENs[0].DL.Y, 3);

            ManuCommand drift = new ManuCommand(ManualStyle.man_drift, 1, 3);
            Assert.True(a.Execute(drift, "mV"));
            Assert.EndsWith(" mV/min", drift.result);
            // Drift is the baseline slope, 0.3 per minute.
            Assert.Equal(0.3f, float.Parse(drift.result.Split(' ')[0]), 3);
            Assert.Single(a.parallelEDs);
            // Over the two minutes the upper line rises 0.3 × 2 = 0.6.
            Assert.Equal(0.6f, a.parallelEDs[0].UR.Y - a.parallelEDs[0].UL.Y, 2);

            ManuCommand few = new ManuCommand(ManualStyle.man_noise, 1, 1.005f);
            // 1 to 1.005 minutes is three samples at 600 per minute, too few to measure.
            Assert.False(a.Execute(few, "mV"));
            Assert.Equal(U2000.txts.U2000.NotEnoughField, few.result);
            ManuCommand one = new ManuCommand(ManualStyle.man_drift, 1, float.NaN);
            // A NaN end gives no range, and the command fails with ParaFail.
            Assert.False(a.Execute(one, "mV"));
            Assert.Equal(U2000.txts.U2000.ParaFail, one.result);
            // sigvalue turns 0.012301 into 0.0123 and appends the unit.
            Assert.Equal("0.0123 mAu", analyse.sigvalue(0.012301f, "mAu"));
        }
    }
}
