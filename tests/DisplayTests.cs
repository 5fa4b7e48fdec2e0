/*
 * Tests of the list displays: W20 scans saved, opened and shown on a W20Dis (count, current,
 * range, legend, absorbs), the rendered DisW20UC, and ShowCurve storage and screen mapping.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Common;
using Common.Data;
using Common.Display;
using Common.ICtrls;
using Xunit;

namespace Tests
{
    public class DisplayTests
    {
        /// <summary>
        /// 200..400 nm on a baseline rising 0.01 a nm from 10, with triangles of half width 20:
        /// 80 high at 250 nm and 40 high at 330 nm. Tops lie at dots 50 and 130, bottoms at the
        /// left edge 0, between the peaks at 70 and after the second peak at 150.
        /// </summary>
        static W20 Scan(string name, float scale)
        {
            W20 w20 = new W20 { name = name };
            for (int x = 200; x <= 400; x++)
            {
                float y = 10 + 0.01f * (x - 200) + 80 * Math.Max(0, 1 - Math.Abs(x - 250) / 20f) + 40 * Math.Max(0, 1 - Math.Abs(x - 330) / 20f);
                w20.AddValue(x, y * scale);
            }
            return w20;
        }

        static int[] Absorbs(W20 w20, string field)
        {
            return (int[])typeof(W20).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w20);
        }

        [Fact]
        public void SavedScansOpenAndTwoOnTheDisplayGiveCountCurrentRangeAndAbsorbs()
        {
            // Save joins path and name with a backslash: kept in a folder of its own here.
            W20 made = Scan("dsp", 1);
            string dir = made.path = Path.Combine(Path.GetTempPath(), "u2000-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Assert.True(made.Save());
            // A flat scan at every half nm, for opening into the same object later.
            W20 flat = new W20 { name = "flat", path = dir };
            for (int x = 400; x <= 800; x++) flat.AddValue(x / 2f, 5);
            Assert.True(flat.Save());
            W20 a = new W20();
            // Open for reading in another program meanwhile: reading it is still allowed.
            using (new FileStream(made.fullname, FileMode.Open, FileAccess.Read, FileShare.Read))
                Assert.True(a.Load(made.fullname));
            Assert.Equal(made.curve.dots, a.curve.dots);
            Assert.Equal(10f, a.curve.minV);
            Assert.Equal(90.5f, a.curve.maxV);

            W20 b = Scan("second", 0.5f);
            W20Dis dis = new W20Dis(null);
            W20 selected = null;
            dis.OnSelectChanged += cur => selected = (W20)cur;
            dis.AppendW20(a, null, b);
            Assert.Equal(2, dis.Count);
            Assert.Same(b, dis.CurItem);
            Assert.Same(b, selected);
            Assert.Same(a, dis.RetItem(0));
            Assert.NotEqual(a.MultiColor, b.MultiColor);
            dis.AppendW20(a);
            Assert.Equal(2, dis.Count);
            Assert.Same(a, dis.CurItem);

            // The range fits the scans: the whole wavelength span and all values.
            DisLg lg = dis.disChain.Current;
            Assert.Equal(200f, lg.xFrom);
            Assert.Equal(400f, lg.xTo);
            Assert.True(lg.yFrom < 10 && lg.yTo > 90.5f && lg.yTo < 100);
            // Scaled to the second top (51.3 at 330 nm) the big peak runs off the top.
            DisLg lg2 = dis.DisLgCur2nd();
            Assert.True(lg2.yTo > 51.3f && lg2.yTo < 60);

            a.CreateAbsorbs(20);
            Assert.Equal(new[] { 50, 130 }, Absorbs(a, "spec_tops"));
            Assert.Equal(new[] { 0, 70, 150 }, Absorbs(a, "spec_bottoms"));

            // Printed: drawn with no control, the legend holds both scans.
            using (Bitmap bmp = new Bitmap(500, 300))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                dis.dskRC = new Rectangle(0, 0, 500, 300);
                dis.Draw(g);
            }
            Assert.Equal(2, dis.rcNames.Length);
            Assert.Equal(new[] { b.MultiColor, a.MultiColor }, dis.colors);

            // The flat scan opened into a, in the same view: none of the first scan's absorbs or
            // screen points stay.
            try { Assert.True(a.Load(flat.fullname)); }
            finally { Directory.Delete(dir, true); }
            a.CreateAbsorbs(20);
            Assert.Null(Absorbs(a, "spec_tops"));
            W20 fresh = new W20();
            fresh.curve.dots.AddRange(a.curve.dots);
            Assert.Equal(fresh.curve.WritePlay(dis), a.curve.WritePlay(dis));

            dis.DeleteW20(b);
            Assert.Same(a, dis.CurItem);
            dis.ClearItems();
            Assert.Equal(0, dis.Count);
            Assert.Null(selected);
        }

        [Fact]
        public void TheScanControlRendersBothScans()
        {
            using (DisW20UC uc = new DisW20UC { Size = new Size(730, 400) })
            {
                W20 a = Scan("scan A", 1), b = Scan("scan B", 0.6f);
                uc.SetSignal(null, "mAu");
                uc.AppendW20(a, b);
                a.CreateAbsorbs(uc.Sensor);
                b.CreateAbsorbs(uc.Sensor);
                // The box draws through its W20Dis, as its OnPaint does.
                WaveScanBox box = uc.picbox;
                using (Bitmap bmp = new Bitmap(box.Width, box.Height))
                {
                    using (Graphics g = Graphics.FromImage(bmp)) box.dis.Draw(g);
                    bmp.Save("/tmp/w20.png", ImageFormat.Png);
                    bool hasA = false, hasB = false;
                    for (int x = 0; x < bmp.Width; x++)
                        for (int y = 0; y < bmp.Height; y++)
                        {
                            int argb = bmp.GetPixel(x, y).ToArgb();
                            hasA |= argb == a.MultiColor.ToArgb();
                            hasB |= argb == b.MultiColor.ToArgb();
                        }
                    Assert.True(hasA && hasB);
                }
                Assert.Equal(new[] { a, b }, uc.AllW20s);

                // The sensitivity typed digit by digit: "25" comes after the run for "2" has
                // done its work but before its end is handled, and every scan ends with 25's.
                SynchronizationContext context = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                try
                {
                    BackgroundWorker bgw = (BackgroundWorker)typeof(DisW20UC).GetField("bgw", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(uc);
                    while (bgw.IsBusy) Application.DoEvents();
                    int[] before = Absorbs(b, "spec_bottoms");
                    uc.tbSensor.Text = "2";
                    while (Absorbs(b, "spec_bottoms") == before) Thread.Sleep(10);
                    uc.tbSensor.Text = "25";
                    while (bgw.IsBusy) Application.DoEvents();
                }
                finally { SynchronizationContext.SetSynchronizationContext(context); }
                W20 check = Scan("check", 0.6f);
                check.CreateAbsorbs(25);
                Assert.Equal(Absorbs(check, "spec_bottoms"), Absorbs(b, "spec_bottoms"));
                check.CreateAbsorbs(2);
                Assert.NotEqual(Absorbs(check, "spec_bottoms"), Absorbs(b, "spec_bottoms"));
            }
        }

        [Fact]
        public void ACurveWrittenReadsBackWithItsMaximum()
        {
            ShowCurve sc = new ShowCurve(true) { name = "P", unit = "[MPa]", style = AuxStyle.Pressure, freq60 = 120 };
            sc.values.AddRange(new[] { -3f, 7.5f, 2f });
            MemoryStream ms = new MemoryStream();
            sc.Write(new BinaryWriter(ms));
            ms.Position = 0;
            ShowCurve back = new ShowCurve(false);
            back.Read(new BinaryReader(ms));
            Assert.Equal(sc.values, back.values);
            Assert.Equal(7.5f, back.maxV);
            Assert.True(back.Valid);
            Assert.Equal(new object[] { "P", "[MPa]", AuxStyle.Pressure, 120f }, new object[] { back.name, back.unit, back.style, back.freq60 });
            Assert.Equal(ms.Length, ms.Position);
        }

        [Fact]
        public void CurvePointsAreTheSamplesInRangeShiftedAndThinnedToThePixels()
        {
            FrameDis dis = new FrameDis(null) { dskRC = new Rectangle(0, 0, 400, 300) };
            dis.disChain.Replace(new DisLg(true) { xFrom = 1, xTo = 2, yFrom = 0, yTo = 400, zFrom = 0, zTo = 100 }, true);
            using (Bitmap bmp = new Bitmap(400, 300))
            using (Graphics g = Graphics.FromImage(bmp)) dis.Draw(g);

            ShowCurve sc = new ShowCurve(true) { freq60 = 60, offset = new PointF(0.5f, 10) };
            for (int i = 0; i < 300; i++) sc.values.Add(i);
            PointF[] pts = sc.AsyncWritePlay(dis);
            // Samples 30..90 lie at 1..2 min once shifted by half a minute.
            Assert.Equal(61, pts.Length);
            Assert.Equal(dis.lgToScr(new PointF(1, 40), true), pts[0]);
            Assert.Equal(dis.lgToScr(new PointF(2, 100), true), pts[60]);

            // An auxiliary curve goes to the z axis.
            sc.style = AuxStyle.Pressure;
            Assert.Equal(dis.lgToScr(new PointF(1, 40), false), sc.AsyncWritePlay(dis)[0]);

            // 6000 samples a minute over a frame some 300 pixels wide: a low and a high a column.
            sc.style = AuxStyle.None;
            sc.freq60 = 6000;
            sc.offset = new PointF();
            sc.values.Clear();
            for (int i = 0; i < 18000; i++) sc.values.Add(i % 2 == 0 ? 50 : 150 + i / 1000);
            pts = sc.AsyncWritePlay(dis);
            Assert.InRange(pts.Length, dis.frmRC.Width, 2 * (dis.frmRC.Width + 2));
            Assert.All(pts, p => Assert.InRange(p.X, dis.frmRC.Left - 1, dis.frmRC.Right + 1));
            Assert.Contains(dis.lgToScrY(50), Array.ConvertAll(pts, p => p.Y));
            Assert.Contains(dis.lgToScrY(150 + 11999 / 1000), Array.ConvertAll(pts, p => p.Y));
        }
    }
}
