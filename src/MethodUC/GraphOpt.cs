/*
 * The graph part of a method: colours, font, grid, baseline and peak labels, the colours of
 * records shown together, their offset and whether only the current record draws its auxiliary
 * curves. Identical, From, Changes, Read and Write take the fields in one order; fonts compare
 * by name, size in points and style, colours by their ARGB value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Common.UserMgr;

namespace Common.MethodUC
{
    /// <summary>
    /// Holds the graph settings of a method and keeps them consistent across auditing, comparison,
    /// copying and storage. Changes adds one labelled entry per setting on top of the base part's
    /// list, turning colours and fonts into text through ColorStr and FontStr. Identical checks the
    /// colour list item by item before the single fields. From copies another part's values,
    /// cloning Font and Colors so the copy shares neither object with its source. Read and Write
    /// store the fields after the base part's data, behind a version number of 0. A field added to
    /// the class has to be handled in all five members to survive auditing, copying and saving.
    /// </summary>
    public class GraphOpt : mPart
    {
        public Color BackColor = Color.White;
        public Color ForeColor = Color.Black;
        /// <summary>
        /// The default is Arial at 9 points; From replaces this object with a clone of the other
        /// part's font instead of sharing it.
        /// </summary>
        public Font Font = new Font("Arial", 9);
        public bool Grid = true;
        public bool BlShow = true;
        /// <summary>
        /// Stored as its int value; Read casts the int straight back.
        /// </summary>
        public DashStyle BlStyle = DashStyle.Solid;
        public bool BlMark = true;
        public bool PkGroup = false;
        public bool PkName = true;
        public bool PkArea = false;
        public bool PkHeight = false;
        public bool PkRetainT = true;
        public bool PkNo = false;
        /// <summary>Colours given in turn to records shown together.</summary>
        public Color[] Colors = new Color[] { Color.Green, Color.Blue, Color.Red, Color.Magenta, Color.DarkCyan, Color.Olive, Color.Purple, Color.Brown };
        /// <summary>Shift of each further record shown together, logical units.</summary>
        public PointF Offset = new PointF();
        public bool AuxiCurrent = true;

        public override List<AuditItem> Changes(mPart part)
        {
            List<AuditItem> l = base.Changes(part);
            // part is cast with as, so it must be a GraphOpt: any other part gives null and the
            // first use of o throws.
            GraphOpt o = part as GraphOpt;
            init_chg(l, Txts.GraphOpt.GraphOpt + ": ");
            change(Txts.GraphOpt.BkgndColor, ColorStr(BackColor), ColorStr(o.BackColor));
            change(Txts.GraphOpt.ChromColor, ColorStr(ForeColor), ColorStr(o.ForeColor));
            change(Txts.GraphOpt.Font, FontStr(Font), FontStr(o.Font));
            change(Txts.GraphOpt.Grid, Grid, o.Grid, BoolValue);
            change(Txts.GraphOpt.BlShow, BlShow, o.BlShow, BoolValue);
            change(Txts.GraphOpt.Baseline + ", " + Txts.GraphOpt.Style, BlStyle, o.BlStyle);
            change(Txts.GraphOpt.BlMark, BlMark, o.BlMark, BoolValue);
            change(Txts.GraphOpt.PkGroup, PkGroup, o.PkGroup, BoolValue);
            change(Txts.GraphOpt.PkName, PkName, o.PkName, BoolValue);
            change(Txts.GraphOpt.PkArea, PkArea, o.PkArea, BoolValue);
            change(Txts.GraphOpt.PkHeight, PkHeight, o.PkHeight, BoolValue);
            change(Txts.GraphOpt.PkRetainT, PkRetainT, o.PkRetainT, BoolValue);
            change(Txts.GraphOpt.PkNo, PkNo, o.PkNo, BoolValue);
            // The whole colour list is compared as one joined string, so a change in length, order
            // or any colour shows up as a single entry with the full before and after lists.
            change(Txts.GraphOpt.ChromColor + " []", ColorsStr(Colors), ColorsStr(o.Colors));
            // Offset is audited as two entries, X and Y, so a shift on one axis only names that
            // axis.
            change(Txts.GraphOpt.OffsetX, Offset.X, o.Offset.X);
            change(Txts.GraphOpt.OffsetY, Offset.Y, o.Offset.Y);
            change(Txts.Display.Auxilary + ", " + Txts.OffMain.CurChrom, AuxiCurrent, o.AuxiCurrent, BoolValue);
            return l;
        }

        /// <summary>
        /// Joins ColorStr of each colour with ", "; an empty array gives an empty string.
        /// </summary>
        static string ColorsStr(Color[] colors)
        {
            return string.Join(", ", Array.ConvertAll(colors, ColorStr));
        }

        public override bool Identical(mPart part)
        {
            if (!base.Identical(part)) return false;
            GraphOpt o = part as GraphOpt;
            // The length check comes first, so the loop below only indexes o.Colors within its
            // bounds.
            if (Colors.Length != o.Colors.Length) return false;
            for (int i = 0; i < Colors.Length; i++)
                if (Colors[i].ToArgb() != o.Colors[i].ToArgb()) return false;
            return BackColor.ToArgb() == o.BackColor.ToArgb() && ForeColor.ToArgb() == o.ForeColor.ToArgb()
                && SameFont(Font, o.Font) && Grid == o.Grid && BlShow == o.BlShow && BlStyle == o.BlStyle
                && BlMark == o.BlMark && PkGroup == o.PkGroup && PkName == o.PkName && PkArea == o.PkArea
                && PkHeight == o.PkHeight && PkRetainT == o.PkRetainT && PkNo == o.PkNo
                && Offset == o.Offset && AuxiCurrent == o.AuxiCurrent;
        }

        public override void From(mPart part)
        {
            base.From(part);
            GraphOpt o = part as GraphOpt;
            BackColor = o.BackColor;
            ForeColor = o.ForeColor;
            // Cloned so that disposing or replacing one part's font leaves the other's intact.
            Font = (Font)o.Font.Clone();
            Grid = o.Grid;
            BlShow = o.BlShow;
            BlStyle = o.BlStyle;
            BlMark = o.BlMark;
            PkGroup = o.PkGroup;
            PkName = o.PkName;
            PkArea = o.PkArea;
            PkHeight = o.PkHeight;
            PkRetainT = o.PkRetainT;
            PkNo = o.PkNo;
            // Cloned so that changing an element of one part's array does not change the other
            // part's colours.
            Colors = (Color[])o.Colors.Clone();
            Offset = o.Offset;
            AuxiCurrent = o.AuxiCurrent;
        }

        public override void Read(BinaryReader br)
        {
            base.Read(br);
            // Only version 0 is known; any other number reads nothing further and leaves every
            // field unchanged.
            switch (br.ReadInt32())
            {
                case 0:
                    BackColor = Color.FromArgb(br.ReadInt32());
                    ForeColor = Color.FromArgb(br.ReadInt32());
                    Font = ReadFont(br);
                    Grid = br.ReadBoolean();
                    BlShow = br.ReadBoolean();
                    BlStyle = (DashStyle)br.ReadInt32();
                    BlMark = br.ReadBoolean();
                    PkGroup = br.ReadBoolean();
                    PkName = br.ReadBoolean();
                    PkArea = br.ReadBoolean();
                    PkHeight = br.ReadBoolean();
                    PkRetainT = br.ReadBoolean();
                    PkNo = br.ReadBoolean();
                    // The count comes first and sizes the array, matching the length Write stores
                    // before the entries.
                    Colors = new Color[br.ReadInt32()];
                    for (int i = 0; i < Colors.Length; i++) Colors[i] = Color.FromArgb(br.ReadInt32());
                    // C# evaluates arguments left to right, so X is read before Y, in the order
                    // Write stores them.
                    Offset = new PointF(br.ReadSingle(), br.ReadSingle());
                    AuxiCurrent = br.ReadBoolean();
                    break;
            }
        }

        public override void Write(BinaryWriter bw)
        {
            base.Write(bw);
            // Version 0 is the only case Read handles.
            bw.Write(0);    //ver
            bw.Write(BackColor.ToArgb());
            bw.Write(ForeColor.ToArgb());
            // WriteFont pairs with ReadFont in Read; both sides must agree on the font's layout.
            WriteFont(bw, Font);
            bw.Write(Grid);
            bw.Write(BlShow);
            bw.Write((int)BlStyle);
            bw.Write(BlMark);
            bw.Write(PkGroup);
            bw.Write(PkName);
            bw.Write(PkArea);
            bw.Write(PkHeight);
            bw.Write(PkRetainT);
            bw.Write(PkNo);
            bw.Write(Colors.Length);
            foreach (Color c in Colors) bw.Write(c.ToArgb());
            bw.Write(Offset.X);
            bw.Write(Offset.Y);
            bw.Write(AuxiCurrent);
        }
    }
}
