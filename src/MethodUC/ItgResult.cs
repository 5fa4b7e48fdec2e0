/*
 * The integration and result part of a method: the integration parameters with their time
 * program and manual commands, the manual compound names, and the layout of the result columns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common.UserMgr;
using U2000.analysis;
using U2000.data;

namespace Common.MethodUC
{
    /// <summary>
    /// Holds a method's integration settings and result column layout, and keeps them in step
    /// across auditing, comparison, copying and storage. Changes flattens each list (time program,
    /// manual commands, manual names, visible columns) into one string through the static helpers,
    /// so a change anywhere in a list becomes one audit entry. Identical first compares the result
    /// columns item by item and then requires Changes to report nothing. From copies by writing the
    /// other part into a memory stream and reading it back, so Read and Write also serve as the
    /// copy path and the copy gets new objects for all its lists. The Read and Write layouts must
    /// therefore stay matched field for field.
    /// </summary>
    public class ItgResult : mPart
    {
        /// <summary>
        /// Read builds a new Integral and assigns it here only after its time program and manual
        /// commands have been read.
        /// </summary>
        public Integral Integral = new Integral();
        public List<ManuName> ManuNames = new List<ManuName>();
        /// <summary>Result columns in display order, with visibility and format.</summary>
        public List<gvColumnItem> Result = ItgResultUC.DefaultResult();

        public override List<AuditItem> Changes(mPart part)
        {
            List<AuditItem> l = base.Changes(part);
            // part is cast with as, so it must be an ItgResult: any other part gives null and the
            // next line throws.
            ItgResult o = part as ItgResult;
            Integral a = Integral, b = o.Integral;
            init_chg(l, Txts.ItgResult.ItgResult + ": ");
            change(Txts.ItgResult.MinWidth, a.MinWidth, b.MinWidth);
            change(Txts.ItgResult.MinHeight, a.MinHeight, b.MinHeight);
            change(Txts.ItgResult.MinArea, a.MinArea, b.MinArea);
            change(Txts.ItgResult.LockTime, a.LockTime, b.LockTime);
            change(Txts.ItgResult.AutoWidth, a.AutoWidthT, b.AutoWidthT);
            change(Txts.ItgResult.Drift, a.Drift, b.Drift);
            change(Txts.ItgResult.Negtive, a.Negtive, b.Negtive);
            change(Txts.Compounds.Sample + Txts.Compounds.Amount, a.SampleAmount, b.SampleAmount);
            change(Txts.Common.BkgndFile, a.DeductBkgnd, b.DeductBkgnd, BoolValue);
            // These four lists are compared as whole strings, so one edited item shows the
            // complete list before and after.
            change(Txts.ItgResult.TimeProg, ProgStr(a.pps), ProgStr(b.pps));
            change(Txts.ItgResult.ItgManual, ManuStr(a.mcs), ManuStr(b.mcs));
            change(Txts.ItgResult.ManuName, NameStr(ManuNames), NameStr(o.ManuNames));
            change(Txts.ItgResult.Result + ", " + Txts.Common.ColumnSet, ClmStr(Result), ClmStr(o.Result));
            return l;
        }

        /// <summary>The visible result columns in order, each with its format.</summary>
        static string ClmStr(List<gvColumnItem> cis)
        {
            // Hidden columns are skipped, so a format change in a hidden column does not show
            // here; Identical still catches it through gvColumnItem.Identical. Visible columns
            // "Name" with no format and "Area" with format "F2" give "(Name)(Area: F2)".
            string s = "";
            foreach (gvColumnItem ci in cis)
                if (ci.visible) s += "(" + ci.clm_name + (string.IsNullOrEmpty(ci.format) ? "" : ": " + ci.format) + ")";
            return s;
        }

        static string ProgStr(List<ProgPara> pps)
        {
            string s = "";
            // The L, H and T flags are appended only when set; a program step from 1 to 2 with
            // Lock set ends in ", L)".
            foreach (ProgPara p in pps)
                s += "(" + p.TimeA + "-" + p.TimeB + ": " + p.MinWidth + ", " + p.MinHeight + ", " + p.MinArea + ", "
                    + p.Drift + ", " + p.Negtive + (p.Lock ? ", L" : "") + (p.Hold ? ", H" : "") + (p.Tail ? ", T" : "") + ")";
            return s;
        }

        static string ManuStr(List<ManuCommand> mcs)
        {
            string s = "";
            // A NaN time2 marks a command with a single time, which shows only time1; otherwise
            // the span appears as "time1-time2".
            foreach (ManuCommand m in mcs)
                s += "(" + ItgResultUC.ManuStyleStr(m.style) + ": " + m.time1 + (float.IsNaN(m.time2) ? "" : "-" + m.time2) + ")";
            return s;
        }

        static string NameStr(List<ManuName> names)
        {
            string s = "";
            foreach (ManuName n in names) s += "(" + n.time + ": " + n.name + ")";
            return s;
        }

        public override bool Identical(mPart part)
        {
            if (!base.Identical(part)) return false;
            ItgResult o = part as ItgResult;
            // The columns are compared here, not through Changes alone, because ClmStr omits
            // hidden columns and their formats.
            if (Result.Count != o.Result.Count) return false;
            for (int i = 0; i < Result.Count; i++)
                if (!Result[i].Identical(o.Result[i])) return false;
            // Everything else counts as identical when Changes, base entries included, finds no
            // difference.
            return Changes(o).Count == 0;
        }

        public override void From(mPart part)
        {
            base.From(part);
            ItgResult o = part as ItgResult;
            // Copying goes through the serial format, so a field that Write leaves out is also not
            // copied by From.
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            o.Write(bw);
            // The stream is rewound so Read starts at the first byte o.Write produced, which is
            // the base part's data again.
            ms.Position = 0;
            Read(new BinaryReader(ms));
        }

        public override void Read(BinaryReader br)
        {
            base.Read(br);
            // Only version 0 is known; any other number leaves all fields unchanged.
            switch (br.ReadInt32())
            {
                case 0:
                    Integral itg = new Integral();
                    itg.DeductBkgnd = br.ReadBoolean();
                    itg.MinWidth = br.ReadSingle();
                    itg.MinHeight = br.ReadSingle();
                    itg.MinArea = br.ReadSingle();
                    itg.LockTime = br.ReadSingle();
                    itg.AutoWidthT = br.ReadSingle();
                    itg.Drift = br.ReadSingle();
                    itg.Negtive = br.ReadSingle();
                    itg.SampleAmount = br.ReadSingle();
                    // The count counts down to zero; a count of 0 or less reads no steps.
                    for (int i = br.ReadInt32(); i > 0; i--)
                    {
                        ProgPara p = new ProgPara();
                        p.TimeA = br.ReadSingle(); p.TimeB = br.ReadSingle();
                        p.MinWidth = br.ReadSingle(); p.MinHeight = br.ReadSingle(); p.MinArea = br.ReadSingle();
                        p.Drift = br.ReadSingle(); p.Negtive = br.ReadSingle();
                        p.Lock = br.ReadBoolean(); p.Hold = br.ReadBoolean(); p.Tail = br.ReadBoolean();
                        itg.pps.Add(p);
                    }
                    for (int i = br.ReadInt32(); i > 0; i--)
                    {
                        // Arguments are evaluated left to right, so style, time1 and time2 are
                        // read in the order they are written.
                        ManuCommand m = new ManuCommand((ManualStyle)br.ReadInt32(), br.ReadSingle(), br.ReadSingle());
                        m.result = br.ReadString();
                        itg.mcs.Add(m);
                    }
                    Integral = itg;
                    // ManuNames, unlike Integral, is replaced before its entries are read, so a
                    // stream that ends early throws and leaves it partly filled.
                    ManuNames = new List<ManuName>();
                    for (int i = br.ReadInt32(); i > 0; i--)
                    {
                        ManuName n = new ManuName();
                        n.time = br.ReadSingle();
                        n.name = br.ReadString();
                        ManuNames.Add(n);
                    }
                    Result = new List<gvColumnItem>();
                    // Each column reads its own data; this pairs with ci.Write in Write.
                    for (int i = br.ReadInt32(); i > 0; i--)
                    {
                        gvColumnItem ci = new gvColumnItem();
                        ci.Read(br);
                        Result.Add(ci);
                    }
                    break;
            }
        }

        public override void Write(BinaryWriter bw)
        {
            base.Write(bw);
            // Version 0 is the only case Read handles.
            bw.Write(0);    //ver
            Integral itg = Integral;
            // DeductBkgnd is written first, as Read expects, although Changes lists it later; the
            // order that matters is Read's.
            bw.Write(itg.DeductBkgnd);
            bw.Write(itg.MinWidth);
            bw.Write(itg.MinHeight);
            bw.Write(itg.MinArea);
            bw.Write(itg.LockTime);
            bw.Write(itg.AutoWidthT);
            bw.Write(itg.Drift);
            bw.Write(itg.Negtive);
            bw.Write(itg.SampleAmount);
            bw.Write(itg.pps.Count);
            foreach (ProgPara p in itg.pps)
            {
                bw.Write(p.TimeA); bw.Write(p.TimeB);
                bw.Write(p.MinWidth); bw.Write(p.MinHeight); bw.Write(p.MinArea);
                bw.Write(p.Drift); bw.Write(p.Negtive);
                bw.Write(p.Lock); bw.Write(p.Hold); bw.Write(p.Tail);
            }
            bw.Write(itg.mcs.Count);
            foreach (ManuCommand m in itg.mcs)
            {
                bw.Write((int)m.style); bw.Write(m.time1); bw.Write(m.time2);
                // A null result is stored as "", so it reads back as an empty string, not null.
                bw.Write(m.result ?? "");
            }
            bw.Write(ManuNames.Count);
            foreach (ManuName n in ManuNames)
            {
                bw.Write(n.time);
                // Likewise, a null name reads back as "".
                bw.Write(n.name ?? "");
            }
            bw.Write(Result.Count);
            foreach (gvColumnItem ci in Result) ci.Write(bw);
        }
    }
}
