/*
 * Holds one instrument table parsed from configuration text and turns it into printable column
 * groups or a chart. For tables, ToPrintParts splits the columns into parts that fit the page
 * width. For charts, GetTxtUnit reads component names and the unit from the column titles, and
 * Finish builds stacked gradient belts or value ranges from crs. Draw, DrawLine and
 * DrawGradientLabels then paint the chart through a FrameDis. GetTxtUnit must run before Finish,
 * which returns early while headers is null.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using Common.Display;
using Common.ICtrls;
using U2000;

namespace Common.Data
{
	public class IcTable : CusTable
	{
		string[] headers;
		/// <summary>
		/// Every part after the first repeats column 0 so wrapped rows stay identified; a table
		/// with no rows gives an empty list.
		/// </summary>
		public List<PrintPart> ToPrintParts(Graphics g, Font font, int pgWidth)
		{
			List<PrintPart> pps = new List<PrintPart>();
			if (this.rows.Count == 0) return pps;

			PartClm psFirst = null;
			string[] cls = this.Columns.Split(ssp);
			PrintPart pp = new PrintPart();
			for (int i = 0; i < cls.Length; i++)
			{
				StringAlignment align = (this.Aligns != null && i < this.Aligns.Length) ? this.Aligns[i] : StringAlignment.Center;
				string[] cels = new string[this.rows.Count];
				for (int l = 0; l < cels.Length; l++)
				{
					string[] rows = this.rows[l].Split(ssp, StringSplitOptions.None);
					cels[l] = i < rows.Length ? rows[i] : "";
				}
				PartClm ps = new PartClm(g, font, cls[i], align, cels);
				if (i == 0) psFirst = ps;
				// A part always takes two columns before it can wrap; after that, pp.Width 400
				// plus a 150-wide column on a 500-wide page starts a new part.
				if (pp.clms.Length < 2 || pp.Width + ps.width < pgWidth)
					pp.Append(g, font, ps);
				else
				{
					pps.Add(pp);
					pp = new PrintPart();
					pp.Append(g, font, psFirst);
					pp.Append(g, font, ps);
				}
			}
			if (pp.clms.Length != 0)
				pps.Add(pp);
			return pps;
		}
		string ztxt; //工艺梯度标识名称
		string zunit; //单位是 [%]的才是工艺梯度
		public string zTxt
		{
			get { return this.ztxt; }
			private set { this.ztxt = value; }
		}
		public string zUnit
		{
			get { return this.zunit; }
			private set { this.zunit = value; }
		}
		/// <summary>
		/// A two-line title splits into text and unit by line; otherwise a bracketed part is the
		/// unit, so "Flow[mL/min]" gives "Flow" and "[mL/min]", and with no brackets the unit stays
		/// null.
		/// </summary>
		private void parse(string str, out string text, out string unit)
		{
			text = str.Trim();
			unit = null;

			string[] txts = str.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			if (txts.Length > 0) text = txts[0].Trim();
			if (txts.Length > 1) unit = txts[1].Trim();
			if (unit != null) return;

			int f1 = str.IndexOf('[');
			int f2 = str.IndexOf(']');
			if (f1 == -1 || f2 == -1 || f2 < f1) return;
			unit = str.Substring(f1, f2 - f1 + 1);
			text = str.Replace(unit, "");
		}
		public void GetTxtUnit()
		{
			if (this.Columns == null || this.Style == AuxStyle.None) return;
			string[] txts = this.Columns.Split(ssp);

			string text;
			string unit;
			// The last column supplies zTxt and zUnit; column 0 is never a header.
			parse(txts[txts.Length - 1], out text, out unit);
			zTxt = text;
			zUnit = unit;
			if (this.Style == AuxStyle.icGradient
				&& this.zUnit == null)
			{
				zTxt = null;
				zUnit = "[%]";
			}
			// A gradient whose last column has a unit other than [%] keeps that column out of
			// headers, and Draw plots it from crs flow as a line; columns time, A, B and
			// Flow[mL/min] give headers A and B.
			if (this.Style == AuxStyle.icGradient && this.zUnit != "[%]")
				headers = new string[txts.Length - 2];
			else
				headers = new string[txts.Length - 1];
			for (int i = 0; i < headers.Length; i++)
			{
				parse(txts[i + 1], out text, out unit);
				headers[i] = text;
			}
			//相同物质名称多个图像的只有程序控制或流速控制或压力
			if (this.Style != AuxStyle.icGradient && headers.Length > 1)
				zTxt = null;
		}
		public float maxT { get; private set; }
		public float maxV { get; private set; }
		public void Finish()
		{
			if (headers == null || this.Style == AuxStyle.None) return;
			if (this.Style == AuxStyle.icGradient)
			{
				// Each belt stacks on the ones before it: with components 30 and 70 at one time,
				// belt 0 spans 0 to 30 there and belt 1 spans 30 to 100.
				Array.Resize<Belt>(ref belts, 0);
				float[] tops = new float[this.crs.Length];
				for (int i = 0; i < headers.Length; i++)
				{
					Belt belt = new Belt();
					gbl.Append<Belt>(ref belts, belt);
					belt.color = clr_item(i);
					belt.logics = new BeltPt[this.crs.Length];
					for (int t = 0; t < this.crs.Length; t++)
					{
						belt.logics[t].bp1.Y = tops[t];
						tops[t] += this.crs[t].abcd[i];
						belt.logics[t].bp2.Y = tops[t];
					}
				}
				for (int i = 0; i < this.belts.Length; i++)
				{
					for (int t = 0; t < this.crs.Length; t++)
					{
						belts[i].logics[t].bp2.X = belts[i].logics[t].bp1.X = this.crs[t].time;
					}
				}

				maxV = maxT = 0;
				for (int t = 0; t < this.crs.Length; t++)
				{
					maxT = Math.Max(maxT, this.crs[t].time);
					maxV = Math.Max(maxV, crs[t].flow);
				}
				if (this.Style == AuxStyle.icGradient && this.zUnit == "[%]")
					maxV = gradient_whole;
			}
			else
			{
				maxV = maxT = 0;
				for (int t = 0; t < this.crs.Length; t++)
				{
					maxT = Math.Max(maxT, this.crs[t].time);
					// maxV starts at 0, so values that are all negative leave it at 0.
					maxV = Math.Max(maxV, gbl.Max((float[])this.crs[t].abcd.Clone()));
				}
			}
		}
		/// <summary>
		/// Vertical scale of the belts: Belt.lgToScr maps this many units to the frame height, so
		/// 100% sits just below the frame top.
		/// </summary>
		const float gradient_whole = 102;
		Belt[] belts = new Belt[0];
		private class Belt
		{
			//根据frm变化，还要及时写入到dispts中
			public void write_dispts(FrameDis dis)
			{
				// Recomputed on every Draw so the belts follow the current frame; with a 204-pixel
				// frame each unit is 2 pixels, and Y 50 with zFrom 0 lands 100 pixels above the
				// bottom.
				Array.Resize<BeltPt>(ref this.dispts, this.logics.Length);
				for (int i = 0; i < this.dispts.Length; i++)
				{
					dispts[i].bp1 = lgToScr(dis, logics[i].bp1);
					dispts[i].bp2 = lgToScr(dis, logics[i].bp2);
				}
			}
			PointF lgToScr(FrameDis dis, PointF logic)
			{
				PointF pt = new PointF();
				pt.X = dis.lgToScrX(logic.X);
				float height = dis.frmRC.Height / gradient_whole;
				pt.Y = dis.frmRC.Bottom - height * (logic.Y - dis.disLg.zFrom);
				return pt;
			}
			public Color color = Color.White;
			public BeltPt[] logics = new BeltPt[0];
			public BeltPt[] dispts = new BeltPt[0];
		}
		private struct BeltPt
		{
			public PointF bp1;
			public PointF bp2;
		}
		public static DashStyle ds_item(int index)
		{
			// Cycles four styles by index, so index 5 gives Dot; a negative remainder falls
			// through to DashDotDot.
			index %= 4;
			return index == 0
				? DashStyle.Dash : index == 1
				? DashStyle.Dot : index == 2
				? DashStyle.DashDot : DashStyle.DashDotDot;
		}
		private Color clr_item(int index)
		{
			index %= 4;
			return index == 0
				? Color.LightBlue : index == 1
				? Color.LightCyan : index == 2
				? Color.LightSalmon : Color.LightYellow;
		}
		public void Draw(FrameDis dis, System.Drawing.Color color, AuxStyle style)
		{
			if (dis.fZ == 0 || float.IsNaN(dis.fZ)) return;  //由垂直比例 = (逻辑高度) / (设备高),算出逻辑区高度低于1有异常
			if (!(this.crs.Length > 1)) return;

			RectangleF[] texts = new RectangleF[0];
			RectangleF rcText = new RectangleF();
			PointF[] fls = new PointF[this.crs.Length];
			if (style == AuxStyle.icGradient)
			{
				//第一步画工艺梯度, 第二步画流速
				for (int i = 0; i < belts.Length; i++)
					belts[i].write_dispts(dis);
				for (int i = 0; i < belts.Length; i++)
				{
					BeltPt[] pts = belts[i].dispts;
					for (int t = 0; t < pts.Length - 1; t++)
					{
						PointF[] pnts = { pts[t].bp1, pts[t].bp2, pts[t + 1].bp2, pts[t + 1].bp1 };
						dis.FillPolygon(belts[i].color, pnts);
					}
				}
				if (this.zUnit != "[%]")
				{
					for (int t = 0; t < fls.Length; t++)
					{
						fls[t].X = crs[t].time;
						fls[t].Y = crs[t].flow;
					}
					DrawLine(dis, color, ds_item(0), null, ref texts, ref rcText, fls);
				}
			}
			else
			{
				for (int i = 0; i < headers.Length; i++)
				{
					for (int t = 0; t < fls.Length; t++)
					{
						fls[t].X = crs[t].time;
						fls[t].Y = crs[t].abcd[i];
					}
					// The texts list is shared by all curves so their name labels avoid one
					// another; a single curve gets no label.
					DrawLine(dis, color, ds_item(i), headers.Length > 1 ? headers[i] : null, ref texts, ref rcText, fls);
				}
			}
		}

		private void DrawLine(FrameDis dis, System.Drawing.Color color, DashStyle style, string header, ref RectangleF[] rcs, ref RectangleF rc, PointF[] fls)
		{
			// Nothing is drawn when the last point is at or left of xFrom, or the first is at or
			// right of xTo.
			if (fls[fls.Length - 1].X <= dis.disLg.xFrom || dis.disLg.xTo <= fls[0].X) return;
			//前后两端的逻辑点裁剪
			int f1 = 0;
			// Points whose neighbour is still outside the window are marked NaN, leaving one
			// outside point at each end for interpolation.
			for (; f1 < fls.Length - 1; f1++)
				if (fls[f1 + 1].X < dis.disLg.xFrom)
					fls[f1].X = float.NaN;
				else break;
			for (f1 = fls.Length - 1; f1 >= 0; f1--)
				if (dis.disLg.xTo < fls[f1 - 1].X)
					fls[f1].X = float.NaN;
				else break;

			//对在左右端点出现点再进一步计算插点
			int i1 = 0;
			int i2 = fls.Length - 1;
			for (f1 = 0; f1 < fls.Length; f1++)
			{
				if (!float.IsNaN(fls[f1].X) && fls[f1].X < dis.disLg.xFrom)
				{
					// The outside point slides onto xFrom along its segment: (0,10) to (10,30)
					// with xFrom 5 gives (5,20).
					float k = (fls[f1 + 1].Y - fls[f1].Y) / (fls[f1 + 1].X - fls[f1].X);
					fls[f1].Y += k * (dis.disLg.xFrom - fls[f1].X);
					fls[f1].X = dis.disLg.xFrom;
					i1 = f1;
					break;
				}
			}
			for (f1 = fls.Length - 1; f1 >= 0; f1--)
			{
				if (!float.IsNaN(fls[f1].X) && dis.disLg.xTo < fls[f1].X)
				{
					// The same on the right: (10,30) to (20,50) with xTo 15 gives (15,40).
					float k = (fls[f1 - 1].Y - fls[f1].Y) / (fls[f1].X - fls[f1 - 1].X);
					fls[f1].Y += k * (fls[f1].X - dis.disLg.xTo);
					fls[f1].X = dis.disLg.xTo;
					i2 = f1;
					break;
				}
			}
			if (i1 == i2) return;

			PointF[] lines = new System.Drawing.PointF[i2 - i1 + 1];
			for (f1 = i1; f1 <= i2; f1++)
				lines[f1 - i1] = dis.lgToScr(fls[f1], false);
			//根据这些屏幕点显示该物质的名称
			dis.DrawLines(color, lines, style);
			if (header == null) return;
			rc.Size = dis.g.MeasureString(header, dis.opt.Font);
			for (int i = 0; i < lines.Length; i++)
			{
				rc.Location = lines[i];
				// overlap stays true only when the label hits no earlier label; the name is drawn
				// at the first such vertex and recorded.
				bool overlap = true;
				for (int t = 0; t < rcs.Length; t++)
					if (rcs[t].IntersectsWith(rc))
					{
						overlap = false;
						break;
					}
				if (overlap)
				{
					dis.DrawStringL(header, rc.Location, color);
					gbl.Append<RectangleF>(ref rcs, rc);
					break;
				}
			}
		}
		public void DrawGradientLabels(FrameDis dis)
		{
			if (this.Style != AuxStyle.icGradient || headers == null || headers.Length == 0) return;
			// Legend swatches 20 pixels wide fill the gap above the frame, 80 pixels apart, each
			// with its name written right of the swatch.
			RectangleF rc = new RectangleF(0, 0, 20, (dis.frmRC.Top - (dis.dskRC.Top + 4)));
			float railWidth = 80;
			rc.Y = dis.frmRC.Top - rc.Height - 2;
			for (int i = 0; i < headers.Length; i++)
			{
				rc.X = dis.frmRC.Left + i * railWidth;
				dis.FillRectangles(clr_item(i), new RectangleF[] { rc });
				dis.DrawRectangles(Color.LightGray, new RectangleF[] { rc });
				dis.DrawString(headers[i], rc.Right + 2, dis.frmRC.Top);
			}
		}
	}
}
