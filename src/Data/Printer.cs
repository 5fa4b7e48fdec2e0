/*
 * Lays out and draws the pieces of printed report pages onto a GDI+ Graphics. MyPrinter supplies
 * static helpers for the page frame, the header and footer, titles, label/value text, centred
 * charts and tables. Every content helper advances a shared ref curY and returns false when the
 * item will not fit above margin.Bottom, so the caller can start a new page and call it again.
 * get_pps splits a DataGridView into PrintPart column groups that fit the page width, and Table
 * then prints their PartRows across as many calls as needed. Static brushes, pens, StringFormats
 * and the rc rectangles are reused by every helper.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using Common.MethodUC;
using Common.Display;
using Common.ICtrls;
using U2000;
using Common.UserMgr;
using System.IO;

namespace Common.Data
{
    public class MyPrinter
    {
        /// <summary>
        /// Vertical gap in pixels that Table adds before a table, after a finished table, and when
        /// checking whether the header fits.
        /// </summary>
        public const int edge = 5;
        public const int Edge = 10;
        private const string sWaterMark = "U2000";
        /// <summary>
        /// Shared brush, pen and layout rectangles; every drawing helper changes their colour,
        /// width or bounds in place, so a caller must set them again before each draw.
        /// </summary>
        private static SolidBrush sb = new SolidBrush(Color.Black);
        private static Pen pen = new Pen(Brushes.Black);
        private static StringFormat sfDate = null;
        private static RectangleF rc = new RectangleF(), rc2 = new RectangleF(), rc3 = new RectangleF();
        private static StringFormat sf = null, sf2 = null;

        private static Font fontWaterMark = null;
        private static SizeF szWaterMark;
        private static Matrix mtxWaterMark = null;
        /// <summary>
        /// Size of the slot in the footer that each signature image is fitted into, right to left.
        /// </summary>
        private static SizeF rcSign = new SizeF(100, 60);

        /// <summary>
        /// Renderers that are reused by every chart call; each call clears or relinks them before
        /// drawing.
        /// </summary>
        private static U20Dis u20dis = new U20Dis(null);
        private static W20Dis w20dis = new W20Dis(null);
        public static FuncDis funcdis = new FuncDis(null);
        /// <summary>
        /// When 1, combined column headers put the group label on top and the sub-header below; any
        /// other value gives the other layout. PrintPart.Append and the Row1 header drawing both
        /// read it.
        /// </summary>
        public static int cmpd_result = 0;
        #region Printer
        /// <summary>
        /// Swaps width and height for landscape and returns the full page, with the inner printable
        /// area in margin. Example: a 827x1169 page in landscape with 50 on every side gives page
        /// 1169x827 and margin (50,50,1069,727).
        /// </summary>
        public static Rectangle GetPageRect(RptPage page, ref Rectangle margin)
        {
            int width = page.Landscape ? page.PgSize.Height : page.PgSize.Width;
            int height = page.Landscape ? page.PgSize.Width : page.PgSize.Height;
            Margins ms = page.Margins;
            margin = new Rectangle(new Point(ms.Left, ms.Top), new Size(width - ms.Left - ms.Right, height - ms.Top - ms.Bottom));
            return new Rectangle(0, 0, width, height);
        }
        #endregion
        #region HeaderFooter
        public static void HeaderFooter(Graphics g, RptPage page, Rectangle margin, int pgno, User login, byte[] charger)
        {
            // Draws a 2-pixel rule just above the top margin. The page number sits right-aligned
            // above it; the custom format turns pgno 0 into "- 1 -".
            float topY = margin.Top - 2;
            Line(g, 2, margin.Left, margin.Right, ref topY);

            string s = (pgno + 1).ToString("- 0 -");
            SizeF szPage = g.MeasureString(s, page.ValueFont);
            String(g, s, page.ValueFont, page.ValueColor, margin.Right - szPage.Width, margin.Top - szPage.Height - 2);

            SizeF szSoftware = g.MeasureString(gbl.SoftName, page.ItemFont);
            SizeF szCompany = g.MeasureString(gbl.Company, page.ValueFont);
            float x;
            // The software name and company go on one line when both fit beside the page number.
            // Otherwise the company sits directly above the rule and the software name is stacked
            // above it.
            if (szSoftware.Width + szCompany.Width + szPage.Width <= margin.Width)
            {
                x = margin.Left;
                topY = margin.Top - 4 - szSoftware.Height;
                String(g, gbl.SoftName, page.ItemFont, page.ItemColor, x, topY);

                x += szSoftware.Width;
                topY = margin.Top - 4 - szCompany.Height;
                String(g, gbl.Company, page.ValueFont, page.ValueColor, x, topY);
            }
            else
            {
                x = margin.Left;
                topY = margin.Top - 4 - szCompany.Height;
                String(g, gbl.Company, page.ValueFont, page.ValueColor, x, topY);
                topY -= szSoftware.Height;
                String(g, gbl.SoftName, page.ItemFont, page.ItemColor, x, topY);
            }

            topY = margin.Bottom;
            Line(g, 2, margin.Left, margin.Right, ref topY);

            // Line has moved topY below the bottom rule; 2 more pixels of gap are added. rt is the
            // right edge that the date, then the signatures, are laid out leftwards from.
            PointF rt = new PointF(margin.Right, topY += 2);
            DateTime now = DateTime.Now;
            s = now.ToLongDateString() + "\n" + now.ToLongTimeString();
            SizeF szDate = g.MeasureString(s, page.ValueFont);
            sb.Color = page.ValueColor;
            if (sfDate == null)
            {
                sfDate = new StringFormat();
                sfDate.Alignment = sfDate.LineAlignment = StringAlignment.Center;
            }
            rt.X -= szDate.Width;
            RectangleF rcDate = new RectangleF(rt.X, topY, szDate.Width, szDate.Height);
            g.DrawString(s, page.ValueFont, sb, rcDate, sfDate);

            rcDate.X -= 5;
            // Each draw_sign call moves rt.X left past the image it drew, so the login signature
            // lands left of the date and the charger signature lands left of that.
            draw_sign(g, ref rt, login.sign);
            draw_sign(g, ref rt, charger);

            if (page.UseFooter)
            {
                // The footer text is wrapped into the width left between the left margin and the
                // leftmost signature slot, and centred there.
                int width = (int)rt.X - margin.Left;
                szPage = g.MeasureString(page.Footer, page.ItemFont, width);
                RectangleF rc = new RectangleF(margin.Left, topY, width, szPage.Height);
                sb.Color = page.ItemColor;
                g.DrawString(page.Footer, page.ItemFont, sb, rc, sfDate);
            }
        }
        /// <summary>
        /// Does nothing for a null or empty byte array. Otherwise it decodes the image and shrinks
        /// its width one pixel at a time, keeping the aspect ratio, until it fits rcSign. Example:
        /// a 200x100 image ends at 100x50, centred in the 100x60 slot whose right edge is
        /// right_top.X.
        /// </summary>
        private static void draw_sign(Graphics g, ref PointF right_top, byte[] sign)
        {
            if (sign == null || sign.Length == 0) return;
            Image img = Image.FromStream(new MemoryStream(sign));
            float scale = (float)img.Height / (float)img.Width;
            SizeF size = img.Size;
            while (size.Width > rcSign.Width || size.Height > rcSign.Height)
            {
                size.Width -= 1;
                size.Height = size.Width * scale;
            }

            float left = right_top.X - rcSign.Width + (rcSign.Width - size.Width) / 2;
            float top = right_top.Y + (rcSign.Height - size.Height) / 2;
            g.DrawImage(img, left, top, size.Width, size.Height);
            img.Dispose();
            right_top.X -= rcSign.Width + 5;
        }
        #endregion

        /// <summary>
        /// Titles drawn since the value was last cleared, joined with ", ".
        /// </summary>
        public static string CurTitle { get; set; }

        #region Title
        /// <summary>
        /// When page.Pattern names an existing image file, the image is drawn at the left and the
        /// title is centred in the space to its right. If the wrapped title would be taller than
        /// the image, the title moves below the image and uses the full margin width. Without an
        /// image the title simply takes the full width.
        /// </summary>
        public static void Title(Graphics g, RptPage page, Rectangle margin, string title, ref float curY)
        {
            float x = margin.Left;
            if (string.IsNullOrEmpty(CurTitle)) CurTitle = title;
            else CurTitle = CurTitle + ", " + title;
            if (File.Exists(page.Pattern))
            {
                Image img = Image.FromFile(page.Pattern);
                g.DrawImage(img, x, curY);
                x += img.Width;

                rc.Height = img.Height;
                rc.Width = margin.Right - x;
                SizeF szTitle = g.MeasureString(title, page.TitleFont);
                if (szTitle.Width > rc.Width)
                {
                    szTitle = g.MeasureString(title, page.TitleFont, (int)rc.Width);
                    if (szTitle.Height > rc.Height)
                    {
                        x = margin.Left;
                        curY += img.Height;
                        rc.Height = 0;
                    }
                }
                else rc.Height = Math.Max(rc.Height, szTitle.Height);
                img.Dispose();
            }
            else rc.Height = 0;

            rc.X = x; rc.Y = curY;
            // A height of 0 means no image row is shared, so the title is measured again across
            // the whole margin width.
            if (rc.Height <= 0)
            {
                SizeF szTitle = g.MeasureString(title, page.TitleFont, (int)(rc.Width = margin.Width));
                rc.Height = szTitle.Height;
            }
            rc_str(g, title, page.TitleFont, page.TitleColor, StringAlignment.Center);
            curY += (rc.Height + 5);
        }
        #endregion
        #region SysInfo
        /// <summary>
        /// Prints one label/value line holding the machine name, OS version and user name. It
        /// returns false when the line does not fit on the page.
        /// </summary>
        public static bool SysInfo(Graphics g, RptPage page, Rectangle margin, ref float curY)
        {
            string str = Environment.MachineName + " (" + Environment.OSVersion.VersionString + "): " + Environment.UserName;
            return String(g, page, margin, ref curY, Txts.ReportEdit.SysInfo, str);
        }
        #endregion

        #region charts
        /// <summary>
        /// A positive size is a percentage of the margin (Width 50 with a 600 margin gives 300);
        /// zero or a negative value is an absolute size in pixels. A chart under 10 pixels on
        /// either side is skipped but still reported as done. Space is only checked when curY is
        /// more than 20 below the top margin, so a chart taller than a fresh page is still drawn
        /// rather than pushed on forever.
        /// </summary>
        public static bool ChmGraph(Graphics g, GraphOpt opt, SizeF size, Rectangle margin, ref float curY, DisLg multiCur, AuxStyle multiAux, int logicOrCurrent, params U20[] u20s)
        {
            float w = size.Width > 0 ? margin.Width * (size.Width / 100) : Math.Abs(size.Width),
                    h = size.Height > 0 ? margin.Height * (size.Height / 100) : Math.Abs(size.Height);
            if (w < 10 || h < 10) return true;
            Size sz = new Size(Convert.ToInt32(w), Convert.ToInt32(h));
            if (Math.Abs(margin.Top - curY) >= 20 && curY + 10 + sz.Height > margin.Bottom) return false;

            u20dis.opt = opt;
            u20dis.ClearItems();
            DisLg dis;
            // With no multiCur this is single mode: only the first U20 is shown. logicOrCurrent 0
            // or 1 picks DisLgCur1st or DisLgCur2nd; any other value keeps the item's own
            // CurDisLg. In multi mode every U20 is appended and logicOrCurrent becomes CurIndex.
            if (u20dis.Single = (multiCur == null))
            {
                u20dis.AppendU20(u20s[0]);
                dis = u20s[0].CurDisLg;
                switch (logicOrCurrent)
                {
                    case 0: dis = u20dis.DisLgCur1st(); break;
                    case 1: dis = u20dis.DisLgCur2nd(); break;
                    case 2: break;
                }
                u20dis.disChain.Append(dis);
                u20dis.auxStyle = u20s[0].CurAuxStyle;
            }
            else
            {
                for (int i = 0; i < u20s.Length; i++) u20dis.AppendU20(u20s[i]);
                u20dis.CurIndex = logicOrCurrent;
                u20dis.disChain.Append(multiCur);
                u20dis.auxStyle = multiAux;
            }
            // The chart is centred horizontally 10 pixels below curY, and curY ends 5 pixels below
            // the chart.
            curY += 10; int x = margin.Left + (margin.Width - sz.Width) / 2;
            u20dis.dskRC = new Rectangle(x, (int)curY, sz.Width, sz.Height);
            u20dis.Draw(g);
            curY += (sz.Height + 5);
            return true;
        }
        /// <summary>
        /// Uses the same sizing and page-fit rules as ChmGraph but for W20 items. With multiCur
        /// null only wss[0] is drawn; otherwise all are drawn with current as CurIndex. No extra
        /// gap is left below the chart.
        /// </summary>
        public static bool SpecGraph(Graphics g, GraphOpt opt, SizeF size, Rectangle margin, ref float curY, DisLg multiCur, int current, params W20[] wss)
        {
            float w = size.Width > 0 ? margin.Width * (size.Width / 100) : Math.Abs(size.Width),
                    h = size.Height > 0 ? margin.Height * (size.Height / 100) : Math.Abs(size.Height);
            if (w < 10 || h < 10) return true;
            Size sz = new Size(Convert.ToInt32(w), Convert.ToInt32(h));
            if (Math.Abs(margin.Top - curY) >= 20 && curY + 10 + sz.Height > margin.Bottom) return false;

            w20dis.opt = opt;
            w20dis.ClearItems();
            if (w20dis.Single = (multiCur == null)) w20dis.AppendW20(wss[0]);
            else
            {
                for (int i = 0; i < wss.Length; i++) w20dis.AppendW20(wss[i]);
                w20dis.CurIndex = current;
                w20dis.disChain.Append(multiCur);
            }
            curY += 10; int x = margin.Left + (margin.Width - sz.Width) / 2;
            w20dis.dskRC = new Rectangle(x, (int)curY, sz.Width, sz.Height);
            w20dis.Draw(g);
            curY += (sz.Height);
            return true;
        }
        public static bool FuncGraph(Graphics g, GraphOpt opt, SizeF size, Rectangle margin, ref float curY, Compounds cmpds, U2000.calibrate.Cmpd cmpd)
        {
            float w = size.Width > 0 ? margin.Width * (size.Width / 100) : Math.Abs(size.Width),
                    h = size.Height > 0 ? margin.Height * (size.Height / 100) : Math.Abs(size.Height);
            if (w < 10 || h < 10) return true;
            Size sz = new Size(Convert.ToInt32(w), Convert.ToInt32(h));
            // As for the other two charts, a chart taller than a fresh page is still drawn there.
            if (Math.Abs(margin.Top - curY) >= 20 && curY + 10 + sz.Height > margin.Bottom) return false;

            funcdis.opt = opt;
            funcdis.LinkFunc(cmpds, cmpd);
            curY += 10;
            int x = margin.Left + (margin.Width - sz.Width) / 2;
            funcdis.dskRC = new Rectangle(x, (int)curY, sz.Width, sz.Height);
            funcdis.Draw(g);
            curY += (sz.Height);
            return true;
        }
        #endregion
        #region Table
        /// <summary>
        /// An empty header becomes a single space so every column still has text to measure and
        /// draw.
        /// </summary>
        public static string[] RetHeaders(List<gvColumnItem> cis)
        {
            List<string> ss = new List<string>();
            for (int i = 0; i < cis.Count; i++)
                ss.Add(string.IsNullOrEmpty(cis[i].header) ? " " : cis[i].header);
            return ss.ToArray();
        }
        /// <summary>
        /// Prints the parts from pps[ppi], row ri onward; ri == -1 means the header of that part is
        /// next. On false, ppi and ri stay at the first item not drawn, so the next call carries on
        /// there. On completion both reset and curY gains an edge gap. style selects Row, Row1 or
        /// Row2.
        /// </summary>
        public static bool Table(int style, Graphics g, RptPage page, Rectangle margin, List<PrintPart> pps, ref int ppi, ref int ri, ref float curY)
        {
            if (pps == null) return true;
            Font font = page.ValueFont;
            Color color = page.ValueColor;
            while (ppi < pps.Count)
            {
                PrintPart pp = pps[ppi];
                if (pp.rows.Count == 0) { ppi++; continue; }
                float x = margin.Left + (margin.Width - pp.Width) / 2;
                for (; ri < pp.rows.Count; ri++)
                {
                    // Near the top of a page (within 20 pixels) an item is drawn even if it
                    // overflows, so an oversized row cannot cause endless page breaks.
                    bool first_page = Math.Abs(margin.Top - curY) < 20;
                    if (ri == -1)
                    {
                        // The space needed adds each step drawn below (gap, 2-pixel rule, 2,
                        // header, 1, 1-pixel rule, 2) plus the first data row, so a header is
                        // never left alone at the foot of a page.
                        if (!first_page && curY + edge + 2 + 2 + pp.titleHeight + 1 + 1 + 2 + pp.rows[0].height > margin.Bottom) return false;
                        curY += edge;
                        Line(g, 2, x, x + pp.Width, ref curY);
                        curY += 2;
                        if (style == 0) Row(g, font, color, x, ref curY, pp.titleHeight, pp.Headers, null, pp.Widths);
                        else if (style == 1) Row1(g, font, color, x, ref curY, pp.titleHeight, pp.Headers, null, pp.Widths);
                        else if (style == 2) Row2(g, font, color, x, ref curY, pp.titleHeight, pp.Headers, null, pp.Widths);
                        curY += 1;
                        Line(g, 1, x, x + pp.Width, ref curY);
                        curY += 2;
                    }
                    else
                    {
                        PartRow row = pp.rows[ri];
                        if (!first_page && curY + row.height > margin.Bottom) return false;
                        if (style == 0) Row(g, font, color, x, ref curY, row.height, row.rowVs, pp.Aligns, pp.Widths);
                        else if (style == 1) Row1(g, font, color, x, ref curY, row.height, row.rowVs, pp.Aligns, pp.Widths);
                        else if (style == 2) Row2(g, font, color, x, ref curY, row.height, row.rowVs, pp.Aligns, pp.Widths);
                        // The closing rule under the last row is drawn only if there is room for
                        // it above the bottom margin.
                        if (ri == pp.rows.Count - 1 && curY + edge < margin.Bottom)
                        {
                            Line(g, 2, x, x + pp.Width, ref curY);
                            curY += 3;
                        }
                    }
                }

                // The next part starts again from its header.
                ri = -1; ppi++;
            }
            ppi = 0; ri = -1; if (pps.Count != 0) curY += edge;
            return true;
        }

        public static void String(Graphics g, string str, Font font, Color color, float x, float y)
        {
            sb.Color = color;
            g.DrawString(str, font, sb, x, y);
        }
        /// <summary>
        /// No texts adds one blank line the height of the value font. One text is wrapped across
        /// the full width. Two or more put texts[0] in a label column of 30% of the width and stack
        /// the rest in the other 70%. Example: a 600-wide margin gives 180 and 420.
        /// </summary>
        public static bool String(Graphics g, RptPage page, Rectangle margin, ref float curY, params string[] texts)
        {
            bool first_page = Math.Abs(margin.Top - curY) < 20;
            SizeF size;
            switch (texts.Length)
            {
                case 0:
                    // Measured only for its line height; the string is never drawn.
                    size = g.MeasureString("中国", page.ValueFont);
                    if (!first_page && curY + size.Height > margin.Bottom) return false;
                    curY += size.Height;
                    break;
                case 1:
                    size = g.MeasureString(texts[0], page.ValueFont, margin.Width);
                    if (!first_page && curY + size.Height > margin.Bottom) return false;
                    rc.X = margin.Left; rc.Width = margin.Width;
                    rc.Y = curY; rc.Height = size.Height;
                    rc_str(g, texts[0], page.ValueFont, page.ValueColor, StringAlignment.Near);
                    curY += size.Height;
                    break;
                default:
                    float width = margin.Width * 0.3f;
                    float valWidth = margin.Width - width;
                    size = g.MeasureString(texts[0], page.ItemFont, Convert.ToInt32(width));
                    SizeF szVal = new SizeF(valWidth, 0);
                    float[] heights = new float[0];
                    for (int i = 1; i < texts.Length; i++)
                    {
                        SizeF sz = g.MeasureString(texts[i], page.ValueFont, Convert.ToInt32(valWidth));
                        szVal.Height += sz.Height;
                        gbl.Append(ref heights, sz.Height);
                    }
                    // The block is as tall as the taller of the label and the stacked values.
                    float y = Math.Max(size.Height, szVal.Height);
                    if (!first_page && curY + y > margin.Bottom) return false;

                    rc.X = margin.Left; rc.Width = width;
                    rc.Y = curY; rc.Height = size.Height;
                    rc_str(g, texts[0], page.ItemFont, page.ItemColor, StringAlignment.Near);
                    rc.X = rc.Right; rc.Width = valWidth;
                    for (int i = 1; i < texts.Length; i++)
                    {
                        rc.Height = heights[i - 1];
                        rc_str(g, texts[i], page.ValueFont, page.ValueColor, StringAlignment.Near);
                        rc.Y += heights[i - 1];
                    }
                    curY += y;
                    break;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Draws a horizontal rule of the given thickness at curY, then moves curY down by that
        /// thickness.
        /// </summary>
        public static void Line(Graphics g, int fine, float left, float right, ref float curY)
        {
            pen.Width = fine;
            g.DrawLine(pen, left, curY, right, curY);
            curY += fine;
        }
        /// <summary>
        /// Draws one table row cell by cell through the shared rc. Alignment defaults to centre
        /// when aligns is null or too short. Width defaults to 20 for cells beyond widths.
        /// </summary>
        public static void Row(Graphics g, Font font, Color color, float left, ref float curY, float height, string[] strs, StringAlignment[] aligns, float[] widths)
        {
            rc.X = left; rc.Y = curY; rc.Height = height;
            for (int i = 0; i < strs.Length; i++)
            {
                StringAlignment align = aligns == null || i >= aligns.Length ? StringAlignment.Center : aligns[i];
                rc.Width = i < widths.Length ? widths[i] : 20;
                rc_str(g, strs[i], font, color, align);
                rc.X += rc.Width;
            }
            curY += height;
        }
        /// <summary>
        /// A cell holding '\0' is a combined header of the form "group\0sub". Neighbouring cells
        /// with the same group part are merged: the group label is drawn once across their total
        /// width by draw_comb, and each sub part is drawn in its own cell. Cells without '\0' are
        /// drawn normally, with the Average, SD and RSD labels aligned right.
        /// </summary>
        public static void Row1(Graphics g, Font font, Color color, float left, ref float curY, float height, string[] strs, StringAlignment[] aligns, float[] widths)
        {
            rc.X = left; rc.Y = curY; rc.Height = height;
            string before = null; float x = 0;
            for (int i = 0; i < strs.Length; i++)
            {
                StringAlignment align = aligns == null || i >= aligns.Length ? StringAlignment.Center : aligns[i];
                rc.Width = i < widths.Length ? widths[i] : 20;
                if (strs[i].Contains("\0"))
                {
                    pen.Width = 1;
                    if (sf2 == null)
                    {
                        sf2 = new StringFormat();
                        sf2.Alignment = sf2.LineAlignment = StringAlignment.Center;
                    }
                    string[] ss = strs[i].Split('\0');
                    if (before == null)
                    {
                        before = ss[0];
                        x = rc.X;
                    }
                    else if (ss[0] != before)
                    {
                        rc2.X = x;
                        rc2.Width = rc.X - x;
                        draw_comb(g, font, before);
                        before = ss[0];
                        x = rc.X;
                    }
                    // The last cell closes the open span, including its own width.
                    if (i == strs.Length - 1)
                    {
                        rc2.X = x;
                        rc2.Width = rc.Right - x;
                        draw_comb(g, font, before);
                    }

                    rc3 = rc;
                    // With cmpd_result 1 the sub-header goes below a group band HeaderCmpdH+4
                    // high. Otherwise it takes the bottom HeaderCmpdH-1 pixels of the row, because
                    // the rest minus one is subtracted.
                    float hdrH = MyPrinter.cmpd_result == 1 ? PrintPart.HeaderCmpdH + 4 : rc.Height - PrintPart.HeaderCmpdH + 1;
                    rc3.Y += hdrH;
                    rc3.Height -= hdrH;
                    g.DrawString(ss[1], font, sb, rc3, sf);
                }
                else
                {
                    // A plain cell closes the open span before it.
                    if (before != null)
                    {
                        rc2.X = x;
                        rc2.Width = rc.X - x;
                        draw_comb(g, font, before);
                        before = null;
                    }
                    if (strs[i] == Txts.OffMain.Average || strs[i] == Txts.OffMain.SD || strs[i] == Txts.OffMain.RSD)
                        align = StringAlignment.Far;
                    rc_str(g, strs[i], font, color, align);
                }
                rc.X += rc.Width;
            }
            curY += height;
        }
        /// <summary>
        /// Aligns set limit, average, RSD and result labels to the right, and centres check and
        /// cross marks. A cell written "text|n" is drawn as text in the colour made from n parsed
        /// as a 32-bit ARGB value.
        /// </summary>
        public static void Row2(Graphics g, Font font, Color color, float left, ref float curY, float height, string[] strs, StringAlignment[] aligns, float[] widths)
        {
            rc.X = left; rc.Y = curY; rc.Height = height;
            for (int i = 0; i < strs.Length; i++)
            {
                StringAlignment align = aligns == null || i >= aligns.Length ? StringAlignment.Center : aligns[i];
                rc.Width = i < widths.Length ? widths[i] : 20;
                string str = strs[i];
                if (str == Txts.OffMain.UpperLimit || str == Txts.OffMain.LowerLimit || str == Txts.OffMain.Average ||
                    str == "RSD% :" || str == "RSD[%]" || str == Txts.OffMain.ParaResult)
                    align = StringAlignment.Far;
                if (str == "√" || str == "×") align = StringAlignment.Center;

                Color clr = color;
                if (str.Contains("|"))
                {
                    string[] ss = str.Split('|');
                    str = ss[0];
                    clr = Color.FromArgb(int.Parse(ss[1]));
                }
                rc_str(g, str, font, clr, align);
                rc.X += rc.Width;
            }
            curY += height;
        }
        /// <summary>
        /// Draws a group label in rc2 across the merged span and underlines it, leaving 2 pixels at
        /// each end. The band is HeaderCmpdH+1 high at the top when cmpd_result is 1. Otherwise it
        /// is the row height minus HeaderCmpdH+4.
        /// </summary>
        private static void draw_comb(Graphics g, Font font, string str)
        {
            rc2.Y = rc.Top;
            if (MyPrinter.cmpd_result == 1)
            {
                rc2.Height = PrintPart.HeaderCmpdH + 1;
                g.DrawString(str, font, sb, rc2, sf2);
                g.DrawLine(pen, rc2.X + 2, rc2.Bottom, rc2.Right - 2, rc2.Bottom);
            }
            else
            {
                rc2.Height = rc.Height - PrintPart.HeaderCmpdH - 4;
                g.DrawString(str, font, sb, rc2, sf2);
                g.DrawLine(pen, rc2.X + 2, rc2.Bottom + 1, rc2.Right - 2, rc2.Bottom + 1);
            }
        }
        /// <summary>
        /// Draws text into the shared rc, always centred vertically, with the given horizontal
        /// alignment; callers must set rc first.
        /// </summary>
        private static void rc_str(Graphics g, string text, Font font, Color color, StringAlignment align)
        {
            if (sf == null)
            {
                sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
            }
            sb.Color = color;
            sf.Alignment = align;
            g.DrawString(text, font, sb, rc, sf);
        }

        /// <summary>
        /// Reads each printable column's formatted cell values; the "no" column comes from the row
        /// header cells. Each part takes its first two columns whatever their width, then keeps
        /// adding columns while the total stays under the margin width. Every later part starts
        /// with the grid's first column again. Example with a 600 margin and widths 100, 200, 250,
        /// 150: part one is 100+200+250=550 and part two is 100+150.
        /// </summary>
        public static List<PrintPart> get_pps(Graphics g, Font font, DataGridView gv, Rectangle margin)
        {
            List<PrintPart> pps = new List<PrintPart>();
            if (gv.RowCount == 0) return pps;
            PartClm first = null;
            List<gvColumnItem> gvcis = Gbl.gvRetPrintCI(gv);
            string[] heads = RetHeaders(gvcis);
            PrintPart pp = new PrintPart();
            for (int i = 0; i < heads.Length; i++)
            {
                string[] ss = new string[gv.RowCount];
                gvColumnItem ci = gvcis[i];
                for (int j = 0; j < ss.Length; j++)
                {
                    DataGridViewCellCollection cells = gv.Rows[j].Cells;
                    DataGridViewCell c = null;
                    switch (ci.clm_name)
                    {
                        case "no": c = gv.Rows[j].HeaderCell; break;
                        default: c = gv.Rows[j].Cells[ci.clm_name]; break;
                    }
                    ss[j] = c.FormattedValue.ToString();
                }
                PartClm pi = new PartClm(g, font, heads[i], gvcis[i].align, ss);
                if (i == 0) first = pi;
                if (pp.clms.Length < 2 || pp.Width + pi.width < margin.Width) pp.Append(g, font, pi);
                else
                {
                    pps.Add(pp);
                    pp = new PrintPart();
                    pp.Append(g, font, first);
                    pp.Append(g, font, pi);
                }
            }
            if (pp.clms.Length != 0) pps.Add(pp);
            return pps;
        }

        #region watermark
        /// <summary>
        /// Clears the cached font so the next WaterMarkDraw recomputes the size and transform.
        /// </summary>
        public static void WaterMarkReset() { fontWaterMark = null; }
        public static void WaterMarkDraw(System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Returns at once when gbl.HasDog is true.
            if (gbl.HasDog) return;
            Graphics g = e.Graphics;
            float maxw = e.MarginBounds.Width;

            // Computed once and reused for every page: the font grows one point at a time from 20
            // until the text reaches the margin width or height. The transform moves the origin to
            // the centre of the margin and turns it 30 degrees anticlockwise.
            if (fontWaterMark == null)
            {
                int fontSize = 20;
                fontWaterMark = new Font("Throma", fontSize++);
                szWaterMark = g.MeasureString(sWaterMark, fontWaterMark);
                while (szWaterMark.Width < maxw && szWaterMark.Height < e.MarginBounds.Height)
                {
                    fontWaterMark = new Font("Throma", fontSize++);
                    szWaterMark = g.MeasureString(sWaterMark, fontWaterMark);
                }

                float angle = -30;
                mtxWaterMark = g.Transform;
                mtxWaterMark.Translate(e.MarginBounds.Left + maxw / 2, e.MarginBounds.Top + e.MarginBounds.Height / 2);
                mtxWaterMark.Rotate(angle);
            }

            if (fontWaterMark == null) return;
            // The text box is centred on the rotated origin.
            rc.Size = szWaterMark;
            rc.X = -rc.Width / 2; rc.Y = -rc.Height / 2;

            g.Transform = mtxWaterMark;
            // White copies offset both ways and a light grey copy give an embossed edge around the
            // near-white text drawn last. The transform is reset afterwards so later drawing is
            // not rotated.
            g.DrawString(sWaterMark, fontWaterMark, Brushes.White, rc.Left + 3 + 3, rc.Top + 3 + 3);
            g.DrawString(sWaterMark, fontWaterMark, Brushes.White, rc.Left - 3, rc.Top - 3);
            g.DrawString(sWaterMark, fontWaterMark, Brushes.LightGray, rc.Left + 3, rc.Top + 3);
            rc_str(g, sWaterMark, fontWaterMark, Color.FromArgb(235, 235, 235), StringAlignment.Near);
            g.ResetTransform();
        }
        #endregion
    }

    /// <summary>
    /// One page-width group of table columns with their header height and the rows of cell text;
    /// built by PrintPart.Append and printed by MyPrinter.Table.
    /// </summary>
    public class PrintPart
    {
        public float titleHeight = 0;
        public gvColumnItem[] clms = new gvColumnItem[0];
        public List<PartRow> rows = new List<PartRow>();
        /// <summary>
        /// Height reserved for the extra band of a combined "group\0sub" header; added to the
        /// header measurement here and used to split the band in Row1 and draw_comb.
        /// </summary>
        public static float HeaderCmpdH = 0;

        #region Pros
        /// <summary>
        /// Total width of the part as the sum of its column widths; the table is centred using it.
        /// </summary>
        public float Width
        {
            get
            {
                float w = 0;
                for (int i = 0; i < clms.Length; i++) w += clms[i].width;
                return w;
            }
        }
        public string[] Headers
        {
            get
            {
                string[] ss = new string[clms.Length];
                for (int i = 0; i < clms.Length; i++) ss[i] = clms[i].header;
                return ss;
            }
        }
        public StringAlignment[] Aligns
        {
            get
            {
                StringAlignment[] aligns = new StringAlignment[clms.Length];
                for (int i = 0; i < clms.Length; i++) aligns[i] = clms[i].align;
                return aligns;
            }
        }
        public float[] Widths
        {
            get
            {
                float[] ws = new float[clms.Length];
                for (int i = 0; i < clms.Length; i++) ws[i] = clms[i].width;
                return ws;
            }
        }
        #endregion

        /// <summary>
        /// Adds a column and updates the heights of the header and of every row. For a "\0" header
        /// only the piece shown in the measured band is measured (the sub piece when cmpd_result is
        /// 1, otherwise the group piece), with HeaderCmpdH+3 added. Rows are created as needed, and
        /// each row's height is the tallest wrapped cell across columns.
        /// </summary>
        public void Append(Graphics g, Font font, PartClm partclm)
        {
            gvColumnItem ci = new gvColumnItem();
            ci.header = partclm.header; ci.align = partclm.align; ci.width = partclm.width;
            SizeF szH = new SizeF();
            if (partclm.header.Contains("\0"))
            {
                string[] ss = partclm.header.Split('\0'); string s = MyPrinter.cmpd_result == 1 ? ss[1] : ss[0]; if (s == "") s = " ";
                szH = g.MeasureString(s, font, partclm.width); szH.Height += HeaderCmpdH + 3;
            }
            else szH = g.MeasureString(partclm.header, font, partclm.width);
            titleHeight = Math.Max(titleHeight, szH.Height);
            gbl.Append(ref clms, ci);

            for (int i = 0; i < partclm.clmVs.Length; i++)
            {
                while (rows.Count < i + 1) rows.Add(new PartRow());
                PartRow pr = rows[i];
                szH = g.MeasureString(partclm.clmVs[i], font, partclm.width);
                pr.height = Math.Max(pr.height, szH.Height);
                gbl.Append(ref pr.rowVs, partclm.clmVs[i]);
            }
        }
    }
    /// <summary>
    /// One printed table row: its cell texts in column order and the tallest wrapped cell height
    /// among them.
    /// </summary>
    public class PartRow
    {
        public float height = 0;
        public string[] rowVs = new string[0];
    }
}
