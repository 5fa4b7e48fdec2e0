/*
 * Draws a compound's calibration function on a chart frame and builds or checks a list of file
 * fingerprints. LinkFunc must run before drawing: it sets the title, axis labels, logical range
 * and the used and excluded level points that draw_context later plots. drawCurve samples the
 * function by response and splits it into stretches with one amount per response, drawn in the
 * frame colour, and x ranges with several amounts, redrawn forward in red. Md5 collects MdItem
 * records for a directory plus extra files and saves or loads them in binary, and MdItem.Check
 * compares one record against such a list by name.
 */
namespace Common.Display {
	using System;
	using System.Diagnostics;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	using Common;
	using Common.MethodUC;
	using U2000.calibrate;

	public class FuncDis: FrameDis {

		/// <summary>
		/// Number of response samples along y, and the buffer size of each valid stretch before it
		/// is trimmed.
		/// </summary>
		private const int	curveN = 300;

			protected string	title;
			protected Func		func;

		protected PointF[]	okPts = new PointF[0];
		protected PointF[]	noPts = new PointF[0];

		/// <summary>
		/// validCurves holds screen points where a response gives exactly one amount; invalidRanges
		/// holds logical x spans where it gives several.
		/// </summary>
		private PointF[][]	validCurves;
		private PointF[][]	invalidCurves;
		private Range[]		invalidRanges = new Range[0];

		/// <summary>
		/// validN and invalidN index the last open entry and are -1 when none exists; num counts
		/// points filled in the current valid stretch.
		/// </summary>
		private int		validN;
		private int		invalidN;
		private int		num;
		
		public FuncDis(Control control): base(control) {
			can_move_scale = false;
		}

		public string	LinkFunc(Compounds calib, Cmpd cmpd) {

			// 曲线、关键点
			if (cmpd != null) {
				// For a PeakRT of 2.5 this appends " - [2.500 min]" to the name.
				title	= cmpd.name + cmpd.PeakRT.ToString(" - [0.000 min]");
				func	= cmpd.func;
			} else {
				title	= null;
				func	= new Func();
			}
			
			// 坐标轴
			if (!func.ok) {
				txtY	= "Response";
				unitY	= "";
				txtX	= "Amount";
				unitX	= "";
			} else if (cmpd.IstdNo != -1) {
				txtY	= "Response/ISTD Response";
				unitY	= "";
				fmtY	= "0.0";
				txtX	= "Amount/ISTD Amount";
				unitX	= "";
				fmtX	= "0.0";
			} else {
				txtY	= "Response";
				// Takes the response unit from the first level, or "?" when the compound has no
				// levels.
				string	unit = cmpd.levels.Count!=0 ? cmpd.levels[0].unit : "?";
				unitY	= "[" + unit + "]";
				fmtX	= "";
				txtX	= "Amount";
				// The amount unit is shown only for a linear amount style.
				unitX	= calib.D.AmtStyle==AmtStyle.asOrigin ? "[" + calib.D.AmtUnit + "]" : "";
				fmtY	= "0";
			}

			// 坐标
			if (disLg == null)
				disLg = new DisLg(true);

			if (!func.ok) {
				disLg.xFrom = 0;
				disLg.xTo = 100;
				disLg.yFrom = 0;
				disLg.yTo = 100;
				Array.Resize(ref okPts, 0);
				Array.Resize(ref noPts, 0);
			} else {
				disLg.xFrom = func.xFrom;
				disLg.xTo = func.xTo;
				disLg.yFrom = func.yFrom;
				disLg.yTo = func.yTo;

				// Sized for every level, filled compactly through n and k, then trimmed; levels
				// whose FuncPt is invalid are dropped.
				Array.Resize(ref okPts, cmpd.levels.Count);
				Array.Resize(ref noPts, cmpd.levels.Count);
				int n=0, k=0;
				for (int i=0; i<cmpd.levels.Count; i++) {
					Level lev = cmpd.levels[i];
					if (lev.FuncPt.IsValid) {
						if (lev.used)	okPts[n++] = lev.FuncPt.AsPointF;
						else			noPts[k++] = lev.FuncPt.AsPointF;
					}
				}
				Array.Resize(ref okPts, n);
				Array.Resize(ref noPts, k);
			}
			disChain.Replace(disLg, true);

			return unitY;
		}

