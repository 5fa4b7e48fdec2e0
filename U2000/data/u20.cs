/*
 * The chromatogram record base: file-name parts, raw signal, background, analysis, result
 * peaks, compound table and calculation settings, and the processing chain over them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using U2000.analysis;
using U2000.calibrate;

namespace U2000.data
{
    public class u20
    {
        public string fullname = "", path = "", fName = "", name = "", ext = "";
        public string detector_unit = "";
        public int state;
        public List<float> ordinate_values = new List<float>();
        public Background background;
        public analyse analyse { get; set; }
        public List<peak> RltPeaks = new List<peak>();
        public Cmpds cmpds = new Cmpds();
        public Calcu calcu = new Calcu();

        public virtual void analysis(bool init, bool smooth, bool detect) { throw new NotImplementedException(); }
        public bool Analysis(bool init, bool detect) { throw new NotImplementedException(); }
        public void Manual_Execute() { throw new NotImplementedException(); }
        public virtual void ParasFromMethod() { }
        public virtual void PrepareRltPeaks() { throw new NotImplementedException(); }
        public void Calculate() { throw new NotImplementedException(); }
        public void Make(bool b) { throw new NotImplementedException(); }
    }

    public class Background
    {
        public float freq = 1;
        public List<float> smooth = new List<float>();
        public string file = "";
        public void Read(BinaryReader br) { throw new NotImplementedException(); }
        public void Write(BinaryWriter bw) { throw new NotImplementedException(); }
    }

    public class ManuName
    {
        public float time;
        public string name = "";
    }
}
