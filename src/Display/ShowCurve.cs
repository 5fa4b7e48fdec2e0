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
        public PointF offset = new PointF();
        public AuxStyle style = AuxStyle.None;
        public float maxV;
        public string name = "";
        public string unit = "";
        public bool Valid;

        public ShowCurve(bool valid)
        {
            Valid = valid;
        }

        public PointF[] AsyncWritePlay(FrameDis dis)
        {
            throw new NotImplementedException();
        }

        public void Read(BinaryReader br)
        {
            throw new NotImplementedException();
        }

        public void Write(BinaryWriter bw)
        {
            throw new NotImplementedException();
        }
    }
}