		protected override void	aux_disLg_z() {
			base.aux_disLg_z();
			// Collapses the z range to a single value.
			disLg.zTo = disLg.zFrom;
		}

		protected override void	draw_title() {
			base.draw_title();
			if (string.IsNullOrEmpty(title))
				return;
			SizeF size = g.MeasureString(title, opt.Font);
			sb.Color = Color.Black;
			g.DrawString(title, opt.Font, sb, frmRC.Left+(frmRC.Width-size.Width)/2, frmRC.Top-size.Height);
		}

		protected override void	draw_context() {
			base.draw_context();
			// With no compound title only the frame is drawn, not the curve or points.
			if (string.IsNullOrEmpty(title))
				return;

			drawCurve();
			drawKeyPts();
		}

		private void	drawCurve() {
			if (!func.ok)
				return;

			RangeState	state = RangeState.None;
			validN = invalidN = -1;

			PointF	pt = new PointF();
			Array.Resize(ref validCurves, 0);
			Array.Resize(ref invalidRanges, 0);

			// A linear fit with one factor skips sampling and marks the whole span from 0 to xTo
			// as one red range.
			if (func.curveFit==CurveFit.cfLinear && func.cusFactors.Length==1) {
				Range	range;
				range.xFrom = 0f;
				range.xTo = disLg.xTo;
				Array.Resize(ref invalidRanges, 1);
				invalidRanges[0] = range;
			} else {
				// Spreads 300 responses evenly from yFrom, so the last sample falls at yFrom plus
				// disLg.Y.
				float	dy = disLg.Y / (curveN-1);
				for (int i=0; i<curveN; i++) {
					pt.Y = disLg.yFrom + i*dy;

					// The number of amounts for this response picks the state: none, one (valid)
					// or several (invalid).
					float[]	vx = func.Calcu_amountF(pt.Y);
					if (vx.Length==0) {
						close_CR(state);
						state = RangeState.None;
					} else if (vx.Length==1) {
						// Clamps the amount into the visible x range.
						pt.X = vx[0];
						pt.X = Math.Max(disLg.xFrom, pt.X);
						pt.X = Math.Min(disLg.xTo, pt.X);
						switch (state) {
						case RangeState.None:
						case RangeState.Invalid:
							// Leaving another state closes the previous segment and opens a new
							// buffer of curveN points, trimmed later.
							close_CR(state);
							validN++;
							Array.Resize(ref validCurves, validN+1);
							Array.Resize(ref validCurves[validN], curveN);
							num = 0;
							validCurves[validN][num++] = lgToScr(pt, true);
							break;
						case RangeState.Valid:
							validCurves[validN][num++] = lgToScr(pt, true);
							break;
						}
						state = RangeState.Valid;
					} else {
						// Sorting makes the first and last entries the smallest and largest
						// amounts; consecutive invalid samples widen the same range.
						Array.Sort(vx);
						float	x0 = vx[0], x1 = vx[vx.Length-1];
						switch (state) {
						case RangeState.None:
						case RangeState.Valid:
							close_CR(state);
							invalidN++;
							Array.Resize(ref invalidRanges, invalidN+1);
							invalidRanges[invalidN].xFrom = x0;
							invalidRanges[invalidN].xTo = x1;
							break;
						case RangeState.Invalid:
							invalidRanges[invalidN].xFrom = Math.Min(invalidRanges[invalidN].xFrom, x0);
							invalidRanges[invalidN].xTo = Math.Max(invalidRanges[invalidN].xTo, x1);
							break;
						}
						state = RangeState.Invalid;
					}
				}
			}
			// Closes the segment still open after the last sample.
			close_CR(state);

			// Exceptions from DrawLines are caught, so the red ranges below are still drawn.
			try {
				for (int i=0; i<validCurves.Length; i++)
					DrawLines(frmColor, validCurves[i], DashStyle.Solid);
			} catch { }

			Array.Resize(ref invalidCurves, invalidRanges.Length);
			// len is span/dx + 1; a range a quarter of X wide gives 74.75, rounded to 75, so 76
			// points.
			float	dx = disLg.X / (curveN-1);
			for (int i=0; i<invalidCurves.Length; i++) {
				int len = Convert.ToInt32((invalidRanges[i].xTo-invalidRanges[i].xFrom)/dx) + 1;
				Array.Resize(ref invalidCurves[i], len);
				for (int k=0; k<len; k++) {
					pt.X = invalidRanges[i].xFrom + k*dx;
					// Red ranges use the forward function, amount to response, with y clamped into
					// the visible range.
					pt.Y = (float)func.CalcuValue(pt.X);
					pt.Y = Math.Max(disLg.yFrom, pt.Y);
					pt.Y = Math.Min(disLg.yTo, pt.Y);
					invalidCurves[i][k] = lgToScr(pt, true);
				}
			}
			for (int i=0; i<invalidCurves.Length; i++)
				DrawLines(Color.Red, invalidCurves[i], DashStyle.Solid);
		}
			
