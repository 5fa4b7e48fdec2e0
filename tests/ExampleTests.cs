/*
 * Writes a made-up chromatogram to a text file, one tab-separated time and value per line. It then
 * opens that file in the example's main form and checks that the form shows one run, finds its
 * three peaks at the times they were written, and binds the compound page to the run's method.
 * MakeRun is also the source run for the jobs tests.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Common;
using Common.Data;
using Xunit;

namespace Tests
{
    public class ExampleTests
    {
        /// <summary>Three Gaussian peaks at 2, 4.5 and 7 minutes, 10 points a second.</summary>
        public static string MakeRun()
        {
            string file = Path.Combine(Path.GetTempPath(), "run" + Guid.NewGuid().ToString("N") + ".TXT");
            using (StreamWriter sw = new StreamWriter(file))
                for (int i = 0; i <= 6000; i++)
                {
                    // t is in minutes: i / 600 gives 6001 points from 0 to 10 min, 10 a second, on
                    // a baseline rising 0.1 a minute from 0.5.
                    double t = i / 600.0, v = 0.5 + 0.1 * t;
                    v += 80 * Math.Exp(-Math.Pow((t - 2.0) / 0.05, 2) / 2) + 40 * Math.Exp(-Math.Pow((t - 4.5) / 0.07, 2) / 2)
                        + 25 * Math.Exp(-Math.Pow((t - 7.0) / 0.06, 2) / 2);
                    sw.WriteLine(t.ToString("0.00000") + "\t" + v.ToString("0.00000"));
                }
            return file;
        }

        [Fact]
        public void TheExampleShowsTheRunAndItsPeaks()
        {
            Gbl.LoadUsers();
            using (Example.MainFm form = new Example.MainFm(Gbl.users[0], MakeRun()))
            {
                form.Show();
                Assert.Equal(1, form.display.ListCount);
                U20 run = form.display.CurU20;
                Assert.Equal(3, run.RltPeaks.Count);
                // Checked to two decimals: the first and last peaks are the ones written at 2 and
                // 7 min.
                Assert.Equal(2.0, run.RltPeaks[0].pkv.X, 2);
                Assert.Equal(7.0, run.RltPeaks[2].pkv.X, 2);
                Assert.Same(run.method.Compounds, form.compounds.ptFmMtd);
            }
        }
    }
}
