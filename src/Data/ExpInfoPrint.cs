/*
 * Lays out experiment notes as text lines, either onto printer pages or into one bitmap cropped to
 * the height used. Init must run before Print. The line cursor i1 lets Print resume at the line
 * where the previous page stopped.
 */
using System.Drawing;
using System;
using U2000;

namespace Common.Data
{
    public class ExpInfoPrint
    {
        private RptPage page;
        private string[] lines;
        private int i1;
        private string info = "";

        public ExpInfoPrint(string expinfo)
        {
            info = expinfo;
        }
        public Bitmap CreateEiImage(MethodUC.ReportEdit rptEdit)
        {
            Init(rptEdit);
            Rectangle mgn = new Rectangle();
            Rectangle rc = MyPrinter.GetPageRect(rptEdit.Page, ref mgn);
            // Draws on a canvas 20000 pixels high starting at y 10, then copies the used part,
            // curY plus 10 pixels, into a bitmap of that height.
            Bitmap bmp = new Bitmap(rc.Width, 20000);
            Graphics g = Graphics.FromImage(bmp);
            float curY = mgn.Y = 10;
            Print(g, mgn, ref curY);
            mgn.Height = bmp.Height;
            g.Dispose();
            Bitmap bmp2 = new Bitmap(bmp.Width, (int)curY + 10);
            g = Graphics.FromImage(bmp2);
            g.DrawImage(bmp, 0, 0);	// 不损失分辨率
            g.Dispose();
            bmp.Dispose();
            return bmp2;
        }

        public void Init(MethodUC.ReportEdit rptEdit)
        {
            page = rptEdit.Page;
            // Blank lines are dropped, and when none remain a single placeholder line is printed
            // instead.
            lines = info.Split(gbl.ssp, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length == 0)
                lines = new string[] { Txts.ExpInfo.NoExpInfo };
            i1 = 0;
        }
        public bool Print(Graphics g, Rectangle margin, ref float curY)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            // When MyPrinter.String returns false, i1 still points at that line, so the next call
            // starts with it. Each line's '|'-separated pieces are passed on together.
            for (; i1 < lines.Length; i1++)
            {
                string line = lines[i1];
                string[] arr = line.Split('|');
                if (!MyPrinter.String(g, page, margin, ref curY, arr)) return false;
            }
            return true;
        }
    }
}
