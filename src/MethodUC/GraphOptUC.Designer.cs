namespace Common.MethodUC {
	partial class GraphOptUC {
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 组件设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphOptUC));
            this.gbPeakMark = new System.Windows.Forms.GroupBox();
            this.cbPkNo = new System.Windows.Forms.CheckBox();
            this.cbPkArea = new System.Windows.Forms.CheckBox();
            this.cbPkRetainT = new System.Windows.Forms.CheckBox();
            this.cbPkName = new System.Windows.Forms.CheckBox();
            this.cbPkHeight = new System.Windows.Forms.CheckBox();
            this.cbPkGroup = new System.Windows.Forms.CheckBox();
            this.btnFont = new Common.FontButton();
            this.gbBaseline = new System.Windows.Forms.GroupBox();
            this.cbBlStyle = new Common.LineStyleBox();
            this.cbBlMark = new System.Windows.Forms.CheckBox();
            this.cbBlShow = new System.Windows.Forms.CheckBox();
            this.pnlBackColor = new System.Windows.Forms.Panel();
            this.lbBkgndColor = new System.Windows.Forms.Label();
            this.cbGrid = new System.Windows.Forms.CheckBox();
            this.lbChromColor = new System.Windows.Forms.Label();
            this.pnlForeColor = new System.Windows.Forms.Panel();
            this.gbPeakMark.SuspendLayout();
            this.gbBaseline.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAdopt
            // 
            this.btnAdopt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdopt.Location = new System.Drawing.Point(471, 245);
            // 
            // gbPeakMark
            // 
            this.gbPeakMark.Controls.Add(this.cbPkNo);
            this.gbPeakMark.Controls.Add(this.cbPkArea);
            this.gbPeakMark.Controls.Add(this.cbPkRetainT);
            this.gbPeakMark.Controls.Add(this.cbPkName);
            this.gbPeakMark.Controls.Add(this.cbPkHeight);
            this.gbPeakMark.Controls.Add(this.cbPkGroup);
            this.gbPeakMark.Location = new System.Drawing.Point(379, 16);
            this.gbPeakMark.Name = "gbPeakMark";
            this.gbPeakMark.Size = new System.Drawing.Size(145, 205);
            this.gbPeakMark.TabIndex = 14;
            this.gbPeakMark.TabStop = false;
            this.gbPeakMark.Text = "PeakMark";
            // 
            // cbPkNo
            // 
            this.cbPkNo.AutoSize = true;
            this.cbPkNo.Location = new System.Drawing.Point(10, 154);
            this.cbPkNo.Name = "cbPkNo";
            this.cbPkNo.Size = new System.Drawing.Size(54, 18);
            this.cbPkNo.TabIndex = 0;
            this.cbPkNo.Text = "PkNo";
            this.cbPkNo.UseVisualStyleBackColor = true;
            // 
            // cbPkArea
            // 
            this.cbPkArea.AutoSize = true;
            this.cbPkArea.Location = new System.Drawing.Point(10, 76);
            this.cbPkArea.Name = "cbPkArea";
            this.cbPkArea.Size = new System.Drawing.Size(64, 18);
            this.cbPkArea.TabIndex = 0;
            this.cbPkArea.Text = "PkArea";
            this.cbPkArea.UseVisualStyleBackColor = true;
            // 
            // cbPkRetainT
            // 
            this.cbPkRetainT.AutoSize = true;
            this.cbPkRetainT.Location = new System.Drawing.Point(10, 128);
            this.cbPkRetainT.Name = "cbPkRetainT";
            this.cbPkRetainT.Size = new System.Drawing.Size(81, 18);
            this.cbPkRetainT.TabIndex = 0;
            this.cbPkRetainT.Text = "PkRetainT";
            this.cbPkRetainT.UseVisualStyleBackColor = true;
            // 
            // cbPkName
            // 
            this.cbPkName.AutoSize = true;
            this.cbPkName.Location = new System.Drawing.Point(10, 50);
            this.cbPkName.Name = "cbPkName";
            this.cbPkName.Size = new System.Drawing.Size(70, 18);
            this.cbPkName.TabIndex = 0;
            this.cbPkName.Text = "PkName";
            this.cbPkName.UseVisualStyleBackColor = true;
            // 
            // cbPkHeight
            // 
            this.cbPkHeight.AutoSize = true;
            this.cbPkHeight.Location = new System.Drawing.Point(10, 101);
            this.cbPkHeight.Name = "cbPkHeight";
            this.cbPkHeight.Size = new System.Drawing.Size(75, 18);
            this.cbPkHeight.TabIndex = 0;
            this.cbPkHeight.Text = "PkHeight";
            this.cbPkHeight.UseVisualStyleBackColor = true;
            // 
            // cbPkGroup
            // 
            this.cbPkGroup.AutoSize = true;
            this.cbPkGroup.Location = new System.Drawing.Point(10, 24);
            this.cbPkGroup.Name = "cbPkGroup";
            this.cbPkGroup.Size = new System.Drawing.Size(72, 18);
            this.cbPkGroup.TabIndex = 0;
            this.cbPkGroup.Text = "PkGroup";
            this.cbPkGroup.UseVisualStyleBackColor = true;
            // 
            // btnFont
            // 
            this.btnFont.IsColor = true;
            this.btnFont.Location = new System.Drawing.Point(205, 20);
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new System.Drawing.Size(156, 44);
            this.btnFont.TabIndex = 12;
            this.btnFont.Text = "Font";
            this.btnFont.UseVisualStyleBackColor = true;
            // 
            // gbBaseline
            // 
            this.gbBaseline.Controls.Add(this.cbBlStyle);
            this.gbBaseline.Controls.Add(this.cbBlMark);
            this.gbBaseline.Controls.Add(this.cbBlShow);
            this.gbBaseline.Location = new System.Drawing.Point(205, 94);
            this.gbBaseline.Name = "gbBaseline";
            this.gbBaseline.Size = new System.Drawing.Size(156, 127);
            this.gbBaseline.TabIndex = 11;
            this.gbBaseline.TabStop = false;
            this.gbBaseline.Text = "Baseline";
            // 
            // cbBlStyle
            // 
            this.cbBlStyle.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbBlStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBlStyle.FormattingEnabled = true;
            this.cbBlStyle.Items.AddRange(new object[] {
            resources.GetObject("cbBlStyle.Items"),
            resources.GetObject("cbBlStyle.Items1"),
            resources.GetObject("cbBlStyle.Items2"),
            resources.GetObject("cbBlStyle.Items3"),
            resources.GetObject("cbBlStyle.Items4")});
            this.cbBlStyle.Location = new System.Drawing.Point(26, 51);
            this.cbBlStyle.Name = "cbBlStyle";
            this.cbBlStyle.Size = new System.Drawing.Size(121, 23);
            this.cbBlStyle.TabIndex = 6;
            // 
            // cbBlMark
            // 
            this.cbBlMark.AutoSize = true;
            this.cbBlMark.Location = new System.Drawing.Point(10, 90);
            this.cbBlMark.Name = "cbBlMark";
            this.cbBlMark.Size = new System.Drawing.Size(60, 18);
            this.cbBlMark.TabIndex = 5;
            this.cbBlMark.Text = "BlMark";
            this.cbBlMark.UseVisualStyleBackColor = true;
            // 
            // cbBlShow
            // 
            this.cbBlShow.AutoSize = true;
            this.cbBlShow.Location = new System.Drawing.Point(10, 23);
            this.cbBlShow.Name = "cbBlShow";
            this.cbBlShow.Size = new System.Drawing.Size(66, 18);
            this.cbBlShow.TabIndex = 5;
            this.cbBlShow.Text = "BlShow";
            this.cbBlShow.UseVisualStyleBackColor = true;
            // 
            // pnlBackColor
            // 
            this.pnlBackColor.BackColor = System.Drawing.Color.White;
            this.pnlBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBackColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlBackColor.Location = new System.Drawing.Point(97, 20);
            this.pnlBackColor.Name = "pnlBackColor";
            this.pnlBackColor.Size = new System.Drawing.Size(73, 23);
            this.pnlBackColor.TabIndex = 10;
            this.pnlBackColor.Click += new System.EventHandler(this.pnlColor_Click);
            // 
            // lbBkgndColor
            // 
            this.lbBkgndColor.AutoSize = true;
            this.lbBkgndColor.Location = new System.Drawing.Point(29, 24);
            this.lbBkgndColor.Name = "lbBkgndColor";
            this.lbBkgndColor.Size = new System.Drawing.Size(68, 14);
            this.lbBkgndColor.TabIndex = 9;
            this.lbBkgndColor.Text = "BkgndColor";
            // 
            // cbGrid
            // 
            this.cbGrid.AutoSize = true;
            this.cbGrid.Location = new System.Drawing.Point(205, 70);
            this.cbGrid.Name = "cbGrid";
            this.cbGrid.Size = new System.Drawing.Size(47, 18);
            this.cbGrid.TabIndex = 8;
            this.cbGrid.Text = "Grid";
            this.cbGrid.UseVisualStyleBackColor = true;
            // 
            // lbChromColor
            // 
            this.lbChromColor.AutoSize = true;
            this.lbChromColor.Location = new System.Drawing.Point(29, 66);
            this.lbChromColor.Name = "lbChromColor";
            this.lbChromColor.Size = new System.Drawing.Size(69, 14);
            this.lbChromColor.TabIndex = 9;
            this.lbChromColor.Text = "ChromColor";
            // 
            // pnlForeColor
            // 
            this.pnlForeColor.BackColor = System.Drawing.Color.Black;
            this.pnlForeColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlForeColor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlForeColor.Location = new System.Drawing.Point(97, 61);
            this.pnlForeColor.Name = "pnlForeColor";
            this.pnlForeColor.Size = new System.Drawing.Size(73, 23);
            this.pnlForeColor.TabIndex = 10;
            this.pnlForeColor.Click += new System.EventHandler(this.pnlColor_Click);
            // 
            // GraphOptUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbPeakMark);
            this.Controls.Add(this.btnFont);
            this.Controls.Add(this.gbBaseline);
            this.Controls.Add(this.pnlForeColor);
            this.Controls.Add(this.lbChromColor);
            this.Controls.Add(this.pnlBackColor);
            this.Controls.Add(this.lbBkgndColor);
            this.Controls.Add(this.cbGrid);
            this.Name = "GraphOptUC";
            this.Size = new System.Drawing.Size(700, 359);
            this.Controls.SetChildIndex(this.cbGrid, 0);
            this.Controls.SetChildIndex(this.lbBkgndColor, 0);
            this.Controls.SetChildIndex(this.pnlBackColor, 0);
            this.Controls.SetChildIndex(this.lbChromColor, 0);
            this.Controls.SetChildIndex(this.pnlForeColor, 0);
            this.Controls.SetChildIndex(this.gbBaseline, 0);
            this.Controls.SetChildIndex(this.btnFont, 0);
            this.Controls.SetChildIndex(this.btnAdopt, 0);
            this.Controls.SetChildIndex(this.gbPeakMark, 0);
            this.gbPeakMark.ResumeLayout(false);
            this.gbPeakMark.PerformLayout();
            this.gbBaseline.ResumeLayout(false);
            this.gbBaseline.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

		private System.Windows.Forms.GroupBox gbPeakMark;
		private System.Windows.Forms.CheckBox cbPkNo;
		private System.Windows.Forms.CheckBox cbPkArea;
		private System.Windows.Forms.CheckBox cbPkRetainT;
		private System.Windows.Forms.CheckBox cbPkName;
		private System.Windows.Forms.CheckBox cbPkHeight;
		private System.Windows.Forms.CheckBox cbPkGroup;
		private FontButton btnFont;
		private System.Windows.Forms.GroupBox gbBaseline;
		private LineStyleBox cbBlStyle;
		private System.Windows.Forms.CheckBox cbBlMark;
		private System.Windows.Forms.CheckBox cbBlShow;
		private System.Windows.Forms.Panel pnlBackColor;
		private System.Windows.Forms.Label lbBkgndColor;
		private System.Windows.Forms.CheckBox cbGrid;
		protected System.Windows.Forms.Label lbChromColor;
		protected System.Windows.Forms.Panel pnlForeColor;

	}
}
