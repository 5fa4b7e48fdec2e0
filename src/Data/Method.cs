/*
 * Holds one analysis method as six setting parts plus the chart's text and arrow annotations, and
 * copies, compares and serializes them as a whole. The constructor points every part back at this
 * method. Changes collects each part's audit entries and adds one entry when the annotations
 * differ. From copies another method into this one. MtdRead and MtdWrite handle a stream of tagged
 * sections, and the Write and Read overrides append the annotation lists to the base record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using U2000;
using Common.UserMgr;
using Common.MethodUC;
using System.Drawing;

namespace Common.Data
{
    public class Method : mPartRW
    {
        /// <summary>
        /// These are the section tags MtdWrite puts before each part and MtdRead matches exactly,
        /// so a saved file depends on these strings.
        /// </summary>
        const string sInsConfig = "InsConfig";
        const string sItgResult = "ItgResult";
        const string sCompounds = "Compounds";
        const string sCalculate = "Calculate";
        const string sGraphOpt = "GraphOpt";
        const string sReportEdit = "ReportEdit";
        const string sLocal = "LOCAL";

        // ----------------- 六个部分 -------------------
        public InsConfig InsConfig = new InsConfig();
        public ItgResult ItgResult = new ItgResult();
        public Compounds Compounds = new Compounds();
        public Calculate Calculate = new Calculate();
        public GraphOpt GraphOpt = new GraphOpt();
        public ReportEdit ReportEdit = new ReportEdit();

        // 标注文字表，适时保存
        public List<DisText> disTexts = new List<DisText>();
        // 标注箭头表，适时保存
        public List<DisArrow> disArrows = new List<DisArrow>();


        /// <summary>
        /// Reading it is true when any of the six parts reports a change. Setting it writes the
        /// same value to all six.
        /// </summary>
        public bool AdoptChanged
        {
            get
            {
                return InsConfig.AdoptChanged || ItgResult.AdoptChanged || Compounds.AdoptChanged || Calculate.AdoptChanged || GraphOpt.AdoptChanged || ReportEdit.AdoptChanged;
            }
            set
            {
                InsConfig.AdoptChanged = ItgResult.AdoptChanged = Compounds.AdoptChanged = 
                    Calculate.AdoptChanged = GraphOpt.AdoptChanged = ReportEdit.AdoptChanged = value;
            }
        }

        /// <summary>
        /// Only ItgResult, Compounds and Calculate count here, so changes in InsConfig, GraphOpt or
        /// ReportEdit leave this false.
        /// </summary>
        public bool IccChanged{get{ return ItgResult.AdoptChanged || Compounds.AdoptChanged || Calculate.AdoptChanged; } }

        /// <summary>
        /// The field initializers have already created the parts, so each can receive its
        /// back-reference here.
        /// </summary>
        public Method()
        {
            InsConfig.method = this;
            ItgResult.method = this;
            Compounds.method = this;
            Calculate.method = this;
            GraphOpt.method = this;
            ReportEdit.method = this;
        }

        /// <summary>
        /// The audit list is built in the fixed order InsConfig, ItgResult, Compounds, Calculate,
        /// GraphOpt, ReportEdit. Each part compares itself with the matching part of method.
        /// </summary>
        public List<AuditItem> Changes(Method method)
        {
            List<AuditItem> l = new List<AuditItem>();
            List<AuditItem> another = InsConfig.Changes(method.InsConfig);
            l.AddRange(another);
            another = ItgResult.Changes(method.ItgResult);
            l.AddRange(another);
            another = Compounds.Changes(method.Compounds);
            l.AddRange(another);
            another = Calculate.Changes(method.Calculate);
            l.AddRange(another);
            another = GraphOpt.Changes(method.GraphOpt);
            l.AddRange(another);
            another = ReportEdit.Changes(method.ReportEdit);
            l.AddRange(another);

            // Texts are compared in list order: a different count alone counts as a change, and
            // otherwise the first differing content stops the scan. center is not compared.
            bool c = disTexts.Count != method.disTexts.Count;
            if (!c)
                for (int i = 0; i < disTexts.Count; i++)
                    if (!c)
                        c = disTexts[i].content != method.disTexts[i].content;
                    else
                        break;
            // Arrows are checked only when the texts matched. An arrow differs when its logical
            // start or end differs.
            if (!c) c = disArrows.Count != method.disArrows.Count;
            if (!c)
                for (int i = 0; i < disArrows.Count; i++)
                    if (!c)
                        c = disArrows[i].start != method.disArrows[i].start || disArrows[i].end != method.disArrows[i].end;
                    else
                        break;
            // All annotation differences collapse into one AuditItem. For example, two moved
            // arrows plus one edited text still add a single entry.
            if (c)
            {
                AuditItem ai = new AuditItem();
                ai.item = Txts.ItgResult.LabelChanged; 
                l.Add(ai);
            }
            return l;
        }
        /// <summary>
        /// Annotations are rebuilt from clones, so later edits to method's lists do not reach this
        /// one. Screen fields are not copied and stay at their defaults.
        /// </summary>
        public void From(Method method)
        {
            InsConfig.From(method.InsConfig);
            ItgResult.From(method.ItgResult);
            Compounds.From(method.Compounds);
            Calculate.From(method.Calculate);
            GraphOpt.From(method.GraphOpt);
            ReportEdit.From(method.ReportEdit);
            disTexts.Clear();
            foreach (DisText item in method.disTexts)
                disTexts.Add(item.Clone());
            disArrows.Clear();
            foreach (DisArrow item in method.disArrows)
                disArrows.Add(item.Clone());
        }
        /// <summary>
        /// Only version 0 is understood; any other version reads nothing more and leaves the method
        /// unchanged. Version 0 reads tag and body pairs until the stream ends.
        /// </summary>
        public void MtdRead(BinaryReader br)
        {
            int ver = br.ReadInt32();
            switch (ver)
            {
                case 0:
                    while (br.BaseStream.Position < br.BaseStream.Length)
                    {
                        switch (br.ReadString())
                        {
                            case sInsConfig:
                                // Only an InsConfig failure is caught: the message is shown and
                                // the loop goes on to the next tag. A failure in any other part
                                // propagates to the caller.
                                try
                                {
                                    InsConfig.ReadPart(br);
                                }
                                catch (Exception e)
                                {
                                    U2000.gbl.MsgI(Txts.Common.InsConfig, Txts.Common.ReadFail + ":\n" + e.Message);
                                }
                                break;
                            case sItgResult:
                                ItgResult.ReadPart(br);
                                break;
                            case sCompounds:
                                Compounds.ReadPart(br);
                                break;
                            case sCalculate:
                                Calculate.ReadPart(br);
                                break;
                            case sGraphOpt:
                                GraphOpt.ReadPart(br);
                                break;
                            case sReportEdit:
                                ReportEdit.ReadPart(br);
                                break;
                            case sLocal:
                                ReadPart(br);
                                break;
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Writes version 0, then a tag and body for every section. MtdRead dispatches on each tag,
        /// so it does not rely on this order.
        /// </summary>
        public void MtdWrite(BinaryWriter bw)
        {
            bw.Write(0);    //ver
            bw.Write(sInsConfig);
            InsConfig.WritePart(bw);
            bw.Write(sItgResult);
            ItgResult.WritePart(bw);
            bw.Write(sCompounds);
            Compounds.WritePart(bw);
            bw.Write(sCalculate);
            Calculate.WritePart(bw);
            bw.Write(sGraphOpt);
            GraphOpt.WritePart(bw);
            bw.Write(sReportEdit);
            ReportEdit.WritePart(bw);
            bw.Write(sLocal);
            WritePart(bw);
        }

        /// <summary>
        /// After the base record come a version int, the text count with each text, then the arrow
        /// count with each arrow. Read consumes this same layout.
        /// </summary>
        public override void Write(BinaryWriter bw)
        {
            base.Write(bw);
            bw.Write(0);    //ver
            bw.Write(disTexts.Count);
            foreach (DisText text in disTexts)
                text.Write(bw);
            bw.Write(disArrows.Count);
            foreach(DisArrow arrow in disArrows)
                arrow.Write(bw);
        }

        /// <summary>
        /// For a version other than 0, nothing past the int is read and both lists keep their old
        /// contents.
        /// </summary>
        public override void Read(BinaryReader br)
        {
            base.Read(br);
            int ver = br.ReadInt32();
            switch (ver)
            {
                case 0:
                    disTexts.Clear();
                    int cnt = br.ReadInt32();
                    for (int i = 0; i < cnt; i++)
                    {
                        DisText text = new DisText();
                        text.Read(br); 
                        disTexts.Add(text);
                    }
                    disArrows.Clear();
                    cnt = br.ReadInt32();
                    for (int i = 0; i < cnt; i++)
                    {
                        DisArrow arrow = new DisArrow();
                        arrow.Read(br); 
                        disArrows.Add(arrow);
                    }
                    break;
            }
        }
    }	

    /// <summary>
    /// A chart label whose center and content are saved and cloned. Screen is neither saved nor
    /// cloned, so it must be filled again.
    /// </summary>
    public class DisText
    {
        public RectangleF Screen;
        public PointF center;
        public string content = "";
        public DisText Clone()
        {
            DisText t = new DisText();
            t.center = center;
            t.content = content;
            return t;
        }
        public void Write(BinaryWriter bw)
        {
            bw.Write(center.X);
            bw.Write(center.Y);
            bw.Write(content);
        }
        public void Read(BinaryReader br)
        {
            center.X = br.ReadSingle();
            center.Y = br.ReadSingle();
            content = br.ReadString();
        }
    }
    /// <summary>
    /// An arrow annotation with saved logical endpoints and screen endpoints from which a hit-test
    /// path is built.
    /// </summary>
    public class DisArrow
    {
        /// <summary>
        /// Radius in pixels of the rounded ends of the hit area.
        /// </summary>
        const int R = 5;    // 半径
        public System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
        public PointF ScrStart;
        public PointF ScrEnd;
        public PointF start;
        public PointF end;

        /// <summary>
        /// Rebuilds gp as a capsule around the screen segment: a half circle behind ScrStart and
        /// one beyond ScrEnd, joined by the lines AddArc and CloseFigure add. ag is the segment's
        /// angle from horizontal, from -90 to 90 degrees. For example, (0,0) to (10,0) gives ag 0,
        /// a start arc from 90 through 180 to 270, and an end arc from -90 through 0 to 90.
        /// </summary>
        public void gpWrite()
        {
            gp.Reset();
            gp.StartFigure();

            RectangleF rcS = new RectangleF(ScrStart, new SizeF(R * 2, R * 2));
            rcS.Offset(-R, -R);

            float w = ScrEnd.X - ScrStart.X;
            float h = ScrEnd.Y - ScrStart.Y;
            double m = Math.Sqrt(Math.Pow(h, 2) + Math.Pow(w, 2));
            float ag = (float)(Math.Asin(h / m) * 180 / Math.PI);
            float st = 0;
            // Asin ignores the sign of w, so segments pointing left need their own start angles to
            // keep each arc facing away from the other point.
            if (w >= 0)
                st = ag + 90;
            else if (h >= 0)
                st = 270 - ag;
            else
                st = -90 - ag;

            gp.AddArc(rcS, st, 180);

            RectangleF rcE = new RectangleF(ScrEnd, new SizeF(R * 2, R * 2));
            rcE.Offset(-R, -R);

            if (w >= 0)
                st = ag - 90;
            else
                st = 90 - ag;

            gp.AddArc(rcE, st, 180);

            gp.CloseFigure();
        }

        /// <summary>
        /// Tests against the path from the last gpWrite, so gpWrite must run after ScrStart or
        /// ScrEnd change. A new or cloned arrow has an empty path until then.
        /// </summary>
        public bool Hover(Point mouse)
        {
            return gp.IsVisible(mouse);
        }

        /// <summary>
        /// Copies only the logical endpoints, and the clone gets its own empty path.
        /// </summary>
        public DisArrow Clone()
        {
            DisArrow a = new DisArrow();
            a.start = start;
            a.end = end;
            return a;
        }
        public void Write(BinaryWriter bw)
        {
            bw.Write(start.X);
            bw.Write(start.Y);
            bw.Write(end.X);
            bw.Write(end.Y);
        }
        public void Read(BinaryReader br)
        {
            start.X = br.ReadSingle();
            start.Y = br.ReadSingle();
            end.X = br.ReadSingle();
            end.Y = br.ReadSingle();
        }
    }
}
