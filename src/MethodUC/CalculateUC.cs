/*
 * Provides the settings page for a method's calculation options, moving values between the form's
 * controls and the `D` data of a `Calculate` part. `Refresh(true)` loads the controls from `D` and
 * `Refresh(false)` writes them back. Picking a criterion radio button applies preset widths and
 * formulas and locks those groups unless Custom is chosen. Each of the four custom-column labels
 * holds its `CusCalcu` in `Tag`. Clicking a label opens `pnlCustom` as a modal-like editor: the
 * header and formula typed there are written straight into that object and shown again on the
 * label.
 */
#region U2000 using
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using U2000;
using U2000.analysis;
using U2000.calibrate;
#endregion

namespace Common.MethodUC
{
    public class CalculateUC : mPartUC
    {
        static txtCalculate Txt { get { return Txts.Calculate; } }
        /// <summary>
        /// The four custom-column labels in slot order; `lbCusText` uses a label's index here to
        /// build its default caption, and `lbCusRead` uses it to pick the matching entry of
        /// `CusCalcus`.
        /// </summary>
        Label[] lbCustoms;
        public CalculateUC()
        {
            InitializeComponent();
            // Moves the editor panel from its designer position to (200, 0) so it sits over the
            // page when it is shown.
            pnlCustom.Location = new Point(200, 0);
            Gbl.InitGv(gvCmpds, gvCustomMarks);

            part = new Calculate();

            // Each clear button's `Tag` points to its label, and each label's `Tag` later gets its
            // `CusCalcu`, so a click follows button → label → data.
            lbCustoms = new Label[4];
            btnClearCus1.Tag = lbCustoms[0] = lbCustom1;
            btnClearCus2.Tag = lbCustoms[1] = lbCustom2;
            btnClearCus3.Tag = lbCustoms[2] = lbCustom3;
            btnClearCus4.Tag = lbCustoms[3] = lbCustom4;

            btnClearCus1.Image = btnClearCus2.Image = btnClearCus3.Image = btnClearCus4.Image = Imgs.Common.Delete;

            #region Criterion tab
            gbCriterion.Text = Txt.Criterion;

            rbChina.Text = Txt.China;
            rbEurope.Text = Txt.Europe;
            rbJapan.Text = Txt.Japan;
            rbCustom.Text = Txt.Custom;

            gbPeakWidth.Text = Txt.Width;
            rbwsGeneral.Text = Txt.General;
            rbwsTangent.Text = Txt.Tangent;
            lbHeightPer.Text = label1.Text = Txt.HeightPer;

            gbEffciency.Text = Txts.ItgResult.Effciency;
            rbEffi0.Text = rbResol0.Text = Txt.Formula + "1";
            rbEffi1.Text = rbResol1.Text = Txt.Formula + "2";
            rbEffi2.Text = Txt.Formula + "3";

            gbResolution.Text = Txts.ItgResult.Resolution;
            #endregion

            #region UncalibPeak
            gbUncalibPeak.Text = Txt.UncalibPeak;
            lbUncalStyle.Text = Txt.UncalStyle;
            CompoundsUC.InitControl(cbUncalStyle, typeof(RespStyle));
            lbUncalFactor.Text = Txt.UncalFactor;
            lbAmt_Resp.Text = Txt.Amt_Resp;
            #endregion
            #region AmtScale
            cbUseAmtScale.Text = Txt.UseAmtScale;
            lbAmtScaleF.Text = Txt.AmtScaleF;
            lbNewUnit.Text = Txt.NewUnit;
            #endregion
            #region Custom4
            gbCustom4.Text = Txt.Custom4;

            lbCustom1.Text = Txt.Custom + "1";
            lbCustom2.Text = Txt.Custom + "2";
            lbCustom3.Text = Txt.Custom + "3";
            lbCustom4.Text = Txt.Custom + "4";

            lbColumn.Text = Txt.Column;
            lbFormula.Text = Txt.Formula;
            btnCmpdSelf.Text = Txt.CmpdSelf;
            clmCmpdName.HeaderText = Txts.Compounds.CmpdName;
            clmItem.HeaderText = Txt.Item;
            clmMark.HeaderText = Txt.Mark;

            // Column 1 of each row is the token that `gvCustomMarks_CellMouseClick` inserts into
            // the formula; column 0 is only the caption the user sees.
            gvCustomMarks.Rows.Add(Txts.ItgResult.RetainTime + "[min]", "RtT");
            gvCustomMarks.Rows.Add(Txts.ItgResult.Area, "Ara");
            gvCustomMarks.Rows.Add(Txts.ItgResult.Height, "Hgt");
            gvCustomMarks.Rows.Add(Txts.ItgResult.Width + "[sec]", "Wth");
            gvCustomMarks.Rows.Add(Txts.ItgResult.HalfW + "[sec]", "HfW");
            gvCustomMarks.Rows.Add(Txts.ItgResult.Amount, "Amt");
            Gbl.gvSetRowNos(gvCustomMarks);

            btnCusOK.Text = Txts.Common.Ok;
            btnCusCancel.Text = Txts.Common.Cancel;
            #endregion
            #region Performance
            gbPerformance.Text = Txt.Performance;
            lbUnretainTime.Text = Txt.UnretainTime;
            lbColumnLength.Text = Txt.ColumnLength;
            #endregion
            #region ResultTable
            gbResultTable.Text = Txt.ResultTable;
            cbHideInternal.Text = Txt.HideInternal;
            rbDetectPeaks.Text = Txt.DetectPeaks;
            rbCalibPeaks.Text = Txt.CalibPeaks;
            rbByCompounds.Text = Txt.ByCompounds;
            #endregion
        }
        /// <summary>
        /// Every radio button in the group raises this event twice on a switch, once when it is
        /// cleared and once when it is set, so only the newly checked one goes on. For example,
        /// China selects efficiency Formula2, tangent width, resolution Formula2 and writes "40"
        /// into the tangent height box. Europe and Japan use general width with "10" and resolution
        /// Formula1, and differ only in efficiency (Formula1 against Formula3).
        /// </summary>
        private void rbCriteria_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (!rb.Checked) return;
            bool ok = true;
            if (rb == rbChina)
            {
                rbEffi1.Checked = rbwsTangent.Checked = ok;
                rbResol1.Checked = true;
                tbHeightPer1.Text = "40";
            }
            if (rb == rbEurope)
            {
                rbEffi0.Checked = rbwsGeneral.Checked = ok;
                rbResol0.Checked = true;
                tbHeightPer0.Text = "10";
            }
            if (rb == rbJapan)
            {
                rbEffi2.Checked = rbwsGeneral.Checked = ok;
                rbResol0.Checked = true;
                tbHeightPer0.Text = "10";
            }
            // Peak width, efficiency and resolution can be edited only under Custom; for the
            // presets `ok` becomes false and locks them after the preset values are set.
            gbResolution.Enabled = gbEffciency.Enabled = gbPeakWidth.Enabled = ok = rbCustom.Checked;
            gbCriterion.Text = Txt.Criterion + ": " + rb.Text;
        }
        /// <summary>
        /// The factor and unit boxes follow the checkbox. `Refresh` also calls this directly,
        /// because setting `Checked` to the value it already has raises no event.
        /// </summary>
        private void cbUseAmtScale_CheckedChanged(object sender, EventArgs e)
        {
            tbAmtScaleF.Enabled = tbScaleUnit.Enabled = cbUseAmtScale.Checked;
        }
        /// <summary>
        /// `CusCalcu` is used with `as`, so it is a reference type, and clearing it changes the
        /// object held in `D.CusCalcus` at once, without waiting for `Refresh(false)`. With both
        /// fields empty, `lbCusText` returns the label to its "Custom n" caption.
        /// </summary>
        private void btnClearCus_Click(object sender, EventArgs e)
        {
            Label label = (sender as Button).Tag as Label;
            CusCalcu cus = label.Tag as CusCalcu;
            cus.header = cus.formula = "";
            lbCusText(label, cus);
        }
        /// <summary>
        /// Fills the compound list from the method's compounds, or from `CurNames` when the method
        /// has none. For example, 0 compounds and 3 current names give 3 rows. It then loads the
        /// clicked label's header and formula into the editor. `pnlCustom.Tag` keeps the data
        /// object and `btnCusOK.Tag` keeps the label, so OK knows what to update.
        /// </summary>
        private void lbCustoms_Click(object sender, EventArgs e)
        {
            Calculate calcu = ptFmMtd as Calculate;
            List<Cmpd> cs = calcu.method.Compounds.D.List;
            gvCmpds.RowCount = cs.Count;
            for (int i = 0; i < gvCmpds.RowCount; i++)
                gvCmpds.Rows[i].Cells[0].Value = cs[i].name;
            if (gvCmpds.RowCount == 0)
            {
                gvCmpds.RowCount = calcu.CurNames.Count;
                for (int i = 0; i < gvCmpds.RowCount; i++)
                    gvCmpds.Rows[i].Cells[0].Value = calcu.CurNames[i];
            }
            Gbl.gvSetRowNos(gvCmpds);

            // Starts every edit with no compound selected, so marks are first inserted without a
            // compound prefix.
            btnCmpdSelf_Click(null, null);
            gvCustomMarks.ClearSelection();
            CusCalcu cus = (sender as Label).Tag as CusCalcu;
            tbHeader.Text = cus.header;
            tbFormula.Text = cus.formula;
            pnlCustom.Tag = cus;

            btnCusOK.Tag = sender;
            pnlCustom.Visible = true;
            // Disables every direct child, including `pnlCustom` itself, which is why the panel is
            // enabled again afterwards; controls nested inside the group boxes keep their own
            // `Enabled` state.
            for (int i = 0; i < Controls.Count; i++)
                Controls[i].Enabled = false;
            pnlCustom.Enabled = true;
        }
        /// <summary>
        /// Closes the editor without saving and enables all direct children again. OK also ends by
        /// calling this method.
        /// </summary>
        private void btnCusCancel_Click(object sender, EventArgs e)
        {
            pnlCustom.Visible = false;

            for (int i = 0; i < Controls.Count; i++)
                Controls[i].Enabled = true;
        }
        private void btnCusOK_Click(object sender, EventArgs e)
        {
            // Trims both fields before storing them, so input made only of spaces counts as empty
            // and gives the default caption.
            CusCalcu cus = pnlCustom.Tag as CusCalcu;
            cus.header = tbHeader.Text.Trim();
            cus.formula = tbFormula.Text.Trim();

            Label lb = btnCusOK.Tag as Label;
            lbCusText(lb, cus);

            btnCusCancel_Click(null, null);
        }
        /// <summary>
        /// Shared by the operator, bracket and √ buttons; the button's text is inserted into the
        /// formula as it is.
        /// </summary>
        private void bbuttons_Click(object sender, EventArgs e)
        {
            rr_text((sender as Button).Text);
        }
        private void btnCmpdSelf_Click(object sender, EventArgs e)
        {
            gvCmpds.ClearSelection();
            gbItem.Text = btnCmpdSelf.Text;
            CurCmpd = "";
        }
        /// <summary>
        /// Name of the compound picked in `gvCmpds`, or empty when the marks refer to the compound
        /// itself; it becomes the prefix of the inserted marks.
        /// </summary>
        string CurCmpd;
        private void gvCmpds_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A negative index means a header cell was clicked, which is ignored. The name is read
            // from `CurrentRow`, which the click has already moved to.
            if (e.ColumnIndex < 0 || e.RowIndex < 0) return;
            gbItem.Text = Txt.Compound + ": " + (CurCmpd = gvCmpds.CurrentRow.Cells[0].Value as string);
        }
        /// <summary>
        /// Builds the token from the current compound and the mark. For example, with `CurCmpd` "X"
        /// a click on the Area row inserts "X.Ara", and with no compound it inserts just "Ara".
        /// </summary>
        private void gvCustomMarks_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            int row = e.RowIndex;
            if (e.ColumnIndex < 0 || row < 0) return;
            string s = CurCmpd;
            if (!string.IsNullOrEmpty(s)) s += ".";
            rr_text(s + (string)gvCustomMarks.Rows[row].Cells[1].Value);
        }
        /// <summary>
        /// Replaces the current selection in the formula box with the text, or inserts it at the
        /// caret, then puts the caret at the end. Focus is given back because clicking a button or
        /// grid takes it away.
        /// </summary>
        private void rr_text(string text)
        {
            tbFormula.SelectedText = text;
            tbFormula.Focus();
            tbFormula.Select(tbFormula.Text.Length, 0);
        }
        /// <summary>
        /// Does nothing and returns false when the base refresh declines. Otherwise `read` chooses
        /// the direction: true copies `D` into the controls, false parses the controls back into
        /// `D`.
        /// </summary>
        protected override bool Refresh(bool read)
        {
            if (!base.Refresh(read)) return false;

            Calculate calcu = part as Calculate;

            if (read)
            {
                // The criterion is set first: its change handler applies the preset values, and
                // the stored width, efficiency and resolution settings below then overwrite them.
                // If these lines were moved after the others, loading would show the preset values
                // in place of the saved ones.
                switch (calcu.D.Criteria)
                {
                    case CalcuCriteria.China:
                        rbChina.Checked = true;
                        break;
                    case CalcuCriteria.Europe:
                        rbEurope.Checked = true;
                        break;
                    case CalcuCriteria.Japan:
                        rbJapan.Checked = true;
                        break;
                    case CalcuCriteria.Custom:
                        rbCustom.Checked = true;
                        break;
                }
                rbwsGeneral.Checked = (calcu.D.WidthStyle == WidthStyle.General);
                tbHeightPer0.Text = calcu.D.Width0.ToString();
                rbwsTangent.Checked = (calcu.D.WidthStyle == WidthStyle.Tangent);
                tbHeightPer1.Text = calcu.D.Width1.ToString();

                rbEffi0.Checked = (calcu.D.EfficiencyStyle == EfficiencyStyle.Formula1);
                rbEffi1.Checked = (calcu.D.EfficiencyStyle == EfficiencyStyle.Formula2);
                rbEffi2.Checked = (calcu.D.EfficiencyStyle == EfficiencyStyle.Formula3);

                rbResol0.Checked = (calcu.D.ResolutionStyle == ResolutionStyle.Formula1);
                rbResol1.Checked = (calcu.D.ResolutionStyle == ResolutionStyle.Formula2);

                // Relies on the combo's item index equalling the numeric value of `RespStyle`; the
                // save below casts it back the same way.
                cbUncalStyle.SelectedIndex = (int)calcu.D.UncalStyle;
                tbUncalFactor.Text = calcu.D.UncalFactor.ToString();

                cbUseAmtScale.Checked = calcu.D.UseAmtScale;
                cbUseAmtScale_CheckedChanged(null, null);
                tbAmtScaleF.Text = calcu.D.AmtScaleF.ToString();
                tbScaleUnit.Text = calcu.D.ScaleUnit;

                tbUnretainT.Text = calcu.D.UnretainT.ToString();
                tbColumnLength.Text = calcu.D.ColumnL.ToString();

                cbHideInternal.Checked = calcu.D.HideInternal;
                rbDetectPeaks.Checked = (calcu.D.ResultStyle == ResultStyle.DetectPeaks);
                rbCalibPeaks.Checked = (calcu.D.ResultStyle == ResultStyle.CalibPeaks);
                rbByCompounds.Checked = (calcu.D.ResultStyle == ResultStyle.ByCompounds);

                // Links each label to its stored `CusCalcu` and refreshes its caption; `CusCalcus`
                // must have at least four entries.
                for (int i = 0; i < lbCustoms.Length; i++) lbCusRead(calcu, i);
            }
            else
            {
                // Any state where no preset radio button is checked is saved as Custom.
                calcu.D.Criteria = rbChina.Checked ? CalcuCriteria.China :
                    (rbEurope.Checked ? CalcuCriteria.Europe : (rbJapan.Checked ? CalcuCriteria.Japan : CalcuCriteria.Custom));
                if (rbwsGeneral.Checked) calcu.D.WidthStyle = WidthStyle.General;
                if (rbwsTangent.Checked) calcu.D.WidthStyle = WidthStyle.Tangent;
                // `float.Parse` throws on empty or non-numeric text and uses the current culture's
                // decimal separator, so an invalid entry stops the save at that field.
                calcu.D.Width0 = float.Parse(tbHeightPer0.Text.Trim());
                calcu.D.Width1 = float.Parse(tbHeightPer1.Text.Trim());

                // If none of these radio buttons is checked, the style in `D` keeps its previous
                // value.
                if (rbEffi0.Checked) calcu.D.EfficiencyStyle = EfficiencyStyle.Formula1;
                if (rbEffi1.Checked) calcu.D.EfficiencyStyle = EfficiencyStyle.Formula2;
                if (rbEffi2.Checked) calcu.D.EfficiencyStyle = EfficiencyStyle.Formula3;

                if (rbResol0.Checked) calcu.D.ResolutionStyle = ResolutionStyle.Formula1;
                if (rbResol1.Checked) calcu.D.ResolutionStyle = ResolutionStyle.Formula2;

                calcu.D.UncalStyle = (RespStyle)cbUncalStyle.SelectedIndex;
                calcu.D.UncalFactor = float.Parse(tbUncalFactor.Text.Trim());

                calcu.D.UseAmtScale = cbUseAmtScale.Checked;
                calcu.D.AmtScaleF = float.Parse(tbAmtScaleF.Text.Trim());
                calcu.D.ScaleUnit = tbScaleUnit.Text.Trim();

                calcu.D.UnretainT = float.Parse(tbUnretainT.Text.Trim());
                calcu.D.ColumnL = float.Parse(tbColumnLength.Text.Trim());

                calcu.D.HideInternal = cbHideInternal.Checked;
                if (rbDetectPeaks.Checked) calcu.D.ResultStyle = ResultStyle.DetectPeaks;
                if (rbCalibPeaks.Checked) calcu.D.ResultStyle = ResultStyle.CalibPeaks;
                if (rbByCompounds.Checked) calcu.D.ResultStyle = ResultStyle.ByCompounds;
            }
            return true;
        }
        private void lbCusRead(Calculate calcu, int i)
        {
            CusCalcu cus = calcu.D.CusCalcus[i];
            lbCustoms[i].Tag = cus;
            lbCusText(lbCustoms[i], cus);
        }
        /// <summary>
        /// Shows the header and formula on two lines when either one is set, so a formula without a
        /// header starts with an empty line. When both are empty it falls back to "Custom" plus the
        /// slot number; for example, `lbCustom3` has index 2 and shows "Custom3".
        /// </summary>
        private void lbCusText(Label label, CusCalcu cc)
        {
            int i = Array.IndexOf(lbCustoms, label);
            label.Text = (!string.IsNullOrEmpty(cc.header) || !string.IsNullOrEmpty(cc.formula)) ?
                cc.header + "\n" + cc.formula : Txt.Custom + (i + 1);
        }
        #region Designer
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// `btnAdopt` is not declared in this class and comes from `mPartUC`; here it is only
        /// placed and brought to the front. Formula2 is checked by default for both efficiency and
        /// resolution until `Refresh` loads stored values.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculateUC));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gbCriterion = new System.Windows.Forms.GroupBox();
            this.rbCustom = new System.Windows.Forms.RadioButton();
            this.rbJapan = new System.Windows.Forms.RadioButton();
            this.rbEurope = new System.Windows.Forms.RadioButton();
            this.rbChina = new System.Windows.Forms.RadioButton();
            this.gbResolution = new System.Windows.Forms.GroupBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.rbResol0 = new System.Windows.Forms.RadioButton();
            this.rbResol1 = new System.Windows.Forms.RadioButton();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.gbEffciency = new System.Windows.Forms.GroupBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pbEffi1 = new System.Windows.Forms.PictureBox();
            this.rbEffi2 = new System.Windows.Forms.RadioButton();
            this.pbEffi0 = new System.Windows.Forms.PictureBox();
            this.rbEffi0 = new System.Windows.Forms.RadioButton();
            this.rbEffi1 = new System.Windows.Forms.RadioButton();
            this.gbPeakWidth = new System.Windows.Forms.GroupBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.rbwsTangent = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tbHeightPer1 = new System.Windows.Forms.TextBox();
            this.rbwsGeneral = new System.Windows.Forms.RadioButton();
            this.tbHeightPer0 = new System.Windows.Forms.TextBox();
            this.lbHeightPer = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbScaleUnit = new System.Windows.Forms.TextBox();
            this.cbUseAmtScale = new System.Windows.Forms.CheckBox();
            this.lbNewUnit = new System.Windows.Forms.Label();
            this.tbAmtScaleF = new System.Windows.Forms.TextBox();
            this.lbAmtScaleF = new System.Windows.Forms.Label();
            this.gbResultTable = new System.Windows.Forms.GroupBox();
            this.rbByCompounds = new System.Windows.Forms.RadioButton();
            this.rbCalibPeaks = new System.Windows.Forms.RadioButton();
            this.rbDetectPeaks = new System.Windows.Forms.RadioButton();
            this.cbHideInternal = new System.Windows.Forms.CheckBox();
            this.gbUncalibPeak = new System.Windows.Forms.GroupBox();
            this.tbUncalFactor = new System.Windows.Forms.TextBox();
            this.cbUncalStyle = new System.Windows.Forms.ComboBox();
            this.lbAmt_Resp = new System.Windows.Forms.Label();
            this.lbUncalFactor = new System.Windows.Forms.Label();
            this.lbUncalStyle = new System.Windows.Forms.Label();
            this.gbPerformance = new System.Windows.Forms.GroupBox();
            this.tbUnretainT = new System.Windows.Forms.TextBox();
            this.lbUnretainTime = new System.Windows.Forms.Label();
            this.tbColumnLength = new System.Windows.Forms.TextBox();
            this.lbColumnLength = new System.Windows.Forms.Label();
            this.gbCustom4 = new System.Windows.Forms.GroupBox();
            this.lbCustom4 = new System.Windows.Forms.Label();
            this.btnClearCus4 = new System.Windows.Forms.Button();
            this.lbCustom3 = new System.Windows.Forms.Label();
            this.btnClearCus3 = new System.Windows.Forms.Button();
            this.lbCustom2 = new System.Windows.Forms.Label();
            this.btnClearCus2 = new System.Windows.Forms.Button();
            this.lbCustom1 = new System.Windows.Forms.Label();
            this.btnClearCus1 = new System.Windows.Forms.Button();
            this.pnlCustom = new System.Windows.Forms.Panel();
            this.btnSqrt = new System.Windows.Forms.Button();
            this.gvCmpds = new System.Windows.Forms.DataGridView();
            this.clmCmpdName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnCusOK = new System.Windows.Forms.Button();
            this.btnCusCancel = new System.Windows.Forms.Button();
            this.btnCmpdSelf = new System.Windows.Forms.Button();
            this.gbItem = new System.Windows.Forms.GroupBox();
            this.gvCustomMarks = new System.Windows.Forms.DataGridView();
            this.clmItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmMark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnRight = new System.Windows.Forms.Button();
            this.btnLeft = new System.Windows.Forms.Button();
            this.btnDiv = new System.Windows.Forms.Button();
            this.btnMul = new System.Windows.Forms.Button();
            this.btnSub = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.tbFormula = new System.Windows.Forms.TextBox();
            this.lbFormula = new System.Windows.Forms.Label();
            this.tbHeader = new System.Windows.Forms.TextBox();
            this.lbColumn = new System.Windows.Forms.Label();
            this.gbCriterion.SuspendLayout();
            this.gbResolution.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            this.gbEffciency.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEffi1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEffi0)).BeginInit();
            this.gbPeakWidth.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.gbResultTable.SuspendLayout();
            this.gbUncalibPeak.SuspendLayout();
            this.gbPerformance.SuspendLayout();
            this.gbCustom4.SuspendLayout();
            this.pnlCustom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvCmpds)).BeginInit();
            this.gbItem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvCustomMarks)).BeginInit();
            this.SuspendLayout();
            // 
            // btnAdopt
            // 
            this.btnAdopt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdopt.Location = new System.Drawing.Point(578, 375);
            // 
            // gbCriterion
            // 
            this.gbCriterion.Controls.Add(this.rbCustom);
            this.gbCriterion.Controls.Add(this.rbJapan);
            this.gbCriterion.Controls.Add(this.rbEurope);
            this.gbCriterion.Controls.Add(this.rbChina);
            this.gbCriterion.Controls.Add(this.gbResolution);
            this.gbCriterion.Controls.Add(this.gbEffciency);
            this.gbCriterion.Controls.Add(this.gbPeakWidth);
            this.gbCriterion.Location = new System.Drawing.Point(12, 12);
            this.gbCriterion.Name = "gbCriterion";
            this.gbCriterion.Size = new System.Drawing.Size(395, 360);
            this.gbCriterion.TabIndex = 9;
            this.gbCriterion.TabStop = false;
            this.gbCriterion.Text = "Criterion";
            // 
            // rbCustom
            // 
            this.rbCustom.AutoSize = true;
            this.rbCustom.Location = new System.Drawing.Point(299, 133);
            this.rbCustom.Name = "rbCustom";
            this.rbCustom.Size = new System.Drawing.Size(66, 18);
            this.rbCustom.TabIndex = 20;
            this.rbCustom.TabStop = true;
            this.rbCustom.Text = "Custom";
            this.rbCustom.UseVisualStyleBackColor = true;
            this.rbCustom.CheckedChanged += new System.EventHandler(this.rbCriteria_CheckedChanged);
            // 
            // rbJapan
            // 
            this.rbJapan.AutoSize = true;
            this.rbJapan.Location = new System.Drawing.Point(299, 100);
            this.rbJapan.Name = "rbJapan";
            this.rbJapan.Size = new System.Drawing.Size(56, 18);
            this.rbJapan.TabIndex = 19;
            this.rbJapan.TabStop = true;
            this.rbJapan.Text = "Japan";
            this.rbJapan.UseVisualStyleBackColor = true;
            this.rbJapan.CheckedChanged += new System.EventHandler(this.rbCriteria_CheckedChanged);
            // 
            // rbEurope
            // 
            this.rbEurope.AutoSize = true;
            this.rbEurope.Location = new System.Drawing.Point(299, 67);
            this.rbEurope.Name = "rbEurope";
            this.rbEurope.Size = new System.Drawing.Size(64, 18);
            this.rbEurope.TabIndex = 18;
            this.rbEurope.TabStop = true;
            this.rbEurope.Text = "Europe";
            this.rbEurope.UseVisualStyleBackColor = true;
            this.rbEurope.CheckedChanged += new System.EventHandler(this.rbCriteria_CheckedChanged);
            // 
            // rbChina
            // 
            this.rbChina.AutoSize = true;
            this.rbChina.Location = new System.Drawing.Point(299, 35);
            this.rbChina.Name = "rbChina";
            this.rbChina.Size = new System.Drawing.Size(54, 18);
            this.rbChina.TabIndex = 17;
            this.rbChina.TabStop = true;
            this.rbChina.Text = "China";
            this.rbChina.UseVisualStyleBackColor = true;
            this.rbChina.CheckedChanged += new System.EventHandler(this.rbCriteria_CheckedChanged);
            // 
            // gbResolution
            // 
            this.gbResolution.Controls.Add(this.pictureBox5);
            this.gbResolution.Controls.Add(this.rbResol0);
            this.gbResolution.Controls.Add(this.rbResol1);
            this.gbResolution.Controls.Add(this.pictureBox6);
            this.gbResolution.Location = new System.Drawing.Point(7, 282);
            this.gbResolution.Name = "gbResolution";
            this.gbResolution.Size = new System.Drawing.Size(377, 72);
            this.gbResolution.TabIndex = 16;
            this.gbResolution.TabStop = false;
            this.gbResolution.Text = "Resolution";
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
            this.pictureBox5.Location = new System.Drawing.Point(268, 19);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(103, 45);
            this.pictureBox5.TabIndex = 4;
            this.pictureBox5.TabStop = false;
            // 
            // rbResol0
            // 
            this.rbResol0.AutoSize = true;
            this.rbResol0.Location = new System.Drawing.Point(11, 21);
            this.rbResol0.Name = "rbResol0";
            this.rbResol0.Size = new System.Drawing.Size(74, 18);
            this.rbResol0.TabIndex = 3;
            this.rbResol0.Text = "Formula1";
            this.rbResol0.UseVisualStyleBackColor = true;
            // 
            // rbResol1
            // 
            this.rbResol1.AutoSize = true;
            this.rbResol1.Checked = true;
            this.rbResol1.Location = new System.Drawing.Point(208, 21);
            this.rbResol1.Name = "rbResol1";
            this.rbResol1.Size = new System.Drawing.Size(74, 18);
            this.rbResol1.TabIndex = 2;
            this.rbResol1.TabStop = true;
            this.rbResol1.Text = "Formula2";
            this.rbResol1.UseVisualStyleBackColor = true;
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox6.Image")));
            this.pictureBox6.Location = new System.Drawing.Point(69, 19);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(130, 45);
            this.pictureBox6.TabIndex = 5;
            this.pictureBox6.TabStop = false;
            // 
            // gbEffciency
            // 
            this.gbEffciency.Controls.Add(this.pictureBox3);
            this.gbEffciency.Controls.Add(this.pbEffi1);
            this.gbEffciency.Controls.Add(this.rbEffi2);
            this.gbEffciency.Controls.Add(this.pbEffi0);
            this.gbEffciency.Controls.Add(this.rbEffi0);
            this.gbEffciency.Controls.Add(this.rbEffi1);
            this.gbEffciency.Location = new System.Drawing.Point(7, 176);
            this.gbEffciency.Name = "gbEffciency";
            this.gbEffciency.Size = new System.Drawing.Size(377, 100);
            this.gbEffciency.TabIndex = 15;
            this.gbEffciency.TabStop = false;
            this.gbEffciency.Text = "Effciency";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(263, 43);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(108, 50);
            this.pictureBox3.TabIndex = 1;
            this.pictureBox3.TabStop = false;
            // 
            // pbEffi1
            // 
            this.pbEffi1.Image = ((System.Drawing.Image)(resources.GetObject("pbEffi1.Image")));
            this.pbEffi1.Location = new System.Drawing.Point(145, 43);
            this.pbEffi1.Name = "pbEffi1";
            this.pbEffi1.Size = new System.Drawing.Size(101, 50);
            this.pbEffi1.TabIndex = 1;
            this.pbEffi1.TabStop = false;
            // 
            // rbEffi2
            // 
            this.rbEffi2.AutoSize = true;
            this.rbEffi2.Location = new System.Drawing.Point(279, 20);
            this.rbEffi2.Name = "rbEffi2";
            this.rbEffi2.Size = new System.Drawing.Size(74, 18);
            this.rbEffi2.TabIndex = 0;
            this.rbEffi2.Text = "Formula3";
            this.rbEffi2.UseVisualStyleBackColor = true;
            // 
            // pbEffi0
            // 
            this.pbEffi0.Image = ((System.Drawing.Image)(resources.GetObject("pbEffi0.Image")));
            this.pbEffi0.Location = new System.Drawing.Point(8, 43);
            this.pbEffi0.Name = "pbEffi0";
            this.pbEffi0.Size = new System.Drawing.Size(119, 50);
            this.pbEffi0.TabIndex = 1;
            this.pbEffi0.TabStop = false;
            // 
            // rbEffi0
            // 
            this.rbEffi0.AutoSize = true;
            this.rbEffi0.Location = new System.Drawing.Point(21, 20);
            this.rbEffi0.Name = "rbEffi0";
            this.rbEffi0.Size = new System.Drawing.Size(74, 18);
            this.rbEffi0.TabIndex = 0;
            this.rbEffi0.Text = "Formula1";
            this.rbEffi0.UseVisualStyleBackColor = true;
            // 
            // rbEffi1
            // 
            this.rbEffi1.AutoSize = true;
            this.rbEffi1.Checked = true;
            this.rbEffi1.Location = new System.Drawing.Point(156, 20);
            this.rbEffi1.Name = "rbEffi1";
            this.rbEffi1.Size = new System.Drawing.Size(74, 18);
            this.rbEffi1.TabIndex = 0;
            this.rbEffi1.TabStop = true;
            this.rbEffi1.Text = "Formula2";
            this.rbEffi1.UseVisualStyleBackColor = true;
            // 
            // gbPeakWidth
            // 
            this.gbPeakWidth.Controls.Add(this.pictureBox2);
            this.gbPeakWidth.Controls.Add(this.rbwsTangent);
            this.gbPeakWidth.Controls.Add(this.label1);
            this.gbPeakWidth.Controls.Add(this.pictureBox1);
            this.gbPeakWidth.Controls.Add(this.tbHeightPer1);
            this.gbPeakWidth.Controls.Add(this.rbwsGeneral);
            this.gbPeakWidth.Controls.Add(this.tbHeightPer0);
            this.gbPeakWidth.Controls.Add(this.lbHeightPer);
            this.gbPeakWidth.Location = new System.Drawing.Point(7, 21);
            this.gbPeakWidth.Name = "gbPeakWidth";
            this.gbPeakWidth.Size = new System.Drawing.Size(282, 149);
            this.gbPeakWidth.TabIndex = 14;
            this.gbPeakWidth.TabStop = false;
            this.gbPeakWidth.Text = "PeakWidth";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(139, 82);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(130, 60);
            this.pictureBox2.TabIndex = 4;
            this.pictureBox2.TabStop = false;
            // 
            // rbwsTangent
            // 
            this.rbwsTangent.AutoSize = true;
            this.rbwsTangent.Location = new System.Drawing.Point(21, 90);
            this.rbwsTangent.Name = "rbwsTangent";
            this.rbwsTangent.Size = new System.Drawing.Size(72, 18);
            this.rbwsTangent.TabIndex = 0;
            this.rbwsTangent.TabStop = true;
            this.rbwsTangent.Text = "Tangent";
            this.rbwsTangent.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 115);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 14);
            this.label1.TabIndex = 1;
            this.label1.Text = "HeightPer";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(139, 17);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(130, 60);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // tbHeightPer1
            // 
            this.tbHeightPer1.Location = new System.Drawing.Point(83, 112);
            this.tbHeightPer1.Name = "tbHeightPer1";
            this.tbHeightPer1.Size = new System.Drawing.Size(44, 22);
            this.tbHeightPer1.TabIndex = 2;
            // 
            // rbwsGeneral
            // 
            this.rbwsGeneral.AutoSize = true;
            this.rbwsGeneral.Location = new System.Drawing.Point(21, 22);
            this.rbwsGeneral.Name = "rbwsGeneral";
            this.rbwsGeneral.Size = new System.Drawing.Size(66, 18);
            this.rbwsGeneral.TabIndex = 0;
            this.rbwsGeneral.TabStop = true;
            this.rbwsGeneral.Text = "General";
            this.rbwsGeneral.UseVisualStyleBackColor = true;
            // 
            // tbHeightPer0
            // 
            this.tbHeightPer0.Location = new System.Drawing.Point(83, 45);
            this.tbHeightPer0.Name = "tbHeightPer0";
            this.tbHeightPer0.Size = new System.Drawing.Size(44, 22);
            this.tbHeightPer0.TabIndex = 2;
            // 
            // lbHeightPer
            // 
            this.lbHeightPer.AutoSize = true;
            this.lbHeightPer.Location = new System.Drawing.Point(21, 48);
            this.lbHeightPer.Name = "lbHeightPer";
            this.lbHeightPer.Size = new System.Drawing.Size(61, 14);
            this.lbHeightPer.TabIndex = 1;
            this.lbHeightPer.Text = "HeightPer";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbScaleUnit);
            this.groupBox2.Controls.Add(this.cbUseAmtScale);
            this.groupBox2.Controls.Add(this.lbNewUnit);
            this.groupBox2.Controls.Add(this.tbAmtScaleF);
            this.groupBox2.Controls.Add(this.lbAmtScaleF);
            this.groupBox2.Location = new System.Drawing.Point(260, 378);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(147, 82);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "                  ";
            // 
            // tbScaleUnit
            // 
            this.tbScaleUnit.Location = new System.Drawing.Point(69, 52);
            this.tbScaleUnit.Name = "tbScaleUnit";
            this.tbScaleUnit.Size = new System.Drawing.Size(67, 22);
            this.tbScaleUnit.TabIndex = 2;
            // 
            // cbUseAmtScale
            // 
            this.cbUseAmtScale.AutoSize = true;
            this.cbUseAmtScale.Location = new System.Drawing.Point(11, 0);
            this.cbUseAmtScale.Name = "cbUseAmtScale";
            this.cbUseAmtScale.Size = new System.Drawing.Size(97, 18);
            this.cbUseAmtScale.TabIndex = 0;
            this.cbUseAmtScale.Text = "UseAmtScale";
            this.cbUseAmtScale.UseVisualStyleBackColor = true;
            this.cbUseAmtScale.CheckedChanged += new System.EventHandler(this.cbUseAmtScale_CheckedChanged);
            // 
            // lbNewUnit
            // 
            this.lbNewUnit.AutoSize = true;
            this.lbNewUnit.Location = new System.Drawing.Point(8, 55);
            this.lbNewUnit.Name = "lbNewUnit";
            this.lbNewUnit.Size = new System.Drawing.Size(54, 14);
            this.lbNewUnit.TabIndex = 1;
            this.lbNewUnit.Text = "NewUnit";
            // 
            // tbAmtScaleF
            // 
            this.tbAmtScaleF.Location = new System.Drawing.Point(69, 25);
            this.tbAmtScaleF.Name = "tbAmtScaleF";
            this.tbAmtScaleF.Size = new System.Drawing.Size(67, 22);
            this.tbAmtScaleF.TabIndex = 2;
            // 
            // lbAmtScaleF
            // 
            this.lbAmtScaleF.AutoSize = true;
            this.lbAmtScaleF.Location = new System.Drawing.Point(8, 28);
            this.lbAmtScaleF.Name = "lbAmtScaleF";
            this.lbAmtScaleF.Size = new System.Drawing.Size(64, 14);
            this.lbAmtScaleF.TabIndex = 1;
            this.lbAmtScaleF.Text = "AmtScaleF";
            // 
            // gbResultTable
            // 
            this.gbResultTable.Controls.Add(this.rbByCompounds);
            this.gbResultTable.Controls.Add(this.rbCalibPeaks);
            this.gbResultTable.Controls.Add(this.rbDetectPeaks);
            this.gbResultTable.Controls.Add(this.cbHideInternal);
            this.gbResultTable.Location = new System.Drawing.Point(620, 227);
            this.gbResultTable.Name = "gbResultTable";
            this.gbResultTable.Size = new System.Drawing.Size(124, 114);
            this.gbResultTable.TabIndex = 1;
            this.gbResultTable.TabStop = false;
            this.gbResultTable.Text = "ResultTable";
            // 
            // rbByCompounds
            // 
            this.rbByCompounds.AutoSize = true;
            this.rbByCompounds.Location = new System.Drawing.Point(18, 86);
            this.rbByCompounds.Name = "rbByCompounds";
            this.rbByCompounds.Size = new System.Drawing.Size(102, 18);
            this.rbByCompounds.TabIndex = 1;
            this.rbByCompounds.TabStop = true;
            this.rbByCompounds.Text = "ByCompounds";
            this.rbByCompounds.UseVisualStyleBackColor = true;
            // 
            // rbCalibPeaks
            // 
            this.rbCalibPeaks.AutoSize = true;
            this.rbCalibPeaks.Location = new System.Drawing.Point(18, 64);
            this.rbCalibPeaks.Name = "rbCalibPeaks";
            this.rbCalibPeaks.Size = new System.Drawing.Size(80, 18);
            this.rbCalibPeaks.TabIndex = 1;
            this.rbCalibPeaks.TabStop = true;
            this.rbCalibPeaks.Text = "CalibPeaks";
            this.rbCalibPeaks.UseVisualStyleBackColor = true;
            // 
            // rbDetectPeaks
            // 
            this.rbDetectPeaks.AutoSize = true;
            this.rbDetectPeaks.Location = new System.Drawing.Point(18, 42);
            this.rbDetectPeaks.Name = "rbDetectPeaks";
            this.rbDetectPeaks.Size = new System.Drawing.Size(94, 18);
            this.rbDetectPeaks.TabIndex = 1;
            this.rbDetectPeaks.TabStop = true;
            this.rbDetectPeaks.Text = "DetectPeaks";
            this.rbDetectPeaks.UseVisualStyleBackColor = true;
            // 
            // cbHideInternal
            // 
            this.cbHideInternal.AutoSize = true;
            this.cbHideInternal.Location = new System.Drawing.Point(18, 21);
            this.cbHideInternal.Name = "cbHideInternal";
            this.cbHideInternal.Size = new System.Drawing.Size(92, 18);
            this.cbHideInternal.TabIndex = 0;
            this.cbHideInternal.Text = "HideInternal";
            this.cbHideInternal.UseVisualStyleBackColor = true;
            // 
            // gbUncalibPeak
            // 
            this.gbUncalibPeak.Controls.Add(this.tbUncalFactor);
            this.gbUncalibPeak.Controls.Add(this.cbUncalStyle);
            this.gbUncalibPeak.Controls.Add(this.lbAmt_Resp);
            this.gbUncalibPeak.Controls.Add(this.lbUncalFactor);
            this.gbUncalibPeak.Controls.Add(this.lbUncalStyle);
            this.gbUncalibPeak.Location = new System.Drawing.Point(12, 378);
            this.gbUncalibPeak.Name = "gbUncalibPeak";
            this.gbUncalibPeak.Size = new System.Drawing.Size(240, 82);
            this.gbUncalibPeak.TabIndex = 1;
            this.gbUncalibPeak.TabStop = false;
            this.gbUncalibPeak.Text = "UncalibPeak";
            // 
            // tbUncalFactor
            // 
            this.tbUncalFactor.Location = new System.Drawing.Point(90, 52);
            this.tbUncalFactor.Name = "tbUncalFactor";
            this.tbUncalFactor.Size = new System.Drawing.Size(67, 22);
            this.tbUncalFactor.TabIndex = 2;
            // 
            // cbUncalStyle
            // 
            this.cbUncalStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUncalStyle.FormattingEnabled = true;
            this.cbUncalStyle.Location = new System.Drawing.Point(101, 22);
            this.cbUncalStyle.Name = "cbUncalStyle";
            this.cbUncalStyle.Size = new System.Drawing.Size(77, 22);
            this.cbUncalStyle.TabIndex = 2;
            // 
            // lbAmt_Resp
            // 
            this.lbAmt_Resp.AutoSize = true;
            this.lbAmt_Resp.Location = new System.Drawing.Point(164, 56);
            this.lbAmt_Resp.Name = "lbAmt_Resp";
            this.lbAmt_Resp.Size = new System.Drawing.Size(63, 14);
            this.lbAmt_Resp.TabIndex = 1;
            this.lbAmt_Resp.Text = "Amt_Resp";
            // 
            // lbUncalFactor
            // 
            this.lbUncalFactor.AutoSize = true;
            this.lbUncalFactor.Location = new System.Drawing.Point(16, 56);
            this.lbUncalFactor.Name = "lbUncalFactor";
            this.lbUncalFactor.Size = new System.Drawing.Size(70, 14);
            this.lbUncalFactor.TabIndex = 1;
            this.lbUncalFactor.Text = "UncalFactor";
            // 
            // lbUncalStyle
            // 
            this.lbUncalStyle.AutoSize = true;
            this.lbUncalStyle.Location = new System.Drawing.Point(15, 26);
            this.lbUncalStyle.Name = "lbUncalStyle";
            this.lbUncalStyle.Size = new System.Drawing.Size(63, 14);
            this.lbUncalStyle.TabIndex = 1;
            this.lbUncalStyle.Text = "UncalStyle";
            // 
            // gbPerformance
            // 
            this.gbPerformance.Controls.Add(this.tbUnretainT);
            this.gbPerformance.Controls.Add(this.lbUnretainTime);
            this.gbPerformance.Controls.Add(this.tbColumnLength);
            this.gbPerformance.Controls.Add(this.lbColumnLength);
            this.gbPerformance.Location = new System.Drawing.Point(439, 231);
            this.gbPerformance.Name = "gbPerformance";
            this.gbPerformance.Size = new System.Drawing.Size(175, 82);
            this.gbPerformance.TabIndex = 11;
            this.gbPerformance.TabStop = false;
            this.gbPerformance.Text = "Performance";
            // 
            // tbUnretainT
            // 
            this.tbUnretainT.Location = new System.Drawing.Point(90, 22);
            this.tbUnretainT.Name = "tbUnretainT";
            this.tbUnretainT.Size = new System.Drawing.Size(67, 22);
            this.tbUnretainT.TabIndex = 8;
            // 
            // lbUnretainTime
            // 
            this.lbUnretainTime.AutoSize = true;
            this.lbUnretainTime.Location = new System.Drawing.Point(7, 26);
            this.lbUnretainTime.Name = "lbUnretainTime";
            this.lbUnretainTime.Size = new System.Drawing.Size(80, 14);
            this.lbUnretainTime.TabIndex = 5;
            this.lbUnretainTime.Text = "UnretainTime";
            // 
            // tbColumnLength
            // 
            this.tbColumnLength.Location = new System.Drawing.Point(90, 50);
            this.tbColumnLength.Name = "tbColumnLength";
            this.tbColumnLength.Size = new System.Drawing.Size(67, 22);
            this.tbColumnLength.TabIndex = 7;
            // 
            // lbColumnLength
            // 
            this.lbColumnLength.AutoSize = true;
            this.lbColumnLength.Location = new System.Drawing.Point(7, 54);
            this.lbColumnLength.Name = "lbColumnLength";
            this.lbColumnLength.Size = new System.Drawing.Size(86, 14);
            this.lbColumnLength.TabIndex = 6;
            this.lbColumnLength.Text = "ColumnLength";
            // 
            // gbCustom4
            // 
            this.gbCustom4.Controls.Add(this.lbCustom4);
            this.gbCustom4.Controls.Add(this.btnClearCus4);
            this.gbCustom4.Controls.Add(this.lbCustom3);
            this.gbCustom4.Controls.Add(this.btnClearCus3);
            this.gbCustom4.Controls.Add(this.lbCustom2);
            this.gbCustom4.Controls.Add(this.btnClearCus2);
            this.gbCustom4.Controls.Add(this.lbCustom1);
            this.gbCustom4.Controls.Add(this.btnClearCus1);
            this.gbCustom4.Location = new System.Drawing.Point(439, 12);
            this.gbCustom4.Name = "gbCustom4";
            this.gbCustom4.Size = new System.Drawing.Size(305, 209);
            this.gbCustom4.TabIndex = 12;
            this.gbCustom4.TabStop = false;
            this.gbCustom4.Text = "Custom4";
            // 
            // lbCustom4
            // 
            this.lbCustom4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbCustom4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbCustom4.Location = new System.Drawing.Point(48, 158);
            this.lbCustom4.Name = "lbCustom4";
            this.lbCustom4.Size = new System.Drawing.Size(248, 40);
            this.lbCustom4.TabIndex = 1;
            this.lbCustom4.Text = "Custom4";
            this.lbCustom4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbCustom4.Click += new System.EventHandler(this.lbCustoms_Click);
            // 
            // btnClearCus4
            // 
            this.btnClearCus4.Image = ((System.Drawing.Image)(resources.GetObject("btnClearCus4.Image")));
            this.btnClearCus4.Location = new System.Drawing.Point(9, 165);
            this.btnClearCus4.Name = "btnClearCus4";
            this.btnClearCus4.Size = new System.Drawing.Size(32, 28);
            this.btnClearCus4.TabIndex = 0;
            this.btnClearCus4.UseVisualStyleBackColor = true;
            this.btnClearCus4.Click += new System.EventHandler(this.btnClearCus_Click);
            // 
            // lbCustom3
            // 
            this.lbCustom3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbCustom3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbCustom3.Location = new System.Drawing.Point(48, 112);
            this.lbCustom3.Name = "lbCustom3";
            this.lbCustom3.Size = new System.Drawing.Size(248, 40);
            this.lbCustom3.TabIndex = 1;
            this.lbCustom3.Text = "Custom3";
            this.lbCustom3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbCustom3.Click += new System.EventHandler(this.lbCustoms_Click);
            // 
            // btnClearCus3
            // 
            this.btnClearCus3.Image = ((System.Drawing.Image)(resources.GetObject("btnClearCus3.Image")));
            this.btnClearCus3.Location = new System.Drawing.Point(9, 119);
            this.btnClearCus3.Name = "btnClearCus3";
            this.btnClearCus3.Size = new System.Drawing.Size(32, 28);
            this.btnClearCus3.TabIndex = 0;
            this.btnClearCus3.UseVisualStyleBackColor = true;
            this.btnClearCus3.Click += new System.EventHandler(this.btnClearCus_Click);
            // 
            // lbCustom2
            // 
            this.lbCustom2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbCustom2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbCustom2.Location = new System.Drawing.Point(48, 66);
            this.lbCustom2.Name = "lbCustom2";
            this.lbCustom2.Size = new System.Drawing.Size(248, 40);
            this.lbCustom2.TabIndex = 1;
            this.lbCustom2.Text = "Custom2";
            this.lbCustom2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbCustom2.Click += new System.EventHandler(this.lbCustoms_Click);
            // 
            // btnClearCus2
            // 
            this.btnClearCus2.Image = ((System.Drawing.Image)(resources.GetObject("btnClearCus2.Image")));
            this.btnClearCus2.Location = new System.Drawing.Point(9, 73);
            this.btnClearCus2.Name = "btnClearCus2";
            this.btnClearCus2.Size = new System.Drawing.Size(32, 28);
            this.btnClearCus2.TabIndex = 0;
            this.btnClearCus2.UseVisualStyleBackColor = true;
            this.btnClearCus2.Click += new System.EventHandler(this.btnClearCus_Click);
            // 
            // lbCustom1
            // 
            this.lbCustom1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbCustom1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbCustom1.Location = new System.Drawing.Point(48, 21);
            this.lbCustom1.Name = "lbCustom1";
            this.lbCustom1.Size = new System.Drawing.Size(248, 40);
            this.lbCustom1.TabIndex = 1;
            this.lbCustom1.Text = "Custom1";
            this.lbCustom1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbCustom1.Click += new System.EventHandler(this.lbCustoms_Click);
            // 
            // btnClearCus1
            // 
            this.btnClearCus1.Image = ((System.Drawing.Image)(resources.GetObject("btnClearCus1.Image")));
            this.btnClearCus1.Location = new System.Drawing.Point(9, 28);
            this.btnClearCus1.Name = "btnClearCus1";
            this.btnClearCus1.Size = new System.Drawing.Size(32, 28);
            this.btnClearCus1.TabIndex = 0;
            this.btnClearCus1.UseVisualStyleBackColor = true;
            this.btnClearCus1.Click += new System.EventHandler(this.btnClearCus_Click);
            // 
            // pnlCustom
            // 
            this.pnlCustom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlCustom.Controls.Add(this.btnSqrt);
            this.pnlCustom.Controls.Add(this.gvCmpds);
            this.pnlCustom.Controls.Add(this.btnCusOK);
            this.pnlCustom.Controls.Add(this.btnCusCancel);
            this.pnlCustom.Controls.Add(this.btnCmpdSelf);
            this.pnlCustom.Controls.Add(this.gbItem);
            this.pnlCustom.Controls.Add(this.btnRight);
            this.pnlCustom.Controls.Add(this.btnLeft);
            this.pnlCustom.Controls.Add(this.btnDiv);
            this.pnlCustom.Controls.Add(this.btnMul);
            this.pnlCustom.Controls.Add(this.btnSub);
            this.pnlCustom.Controls.Add(this.btnAdd);
            this.pnlCustom.Controls.Add(this.tbFormula);
            this.pnlCustom.Controls.Add(this.lbFormula);
            this.pnlCustom.Controls.Add(this.tbHeader);
            this.pnlCustom.Controls.Add(this.lbColumn);
            this.pnlCustom.Location = new System.Drawing.Point(430, 407);
            this.pnlCustom.Name = "pnlCustom";
            this.pnlCustom.Size = new System.Drawing.Size(415, 339);
            this.pnlCustom.TabIndex = 14;
            this.pnlCustom.Visible = false;
            // 
            // btnSqrt
            // 
            this.btnSqrt.Location = new System.Drawing.Point(363, 69);
            this.btnSqrt.Name = "btnSqrt";
            this.btnSqrt.Size = new System.Drawing.Size(35, 23);
            this.btnSqrt.TabIndex = 21;
            this.btnSqrt.Text = "√";
            this.btnSqrt.UseVisualStyleBackColor = true;
            this.btnSqrt.Click += new System.EventHandler(this.bbuttons_Click);
            // 
            // gvCmpds
            // 
            this.gvCmpds.AllowUserToAddRows = false;
            this.gvCmpds.AllowUserToDeleteRows = false;
            this.gvCmpds.AllowUserToResizeRows = false;
            this.gvCmpds.BackgroundColor = System.Drawing.Color.White;
            this.gvCmpds.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvCmpds.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvCmpds.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvCmpds.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmCmpdName});
            this.gvCmpds.Location = new System.Drawing.Point(11, 140);
            this.gvCmpds.MultiSelect = false;
            this.gvCmpds.Name = "gvCmpds";
            this.gvCmpds.ReadOnly = true;
            this.gvCmpds.RowHeadersWidth = 25;
            this.gvCmpds.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvCmpds.RowTemplate.Height = 23;
            this.gvCmpds.Size = new System.Drawing.Size(188, 147);
            this.gvCmpds.TabIndex = 0;
            this.gvCmpds.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvCmpds_CellMouseClick);
            // 
            // clmCmpdName
            // 
            this.clmCmpdName.HeaderText = "CmpdName";
            this.clmCmpdName.Name = "clmCmpdName";
            this.clmCmpdName.ReadOnly = true;
            this.clmCmpdName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmCmpdName.Width = 140;
            // 
            // btnCusOK
            // 
            this.btnCusOK.Location = new System.Drawing.Point(284, 300);
            this.btnCusOK.Name = "btnCusOK";
            this.btnCusOK.Size = new System.Drawing.Size(87, 27);
            this.btnCusOK.TabIndex = 13;
            this.btnCusOK.Text = "Ok";
            this.btnCusOK.UseVisualStyleBackColor = true;
            this.btnCusOK.Click += new System.EventHandler(this.btnCusOK_Click);
            // 
            // btnCusCancel
            // 
            this.btnCusCancel.Location = new System.Drawing.Point(165, 300);
            this.btnCusCancel.Name = "btnCusCancel";
            this.btnCusCancel.Size = new System.Drawing.Size(87, 27);
            this.btnCusCancel.TabIndex = 13;
            this.btnCusCancel.Text = "Cancel";
            this.btnCusCancel.UseVisualStyleBackColor = true;
            this.btnCusCancel.Click += new System.EventHandler(this.btnCusCancel_Click);
            // 
            // btnCmpdSelf
            // 
            this.btnCmpdSelf.Location = new System.Drawing.Point(90, 105);
            this.btnCmpdSelf.Name = "btnCmpdSelf";
            this.btnCmpdSelf.Size = new System.Drawing.Size(109, 28);
            this.btnCmpdSelf.TabIndex = 20;
            this.btnCmpdSelf.Text = "CmpdSelf";
            this.btnCmpdSelf.UseVisualStyleBackColor = true;
            this.btnCmpdSelf.Click += new System.EventHandler(this.btnCmpdSelf_Click);
            // 
            // gbItem
            // 
            this.gbItem.Controls.Add(this.gvCustomMarks);
            this.gbItem.Location = new System.Drawing.Point(205, 103);
            this.gbItem.Name = "gbItem";
            this.gbItem.Size = new System.Drawing.Size(200, 184);
            this.gbItem.TabIndex = 19;
            this.gbItem.TabStop = false;
            this.gbItem.Text = "Item";
            // 
            // gvCustomMarks
            // 
            this.gvCustomMarks.AllowUserToAddRows = false;
            this.gvCustomMarks.AllowUserToDeleteRows = false;
            this.gvCustomMarks.AllowUserToResizeRows = false;
            this.gvCustomMarks.BackgroundColor = System.Drawing.Color.White;
            this.gvCustomMarks.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvCustomMarks.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.gvCustomMarks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvCustomMarks.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmItem,
            this.clmMark});
            this.gvCustomMarks.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gvCustomMarks.Location = new System.Drawing.Point(3, 21);
            this.gvCustomMarks.MultiSelect = false;
            this.gvCustomMarks.Name = "gvCustomMarks";
            this.gvCustomMarks.ReadOnly = true;
            this.gvCustomMarks.RowHeadersWidth = 25;
            this.gvCustomMarks.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.gvCustomMarks.RowTemplate.Height = 23;
            this.gvCustomMarks.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvCustomMarks.Size = new System.Drawing.Size(194, 160);
            this.gvCustomMarks.TabIndex = 0;
            this.gvCustomMarks.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvCustomMarks_CellMouseClick);
            // 
            // clmItem
            // 
            this.clmItem.HeaderText = "Item";
            this.clmItem.Name = "clmItem";
            this.clmItem.ReadOnly = true;
            this.clmItem.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmMark
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.clmMark.DefaultCellStyle = dataGridViewCellStyle3;
            this.clmMark.HeaderText = "Mark";
            this.clmMark.Name = "clmMark";
            this.clmMark.ReadOnly = true;
            this.clmMark.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmMark.Width = 65;
            // 
            // btnRight
            // 
            this.btnRight.Location = new System.Drawing.Point(319, 69);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(35, 23);
            this.btnRight.TabIndex = 15;
            this.btnRight.Text = ")";
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Click += new System.EventHandler(this.bbuttons_Click);
            // 
            // btnLeft
            // 
            this.btnLeft.Location = new System.Drawing.Point(274, 69);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(35, 23);
            this.btnLeft.TabIndex = 16;
            this.btnLeft.Text = "(";
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.Click += new System.EventHandler(this.bbuttons_Click);
            // 
            // btnDiv
            // 
            this.btnDiv.Location = new System.Drawing.Point(227, 69);
            this.btnDiv.Name = "btnDiv";
            this.btnDiv.Size = new System.Drawing.Size(35, 23);
            this.btnDiv.TabIndex = 17;
            this.btnDiv.Text = "/";
            this.btnDiv.UseVisualStyleBackColor = true;
            this.btnDiv.Click += new System.EventHandler(this.bbuttons_Click);
            // 
            // btnMul
            // 
            this.btnMul.Location = new System.Drawing.Point(183, 69);
            this.btnMul.Name = "btnMul";
            this.btnMul.Size = new System.Drawing.Size(35, 23);
            this.btnMul.TabIndex = 14;
            this.btnMul.Text = "*";
            this.btnMul.UseVisualStyleBackColor = true;
            this.btnMul.Click += new System.EventHandler(this.bbuttons_Click);
            // 
            // btnSub
            // 
            this.btnSub.Location = new System.Drawing.Point(138, 69);
            this.btnSub.Name = "btnSub";
            this.btnSub.Size = new System.Drawing.Size(35, 23);
            this.btnSub.TabIndex = 12;
            this.btnSub.Text = "-";
            this.btnSub.UseVisualStyleBackColor = true;
            this.btnSub.Click += new System.EventHandler(this.bbuttons_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(94, 69);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(35, 23);
            this.btnAdd.TabIndex = 13;
            this.btnAdd.Text = "+";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.bbuttons_Click);
            // 
            // tbFormula
            // 
            this.tbFormula.Location = new System.Drawing.Point(90, 40);
            this.tbFormula.Name = "tbFormula";
            this.tbFormula.Size = new System.Drawing.Size(315, 22);
            this.tbFormula.TabIndex = 10;
            // 
            // lbFormula
            // 
            this.lbFormula.AutoSize = true;
            this.lbFormula.Location = new System.Drawing.Point(28, 45);
            this.lbFormula.Name = "lbFormula";
            this.lbFormula.Size = new System.Drawing.Size(49, 14);
            this.lbFormula.TabIndex = 8;
            this.lbFormula.Text = "Formula";
            // 
            // tbHeader
            // 
            this.tbHeader.Location = new System.Drawing.Point(90, 15);
            this.tbHeader.Name = "tbHeader";
            this.tbHeader.Size = new System.Drawing.Size(315, 22);
            this.tbHeader.TabIndex = 11;
            // 
            // lbColumn
            // 
            this.lbColumn.AutoSize = true;
            this.lbColumn.Location = new System.Drawing.Point(28, 19);
            this.lbColumn.Name = "lbColumn";
            this.lbColumn.Size = new System.Drawing.Size(47, 14);
            this.lbColumn.TabIndex = 9;
            this.lbColumn.Text = "Column";
            // 
            // CalculateUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.Controls.Add(this.pnlCustom);
            this.Controls.Add(this.gbCustom4);
            this.Controls.Add(this.gbPerformance);
            this.Controls.Add(this.gbUncalibPeak);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.gbCriterion);
            this.Controls.Add(this.gbResultTable);
            this.Name = "CalculateUC";
            this.Size = new System.Drawing.Size(848, 472);
            this.Controls.SetChildIndex(this.gbResultTable, 0);
            this.Controls.SetChildIndex(this.gbCriterion, 0);
            this.Controls.SetChildIndex(this.groupBox2, 0);
            this.Controls.SetChildIndex(this.gbUncalibPeak, 0);
            this.Controls.SetChildIndex(this.gbPerformance, 0);
            this.Controls.SetChildIndex(this.gbCustom4, 0);
            this.Controls.SetChildIndex(this.btnAdopt, 0);
            this.Controls.SetChildIndex(this.pnlCustom, 0);
            this.gbCriterion.ResumeLayout(false);
            this.gbCriterion.PerformLayout();
            this.gbResolution.ResumeLayout(false);
            this.gbResolution.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            this.gbEffciency.ResumeLayout(false);
            this.gbEffciency.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEffi1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbEffi0)).EndInit();
            this.gbPeakWidth.ResumeLayout(false);
            this.gbPeakWidth.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbResultTable.ResumeLayout(false);
            this.gbResultTable.PerformLayout();
            this.gbUncalibPeak.ResumeLayout(false);
            this.gbUncalibPeak.PerformLayout();
            this.gbPerformance.ResumeLayout(false);
            this.gbPerformance.PerformLayout();
            this.gbCustom4.ResumeLayout(false);
            this.pnlCustom.ResumeLayout(false);
            this.pnlCustom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvCmpds)).EndInit();
            this.gbItem.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvCustomMarks)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private GroupBox gbCriterion;
        private RadioButton rbCustom;
        private RadioButton rbJapan;
        private RadioButton rbEurope;
        private RadioButton rbChina;
        private GroupBox gbResolution;
        private PictureBox pictureBox5;
        private RadioButton rbResol0;
        private RadioButton rbResol1;
        private PictureBox pictureBox6;
        private GroupBox gbEffciency;
        private PictureBox pictureBox3;
        private PictureBox pbEffi1;
        private RadioButton rbEffi2;
        private PictureBox pbEffi0;
        private RadioButton rbEffi0;
        private RadioButton rbEffi1;
        private GroupBox gbPeakWidth;
        private PictureBox pictureBox2;
        private RadioButton rbwsTangent;
        private Label label1;
        private PictureBox pictureBox1;
        private TextBox tbHeightPer1;
        private RadioButton rbwsGeneral;
        private TextBox tbHeightPer0;
        private Label lbHeightPer;
        /// <summary>
        /// Its title is blank because `cbUseAmtScale` sits on its top border at y 0 and acts as the
        /// title.
        /// </summary>
        private GroupBox groupBox2;
        private TextBox tbAmtScaleF;
        private Label lbAmtScaleF;
        private TextBox tbScaleUnit;
        private CheckBox cbUseAmtScale;
        private Label lbNewUnit;
        private GroupBox gbResultTable;
        private RadioButton rbByCompounds;
        private RadioButton rbCalibPeaks;
        private RadioButton rbDetectPeaks;
        private CheckBox cbHideInternal;
        private GroupBox gbUncalibPeak;
        private TextBox tbUncalFactor;
        private ComboBox cbUncalStyle;
        private Label lbAmt_Resp;
        private Label lbUncalFactor;
        private Label lbUncalStyle;
        private GroupBox gbPerformance;
        private TextBox tbUnretainT;
        private Label lbUnretainTime;
        private TextBox tbColumnLength;
        private Label lbColumnLength;
        private GroupBox gbCustom4;
        private Label lbCustom4;
        private Button btnClearCus1;
        private Label lbCustom3;
        private Button btnClearCus4;
        private Label lbCustom2;
        private Button btnClearCus3;
        private Label lbCustom1;
        private Button btnClearCus2;
        /// <summary>
        /// Starts hidden; it is positioned by the constructor and shown only while a custom column
        /// is being edited.
        /// </summary>
        private Panel pnlCustom;
        private Button btnCmpdSelf;
        private GroupBox gbItem;
        private Button btnRight;
        private Button btnLeft;
        private Button btnDiv;
        private Button btnMul;
        private Button btnSub;
        private Button btnAdd;
        private TextBox tbFormula;
        private Label lbFormula;
        private TextBox tbHeader;
        private Label lbColumn;
        /// <summary>
        /// Full-row selection, so a click anywhere in a row inserts that row's mark.
        /// </summary>
        private DataGridView gvCustomMarks;
        private DataGridView gvCmpds;
        private Button btnCusCancel;
        private Button btnCusOK;
        private DataGridViewTextBoxColumn clmCmpdName;
        private DataGridViewTextBoxColumn clmItem;
        private DataGridViewTextBoxColumn clmMark;
        private Button btnSqrt;
    }
}