		private void	close_CR(RangeState rs) {
			switch (rs) {
			case RangeState.None:
				break;
			case RangeState.Valid:
				closeValidCurve();
				break;
			case RangeState.Invalid:
				closeInvalidRange();
				break;
			}
		}

		private void	closeValidCurve() {
			if (validN<0)
				return;
			// A stretch of fewer than 4 points is removed and validN steps back; otherwise the
			// buffer is trimmed to num.
			if (num < 4) {
				Array.Resize(ref validCurves, validN);
				validN--;
			} else
				Array.Resize(ref validCurves[validN], num);
		}

		private void	closeInvalidRange() {
			if (invalidN<0)
				return;
			// Ranges narrower than a thousandth of the x span are dropped, so one isolated invalid
			// sample (length 0) never shows.
			if (invalidRanges[invalidN].Length < disLg.X/1000) {
				Array.Resize(ref invalidRanges, invalidN);
				invalidN--;
			}
		}

		private void	drawKeyPts() {
			// Used levels are drawn as 10-pixel blue crosses and excluded levels as 10-pixel
			// circles in the same pen.
			PointF[] okScrs = new PointF[okPts.Length];
			PointF[] noScrs = new PointF[noPts.Length];
			for (int i=0; i<okPts.Length; i++)
				okScrs[i] = lgToScr(okPts[i], true);
			for (int i=0; i<noPts.Length; i++)
				noScrs[i] = lgToScr(noPts[i], true);

			pen.Color = Color.Blue;
			for (int i=0; i<okScrs.Length; i++) {
				PointF pt = okScrs[i];
				g.DrawLine(pen, pt.X-5, pt.Y, pt.X+5, pt.Y);
				g.DrawLine(pen, pt.X, pt.Y-5, pt.X, pt.Y+5);
			}
			for (int i=0; i<noScrs.Length; i++) {
				PointF pt = noScrs[i];
				g.DrawEllipse(pen, pt.X-5, pt.Y-5, 10, 10);
			}
		}

	}
	
	internal	struct Range {
		public float	xFrom;
		public float	xTo;

		public float	Length {
			get { return xTo-xFrom; }
		}
	}
}

namespace Common.Data {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.IO;

	using U2000.en_try;
	using Common.Display;

	public class Md5 {

		public List<MdItem>	items = new List<MdItem>();
		public string dateCreate = "";

