/*
 * Builds a compound list from peaks in a loaded standard chromatogram, then collects calibration
 * levels from repeated standard runs and shows each compound's fitted curve. Refresh(true) copies
 * the Compounds part into the grids, and Refresh(false) writes edited cells back to it. Loading a
 * run goes through the host form's ssRunAsync: LoadStandChrom runs in the background, then
 * GetStandChrom shows the result. In add-level mode, GetStandChrom posts a private message, and
 * WndProc adds the run to each compound's pending level and counts down the repeat number. When
 * that count reaches zero, the pending levels are committed and CalculateFunc refits every curve.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using U2000;
using U2000.calibrate;
using Color = System.Drawing.Color;

namespace Common.MethodUC
{
    /// <summary>
    /// Keeps no copy of the compound data: every read and write goes through part, which the
    /// constructor sets to a Compounds instance.
    /// </summary>
    public class CompoundsUC : mPartUC
    {
        public CompoundsUC()
        {
            // InitializeComponent must run first because every later line touches controls it
            // creates.
            InitializeComponent();

            // btnAdopt comes from the base control; moving it into panel3 puts it under the radio
            // buttons. With rbAddLevel at (49,125) and 18 high, it lands at Y 153.
            panel3.Controls.Add(btnAdopt);

            btnAdopt.Location = new Point(rbAddLevel.Left, rbAddLevel.Bottom + 10);
            btnAdopt.BringToFront();

            display.HideAuxi();

            Gbl.InitGv(gvCmpds, gvCmpdsAmt, gvCalibLevels, gvLevelDots);

            // Calib casts part, so part must be a Compounds before any Refresh or handler runs;
            // otherwise Calib and Cmpds are null.
            part = new Compounds();

            // Both group boxes share one spot, and rbCmpds_CheckedChanged shows only one of them
            // at a time.
            gbCalibrate.Location = gbCmpds.Location;
            // Reparenting takes the amount panel out of panel2, so it stays usable when
            // btnCalib_Click disables panel2 while the panel is open.
            pnlCmpdsAmt.Parent = this;
            pnlCmpdsAmt.BringToFront();
            lbCorrFactorV.Text = lbResiduumV.Text = "";

            miClearLevels.Image = Imgs.Common.ClearLevels;
            ccpdCmpdName.HeaderText = ccaCmpdName.HeaderText = Txts.Compounds.CmpdName;
            ccpdRetainT.HeaderText = Txts.ItgResult.RetainTime + "\n[min]";
            ccpdTimeWidth.HeaderText = Txts.Compounds.TimeWidth + "\n[min]";
            ccpdInternal.HeaderText = Txts.Compounds.Internal;
            ccpdInternalAmt.HeaderText = "(" + Txts.Compounds.Sample + ")\n" + Txts.Compounds.Internal + Txts.Compounds.Amount;
            ccpdFreeFractor.HeaderText = Txts.Compounds.FreeFractor;
            ccpdRecsNum.HeaderText = Txts.Compounds.RecsNum;

            lbRespStyle.Text = Txts.Compounds.RespStyle;
            lbAmtStyle.Text = Txts.Compounds.AmtStyle;
            lbAmtUnit.Text = Txts.Compounds.AmtUnit;
            rbMakeCmpds.Text = Txts.Compounds.MakeCmpds;
            rbAddLevel.Text = Txts.Compounds.AddLevel;
            miDeleteCmpds.Text = Txts.Compounds.DeleteCmpds;
            miClearLevels.Text = Txts.Compounds.ClearLevels;
            ccaAmount.HeaderText = Txts.Compounds.Amount;
            btnCmpdAmtOK.Text = Txts.Common.Ok;
            btnCmpdAmtCancel.Text = Txts.Common.Cancel;
            lbRepeatN.Text = Txts.Compounds.RepeatN;
            tpStandChrom.Text = Txts.Compounds.StandChrom;
            btnStandChrom.Text = Txts.Compounds.CmpdsChrom;
            gbCmpds.Text = Txts.Compounds.Compounds;
            btnInsertCmpd.Text = Txts.Compounds.InsertCmpd;
            btnChooseAll.Text = Txts.Compounds.ChooseAll;
            gbCalibrate.Text = Txts.Compounds.Calibrate;
            btnCmpdAmount.Text = Txts.Compounds.CmpdAmount;
            btnAddStand.Text = Txts.Compounds.AddStand;
            btnCalibAbort.Text = Txts.Compounds.CalibAbort;
            lbLeftN.Text = Txts.Compounds.LeftN + ": ";
            tpCalibFunc.Text = Txts.Compounds.CalibFunc + ": ";
            cclResponse.HeaderText = Txts.Compounds.Response;
            cclAmount.HeaderText = Txts.Compounds.Amount;
            cclUse.HeaderText = Txts.Compounds.Use;
            tpFuncAttrib.Text = Txts.Compounds.FuncAttrib;
            lbCurveFit.Text = Txts.Compounds.CurveFit;
            // Each combo is filled in enum order, so the code treats SelectedIndex and the enum
            // value as interchangeable and casts between them directly.
            InitControl(cbCurveFit, typeof(CurveFit));
            lbOriStyle.Text = Txts.Compounds.OriStyle;
            InitControl(cbOriStyle, typeof(OriStyle));
            lbCorrFactor.Text = Txts.Compounds.CorrFactor;
            lbResiduum.Text = Txts.Compounds.Residuum;
            tpRepeatN.Text = Txts.Compounds.RepeatN;
            cldArea.HeaderText = Txts.ItgResult.Area + "\n[mAu.s]";
            cldHeight.HeaderText = Txts.ItgResult.Height + "\n[mAu]";
            cldFromFile.HeaderText = Txts.Compounds.FromFile;
            InitControl(cbRespStyle, typeof(RespStyle));
            InitControl(cbAmtStyle, typeof(AmtStyle));

            // Typing these columns as float makes edited cells hold boxed floats, which
            // Refresh(false) and the OK handler unbox with (float)val.
            ccpdTimeWidth.ValueType =
                ccpdInternalAmt.ValueType =
                    ccaAmount.ValueType = typeof(float);
        }

        /// <summary>
        /// Null whenever part holds something other than a Compounds.
        /// </summary>
        Compounds Calib { get { return part as Compounds; } }
        /// <summary>
        /// The live model list: removing from or adding to it changes the calibration directly.
        /// </summary>
        List<Cmpd> Cmpds { get { return Calib.D.List; } }
        public Common.UserMgr.User login;
        /// <summary>
        /// Set by any finished cell edit, and cleared only after Refresh(false) has recalculated.
        /// </summary>
        bool reproc;
        /// <summary>
        /// Private message in the application-defined range from 0x8000; it is posted by
        /// GetStandChrom and handled in WndProc.
        /// </summary>
        const int WM_COMPOUNDSFRM_REFRESH = Gbl.WM_USER + 1;

        /// <summary>
        /// Item i gets the text of the i-th value from Enum.GetValues, which returns values sorted
        /// by underlying value, so index and value match for enums numbered from zero.
        /// </summary>
        public static void InitControl(ComboBox control, Type type)
        {
            control.Items.Clear();
            Array enums = Enum.GetValues(type);
            for (int i = 0; i < enums.Length; i++)
            {
                object val = enums.GetValue(i);
                string name = null;
                if (type == typeof(RespStyle)) name = RetRespStyle((RespStyle)val);
                else if (type == typeof(AmtStyle)) name = RetAmtStyle((AmtStyle)val);
                else if (type == typeof(CurveFit)) name = RetCurveFit((CurveFit)val);
                else if (type == typeof(OriStyle)) name = RetOriStyle((OriStyle)val);
                control.Items.Add(name);
            }
        }
        /// <summary>
        /// Each Ret method throws for a value it has no text for, so a new enum member without a
        /// case makes InitControl throw in the constructor.
        /// </summary>
        public static string RetRespStyle(RespStyle style)
        {
            switch (style)
            {
                case RespStyle.rsArea: return Txts.Compounds.rsArea;
                case RespStyle.rsHeight: return Txts.Compounds.rsHeight;
                case RespStyle.rsSqrtArea: return Txts.Compounds.rsSqrtArea;
                case RespStyle.rsLnArea: return Txts.Compounds.rsLnArea;
                case RespStyle.rsLgArea: return Txts.Compounds.rsLgArea;
                default: throw new Exception("没实现的RespStyle");
            }
        }
        public static string RetCurveFit(CurveFit style)
        {
            switch (style)
            {
                case CurveFit.cfFree: return Txts.Compounds.cfFree;
                case CurveFit.cfPtToPt: return Txts.Compounds.cfPtToPt;
                case CurveFit.cfLinear: return Txts.Compounds.cfLinear;
                case CurveFit.cfQuadratic: return Txts.Compounds.cfQuadratic;
                case CurveFit.cfCubic: return Txts.Compounds.cfCubic;
                default: throw new Exception("没实现的CurveFit");
            }
        }
        public static string RetOriStyle(OriStyle style)
        {
            switch (style)
            {
                case OriStyle.osIgnore: return Txts.Compounds.osIgnore;
                case OriStyle.osWith: return Txts.Compounds.osWith;
                case OriStyle.osPass: return Txts.Compounds.osPass;
                default: throw new Exception("没实现的OriStyle");
            }
        }
        public static string RetAmtStyle(AmtStyle style)
        {
            switch (style)
            {
                case AmtStyle.asOrigin: return Txts.Compounds.asOrigin;
                case AmtStyle.asLnOrigin: return Txts.Compounds.asLnOrigin;
                case AmtStyle.asLgOrigin: return Txts.Compounds.asLgOrigin;
                default: throw new Exception("没实现的AmtStyle");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The base runs first so ordinary messages keep their default handling before the refresh
        /// message is checked.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            if (m.Msg == WM_COMPOUNDSFRM_REFRESH)
            {
                // The run at index 0 is the one GetStandChrom just appended; the display was
                // cleared before loading.
                Common.Data.U20 u = display.RetU20(0);
                // If AddStand rejects the run, the method returns before the countdown, so a
                // failed run does not use up a repeat.
                if (!Calib.D.AddStand(u)) return;

                // repeat comes from the OK handler. With 3, the label shows 2 and then 1, and the
                // third accepted run reaches 0 and commits the levels.
                repeat--;
                if (repeat > 0) lbLeftN.Text = Txts.Compounds.LeftN + ": " + repeat;
                else
                {
                    // Only compounds whose pending level gathered sections are committed: the
                    // level joins levels, and the peak times in pkrts move into pkRTs and are
                    // cleared.
                    bool exist = false;
                    for (int i = 0; i < Cmpds.Count; i++)
                        if (Cmpds[i].level.SecsNum != 0)
                        {
                            Cmpds[i].levels.Add(Cmpds[i].level);
                            for (int j = 0; j < Cmpds[i].pkrts.Count; j++) Cmpds[i].pkRTs.Add(Cmpds[i].pkrts[j]);
                            Cmpds[i].pkrts.Clear();
                            exist = true;
                        }
                    // When no compound collected anything, nothing is committed or recalculated
                    // and the calibration buttons stay as they were.
                    if (!exist) return;

                    // Abort resets the buttons first; Refresh(true) then rebuilds the grids, so
                    // the RecsNum column shows the new level count.
                    btnCalib_Click(btnCalibAbort, null);
                    Calib.D.CalculateFunc();
                    Refresh(true);
                    lbLeftN.Text = Txts.Compounds.LeftN + ": ";
                }
            }
        }

        #region Control event
        private void gvCmpds_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only marks that something changed; the model is updated and recalculated later in
            // Refresh(false).
            reproc = true;
        }
        private void gvCmpds_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Only the internal-standard column uses a combo editor; other columns return here.
            ComboBox cb = e.Control as ComboBox;
            if (cb == null) return;

            Cmpd cmpd = gvCmpds.CurrentRow.Tag as Cmpd;

            // The grid reuses its editing control, so the Tag marks that the close handler is
            // already attached and keeps it from being added once per edit.
            if (cb.Tag == null)
            {
                cb.DropDownClosed += InternalDropDownClosed;
                cb.Tag = new object();
            }

            // Index 0 is always the clear entry, and the compound itself is left out, so a
            // compound cannot be picked as its own internal standard.
            cb.Items.Clear();
            cb.Items.Add(Txts.Compounds.Clear);
            for (int i = 0; i < this.Cmpds.Count; i++)
            {
                if (this.Cmpds[i] == cmpd) continue;
                cb.Items.Add(this.Cmpds[i]);
            }

            cb.SelectedItem = cmpd.istd;
        }
        /// <summary>
        /// Moving the current cell away and back makes the grid validate the combo cell as soon as
        /// the list closes, so the choice takes effect without leaving the row.
        /// </summary>
        private void InternalDropDownClosed(object sender, EventArgs e)
        {
            gvCmpds.CurrentCell = gvCmpds.CurrentRow.Cells[ccpdCmpdName.Index];
            gvCmpds.CurrentCell = gvCmpds.CurrentRow.Cells[ccpdInternal.Index];
        }
        private void gvCmpds_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex != ccpdInternal.Index)
                return;

            DataGridViewComboBoxEditingControl cb =
                gvCmpds.EditingControl as DataGridViewComboBoxEditingControl;
            if (cb == null) return;

            Cmpd cmpd = gvCmpds.CurrentRow.Tag as Cmpd;
            // Index 0, the clear entry, sets istd to null; any other entry is the Cmpd object
            // itself.
            cmpd.istd = cb.SelectedIndex == 0 ? null : cb.SelectedItem as Cmpd;
            cb.SelectedItem = null;
        }
        private void gvCmpds_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != ccpdInternal.Index)
                return;

            DataGridViewComboBoxCell cell = gvCmpds.CurrentCell as DataGridViewComboBoxCell;

            Cmpd cmpd = gvCmpds.CurrentRow.Tag as Cmpd;
            // The cell holds the Cmpd object itself, which Refresh(true) also put into the
            // column's Items, so the cell can show it.
            cell.Value = cmpd.istd;
        }

        private void miCmpds_Click(object sender, EventArgs e)
        {
            if (sender == miDeleteCmpds)
            {
                // Removal goes through the model list, not the grid, so row indices stay valid for
                // the rest of the loop.
                for (int i = 0; i < gvCmpds.RowCount; i++)
                    if (gvCmpds.Rows[i].Selected) Cmpds.Remove(gvCmpds.Rows[i].Tag as Cmpd);
            }
            // Levels can only be cleared after any running calibration is aborted, so that its
            // pending state is reset first.
            if (sender == miClearLevels)
            {
                btnCalib_Click(btnCalibAbort, null);
                for (int i = 0; i < Cmpds.Count; i++)
                    Cmpds[i].levels.Clear();
            }

            // Both menu actions end by refitting and rebuilding the grids from the model.
            Calib.D.CalculateFunc();
            Refresh(true);
        }

        private void rbCmpds_CheckedChanged(object sender, EventArgs e)
        {
            // Fires for both radio buttons, the one being unchecked and the one being checked, so
            // the clear and abort steps run twice per switch.
            gbCmpds.Visible = rbMakeCmpds.Checked;
            gbCalibrate.Visible = rbAddLevel.Checked;

            display.ClearU20s();
            btnCalib_Click(btnCalibAbort, null);
        }

        private void gvCalibLevels_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            // Only the top-left header cell, at row and column -1, is drawn here, showing the
            // calibration-level caption.
            if (e.RowIndex == -1 && e.ColumnIndex == -1)
            {
                // The centred StringFormat is made once and kept in sf for later paints.
                if (sf == null)
                {
                    sf = new StringFormat();
                    sf.Alignment = sf.LineAlignment = StringAlignment.Center;
                }
                e.PaintBackground(e.ClipBounds, selected);
                e.Graphics.DrawString(Txts.Compounds.CalibLevel, gvLevelDots.Font, Brushes.Black, e.CellBounds, sf);
                e.Handled = true;
            }
        }
        StringFormat sf;

        private void btnCmpds_Click(object sender, EventArgs e)
        {
            if (sender == btnStandChrom || sender == btnAddStand)
            {
                display.ClearU20s();
                display.picbox.Invalidate();

                // The dialog is created on first use and reused, and its start folder follows the
                // last chosen file.
                if (ofdU20 == null)
                {
                    ofdU20 = new OpenFileDialog();
                    ofdU20.Title = Txts.Compounds.StandChrom;
                    ofdU20.Filter = "(*.U20)|*.U20";
                    ofdU20.InitialDirectory = Application.StartupPath + Gbl.DataDir;
                }
                if (ofdU20.ShowDialog() != DialogResult.OK) return;
                ofdU20.InitialDirectory = System.IO.Path.GetDirectoryName(ofdU20.FileName);

                // Walks up the parents to the hosting Form, which must have a public ssRunAsync or
                // the Invoke call fails.
                Control wnd = Parent;
                while (!(wnd is Form) && wnd.Parent != null) wnd = wnd.Parent;

                Form form = wnd as Form;
                System.Type type = form.GetType();
                System.Reflection.MethodInfo method = type.GetMethod("ssRunAsync");
                // The arguments are a title, the background loader, the completion handler and the
                // loader's parameters. The file name reaches LoadStandChrom as paras[0], and its
                // returned array reaches GetStandChrom.
                object[] arg = new object[] { Txts.Common.Load, new MyBkgndHandler(LoadStandChrom), new MyHandler(GetStandChrom), new object[] { ofdU20.FileName } };
                method.Invoke(form, arg);
            }
            if (sender == btnInsertCmpd || sender == btnChooseAll)
            {
                if (display.ListCount == 0) return;
                Common.Data.U20 u = display.RetU20(0);

                // Insert adds only the selected peaks of the first displayed run, and Choose All
                // adds every peak, each by its peak X position.
                bool single = sender == btnInsertCmpd;
                int sel = 0;
                for (int i = 0; i < u.analyse.mpeaks.Count; i++)
                {
                    Common.Data.Peak peak = u.analyse.mpeaks[i] as Common.Data.Peak;
                    if (peak.selected) sel++;

                    if ((single && peak.selected) || !single)
                        Calib.D.AddCompound(peak.pkv.X);
                }

                // The warning appears only when the run has peaks but none are selected; a run
                // with no peaks goes straight to Refresh.
                if (single && u.analyse.mpeaks.Count != 0 && sel == 0)
                {
                    gbl.MsgI(gbCmpds.Text, Txts.Compounds.SelectPeak);
                    return;
                }

                Refresh(true);
            }
        }
        object[] LoadStandChrom(System.ComponentModel.BackgroundWorker bgw, params object[] paras)
        {
            // Six steps each add 100/6 to the progress, and the cast truncates, giving 16, 33, 50
            // and so on.
            float persent = 0f;
            float total = 100.0f;
            float addition = total / 6.0f;

            Common.Data.U20 u = new Common.Data.U20();
            // A failed load or analysis returns null, and GetStandChrom then returns without
            // showing anything.
            if (!u.Load(login, paras[0] as string)) return null;
                persent = persent + addition;
                bgw.ReportProgress((int)persent);

            if (!u.Analysis(true, true)) return null;
                persent = persent + addition;
                bgw.ReportProgress((int)persent);

            u.Manual_Execute();
                persent = persent + addition;
                bgw.ReportProgress((int)persent);

            u.PrepareRltPeaks();
                persent = persent + addition;
                bgw.ReportProgress((int)persent);

            u.Calculate();
                persent = persent + addition;
                bgw.ReportProgress((int)persent);

            u.Make(true);
                persent = persent + addition;
                bgw.ReportProgress((int)persent);

            return new object[] { u };
        }
        object[] GetStandChrom(params object[] paras)
        {
            if (paras == null || paras.Length == 0) return null;

            Common.Data.U20 st = paras[0] as Common.Data.U20;
            if (st == null) return null;

            // The run's graph options are applied before it is appended, so it is drawn with its
            // own method's settings.
            display.picbox.dis.opt = st.method.GraphOpt;
            display.AppendU20(st);

            // Posting the message, not calling the level code directly, defers it to the message
            // loop after this handler returns. It happens only in add-level mode.
            if (gbCalibrate.Visible)
                Gbl.PostMessage(Handle, WM_COMPOUNDSFRM_REFRESH, 0, 0);

            return null;
        }

        /// <summary>
        /// Steps the calibration through its states according to the sender. Amount sets up the
        /// pending levels, OK starts the run countdown, Cancel hides the amount panel, and Abort
        /// returns to the start.
        /// </summary>
        private void btnCalib_Click(object sender, EventArgs e)
        {
            if (sender == btnCmpdAmount)
            {
                if (Cmpds.Count == 0)
                {
                    gbl.MsgI(gbCalibrate.Text, Txts.Compounds.MakeCmpdsFirst);
                    return;
                }

                // Every compound gets a fresh pending Level, so runs added afterwards gather into
                // empty levels.
                display.ClearU20s();

                for (int i = 0; i < Cmpds.Count; i++)
                    Cmpds[i].level = new Level();
                lbLeftN.Text = Txts.Compounds.LeftN + ": ";

                gvCmpdsAmt.RowCount = Cmpds.Count;
                for (int i = 0; i < gvCmpdsAmt.RowCount; i++)
                {
                    DataGridViewCellCollection cells = gvCmpdsAmt.Rows[i].Cells;
                    cells[ccaCmpdName.Index].Value = Cmpds[i].name;
                    if (Cmpds[i].level.amount == 0)
                        cells[ccaAmount.Index].Value = null;
                    else cells[ccaAmount.Index].Value = Cmpds[i].level.amount;
                }
                Gbl.gvSetRowNos(gvCmpdsAmt);

                // The compound grid and the tabs are locked while amounts are entered; the amount
                // panel itself stays usable because the constructor reparented it.
                panel2.Enabled = tcCompound.Enabled = false;
                pnlCmpdsAmt.Visible = true;

                btnCalibAbort.Enabled = false;
            }
            else if (sender == btnCmpdAmtOK)
            {
                // The repeat count must parse as a positive integer. For example, "3" means three
                // standard runs before the levels are committed.
                if (!int.TryParse(tbRepeatN.Text.Trim(), out repeat) || repeat <= 0)
                {
                    gbl.MsgI(gbCalibrate.Text, Txts.Compounds.NoRepeatN);
                    return;
                }

                // The amount grid was built from Cmpds in the same order, so row i belongs to
                // compound i; an empty or cleared cell (null or DBNull) gives an amount of 0.
                for (int i = 0; i < Cmpds.Count; i++)
                {
                    object val = gvCmpdsAmt.Rows[i].Cells[ccaAmount.Index].Value;
                    Cmpds[i].level.amount = (val == null || val == DBNull.Value) ? 0 : (float)val;
                }

                btnCmpdAmount.Enabled = false;
                btnAddStand.Enabled = true;
                lbLeftN.Text = Txts.Compounds.LeftN + ": " + repeat;
                // Reuses the cancel branch to hide the panel and unlock the grid.
                btnCalib_Click(btnCmpdAmtCancel, null);

                btnCalibAbort.Enabled = true;
            }
            else if (sender == btnCmpdAmtCancel)
            {
                pnlCmpdsAmt.Visible = false;
                panel2.Enabled = tcCompound.Enabled = true;
            }
            else if (sender == btnCalibAbort)
            {
                // Only the buttons and label are reset; the pending levels and repeat are left as
                // they are until the next Amount click.
                btnCmpdAmount.Enabled = true;
                btnAddStand.Enabled = false;

                btnCalibAbort.Enabled = false;
                lbLeftN.Text = Txts.Compounds.LeftN + ": ";
            }
        }
        /// <summary>
        /// Runs still to be added before the pending levels are committed.
        /// </summary>
        int repeat;
        private void CalibAttr_ChangeCommitted(object sender, EventArgs e)
        {
            if (sender == cbRespStyle || sender == cbAmtStyle)
            {
                // Both styles are written together because one handler serves both combos; the
                // index is cast straight to the enum.
                Calib.D.RespStyle = (RespStyle)cbRespStyle.SelectedIndex;
                Calib.D.AmtStyle = (AmtStyle)cbAmtStyle.SelectedIndex;
            }
            else if (sender == tbAmtUnit)
            {
                // TextChanged also fires when Refresh(true) sets the text, and the focus check
                // ignores those changes made by code.
                if (!tbAmtUnit.Focused) return;
                Calib.D.AmtUnit = tbAmtUnit.Text;
            }
            else if (sender == cbCurveFit || sender == cbOriStyle)
            {
                // The curve settings apply to the compound currently shown, which
                // gvCmpds_SelectionChanged stores in the tab's Tag.
                Cmpd cmpd = tpCalibFunc.Tag as Cmpd;
                if (cmpd == null) return;

                cmpd.func.curveFit = (CurveFit)cbCurveFit.SelectedIndex;
                cmpd.func.original = (OriStyle)cbOriStyle.SelectedIndex;
            }
            Calib.D.CalculateFunc();
            // Reselecting redraws the levels grid, the curve and the equation from the refit.
            gvCmpds_SelectionChanged(null, null);
        }
        private void gvCalibLevels_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // EndEdit commits the checkbox first, so CurrentCell.Value holds the new state. The
            // row index matches cmpd.levels because the grid was built from that list.
            if (e.RowIndex >= 0 && e.ColumnIndex == cclUse.Index && gvCalibLevels.EndEdit())
            {
                Cmpd cmpd = tpCalibFunc.Tag as Cmpd;
                cmpd.levels[e.RowIndex].used = (bool)gvCalibLevels.CurrentCell.Value;
                Calib.D.CalculateFunc();
                gvCmpds_SelectionChanged(null, null);
            }
        }
        private void gvCmpds_SelectionChanged(object sender, EventArgs e)
        {
            // Drops any pending checkbox edit, and clears the Tag so that nothing is linked while
            // the view is being rebuilt.
            gvCalibLevels.CancelEdit();
            tpCalibFunc.Tag = null;
            tpCalibFunc.Text = Txts.Compounds.CalibFunc + ": ";

            if (gvCmpds.CurrentRow == null || gvCmpds.CurrentRow.Tag == null)
            {
                gvCalibLevels.RowCount = 0;
                gvCalibLevels_SelectionChanged(null, null);
                cbCurveFit.SelectedIndex = -1;
                cbOriStyle.SelectedIndex = -1;
                lbY.Text = "Y=";
                lbCorrFactorV.Text = lbResiduumV.Text = "";

                // Linking a null compound clears the curve box.
                pbFunc.LinkFunc(Calib, null);
                pbFunc.Invalidate();
            }
            else
            {
                Cmpd cmpd = gvCmpds.CurrentRow.Tag as Cmpd;
                tpCalibFunc.Tag = cmpd;
                tpCalibFunc.Text = Txts.Compounds.CalibFunc + ": " + cmpd.name;

                gvCalibLevels.RowCount = cmpd.levels.Count;
                for (int i = 0; i < gvCalibLevels.RowCount; i++)
                {
                    DataGridViewRow row = gvCalibLevels.Rows[i];
                    Level level = cmpd.levels[i];
                    row.Tag = level;
                    DataGridViewCellCollection cells = row.Cells;
                    cells[cclResponse.Index].Value = level.Response;
                    cells[cclAmount.Index].Value = level.Amount;
                    cells[cclCalcuValue.Index].Value = level.CalcuV;
                    cells[cclDepart.Index].Value = level.Depart;
                    cells[cclUse.Index].Value = level.used;
                }
                Gbl.gvSetRowNos(gvCalibLevels);

                gvCalibLevels_SelectionChanged(null, null);

                Func func = cmpd.func;
                // The string returned by LinkFunc is passed on to GetResiduumTxt.
                string scoord = pbFunc.LinkFunc(Calib, cmpd);
                pbFunc.Invalidate();

                // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so this
                // does not call CalibAttr_ChangeCommitted again.
                cbCurveFit.SelectedIndex = (int)func.curveFit;
                cbOriStyle.SelectedIndex = (int)func.original;
                lbY.Text = func.GetEquationStr();
                lbCorrFactorV.Text = func.GetCorrFactorTxt();
                lbResiduumV.Text = func.GetResiduumTxt(scoord);
            }
        }
        private void gvCalibLevels_SelectionChanged(object sender, EventArgs e)
        {
            if (gvCalibLevels.CurrentRow == null)
            {
                cldArea.HeaderText = Txts.ItgResult.Area + "\n[mAu.s]";
                cldHeight.HeaderText = Txts.ItgResult.Height + "\n[mAu]";
                gvLevelDots.RowCount = 0;
            }
            else
            {
                Level level = gvCalibLevels.CurrentRow.Tag as Level;
                if (level == null) return;

                // One row per section in the level. The header units come from the level, so they
                // can differ from the mAu default shown when no level is selected.
                gvLevelDots.RowCount = level.SecsNum;
                cldArea.HeaderText = Txts.ItgResult.Area + "\n[" + level.unit + ".s]";
                cldHeight.HeaderText = Txts.ItgResult.Height + "\n[" + level.unit + "]";

                for (int i = 0; i < level.SecsNum; i++)
                {
                    OriDot dot = level.dots[i];
                    DataGridViewCellCollection cells = gvLevelDots.Rows[i].Cells;
                    cells[cldArea.Index].Value = dot.area;
                    cells[cldHeight.Index].Value = dot.height;
                    cells[cldFromFile.Index].Value = dot.file;
                }
                Gbl.gvSetRowNos(gvLevelDots);
            }
        }

        /// <summary>
        /// With read true, this copies the model into the controls; with false, it writes the
        /// edited controls back into the model. Both stop if the base refresh fails.
        /// </summary>
        protected override bool Refresh(bool read)
        {
            if (!base.Refresh(read)) return false;

            if (read)
            {
                // Any open amount panel or running calibration is closed first, so the reloaded
                // grids start from an idle state.
                if (pnlCmpdsAmt.Visible) btnCalib_Click(btnCmpdAmtCancel, null);
                if (gbCalibrate.Visible) btnCalib_Click(btnCalibAbort, null);

                cbRespStyle.SelectedIndex = (int)Calib.D.RespStyle;
                cbAmtStyle.SelectedIndex = (int)Calib.D.AmtStyle;
                tbAmtUnit.Text = Calib.D.AmtUnit;

                // A combo cell's value must be one of its column's Items, so every compound is
                // added here before the istd values are assigned below.
                ccpdInternal.Items.Clear();
                for (int i = 0; i < Cmpds.Count; i++)
                    ccpdInternal.Items.Add(Cmpds[i]);

                gvCmpds.CancelEdit();
                gvCmpds.RowCount = Cmpds.Count;
                for (int i = 0; i < gvCmpds.RowCount; i++)
                {
                    DataGridViewRow row = gvCmpds.Rows[i];
                    row.Tag = Cmpds[i];
                    DataGridViewCellCollection cells = row.Cells;
                    cells[ccpdCmpdName.Index].Value = Cmpds[i].name;
                    cells[ccpdRetainT.Index].Value = Cmpds[i].PeakRT;
                    cells[ccpdTimeWidth.Index].Value = Cmpds[i].timeWidth;
                    cells[ccpdInternal.Index].Value = Cmpds[i].istd;
                    cells[ccpdInternalAmt.Index].Value = Cmpds[i].istdAmount;
                    cells[ccpdFreeFractor.Index].Value = Cmpds[i].cusFactors;
                    cells[ccpdRecsNum.Index].Value = Cmpds[i].levels.Count;
                }
                Gbl.gvSetRowNos(gvCmpds);

                gvCmpds_SelectionChanged(null, null);
            }
            else
            {
                int n = cbRespStyle.SelectedIndex;
                // An unselected combo, with index -1, falls back to the first enum value.
                Calib.D.RespStyle = (RespStyle)(n >= 0 ? n : 0);
                n = cbAmtStyle.SelectedIndex;
                Calib.D.AmtStyle = (AmtStyle)(n >= 0 ? n : 0);
                Calib.D.AmtUnit = tbAmtUnit.Text.Trim();

                for (int i = 0; i < gvCmpds.RowCount; i++)
                {
                    DataGridViewRow row = gvCmpds.Rows[i];
                    DataGridViewCellCollection cells = row.Cells;
                    Cmpd cmpd = row.Tag as Cmpd;

                    object val = cells[ccpdCmpdName.Index].Value;
                    cmpd.name = val != null && val != DBNull.Value ? (string)val : "";

                    val = cells[ccpdTimeWidth.Index].Value;
                    // An empty or cleared (DBNull) time-width cell falls back to 0.02 minutes,
                    // and an empty amount to 0.
                    cmpd.timeWidth = val == null || val == DBNull.Value ? 0.02f : (float)val;

                    val = cells[ccpdInternalAmt.Index].Value;
                    cmpd.istdAmount = val == null || val == DBNull.Value ? 0 : (float)val;

                    val = cells[ccpdFreeFractor.Index].Value;
                    cmpd.cusFactors = val != null && val != DBNull.Value ? (string)val : "";
                }
                // Refitting happens only after an edit, and InvalidateColumn repaints the
                // internal-standard cells whose value changed through the combo.
                if (reproc)
                {
                    gvCmpds.InvalidateColumn(ccpdInternal.Index);
                    Calib.D.CalculateFunc();
                    gvCmpds_SelectionChanged(null, null);
                    reproc = false;
                }
            }
            return true;
        }

        #endregion

        #region Designer
        private TabControl tcCompound;
        private TabPage tpStandChrom;
        private ComboBox cbOriStyle;
        private Label lbY;
        private Label lbResiduumV;
        private Label lbResiduum;
        private Label lbCorrFactorV;
        private Label lbOriStyle;
        private Label lbCorrFactor;
        private ComboBox cbCurveFit;
        private Label lbCurveFit;
        private TabPage tpCalibFunc;
        private DataGridView gvLevelDots;
        private Panel panel6;
        private Button btnChooseAll;
        private Button btnInsertCmpd;
        private Splitter splitter2;
        private Button btnStandChrom;
        private Panel panel1;
        private Panel panel2;
        private Panel panel3;
        private TextBox tbAmtUnit;
        private Label lbAmtUnit;
        private Label lbAmtStyle;
        private Label lbRespStyle;
        private ComboBox cbAmtStyle;
        private ComboBox cbRespStyle;
        /// <summary>
        /// Holds the loaded chromatogram runs; index 0 is the run the handlers read.
        /// </summary>
        private DisU20UC display;

        private System.ComponentModel.IContainer components = null;
        #endregion

        private Label lbLeftN;
        private Button btnCalibAbort;
        private Button btnAddStand;
        private Button btnCmpdAmount;
        public GroupBox gbCalibrate;
        private Panel pnlCmpdsAmt;
        private DataGridView gvCmpdsAmt;
        private Button btnCmpdAmtCancel;
        private Button btnCmpdAmtOK;
        private GroupBox gbCmpds;
        private Panel panel4;
        private TabControl tabControl1;
        private TabPage tpRepeatN;
        private TabPage tpFuncAttrib;
        private ContextMenuStrip cmsCmpds;
        private ToolStripMenuItem miClearLevels;
        /// <summary>
        /// Draws the curve of the compound passed to LinkFunc.
        /// </summary>
        private FuncBox pbFunc;
        private ToolStripMenuItem miDeleteCmpds;
        private ToolStripSeparator toolStripSeparator1;
        private Panel panel5;
        public DataGridView gvCmpds;
        private DataGridViewTextBoxColumn ccpdCmpdName;
        private DataGridViewTextBoxColumn ccpdRetainT;
        private DataGridViewTextBoxColumn ccpdTimeWidth;
        /// <summary>
        /// DisplayStyle Nothing hides the drop-down arrow until the cell is edited.
        /// </summary>
        private DataGridViewComboBoxColumn ccpdInternal;
        private DataGridViewTextBoxColumn ccpdInternalAmt;
        private DataGridViewTextBoxColumn ccpdFreeFractor;
        private DataGridViewTextBoxColumn ccpdRecsNum;
        private DataGridViewTextBoxColumn ccaCmpdName;
        private DataGridViewTextBoxColumn ccaAmount;
        private DataGridViewTextBoxColumn cclResponse;
        private DataGridViewTextBoxColumn cclAmount;
        private DataGridViewTextBoxColumn cclCalcuValue;
        private DataGridViewTextBoxColumn cclDepart;
        private DataGridViewCheckBoxColumn cclUse;
        private DataGridViewTextBoxColumn cldArea;
        private DataGridViewTextBoxColumn cldHeight;
        private DataGridViewTextBoxColumn cldFromFile;
        public DataGridView gvCalibLevels;
        private OpenFileDialog ofdU20;
        private TextBox tbRepeatN;
        private Label lbRepeatN;
        private RadioButton rbAddLevel;
        private RadioButton rbMakeCmpds;

        /// <summary>
        /// Several buttons share btnCmpds_Click or btnCalib_Click, which branch on the sender.
        /// tbAmtUnit's TextChanged goes to CalibAttr_ChangeCommitted, and the control starts in
        /// make-compounds mode with gbCalibrate hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tcCompound = new System.Windows.Forms.TabControl();
            this.tpStandChrom = new System.Windows.Forms.TabPage();
            this.display = new Common.DisU20UC();
            this.panel6 = new System.Windows.Forms.Panel();
            this.gbCalibrate = new System.Windows.Forms.GroupBox();
            this.lbLeftN = new System.Windows.Forms.Label();
            this.btnCalibAbort = new System.Windows.Forms.Button();
            this.btnAddStand = new System.Windows.Forms.Button();
            this.btnCmpdAmount = new System.Windows.Forms.Button();
            this.gbCmpds = new System.Windows.Forms.GroupBox();
            this.btnStandChrom = new System.Windows.Forms.Button();
            this.btnChooseAll = new System.Windows.Forms.Button();
            this.btnInsertCmpd = new System.Windows.Forms.Button();
            this.tpCalibFunc = new System.Windows.Forms.TabPage();
            this.pbFunc = new Common.FuncBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.gvCalibLevels = new System.Windows.Forms.DataGridView();
            this.cclResponse = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cclAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cclCalcuValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cclDepart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cclUse = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpFuncAttrib = new System.Windows.Forms.TabPage();
            this.lbResiduumV = new System.Windows.Forms.Label();
            this.lbCurveFit = new System.Windows.Forms.Label();
            this.lbResiduum = new System.Windows.Forms.Label();
            this.cbCurveFit = new System.Windows.Forms.ComboBox();
            this.lbCorrFactorV = new System.Windows.Forms.Label();
            this.lbOriStyle = new System.Windows.Forms.Label();
            this.lbCorrFactor = new System.Windows.Forms.Label();
            this.lbY = new System.Windows.Forms.Label();
            this.cbOriStyle = new System.Windows.Forms.ComboBox();
            this.tpRepeatN = new System.Windows.Forms.TabPage();
            this.gvLevelDots = new System.Windows.Forms.DataGridView();
            this.cldArea = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cldHeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cldFromFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.gvCmpds = new System.Windows.Forms.DataGridView();
            this.ccpdCmpdName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ccpdRetainT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ccpdTimeWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ccpdInternal = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ccpdInternalAmt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ccpdFreeFractor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ccpdRecsNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsCmpds = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miDeleteCmpds = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miClearLevels = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlCmpdsAmt = new System.Windows.Forms.Panel();
            this.tbRepeatN = new System.Windows.Forms.TextBox();
            this.lbRepeatN = new System.Windows.Forms.Label();
            this.gvCmpdsAmt = new System.Windows.Forms.DataGridView();
            this.ccaCmpdName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ccaAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnCmpdAmtCancel = new System.Windows.Forms.Button();
            this.btnCmpdAmtOK = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rbAddLevel = new System.Windows.Forms.RadioButton();
            this.rbMakeCmpds = new System.Windows.Forms.RadioButton();
            this.cbRespStyle = new System.Windows.Forms.ComboBox();
            this.cbAmtStyle = new System.Windows.Forms.ComboBox();
            this.tbAmtUnit = new System.Windows.Forms.TextBox();
            this.lbAmtStyle = new System.Windows.Forms.Label();
            this.lbAmtUnit = new System.Windows.Forms.Label();
            this.lbRespStyle = new System.Windows.Forms.Label();
            this.tcCompound.SuspendLayout();
            this.tpStandChrom.SuspendLayout();
            this.panel6.SuspendLayout();
            this.gbCalibrate.SuspendLayout();
            this.gbCmpds.SuspendLayout();
            this.tpCalibFunc.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFunc)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvCalibLevels)).BeginInit();
            this.panel5.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpFuncAttrib.SuspendLayout();
            this.tpRepeatN.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvLevelDots)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCmpds)).BeginInit();
            this.cmsCmpds.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlCmpdsAmt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvCmpdsAmt)).BeginInit();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAdopt
            // 
            this.btnAdopt.Size = new System.Drawing.Size(88, 32);
            // 
            // tcCompound
            // 
            this.tcCompound.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tcCompound.Controls.Add(this.tpStandChrom);
            this.tcCompound.Controls.Add(this.tpCalibFunc);
            this.tcCompound.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcCompound.ItemSize = new System.Drawing.Size(42, 28);
            this.tcCompound.Location = new System.Drawing.Point(0, 4);
            this.tcCompound.Name = "tcCompound";
            this.tcCompound.Padding = new System.Drawing.Point(0, 0);
            this.tcCompound.SelectedIndex = 0;
            this.tcCompound.Size = new System.Drawing.Size(756, 329);
            this.tcCompound.TabIndex = 6;
            // 
            // tpStandChrom
            // 
            this.tpStandChrom.Controls.Add(this.display);
            this.tpStandChrom.Controls.Add(this.panel6);
            this.tpStandChrom.Location = new System.Drawing.Point(4, 32);
            this.tpStandChrom.Name = "tpStandChrom";
            this.tpStandChrom.Size = new System.Drawing.Size(748, 293);
            this.tpStandChrom.TabIndex = 0;
            this.tpStandChrom.Text = "StandChrom";
            this.tpStandChrom.UseVisualStyleBackColor = true;
            // 
            // display
            // 
            this.display.Dock = System.Windows.Forms.DockStyle.Fill;
            this.display.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.display.Location = new System.Drawing.Point(0, 0);
            this.display.Name = "display";
            this.display.Size = new System.Drawing.Size(575, 293);
            this.display.TabIndex = 8;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.SystemColors.Control;
            this.panel6.Controls.Add(this.gbCalibrate);
            this.panel6.Controls.Add(this.gbCmpds);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel6.Location = new System.Drawing.Point(575, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(173, 293);
            this.panel6.TabIndex = 7;
            // 
            // gbCalibrate
            // 
            this.gbCalibrate.Controls.Add(this.lbLeftN);
            this.gbCalibrate.Controls.Add(this.btnCalibAbort);
            this.gbCalibrate.Controls.Add(this.btnAddStand);
            this.gbCalibrate.Controls.Add(this.btnCmpdAmount);
            this.gbCalibrate.Location = new System.Drawing.Point(10, 99);
            this.gbCalibrate.Name = "gbCalibrate";
            this.gbCalibrate.Size = new System.Drawing.Size(141, 163);
            this.gbCalibrate.TabIndex = 7;
            this.gbCalibrate.TabStop = false;
            this.gbCalibrate.Text = "Calibrate";
            this.gbCalibrate.Visible = false;
            // 
            // lbLeftN
            // 
            this.lbLeftN.AutoSize = true;
            this.lbLeftN.Location = new System.Drawing.Point(26, 139);
            this.lbLeftN.Name = "lbLeftN";
            this.lbLeftN.Size = new System.Drawing.Size(37, 14);
            this.lbLeftN.TabIndex = 1;
            this.lbLeftN.Text = "LeftN";
            // 
            // btnCalibAbort
            // 
            this.btnCalibAbort.Location = new System.Drawing.Point(29, 108);
            this.btnCalibAbort.Name = "btnCalibAbort";
            this.btnCalibAbort.Size = new System.Drawing.Size(88, 28);
            this.btnCalibAbort.TabIndex = 0;
            this.btnCalibAbort.Text = "CalibAbort";
            this.btnCalibAbort.UseVisualStyleBackColor = true;
            this.btnCalibAbort.Click += new System.EventHandler(this.btnCalib_Click);
            // 
            // btnAddStand
            // 
            this.btnAddStand.Location = new System.Drawing.Point(29, 58);
            this.btnAddStand.Name = "btnAddStand";
            this.btnAddStand.Size = new System.Drawing.Size(88, 28);
            this.btnAddStand.TabIndex = 0;
            this.btnAddStand.Text = "AddStand";
            this.btnAddStand.UseVisualStyleBackColor = true;
            this.btnAddStand.Click += new System.EventHandler(this.btnCmpds_Click);
            // 
            // btnCmpdAmount
            // 
            this.btnCmpdAmount.Location = new System.Drawing.Point(29, 22);
            this.btnCmpdAmount.Name = "btnCmpdAmount";
            this.btnCmpdAmount.Size = new System.Drawing.Size(88, 28);
            this.btnCmpdAmount.TabIndex = 0;
            this.btnCmpdAmount.Text = "CmpdAmount";
            this.btnCmpdAmount.UseVisualStyleBackColor = true;
            this.btnCmpdAmount.Click += new System.EventHandler(this.btnCalib_Click);
            // 
            // gbCmpds
            // 
            this.gbCmpds.Controls.Add(this.btnStandChrom);
            this.gbCmpds.Controls.Add(this.btnChooseAll);
            this.gbCmpds.Controls.Add(this.btnInsertCmpd);
            this.gbCmpds.Location = new System.Drawing.Point(23, 14);
            this.gbCmpds.Name = "gbCmpds";
            this.gbCmpds.Size = new System.Drawing.Size(141, 147);
            this.gbCmpds.TabIndex = 1;
            this.gbCmpds.TabStop = false;
            this.gbCmpds.Text = "Cmpds";
            // 
            // btnStandChrom
            // 
            this.btnStandChrom.Location = new System.Drawing.Point(28, 23);
            this.btnStandChrom.Name = "btnStandChrom";
            this.btnStandChrom.Size = new System.Drawing.Size(88, 32);
            this.btnStandChrom.TabIndex = 0;
            this.btnStandChrom.Text = "StandChrom";
            this.btnStandChrom.UseVisualStyleBackColor = true;
            this.btnStandChrom.Click += new System.EventHandler(this.btnCmpds_Click);
            // 
            // btnChooseAll
            // 
            this.btnChooseAll.Location = new System.Drawing.Point(28, 103);
            this.btnChooseAll.Name = "btnChooseAll";
            this.btnChooseAll.Size = new System.Drawing.Size(88, 28);
            this.btnChooseAll.TabIndex = 0;
            this.btnChooseAll.Text = "ChooseAll";
            this.btnChooseAll.UseVisualStyleBackColor = true;
            this.btnChooseAll.Click += new System.EventHandler(this.btnCmpds_Click);
            // 
            // btnInsertCmpd
            // 
            this.btnInsertCmpd.Location = new System.Drawing.Point(28, 65);
            this.btnInsertCmpd.Name = "btnInsertCmpd";
            this.btnInsertCmpd.Size = new System.Drawing.Size(88, 28);
            this.btnInsertCmpd.TabIndex = 0;
            this.btnInsertCmpd.Text = "InsertCmpd";
            this.btnInsertCmpd.UseVisualStyleBackColor = true;
            this.btnInsertCmpd.Click += new System.EventHandler(this.btnCmpds_Click);
            // 
            // tpCalibFunc
            // 
            this.tpCalibFunc.Controls.Add(this.pbFunc);
            this.tpCalibFunc.Controls.Add(this.panel4);
            this.tpCalibFunc.Location = new System.Drawing.Point(4, 32);
            this.tpCalibFunc.Name = "tpCalibFunc";
            this.tpCalibFunc.Size = new System.Drawing.Size(748, 292);
            this.tpCalibFunc.TabIndex = 2;
            this.tpCalibFunc.Text = "CalibFunc";
            this.tpCalibFunc.UseVisualStyleBackColor = true;
            // 
            // pbFunc
            // 
            this.pbFunc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbFunc.Location = new System.Drawing.Point(362, 0);
            this.pbFunc.Name = "pbFunc";
            this.pbFunc.Size = new System.Drawing.Size(386, 292);
            this.pbFunc.TabIndex = 1;
            this.pbFunc.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.gvCalibLevels);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(362, 292);
            this.panel4.TabIndex = 2;
            // 
            // gvCalibLevels
            // 
            this.gvCalibLevels.AllowUserToAddRows = false;
            this.gvCalibLevels.AllowUserToDeleteRows = false;
            this.gvCalibLevels.AllowUserToResizeRows = false;
            this.gvCalibLevels.BackgroundColor = System.Drawing.Color.White;
            this.gvCalibLevels.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvCalibLevels.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvCalibLevels.ColumnHeadersHeight = 28;
            this.gvCalibLevels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvCalibLevels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cclResponse,
            this.cclAmount,
            this.cclCalcuValue,
            this.cclDepart,
            this.cclUse});
            this.gvCalibLevels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvCalibLevels.Location = new System.Drawing.Point(0, 0);
            this.gvCalibLevels.Name = "gvCalibLevels";
            this.gvCalibLevels.RowHeadersWidth = 60;
            this.gvCalibLevels.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvCalibLevels.RowTemplate.Height = 23;
            this.gvCalibLevels.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvCalibLevels.ShowCellToolTips = false;
            this.gvCalibLevels.Size = new System.Drawing.Size(362, 84);
            this.gvCalibLevels.TabIndex = 0;
            this.gvCalibLevels.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.gvCalibLevels_CellPainting);
            this.gvCalibLevels.SelectionChanged += new System.EventHandler(this.gvCalibLevels_SelectionChanged);
            this.gvCalibLevels.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvCalibLevels_CellContentClick);
            // 
            // cclResponse
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.Format = "0.000";
            this.cclResponse.DefaultCellStyle = dataGridViewCellStyle2;
            this.cclResponse.HeaderText = "Response";
            this.cclResponse.Name = "cclResponse";
            this.cclResponse.ReadOnly = true;
            this.cclResponse.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cclAmount
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.Format = "0.000";
            this.cclAmount.DefaultCellStyle = dataGridViewCellStyle3;
            this.cclAmount.HeaderText = "Amount";
            this.cclAmount.Name = "cclAmount";
            this.cclAmount.ReadOnly = true;
            this.cclAmount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cclCalcuValue
            // 
            this.cclCalcuValue.HeaderText = "计算值";
            this.cclCalcuValue.Name = "cclCalcuValue";
            this.cclCalcuValue.ReadOnly = true;
            this.cclCalcuValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.cclCalcuValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.cclCalcuValue.Visible = false;
            // 
            // cclDepart
            // 
            this.cclDepart.HeaderText = "背离";
            this.cclDepart.Name = "cclDepart";
            this.cclDepart.ReadOnly = true;
            this.cclDepart.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.cclDepart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.cclDepart.Visible = false;
            // 
            // cclUse
            // 
            this.cclUse.HeaderText = "Use";
            this.cclUse.Name = "cclUse";
            this.cclUse.Width = 50;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.tabControl1);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 84);
            this.panel5.Name = "panel5";
            this.panel5.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.panel5.Size = new System.Drawing.Size(362, 208);
            this.panel5.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControl1.Controls.Add(this.tpFuncAttrib);
            this.tabControl1.Controls.Add(this.tpRepeatN);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ItemSize = new System.Drawing.Size(60, 26);
            this.tabControl1.Location = new System.Drawing.Point(0, 5);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(0, 0);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(362, 203);
            this.tabControl1.TabIndex = 0;
            // 
            // tpFuncAttrib
            // 
            this.tpFuncAttrib.Controls.Add(this.lbResiduumV);
            this.tpFuncAttrib.Controls.Add(this.lbCurveFit);
            this.tpFuncAttrib.Controls.Add(this.lbResiduum);
            this.tpFuncAttrib.Controls.Add(this.cbCurveFit);
            this.tpFuncAttrib.Controls.Add(this.lbCorrFactorV);
            this.tpFuncAttrib.Controls.Add(this.lbOriStyle);
            this.tpFuncAttrib.Controls.Add(this.lbCorrFactor);
            this.tpFuncAttrib.Controls.Add(this.lbY);
            this.tpFuncAttrib.Controls.Add(this.cbOriStyle);
            this.tpFuncAttrib.Location = new System.Drawing.Point(4, 30);
            this.tpFuncAttrib.Name = "tpFuncAttrib";
            this.tpFuncAttrib.Size = new System.Drawing.Size(354, 169);
            this.tpFuncAttrib.TabIndex = 1;
            this.tpFuncAttrib.Text = "FuncAttrib";
            this.tpFuncAttrib.UseVisualStyleBackColor = true;
            // 
            // lbResiduumV
            // 
            this.lbResiduumV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lbResiduumV.AutoSize = true;
            this.lbResiduumV.Location = new System.Drawing.Point(76, 148);
            this.lbResiduumV.Name = "lbResiduumV";
            this.lbResiduumV.Size = new System.Drawing.Size(45, 14);
            this.lbResiduumV.TabIndex = 0;
            this.lbResiduumV.Text = "label17";
            // 
            // lbCurveFit
            // 
            this.lbCurveFit.AutoSize = true;
            this.lbCurveFit.Location = new System.Drawing.Point(-1, 9);
            this.lbCurveFit.Name = "lbCurveFit";
            this.lbCurveFit.Size = new System.Drawing.Size(51, 14);
            this.lbCurveFit.TabIndex = 0;
            this.lbCurveFit.Text = "CurveFit";
            // 
            // lbResiduum
            // 
            this.lbResiduum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lbResiduum.AutoSize = true;
            this.lbResiduum.Location = new System.Drawing.Point(-1, 148);
            this.lbResiduum.Name = "lbResiduum";
            this.lbResiduum.Size = new System.Drawing.Size(59, 14);
            this.lbResiduum.TabIndex = 0;
            this.lbResiduum.Text = "Residuum";
            // 
            // cbCurveFit
            // 
            this.cbCurveFit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCurveFit.FormattingEnabled = true;
            this.cbCurveFit.Location = new System.Drawing.Point(79, 6);
            this.cbCurveFit.Name = "cbCurveFit";
            this.cbCurveFit.Size = new System.Drawing.Size(107, 22);
            this.cbCurveFit.TabIndex = 1;
            this.cbCurveFit.SelectionChangeCommitted += new System.EventHandler(this.CalibAttr_ChangeCommitted);
            // 
            // lbCorrFactorV
            // 
            this.lbCorrFactorV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lbCorrFactorV.AutoSize = true;
            this.lbCorrFactorV.Location = new System.Drawing.Point(76, 128);
            this.lbCorrFactorV.Name = "lbCorrFactorV";
            this.lbCorrFactorV.Size = new System.Drawing.Size(45, 14);
            this.lbCorrFactorV.TabIndex = 0;
            this.lbCorrFactorV.Text = "label17";
            // 
            // lbOriStyle
            // 
            this.lbOriStyle.AutoSize = true;
            this.lbOriStyle.Location = new System.Drawing.Point(-1, 38);
            this.lbOriStyle.Name = "lbOriStyle";
            this.lbOriStyle.Size = new System.Drawing.Size(49, 14);
            this.lbOriStyle.TabIndex = 0;
            this.lbOriStyle.Text = "OriStyle";
            // 
            // lbCorrFactor
            // 
            this.lbCorrFactor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lbCorrFactor.AutoSize = true;
            this.lbCorrFactor.Location = new System.Drawing.Point(-1, 128);
            this.lbCorrFactor.Name = "lbCorrFactor";
            this.lbCorrFactor.Size = new System.Drawing.Size(63, 14);
            this.lbCorrFactor.TabIndex = 0;
            this.lbCorrFactor.Text = "CorrFactor";
            // 
            // lbY
            // 
            this.lbY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.lbY.Location = new System.Drawing.Point(-1, 63);
            this.lbY.Name = "lbY";
            this.lbY.Size = new System.Drawing.Size(352, 60);
            this.lbY.TabIndex = 0;
            this.lbY.Text = "Y=";
            // 
            // cbOriStyle
            // 
            this.cbOriStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOriStyle.FormattingEnabled = true;
            this.cbOriStyle.Location = new System.Drawing.Point(79, 34);
            this.cbOriStyle.Name = "cbOriStyle";
            this.cbOriStyle.Size = new System.Drawing.Size(107, 22);
            this.cbOriStyle.TabIndex = 1;
            this.cbOriStyle.SelectionChangeCommitted += new System.EventHandler(this.CalibAttr_ChangeCommitted);
            // 
            // tpRepeatN
            // 
            this.tpRepeatN.Controls.Add(this.gvLevelDots);
            this.tpRepeatN.Location = new System.Drawing.Point(4, 30);
            this.tpRepeatN.Name = "tpRepeatN";
            this.tpRepeatN.Size = new System.Drawing.Size(354, 169);
            this.tpRepeatN.TabIndex = 0;
            this.tpRepeatN.Text = "RepeatN";
            this.tpRepeatN.UseVisualStyleBackColor = true;
            // 
            // gvLevelDots
            // 
            this.gvLevelDots.AllowUserToAddRows = false;
            this.gvLevelDots.AllowUserToDeleteRows = false;
            this.gvLevelDots.AllowUserToResizeRows = false;
            this.gvLevelDots.BackgroundColor = System.Drawing.Color.White;
            this.gvLevelDots.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvLevelDots.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.gvLevelDots.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvLevelDots.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cldArea,
            this.cldHeight,
            this.cldFromFile});
            this.gvLevelDots.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvLevelDots.Location = new System.Drawing.Point(0, 0);
            this.gvLevelDots.Name = "gvLevelDots";
            this.gvLevelDots.ReadOnly = true;
            this.gvLevelDots.RowHeadersVisible = false;
            this.gvLevelDots.RowHeadersWidth = 50;
            this.gvLevelDots.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvLevelDots.RowTemplate.Height = 23;
            this.gvLevelDots.ShowCellToolTips = false;
            this.gvLevelDots.Size = new System.Drawing.Size(354, 169);
            this.gvLevelDots.TabIndex = 1;
            // 
            // cldArea
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Format = "0.000";
            this.cldArea.DefaultCellStyle = dataGridViewCellStyle5;
            this.cldArea.HeaderText = "Area";
            this.cldArea.Name = "cldArea";
            this.cldArea.ReadOnly = true;
            this.cldArea.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.cldArea.Width = 80;
            // 
            // cldHeight
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Format = "0.000";
            this.cldHeight.DefaultCellStyle = dataGridViewCellStyle6;
            this.cldHeight.HeaderText = "Height";
            this.cldHeight.Name = "cldHeight";
            this.cldHeight.ReadOnly = true;
            this.cldHeight.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.cldHeight.Width = 80;
            // 
            // cldFromFile
            // 
            this.cldFromFile.HeaderText = "FromFile";
            this.cldFromFile.Name = "cldFromFile";
            this.cldFromFile.ReadOnly = true;
            this.cldFromFile.Width = 190;
            // 
            // splitter2
            // 
            this.splitter2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter2.Location = new System.Drawing.Point(0, 246);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(756, 8);
            this.splitter2.TabIndex = 5;
            this.splitter2.TabStop = false;
            // 
            // gvCmpds
            // 
            this.gvCmpds.AllowUserToAddRows = false;
            this.gvCmpds.AllowUserToDeleteRows = false;
            this.gvCmpds.AllowUserToResizeRows = false;
            this.gvCmpds.BackgroundColor = System.Drawing.Color.White;
            this.gvCmpds.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvCmpds.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.gvCmpds.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvCmpds.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ccpdCmpdName,
            this.ccpdRetainT,
            this.ccpdTimeWidth,
            this.ccpdInternal,
            this.ccpdInternalAmt,
            this.ccpdFreeFractor,
            this.ccpdRecsNum});
            this.gvCmpds.ContextMenuStrip = this.cmsCmpds;
            this.gvCmpds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvCmpds.Location = new System.Drawing.Point(0, 0);
            this.gvCmpds.Name = "gvCmpds";
            this.gvCmpds.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvCmpds.RowTemplate.Height = 23;
            this.gvCmpds.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvCmpds.ShowCellToolTips = false;
            this.gvCmpds.Size = new System.Drawing.Size(579, 246);
            this.gvCmpds.TabIndex = 4;
            this.gvCmpds.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvCmpds_CellValidated);
            this.gvCmpds.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.gvCmpds_CellValidating);
            this.gvCmpds.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvCmpds_CellEndEdit);
            this.gvCmpds.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.gvCmpds_EditingControlShowing);
            this.gvCmpds.SelectionChanged += new System.EventHandler(this.gvCmpds_SelectionChanged);
            // 
            // ccpdCmpdName
            // 
            this.ccpdCmpdName.HeaderText = "CmpdName";
            this.ccpdCmpdName.Name = "ccpdCmpdName";
            this.ccpdCmpdName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ccpdRetainT
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            dataGridViewCellStyle8.Format = "0.000";
            this.ccpdRetainT.DefaultCellStyle = dataGridViewCellStyle8;
            this.ccpdRetainT.HeaderText = "RetainT";
            this.ccpdRetainT.Name = "ccpdRetainT";
            this.ccpdRetainT.ReadOnly = true;
            this.ccpdRetainT.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ccpdRetainT.Width = 80;
            // 
            // ccpdTimeWidth
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.Format = "0.00";
            this.ccpdTimeWidth.DefaultCellStyle = dataGridViewCellStyle10;
            this.ccpdTimeWidth.HeaderText = "TimeWidth";
            this.ccpdTimeWidth.Name = "ccpdTimeWidth";
            this.ccpdTimeWidth.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ccpdTimeWidth.Width = 80;
            // 
            // ccpdInternal
            // 
            this.ccpdInternal.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.ccpdInternal.HeaderText = "Internal";
            this.ccpdInternal.Name = "ccpdInternal";
            this.ccpdInternal.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // ccpdInternalAmt
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.Format = "0.000";
            this.ccpdInternalAmt.DefaultCellStyle = dataGridViewCellStyle11;
            this.ccpdInternalAmt.HeaderText = "InternalAmt";
            this.ccpdInternalAmt.Name = "ccpdInternalAmt";
            this.ccpdInternalAmt.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ccpdFreeFractor
            // 
            this.ccpdFreeFractor.HeaderText = "FreeFractor";
            this.ccpdFreeFractor.Name = "ccpdFreeFractor";
            this.ccpdFreeFractor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ccpdRecsNum
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ccpdRecsNum.DefaultCellStyle = dataGridViewCellStyle12;
            this.ccpdRecsNum.HeaderText = "RecsNum";
            this.ccpdRecsNum.Name = "ccpdRecsNum";
            this.ccpdRecsNum.ReadOnly = true;
            this.ccpdRecsNum.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ccpdRecsNum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cmsCmpds
            // 
            this.cmsCmpds.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miDeleteCmpds,
            this.toolStripSeparator1,
            this.miClearLevels});
            this.cmsCmpds.Name = "cmsCmpds";
            this.cmsCmpds.Size = new System.Drawing.Size(155, 54);
            // 
            // miDeleteCmpds
            // 
            this.miDeleteCmpds.Name = "miDeleteCmpds";
            this.miDeleteCmpds.Size = new System.Drawing.Size(154, 22);
            this.miDeleteCmpds.Text = "DeleteCmpds";
            this.miDeleteCmpds.Click += new System.EventHandler(this.miCmpds_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(151, 6);
            // 
            // miClearLevels
            // 
            this.miClearLevels.Name = "miClearLevels";
            this.miClearLevels.Size = new System.Drawing.Size(154, 22);
            this.miClearLevels.Text = "ClearLevels";
            this.miClearLevels.Click += new System.EventHandler(this.miCmpds_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.panel1.Controls.Add(this.tcCompound);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 254);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.panel1.Size = new System.Drawing.Size(756, 333);
            this.panel1.TabIndex = 9;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pnlCmpdsAmt);
            this.panel2.Controls.Add(this.gvCmpds);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(756, 246);
            this.panel2.TabIndex = 10;
            // 
            // pnlCmpdsAmt
            // 
            this.pnlCmpdsAmt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCmpdsAmt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlCmpdsAmt.Controls.Add(this.tbRepeatN);
            this.pnlCmpdsAmt.Controls.Add(this.lbRepeatN);
            this.pnlCmpdsAmt.Controls.Add(this.gvCmpdsAmt);
            this.pnlCmpdsAmt.Controls.Add(this.btnCmpdAmtCancel);
            this.pnlCmpdsAmt.Controls.Add(this.btnCmpdAmtOK);
            this.pnlCmpdsAmt.Location = new System.Drawing.Point(235, 70);
            this.pnlCmpdsAmt.Name = "pnlCmpdsAmt";
            this.pnlCmpdsAmt.Padding = new System.Windows.Forms.Padding(3);
            this.pnlCmpdsAmt.Size = new System.Drawing.Size(338, 389);
            this.pnlCmpdsAmt.TabIndex = 15;
            this.pnlCmpdsAmt.Visible = false;
            // 
            // tbRepeatN
            // 
            this.tbRepeatN.Location = new System.Drawing.Point(81, 304);
            this.tbRepeatN.Name = "tbRepeatN";
            this.tbRepeatN.Size = new System.Drawing.Size(59, 22);
            this.tbRepeatN.TabIndex = 2;
            // 
            // lbRepeatN
            // 
            this.lbRepeatN.AutoSize = true;
            this.lbRepeatN.Location = new System.Drawing.Point(7, 307);
            this.lbRepeatN.Name = "lbRepeatN";
            this.lbRepeatN.Size = new System.Drawing.Size(54, 14);
            this.lbRepeatN.TabIndex = 1;
            this.lbRepeatN.Text = "RepeatN";
            // 
            // gvCmpdsAmt
            // 
            this.gvCmpdsAmt.AllowUserToAddRows = false;
            this.gvCmpdsAmt.AllowUserToDeleteRows = false;
            this.gvCmpdsAmt.AllowUserToResizeRows = false;
            this.gvCmpdsAmt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvCmpdsAmt.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
            this.gvCmpdsAmt.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvCmpdsAmt.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ccaCmpdName,
            this.ccaAmount});
            this.gvCmpdsAmt.Dock = System.Windows.Forms.DockStyle.Top;
            this.gvCmpdsAmt.Location = new System.Drawing.Point(3, 3);
            this.gvCmpdsAmt.Name = "gvCmpdsAmt";
            this.gvCmpdsAmt.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvCmpdsAmt.RowTemplate.Height = 23;
            this.gvCmpdsAmt.ShowCellToolTips = false;
            this.gvCmpdsAmt.Size = new System.Drawing.Size(328, 296);
            this.gvCmpdsAmt.TabIndex = 0;
            // 
            // ccaCmpdName
            // 
            this.ccaCmpdName.HeaderText = "CmpdName";
            this.ccaCmpdName.Name = "ccaCmpdName";
            this.ccaCmpdName.ReadOnly = true;
            this.ccaCmpdName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ccaCmpdName.Width = 150;
            // 
            // ccaAmount
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.Format = "0.000";
            this.ccaAmount.DefaultCellStyle = dataGridViewCellStyle9;
            this.ccaAmount.HeaderText = "Amount";
            this.ccaAmount.Name = "ccaAmount";
            this.ccaAmount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnCmpdAmtCancel
            // 
            this.btnCmpdAmtCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCmpdAmtCancel.Location = new System.Drawing.Point(81, 343);
            this.btnCmpdAmtCancel.Name = "btnCmpdAmtCancel";
            this.btnCmpdAmtCancel.Size = new System.Drawing.Size(87, 27);
            this.btnCmpdAmtCancel.TabIndex = 0;
            this.btnCmpdAmtCancel.Text = "取消";
            this.btnCmpdAmtCancel.UseVisualStyleBackColor = true;
            this.btnCmpdAmtCancel.Click += new System.EventHandler(this.btnCalib_Click);
            // 
            // btnCmpdAmtOK
            // 
            this.btnCmpdAmtOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCmpdAmtOK.Location = new System.Drawing.Point(202, 343);
            this.btnCmpdAmtOK.Name = "btnCmpdAmtOK";
            this.btnCmpdAmtOK.Size = new System.Drawing.Size(87, 27);
            this.btnCmpdAmtOK.TabIndex = 0;
            this.btnCmpdAmtOK.Text = "确定";
            this.btnCmpdAmtOK.UseVisualStyleBackColor = true;
            this.btnCmpdAmtOK.Click += new System.EventHandler(this.btnCalib_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbAddLevel);
            this.panel3.Controls.Add(this.rbMakeCmpds);
            this.panel3.Controls.Add(this.cbRespStyle);
            this.panel3.Controls.Add(this.cbAmtStyle);
            this.panel3.Controls.Add(this.tbAmtUnit);
            this.panel3.Controls.Add(this.lbAmtStyle);
            this.panel3.Controls.Add(this.lbAmtUnit);
            this.panel3.Controls.Add(this.lbRespStyle);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(579, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(177, 246);
            this.panel3.TabIndex = 0;
            // 
            // rbAddLevel
            // 
            this.rbAddLevel.AutoSize = true;
            this.rbAddLevel.Location = new System.Drawing.Point(49, 125);
            this.rbAddLevel.Name = "rbAddLevel";
            this.rbAddLevel.Size = new System.Drawing.Size(75, 18);
            this.rbAddLevel.TabIndex = 7;
            this.rbAddLevel.Text = "AddLevel";
            this.rbAddLevel.UseVisualStyleBackColor = true;
            this.rbAddLevel.CheckedChanged += new System.EventHandler(this.rbCmpds_CheckedChanged);
            // 
            // rbMakeCmpds
            // 
            this.rbMakeCmpds.AutoSize = true;
            this.rbMakeCmpds.Checked = true;
            this.rbMakeCmpds.Location = new System.Drawing.Point(49, 101);
            this.rbMakeCmpds.Name = "rbMakeCmpds";
            this.rbMakeCmpds.Size = new System.Drawing.Size(89, 18);
            this.rbMakeCmpds.TabIndex = 7;
            this.rbMakeCmpds.TabStop = true;
            this.rbMakeCmpds.Text = "MakeCmpds";
            this.rbMakeCmpds.UseVisualStyleBackColor = true;
            this.rbMakeCmpds.CheckedChanged += new System.EventHandler(this.rbCmpds_CheckedChanged);
            // 
            // cbRespStyle
            // 
            this.cbRespStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRespStyle.FormattingEnabled = true;
            this.cbRespStyle.Location = new System.Drawing.Point(70, 8);
            this.cbRespStyle.Name = "cbRespStyle";
            this.cbRespStyle.Size = new System.Drawing.Size(98, 22);
            this.cbRespStyle.TabIndex = 6;
            this.cbRespStyle.SelectionChangeCommitted += new System.EventHandler(this.CalibAttr_ChangeCommitted);
            // 
            // cbAmtStyle
            // 
            this.cbAmtStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAmtStyle.FormattingEnabled = true;
            this.cbAmtStyle.Location = new System.Drawing.Point(70, 33);
            this.cbAmtStyle.Name = "cbAmtStyle";
            this.cbAmtStyle.Size = new System.Drawing.Size(98, 22);
            this.cbAmtStyle.TabIndex = 5;
            this.cbAmtStyle.SelectionChangeCommitted += new System.EventHandler(this.CalibAttr_ChangeCommitted);
            // 
            // tbAmtUnit
            // 
            this.tbAmtUnit.Location = new System.Drawing.Point(69, 61);
            this.tbAmtUnit.Name = "tbAmtUnit";
            this.tbAmtUnit.Size = new System.Drawing.Size(82, 22);
            this.tbAmtUnit.TabIndex = 4;
            this.tbAmtUnit.Text = "mg/mL";
            this.tbAmtUnit.TextChanged += new System.EventHandler(this.CalibAttr_ChangeCommitted);
            // 
            // lbAmtStyle
            // 
            this.lbAmtStyle.AutoSize = true;
            this.lbAmtStyle.Location = new System.Drawing.Point(9, 37);
            this.lbAmtStyle.Name = "lbAmtStyle";
            this.lbAmtStyle.Size = new System.Drawing.Size(57, 14);
            this.lbAmtStyle.TabIndex = 3;
            this.lbAmtStyle.Text = "AmtStyle";
            // 
            // lbAmtUnit
            // 
            this.lbAmtUnit.AutoSize = true;
            this.lbAmtUnit.Location = new System.Drawing.Point(9, 64);
            this.lbAmtUnit.Name = "lbAmtUnit";
            this.lbAmtUnit.Size = new System.Drawing.Size(52, 14);
            this.lbAmtUnit.TabIndex = 3;
            this.lbAmtUnit.Text = "AmtUnit";
            // 
            // lbRespStyle
            // 
            this.lbRespStyle.AutoSize = true;
            this.lbRespStyle.Location = new System.Drawing.Point(9, 12);
            this.lbRespStyle.Name = "lbRespStyle";
            this.lbRespStyle.Size = new System.Drawing.Size(60, 14);
            this.lbRespStyle.TabIndex = 3;
            this.lbRespStyle.Text = "RespStyle";
            // 
            // CompoundsUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panel2);
            this.Name = "CompoundsUC";
            this.Size = new System.Drawing.Size(756, 587);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.splitter2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.btnAdopt, 0);
            this.tcCompound.ResumeLayout(false);
            this.tpStandChrom.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.gbCalibrate.ResumeLayout(false);
            this.gbCalibrate.PerformLayout();
            this.gbCmpds.ResumeLayout(false);
            this.tpCalibFunc.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbFunc)).EndInit();
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvCalibLevels)).EndInit();
            this.panel5.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpFuncAttrib.ResumeLayout(false);
            this.tpFuncAttrib.PerformLayout();
            this.tpRepeatN.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvLevelDots)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCmpds)).EndInit();
            this.cmsCmpds.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlCmpdsAmt.ResumeLayout(false);
            this.pnlCmpdsAmt.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvCmpdsAmt)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
