/*
 * A curve of evenly sampled values (freq60 a minute) drawn through a FrameDis, shifted by
 * offset; U20 draws its smoothed signal, background and auxiliary curves with it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Common.ICtrls;

namespace Common.Display
{
    public class ShowCurve
    {
        public List<float> values = new List<float>();
        public float freq60 = 60;
        /// <summary>Shift in logical units (minutes, signal) added to every point when drawn.</summary>
        public PointF offset = new PointF();
        /// <summary>None for a signal on the y axis; any other style is an auxiliary curve on the z axis.</summary>
        public AuxStyle style = AuxStyle.None;
        /// <summary>Largest value; Read recomputes it from the values.</summary>
        public float maxV;
        public string name = "";
        public string unit = "";
        /// <summary>Whether the curve is kept when its record is written; a curve read back is valid.</summary>
        public bool Valid;

        public ShowCurve(bool valid)
        {
            Valid = valid;
        }

        /// <summary>
        /// Screen points of the samples inside the display's x range, plus the sample just beyond
        /// each edge so the line reaches the frame. Several samples falling in one pixel column
        /// are thinned to their lowest and highest, in sample order, so spikes survive. values
        /// may still be growing while this runs: only the samples present at the start are read.
        /// </summary>
        public PointF[] AsyncWritePlay(FrameDis dis)
        {
            List<float> v = values;
            int n = v == null ? 0 : v.Count;
            DisLg lg = dis.disLg;
            if (n == 0 || freq60 <= 0 || lg == null) return new PointF[0];
            bool y = style == AuxStyle.None;
            int beg = (int)Math.Max(0, Math.Floor((lg.xFrom - offset.X) * freq60));
            int end = (int)Math.Min(n - 1, Math.Ceiling((lg.xTo - offset.X) * freq60));
            List<PointF> pts = new List<PointF>();
            int col = int.MinValue, iLo = 0, iHi = 0;
            Action flush = () =>
            {
                if (col == int.MinValue) return;
                pts.Add(point(dis, Math.Min(iLo, iHi), v, y));
                if (iLo != iHi) pts.Add(point(dis, Math.Max(iLo, iHi), v, y));
            };
            for (int i = beg; i <= end; i++)
            {
                int c = (int)Math.Floor(dis.lgToScrX(i / freq60 + offset.X));
                if (c != col)
                {
                    flush();
                    col = c;
                    iLo = iHi = i;
                }
                else if (v[i] < v[iLo]) iLo = i;
                else if (v[i] > v[iHi]) iHi = i;
            }
            flush();
            return pts.ToArray();
        }

        private PointF point(FrameDis dis, int i, List<float> v, bool y)
        {
            return dis.lgToScr(new PointF(i / freq60 + offset.X, v[i] + offset.Y), y);
        }

        public void Read(BinaryReader br)
        {
            int ver = br.ReadInt32();
            switch (ver)
            {
                case 0:
                    name = br.ReadString();
                    unit = br.ReadString();
                    style = (AuxStyle)br.ReadInt32();
                    freq60 = br.ReadSingle();
                    int n = br.ReadInt32();
                    values = new List<float>(n);
                    maxV = 0;
                    for (int i = 0; i < n; i++)
                    {
                        float v = br.ReadSingle();
                        values.Add(v);
                        maxV = i == 0 ? v : Math.Max(maxV, v);
                    }
                    Valid = true;
                    break;
                default:
                    throw new InvalidDataException("ShowCurve version " + ver);
            }
        }

        public void Write(BinaryWriter bw)
        {
            bw.Write(0);    // ver
            bw.Write(name ?? "");
            bw.Write(unit ?? "");
            bw.Write((int)style);
            bw.Write(freq60);
            bw.Write(values.Count);
            for (int i = 0; i < values.Count; i++) bw.Write(values[i]);
        }
    }
}
