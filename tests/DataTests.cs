/*
 * Tests of U2000.data: the record's processing chain, its result peaks, the background and the
 * ANDI netCDF file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using U2000.analysis;
using U2000.calibrate;
using U2000.data;
using Xunit;

namespace Tests
{
    public class DataTests
    {
        static string Temp(string ext)
        {
            return Path.Combine(Path.GetTempPath(), "u2000-" + Guid.NewGuid().ToString("N") + ext);
        }

        /// <summary>A record at 10 Hz over 6 minutes: baseline 1 and Gaussian peaks (minutes, height), sigma 0.05 min.</summary>
        static u20 Run(params float[] peaks)
        {
            u20 u = new u20 { analyse = new Common.Data.Analyse() };
            u.analyse.argu.freq = 10;
            // 3600 samples at 10 Hz span 6 minutes; i/600 converts the sample index into minutes.
            for (int i = 0; i < 3600; i++)
            {
                double t = i / 600.0, v = 1;
                for (int k = 0; k < peaks.Length; k += 2)
                    v += peaks[k + 1] * Math.Exp(-Math.Pow((t - peaks[k]) / 0.05, 2) / 2);
                u.ordinate_values.Add((float)v);
            }
            return u;
        }

        static void Chain(u20 u)
        {
            // Runs the processing steps in this fixed order; Analysis must report success before
            // the later steps use its peaks.
            Assert.True(u.Analysis(true, true));
            u.Manual_Execute();
            u.PrepareRltPeaks();
            u.Calculate();
            u.Make(true);
        }

        [Fact]
        public void TheChainGivesResultPeaksWithAmountsFromTheCompoundTable()
        {
            Cmpds cmpds = new Cmpds();
            cmpds.List.Add(new Cmpd { name = "A", PeakRT = 2, timeWidth = 0.1f });
            cmpds.List.Add(new Cmpd { name = "B", PeakRT = 4, timeWidth = 0.1f });
            Calcu calcu = new Calcu
            {
                UncalFactor = 0.5f, UnretainT = 0.5f, ColumnL = 150, WidthStyle = WidthStyle.General, Width0 = 50,
                EfficiencyStyle = EfficiencyStyle.Formula1, ResolutionStyle = ResolutionStyle.Formula1
            };
            // Checked further down: the first custom value of a peak must be twice its amount.
            calcu.CusCalcus[0].formula = "Amt*2";
            // Two standard levels: amounts 10 and 5, then twice as much at twice the height.
            foreach (float f in new float[] { 1, 2 })
            {
                u20 std = Run(2, 100 * f, 4, 50 * f);
                std.cmpds = cmpds; std.calcu = calcu;
                Chain(std);
                // Amounts are set after the standard run has been processed and before AddStand
                // takes it as a calibration point.
                cmpds.List[0].level.amount = 10 * f;
                cmpds.List[1].level.amount = 5 * f;
                Assert.True(cmpds.AddStand(std));
                // Moves each compound's current level into its levels list and starts a fresh one,
                // so the second standard becomes a second point.
                foreach (Cmpd c in cmpds.List) { c.levels.Add(c.level); c.level = new Level(); }
            }
            cmpds.CalculateFunc();

            // The sample has A at 150, B at 75, and an extra peak of 40 at 5 minutes that matches
            // no compound.
            u20 u = Run(2, 150, 4, 75, 5, 40);
            u.cmpds = cmpds; u.calcu = calcu;
            Chain(u);
            Assert.Equal(3, u.RltPeaks.Count);
            peak a = u.RltPeaks[0], b = u.RltPeaks[1], x = u.RltPeaks[2];
            Assert.Same(cmpds.List[0], a.cmpd);
            Assert.Same(cmpds.List[1], b.cmpd);
            Assert.Null(x.cmpd);
            // The calibration is linear through (height 100, amount 10) and (200, 20), so 150
            // gives 15. B works the same way: 75 against (50, 5) and (100, 10) gives 7.5.
            Assert.Equal(15, a.amount, 1);
            Assert.Equal(7.5, b.amount, 1);
            // The unmatched peak uses the uncalibrated factor: 0.5 times its area.
            Assert.Equal(0.5 * x.area, x.amount, 3);
            Assert.Equal(100, a.amountPer + b.amountPer + x.amountPer, 2);
            Assert.Equal(100 * a.area / (a.area + b.area + x.area), a.areaPer, 2);
            Assert.Equal(2 * a.amount, a.customs[0].value, 3);
            // Result peaks are numbered from 1 in their order.
            Assert.Equal(new[] { 1, 2, 3 }, new[] { a.rindex, b.rindex, x.rindex });
            // Column performance of a Gaussian peak (σ 0.05 min): W½ = 2.3548 σ, N = (tR/σ)² = 1600.
            Assert.Equal(3, a.Capacity, 1);
            // A range of ±80 around the ideal 1600 plates.
            Assert.InRange(a.Plates, 1520, 1680);
            // HETP is the column length (150) divided by the plate count.
            Assert.Equal(150 / a.Plates, a.HETP, 3);
            // The first peak has no earlier neighbour, so its resolution is NaN.
            Assert.True(float.IsNaN(a.Resolution));
            // With this width style, Width equals HalfWidth.
            Assert.Equal(a.HalfWidth, a.Width, 4);
            // Formula1 resolution is twice the spacing between the peaks divided by the sum of
            // their widths.
            Assert.Equal(2 * (b.pkv.X - a.pkv.X) / (a.Width + b.Width), b.Resolution, 3);

            // The other formulas (area in signal by seconds), uncalibrated peaks by height, amounts scaled.
            float amount = a.amount;
            calcu.EfficiencyStyle = EfficiencyStyle.Formula3; calcu.ResolutionStyle = ResolutionStyle.Formula2;
            calcu.UncalStyle = RespStyle.rsHeight; calcu.UseAmtScale = true; calcu.AmtScaleF = 1000;
            // Only Calculate is run again, so the peaks found earlier are kept and just
            // recalculated.
            u.Calculate();
            Assert.InRange(a.Plates, 1520, 1680);
            // Formula2 uses 1.18 times the spacing over the sum of the half widths.
            Assert.Equal(1.18 * (b.pkv.X - a.pkv.X) / (a.HalfWidth + b.HalfWidth), b.Resolution, 3);
            Assert.Equal(1000 * amount, a.amount, 0.01);
            // Uncalibrated by height: 0.5 × height × 1000 gives 500 × height.
            Assert.Equal(500 * x.height, x.amount, 0.01);
        }

        [Fact]
        public void PeaksMatchTheirNearestCompoundAndTheResultStyleChoosesTheRows()
        {
            u20 u = new u20 { analyse = new Common.Data.Analyse() };
            Cmpd a = new Cmpd { name = "A", PeakRT = 1, timeWidth = 0.3f };
            Cmpd b = new Cmpd { name = "B", PeakRT = 1.4f, timeWidth = 0.3f };
            Cmpd i = new Cmpd { name = "I", PeakRT = 3, timeWidth = 0.1f };
            Cmpd c = new Cmpd { name = "C", PeakRT = 5, timeWidth = 0.1f };
            a.istd = i;
            u.cmpds.List.AddRange(new[] { a, b, i, c });
            var p = new List<peak>();
            foreach (float t in new[] { 0.85f, 1.05f, 1.25f, 3.02f, 4f })
            {
                peak pk = u.analyse.NewPeak(true);
                pk.pkv.X = t;
                p.Add(pk);
            }
            u.analyse.mpeaks.AddRange(p);

            u.PrepareRltPeaks();
            // With the default style, the result rows are all peaks in their order.
            Assert.Equal(p, u.RltPeaks);
            // A takes its nearest peak only; 1.25 lies in both windows and goes to the nearer B.
            Assert.Equal(new[] { null, a, b, i, null }, p.ConvertAll(k => k.cmpd).ToArray());

            u.calcu.ResultStyle = ResultStyle.CalibPeaks;
            u.PrepareRltPeaks();
            // CalibPeaks keeps only the peaks matched to a compound.
            Assert.Equal(new[] { p[1], p[2], p[3] }, u.RltPeaks);
            u.calcu.HideInternal = true;
            u.PrepareRltPeaks();
            // HideInternal drops the peak of I, the internal standard.
            Assert.Equal(new[] { p[1], p[2] }, u.RltPeaks);

            u.calcu.ResultStyle = ResultStyle.ByCompounds;
            u.PrepareRltPeaks();
            Assert.Equal(3, u.RltPeaks.Count);
            Assert.Equal(new[] { p[1], p[2] }, u.RltPeaks.GetRange(0, 2));
            peak none = u.RltPeaks[2];
            Assert.Same(c, none.cmpd);
            Assert.Equal("C", none.name);
            // C has no peak, so its row is a new peak carrying C's name that is not part of
            // mpeaks.
            Assert.DoesNotContain(none, u.analyse.mpeaks);
            u.calcu.HideInternal = false;
            u.PrepareRltPeaks();
            Assert.Same(p[3], u.RltPeaks[2]);

            // A compound moved away lets go of its peak.
            a.PeakRT = 2;
            u.PrepareRltPeaks();
            // With A moved to 2, the peak at 1.05 lies outside its window and is released.
            Assert.Null(p[1].cmpd);
        }

        [Fact]
        public void TheBackgroundIsStoredAndDeductedAtTheRecordsFrequency()
        {
            u20 u = Run(2, 100);
            Background bg = new Background { freq = 5, file = "blank.U20" };
            // The background has 1800 points at 5 Hz over the same 6 minutes, rising from 1 to 2.
            for (int i = 0; i < 1800; i++) bg.smooth.Add(1 + i / 1800f);
            // The record gets the same ramp. Background point j = i/2 equals 1 + i/3600, so
            // deducting at the record's frequency leaves only the peak.
            for (int i = 0; i < u.ordinate_values.Count; i++) u.ordinate_values[i] += i / 3600f;

            MemoryStream ms = new MemoryStream();
            bg.Write(new BinaryWriter(ms));
            ms.Position = 0;
            u.background = new Background();
            u.background.Read(new BinaryReader(ms));
            Assert.Equal(bg.file, u.background.file);
            Assert.Equal(bg.freq, u.background.freq);
            Assert.Equal(bg.smooth, u.background.smooth);
            // Read consumes exactly what Write produced.
            Assert.Equal(ms.Length, ms.Position);

            u.analyse.Integral.DeductBkgnd = true;
            Assert.True(u.Analysis(false, true));
            // Index 3000 is 5 minutes, past the peak, so the value after deduction is near 0.
            Assert.InRange(u.analyse.smooth[3000], -0.01f, 0.01f);
            // Index 1200 is 2 minutes, the top of the height-100 peak.
            Assert.InRange(u.analyse.smooth[1200], 99, 101);
            u.analyse.Integral.DeductBkgnd = false;
            u.analysis(false, true, false);
            // Without deduction, 1 + 3000/3600 ≈ 1.833 remains at 5 minutes.
            Assert.InRange(u.analyse.smooth[3000], 1.8f, 1.85f);
        }

        static cdf Filled()
        {
            cdf c = new cdf
            {
                experiment_title = "Test run", separation_experiment_type = "liquid chromatography",
                detector_name = "UV 254", detector_unit = "mAU", detection_method_name = "M1",
                detection_method_comments = "Näher, 中文", injection_date_time_stamp = "20240102030405+0000",
                retention_unit = "seconds", operator_name = "op", sample_injection_volume = 20,
                actual_delay_time = 0.5f, sample_amount = 2.5f, actual_sampling_interval = 0.1f, actual_run_time_length = 0.5f
            };
            // The signal includes zero, a negative value, a large value and fractions to check how
            // values are stored.
            c.ordinate_values.AddRange(new[] { 0f, 1.5f, -2.25f, 1e6f, 3.125f });
            return c;
        }

        static void AssertSame(cdf e, cdf a)
        {
            // Compares every public field by reflection, skipping list fields; ordinate_values is
            // then compared element by element.
            foreach (var f in typeof(cdf).GetFields())
                if (f.FieldType != typeof(List<float>)) Assert.Equal(f.GetValue(e), f.GetValue(a));
            Assert.Equal(e.ordinate_values, a.ordinate_values);
        }

        [Fact]
        public void ASavedCdfLoadsBackTheSame()
        {
            cdf c = Filled();
            string file = Temp(".txt");
            // Save takes the name by ref and changes its extension to .cdf.
            Assert.True(c.Save(ref file));
            Assert.Equal(".cdf", Path.GetExtension(file));
            cdf back = new cdf();
            Assert.True(back.Load(file, false));
            AssertSame(c, back);

            cdf info = new cdf();
            // Loading with true reads the header only: the title is present but no signal values
            // are.
            Assert.True(info.Load(file, true));
            Assert.Equal("Test run", info.experiment_title);
            Assert.Empty(info.ordinate_values);
            File.Delete(file);
            file = Path.Combine(Temp(""), "x.cdf");
            // Temp("") names a folder that does not exist, so Save returns false instead of
            // throwing.
            Assert.False(c.Save(ref file), "no such folder");
        }

        /// <summary>
        /// Text for ncgen describing the same record as Filled, so the loader is checked against a
        /// file not written by cdf.Save.
        /// </summary>
        const string Cdl = @"netcdf chrom {
dimensions:
    _2_byte_string = 2 ;
    point_number = 5 ;
variables:
    float detector_maximum_value ;
    float actual_run_time_length ;
    float actual_sampling_interval ;
    float actual_delay_time ;
    float ordinate_values(point_number) ;
        ordinate_values:uniform_sampling_flag = ""Y"" ;
// global attributes:
    :dataset_completeness = ""C1+C2"" ;
    :aia_template_revision = ""1.0"" ;
    :netcdf_revision = ""2.3"" ;
    :languages = ""English only"" ;
    :experiment_title = ""Test run"" ;
    :operator_name = ""op"" ;
    :separation_experiment_type = ""liquid chromatography"" ;
    :sample_injection_volume = 20.f ;
    :sample_amount = 2.5f ;
    :detector_name = ""UV 254"" ;
    :detector_unit = ""mAU"" ;
    :detection_method_name = ""M1"" ;
    :detection_method_comments = ""Näher, 中文"" ;
    :injection_date_time_stamp = ""20240102030405+0000"" ;
    :retention_unit = ""seconds"" ;
data:
    detector_maximum_value = 1e6 ;
    actual_run_time_length = 0.5 ;
    actual_sampling_interval = 0.1 ;
    actual_delay_time = 0.5 ;
    ordinate_values = 0, 1.5, -2.25, 1e6, 3.125 ;
}
";

        static string Ncgen(string cdl)
        {
            string src = Temp(".cdl"), file = Temp(".cdf");
            File.WriteAllText(src, cdl);
            // Runs ncgen directly (it must be found on the path) to build the binary file, and
            // requires exit code 0.
            using (Process p = Process.Start(new ProcessStartInfo("ncgen", "-o " + file + " " + src) { UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
            File.Delete(src);
            return file;
        }

        [Fact]
        public void ACdfMadeByNcgenLoadsAndOneWithoutSignalDoesNot()
        {
            string file = Ncgen(Cdl);
            cdf c = new cdf();
            Assert.True(c.Load(file, false));
            AssertSame(Filled(), c);
            File.Delete(file);

            // With the variable renamed, the file has no ordinate_values, and Load returns false.
            file = Ncgen(Cdl.Replace("ordinate_values", "other_values"));
            Assert.False(new cdf().Load(file, false));
            File.Delete(file);
            // The file is gone now, so Load returns false for a missing file as well.
            Assert.False(new cdf().Load(file, false));
        }
    }
}
