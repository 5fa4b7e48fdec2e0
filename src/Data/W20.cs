/*
 * Holds one wavelength-scan curve and its descriptive fields, and reads and writes it as a .w20
 * binary file. It also finds the curve's peaks and valleys and draws it through a FrameDis. Points
 * come in through AddValue or Read, which keep the curve's extremes current. CreateAbsorbs must
 * run after loading to fill the index arrays that Draw labels. WaveCurve caches the screen points
 * and redoes them only when the view or the visible span changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;

namespace Common.Data
{
    public class W20
    {
        public const string ext = ".w20";   //波长扫描
        public int state = 0;      //0关闭 1新开 2读盘
        public Common.ICtrls.IChannel iChnl;
        public bool IsBkGnd = false;
        public Color SiglColor = Color.Black;
        public Color MultiColor = Color.Green;
        public string detector_unit = "mAu";
        public string experiment_title = "Sample";
        public string compound = "XX";
        public float retain_time = 0;
        public string fullname;
        public string path;
        public string fName;
        public string name;
        /// <summary>
        /// tops and bottoms collect dot indices. alt and alb hold the current run of equal-valued
        /// extremes until one entry is chosen from it.
        /// </summary>
        private List<int> tops = new List<int>(), bottoms = new List<int>();
        private List<PointF> alt = new List<PointF>(), alb = new List<PointF>();
        public WaveCurve curve = new WaveCurve();

        /// <summary>
        /// itv is the value range divided by sensor; for example, values 0 to 100 with sensor 50
        /// give itv 2. With fewer than 10 dots, or itv NaN or at most 0.0001, the method returns
        /// early with no spec arrays, so none of an earlier curve's indices is drawn.
        /// </summary>
        public void CreateAbsorbs(int sensor)
        {
            tops.Clear();
            bottoms.Clear();
            float itv = (curve.maxV - curve.minV) / sensor;
            if (curve.dots.Count < 10 || float.IsNaN(itv) || itv <= 0.0001f) { spec_tops = spec_bottoms = null; return; }
            // 峰顶
            alt.Clear();
            for (int i = 0; i < curve.dots.Count; i++)
            {
                if (!isExtreme(true, i, itv)) continue;
                var pf = new PointF(i, curve.dots[i].Y);
                // Extremes with the same Y form one run, and a new value flushes it. For example,
                // equal peaks at 40, 41 and 42 become one peak at 41. Runs are grouped by value,
                // not by adjacency.
                if (alt.Count != 0)
                    if (pf.Y != alt[0].Y)
                        append_top();
                alt.Add(pf);
            }
            // Flushes the last run, which the loop leaves pending.
            append_top();   // 最大值
            // 谷底
            alb.Clear();
            for (int i = 0; i < curve.dots.Count; i++)
            {
                if (!isExtreme(false, i, itv)) continue;
                var pf = new PointF(i, curve.dots[i].Y);
                if (alb.Count != 0)
                    if (pf.Y != alb[0].Y)
                        append_bottom();
                alb.Add(pf);
            }
            append_bottom(); // 最小值
            spec_tops = tops.ToArray();
            spec_bottoms = bottoms.ToArray();
        }
        /// <summary>
        /// Walks outward on both sides. A side closes when it leaves the array or reaches a dot
        /// more than itv beyond Y0 in the opposite direction. Before a side closes, any dot past Y0
        /// in the extreme's direction rejects the point, while equal values do not. Example for a
        /// peak: Y0 is 10 and itv is 2, and left dots 9 then 7.5 close the left side at 7.5.
        /// </summary>
        private bool isExtreme(bool positive, int dotNo, float itv)
        {
            int N = curve.dots.Count;
            float Y0 = curve.dots[dotNo].Y;

            float Y1;
            int No;
            bool l = false, r = false;
            for (int i = 1; i < N; i++)
            {
                No = dotNo - i;
                if (No < 0) l = true;
                else if (!l && No < N)
                {
                    Y1 = curve.dots[No].Y;
                    if (positive && Y1 > Y0 || !positive && Y1 < Y0) return false;  // 边坡上不存在更小的值
                    if (positive && Y1 < Y0 - itv || !positive && Y1 > Y0 + itv) l = true;
                }
                No = dotNo + i;
                if (No >= N) r = true;
                else if (!r && 0 <= No)
                {
                    Y1 = curve.dots[No].Y;
                    if (positive && Y1 > Y0 || !positive && Y1 < Y0) return false;  // 边坡上不存在更小的值
                    if (positive && Y1 < Y0 - itv || !positive && Y1 > Y0 + itv) r = true;
                }
                if (l && r) return true;
            }
            return false;
        }
        /// <summary>
        /// Keeps index Count/2, so a run of four entries gives its third.
        /// </summary>
        private void append_top()
        {
            if (alt.Count == 0) return;
            var pf = alt[alt.Count / 2];
            tops.Add((int)pf.X);
            alt.Clear();
        }
        private void append_bottom()
        {
            if (alb.Count == 0) return;
            var pf = alb[alb.Count / 2];
            bottoms.Add((int)pf.X);
            alb.Clear();
        }

        /// <summary>
        /// Keeps maxV and minV in step with every point, because CreateAbsorbs uses them for its
        /// threshold.
        /// </summary>
        public void AddValue(float wave, float value)
        {
            curve.maxV = Math.Max(curve.maxV, value);
            curve.minV = Math.Min(curve.minV, value);
            curve.dots.Add(new PointF(wave, value));
        }

        // value: mV, wave: n m
        public void Draw(Display.FrameDis dis, bool current, int count)
        {
            // Peaks are drawn red and valleys blue only when count is 1; otherwise they take the
            // curve's colour.
            var color = dis.Single ? SiglColor : MultiColor;
            var pfs = curve.WritePlay(dis);
            dis.DrawLines(color, pfs, System.Drawing.Drawing2D.DashStyle.Solid);
            // 谷峰
            draw_absorbs(dis, current, spec_tops, count == 1 ? Color.Red : color);
            draw_absorbs(dis, current, spec_bottoms, count == 1 ? Color.Blue : color);
        }
        /// <summary>
        /// Entries are indices into curve.dots. On the current curve each one is labelled with its
        /// value and wavelength, and skipped when its screen position falls outside frmRC. Other
        /// curves get a mark only.
        /// </summary>
        private void draw_absorbs(Display.FrameDis dis, bool current, int[] absorbs, Color color)
        {
            if (absorbs == null) return;
            for (int i = 0; i < absorbs.Length; i++)
            {
                PointF pf = curve.dots[absorbs[i]];
                if (current)
                {
                    var pf1 = dis.lgToScr(pf, true);
                    if (!dis.frmRC.Contains((int)pf1.X, (int)pf1.Y)) continue;
                    var Xlb = pf.X.ToString(dis.fmtX);
                    dis.DrawString(pf.Y.ToString(dis.fmtY) + "\n" + Xlb, pf1, color);
                }
                else
                    dis.DrawMark(true, pf, color, 5);
            }
        }

        /// <summary>
        /// fullname is set before the checks, so it holds file even when false is returned. The
        /// extension must end with .w20 exactly. A read failure is shown and yields false.
        /// </summary>
        public bool Load(string file)
        {
            if (!File.Exists(fullname = file) || !file.EndsWith(ext))
                return false;
            get_names();
            FileStream fs = null;
            BinaryReader br = null;
            try
            {
                fs = new FileStream(file, FileMode.Open, FileAccess.Read);
                br = new BinaryReader(fs);
                Read(br);
                return true;
            }
            catch (Exception e)
            {
                U2000.gbl.MsgE(Txts.Common.Load + ": " + fName, e.Message);
                return false;
            }
            finally
            {
                if (br != null) br.Close();
                if (fs != null) fs.Close();
            }
        }
        /// <summary>
        /// A backslash is added when path lacks one, and an empty path gives a name relative to the
        /// working directory. FileMode.Create replaces any existing file. The fullname field
        /// changes only after a successful write.
        /// </summary>
        public bool Save()
        {
            var p = path;
            if (!string.IsNullOrEmpty(p) && !p.EndsWith("\\")) p += "\\";
            var fullname = p + name + ext;
            FileStream fs = null;
            BinaryWriter bw = null;
            try
            {
                fs = new FileStream(fullname, FileMode.Create);
                bw = new BinaryWriter(fs);
                Write(bw);
                this.fullname = fullname;
                get_names();
                return true;
            }
            catch (Exception e)
            {
                U2000.gbl.MsgE(Txts.Common.Save + ": " + Path.GetFileName(fullname), e.Message);
                return false;
            }
            finally
            {
                if (bw != null) bw.Close();
                if (fs != null) fs.Close();
            }
        }
        private void get_names()
        {
            path = Path.GetDirectoryName(fullname);
            fName = Path.GetFileName(fullname);
            name = Path.GetFileNameWithoutExtension(fullname);
        }
        /// <summary>
        /// The layout is unit, title, compound, retention time, point count, then an X and Y single
        /// per point. The extremes and the screen cache are reset first, so AddValue recomputes
        /// them from the file alone and the next WritePlay draws only its points.
        /// </summary>
        private void Read(BinaryReader br)
        {
            int ver = br.ReadInt32();
            switch (ver)
            {
                case 0:
                    // 不读名字，非保存的情况下不更新
                    detector_unit = br.ReadString();
                    experiment_title = br.ReadString();
                    compound = br.ReadString();
                    retain_time = br.ReadSingle();
                    curve = new WaveCurve();
                    curve.maxV = -10000;
                    curve.minV = 10000;
                    curve.dots.Clear();
                    int N = br.ReadInt32();
                    for (int i = 0; i < N; i++)
                    {
                        var x = br.ReadSingle();
                        var y = br.ReadSingle();
                        AddValue(x, y);
                    }
                    break;
            }
        }
        private void Write(BinaryWriter bw)
        {
            bw.Write(0);    //ver
            bw.Write(detector_unit);
            bw.Write(experiment_title);
            bw.Write(compound);
            bw.Write(retain_time);
            bw.Write(curve.dots.Count);
            for (int i = 0; i < curve.dots.Count; i++)
            {
                bw.Write(curve.dots[i].X);
                bw.Write(curve.dots[i].Y);
            }
        }

        /// <summary>
        /// These stay null until CreateAbsorbs completes, and draw_absorbs skips a null array.
        /// </summary>
        private int[] spec_tops = null, spec_bottoms = null;
    }
	/// <summary>
	/// Stores points as wavelength X and value Y, and caches their screen coordinates for the view
	/// last drawn.
	/// </summary>
	public class WaveCurve
    {
        public System.Collections.Generic.List<PointF> dots = new System.Collections.Generic.List<PointF>();
        public float maxV = -10000;	// 最大值
        public float minV = 10000;	// 最小值
        private System.Collections.Generic.List<PointF> play = new System.Collections.Generic.List<PointF>();
        private System.Collections.Generic.List<PointF> alBE =  new System.Collections.Generic.List<PointF>();
        private PointF[] display;
        private Common.Display.FrameDis dis;

        /// <summary>
        /// Both need at least one dot, because indexing an empty List throws.
        /// </summary>
        public float xFrom { get { return dots[0].X; } }		// 开始时间
        public float xTo { get { return dots[dots.Count - 1].X; } }		// 结束时间

        /// <summary>
        /// begN is the first dot at or after the view's xFrom, and endN is the last dot at or
        /// before xTo. If the frame, range and span are all unchanged, the cached array is
        /// returned. If only endN grew, only the new dots are converted; for example, a span of
        /// 0..99 growing to 0..104 converts 100 to 104.
        /// </summary>
        public PointF[] WritePlay(Common.Display.FrameDis dis)
        {
            // Two or fewer dots give an empty array and leave the cache state untouched.
            if (dots.Count <= 2) return display = new PointF[0];
            this.dis = dis;

            Rectangle frmRC = dis.frmRC;
            var lg = dis.disChain.Current;
            bool changed = !frmRC.Equals(lstFrmRC);
            if (!changed) changed = !lg.Equals(lstDisLg, true);
            int begN = 0, endN = dots.Count - 1;
            while (begN < dots.Count && dots[begN].X < lg.xFrom)
                begN++;
            while (0 <= endN && lg.xTo < dots[endN].X)
                endN--;
            U2000.gbl.Confine(ref begN, 0, dots.Count - 1);
            U2000.gbl.Confine(ref endN, 0, dots.Count - 1);
            bool pieces = begN != lstBegN || endN != lstEndN;
            if (!changed && !pieces) return display;

            bool append = (play.Count != 0 && !changed && begN == lstBegN && endN > lstEndN);
            if (!append) play.Clear();
            BegToEnd(append ? lstEndN + 1 : begN, endN);
            int i;
            for (i = 0; i < alBE.Count; i++)
                play.Add(alBE[i]);
            display = play.ToArray();

            if (changed)
            {
                lstFrmRC = frmRC;
                lstDisLg = lg.Clone();
            }
            lstBegN = begN;
            lstEndN = endN;
            return display;
        }
        private int lstBegN, lstEndN;            // 上次可见数据点范围
        private Rectangle lstFrmRC;              // 上次显示窗口大小
        private Common.Display.DisLg lstDisLg;   // 上次显示逻辑范围
        private void BegToEnd(int begN, int endN)
        {
            alBE.Clear();
            // The span is empty when the view falls between two dots. For example, dots at 400 and
            // 410 with a view of 402 to 408 give begN 1 and endN 0.
            if (begN > endN) return;    		// 不加这个时，曲线图打开2次时切换采集端口
            PointF pf = new PointF();
            for (int i = begN; i <= endN; i++)
                Pixel(i, ref pf);
        }
        private float xPixel(int N)
        {
            return dis.lgToScrX(dots[N].X);
        }
        /// <summary>
        /// Relies on the dis stored by WritePlay. PointF is a struct, so Add copies it and reusing
        /// pixel leaves earlier entries unchanged.
        /// </summary>
        private void Pixel(int N, ref PointF pixel)
        {
            pixel.X = xPixel(N);
            pixel.Y = dis.lgToScrY(dots[N].Y);
            alBE.Add(pixel);
        }
    }
}
