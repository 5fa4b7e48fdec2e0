/*
 * The compound table: compounds with their calibration levels and curves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace U2000.calibrate
{
    public enum RespStyle { rsArea, rsHeight, rsSqrtArea, rsLnArea, rsLgArea }
    public enum AmtStyle { asOrigin, asLnOrigin, asLgOrigin, linear = asOrigin }
    public enum CurveFit { cfFree, cfPtToPt, cfLinear, cfQuadratic, cfCubic, linear = cfLinear }
    public enum OriStyle { osIgnore, osWith, osPass }

    public class Cmpds
    {
        public RespStyle RespStyle = RespStyle.rsArea;
        public AmtStyle AmtStyle = AmtStyle.asOrigin;
        public string AmtUnit = "";
        public List<Cmpd> List = new List<Cmpd>();

        public bool Identical(Cmpds o) { throw new NotImplementedException(); }
        public void From(Cmpds o) { throw new NotImplementedException(); }
        public void Read(BinaryReader br) { throw new NotImplementedException(); }
        public void Write(BinaryWriter bw) { throw new NotImplementedException(); }
        public void CalculateFunc() { throw new NotImplementedException(); }
        public void AddCompound(float rt) { throw new NotImplementedException(); }
        public bool AddStand(U2000.data.u20 run) { throw new NotImplementedException(); }
        /// <summary>
        /// The amount of cmpd for a peak of it, by its calibration curve under RespStyle and
        /// AmtStyle; with an internal standard the istd's peak (or null) gives the ratios. NaN
        /// when it can't be had.
        /// </summary>
        public float Amount(Cmpd cmpd, U2000.analysis.peak pk, U2000.analysis.peak istdPeak) { throw new NotImplementedException(); }
    }

    public class Cmpd
    {
        public string name = "";
        public float PeakRT, timeWidth;
        public Cmpd istd;
        public int IstdNo = -1;
        public float istdAmount;
        public string cusFactors = "";
        public Func func = new Func();
        /// <summary>The level being gathered from standard runs, not yet committed.</summary>
        public Level level = new Level();
        public List<Level> levels = new List<Level>();
        /// <summary>Retention times of the pending level's runs, and of the committed ones.</summary>
        public List<float> pkrts = new List<float>(), pkRTs = new List<float>();

        public override string ToString() { return name; }
    }

    public class OriDot
    {
        public float area, height;
        public string file;
    }

    public class Level
    {
        public float amount, Response, Amount, CalcuV, Depart;
        public bool used = true;
        public string unit = "";
        public List<OriDot> dots = new List<OriDot>();
        public int SecsNum { get { return dots.Count; } }
        public FuncPoint FuncPt { get { return new FuncPoint(Amount, Response); } }
    }

    /// <summary>A level's point on the curve: amount by response.</summary>
    public struct FuncPoint
    {
        public float X, Y;
        public FuncPoint(float x, float y) { X = x; Y = y; }
        public bool IsValid { get { return !float.IsNaN(X) && !float.IsNaN(Y) && !float.IsInfinity(X) && !float.IsInfinity(Y); } }
        public PointF AsPointF { get { return new PointF(X, Y); } }
    }

    public class Func
    {
        public CurveFit curveFit = CurveFit.cfLinear;
        public OriStyle original = OriStyle.osIgnore;
        public bool ok;
        public float xFrom, xTo, yFrom, yTo;
        public float[] cusFactors = new float[0];

        public double CalcuValue(double amount) { throw new NotImplementedException(); }
        public float[] Calcu_amountF(float response) { throw new NotImplementedException(); }
        public string GetEquationStr() { throw new NotImplementedException(); }
        public string GetCorrFactorTxt() { throw new NotImplementedException(); }
        public string GetResiduumTxt(string link) { throw new NotImplementedException(); }
    }
}
