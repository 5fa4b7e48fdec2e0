/*
 * The page of a report: paper size, orientation, margins, fonts and colours of titles, items and
 * values, the footer, a pattern image and whether system information is printed.
 * Identical, From, Read and Write take the fields in one order.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using Common.MethodUC;

namespace Common
{
    public class RptPage
    {
        /// <summary>Index into RptPageUC.sizes; -1 for the default size.</summary>
        public int SizeStyle = -1;
        /// <summary>Paper size, hundredths of an inch.</summary>
        public Size PgSize = new Size(827, 1169);
        public bool Landscape = false;
        /// <summary>Margins, hundredths of an inch.</summary>
        public Margins Margins = new Margins(60, 60, 60, 60);
        public Font TitleFont = new Font("Arial", 16, FontStyle.Bold);
        public Color TitleColor = Color.Black;
        public Font ItemFont = new Font("Arial", 9);
        public Color ItemColor = Color.Black;
        public Font ValueFont = new Font("Arial", 9);
        public Color ValueColor = Color.Black;
        public bool UseFooter = false;
        public string Footer = "";
        /// <summary>Image file drawn beside the title.</summary>
        public string Pattern = "";
        public bool SysInfo = true;

        /// <summary>
        /// A SizeStyle of -1 counts as RptPageUC.szDefault; fonts compare by name, size in points
        /// and style, colours by their ARGB value.
        /// </summary>
        public bool Identical(RptPage o)
        {
            return SizeIndex(SizeStyle) == SizeIndex(o.SizeStyle) && PgSize == o.PgSize && Landscape == o.Landscape
                && Margins.Equals(o.Margins)
                && mPart.SameFont(TitleFont, o.TitleFont) && TitleColor.ToArgb() == o.TitleColor.ToArgb()
                && mPart.SameFont(ItemFont, o.ItemFont) && ItemColor.ToArgb() == o.ItemColor.ToArgb()
                && mPart.SameFont(ValueFont, o.ValueFont) && ValueColor.ToArgb() == o.ValueColor.ToArgb()
                && UseFooter == o.UseFooter && Footer == o.Footer && Pattern == o.Pattern && SysInfo == o.SysInfo;
        }

        static int SizeIndex(int style)
        {
            return style == -1 ? RptPageUC.szDefault : style;
        }

        /// <summary>Copies o; fonts and margins are cloned, so the two pages share nothing.</summary>
        public void From(RptPage o)
        {
            SizeStyle = o.SizeStyle;
            PgSize = o.PgSize;
            Landscape = o.Landscape;
            Margins = (Margins)o.Margins.Clone();
            TitleFont = (Font)o.TitleFont.Clone();
            TitleColor = o.TitleColor;
            ItemFont = (Font)o.ItemFont.Clone();
            ItemColor = o.ItemColor;
            ValueFont = (Font)o.ValueFont.Clone();
            ValueColor = o.ValueColor;
            UseFooter = o.UseFooter;
            Footer = o.Footer;
            Pattern = o.Pattern;
            SysInfo = o.SysInfo;
        }

        /// <summary>Reads what Write wrote; a version other than 0 reads nothing more.</summary>
        public void Read(BinaryReader br)
        {
            switch (br.ReadInt32())
            {
                case 0:
                    SizeStyle = br.ReadInt32();
                    PgSize = new Size(br.ReadInt32(), br.ReadInt32());
                    Landscape = br.ReadBoolean();
                    Margins = new Margins(br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), br.ReadInt32());
                    TitleFont = mPart.ReadFont(br);
                    TitleColor = Color.FromArgb(br.ReadInt32());
                    ItemFont = mPart.ReadFont(br);
                    ItemColor = Color.FromArgb(br.ReadInt32());
                    ValueFont = mPart.ReadFont(br);
                    ValueColor = Color.FromArgb(br.ReadInt32());
                    UseFooter = br.ReadBoolean();
                    Footer = br.ReadString();
                    Pattern = br.ReadString();
                    SysInfo = br.ReadBoolean();
                    break;
            }
        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(0);    //ver
            bw.Write(SizeStyle);
            bw.Write(PgSize.Width);
            bw.Write(PgSize.Height);
            bw.Write(Landscape);
            bw.Write(Margins.Left);
            bw.Write(Margins.Right);
            bw.Write(Margins.Top);
            bw.Write(Margins.Bottom);
            mPart.WriteFont(bw, TitleFont);
            bw.Write(TitleColor.ToArgb());
            mPart.WriteFont(bw, ItemFont);
            bw.Write(ItemColor.ToArgb());
            mPart.WriteFont(bw, ValueFont);
            bw.Write(ValueColor.ToArgb());
            bw.Write(UseFooter);
            bw.Write(Footer ?? "");
            bw.Write(Pattern ?? "");
            bw.Write(SysInfo);
        }
    }
}
