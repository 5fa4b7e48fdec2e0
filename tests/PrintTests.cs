/*
 * Tests of the report of a chromatogram: its preview pages, and its print through the CUPS PDF
 * printer with the print's entry in the audit log and its reprint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common;
using Common.Data;
using Common.Display;
using Common.MethodUC;
using Common.UserMgr;
using U2000.analysis;
using U2000.calibrate;
using Xunit;

namespace Tests
{
    public class PrintTests
    {
        /// <summary>A .TXT run at 10 Hz with Gaussian peaks at 2, 4.5 and 7 minutes, k times as high as ExampleTests.MakeRun's.</summary>
        static string Signal(double k)
        {
            string file = Path.Combine(Path.GetTempPath(), "rpt" + Guid.NewGuid().ToString("N") + ".TXT");
            using (StreamWriter sw = new StreamWriter(file))
                for (int i = 0; i <= 6000; i++)
                {
                    double t = i / 600.0, v = 0.5 + 0.1 * t;
                    v += k * (80 * Math.Exp(-Math.Pow((t - 2.0) / 0.05, 2) / 2) + 40 * Math.Exp(-Math.Pow((t - 4.5) / 0.07, 2) / 2)
                        + 25 * Math.Exp(-Math.Pow((t - 7.0) / 0.06, 2) / 2));
                    sw.WriteLine(t.ToString("0.00000") + "\t" + v.ToString("0.00000"));
                }
            return file;
        }

        static U20 Load(User login, string file, Method method)
        {
            U20 u = new U20();
            Assert.True(u.Load(login, file));
            if (method != null) u.method = method;
            Assert.True(u.Analysis(true, true));
            u.Manual_Execute();
            u.PrepareRltPeaks();
            u.Calculate();
            u.Make(true);
            return u;
        }

        /// <summary>
        /// A record with a time program row and a manual command, its three peaks made compounds
        /// calibrated by two standards (amounts 10 and 20), and one audit archive; every report
        /// section is on. The report's grids are set as the example host sets them.
        /// </summary>
        static U20 Record()
        {
            Gbl.LoadUsers();
            User login = Gbl.users[0];
            ItgResultUC.SetPrintGrids(new CompoundsUC());
            Method method = new Method();
            method.ItgResult.Integral.pps.Add(new ProgPara { TimeA = 6, TimeB = 8, MinHeight = 1 });
            method.ItgResult.Integral.mcs.Add(new ManuCommand(ManualStyle.man_noise, 0.5f, 1.5f));
            method.ReportEdit.Audit = true;
            U20 run = Load(login, Signal(1.5), method);
            Cmpds d = method.Compounds.D;
            foreach (peak p in run.RltPeaks) d.AddCompound(p.pkv.X);
            foreach (float k in new float[] { 1, 2 })
            {
                U20 std = Load(login, Signal(k), method);
                foreach (Cmpd c in d.List) c.level.amount = 10 * k;
                Assert.True(d.AddStand(std));
                foreach (Cmpd c in d.List) { c.levels.Add(c.level); c.level = new Level(); }
            }
            d.CalculateFunc();
            run.PrepareRltPeaks();
            run.Calculate();
            run.Make(true);
            Assert.Equal(15, run.RltPeaks[0].amount, 1);

            Archive arch = new Archive { text = login.Text, note = "report test" };
            arch.ais.Add(new AuditItem { item = "MinWidth", oldv = "0.02", newv = "0.03" });
            run.archives.Add(arch);
            run.idxCurArch = 0;
            return run;
        }

        /// <summary>Number of pages of a PDF file, from its page objects.</summary>
        static int PdfPages(string file)
        {
            return System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(file), @"/Type\s*/Page[^s]").Count;
        }

        /// <summary>
        /// The folder cups-pdf writes to (its Out setting, ${HOME}/PDF unless changed), and the
        /// first PDF there made after from, waited for up to a minute.
        /// </summary>
        static string NewPdf(DateTime from)
        {
            string dir = "${HOME}/PDF";
            foreach (string l in File.ReadAllLines("/etc/cups/cups-pdf.conf"))
                if (l.StartsWith("Out ")) dir = l.Substring(4).Trim();
            dir = dir.Replace("${HOME}", Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
            for (int i = 0; i < 600; i++, System.Threading.Thread.Sleep(100))
            {
                if (!Directory.Exists(dir)) continue;
                string pdf = Directory.GetFiles(dir, "*.pdf").Where(f => File.GetLastWriteTime(f) > from)
                    .OrderBy(f => File.GetLastWriteTime(f)).FirstOrDefault();
                // cups-pdf writes the file in pieces; it is done when it ends with the trailer.
                if (pdf != null && File.ReadAllText(pdf).TrimEnd().EndsWith("%%EOF")) return pdf;
            }
            return null;
        }

        /// <summary>Green, or a smoothed edge of green on white.</summary>
        static bool Green(Color c)
        {
            return c.A > 0 && c.G - Math.Max(c.R, c.B) > 50;
        }

        [Fact]
        public void ThePreviewDrawsTheChromatogramOnTheFirstOfItsPages()
        {
            U20 run = Record();
            Color curve = Color.FromArgb(0, 160, 0);
            run.method.GraphOpt.ForeColor = curve;
            List<Bitmap> pages = run.Preview(run.login);
            // Page 1: title block, chromatogram, integration, compound tables and the first curve;
            // page 2: the other two curves, calculation settings, results and the audit trail.
            Assert.Equal(2, pages.Count);
            // The signal's pixels (green, smoothed) run across the chart (10 minutes) and up its peaks.
            Bitmap p1 = pages[0];
            int n = 0, x0 = p1.Width, x1 = 0, y0 = p1.Height, y1 = 0;
            for (int y = 0; y < p1.Height; y++)
                for (int x = 0; x < p1.Width; x++)
                    if (Green(p1.GetPixel(x, y)))
                    {
                        n++; x0 = Math.Min(x0, x); x1 = Math.Max(x1, x); y0 = Math.Min(y0, y); y1 = Math.Max(y1, y);
                    }
            Assert.True(n > 600 && x1 - x0 > 600 && y1 - y0 > 100, n + " pixels in " + x0 + ".." + x1 + ", " + y0 + ".." + y1);
            foreach (Bitmap b in pages) b.Dispose();
        }

        /// <summary>A frame with nothing of its own that draws one record, as a plain FrameDis caller would.</summary>
        class PlainDis : FrameDis
        {
            readonly U20 run;
            public PlainDis(U20 run) : base(null) { this.run = run; }
            protected override void draw_context() { run.Draw(this, true); }
        }

        [Fact]
        public void ChartsAndHeadersOfTheReportDrawInFull()
        {
            U20 run = Record();
            Rectangle margin = new Rectangle(40, 40, 700, 1000);
            using (Bitmap bmp = new Bitmap(800, 1100))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // A calibration chart as tall as the page fits a fresh page, as the other charts do.
                float y = margin.Top + 5;
                Assert.True(MyPrinter.FuncGraph(g, run.method.GraphOpt, new SizeF(50, 100), margin, ref y, run.method.Compounds, run.method.Compounds.D.List[0]));

                // A selected peak with its marks on, drawn by a frame that is no U20Dis.
                run.method.GraphOpt.BlMark = true;
                run.RltPeaks[0].selected = true;
                PlainDis dis = new PlainDis(run) { opt = run.method.GraphOpt, dskRC = new Rectangle(0, 0, 600, 400) };
                dis.disChain.Replace(new DisLg(true) { xFrom = 0, xTo = 10, yFrom = 0, yTo = 200 }, true);
                dis.Draw(g);

                // A header of two grouped columns and a plain one: the group's underline spans both.
                g.Clear(Color.White);
                y = 0;
                MyPrinter.Row1(g, SystemFonts.DefaultFont, Color.Black, 0, ref y, 60, new[] { "G\0a", "G\0b", "plain" }, null, new float[] { 100, 100, 100 });
                Assert.Contains(Enumerable.Range(0, 60), r => Enumerable.Range(10, 180).All(x => bmp.GetPixel(x, r).ToArgb() != Color.White.ToArgb()));
            }
        }

        [Fact]
        public void APrintMakesAPdfAndAnAuditEntryThatReprintsItsPages()
        {
            U20 run = Record();
            int pages = run.Preview(run.login).Count;
            // The PDF queue of CUPS (.ci/run makes it); a missing printer would stop at a message box.
            Assert.Contains("PDF", PrinterSettings.InstalledPrinters.Cast<string>());
            Gbl.dlgPrint.PrinterSettings.PrinterName = "PDF";
            string operate = "print " + Guid.NewGuid().ToString("N");
            DateTime from = DateTime.Now;
            run.Print(operate, "", "");

            string pdf = NewPdf(from);
            Assert.NotNull(pdf);
            Assert.Equal(pages, PdfPages(pdf));
            LogItem item = Directory.GetFiles(Path.Combine(Application.StartupPath, "Audit"), "*", SearchOption.AllDirectories)
                .Select(f => LogItem.Read(f)).Single(l => l.operate == operate);
            Assert.True(item.good);
            Assert.Equal(LogItemStyle.RptPrint, item.style);
            Assert.Equal("[" + Path.GetFileName(run.fullname) + "]", item.note1);
            asRptPrintTag tag = new asRptPrintTag();
            tag.Read(new BinaryReader(new MemoryStream(item.tag)));
            Assert.Equal(pages, tag.metas.Count);

            from = DateTime.Now;
            tag.Print(Gbl.dlgPrint.PrinterSettings);
            string again = NewPdf(from);
            Assert.NotNull(again);
            Assert.Equal(pages, PdfPages(again));
        }
    }
}
