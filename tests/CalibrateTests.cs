/*
 * Tests of the compound table, calibration curves, quantification and the calculation settings
 * (U2000.calibrate).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using U2000.analysis;
using U2000.calibrate;
using U2000.data;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The tests build calibration tables in memory from hand-made peaks and runs, fit them with
    /// CalculateFunc, and check the factors, the amounts read back and the serialisation.
    /// </summary>
    public class CalibrateTests
    {
        /// <summary>
        /// A bare peak built on a fresh analyse, holding only the apex time, area, height and name
        /// that the calibration reads.
        /// </summary>
        static peak Pk(float rt, float area, float height = 0, string name = "")
        {
            peak p = new peak(new analyse(), true);
            p.pkv = new PointF(rt, 0);
            p.area = area;
            p.height = height;
            p.name = name;
            return p;
        }
        /// <summary>One compound whose levels are the (amount, area) pairs, one dot each, fitted.</summary>
        static Cmpds Table(CurveFit fit, OriStyle ori, params float[] amountArea)
        {
            Cmpds d = new Cmpds();
            Cmpd c = new Cmpd { name = "A" };
            c.func.curveFit = fit;
            c.func.original = ori;
            // amountArea holds pairs, so i steps by 2: (1, 3, 2, 5) makes levels of amount 1 and 2
            // with areas 3 and 5, and each dot gets its own file name.
            for (int i = 0; i < amountArea.Length; i += 2)
            {
                Level l = new Level { amount = amountArea[i] };
                l.dots.Add(new OriDot { area = amountArea[i + 1], file = "f" + i });
                c.levels.Add(l);
            }
            d.List.Add(c);
            d.CalculateFunc();
            return d;
        }
        /// <summary>
        /// The coefficients run from the constant term upward, so Y=2X+1 is (1, 2); they are
        /// compared to three decimals.
        /// </summary>
        static void Factors(float[] k, params double[] expected)
        {
            Assert.Equal(expected.Length, k.Length);
            for (int i = 0; i < k.Length; i++) Assert.Equal(expected[i], k[i], 3);
        }
        /// <summary>What CompoundsUC does once the repeats are done: pending levels join the levels.</summary>
        static void Commit(Cmpds d)
        {
            // Only compounds whose pending level collected a section commit it; the others keep
            // their empty pending level.
            foreach (Cmpd c in d.List)
                if (c.level.SecsNum != 0)
                {
                    c.levels.Add(c.level);
                    c.pkRTs.AddRange(c.pkrts);
                    c.pkrts.Clear();
                    c.level = new Level();
                }
        }
        static u20 Run(string file, params peak[] peaks)
        {
            u20 run = new u20 { fName = file, detector_unit = "mV" };
            run.RltPeaks.AddRange(peaks);
            return run;
        }

        [Fact]
        public void KnownLineQuadraticAndLogLineComeBackWithTheirAmounts()
        {
            // All four points lie on y = 2x + 1, so the fit is exact: correlation 1, a residual
            // near 0, and every level read back at its own amount.
            Cmpds d = Table(CurveFit.cfLinear, OriStyle.osIgnore, 1, 3, 2, 5, 4, 9, 8, 17);
            Cmpd c = d.List[0];
            Assert.True(c.func.ok);
            Factors(c.func.cusFactors, 1, 2);
            Assert.Equal("Y=2X+1", c.func.GetEquationStr());
            Assert.Equal("1.00000", c.func.GetCorrFactorTxt());
            Assert.True(double.Parse(c.func.GetResiduumTxt(""), System.Globalization.CultureInfo.InvariantCulture) < 1e-5);
            foreach (Level l in c.levels)
            {
                Assert.Equal(l.Amount, l.CalcuV, 4);
                Assert.Equal(0, l.Depart, 3);
            }
            // Area 11 inverts to (11 − 1) / 2 = 5.
            Assert.Equal(5, d.Amount(c, Pk(1, 11), null), 4);
            Assert.Equal(20, d.Amount(c, Pk(1, 41), null), 4);   // beyond the levels: the line goes on

            // The points lie on 0.5x² + 2x + 1; x = 6 gives 18 + 12 + 1 = 31, and area 23.5
            // inverts to 5.
            d = Table(CurveFit.cfQuadratic, OriStyle.osIgnore, 1, 3.5f, 2, 7, 3, 11.5f, 4, 17, 6, 31);
            c = d.List[0];
            Factors(c.func.cusFactors, 1, 2, 0.5);
            Assert.Equal("Y=0.5X²+2X+1", c.func.GetEquationStr());
            Assert.Equal(5, d.Amount(c, Pk(1, 23.5f), null), 3);

            // area = 3·amount^1.5 is a line in ln area by ln amount; the amount comes back untransformed.
            foreach (RespStyle rs in new[] { RespStyle.rsLnArea, RespStyle.rsLgArea })
            {
                d = Table(CurveFit.cfLinear, OriStyle.osIgnore, 1, 3, 2, (float)(3 * Math.Pow(2, 1.5)), 4, 24, 8, (float)(3 * Math.Pow(8, 1.5)));
                d.RespStyle = rs;
                d.AmtStyle = rs == RespStyle.rsLnArea ? AmtStyle.asLnOrigin : AmtStyle.asLgOrigin;
                d.CalculateFunc();
                c = d.List[0];
                // ln(3·x^1.5) = ln 3 + 1.5 ln x, and the same holds in base 10, so the slope is
                // 1.5 either way.
                Assert.Equal(1.5, c.func.cusFactors[1], 3);
                Assert.Equal(5, d.Amount(c, Pk(1, (float)(3 * Math.Pow(5, 1.5))), null), 3);
            }
            // With no levels the fit fails: the equation is empty and amounts are NaN.
            c.levels.Clear();
            d.CalculateFunc();
            Assert.False(c.func.ok);
            Assert.Equal("Y=", c.func.GetEquationStr());
            Assert.True(float.IsNaN(d.Amount(c, Pk(1, 10), null)));
        }

        [Fact]
        public void OriginIgnoredTakenAsAPointOrPassedGiveTheirOwnLines()
        {
            // The points (1,3) to (4,9) lie on y = 2x + 1.
            float[] pts = { 1, 3, 2, 5, 3, 7, 4, 9 };
            Cmpd ignore = Table(CurveFit.cfLinear, OriStyle.osIgnore, pts).List[0];
            Cmpd with = Table(CurveFit.cfLinear, OriStyle.osWith, pts).List[0];
            Cmpd pass = Table(CurveFit.cfLinear, OriStyle.osPass, pts).List[0];
            Factors(ignore.func.cusFactors, 1, 2);
            Factors(with.func.cusFactors, 0.4, 2.2);            // least squares over (0,0) and the four
            Factors(pass.func.cusFactors, 70 / 30.0);           // Σxy/Σx², no constant
            // Through the origin: 0 at 0, and 70/30 × 10 ≈ 23.33 at 10.
            Assert.Equal(0, pass.func.CalcuValue(0), 6);
            Assert.Equal(70 / 3.0, pass.func.CalcuValue(10), 3);
            Assert.Equal("Y=2.33333X", pass.func.GetEquationStr());
            Assert.NotEqual("1.00000", with.func.GetCorrFactorTxt());
            // The plot range covers the levels: from 0 to at least 4 in amount and up to at least
            // 9 in area.
            Assert.True(ignore.func.xFrom <= 0 && ignore.func.xTo >= 4 && ignore.func.yTo >= 9);

            // Point to point through the origin joins it to the first level.
            Cmpd ptp = Table(CurveFit.cfPtToPt, OriStyle.osWith, 1, 2, 2, 6, 4, 7).List[0];
            // The points are (0,0), (1,2), (2,6) and (4,7): 0.5 is halfway to (1,2), giving 1; 3
            // is halfway from (2,6) to (4,7), giving 6.5, which inverts back to 3.
            Assert.Equal(1, ptp.func.CalcuValue(0.5), 5);
            Assert.Equal(6.5, ptp.func.CalcuValue(3), 5);
            Assert.Equal(new[] { 3f }, ptp.func.Calcu_amountF(6.5f));
        }

        [Fact]
        public void AnUnusedLevelIsLeftOutOfTheFitButStillReadBack()
        {
            // The fifth level, (5, 100), lies far off y = 2x + 1.
            Cmpds d = Table(CurveFit.cfLinear, OriStyle.osIgnore, 1, 3, 2, 5, 4, 9, 5, 100);
            Cmpd c = d.List[0];
            c.levels[3].used = false;
            d.CalculateFunc();
            Factors(c.func.cusFactors, 1, 2);
            Level outlier = c.levels[3];
            Assert.True(outlier.FuncPt.IsValid);
            // On the fit from the other levels it reads back as (100 − 1) / 2 = 49.5, a departure
            // of (49.5 − 5) / 5 = 890% from its amount.
            Assert.Equal(49.5, outlier.CalcuV, 3);
            Assert.Equal(890, outlier.Depart, 2);
            c.levels[3].used = true;
            d.CalculateFunc();
            // Once used again, the outlier pulls the slope away from 2.
            Assert.NotEqual(2, c.func.cusFactors[1], 1);
        }

        [Fact]
        public void AmountsForAResponseInvertTheCurveWithEveryRootInRange()
        {
            // Free cubic y = x³ - 5x² + 6x = x(x-2)(x-3), levels spanning 0.5..4.
            Cmpds d = Table(CurveFit.cfFree, OriStyle.osIgnore, 0.5f, 1.875f, 1, 2, 2.5f, -0.625f, 4, 8);
            Cmpd c = d.List[0];
            // The factors run from the constant upward, 0, 6, −5, 1, i.e. x³ − 5x² + 6x; commas,
            // semicolons and spaces all separate them here.
            c.cusFactors = "0, 6; -5 1";
            d.CalculateFunc();
            Assert.True(c.func.ok);
            Assert.Equal("Y=X³-5X²+6X", c.func.GetEquationStr());
            // Each response, read back, has its own amount among the roots.
            foreach (float x in new[] { 0.3f, 1.7f, 2.6f, 3.9f })
                Assert.Contains(c.func.Calcu_amountF((float)c.func.CalcuValue(x)), v => Math.Abs(v - x) < 1e-4);
            // Response 0 has the roots 0, 2 and 3; the second one returned is 2.
            float[] zeros = c.func.Calcu_amountF(0);
            Assert.Equal(3, zeros.Length);
            Assert.Equal(2, zeros[1], 4);
            // x³ − 5x² + 6x − 8 = (x − 4)(x² − x + 2), and the quadratic has no real root, so 4 is
            // the only one.
            Assert.Single(c.func.Calcu_amountF(8));
            Assert.Empty(c.func.Calcu_amountF(1000));       // its only root lies past the range
            Assert.True(float.IsNaN(d.Amount(c, Pk(1, 1), null)), "three amounts in range: none can be told");
            // Response 8 has the single amount 4, so it is returned.
            Assert.Equal(4, d.Amount(c, Pk(1, 8), null), 3);

            // With a factor that is not a number the fit is not ok.
            c.cusFactors = "1 x";
            d.CalculateFunc();
            Assert.False(c.func.ok);
        }

        [Fact]
        public void AnInternalStandardDividesResponseAndAmount()
        {
            Cmpds d = new Cmpds();
            // Compounds at 1.0 and 2.0 minutes; a uses s as its internal standard, at an amount of
            // 4 in samples.
            d.AddCompound(1.0f);
            d.AddCompound(2.0f);
            Cmpd a = d.List[0], s = d.List[1];
            a.istd = s;
            a.istdAmount = 4;
            float[][] runs = { new float[] { 1, 10, 2, 5 }, new float[] { 4, 40, 4, 10 } };   // amount A, area A, amount S, area S
            for (int i = 0; i < runs.Length; i++)
            {
                a.level.amount = runs[i][0];
                s.level.amount = runs[i][2];
                // Each standard run fills the pending levels of both compounds, and Commit moves
                // them into their levels.
                Assert.True(d.AddStand(Run("std" + i, Pk(1.0f, runs[i][1]), Pk(2.0f, runs[i][3]))));
                Commit(d);
            }
            d.CalculateFunc();
            // IstdNo is the standard's position in List, 1 here; the standard itself has none, so
            // -1.
            Assert.Equal(1, a.IstdNo);
            Assert.Equal(-1, s.IstdNo);
            // Level response and amount are ratios to the standard: 10/5 = 2 and 1/2 = 0.5. The
            // second run gives 40/10 = 4 and 4/4 = 1, a line through the origin with slope 4.
            Assert.Equal(2, a.levels[0].Response, 5);
            Assert.Equal(0.5, a.levels[0].Amount, 5);
            Factors(a.func.cusFactors, 0, 4);
            // Sample: ratio 30/10 = 3 gives 0.75 of the standard's 4.
            Assert.Equal(3, d.Amount(a, Pk(1, 30), Pk(2, 10)), 4);
            // Without the standard's peak no ratio can be formed, so the amount is NaN.
            Assert.True(float.IsNaN(d.Amount(a, Pk(1, 30), null)));
            // Its levels (2, 5) and (4, 10) map area 5 to 2.
            Assert.Equal(2, d.Amount(s, Pk(2, 5), null), 4);   // the standard has its own curve

            // Removing the standard clears a's link to it on the next CalculateFunc.
            d.List.Remove(s);
            d.CalculateFunc();
            Assert.Null(a.istd);
            Assert.Equal(-1, a.IstdNo);
        }

        [Fact]
        public void CustomFormulasEvaluateTheirTokensAndOtherCompounds()
        {
            // The peak under test has area 16, height 3, width 0.1, retention 2.5 and amount 7; X
            // has area 4 and n-C6 height 1.5.
            peak p = Pk(2.5f, 16, 3);
            p.Width = 0.1f;
            p.amount = 7;
            List<peak> peaks = new List<peak> { p, Pk(1, 4, 1.5f, "X"), Pk(3, 2, 1.5f, "n-C6") };
            Func<string, float> eval = f => new CusCalcu { formula = f }.Evaluate(p, peaks);
            // √ binds to Ara alone, √16/2 + 3 = 5; with brackets it gives √8.
            Assert.Equal(5, eval("√Ara/2+Hgt"), 5);
            Assert.Equal(Math.Sqrt(8), eval("√(Ara/2)"), 5);
            Assert.Equal(9.5, eval("(Ara + Hgt) / 2"), 5);
            // Name.Token reads another peak found by name, here 16 / 4; a name with a hyphen is
            // read whole, giving 1.5 × 2.
            Assert.Equal(4, eval("Ara/X.Ara"), 5);
            Assert.Equal(3, eval("n-C6.Hgt*2"), 5);
            // Wth gives 6 for a width of 0.1, i.e. 60 times the stored value: 6 + 2.5 − 7.
            Assert.Equal(6 + 2.5 - 7, eval("Wth+RtT-Amt"), 4);
            Assert.Equal(-1.5, eval("-Hgt/2"), 5);
            // Empty text, an unknown name or token, unbalanced brackets, division by zero and a
            // malformed number all give NaN.
            foreach (string bad in new[] { "", "  ", "Ara/Y.Ara", "(Ara", "Ara)", "Ara/0", "Arab", "2..5", "HfW" })
                Assert.True(float.IsNaN(eval(bad)), bad);

            // Line is empty for an empty entry, and otherwise reads "header = formula".
            Assert.Equal("", new CusCalcu().Line);
            Assert.Equal("R = Ara/2", new CusCalcu { header = "R", formula = "Ara/2" }.Line);
        }

        [Fact]
        public void ReadAfterWriteGivesAnIdenticalTableAndSettings()
        {
            // Every setting here differs from its default, so the round trip covers each:
            // response, amount style, unit, an internal standard, an unused level and free
            // factors.
            Cmpds d = Table(CurveFit.cfQuadratic, OriStyle.osWith, 1, 3.5f, 2, 7, 3, 11.5f, 4, 17);
            d.RespStyle = RespStyle.rsHeight;
            d.AmtStyle = AmtStyle.asLgOrigin;
            d.AmtUnit = "ng";
            d.AddCompound(9);
            Cmpd a = d.List[0], b = d.List[1];
            a.istd = b;
            a.istdAmount = 2.5f;
            a.levels[1].used = false;
            a.pkRTs.Add(1.01f);
            b.cusFactors = "1 2";
            b.func.curveFit = CurveFit.cfFree;

            Cmpds back = new Cmpds();
            using (MemoryStream ms = new MemoryStream())
            {
                d.Write(new BinaryWriter(ms));
                ms.Position = 0;
                // Reading back links istd to the object that was read, not to d's compound.
                back.Read(new BinaryReader(ms));
            }
            Assert.True(back.Identical(d));
            Assert.Same(back.List[1], back.List[0].istd);
            Assert.False(back.List[0].levels[1].used);
            Assert.Equal(CurveFit.cfFree, back.List[1].func.curveFit);
            Cmpds copy = new Cmpds();
            // From copies down to the dots: changing the copy's area leaves d's 3.5.
            copy.From(d);
            Assert.True(copy.Identical(d));
            copy.List[0].levels[0].dots[0].area++;
            Assert.False(copy.Identical(d));
            Assert.Equal(3.5f, d.List[0].levels[0].dots[0].area);

            // The same round trip and copy are checked for the calculation settings, with a custom
            // formula in slot 2.
            Calcu c = new Calcu { Criteria = CalcuCriteria.Custom, Width0 = 10, UseAmtScale = true, ScaleUnit = "µg", ResultStyle = ResultStyle.ByCompounds };
            c.CusCalcus[2].header = "R";
            c.CusCalcus[2].formula = "Ara/X.Ara";
            Calcu cb = new Calcu();
            using (MemoryStream ms = new MemoryStream())
            {
                c.Write(new BinaryWriter(ms));
                ms.Position = 0;
                cb.Read(new BinaryReader(ms));
            }
            Assert.True(cb.Identical(c));
            Assert.False(new Calcu().Identical(c));
            Calcu cc = new Calcu();
            cc.From(c);
            Assert.True(cc.Identical(c));
            cc.CusCalcus[2].formula = "Ara";
            Assert.Equal("Ara/X.Ara", c.CusCalcus[2].formula);
        }

        [Fact]
        public void AddStandMatchesPeaksByTheCompoundsTimeWindows()
        {
            Cmpds d = new Cmpds();
            d.AddCompound(2.0f);
            d.AddCompound(1.0f);
            // 1.01 lies within Cmpd2's window of 1.0 ± 0.02, so no third compound is made; the
            // list is in time order, so the second compound added comes first.
            d.AddCompound(1.01f);                       // already inside Cmpd2's window
            Assert.Equal(2, d.List.Count);
            Cmpd a = d.List[0], b = d.List[1];
            Assert.Equal("Cmpd2", a.name);               // kept in retention-time order
            Assert.Equal(0.02f, a.timeWidth);

            // Only 1.015 falls in 1.0 ± 0.02; 1.03 misses it, and 2.05 misses 2.0 ± 0.02. The
            // hit's area, height and file, and the run's unit, go into a's pending level.
            Assert.True(d.AddStand(Run("s1.U20", Pk(1.03f, 9), Pk(1.015f, 10, 4), Pk(2.05f, 20))));
            Assert.Equal(1, a.level.SecsNum);
            Assert.Equal(10, a.level.dots[0].area);
            Assert.Equal(4, a.level.dots[0].height);
            Assert.Equal("s1.U20", a.level.dots[0].file);
            Assert.Equal("mV", a.level.unit);
            Assert.Equal(new[] { 1.015f }, a.pkrts.ToArray());
            Assert.Equal(0, b.level.SecsNum);            // 2.05 is outside 2.0 ± 0.02

            u20 far = Run("", Pk(5, 1));
            far.fullname = "/data/s2.U20";
            // A run whose only peak, at 5, matches no window adds nothing and returns false.
            Assert.False(d.AddStand(far));
            // 1.99 hits b's window; a's pending level stays at one section.
            Assert.True(d.AddStand(Run("", Pk(1.99f, 7))));
            Assert.Equal(7, b.level.dots[0].area);
            Assert.Equal(1, a.level.SecsNum);
        }
    }
}
