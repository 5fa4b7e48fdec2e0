/*
 * Toolbar label that shows the product image. It draws a banner with the software name instead
 * when there is no image or when the software code equals one fixed value. The image and the
 * banner are each built on first need and then kept.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using U2000;

namespace Common
{
	/// <summary>
	/// 只能在主工程里使用(显示系统图片)
	/// </summary>
	public sealed class MyToolLabel : ToolStripLabel
	{
		Image soft = null;
		/// <summary>
		/// Loads Imgs.Public.Software on first read and keeps it; a null result is loaded again on
		/// every read.
		/// </summary>
		Image Soft
		{ //尽量少调用，因为UpdateSystem也调用，所以Application.ExecutablePath老是当前EXE文件完整路径导致错误
			get
			{
				if (soft != null)
					return soft;
				soft = Imgs.Public.Software;
				return soft;
			}
		}
		Bitmap bmp = null;
		/// <summary>
		/// Built once and cached, so later size changes keep the first bitmap; it is 5 pixels
		/// smaller than the label each way, so Width and Height must exceed 5.
		/// </summary>
		Bitmap BkBmp
		{
			get
			{
				if (bmp != null)
					return bmp;
				bmp = new Bitmap(Width - 5, Height - 5);
				Graphics g = Graphics.FromImage(bmp);
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
				//绘制字符串:不规则变化
				float sz = Font.Size;
				FontStyle fstyle = FontStyle.Bold;
				Font bkfont = new Font(Font.FontFamily, sz, fstyle);
				int w = Width;
				SizeF sf = g.MeasureString(gbl.SoftName, bkfont, w);
				// Grows the bold font one point at a time until the text, measured within the
				// label width, reaches the bitmap width or height; the size that stops the loop is
				// the one drawn.
				while (sf.Width < bmp.Width && sf.Height < bmp.Height)
				{
					++sz;
					bkfont.Dispose();
					bkfont = new Font(Font.FontFamily, sz, fstyle);
					sf = g.MeasureString(gbl.SoftName, bkfont, w);
				}
				//字符串原点
				float xTxt = (bmp.Width - sf.Width) / 2;
				float yTxt = (bmp.Height - sf.Height) / 2 + sf.Height * 0.05f;
				//显示产品名,麦克阴影效果
				Color c1;
				Color c2;
				c1 = Color.Gray;
				c2 = Color.White;
				RectangleF rc = new RectangleF(0, 0, bmp.Width, bmp.Height * 0.6f);
				System.Drawing.Drawing2D.LinearGradientBrush lgb = new System.Drawing.Drawing2D.LinearGradientBrush(rc, c1, c2, 90);
				lgb.WrapMode = System.Drawing.Drawing2D.WrapMode.TileFlipX;
				rc.Height = bmp.Height;
				g.FillRectangle(lgb, rc);

				RectangleF rcTxt = new RectangleF(xTxt + 1, yTxt + 1, sf.Width, sf.Height);
				g.DrawString(gbl.SoftName, bkfont, Brushes.Gray, rcTxt);

				//中心炫彩字符
				c1 = Color.White;
				c2 = Color.Gold;

				// This brush spans only a fifth of the text size and tiles with flipping, so white
				// and gold alternate across glyphs drawn 2 pixels up and left of the gray shadow.
				rc = new RectangleF(xTxt + 8, yTxt + 8, sf.Width * 0.2f, sf.Height * 0.2f);
				lgb.Dispose();
				lgb = new System.Drawing.Drawing2D.LinearGradientBrush(rc, c1, c2, 80);
				lgb.WrapMode = System.Drawing.Drawing2D.WrapMode.TileFlipX;
				rcTxt.Location = new PointF(xTxt - 1, yTxt - 1);
				g.DrawString(gbl.SoftName, bkfont, lgb, rcTxt);

				//边框
				Pen p = new Pen(lgb, 2.0f);
				int d0 = 2;
				int d1 = 4;
				// Octagon outline whose corners are cut by stepping 2 and 4 pixels in from each
				// edge.
				PointF[] pts = {new PointF(d0, d1),new PointF(d1, d0),
					new PointF(bmp.Width - d1 - 1, d0), 
					new PointF(bmp.Width - d0, d1 + 1),
					new PointF(bmp.Width - d0, bmp.Height - d1 - 2), 
					new PointF(bmp.Width - d1 - 2, bmp.Height - d0), 
					new PointF(d1 + 1, bmp.Height - d0),
					new PointF(d0, bmp.Height - d1 - 1), 
					new PointF(d0, d1), 
				};
				g.DrawLines(p, pts);
				p.Dispose(); lgb.Dispose(); bkfont.Dispose();
				g.Dispose();

				return bmp;
			}
		}

		public bool IsValid(Form main, ToolStrip tool)
		{
			// True only when the strip sits on the main form and is visible and holds this label,
			// and the label is visible and at least 100 by 50.
			return main.Controls.Contains(tool) && tool.Visible && tool.Items.Contains(this)
				&& Visible && Width >= 100 && Height >= 50;
		}
        public MyToolLabel()
        {

        }

		protected override void OnPaint(PaintEventArgs e) //设计时窗体设计器会先调用以下
		{
			if (DesignMode)
			{
				if (Image == null)
					Image = Soft;
				base.OnPaint(e);
			}
			else if (gbl.SoftCode == "080668" || Soft == null)
			{
				// Integer halving of the gap: a label 5 pixels wider than the banner gives x = 2.
				float x = (Width - BkBmp.Width) / 2;
				float y = (Height - BkBmp.Height) / 2;
				e.Graphics.DrawImage(BkBmp, x, y);
			}
			else
			{
				if (Image == null)
					Image = Soft;
				base.OnPaint(e);
			}
		}
	}

	internal class MyMemoryStream : System.IO.MemoryStream
	{
		object tag;
		public MyMemoryStream(byte[] buffer)
			: base(buffer)
		{
		}
		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}
	}
}
