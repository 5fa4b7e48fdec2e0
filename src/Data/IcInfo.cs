/*
 * Turns an instrument-configuration text into printed output. Plain lines become text rows, and
 * blocks between lgTable markers become either a table or a gradient, flow or temperature chart.
 * Init splits the text and sizes the charts. Print then walks the lines from a saved index, so it
 * can stop at a page end and resume on the next call. CreateIcImage runs this once on a tall
 * bitmap and crops it, and each chart block's IcTable is collected in IcTables.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Common.MethodUC;
using U2000;
using Common.Display;
using Common.ICtrls;

namespace Common.Data
{
	public class IcInfo
	{
		string Content = "";
		List<IcTable> tables = new List<IcTable>();//用来递送表格中文本的地方
		public List<IcTable> IcTables
		{
			get
			{
				return this.tables;
			}
			private set
			{
				this.tables = value;
			}
		}
		/// <summary>
		/// One chart renderer serves every chart block; the constructor gives it a single U20 whose
		/// table list is swapped before each draw.
		/// </summary>
		Display.U20Dis cd = new Display.U20Dis(null);
		public IcInfo(string insconfig)
		{
			if (!string.IsNullOrEmpty(insconfig))
				this.Content = insconfig;
			IcTables = new List<IcTable>();
			this.cd.AppendU20(new U20());
			DisLg dlg = cd.disChain.Current;
			dlg.yFrom = dlg.yTo = 0;
		}
		public override string ToString()
		{
			return this.Content;
		}
		/// <summary>
		/// 仪器链配置清单构造为Bitmap对象
		/// </summary>
		/// <returns></returns>
		public Bitmap CreateIcImage(GraphOpt opt, ReportEdit rptEdit)
		{
			this.IcTables.Clear();
			System.Drawing.Rectangle margin = new System.Drawing.Rectangle(); //本来只需要宽度信息的
			Rectangle pageArea = MyPrinter.GetPageRect(rptEdit.Page, ref margin);
			// A 20000-pixel height lets Print finish in one pass; the result is then cropped to
			// the last Y plus 10.
			Bitmap bmp = new Bitmap(pageArea.Width, 20000); //仪器连串图高度非常大
			Graphics g = Graphics.FromImage(bmp);
			this.Init(opt, rptEdit, margin);
			float curY;
			curY = margin.Y = 10;
			margin.Height = bmp.Height;
			this.Print(g, margin, ref curY);
			Bitmap bmp1 = new Bitmap(bmp.Width, (int)curY + 10);
			g.Dispose();
			g = Graphics.FromImage(bmp1);

			g.DrawImage(bmp, 0, 0);
			g.Dispose();
			bmp.Dispose();
			return bmp1;
		}
		MethodUC.GraphOpt opt;
		MethodUC.ReportEdit rptEdit;
		string[] lines = null;
		Size szImage;
		public void Init(MethodUC.GraphOpt opt, MethodUC.ReportEdit rptEdit, System.Drawing.Rectangle margin)
		{
			this.opt = this.cd.opt = opt;
			this.rptEdit = rptEdit;

			SizeF szPercent = rptEdit.IcImageSize;
			// Positive sizes are a percentage of the margin and others are absolute pixels: width
			// 50 on a 600-wide margin gives 300, and -250 gives 250.
			float width = szPercent.Width > 0 ? margin.Width * (szPercent.Width / 100) : Math.Abs(szPercent.Width);
			float height = szPercent.Height > 0 ? margin.Height * (szPercent.Height / 100) : Math.Abs(szPercent.Height);
			szImage = new Size(Convert.ToInt32(width), Convert.ToInt32(height));

			lines = this.Content.Split(gbl.ssp, StringSplitOptions.RemoveEmptyEntries);
			// Empty text still prints this placeholder through the plain-line branch.
			if (lines.Length == 0) lines = new string[] { Txts.Common.NoInsInfo };
			this.i1 = 0;
		}
		int i1 = 0;

		IcTable icTable;
		List<PrintPart> pps;
		int ppi;
		int ri;
		public bool Print(Graphics g, Rectangle margin, ref float curY)
		{
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
			for (; this.i1 < this.lines.Length; i1++)
			{
				string line = this.lines[i1];
				if (line.StartsWith("[lgTable.Style]"))
				{
					line = line.Replace("[lgTable.Style]", "");
					icTable = new IcTable();
					// The style is the position of the name among the AuxStyle names, so a name
					// not found gives -1.
					icTable.Style = (AuxStyle)Array.IndexOf<string>(Enum.GetNames(typeof(AuxStyle)), line);
					this.pps = null;
				}
				else if (line.StartsWith("[lgTable.Column]"))
				{
					line = line.Replace("[lgTable.Column]", "");
					icTable.Columns = line;
				}
				else if (line.StartsWith("[lgTable.Align]"))
				{
					line = line.Replace("[lgTable.Align]", "");
					string[] aligns = line.Split('|');
					icTable.Aligns = new StringAlignment[aligns.Length];
					for (int i = 0; i < aligns.Length; i++)
						icTable.Aligns[i] = (StringAlignment)Array.IndexOf<string>(Enum.GetNames(typeof(StringAlignment)), aligns[i]);
				}
				else if (line.StartsWith("[lgTable.Row]"))
				{
					line = line.Replace("[lgTable.Row]", "");
					string[] cels = line.Split('|');

					if (icTable.Style == AuxStyle.None)
					{
						string header = cels[0];
						// The first cell becomes the row header and the remaining cells are its
						// values.
						if (cels.Length > 0) gbl.RemoveAt<string>(ref cels, 0);
						icTable.AddRow(header, cels);
					}
					else
					{
						float[] fls = new float[cels.Length];
						for (int i = 0; i < fls.Length; i++)
							fls[i] = float.Parse(cels[i]);
						icTable.AddRow(fls);
					}

				}
				else if (line.StartsWith("[lgTable.End]"))
				{
					if (icTable.Style == AuxStyle.None)
					{
						// Returning false leaves i1 on this End line, so the next call runs it
						// again; because pps is already set, the same table resumes at ppi and ri
						// instead of starting over.
						if (this.pps == null)
						{
							pps = icTable.ToPrintParts(g, this.rptEdit.Page.ValueFont, margin.Width);
							ppi = 0;
							ri = -1;
						}
						if (!MyPrinter.Table(0, g, rptEdit.Page, margin, pps, ref ppi, ref ri, ref curY))
							return false;
					}
					else
					{
						// Moves to the next page when the chart does not fit below curY, except
						// when curY is already within 20 of the top, so a chart taller than a page
						// is still drawn once.
						if (Math.Abs(margin.Top - curY) >= 20 && curY + 5 + this.szImage.Height > margin.Bottom)
						{
							curY = margin.Bottom;
							return false;
						}
						this.icTable.GetTxtUnit();
						this.icTable.Finish();
						if (!this.IcTables.Contains(this.icTable))
							this.IcTables.Add(this.icTable);

						// Charts under 10 pixels in either size are not drawn, yet their table is
						// still finished and collected.
						if (szImage.Width >= 10 && szImage.Height >= 10)
						{
							// Centred: left 50, width 600 and image 300 give x = 200.
							float x = margin.Left + (margin.Width - szImage.Width) / 2;
							curY = curY + 5;
							cd.dskRC = new Rectangle((int)x, (int)curY, szImage.Width, szImage.Height);
							cd.auxStyle = icTable.Style;
							(cd.CurItem as U20).IcTables.Clear();
							(cd.CurItem as U20).IcTables.Add(this.icTable);
							cd.Draw(g);
							curY = curY + (szImage.Height + 5);
						}
					}
				}
				else
				{
					string[] cels = line.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
					if (!MyPrinter.String(g, rptEdit.Page, margin, ref curY, cels))
						return false;
				}
			}
			return true;
		}
	}
}