		/// <summary>
		/// Progress divides 100 by the count of top-level files plus extra files that exist; with 4
		/// files it reports 25, 50, 75 and 100. Cancelling returns with a partial list and leaves
		/// dateCreate unchanged, as does an empty count.
		/// </summary>
		public void	Create(string directory, List<string> dlls, BackgroundWorker bgw) {
			items.Clear();
			DirectoryInfo dir = new DirectoryInfo(directory);
			FileInfo[] fs = dir.GetFiles();

			int	count = fs.Length;

			if (dlls != null) {
				foreach (string dll in dlls) {
					if (File.Exists(dll))
						count++;
				}
			}

			if (count==0)
				return;

			float	s = 100f/count, v = 0f;
			for (int i=0; i<fs.Length; i++) {
				if (bgw.CancellationPending)
					return;
				v += s;
				bgw.ReportProgress((int)v);
				items.Add(NewItem(fs[i]));
			}

			if (dlls != null) {
				foreach (string dll in dlls) {
					if (File.Exists(dll))
						items.Add(NewItem(new FileInfo(dll)));
				}
			}

			DateTime	tm = DateTime.Now;
			dateCreate = tm.ToShortDateString() + " " + tm.ToShortTimeString();
		}

		/// <summary>
		/// Version falls back to "" when the file has none; size comes from the length of an opened
		/// read stream.
		/// </summary>
		public static MdItem	NewItem(FileInfo fi) {
			MdItem	md = new MdItem();
			md.path = fi.DirectoryName;
			md.name = fi.Name;
			md.md5 = md5.Encrypt(fi.FullName, true);
			FileVersionInfo	v = FileVersionInfo.GetVersionInfo(fi.FullName);
			md.version = v.FileVersion;
			md.version = md.version ?? "";
			FileStream	fs = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read);
			md.size = fs.Length.ToString();
			fs.Close();
			DateTime	tm = fi.LastWriteTime;
			md.date = tm.ToShortDateString() + " " + tm.ToShortTimeString();
			return md;
		}

		/// <summary>
		/// Reads in the same order Save writes: item count, items, then the creation date.
		/// </summary>
		public void	Load(BinaryReader br) {
			items.Clear();
			int	n = br.ReadInt32();
			for (int i=0; i<n; i++) {
				MdItem	md = new MdItem();
				md.Load(br);
				items.Add(md);
			}
			dateCreate = br.ReadString();
		}
	
		public void	Save(BinaryWriter bw) {
			bw.Write(items.Count);
			for (int i=0; i<items.Count; i++)
				items[i].Save(bw);
			bw.Write(dateCreate);
		}
	}

	public class MdItem {

		public string	name  = "";
		public string	md5   = "";
		public string	version = "1.0";
		public string	size = "";
		public string	date = "";

		public string	path = "";
		public string	status = "";
		public bool		good;

		/// <summary>
		/// Matches names case-insensitively and marks each matched reference item good. It checks
		/// version, then size, then hash, and the first mismatch sets status. With no match, status
		/// stays empty and good stays true.
		/// </summary>
		public void	Check(Md5 check) {
			status = "";
			good = true;
			for (int i=0; i<check.items.Count; i++)
				if (check.items[i].name.ToLower() == name.ToLower()) {
					check.items[i].good = true;
					MdItem	md = check.items[i];
					if (good && version!=md.version) { 
						status = Txts.Help.VerUnmatch;
						good = false;
					}
					if (good && size!=md.size) { 
						status = Txts.Help.Badsize;
						good = false;
					}
					if (good && md5!=md.md5) { 
						status = Txts.Help.Modified;
						good = false;
					}
					if (good)
						status = Txts.Help.Passed;
				}
		}

		/// <summary>
		/// Only these five strings are persisted; path, status and good are not.
		/// </summary>
		public void	Save(BinaryWriter bw) {
			bw.Write(name);
			bw.Write(md5);
			bw.Write(version);
			bw.Write(size);
			bw.Write(date);
		}
		
		public void	Load(BinaryReader br) {
			name	= br.ReadString();
			md5		= br.ReadString();
			version	= br.ReadString();
			size	= br.ReadString();
			date	= br.ReadString();
		}
	}
}
