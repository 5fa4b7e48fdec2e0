/*
 * Describes one table column: header, alignment, cell texts and a pixel width that fits the header
 * and every cell plus 10 of padding. A header holding '\0' counts the wider of its first two
 * parts, while a header holding '|' counts only the part before the first '|'.
 */
using System;
using System.Drawing;

namespace Common.Data
{
    public class PartClm
    {
        public string header = "";
        public StringAlignment align = StringAlignment.Center;
        public string[] clmVs = null;

        private int w = 0;
        public int width { get => w; private set => w = value; }

        public PartClm(Graphics g, Font font, string header, params string[] clmVs)
            : this(g, font, header, StringAlignment.Center, clmVs)
        {
        }

        public PartClm(Graphics g, Font font, string header, StringAlignment align, params string[] clmVs)
        {
            this.header = header;
            this.align = align;

            // This writes into the caller's array, so the caller sees " " in place of empty cells.
            for (int i = 0; i < clmVs.Length; i++)
                if (string.IsNullOrEmpty(clmVs[i]))
                    clmVs[i] = " "; // 用于测量只是为了占位, 所需高度又要依赖字体
            this.clmVs = clmVs;

            SizeF size = new SizeF();

            if (header.Contains("\0"))
            { string[] ss = header.Split('\0');
                SizeF size1 = g.MeasureString(string.IsNullOrEmpty(ss[0]) ? " " : ss[0], font);
                SizeF size2 = g.MeasureString(string.IsNullOrEmpty(ss[1]) ? " " : ss[1], font);
                size.Width = Math.Max(size1.Width, size2.Width);
            }
            else if (header.Contains("|"))
            { string[] ss = header.Split('|');
                size = g.MeasureString(string.IsNullOrEmpty(ss[0]) ? " " : ss[0], font);
            }
            else
                size = g.MeasureString(string.IsNullOrEmpty(header) ? " " : header, font);


            // For example, a header measuring 42.7 gives 10 + 42 = 52, and a cell measuring 60.3
            // then raises the width to 70.
            width = 10 + (int)size.Width;

            for (int i = 0; i < clmVs.Length; i++)
            {
                size = g.MeasureString(clmVs[i], font);
                width = Math.Max(width, 10 + (int)size.Width);
            }
        }
    }
}
