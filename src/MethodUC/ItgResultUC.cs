/*
 * Result helpers of the integration page that the report uses: the name of a manual command
 * style, the value of a result column for a peak or a peak group, and the default layout of the
 * result columns. A result column is known by its name:
 *   clmCmpdName (name), clmRetainTime, clmWidth, clmHalfW, clmArea, clmAreaPer, clmHeight,
 *   clmHeightPer, clmAmount, clmAmountPer, clmS_N, clmTailF, clmCapacity, clmPlates, clmHETP,
 *   clmResolution, clmCustom1..clmCustom4.
 * SetPrintGrids gives the report the grids it takes its table layouts from.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using U2000.analysis;
using Common.Data;

namespace Common.MethodUC
{
    public class ItgResultUC
    {
        /// <summary>The text of a manual command style, as the result tables show it.</summary>
        public static string ManuStyleStr(ManualStyle style)
        {
            txtItgResult t = Txts.ItgResult;
            switch (style)
            {
                case ManualStyle.AddPosi: return t.msAddPosi;
                case ManualStyle.AddNeg: return t.msAddNeg;
                case ManualStyle.Delete: return t.msDelete;
                case ManualStyle.Split: return t.msSplit;
                case ManualStyle.MoveV: return t.msMoveV;
                case ManualStyle.SinglePeak: return t.msSinglePeak;
                case ManualStyle.HoldBase: return t.msHoldBase;
                case ManualStyle.TgntHead: return t.msTgntHead;
                case ManualStyle.TgntTail: return t.msTgntTail;
                case ManualStyle.ForwH: return t.msForwH;
                case ManualStyle.BackH: return t.msBackH;
                case ManualStyle.Group: return t.msGroup;
                case ManualStyle.man_noise: return t.msNoise;
                case ManualStyle.man_drift: return t.msDrift;
                case ManualStyle.Integral: return t.ItgManual;
                case ManualStyle.Area_Adjust: return t.Area;
                case ManualStyle.AddText: return t.htNewText;
                case ManualStyle.NewArrow: return t.htNewArrow;
                case ManualStyle.EraseText: return t.htClearLabel;
            }
            return style.ToString();
        }

        /// <summary>
        /// The value of result column clm for a peak: a string for the name, a float (NaN when
        /// not known) for the others, null for a column that is not a result column. gv (shown in
        /// a grid rather than printed) and header give the same values.
        /// </summary>
        public static object pk_result(Peak peak, bool gv, string clm, string header)
        {
            switch (clm)
            {
                case "clmCmpdName": return peak.name ?? "";
                case "clmRetainTime": return peak.pkv.X;
                case "clmWidth": return peak.Width;
                case "clmHalfW": return peak.HalfWidth;
                case "clmArea": return peak.area;
                case "clmAreaPer": return peak.areaPer;
                case "clmHeight": return peak.height;
                case "clmHeightPer": return peak.heightPer;
                case "clmAmount": return peak.amount;
                case "clmAmountPer": return peak.amountPer;
                case "clmS_N": return peak.SN;
                case "clmTailF": return peak.TailF;
                case "clmCapacity": return peak.Capacity;
                case "clmPlates": return peak.Plates;
                case "clmHETP": return peak.HETP;
                case "clmResolution": return peak.Resolution;
                case "clmCustom1": case "clmCustom2": case "clmCustom3": case "clmCustom4":
                    return peak.customs[clm[clm.Length - 1] - '1'].value;
            }
            return null;
        }

        /// <summary>
        /// The value of result column clm for a group row: the group's name, or the sum of
        /// height, area or amount (or their percentages) over those of peaks that belong to the
        /// group (listed in group.peaks, or named after it in GroupName). NaN values are skipped;
        /// the sum is NaN when no member has a value. Null for any other column.
        /// </summary>
        public static object gp_result(Group group, bool gv, string clm, peak[] peaks)
        {
            if (clm == "clmCmpdName") return group.name ?? "";
            Func<peak, float> value;
            switch (clm)
            {
                case "clmHeight": value = p => p.height; break;
                case "clmHeightPer": value = p => p.heightPer; break;
                case "clmArea": value = p => p.area; break;
                case "clmAreaPer": value = p => p.areaPer; break;
                case "clmAmount": value = p => p.amount; break;
                case "clmAmountPer": value = p => p.amountPer; break;
                default: return null;
            }
            float sum = float.NaN;
            foreach (peak p in peaks)
            {
                if (!group.peaks.Contains(p) && (string.IsNullOrEmpty(group.name) || p.GroupName != group.name)) continue;
                float v = value(p);
                if (float.IsNaN(v)) continue;
                sum = float.IsNaN(sum) ? v : sum + v;
            }
            return sum;
        }

        /// <summary>
        /// The result columns of a new method, in display order: name, retention time, area,
        /// area %, height and amount shown, the others hidden until chosen in the column settings.
        /// </summary>
        public static List<gvColumnItem> DefaultResult()
        {
            string[,] clms = {
                { "clmCmpdName", "1", "" }, { "clmRetainTime", "1", "0.000" }, { "clmArea", "1", "0.000" },
                { "clmAreaPer", "1", "0.00" }, { "clmHeight", "1", "0.000" }, { "clmHeightPer", "0", "0.00" },
                { "clmAmount", "1", "0.000" }, { "clmAmountPer", "0", "0.00" }, { "clmWidth", "0", "0.000" },
                { "clmHalfW", "0", "0.000" }, { "clmS_N", "0", "0.0" }, { "clmTailF", "0", "0.000" },
                { "clmCapacity", "0", "0.000" }, { "clmPlates", "0", "0" }, { "clmHETP", "0", "0.0000" },
                { "clmResolution", "0", "0.000" }, { "clmCustom1", "0", "0.000" }, { "clmCustom2", "0", "0.000" },
                { "clmCustom3", "0", "0.000" }, { "clmCustom4", "0", "0.000" } };
            List<gvColumnItem> l = new List<gvColumnItem>();
            for (int i = 0; i < clms.GetLength(0); i++)
            {
                gvColumnItem ci = new gvColumnItem();
                ci.clm_name = clms[i, 0];
                ci.visible = clms[i, 1] == "1";
                ci.format = clms[i, 2];
                l.Add(ci);
            }
            return l;
        }

        /// <summary>
        /// Sets the six grids that U20.Print and U20.Preview take column order, headers, formats,
        /// alignment and widths from: copies of the compound and calibration level grids of the
        /// compound page as they stand (so a print never rests on that page's form staying open),
        /// and grids made here for the integration parameters, the time program, the manual
        /// commands and the results, with the column names the report knows.
        /// </summary>
        public static void SetPrintGrids(CompoundsUC compounds)
        {
            txtItgResult t = Txts.ItgResult;
            string min = "\n[min]";
            U20.gvItgGlobal = Grid(false, "cigbMinWidth", t.MinWidth + min, "0.000", "cigbMinHeight", t.MinHeight, "0.000",
                "cigbMinArea", t.MinArea, "0.000", "cigbLockTime", t.LockTime + min, "0.000", "cigbAutoWidth", t.AutoWidth + min, "0.000",
                "cigbDrift", t.Drift, "0.000", "cigbNegtive", t.Negtive, "0.000", "cigbDeductBkgnd", Txts.ExpInfo.DeductBkgnd, "");
            U20.gvItgTimeProg = Grid(true, "citpTimeA", t.Time + min, "0.000", "citpTimeB", t.Time + min, "0.000",
                "citpMinWidth", t.MinWidth + min, "0.000", "citpMinHeight", t.MinHeight, "0.000", "citpMinArea", t.MinArea, "0.000",
                "citpDrift", t.Drift, "0.000", "citpNegtive", t.Negtive, "0.000", "citpLock", t.Lock, "", "citpHold", t.Hold, "",
                "citpTail", t.Tail, "");
            U20.gvItgManual = Grid(true, "cimManuStyle", t.ManuStyle, "", "cimTimeA", t.Time + min, "0.000",
                "cimTimeB", t.Time + min, "0.000", "cimReturnV", t.ReturnV, "");
            U20.gvResult = Grid(true, "clmCmpdName", Txts.Compounds.CmpdName, "", "clmRetainTime", t.RetainTime + min, "0.000",
                "clmWidth", t.Width + min, "0.000", "clmHalfW", t.HalfW + min, "0.000", "clmArea", t.Area, "0.000",
                "clmAreaPer", t.Area + "\n[%]", "0.00", "clmHeight", t.Height, "0.000", "clmHeightPer", t.Height + "\n[%]", "0.00",
                "clmAmount", t.Amount, "0.000", "clmAmountPer", t.Amount + "\n[%]", "0.00", "clmS_N", t.S_N, "0.0",
                "clmTailF", t.TailF, "0.000", "clmCapacity", t.Capacity, "0.000", "clmPlates", t.Effciency, "0",
                "clmHETP", t.HETP, "0.0000", "clmResolution", t.Resolution, "0.000", "clmCustom1", t.Custom + "1", "0.000",
                "clmCustom2", t.Custom + "2", "0.000", "clmCustom3", t.Custom + "3", "0.000", "clmCustom4", t.Custom + "4", "0.000");
            U20.gvCmpds = Copy(compounds.gvCmpds);
            U20.gvCalibLevels = Copy(compounds.gvCalibLevels);
        }

        /// <summary>A grid of copies of gv's columns, in the order they are shown.</summary>
        static DataGridView Copy(DataGridView gv)
        {
            DataGridView copy = new DataGridView();
            copy.RowHeadersVisible = gv.RowHeadersVisible;
            copy.RowHeadersWidth = gv.RowHeadersWidth;
            for (int i = 0; i < gv.Columns.Count; i++) copy.Columns.Add((DataGridViewColumn)Gbl.gvRetColumn(gv, i).Clone());
            return copy;
        }

        /// <summary>
        /// A grid of text columns given as name, header and format triples; numbers (a format
        /// given) align right, texts left. rowNos shows the row headers, which the report prints
        /// as a number column.
        /// </summary>
        static DataGridView Grid(bool rowNos, params string[] clms)
        {
            DataGridView gv = new DataGridView();
            gv.RowHeadersVisible = rowNos;
            for (int i = 0; i < clms.Length; i += 3)
            {
                DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
                c.Name = clms[i];
                c.HeaderText = clms[i + 1];
                c.DefaultCellStyle.Format = clms[i + 2];
                c.DefaultCellStyle.Alignment = clms[i + 2] == "" ? DataGridViewContentAlignment.MiddleLeft : DataGridViewContentAlignment.MiddleRight;
                gv.Columns.Add(c);
            }
            return gv;
        }
    }
}
