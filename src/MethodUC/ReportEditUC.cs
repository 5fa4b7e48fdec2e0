/*
 * Edits which sections a printed report contains, the size of its chromatogram, calibration and
 * other images, and its page settings. The ReportEdit part created in the constructor holds the
 * values. Refresh(true) copies them from the part into the controls, and Refresh(false) copies
 * them back, each only after the base refresh succeeds. The page layout is handled by the embedded
 * RptPageUC, whose rptPage is copied to and from the part's Page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Common.MethodUC
{
    public class ReportEditUC : mPartUC
    {
        #region 控件变量. Control variables.
        private GroupBox gbDisLogic;
        private RadioButton rbDislgCur;
        private RadioButton rbDislg2nd;
        private RadioButton rbDisLg1st;
        private Label lbChmImageH;
        private Label lbChmImageW;
        private TextBox tbChmImageH;
        private TextBox tbChmImageW;
        private CheckBox cbCalculate;
        private CheckBox cbCompounds;
        private CheckBox cbIntegral;
        private CheckBox cbShowChmImage;
        private CheckBox cbInsConfig;
        private CheckBox cbExpInfo;
        private CheckBox cbCalFucAttrib;
        private CheckBox cbCalibLevel;
        private CheckBox cbShowCalImage;
        private CheckBox cbResult;
        private GroupBox gbContent;
        private Label lbIcImageH;
        private Label lbIcImageW;
        private TextBox tbIcImageH;
        private TextBox tbIcImageW;
        private Label lbCalImageH;
        private Label lbCalImageW;
        private TextBox tbCalImageH;
        private TextBox tbCalImageW;
        public RptPageUC page;
        private CheckBox cbAudit;
        #endregion

        #region 构造和析构
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls; all shown texts are replaced by localized strings in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbCalFucAttrib = new System.Windows.Forms.CheckBox();
            this.cbShowCalImage = new System.Windows.Forms.CheckBox();
            this.cbCalibLevel = new System.Windows.Forms.CheckBox();
            this.gbDisLogic = new System.Windows.Forms.GroupBox();
            this.rbDislgCur = new System.Windows.Forms.RadioButton();
            this.rbDislg2nd = new System.Windows.Forms.RadioButton();
            this.rbDisLg1st = new System.Windows.Forms.RadioButton();
            this.lbChmImageH = new System.Windows.Forms.Label();
            this.lbChmImageW = new System.Windows.Forms.Label();
            this.tbChmImageH = new System.Windows.Forms.TextBox();
            this.tbChmImageW = new System.Windows.Forms.TextBox();
            this.cbResult = new System.Windows.Forms.CheckBox();
            this.cbCalculate = new System.Windows.Forms.CheckBox();
            this.cbCompounds = new System.Windows.Forms.CheckBox();
            this.cbIntegral = new System.Windows.Forms.CheckBox();
            this.cbShowChmImage = new System.Windows.Forms.CheckBox();
            this.cbExpInfo = new System.Windows.Forms.CheckBox();
            this.cbInsConfig = new System.Windows.Forms.CheckBox();
            this.gbContent = new System.Windows.Forms.GroupBox();
            this.tbCalImageW = new System.Windows.Forms.TextBox();
            this.tbCalImageH = new System.Windows.Forms.TextBox();
            this.lbCalImageW = new System.Windows.Forms.Label();
            this.tbIcImageH = new System.Windows.Forms.TextBox();
            this.lbCalImageH = new System.Windows.Forms.Label();
            this.lbIcImageH = new System.Windows.Forms.Label();
            this.tbIcImageW = new System.Windows.Forms.TextBox();
            this.lbIcImageW = new System.Windows.Forms.Label();
            this.page = new Common.MethodUC.RptPageUC();
            this.cbAudit = new System.Windows.Forms.CheckBox();
            this.gbDisLogic.SuspendLayout();
            this.gbContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAdopt
            // 
            this.btnAdopt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdopt.Location = new System.Drawing.Point(589, 418);
            // 
            // cbCalFucAttrib
            // 
            this.cbCalFucAttrib.AutoSize = true;
            this.cbCalFucAttrib.Location = new System.Drawing.Point(122, 298);
            this.cbCalFucAttrib.Name = "cbCalFucAttrib";
            this.cbCalFucAttrib.Size = new System.Drawing.Size(91, 18);
            this.cbCalFucAttrib.TabIndex = 0;
            this.cbCalFucAttrib.Text = "CalFucAttrib";
            this.cbCalFucAttrib.UseVisualStyleBackColor = true;
            // 
            // cbShowCalImage
            // 
            this.cbShowCalImage.AutoSize = true;
            this.cbShowCalImage.Location = new System.Drawing.Point(122, 246);
            this.cbShowCalImage.Name = "cbShowCalImage";
            this.cbShowCalImage.Size = new System.Drawing.Size(106, 18);
            this.cbShowCalImage.TabIndex = 0;
            this.cbShowCalImage.Text = "ShowCalImage";
            this.cbShowCalImage.UseVisualStyleBackColor = true;
            // 
            // cbCalibLevel
            // 
            this.cbCalibLevel.AutoSize = true;
            this.cbCalibLevel.Location = new System.Drawing.Point(122, 272);
            this.cbCalibLevel.Name = "cbCalibLevel";
            this.cbCalibLevel.Size = new System.Drawing.Size(78, 18);
            this.cbCalibLevel.TabIndex = 0;
            this.cbCalibLevel.Text = "CalibLevel";
            this.cbCalibLevel.UseVisualStyleBackColor = true;
            // 
            // gbDisLogic
            // 
            this.gbDisLogic.Controls.Add(this.rbDislgCur);
            this.gbDisLogic.Controls.Add(this.rbDislg2nd);
            this.gbDisLogic.Controls.Add(this.rbDisLg1st);
            this.gbDisLogic.Location = new System.Drawing.Point(282, 124);
            this.gbDisLogic.Name = "gbDisLogic";
            this.gbDisLogic.Size = new System.Drawing.Size(106, 95);
            this.gbDisLogic.TabIndex = 0;
            this.gbDisLogic.TabStop = false;
            this.gbDisLogic.Text = "DisLogic";
            // 
            // rbDislgCur
            // 
            this.rbDislgCur.AutoSize = true;
            this.rbDislgCur.Location = new System.Drawing.Point(13, 65);
            this.rbDislgCur.Name = "rbDislgCur";
            this.rbDislgCur.Size = new System.Drawing.Size(67, 18);
            this.rbDislgCur.TabIndex = 1;
            this.rbDislgCur.TabStop = true;
            this.rbDislgCur.Text = "DislgCur";
            this.rbDislgCur.UseVisualStyleBackColor = true;
            // 
            // rbDislg2nd
            // 
            this.rbDislg2nd.AutoSize = true;
            this.rbDislg2nd.Location = new System.Drawing.Point(13, 42);
            this.rbDislg2nd.Name = "rbDislg2nd";
            this.rbDislg2nd.Size = new System.Drawing.Size(70, 18);
            this.rbDislg2nd.TabIndex = 1;
            this.rbDislg2nd.TabStop = true;
            this.rbDislg2nd.Text = "Dislg2nd";
            this.rbDislg2nd.UseVisualStyleBackColor = true;
            // 
            // rbDisLg1st
            // 
            this.rbDisLg1st.AutoSize = true;
            this.rbDisLg1st.Location = new System.Drawing.Point(13, 18);
            this.rbDisLg1st.Name = "rbDisLg1st";
            this.rbDisLg1st.Size = new System.Drawing.Size(70, 18);
            this.rbDisLg1st.TabIndex = 1;
            this.rbDisLg1st.TabStop = true;
            this.rbDisLg1st.Text = "DisLg1st";
            this.rbDisLg1st.UseVisualStyleBackColor = true;
            // 
            // lbChmImageH
            // 
            this.lbChmImageH.AutoSize = true;
            this.lbChmImageH.Location = new System.Drawing.Point(115, 163);
            this.lbChmImageH.Name = "lbChmImageH";
            this.lbChmImageH.Size = new System.Drawing.Size(73, 14);
            this.lbChmImageH.TabIndex = 3;
            this.lbChmImageH.Text = "ChmImageH";
            // 
            // lbChmImageW
            // 
            this.lbChmImageW.AutoSize = true;
            this.lbChmImageW.Location = new System.Drawing.Point(115, 138);
            this.lbChmImageW.Name = "lbChmImageW";
            this.lbChmImageW.Size = new System.Drawing.Size(77, 14);
            this.lbChmImageW.TabIndex = 3;
            this.lbChmImageW.Text = "ChmImageW";
            // 
            // tbChmImageH
            // 
            this.tbChmImageH.Location = new System.Drawing.Point(190, 160);
            this.tbChmImageH.Name = "tbChmImageH";
            this.tbChmImageH.Size = new System.Drawing.Size(65, 22);
            this.tbChmImageH.TabIndex = 2;
            // 
            // tbChmImageW
            // 
            this.tbChmImageW.Location = new System.Drawing.Point(190, 135);
            this.tbChmImageW.Name = "tbChmImageW";
            this.tbChmImageW.Size = new System.Drawing.Size(65, 22);
            this.tbChmImageW.TabIndex = 2;
            // 
            // cbResult
            // 
            this.cbResult.AutoSize = true;
            this.cbResult.Location = new System.Drawing.Point(10, 351);
            this.cbResult.Name = "cbResult";
            this.cbResult.Size = new System.Drawing.Size(59, 18);
            this.cbResult.TabIndex = 0;
            this.cbResult.Text = "Result";
            this.cbResult.UseVisualStyleBackColor = true;
            // 
            // cbCalculate
            // 
            this.cbCalculate.AutoSize = true;
            this.cbCalculate.Location = new System.Drawing.Point(10, 327);
            this.cbCalculate.Name = "cbCalculate";
            this.cbCalculate.Size = new System.Drawing.Size(74, 18);
            this.cbCalculate.TabIndex = 0;
            this.cbCalculate.Text = "Calculate";
            this.cbCalculate.UseVisualStyleBackColor = true;
            // 
            // cbCompounds
            // 
            this.cbCompounds.AutoSize = true;
            this.cbCompounds.Location = new System.Drawing.Point(10, 246);
            this.cbCompounds.Name = "cbCompounds";
            this.cbCompounds.Size = new System.Drawing.Size(90, 18);
            this.cbCompounds.TabIndex = 0;
            this.cbCompounds.Text = "Compounds";
            this.cbCompounds.UseVisualStyleBackColor = true;
            // 
            // cbIntegral
            // 
            this.cbIntegral.AutoSize = true;
            this.cbIntegral.Location = new System.Drawing.Point(10, 222);
            this.cbIntegral.Name = "cbIntegral";
            this.cbIntegral.Size = new System.Drawing.Size(68, 18);
            this.cbIntegral.TabIndex = 0;
            this.cbIntegral.Text = "Integral";
            this.cbIntegral.UseVisualStyleBackColor = true;
            // 
            // cbShowChmImage
            // 
            this.cbShowChmImage.AutoSize = true;
            this.cbShowChmImage.Location = new System.Drawing.Point(10, 137);
            this.cbShowChmImage.Name = "cbShowChmImage";
            this.cbShowChmImage.Size = new System.Drawing.Size(115, 18);
            this.cbShowChmImage.TabIndex = 0;
            this.cbShowChmImage.Text = "ShowChmImage";
            this.cbShowChmImage.UseVisualStyleBackColor = true;
            // 
            // cbExpInfo
            // 
            this.cbExpInfo.AutoSize = true;
            this.cbExpInfo.Location = new System.Drawing.Point(10, 24);
            this.cbExpInfo.Name = "cbExpInfo";
            this.cbExpInfo.Size = new System.Drawing.Size(68, 18);
            this.cbExpInfo.TabIndex = 0;
            this.cbExpInfo.Text = "ExpInfo";
            this.cbExpInfo.UseVisualStyleBackColor = true;
            // 
            // cbInsConfig
            // 
            this.cbInsConfig.AutoSize = true;
            this.cbInsConfig.Location = new System.Drawing.Point(10, 51);
            this.cbInsConfig.Name = "cbInsConfig";
            this.cbInsConfig.Size = new System.Drawing.Size(76, 18);
            this.cbInsConfig.TabIndex = 0;
            this.cbInsConfig.Text = "InsConfig";
            this.cbInsConfig.UseVisualStyleBackColor = true;
            // 
            // gbContent
            // 
            this.gbContent.Controls.Add(this.tbCalImageW);
            this.gbContent.Controls.Add(this.tbCalImageH);
            this.gbContent.Controls.Add(this.lbChmImageW);
            this.gbContent.Controls.Add(this.lbCalImageW);
            this.gbContent.Controls.Add(this.tbIcImageH);
            this.gbContent.Controls.Add(this.lbCalImageH);
            this.gbContent.Controls.Add(this.tbChmImageW);
            this.gbContent.Controls.Add(this.tbChmImageH);
            this.gbContent.Controls.Add(this.lbChmImageH);
            this.gbContent.Controls.Add(this.lbIcImageH);
            this.gbContent.Controls.Add(this.tbIcImageW);
            this.gbContent.Controls.Add(this.lbIcImageW);
            this.gbContent.Controls.Add(this.cbCalFucAttrib);
            this.gbContent.Controls.Add(this.cbShowCalImage);
            this.gbContent.Controls.Add(this.cbExpInfo);
            this.gbContent.Controls.Add(this.cbCalibLevel);
            this.gbContent.Controls.Add(this.cbInsConfig);
            this.gbContent.Controls.Add(this.cbShowChmImage);
            this.gbContent.Controls.Add(this.gbDisLogic);
            this.gbContent.Controls.Add(this.cbIntegral);
            this.gbContent.Controls.Add(this.cbCompounds);
            this.gbContent.Controls.Add(this.cbCalculate);
            this.gbContent.Controls.Add(this.cbAudit);
            this.gbContent.Controls.Add(this.cbResult);
            this.gbContent.Location = new System.Drawing.Point(350, 14);
            this.gbContent.Name = "gbContent";
            this.gbContent.Size = new System.Drawing.Size(437, 398);
            this.gbContent.TabIndex = 11;
            this.gbContent.TabStop = false;
            this.gbContent.Text = "Content";
            // 
            // tbCalImageW
            // 
            this.tbCalImageW.Location = new System.Drawing.Point(302, 244);
            this.tbCalImageW.Name = "tbCalImageW";
            this.tbCalImageW.Size = new System.Drawing.Size(65, 22);
            this.tbCalImageW.TabIndex = 2;
            // 
            // tbCalImageH
            // 
            this.tbCalImageH.Location = new System.Drawing.Point(302, 269);
            this.tbCalImageH.Name = "tbCalImageH";
            this.tbCalImageH.Size = new System.Drawing.Size(65, 22);
            this.tbCalImageH.TabIndex = 2;
            // 
            // lbCalImageW
            // 
            this.lbCalImageW.AutoSize = true;
            this.lbCalImageW.Location = new System.Drawing.Point(236, 248);
            this.lbCalImageW.Name = "lbCalImageW";
            this.lbCalImageW.Size = new System.Drawing.Size(68, 14);
            this.lbCalImageW.TabIndex = 3;
            this.lbCalImageW.Text = "CalImageW";
            // 
            // tbIcImageH
            // 
            this.tbIcImageH.Location = new System.Drawing.Point(190, 74);
            this.tbIcImageH.Name = "tbIcImageH";
            this.tbIcImageH.Size = new System.Drawing.Size(65, 22);
            this.tbIcImageH.TabIndex = 2;
            // 
            // lbCalImageH
            // 
            this.lbCalImageH.AutoSize = true;
            this.lbCalImageH.Location = new System.Drawing.Point(236, 273);
            this.lbCalImageH.Name = "lbCalImageH";
            this.lbCalImageH.Size = new System.Drawing.Size(64, 14);
            this.lbCalImageH.TabIndex = 3;
            this.lbCalImageH.Text = "CalImageH";
            // 
            // lbIcImageH
            // 
            this.lbIcImageH.AutoSize = true;
            this.lbIcImageH.Location = new System.Drawing.Point(118, 77);
            this.lbIcImageH.Name = "lbIcImageH";
            this.lbIcImageH.Size = new System.Drawing.Size(59, 14);
            this.lbIcImageH.TabIndex = 3;
            this.lbIcImageH.Text = "IcImageH";
            // 
            // tbIcImageW
            // 
            this.tbIcImageW.Location = new System.Drawing.Point(190, 49);
            this.tbIcImageW.Name = "tbIcImageW";
            this.tbIcImageW.Size = new System.Drawing.Size(65, 22);
            this.tbIcImageW.TabIndex = 2;
            // 
            // lbIcImageW
            // 
            this.lbIcImageW.AutoSize = true;
            this.lbIcImageW.Location = new System.Drawing.Point(118, 53);
            this.lbIcImageW.Name = "lbIcImageW";
            this.lbIcImageW.Size = new System.Drawing.Size(63, 14);
            this.lbIcImageW.TabIndex = 3;
            this.lbIcImageW.Text = "IcImageW";
            // 
            // page
            // 
            this.page.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.page.Location = new System.Drawing.Point(3, 14);
            this.page.Name = "page";
            this.page.Size = new System.Drawing.Size(341, 278);
            this.page.TabIndex = 13;
            // 
            // cbAudit
            // 
            this.cbAudit.AutoSize = true;
            this.cbAudit.Location = new System.Drawing.Point(10, 375);
            this.cbAudit.Name = "cbAudit";
            this.cbAudit.Size = new System.Drawing.Size(55, 18);
            this.cbAudit.TabIndex = 0;
            this.cbAudit.Text = "Audit";
            this.cbAudit.UseVisualStyleBackColor = true;
            // 
            // ReportEditUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.page);
            this.Controls.Add(this.gbContent);
            this.Name = "ReportEditUC";
            this.Size = new System.Drawing.Size(874, 472);
            this.Controls.SetChildIndex(this.gbContent, 0);
            this.Controls.SetChildIndex(this.btnAdopt, 0);
            this.Controls.SetChildIndex(this.page, 0);
            this.gbDisLogic.ResumeLayout(false);
            this.gbDisLogic.PerformLayout();
            this.gbContent.ResumeLayout(false);
            this.gbContent.PerformLayout();
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The part must be created after InitializeComponent. Every caption set by the designer is
        /// then overwritten with localized text.
        /// </summary>
        public ReportEditUC()
        {
            InitializeComponent();
            part = new ReportEdit();
            //控件本地化 Control localization
            gbContent.Text = Txts.ReportEdit.Content;
            cbExpInfo.Text = Txts.ExpInfo.ExpInfo;
            cbInsConfig.Text = Txts.Common.InsConfig;
            // The three width labels share one text, and so do the three height labels.
            lbCalImageW.Text = lbIcImageW.Text = lbChmImageW.Text = Txts.ReportEdit.ImageWidth;
            lbCalImageH.Text = lbIcImageH.Text = lbChmImageH.Text = Txts.ReportEdit.ImageHeight;
            cbShowChmImage.Text = Txts.Common.Chromatograph + Txts.ReportEdit.Image;
            gbDisLogic.Text = Txts.ReportEdit.DisLogic;
            rbDisLg1st.Text = Txts.ReportEdit.DisLg1st;
            rbDislg2nd.Text = Txts.ReportEdit.Dislg2nd;
            rbDislgCur.Text = Txts.ReportEdit.DislgCur;
            cbIntegral.Text = Txts.ReportEdit.Integral;
            cbCompounds.Text = Txts.Compounds.Compounds;
            cbShowCalImage.Text = Txts.Compounds.CalibFunc;
            cbCalibLevel.Text = Txts.Compounds.CalibLevel;
            cbCalFucAttrib.Text = Txts.Compounds.FuncAttrib;
            cbCalculate.Text = Txts.Calculate.Calculate;
            cbResult.Text = Txts.ItgResult.Result;
            cbAudit.Text = Txts.ReportEdit.Audit;
        }
        #endregion
        ////////////////////////////输入Input////////////////////////////
        protected override bool Refresh(bool read)
        {
            if (!base.Refresh(read)) return false;

            ReportEdit p = part as ReportEdit;

            if (read)
            {
                // The part's page is loaded into the page control before it refreshes, so the
                // control shows the part's values. The size style chosen by the control is then
                // written into both p.Page and ptFmMtd's page.
                page.rptPage.From(p.Page); page.Refresh(read);
                p.Page.SizeStyle = (ptFmMtd as ReportEdit).Page.SizeStyle = page.rptPage.SizeStyle;

                cbExpInfo.Checked = p.ExpInfo;
                cbInsConfig.Checked = p.InsConfig;
                tbIcImageW.Text = p.IcImageSize.Width.ToString();
                tbIcImageH.Text = p.IcImageSize.Height.ToString();
                cbShowChmImage.Checked = p.ShowChmImage;
                tbChmImageW.Text = p.ChmImageSize.Width.ToString();
                tbChmImageH.Text = p.ChmImageSize.Height.ToString();
                // Display logic 0, 1 and 2 select one button each. Any other value leaves all
                // three unchecked.
                rbDisLg1st.Checked = (p.ChmImageDisLg == 0);
                rbDislg2nd.Checked = (p.ChmImageDisLg == 1);
                rbDislgCur.Checked = (p.ChmImageDisLg == 2);
                cbIntegral.Checked = p.Integral;
                cbCompounds.Checked = p.Compounds;
                cbShowCalImage.Checked = p.ShowCalImage;
                cbCalibLevel.Checked = p.CalibLevel;
                cbCalFucAttrib.Checked = p.CalFucAttrib;
                tbCalImageW.Text = p.CalImageSize.Width.ToString();
                tbCalImageH.Text = p.CalImageSize.Height.ToString();
                cbCalculate.Checked = p.Calculate;
                cbResult.Checked = p.Result;
                cbAudit.Checked = p.Audit;
            }
            else
            {
                // The page control refreshes first, so rptPage holds the user's edits before they
                // are copied into p.Page.
                page.Refresh(read); p.Page.From(page.rptPage);

                p.ExpInfo = cbExpInfo.Checked;
                p.InsConfig = cbInsConfig.Checked;
                // float.Parse uses the current culture and throws on empty or non-numeric text.
                // The fields assigned before the failing one are already updated.
                p.IcImageSize.Width = float.Parse(tbIcImageW.Text.Trim());
                p.IcImageSize.Height = float.Parse(tbIcImageH.Text.Trim());
                p.ShowChmImage = cbShowChmImage.Checked;
                p.ChmImageSize.Width = float.Parse(tbChmImageW.Text.Trim());
                p.ChmImageSize.Height = float.Parse(tbChmImageH.Text.Trim());
                // If no button is checked, the part stores 2, the same as the current-logic
                // button.
                p.ChmImageDisLg = (rbDisLg1st.Checked ? 0 : (rbDislg2nd.Checked ? 1 : 2));
                p.Integral = cbIntegral.Checked;
                p.Compounds = cbCompounds.Checked;
                p.ShowCalImage = cbShowCalImage.Checked;
                p.CalibLevel = cbCalibLevel.Checked;
                p.CalFucAttrib = cbCalFucAttrib.Checked;
                p.CalImageSize.Width = float.Parse(tbCalImageW.Text.Trim());
                p.CalImageSize.Height = float.Parse(tbCalImageH.Text.Trim());
                p.Calculate = cbCalculate.Checked;
                p.Result = cbResult.Checked;
                p.Audit = cbAudit.Checked;
            }
            return true;
        }
    }
}
