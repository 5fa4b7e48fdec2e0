/*
 * Peak analysis of one chromatogram: smoothing, peak detection under the integration parameters
 * and their time program, manual commands, noise and drift.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace U2000.analysis
{
    public class analyse
    {
        /// <summary>Acquisition arguments: the sampling frequency in Hz.</summary>
        public class Argu
        {
            public float freq = 1;
        }
        public Argu argu = new Argu();

        public Integral Integral { get; set; } = new Integral();

        /// <summary>Smoothed signal, one value a sample.</summary>
        public List<float> smooth = new List<float>();
        public List<peak> mpeaks = new List<peak>();
        public List<Group> groups = new List<Group>();
        public List<Parallel> parallelENs = new List<Parallel>();
        public List<Parallel> parallelEDs = new List<Parallel>();
        public List<int> frac_starts = new List<int>();
        public List<int> frac_ends = new List<int>();
        /// <summary>Noise of the last noise command, signal units.</summary>
        public float baseTest1;

        /// <summary>Samples a minute.</summary>
        public float Freq60 { get { return argu.freq * 60; } }
        /// <summary>Length of the signal in minutes.</summary>
        public float Minutes { get { return smooth.Count / Freq60; } }

        /// <summary>
        /// Smooths values into smooth and, when detect is true, detects the peaks under Integral
        /// (and its time program) into mpeaks; groups, parallels and fractions are cleared.
        /// </summary>
        public void Run(List<float> values, bool detect)
        {
            throw new NotImplementedException();
        }

        public virtual peak NewPeak(bool positive)
        {
            return new peak(this, positive);
        }

        public int RetXn(float t)
        {
            throw new NotImplementedException();
        }

        public PointF RetDot(int i)
        {
            throw new NotImplementedException();
        }

        public int get_pforn(float t)
        {
            throw new NotImplementedException();
        }

        public bool Execute(ManuCommand cmd, string unit)
        {
            throw new NotImplementedException();
        }

        public static string sigvalue(float v, string unit)
        {
            throw new NotImplementedException();
        }
    }
}
