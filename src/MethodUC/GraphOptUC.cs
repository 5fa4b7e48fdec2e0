/*
 * Edits graph display options for a GraphOpt held in the inherited part field, which the
 * constructor creates before it sets the localized captions. Each colour is stored as the
 * BackColor of a clickable panel. Refresh(true) copies GraphOpt into the controls and
 * Refresh(false) copies them back, and both do so only after the base Refresh succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using U2000;

namespace Common.MethodUC {
	public partial class GraphOptUC : mPartUC {
		public GraphOptUC() {
			InitializeComponent();
			// Overrides the designer's IsColor = true, because InitializeComponent has already
			// run.
			btnFont.IsColor = false;
			part = new GraphOpt();			// 本试图配对的数据结构
			lbBkgndColor.Text = Txts.GraphOpt.BkgndColor;
			lbChromColor.Text = Txts.GraphOpt.ChromColor;
			btnFont.Text = Txts.GraphOpt.Font;
			cbGrid.Text = Txts.GraphOpt.Grid;
			gbBaseline.Text = Txts.GraphOpt.Baseline;
			cbBlShow.Text = Txts.GraphOpt.BlShow;
			cbBlMark.Text = Txts.GraphOpt.BlMark;
			gbPeakMark.Text = Txts.GraphOpt.PeakMark;
			cbPkGroup.Text = Txts.GraphOpt.PkGroup;
			cbPkName.Text = Txts.GraphOpt.PkName;
			cbPkArea.Text = Txts.GraphOpt.PkArea;
			cbPkHeight.Text = Txts.GraphOpt.PkHeight;
			cbPkRetainT.Text = Txts.GraphOpt.PkRetainT;
			cbPkNo.Text = Txts.GraphOpt.PkNo;
		}

		private ColorDialog dlgBF = null;	// 对话

		private void pnlColor_Click(object sender, EventArgs e) {
			// Created on first click and shared by both colour panels.
			if (dlgBF == null) dlgBF = new ColorDialog();
			dlgBF.Color = (sender as Panel).BackColor;
			// On cancel the panel keeps its colour, and GraphOpt itself changes only in
			// Refresh(false).
			if (dlgBF.ShowDialog() != DialogResult.OK) return;
			(sender as Panel).BackColor = dlgBF.Color;
		}

		///<summary>数据和界面的统一</summary>
		///<param name="read">读还是写数据，读数据时要写GUI</param>
		protected override bool Refresh(bool read) {
			if (!base.Refresh(read)) return false;

			GraphOpt par = part as GraphOpt;
			if (read) {
				pnlBackColor.BackColor = par.BackColor;
				pnlForeColor.BackColor = par.ForeColor;
				btnFont.SetFontColor(par.Font, Color.Black);
				cbGrid.Checked = par.Grid;
				cbBlShow.Checked = par.BlShow;
				// The baseline combo index equals the DashStyle value, so its five items must stay
				// in DashStyle order: index 2 reads and writes DashStyle.Dot.
				cbBlStyle.SelectedIndex = (int)par.BlStyle;
				cbBlMark.Checked = par.BlMark;
				cbPkGroup.Checked = par.PkGroup;
				cbPkName.Checked = par.PkName;
				cbPkArea.Checked = par.PkArea;
				cbPkHeight.Checked = par.PkHeight;
				cbPkRetainT.Checked = par.PkRetainT;
				cbPkNo.Checked = par.PkNo;
				return true;
			}

			par.BackColor = pnlBackColor.BackColor;
			par.ForeColor = pnlForeColor.BackColor;
			par.Font = btnFont.Font;
			par.Grid = cbGrid.Checked;
			par.BlShow = cbBlShow.Checked;
			par.BlStyle = (System.Drawing.Drawing2D.DashStyle)cbBlStyle.SelectedIndex;
			par.BlMark = cbBlMark.Checked;
			par.PkGroup = cbPkGroup.Checked;
			par.PkName = cbPkName.Checked;
			par.PkArea = cbPkArea.Checked;
			par.PkHeight = cbPkHeight.Checked;
			par.PkRetainT = cbPkRetainT.Checked;
			par.PkNo = cbPkNo.Checked;
			return true;
		}
	}
}
