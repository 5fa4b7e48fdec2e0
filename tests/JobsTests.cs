/*
 * Each remaining job of the library run once through its public call or screen: chromatogram
 * records (formats, saving, export, another user's key, signing, the running noise and drift
 * test), manual work on the display, the method pages, the column dialog and the about box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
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
using U2000.data;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Dialogs are answered through OnDialog handlers on Application.Idle, because ShowDialog and
    /// modal loads block the test until the dialog closes.
    /// </summary>
    public class JobsTests
    {
        /// <summary>
        /// Reloads the user list and takes entry 0; the login test checks that LoginUser is that
        /// same entry after an administrator login.
        /// </summary>
        static User Admin()
        {
            Gbl.LoadUsers();
            return Gbl.users[0];
        }

        /// <summary>A folder of its own holding the example's three-peak run as run.TXT.</summary>
        static string RunTxt()
        {
            // A Guid-named folder keeps runs apart, and lets each test delete everything it wrote
            // (run.cdf, run.U20, n2k.DAT) with one Directory.Delete.
            string dir = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "run.TXT");
            // The name run.TXT matters: the export and save steps write run.cdf and run.U20 beside
            // it, and the tests open them by those names.
            File.Move(ExampleTests.MakeRun(), file);
            return file;
        }

        /// <summary>
        /// Runs the processing steps in this fixed order; tests call it again after adding a manual
        /// command to the method, so that the command acts on peaks found afresh from the signal.
        /// </summary>
        static void Chain(U20 u)
        {
            Assert.True(u.Analysis(true, true));
            u.Manual_Execute();
            u.PrepareRltPeaks();
            u.Calculate();
            u.Make(true);
        }

        /// <summary>
        /// Runs act on the first shown form that match accepts, from the message loop of the
        /// modal dialog that is about to open; the handler is returned for one that may not open.
        /// </summary>
        static EventHandler OnDialog(Func<Form, bool> match, Action<Form> act)
        {
            // Declared null first so the lambda can name itself and unhook itself.
            EventHandler idle = null;
            idle = (s, e) =>
            {
                // Idle is raised by the message loop of the modal dialog once it is up, so this
                // scan runs while ShowDialog or Load is still blocking the test.
                foreach (Form f in Application.OpenForms)
                    if (f.Visible && match(f))
                    {
                        // Unhooked before act, so act, which may close this form or open another
                        // one, cannot enter the handler again; it acts at most once.
                        Application.Idle -= idle;
                        act(f);
                        return;
                    }
            };
            Application.Idle += idle;
            // Returned so a caller can unhook it in a finally block when the dialog may never
            // open; otherwise it would stay hooked and fire in a later test.
            return idle;
        }

        static bool IsMessageBox(Form f)
        {
            // The form that MessageBox shows is not a public type, so it is matched by its runtime
            // type name.
            return f.GetType().Name == "MessageBoxForm";
        }

        static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all nested children; indexing [0] throws if no control has that name, which
            // fails the test.
            return (T)parent.Controls.Find(name, true)[0];
        }

        [Fact]
        public void SplittingAPeakWithTheDefaultSettingsKeepsItsArea()
        {
            U20 u = new U20();
            Assert.True(u.Load(Admin(), RunTxt()));
            Chain(u);
            // Peaks are in time order (2, 4.5 and 7 min), so index 1 is the middle peak, the one
            // that gets split.
            float whole = u.RltPeaks[1].area;
            // The split takes one time, 4.5 min; the second time is left NaN.
            u.method.ItgResult.Integral.mcs.Add(new ManuCommand(ManualStyle.Split, 4.5f, float.NaN));
            Chain(u);
            // The middle peak becomes two, so three peaks turn into four, and the halves at
            // indices 1 and 2 add up to the whole area to one decimal.
            Assert.Equal(4, u.RltPeaks.Count);
            Assert.Equal(whole, u.RltPeaks[1].area + u.RltPeaks[2].area, 1);
        }

        [Fact]
        public void RecordsLoadFromTxtDatCdfAndU20AndExportCdf()
        {
            User admin = Admin();
            string txt = RunTxt(), dir = Path.GetDirectoryName(txt);

            U20 a = new U20();
            Assert.True(a.Load(admin, txt));
            // One value per line of MakeRun: 6001 values.
            Assert.Equal(6001, a.ordinate_values.Count);
            // Points lie 1/600 min apart, which is 10 a second.
            Assert.Equal(10, a.analyse.argu.freq, 2);
            Assert.Equal("mAu", a.detector_unit);
            Assert.Same(admin, a.Current);
            Chain(a);
            Assert.Equal(3, a.RltPeaks.Count);

            // A .DAT: 8-byte records, an int32 in thousandths and 4 bytes skipped, at 10 Hz.
            string dat = Path.Combine(dir, "n2k.DAT");
            // Each record is the int i * 1500 followed by -1, the four bytes the loader skips.
            using (BinaryWriter bw = new BinaryWriter(File.Create(dat)))
                for (int i = 0; i < 20; i++) { bw.Write(i * 1500); bw.Write(-1); }
            U20 d = new U20();
            Assert.True(d.Load(admin, dat));
            Assert.Equal(20, d.ordinate_values.Count);
            // The last record is 19 * 1500 = 28500 thousandths, so 28.5.
            Assert.Equal(28.5f, d.ordinate_values[19]);
            // The rate is the fixed constant, since the file holds no times.
            Assert.Equal(U20.N2000DatFreq, d.analyse.argu.freq);
            Assert.Equal("mV", d.detector_unit);

            // A .CDF in AU over minutes: the signal comes in mAU, the rate from the run length.
            cdf c = new cdf { detector_unit = "AU", retention_unit = "minutes", actual_run_time_length = 0.5f, sample_amount = 2 };
            // Values 0 to 0.059 AU; read back in mAU they are 0 to 59.
            for (int i = 0; i < 60; i++) c.ordinate_values.Add(i * 0.001f);
            string cdfFile = Path.Combine(dir, "andi.cdf");
            Assert.True(c.Save(ref cdfFile));
            U20 n = new U20();
            Assert.True(n.Load(admin, cdfFile));
            Assert.Equal(60, n.ordinate_values.Count);
            Assert.Equal(59f, n.ordinate_values[59], 3);
            // 60 points over a run of 0.5 min (30 s) give 2 points a second, with times then in
            // seconds.
            Assert.Equal(2, n.analyse.argu.freq, 4);
            Assert.Equal("mAu", n.detector_unit);
            Assert.Equal("seconds", n.retention_unit);
            // The sample amount written in the file ends up in the method's integral settings.
            Assert.Equal(2f, n.method.ItgResult.Integral.SampleAmount);

            // The record of the run exported as .cdf beside it loads back the same.
            a.method.ItgResult.Integral.SampleAmount = 3;
            // The export writes run.cdf beside run.TXT, which is the path loaded next.
            Assert.True(a.ExportCDF());
            U20 e = new U20();
            Assert.True(e.Load(admin, Path.Combine(dir, "run.cdf")));
            Assert.Equal(a.ordinate_values, e.ordinate_values);
            Assert.Equal(a.analyse.argu.freq, e.analyse.argu.freq, 3);
            Assert.Equal("mAu", e.detector_unit);
            // The amount set to 3 before the export comes back, so the export takes it from the
            // method.
            Assert.Equal(3f, e.method.ItgResult.Integral.SampleAmount);

            // Saved as its own .U20 beside the text file, and loaded back.
            Assert.True(a.Save());
            // Separators are turned into '/' so the saved path compares equal to the Path.Combine
            // result where '/' is the separator.
            Assert.Equal(Path.Combine(dir, "run.U20"), a.fullname.Replace('\\', '/'));
            U20 u = new U20();
            // Open for reading in another program meanwhile: reading it is still allowed.
            EventHandler box = OnDialog(IsMessageBox, f => f.Close());
            // FileShare.Read lets the loader open the file as well, but only for reading while
            // this stream holds it.
            using (new FileStream(Path.Combine(dir, "run.U20"), FileMode.Open, FileAccess.Read, FileShare.Read))
                try { Assert.True(u.Load(admin, Path.Combine(dir, "run.U20"))); }
                finally { Application.Idle -= box; }
            Assert.Equal(a.ordinate_values, u.ordinate_values);
            Assert.Equal(a.analyse.argu.freq, u.analyse.argu.freq);
            Chain(u);
            Assert.Equal(3, u.RltPeaks.Count);

            // A missing file gives false.
            Assert.False(new U20().Load(admin, Path.Combine(dir, "none.U20")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ASavedRecordKeepsSignalMethodOwnerHistoryArchivesAndSignatures()
        {
            // A clone, so changing sign does not touch the shared users[0].
            User login = Admin().Clone();
            login.sign = new byte[] { 1, 2, 3 };
            string txt = RunTxt();
            U20 a = new U20();
            Assert.True(a.Load(login, txt));

            // The record passes to an assistant administrator and is signed.
            string name = "ann" + Guid.NewGuid().ToString("N");
            // An assistant under user 0 (idxOwner 0), with a key made from the name and a
            // password.
            User ann = new User { name = name, rank = UserRank.assist, key = User.MakeKey(name, "pw"), idxOwner = 0 };
            // Put in the user list so the saved owner can be matched when the record loads; it is
            // taken out again just after that load.
            Gbl.users.Add(ann);
            a.Current = ann;
            // Refreshes U2000_currents from Current; after loading there is exactly one entry, and
            // it begins with ann's name in brackets.
            a.refresh_U2000_currents();
            Assert.True(a.ChargerSign());
            // Changed after signing, so the later check for {1, 2, 3} needs the record to hold the
            // bytes as signed, not the live array.
            login.sign[0] = 9;
            // A version of the method, written by the login: it deletes the peak at 4.5 min.
            Archive arch = new Archive { text = login.Text, uRank = login.rank, note = "deleted one" };
            arch.method.Calculate.D.ColumnL = 250;
            arch.method.ItgResult.Integral.mcs.Add(new ManuCommand(ManualStyle.Delete, 4, 5));
            arch.ais = arch.method.Changes(a.method);
            a.archives.Add(arch);
            Assert.True(a.Save());

            U20 b = new U20();
            // After loading, the only archive is current and its method is in force: column length
            // 250, and only the peaks at 2 and 7 min survive Chain.
            Assert.True(b.Load(login, a.fullname));
            Gbl.users.Remove(ann);
            Assert.Equal(a.ordinate_values, b.ordinate_values);
            Assert.Equal(a.analyse.argu.freq, b.analyse.argu.freq);
            // The loaded record's owner is the very User object from the list, not a copy.
            Assert.Same(ann, b.Current);
            Assert.Single(b.U2000_currents);
            Assert.Equal(a.U2000_currents, b.U2000_currents);
            Assert.StartsWith("[" + name + "]|", b.U2000_currents[0]);
            Assert.Equal(new byte[] { 1, 2, 3 }, b.U2000_chargers.Single().sign);
            Assert.Equal(-1, b.U2000_chargers[0].rank);
            Assert.Same(b.archives.Single(), b.CurArchive);
            Assert.Equal(arch.name, b.CurArchive.name);
            Assert.Equal("deleted one", b.CurArchive.note);
            Assert.Equal(arch.ais.Count, b.CurArchive.ais.Count);
            Assert.Equal(250, b.method.Calculate.D.ColumnL);
            Chain(b);
            // Peak times are rounded to 0.1 min before they are compared.
            Assert.Equal(new[] { 2f, 7f }, b.RltPeaks.Select(p => (float)Math.Round(p.pkv.X, 1)));

            // Only administrators sign: a guest is told so and adds no signature.
            U20 g = new U20();
            Assert.True(g.Load(Gbl.guest, txt));
            string told = null;
            // Catches whatever modal form the signing opens, keeps its title and closes it, so
            // ChargerSign can return.
            OnDialog(f => f.Modal, f => { told = f.Text; f.Close(); });
            Assert.False(g.ChargerSign());
            // The refusal's title joins the charger and sign texts.
            Assert.Equal(Txts.OffMain.Charger + Txts.OffMain.Sign, told);
            Assert.Empty(g.U2000_chargers);
            // Removes the run's folder, including the saved .U20.
            Directory.Delete(Path.GetDirectoryName(txt), true);
        }

        [Fact]
        public void AnotherUsersRecordAsksForAKeyAndAWrongKeyIsRefused()
        {
            User admin = Admin();
            // A user of another station, under that station's administrator.
            string g = Guid.NewGuid().ToString("N");
            // The administrator of another station, with a password the admin here does not have.
            User lab = new User { name = "lab" + g, rank = UserRank.admin, key = User.MakeKey("lab" + g, "elsewhere") };
            Gbl.users.Add(lab);
            // Rank 1, owned by lab through lab's index in the user list.
            User bob = new User { name = "bob" + g, rank = 1, key = User.MakeKey("bob" + g, "pw"), idxOwner = Gbl.users.IndexOf(lab) };
            Gbl.users.Add(bob);
            string txt = RunTxt();
            U20 a = new U20();
            Assert.True(a.Load(bob, txt));
            Assert.True(a.Save());
            // Both are removed before the record is opened again, so neither is in the user list
            // and the load asks for a key through FileKeyFm.
            Gbl.users.Remove(bob);
            Gbl.users.Remove(lab);

            // Here the record asks for a key: the wrong one is refused, bob's own one opens it.
            var seen = new List<string>();
            // Types a key into tbUser and presses OK; when the dialog stays open (DialogResult
            // None), the text of lbResult is recorded as well.
            Action<Form, string> type = (f, key) =>
            {
                Find<TextBox>(f, "tbUser").Text = key;
                Find<Button>(f, "btnOK").PerformClick();
                seen.Add(f.DialogResult + (f.DialogResult == DialogResult.None ? "|" + Find<Label>(f, "lbResult").Text : ""));
            };
            OnDialog(f => f is FileKeyFm, f =>
            {
                // First records the names the dialog shows for the record's user and its
                // administrator, then tries the wrong key and then bob's.
                seen.Add(Find<Label>(f, "lbUserV").Text + "|" + Find<Label>(f, "lbAdminV").Text);
                type(f, "wrong");
                type(f, "pw");
            });
            U20 b = new U20();
            Assert.True(b.Load(admin, a.fullname));
            // Expected: the names bob|lab, then a refusal with UnmatchKey, then OK.
            Assert.Equal(new[] { bob.name + "|" + lab.name, "None|" + Txts.Backup.UnmatchKey, "OK" }, seen.ToArray());
            // Opening with bob's key does not change the current user: it stays admin.
            Assert.Same(admin, b.Current);
            Assert.Equal(a.ordinate_values, b.ordinate_values);

            // Cancelled after a wrong key, the record stays shut and no message is shown.
            seen.Clear();
            // pW differs from pw only in case and is still refused; Cancel then closes the dialog.
            OnDialog(f => f is FileKeyFm, f => { type(f, "pW"); Find<Button>(f, "btnCancel").PerformClick(); });
            Assert.False(new U20().Load(admin, a.fullname));
            // Only the refusal is recorded; a message box would block here, since no handler
            // answers it.
            Assert.Equal(new[] { "None|" + Txts.Backup.UnmatchKey }, seen.ToArray());
            Directory.Delete(Path.GetDirectoryName(txt), true);
        }

        /// <summary>
        /// As during a run: the signal grows a minute at a time, is smoothed, and the base test
        /// follows it. The baseline rises 0.5 mV a minute with ±0.05 mV of noise.
        /// </summary>
        [Fact]
        public void TheRunningBaseTestGivesNoiseAndDriftOfTheGrowingSignal()
        {
            U20 u = new U20 { detector_unit = "mV" };
            // At 10 points a second, each minute adds 600 samples.
            u.analyse.argu.freq = 10;
            var shown = new List<string>();
            for (int minute = 1; minute <= 4; minute++)
            {
                for (int i = 0; i < 600; i++)
                {
                    int n = u.ordinate_values.Count;
                    // The value rises 0.5 per 600 samples, that is per minute, and goes up and
                    // down by 0.05 on even and odd n, so it spans 0.1 peak to peak. For example, n
                    // = 600 gives 1.55 and n = 601 gives about 1.45.
                    u.ordinate_values.Add(1 + 0.5f * n / 600 + (n % 2 == 0 ? 0.05f : -0.05f));
                }
                // The signal is smoothed before each base test, as during a run.
                u.OriSmooth(true);
                Assert.True(u.BaseTest(), minute.ToString());
                shown.Add(u.BaseNoiseDrift);
                // The first minute yields no drift segment; from the second on there is exactly
                // one.
                Assert.Equal(minute == 1 ? 0 : 1, u.analyse.parallelEDs.Count);
            }
            // The first minute shows only the labels with no values.
            string noise = U2000.txts.U2000.Noise + ": ", drift = "  " + U2000.txts.U2000.Drift + ": ";
            Assert.Equal(noise + drift, shown[0]);
            foreach (string s in shown.Skip(1))
            {
                // Splitting for example "0.1 mV  Drift: 0.5 mV/min" on the two unit strings gives
                // "0.1", "0.5" and "".
                string[] v = s.Substring(noise.Length).Split(new[] { " mV" + drift, " mV/min" }, StringSplitOptions.None);
                Assert.Equal(0.1, float.Parse(v[0]), 2);
                Assert.Equal(0.5, float.Parse(v[1]), 2);
            }
            // Drift spans minute 1 to now, noise the last minute.
            Assert.Equal(1, u.analyse.parallelEDs[0].UL.X, 2);
            Assert.Equal(4, u.analyse.parallelEDs[0].UR.X, 2);
            Assert.Equal(3, u.analyse.parallelENs.Single().UL.X, 2);
        }

        [Fact]
        public void ManualWorkOnTheDisplayHandsOverACommandAndAddsAndErasesLabels()
        {
            string txt = RunTxt();
            U20 u = new U20();
            Assert.True(u.Load(Admin(), txt));
            Chain(u);
            using (Form form = new Form { ClientSize = new Size(800, 500) })
            using (Bitmap bmp = new Bitmap(800, 500))
            {
                // The box sits in a shown form, so it has a handle and a size to draw and take
                // clicks with.
                DisplayBox box = new DisplayBox { Dock = DockStyle.Fill };
                form.Controls.Add(box);
                form.Show();
                U20Dis dis = box.dis;
                dis.AppendU20(u);
                Action draw = () => { using (Graphics g = Graphics.FromImage(bmp)) dis.Draw(g); };
                // Each click moves the mouse there, draws, and then clicks, so the display has
                // handled the hover at that point before the click.
                Action<PointF, MouseButtons> click = (p, b) =>
                {
                    dis.MouseMove(box, new MouseEventArgs(MouseButtons.None, 0, (int)p.X, (int)p.Y, 0));
                    draw();
                    dis.MouseClick(box, new MouseEventArgs(b, 1, (int)p.X, (int)p.Y, 0));
                };
                draw();
                float y = dis.frmRC.Top + dis.frmRC.Height / 2;
                // The extra 0.5 rounds to the nearest pixel when the click truncates it to int; y
                // is the middle of the frame.
                Func<float, PointF> at = t => new PointF(dis.lgToScrX(t) + 0.5f, y);
                var exits = new List<ManuCommand>();
                ExitManual exit = c => exits.Add(c);

                // Two clicks give a deletion from 4 to 5 minutes; kept in the method, it takes
                // away the peak at 4.5 min.
                dis.BeginManual(ManualStyle.Delete, exit);
                // The first click of a deletion hands nothing over; the second ends it with a
                // Delete command from 4 to 5 min.
                click(at(4), MouseButtons.Left);
                Assert.Empty(exits);
                click(at(5), MouseButtons.Left);
                ManuCommand cmd = exits.Single();
                Assert.Equal(ManualStyle.Delete, cmd.style);
                Assert.Equal(4, cmd.time1, 1);
                Assert.Equal(5, cmd.time2, 1);
                // The command only takes effect once it is in the method and Chain runs again.
                u.method.ItgResult.Integral.mcs.Add(cmd);
                Chain(u);
                Assert.Equal(new[] { 2f, 7f }, u.RltPeaks.Select(p => (float)Math.Round(p.pkv.X, 1)));

                // A text, through the new-text dialog, and an arrow from two clicks.
                exits.Clear();
                // A copy of the method from before the labels, to compare against.
                Method before = new Method();
                before.From(u.method);
                dis.BeginManual(ManualStyle.AddText, exit);
                // The dialog opened by the text click gets "benzene" and is accepted.
                OnDialog(f => f is NewTextFm, f => { f.Controls.OfType<TextBox>().Single().Text = "benzene"; f.AcceptButton.PerformClick(); });
                click(at(3), MouseButtons.Left);
                // The text is stored in the method, centred at the clicked time of 3 min.
                DisText text = u.method.disTexts.Single();
                Assert.Equal("benzene", text.content);
                Assert.Equal(3, text.center.X, 1);
                dis.BeginManual(ManualStyle.NewArrow, exit);
                click(at(6), MouseButtons.Left);
                // The arrow ends half a minute later and 40 pixels higher.
                click(new PointF(at(6.5f).X, y - 40), MouseButtons.Left);
                DisArrow arrow = u.method.disArrows.Single();
                Assert.Equal(6, arrow.start.X, 1);
                Assert.Equal(6.5, arrow.end.X, 1);
                // Each label hands over null rather than a command.
                Assert.Equal(new ManuCommand[] { null, null }, exits);
                // Adding labels shows up as exactly one change, LabelChanged.
                Assert.Equal(Txts.ItgResult.LabelChanged, u.method.Changes(before).Single().item);

                // Erased by a click on each; a right click ends the erasing.
                draw();
                // The draw just before this updates text.Screen and the arrow's screen ends, which
                // the clicks below aim at.
                dis.BeginManual(ManualStyle.EraseText, exit);
                click(new PointF(text.Screen.X + text.Screen.Width / 2, text.Screen.Y + text.Screen.Height / 2), MouseButtons.Left);
                Assert.Empty(u.method.disTexts);
                click(new PointF((arrow.ScrStart.X + arrow.ScrEnd.X) / 2, (arrow.ScrStart.Y + arrow.ScrEnd.Y) / 2), MouseButtons.Left);
                Assert.Empty(u.method.disArrows);
                // Each erasing click hands over once, and the right click hands over a third time
                // and ends erasing.
                Assert.Equal(2, exits.Count);
                click(at(3), MouseButtons.Right);
                Assert.Equal(3, exits.Count);
                // With both labels erased, the method no longer differs from the copy.
                Assert.Empty(u.method.Changes(before));
            }
            Directory.Delete(Path.GetDirectoryName(txt), true);
        }

        /// <summary>
        /// Binds the page to the part (Refresh(true) shows it) and adopts it unchanged
        /// (Refresh(false) writes the controls back, losing nothing); then adopts once more after
        /// edit, and gives the items by which the method differs from before.
        /// </summary>
        static string[] EditPage(mPartUC page, mPart part, Action<mPartUC> edit)
        {
            Method before = new Method();
            before.From(part.method);
            using (Form form = new Form { ClientSize = new Size(1000, 720) })
            {
                page.Dock = DockStyle.Fill;
                form.Controls.Add(page);
                form.Show();
                // Setting ptFmMtd binds the page to the part.
                page.ptFmMtd = part;
                Button adopt = Find<Button>(page, "btnAdopt");
                // Adopting before any edit must report no change, which shows that the controls
                // write back every field unchanged.
                adopt.PerformClick();
                Assert.False(part.AdoptChanged, page.GetType().Name);
                edit(page);
                adopt.PerformClick();
                Assert.True(part.AdoptChanged, page.GetType().Name);
                // Returns the items of the method's changes against the copy taken before.
                return part.method.Changes(before).Select(i => i.item).ToArray();
            }
        }

        [Fact]
        public void MethodPagesShowTheirPartAndWriteAnEditBackIntoTheMethod()
        {
            Method m = new Method();
            Calcu c = m.Calculate.D;
            // Values other than the defaults, so the first adopt exposes any field the page fails
            // to show or write back.
            c.Criteria = CalcuCriteria.Custom; c.WidthStyle = WidthStyle.General; c.Width0 = 30;
            c.EfficiencyStyle = EfficiencyStyle.Formula3; c.ResolutionStyle = ResolutionStyle.Formula1;
            c.UncalStyle = RespStyle.rsHeight; c.UncalFactor = 0.5f; c.UseAmtScale = true; c.AmtScaleF = 1000;
            c.ScaleUnit = "ng"; c.UnretainT = 0.7f; c.ColumnL = 150; c.HideInternal = true; c.ResultStyle = ResultStyle.ByCompounds;
            c.CusCalcus[1].header = "twice"; c.CusCalcus[1].formula = "Amt*2";
            string calc = Txts.Calculate.Calculate + ": ";
            // Only the column length edit shows up as a change, and 250 reaches the method.
            Assert.Equal(new[] { calc + Txts.Calculate.ColumnLength },
                EditPage(new CalculateUC(), m.Calculate, p => Find<TextBox>(p, "tbColumnLength").Text = "250"));
            Assert.Equal(250, m.Calculate.D.ColumnL);

            GraphOpt g = m.GraphOpt;
            g.BackColor = Color.Black; g.ForeColor = Color.Yellow; g.Font = new Font(FontFamily.GenericSerif, 12, FontStyle.Bold);
            g.BlStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
            // The chained assignment sets all five to false.
            g.Grid = g.BlShow = g.BlMark = g.PkName = g.PkRetainT = false;
            g.PkGroup = g.PkArea = g.PkHeight = g.PkNo = true;
            Assert.Equal(new[] { Txts.GraphOpt.GraphOpt + ": " + Txts.GraphOpt.Grid },
                EditPage(new GraphOptUC(), g, p => Find<CheckBox>(p, "cbGrid").Checked = true));
            Assert.True(m.GraphOpt.Grid);

            ReportEdit r = m.ReportEdit;
            // Size style 5 is paired with the size at index 5 of the page's table.
            r.Page.SizeStyle = 5; r.Page.PgSize = RptPageUC.sizes[5].size; r.Page.Landscape = true;
            r.Page.Margins = new System.Drawing.Printing.Margins(10, 20, 30, 40);
            r.Page.TitleFont = new Font(FontFamily.GenericMonospace, 20, FontStyle.Italic); r.Page.TitleColor = Color.Red;
            r.Page.UseFooter = true; r.Page.Footer = "footer"; r.Page.SysInfo = false;
            r.Audit = true; r.ChmImageDisLg = 1; r.CalImageSize = new SizeF(50, 300); r.Result = false;
            string rpt = Txts.ReportEdit.ReportEdit + ": ";
            Assert.Equal(new[] { rpt + Txts.ReportEdit.Page + ", " + Txts.ReportEdit.Margin, rpt + Txts.ReportEdit.Audit },
                EditPage(new ReportEditUC(), r, p =>
                {
                    // The first number box on the page control is the left margin: 77 reaches
                    // Margins.Left and counts as a Page, Margin change.
                    Find<RptPageUC>(p, "page").Controls.OfType<NumericUpDown>().First().Value = 77;
                    Find<CheckBox>(p, "cbAudit").Checked = false;
                }));
            Assert.Equal(77, m.ReportEdit.Page.Margins.Left);
            Assert.False(m.ReportEdit.Audit);

            Cmpds d = m.Compounds.D;
            d.RespStyle = RespStyle.rsHeight; d.AmtStyle = AmtStyle.asLnOrigin; d.AmtUnit = "mg/L";
            d.List.Add(new Cmpd { name = "toluene", PeakRT = 4.5f, timeWidth = 0.2f });
            // Benzene uses toluene, List[0], as its internal standard.
            d.List.Add(new Cmpd { name = "benzene", PeakRT = 2, timeWidth = 0.1f, istd = d.List[0], IstdNo = 0, istdAmount = 3, cusFactors = "1.5" });
            Assert.Equal(new[] { Txts.Compounds.Compounds + ": " + Txts.Compounds.AmtUnit },
                EditPage(new CompoundsUC(), m.Compounds, p =>
                {
                    Find<TextBox>(p, "tbAmtUnit").Text = "ug/L";
                    ((CompoundsUC)p).gvCmpds.Rows[1].Cells["ccpdTimeWidth"].Value = 0.3f;
                }));
            Assert.Equal(0.3f, m.Compounds.D.List[1].timeWidth);
            // After adopting, benzene's internal standard is still the same object as the list's
            // first compound.
            Assert.Same(m.Compounds.D.List[0], m.Compounds.D.List[1].istd);
        }

        [Fact]
        public void AmountsTypedForACalibrationGoToThePendingLevelsAndAClearedCellIsZero()
        {
            Compounds part = new Method().Compounds;
            part.D.List.Add(new Cmpd { name = "toluene", PeakRT = 4.5f });
            part.D.List.Add(new Cmpd { name = "benzene", PeakRT = 2 });
            using (Form form = new Form { ClientSize = new Size(1000, 720) })
            using (CompoundsUC page = new CompoundsUC { Dock = DockStyle.Fill })
            {
                form.Controls.Add(page);
                form.Show();
                page.ptFmMtd = part;
                // The add-level mode is chosen before the amount button opens the amount grid.
                Find<RadioButton>(page, "rbAddLevel").Checked = true;
                Find<Button>(page, "btnCmpdAmount").PerformClick();
                DataGridView gv = Find<DataGridView>(page, "gvCmpdsAmt");
                // The second amount edited to nothing: the cell then holds DBNull, as a cleared
                // cell of .NET's grid does.
                foreach (string typed in new[] { "5", "" })
                {
                    // Row 0 gets 5, and row 1 is edited to nothing.
                    gv.CurrentCell = gv.Rows[typed == "5" ? 0 : 1].Cells["ccaAmount"];
                    gv.BeginEdit(true);
                    gv.EditingControl.Text = typed;
                    gv.EndEdit();
                }
                // One repeat, then OK stores the levels.
                Find<TextBox>(page, "tbRepeatN").Text = "1";
                Find<Button>(page, "btnCmpdAmtOK").PerformClick();
                // The emptied cell gives an amount of 0.
                Assert.Equal(new[] { 5f, 0f }, ((Compounds)page.part).D.List.Select(c => c.level.amount));
            }
        }

        [Fact]
        public void ARememberedKeyFillsTheNextLoginAndItsFileDoesNotGiveItBack()
        {
            Gbl.LoadUsers();
            // The remembered login lives in Config/sys.lgs under the startup path; it is deleted
            // so the first pass starts without one.
            string config = Path.Combine(Application.StartupPath, "Config"), lgs = Path.Combine(config, "sys.lgs");
            Directory.CreateDirectory(config);
            File.Delete(lgs);
            string shown = null;
            // The first pass types 123456 and ticks remember; the second types nothing and records
            // what the key box shows.
            foreach (string typed in new[] { "123456", null })
                using (LoginFm login = new LoginFm())
                {
                    OnDialog(f => f == login, f =>
                    {
                        ComboBox rank = Find<ComboBox>(f, "cbRank");
                        rank.SelectedIndex = rank.Items.IndexOf(Txts.OnMain.rkAdmin);
                        // Setting SelectedIndex in code does not raise SelectionChangeCommitted,
                        // so the handler is called through reflection.
                        typeof(LoginFm).GetMethod("cbRank_SelectionChangeCommitted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                            .Invoke(f, new object[] { rank, EventArgs.Empty });
                        TextBox tbKey = Find<TextBox>(f, "tbKey");
                        // Overwritten on each pass; the value kept is from the second pass, which
                        // is the remembered key.
                        shown = tbKey.Text;
                        if (typed != null) { tbKey.Text = typed; Find<CheckBox>(f, "cbRemUserKey").Checked = true; }
                        Find<Button>(f, "btnOK").PerformClick();
                    });
                    Assert.True(login.ModelShow());
                    Assert.Same(Gbl.users[0], login.LoginUser);
                }
            Assert.Equal("123456", shown);

            // The remembered key, undone with what the file itself holds, is not the key.
            User saved = new User();
            // The file starts with a count, 1, followed by one user record.
            using (BinaryReader br = new BinaryReader(File.OpenRead(lgs))) { Assert.Equal(1, br.ReadInt32()); saved.Read(br); }
            byte[] ket = (byte[])typeof(User).GetField("ket", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(saved);
            byte[] key = U2000.gbl.Bytes(saved.key);
            // Each byte of the stored ket is XORed with byte i % length of the key from the same
            // file; the result must not contain the typed key.
            Assert.DoesNotContain("123456", U2000.gbl.Str(ket.Select((b, i) => (byte)(b ^ key[i % key.Length])).ToArray()));
            // Deleted so no remembered login carries over into other tests.
            File.Delete(lgs);
        }

        static string[] Order(DataGridView gv)
        {
            // Columns in the order shown on screen (DisplayIndex), not their order in the
            // collection.
            return gv.Columns.Cast<DataGridViewColumn>().OrderBy(k => k.DisplayIndex).Select(k => k.Name).ToArray();
        }

        [Fact]
        public void TheColumnDialogHidesReordersAndFormatsColumnsAndASavedLayoutComesBack()
        {
            using (Form form = new Form())
            {
                DataGridView gv = new DataGridView();
                foreach (string n in new[] { "clmA", "clmB", "clmC" }) gv.Columns.Add(n, n);
                form.Controls.Add(gv);
                form.Show();
                // The first layout, as a method stores it: written and read back.
                MemoryStream ms = new MemoryStream();
                BinaryWriter bw = new BinaryWriter(ms);
                // One item per column, written and then read back until the stream ends, giving
                // the first layout.
                foreach (gvColumnItem ci in Gbl.gvRetCurrentCI(gv)) ci.Write(bw);
                ms.Position = 0;
                BinaryReader br = new BinaryReader(ms);
                var saved = new List<gvColumnItem>();
                while (ms.Position < ms.Length) { gvColumnItem ci = new gvColumnItem(); ci.Read(br); saved.Add(ci); }

                // B hidden, C formatted and dragged to the top.
                OnDialog(f => f is GvColumnsFm, f =>
                {
                    DataGridView rows = Find<DataGridView>(f, "gvColumns");
                    // Row 1 is clmB and row 2 is clmC; moving row 2 to the top makes C the first
                    // column.
                    rows.Rows[1].Cells["clmVisible"].Value = false;
                    rows.Rows[2].Cells["clmFormat"].Value = "0.00";
                    DataGridViewRow c = rows.Rows[2];
                    rows.Rows.Remove(c);
                    rows.Rows.Insert(0, c);
                    Find<Button>(f, "btnOK").PerformClick();
                });
                // ShowDialog takes the grid; OK applies the rows to its columns.
                using (GvColumnsFm dlg = new GvColumnsFm()) Assert.Equal(DialogResult.OK, dlg.ShowDialog(gv));
                Assert.Equal(new[] { "clmC", "clmA", "clmB" }, Order(gv));
                Assert.False(gv.Columns["clmB"].Visible);
                Assert.Equal("0.00", gv.Columns["clmC"].DefaultCellStyle.Format);

                // Cancelled, the dialog leaves the grid alone.
                OnDialog(f => f is GvColumnsFm, f =>
                {
                    // A change made and then cancelled: C stays visible.
                    Find<DataGridView>(f, "gvColumns").Rows[0].Cells["clmVisible"].Value = false;
                    Find<Button>(f, "btnCancel").PerformClick();
                });
                using (GvColumnsFm dlg = new GvColumnsFm()) Assert.Equal(DialogResult.Cancel, dlg.ShowDialog(gv));
                Assert.True(gv.Columns["clmC"].Visible);

                // Applying the saved layout restores the order, B's visibility and C's empty
                // format.
                Gbl.gvApplyCI(gv, saved);
                Assert.Equal(new[] { "clmA", "clmB", "clmC" }, Order(gv));
                Assert.True(gv.Columns["clmB"].Visible);
                Assert.Equal("", gv.Columns["clmC"].DefaultCellStyle.Format);
            }
        }

        [Fact]
        public void TheAboutBoxOpensWithItsNotes()
        {
            string shown = null;
            OnDialog(f => f is AboutFm, f =>
            {
                // Repaints the form before its texts are read.
                f.Refresh();
                shown = f.Text + "|" + Find<TextBox>(f, "tbNew").Text;
                Find<Button>(f, "btnOK").PerformClick();
            });
            using (AboutFm about = new AboutFm()) about.ShowDialog("what is new", "description");
            // The title is the About text, a space and the software name, and tbNew shows the
            // first argument.
            Assert.Equal(Txts.Help.About + " " + U2000.gbl.SoftName + "|what is new", shown);

            // The guide's archive saved over a file that another program holds: the error is shown.
            string held = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".RAR");
            // The file is created with FileShare.None and held open, so the guide's archive cannot
            // be written over it.
            var hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            using (new FileStream(held, FileMode.Create, FileAccess.Write, FileShare.None))
            using (AboutFm about = new AboutFm())
            using (SaveFileDialog sfd = new SaveFileDialog { OverwritePrompt = false })
            {
                // The form's private save dialog is replaced with this one, whose OverwritePrompt
                // is false, so no overwrite question appears.
                typeof(AboutFm).GetField("sfdDevExample", hidden).SetValue(about, sfd);
                // The file dialog's window is matched by type name; the handler types the held
                // path into its private name box and presses its save button, both reached through
                // FileDialog's private fields.
                OnDialog(f => f.GetType().Name == "DialogForm", f =>
                {
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", hidden).GetValue(sfd)).Text = held;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", hidden).GetValue(sfd)).PerformClick();
                });
                shown = null;
                // Keeps the title of the error message and closes it; unhooked in the finally in
                // case none appears.
                EventHandler box = OnDialog(IsMessageBox, f => { shown = f.Text; f.Close(); });
                try { typeof(AboutFm).GetMethod("lbDevExample_Click", hidden).Invoke(about, new object[] { null, EventArgs.Empty }); }
                finally { Application.Idle -= box; }
                // The error's title begins with the download text.
                Assert.StartsWith(Txts.Backup.Download, shown);
            }
            // Deleted only after its stream has been closed.
            File.Delete(held);
        }
    }
}
