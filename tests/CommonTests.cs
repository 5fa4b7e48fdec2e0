/*
 * Tests for the Common library's method settings. OddPage and OddGraph build settings with many
 * fields moved away from a plain new object. RoundTrip writes an object into a memory stream and
 * reads it back into a fresh instance, so original and copy can be compared with Identical and
 * Changes. Further tests check that a section cut short does not spoil the section after it, and
 * check the result-column values for peaks and groups. The rest open the page-setup control and a
 * list of controls and forms, each inside a form of its own.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common;
using Common.Data;
using Common.MethodUC;
using Common.UserMgr;
using U2000.analysis;
using U2000.calibrate;
using Xunit;

namespace Tests
{
    public class CommonTests
    {
        /// <summary>
        /// Sets a value for every page setting the tests look at. A field dropped by Write/Read,
        /// From or the page-setup control then shows up as a failed Identical.
        /// </summary>
        static RptPage OddPage()
        {
            RptPage p = new RptPage();
            p.SizeStyle = 5;
            // Style and size both come from entry 5 of RptPageUC.sizes, so the page agrees with
            // the style list.
            p.PgSize = RptPageUC.sizes[5].size;
            p.Landscape = true;
            // Margins takes left, right, top and bottom in that order, so here left is 10 (checked
            // further down) and no two sides share a value. A read that swapped two sides would be
            // caught.
            p.Margins = new Margins(10, 20, 30, 40);
            p.TitleFont = new Font(FontFamily.GenericSerif, 20, FontStyle.Italic);
            p.TitleColor = Color.Red;
            p.ItemFont = new Font(FontFamily.GenericMonospace, 11);
            // A colour built from ARGB values rather than a named one, so unnamed colours go
            // through the round trip as well.
            p.ItemColor = Color.FromArgb(1, 2, 3);
            p.ValueFont = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Underline);
            p.ValueColor = Color.Blue;
            p.UseFooter = true;
            p.Footer = "footer";
            p.Pattern = "logo.png";
            p.SysInfo = false;
            return p;
        }

        static GraphOpt OddGraph()
        {
            GraphOpt g = new GraphOpt();
            g.BackColor = Color.Black;
            g.ForeColor = Color.Yellow;
            g.Font = new Font(FontFamily.GenericSerif, 12, FontStyle.Bold);
            // The chained assignment makes all six switches false, and the next line makes four
            // others true, so both states of the flags travel through Write and Read.
            g.Grid = g.BlShow = g.BlMark = g.PkName = g.PkRetainT = g.AuxiCurrent = false;
            g.PkGroup = g.PkArea = g.PkHeight = g.PkNo = true;
            g.BlStyle = DashStyle.DashDot;
            g.Colors = new[] { Color.Red, Color.FromArgb(9, 8, 7) };
            // The offset uses a fractional X and a negative Y to catch a reader that rounds or
            // drops the sign.
            g.Offset = new PointF(0.5f, -2);
            return g;
        }

        /// <summary>
        /// Writes into one MemoryStream, moves it back to position 0 and reads over the same bytes.
        /// Without the rewind the reader would start at the end of the data. Neither the writer nor
        /// the reader is disposed, so the stream stays open between the two calls.
        /// </summary>
        static T RoundTrip<T>(Action<BinaryWriter> write, Func<BinaryReader, T> read)
        {
            MemoryStream ms = new MemoryStream();
            write(new BinaryWriter(ms));
            ms.Position = 0;
            return read(new BinaryReader(ms));
        }

        /// <summary>
        /// Needs the compound table and calculation settings (U2000.calibrate) to read, write and
        /// compare themselves.
        /// </summary>
        [Fact]
        public void MethodWriteThenReadRestoresEveryPart()
        {
            Method m = new Method();
            Integral itg = m.ItgResult.Integral;
            // Every integration setting is given a value of its own, so a field read back into the
            // wrong slot changes the comparison.
            itg.DeductBkgnd = true; itg.MinWidth = 0.1f; itg.MinHeight = 2; itg.MinArea = 3; itg.LockTime = 0.5f;
            itg.AutoWidthT = 7; itg.Drift = 0.01f; itg.Negtive = 4; itg.SampleAmount = 2.5f;
            itg.pps.Add(new ProgPara { TimeA = 1, TimeB = 2, MinHeight = 5, Lock = true, Tail = true });
            // The NaN end time and the result text must come back through MtdWrite/MtdRead; the
            // result text is checked on its own further down.
            itg.mcs.Add(new ManuCommand(ManualStyle.Split, 3.5f, float.NaN) { result = "ok" });
            itg.mcs.Add(new ManuCommand(ManualStyle.Group, 1, 2));
            m.ItgResult.ManuNames.Add(new U2000.data.ManuName { time = 3.2f, name = "benzene" });
            // Result columns are indexed. Hiding one column and formatting another checks that
            // both column fields are stored.
            m.ItgResult.Result[2].visible = false;
            m.ItgResult.Result[5].format = "0.0";
            m.Compounds.D.RespStyle = RespStyle.rsHeight;
            m.Compounds.D.AmtUnit = "mg/L";
            m.Compounds.D.List.Add(new Cmpd { name = "toluene", PeakRT = 4.5f, timeWidth = 0.2f });
            m.Calculate.D.UnretainT = 0.7f;
            m.Calculate.D.ColumnL = 250;
            m.GraphOpt.From(OddGraph());
            m.ReportEdit.Page.From(OddPage());
            m.ReportEdit.Audit = true;
            m.ReportEdit.ChmImageDisLg = 2;
            // The negative height must come back unchanged for ReportEdit.Identical to pass.
            m.ReportEdit.CalImageSize = new SizeF(50, -300);
            m.disTexts.Add(new DisText { center = new PointF(1, 2), content = "peak of interest" });
            m.disArrows.Add(new DisArrow { start = new PointF(1, 2), end = new PointF(3, 4) });

            // MtdWrite is passed as the writer callback; the reader fills a new Method through
            // MtdRead.
            Method back = RoundTrip(m.MtdWrite, br => { Method b = new Method(); b.MtdRead(br); return b; });
            // InsConfig is left as created, so this checks that an unchanged part also survives
            // the round trip.
            Assert.True(back.InsConfig.Identical(m.InsConfig));
            Assert.True(back.ItgResult.Identical(m.ItgResult));
            Assert.True(back.Compounds.Identical(m.Compounds));
            Assert.True(back.Calculate.Identical(m.Calculate));
            Assert.True(back.GraphOpt.Identical(m.GraphOpt));
            Assert.True(back.ReportEdit.Identical(m.ReportEdit));
            // Changes returns an empty list when no setting differs.
            Assert.Empty(back.Changes(m));
            Assert.Equal("ok", back.ItgResult.Integral.mcs[0].result);
            Assert.Equal("peak of interest", back.disTexts[0].content);
            Assert.Equal(new PointF(3, 4), back.disArrows[0].end);
            // Guards against an Identical that always answers true: a fresh Method's results must
            // differ from the edited ones.
            Assert.False(new Method().ItgResult.Identical(m.ItgResult));
        }

        [Fact]
        public void GraphOptAndRptPageReadAfterWriteAreIdentical()
        {
            GraphOpt g = OddGraph();
            // Same round trip with GraphOpt's own Write and Read; Changes must then find nothing.
            GraphOpt gb = RoundTrip(g.Write, br => { GraphOpt b = new GraphOpt(); b.Read(br); return b; });
            Assert.True(gb.Identical(g));
            Assert.Empty(gb.Changes(g));
            Assert.False(new GraphOpt().Identical(g));

            RptPage p = OddPage();
            RptPage pb = RoundTrip(p.Write, br => { RptPage b = new RptPage(); b.Read(br); return b; });
            Assert.True(pb.Identical(p));
            Assert.False(new RptPage().Identical(p));

            // From gives a page of its own: editing the copy's margins leaves the original alone.
            RptPage copy = new RptPage();
            copy.From(p);
            // Margins is a class, so this edit would reach p if From shared the object instead of
            // copying it.
            copy.Margins.Left = 99;
            Assert.Equal(10, p.Margins.Left);
            Assert.False(copy.Identical(p));
            // -1 stands for the default size.
            RptPage def = new RptPage();
            def.SizeStyle = RptPageUC.szDefault;
            Assert.True(def.Identical(new RptPage()));
        }

        [Fact]
        public void ChangesListExactlyTheSettingsThatDiffer()
        {
            GraphOpt a = new GraphOpt(), b = new GraphOpt();
            b.BackColor = Color.Gray;
            b.Font = new Font(FontFamily.GenericSerif, 12);
            b.Offset = new PointF(0, 3);
            b.ForeColor = Color.FromArgb(a.ForeColor.ToArgb());     // the same colour, no longer named
            // Changes returns one AuditItem per differing setting, in a fixed order. Here that is
            // background colour, font and Y offset. The fore colour is not listed, because a
            // colour rebuilt from the same ARGB counts as unchanged.
            List<AuditItem> l = a.Changes(b);
            // Each item text starts with the GraphOpt heading and a colon.
            string p = Txts.GraphOpt.GraphOpt + ": ";
            Assert.Equal(new[] { p + Txts.GraphOpt.BkgndColor, p + Txts.GraphOpt.Font, p + Txts.GraphOpt.OffsetY },
                l.Select(i => i.item).ToArray());
            // The third item is the Y offset; old and new values are given as plain number text,
            // since X stayed 0.
            Assert.Equal("0", l[2].oldv);
            Assert.Equal("3", l[2].newv);
            Assert.False(a.Identical(b));

            ReportEdit r = new ReportEdit(), s = new ReportEdit();
            // Setting the default size style explicitly produces no item. The margins and value
            // colour each give one item under the Page heading, and Audit gives one directly under
            // ReportEdit.
            s.Page.SizeStyle = RptPageUC.szDefault;     // the same as -1
            s.Page.Margins = new Margins(60, 60, 60, 80);
            s.Page.ValueColor = Color.Green;
            s.Audit = true;
            l = r.Changes(s);
            p = Txts.ReportEdit.ReportEdit + ": " + Txts.ReportEdit.Page + ", ";
            // The value-colour item is built by joining the Value and Color texts.
            Assert.Equal(new[] { p + Txts.ReportEdit.Margin, p + Txts.ReportEdit.Value + Txts.ReportEdit.Color,
                Txts.ReportEdit.ReportEdit + ": " + Txts.ReportEdit.Audit }, l.Select(i => i.item).ToArray());

            ItgResult x = new ItgResult(), y = new ItgResult();
            y.Integral.SampleAmount = 3;
            y.Result[5].visible = true;
            y.ManuNames.Add(new U2000.data.ManuName { time = 1, name = "n" });
            // Three edits, and Changes must report three items.
            Assert.Equal(3, x.Changes(y).Count);
            Assert.False(x.Identical(y));
            // From copies x over y, after which the two compare identical again.
            y.From(x);
            Assert.True(x.Identical(y));
        }

        [Fact]
        public void ASectionThatFailsToReadDoesNotSpoilTheNext()
        {
            ReportEdit r = new ReportEdit();
            r.Page.From(OddPage());
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write(8); bw.Write(0); bw.Write(Color.Red.ToArgb());     // a GraphOpt block cut short
            // The ReportEdit section follows straight after the short GraphOpt bytes in the same
            // stream.
            r.WritePart(bw);
            ms.Position = 0;
            BinaryReader br = new BinaryReader(ms);
            // ReadPart must throw on the short block and still leave the stream where the next
            // section starts, since the ReportEdit read right after it has to succeed.
            Assert.Throws<EndOfStreamException>(() => new GraphOpt().ReadPart(br));
            ReportEdit back = new ReportEdit();
            back.ReadPart(br);
            Assert.True(back.Identical(r));
            // The ReportEdit section is read to its last byte, with nothing left over.
            Assert.Equal(ms.Length, ms.Position);
        }

        [Fact]
        public void ResultColumnsOfPeaksAndGroups()
        {
            Analyse an = new Analyse();
            Peak p1 = new Peak(an, true), p2 = new Peak(an, true), p3 = new Peak(an, true);
            p1.name = "A"; p1.pkv = new PointF(1.5f, 10); p1.area = 10; p1.areaPer = 20; p1.amount = 1;
            // The custom column clmCustom3 reads customs[2], so custom columns are numbered from
            // 1.
            p1.customs[2].value = 7;
            p2.area = 30; p2.areaPer = 60; p2.GroupName = "G";
            p3.area = 10; p3.areaPer = 20; p3.amount = 5;
            // Each default result column must give a non-null value for p1; the column name serves
            // as the failure message.
            foreach (gvColumnItem ci in ItgResultUC.DefaultResult())
                Assert.True(ItgResultUC.pk_result(p1, false, ci.clm_name, ci.header) != null, ci.clm_name);
            Assert.Equal("A", ItgResultUC.pk_result(p1, false, "clmCmpdName", ""));
            Assert.Equal(1.5f, ItgResultUC.pk_result(p1, false, "clmRetainTime", ""));
            Assert.Equal(7f, ItgResultUC.pk_result(p1, false, "clmCustom3", ""));
            // An unknown column name gives null rather than an error.
            Assert.Null(ItgResultUC.pk_result(p1, false, "no", ""));

            // p1 is listed in the group, p2 named after it, p3 is outside.
            Group g = new Group { name = "G" };
            g.peaks.Add(p1);
            peak[] all = { p1, p2, p3 };
            Assert.Equal("G", ItgResultUC.gp_result(g, false, "clmCmpdName", all));
            // Area sums the members: p1 (listed, 10) plus p2 (named G, 30) gives 40, while p3's 10
            // is left out.
            Assert.Equal(40f, ItgResultUC.gp_result(g, false, "clmArea", all));
            // Percentages add the same way: 20 plus 60 gives 80.
            Assert.Equal(80f, ItgResultUC.gp_result(g, false, "clmAreaPer", all));
            Assert.Equal(1f, ItgResultUC.gp_result(g, false, "clmAmount", all));    // p2 has no amount
            Assert.True(float.IsNaN((float)ItgResultUC.gp_result(g, false, "clmAmountPer", all)));
            // A group has no retention time column value.
            Assert.Null(ItgResultUC.gp_result(g, false, "clmRetainTime", all));

            foreach (ManualStyle st in Enum.GetValues(typeof(ManualStyle)))
                Assert.NotEqual(st.ToString(), ItgResultUC.ManuStyleStr(st) ?? st.ToString());
        }

        [Fact]
        public void PageSetupShowsAndWritesBackEveryField()
        {
            using (RptPageUC uc = new RptPageUC())
            {
                RptPage p = OddPage();
                uc.rptPage.From(p);
                // Refresh(true) shows the page in the controls and Refresh(false) writes the
                // controls back. Swapping in a new page in between proves the values came from the
                // controls, not from the old object.
                uc.Refresh(true);
                uc.rptPage = new RptPage();
                uc.Refresh(false);
                Assert.True(uc.rptPage.Identical(p));

                // A page without a size style shows, and then holds, the default size.
                uc.rptPage = new RptPage();
                // A new page holds no size style until it is shown; after this it holds szDefault.
                uc.Refresh(true);
                Assert.Equal(RptPageUC.szDefault, uc.rptPage.SizeStyle);
                Assert.Equal("A4", RptPageUC.sizes[RptPageUC.szDefault].name);
                // The default entry's size equals the PgSize a new RptPage starts with, so the
                // page and the list agree.
                Assert.Equal(new RptPage().PgSize, RptPageUC.sizes[RptPageUC.szDefault].size);
            }
            using (ReportEditUC re = new ReportEditUC())
            {
                ReportEdit part = new ReportEdit();
                // Handing a ReportEdit to the editor sets its page's size style to the default as
                // well.
                re.ptFmMtd = part;
                Assert.Equal(RptPageUC.szDefault, part.Page.SizeStyle);
            }
        }

        /// <summary>
        /// Every control and form opens once; none may fail for want of a resource or a control.
        /// </summary>
        [Fact]
        public void ControlsAndFormsOpen()
        {
            Func<Control>[] makers =
            {
                () => new GraphOptUC(), () => new ReportEditUC(), () => new CalculateUC(), () => new CompoundsUC(),
                () => new DisU20UC(), () => new DisW20UC(), () => new AboutFm(), () => new LoginFm(),
                () => new GvColumnsFm(), () => new FileKeyFm(), () => new NewTextFm(), () => new PagePrintFm(),
            };
            List<string> failed = new List<string>();
            foreach (Func<Control> make in makers)
                try
                {
                    using (Control c = make())
                    {
                        // A Form is shown as it is; any other control is hosted in a new Form.
                        Form f = c as Form ?? new Form();
                        if (f != c) f.Controls.Add(c);
                        f.Show();
                        // Lets the load and paint handlers run, so failures inside them surface
                        // within the try.
                        Application.DoEvents();
                        f.Dispose();
                    }
                }
                catch (Exception e)
                {
                    // Failures are collected instead of stopping at the first one, so a single run
                    // lists every failing control with its innermost exception.
                    failed.Add(e.GetBaseException().ToString());
                }
            Assert.Empty(failed);
        }
    }
}
