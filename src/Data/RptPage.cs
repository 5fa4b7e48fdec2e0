/*
 * The page of a report: paper size, orientation, margins, fonts and colours of titles, items and
 * values, the footer, a pattern image and whether system information is printed.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace Common
{
    public class RptPage
    {
        /// <summary>Index into RptPageUC.sizes; -1 for the default size.</summary>
        public int SizeStyle = -1;
        /// <summary>Paper size, hundredths of an inch.</summary>
        public Size PgSize = new Size(827, 1169);
        public bool Landscape = false;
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

        public bool Identical(RptPage o) { throw new NotImplementedException(); }
        public void From(RptPage o) { throw new NotImplementedException(); }
        public void Read(BinaryReader br) { throw new NotImplementedException(); }
        public void Write(BinaryWriter bw) { throw new NotImplementedException(); }
    }
}
