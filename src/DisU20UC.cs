/*
 * Shows chromatogram records (U20) in a DisplayBox and lays a tool strip over it with boxes for
 * the axis ranges, a peak-style toggle, a noise/drift toggle and an auxiliary-curve selector.
 * Every list operation is handed on to picbox.dis. Each toolbar handler changes state on
 * picbox.dis (disChain, pk_show, nd_show, auxStyle) and then calls picbox.Invalidate to redraw.
 * InitializeComponent must run before anything else, because every later step uses the controls it
 * creates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Common.Data;
using Common.Display;
using static Common.Txts;
using U2000;

namespace Common {
	public class DisU20UC : UserControl {
		/// <summary>
		/// Set by outside code and read only in ShowNoiseDrift, so a change shows at the next
		/// toggle or ShowNoiseDrift call.
		/// </summary>
		public bool lbNoiseDrift_CanShow = false;

		public DisU20UC()	{
			InitializeComponent();
			lbNoiseDrift.Visible = false;
			lbTimeFrom.Text = Txts.Display.TimeFrom;
			lbTimeTo.Text = Txts.Display.TimeTo;
			lbSignalFrom.Text = Txts.Display.SignalFrom;
			lbSignalTo.Text = Txts.Display.SignalTo;
			btnPeakStyle.Text = Txts.Display.PeakStyle;
			btnNoiseDriftStyle.Text = Txts.Display.NoiseDriftStyle;
			lbAuxilary.Text = Txts.Display.Auxilary;
			lbNoiseDrift.Text = "...";

			cbAuxStyle.Items.Clear();
			// The list is filled in Enum.GetValues order, and cbAuxStyle_SelectedIndexChanged
			// casts the selected index straight back to AuxStyle, so the two orders must match.
			foreach (Common.ICtrls.AuxStyle rs in Enum.GetValues(typeof(Common.ICtrls.AuxStyle)))
				cbAuxStyle.Items.Add(RetRespStyle(rs));

			// Fills the four range boxes from the view that disChain currently holds.
			DisLg dl = picbox.dis.disChain.Current;
			tbxF.Text = dl.xFrom.ToString();
			tbxT.Text = dl.xTo.ToString();
			tbyF.Text = dl.yFrom.ToString();
			tbyT.Text = dl.yTo.ToString();
			// Setting the index raises SelectedIndexChanged, which writes the same style back to
			// picbox.dis.
			cbAuxStyle.SelectedIndex = (int)picbox.dis.auxStyle;

			// Each call moves its mode one step past the value picbox.dis already held and sets
			// the button image to match.
			btnPeakStyle_Click(null, null);
			btnNoiseDriftStyle_Click(null, null);
		}

		/// <summary>
		/// Any AuxStyle without a case here throws, and the constructor then fails while it fills
		/// the list.
		/// </summary>
		public static string RetRespStyle(Common.ICtrls.AuxStyle style) {
			switch (style) {
				case Common.ICtrls.AuxStyle.None: return Txts.Display.asNone;
				case Common.ICtrls.AuxStyle.icGradient: return Txts.Display.asIcGradient;
				case Common.ICtrls.AuxStyle.icFlowRate: return Txts.Display.asIcFlowRate;
				case Common.ICtrls.AuxStyle.icProgTemp: return Txts.Display.asIcProgTemp;
				case Common.ICtrls.AuxStyle.icProgWave: return Txts.Display.asIcProgWave;
				case Common.ICtrls.AuxStyle.Pressure: return Txts.Display.asPressure;
				case Common.ICtrls.AuxStyle.FlowRate: return Txts.Display.asFlowRate;
				case Common.ICtrls.AuxStyle.Temperature: return Txts.Display.asTemperature;
				default: throw new Exception("没实现的AuxStyle");
			}
		}

		/// <summary>根据外部意图，调整色谱曲线的辅助显示状态。驾驭控件的方向是：根据外部的体征</summary>
		public void HideAuxi() {
			// Hides only the noise/drift button and the auxiliary label and selector; the peak
			// button and the range boxes stay visible.
			btnNoiseDriftStyle.Visible = lbAuxilary.Visible = cbAuxStyle.Visible = false;
		}

		/// <summary>设置y轴的单位</summary>
		public void SetSignal(U20 u20, string unit) {
			// A non-null u20 overrides the given unit with its detector_unit, and an empty result
			// falls back to "mAu"; for example, "mV" gives axis label "[mV]".
			if (u20 != null) unit = u20.detector_unit;
			if (string.IsNullOrEmpty(unit)) unit = "mAu";
			picbox.dis.unitY = "[" + unit + "]";
			lbSignalFrom.Text = Txts.Display.From + "[" + unit + "]";
			lbSignalTo.Text = Txts.Display.To + "[" + unit + "]";
		}

		public int ListCount { get { return picbox.dis.Count; } }

		public U20 RetU20(int index) { return picbox.dis.RetItem(index) as U20; }

		/// <summary>
		/// Any item that is not a U20 comes back as null in the array.
		/// </summary>
		public U20[] AllU20s { get {
				U20[] rs = new U20[ListCount];
				for (int n = 0; n < rs.Length; n++) rs[n] = RetU20(n);
				return rs;
			} }
		public U20 CurU20 { get { return picbox.dis.CurItem as U20; } }

		/// <summary>向曲线中追加曲线</summary>
		public void AppendU20(params U20[] u20s) { picbox.dis.AppendU20(u20s); }
		/// <summary>删除曲线</summary>
		public void DeleteU20(U20 u20) { picbox.dis.DeleteU20(u20); }
		/// <summary>清空</summary>
		public void ClearU20s() { picbox.dis.ClearItems(); }

		/// <summary>
		/// Pressing Enter in any range box applies all four, the same as a double-click.
		/// </summary>
		private void tbx_KeyDown(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Return) tb_DoubleClick(null, null); }

		/// <summary>
		/// Parses all four boxes with Single.Parse, which follows the current culture, before it
		/// appends anything. One bad entry shows an error and leaves disChain unchanged.
		/// </summary>
		private void tb_DoubleClick(object sender, EventArgs e) {
			DisLg dl = new DisLg(true);
			try {
				dl.xFrom = Single.Parse(tbxF.Text.Trim());
				dl.xTo = Single.Parse(tbxT.Text.Trim());
				dl.yFrom = Single.Parse(tbyF.Text.Trim());
				dl.yTo = Single.Parse(tbyT.Text.Trim());
				picbox.dis.disChain.Append(dl);
				picbox.Invalidate();
			} catch (Exception ex) { gbl.MsgE(ReportEdit.DisLogic, ex.Message); }
		}

		/// <summary>
		/// Cycles the mode 0 → 1 → 2 → 0.
		/// </summary>
		private void btnPeakStyle_Click(object sender, EventArgs e) {
			picbox.dis.pk_show++;
			if (picbox.dis.pk_show > 2) picbox.dis.pk_show = 0;
			switch (picbox.dis.pk_show) {
				case 0: btnPeakStyle.Image = Imgs.ItgResult.PeakStyle0; break;
				case 1: btnPeakStyle.Image = Imgs.ItgResult.PeakStyle1; break;
				case 2: btnPeakStyle.Image = Imgs.ItgResult.PeakStyle2; break;
			}
			picbox.Invalidate();
		}

		private void btnNoiseDriftStyle_Click(object sender, EventArgs e) {
			picbox.dis.nd_show++;
			if (picbox.dis.nd_show > 2) picbox.dis.nd_show = 0;
			ShowNoiseDrift(picbox.dis.nd_show);
		}

		/// <summary>
		/// A style outside 0–2 is still stored but keeps the old image. The label appears only when
		/// the style is non-zero and lbNoiseDrift_CanShow is true.
		/// </summary>
		public void ShowNoiseDrift(int style) {
			picbox.dis.nd_show = 0;
			switch (picbox.dis.nd_show = style) {
				case 0: btnNoiseDriftStyle.Image = Imgs.ItgResult.NoiseDrift0; break;
				case 1: btnNoiseDriftStyle.Image = Imgs.ItgResult.NoiseDrift1; break;
				case 2: btnNoiseDriftStyle.Image = Imgs.ItgResult.NoiseDrift2; break;
			}
			lbNoiseDrift.Visible = style != 0 && lbNoiseDrift_CanShow;
			picbox.Invalidate();
		}

		private void cbAuxStyle_SelectedIndexChanged(object sender, EventArgs e) {
			Common.ICtrls.AuxStyle auxStyle = ICtrls.AuxStyle.None;
			int i = cbAuxStyle.SelectedIndex;
			// An index of -1 (nothing selected) leaves the style as None.
			if (i >= 0) auxStyle = (Common.ICtrls.AuxStyle)i;
			picbox.dis.auxStyle = auxStyle;
			picbox.Invalidate();
		}
		private void cbAuxStyle_DropDown(object sender, EventArgs e) {
			picbox.dis.ptMsDown = Point.Empty;
		}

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisU20UC));
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.lbTimeFrom = new System.Windows.Forms.ToolStripLabel();
			this.tbxF = new System.Windows.Forms.ToolStripTextBox();
			this.lbTimeTo = new System.Windows.Forms.ToolStripLabel();
			this.tbxT = new System.Windows.Forms.ToolStripTextBox();
			this.lbSignalFrom = new System.Windows.Forms.ToolStripLabel();
			this.tbyF = new System.Windows.Forms.ToolStripTextBox();
			this.lbSignalTo = new System.Windows.Forms.ToolStripLabel();
			this.tbyT = new System.Windows.Forms.ToolStripTextBox();
			this.cbAuxStyle = new System.Windows.Forms.ToolStripComboBox();
			this.lbAuxilary = new System.Windows.Forms.ToolStripLabel();
			this.btnPeakStyle = new System.Windows.Forms.ToolStripButton();
			this.btnNoiseDriftStyle = new System.Windows.Forms.ToolStripButton();
			this.lbNoiseDrift = new System.Windows.Forms.ToolStripLabel();
			this.picbox = new DisplayBox();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picbox)).BeginInit();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.AutoSize = false;
			this.toolStrip1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.lbTimeFrom,
			this.tbxF,
			this.lbTimeTo,
			this.tbxT,
			this.lbSignalFrom,
			this.tbyF,
			this.lbSignalTo,
			this.tbyT,
			this.cbAuxStyle,
			this.lbAuxilary,
			this.btnPeakStyle,
			this.btnNoiseDriftStyle,
			this.lbNoiseDrift});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(730, 31);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// lbTimeFrom
			// 
			this.lbTimeFrom.Name = "lbTimeFrom";
			this.lbTimeFrom.Size = new System.Drawing.Size(61, 28);
			this.lbTimeFrom.Text = "TimeFrom";
			// 
			// tbxF
			// 
			this.tbxF.Name = "tbxF";
			this.tbxF.Size = new System.Drawing.Size(40, 31);
			this.tbxF.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbx_KeyDown);
			this.tbxF.DoubleClick += new System.EventHandler(this.tb_DoubleClick);
			// 
			// lbTimeTo
			// 
			this.lbTimeTo.Name = "lbTimeTo";
			this.lbTimeTo.Size = new System.Drawing.Size(49, 28);
			this.lbTimeTo.Text = "TimeTo";
			// 
			// tbxT
			// 
			this.tbxT.Name = "tbxT";
			this.tbxT.Size = new System.Drawing.Size(40, 31);
			this.tbxT.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbx_KeyDown);
			this.tbxT.DoubleClick += new System.EventHandler(this.tb_DoubleClick);
			// 
			// lbSignalFrom
			// 
			this.lbSignalFrom.Name = "lbSignalFrom";
			this.lbSignalFrom.Size = new System.Drawing.Size(65, 28);
			this.lbSignalFrom.Text = "SignalFrom";
			// 
			// tbyF
			// 
			this.tbyF.Name = "tbyF";
			this.tbyF.Size = new System.Drawing.Size(40, 31);
			this.tbyF.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbx_KeyDown);
			this.tbyF.DoubleClick += new System.EventHandler(this.tb_DoubleClick);
			// 
			// lbSignalTo
			// 
			this.lbSignalTo.Name = "lbSignalTo";
			this.lbSignalTo.Size = new System.Drawing.Size(53, 28);
			this.lbSignalTo.Text = "SignalTo";
			// 
			// tbyT
			// 
			this.tbyT.Name = "tbyT";
			this.tbyT.Size = new System.Drawing.Size(40, 31);
			this.tbyT.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbx_KeyDown);
			this.tbyT.DoubleClick += new System.EventHandler(this.tb_DoubleClick);
			// 
			// cbAuxStyle
			// 
			this.cbAuxStyle.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.cbAuxStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAuxStyle.Name = "cbAuxStyle";
			this.cbAuxStyle.Size = new System.Drawing.Size(80, 31);
			this.cbAuxStyle.SelectedIndexChanged += new System.EventHandler(this.cbAuxStyle_SelectedIndexChanged);
			this.cbAuxStyle.DropDown += new System.EventHandler(this.cbAuxStyle_DropDown);
			// 
			// lbAuxilary
			// 
			this.lbAuxilary.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.lbAuxilary.Name = "lbAuxilary";
			this.lbAuxilary.Size = new System.Drawing.Size(48, 28);
			this.lbAuxilary.Text = "Auxilary";
			// 
			// btnPeakStyle
			// 
			this.btnPeakStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnPeakStyle.Image = ((System.Drawing.Image)(resources.GetObject("btnPeakStyle.Image")));
			this.btnPeakStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnPeakStyle.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
			this.btnPeakStyle.Name = "btnPeakStyle";
			this.btnPeakStyle.Size = new System.Drawing.Size(28, 28);
			this.btnPeakStyle.Click += new System.EventHandler(this.btnPeakStyle_Click);
			// 
			// btnNoiseDriftStyle
			// 
			this.btnNoiseDriftStyle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnNoiseDriftStyle.Image = ((System.Drawing.Image)(resources.GetObject("btnNoiseDriftStyle.Image")));
			this.btnNoiseDriftStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnNoiseDriftStyle.Name = "btnNoiseDriftStyle";
			this.btnNoiseDriftStyle.Size = new System.Drawing.Size(28, 28);
			this.btnNoiseDriftStyle.Text = "NoiseDriftStyle";
			this.btnNoiseDriftStyle.Click += new System.EventHandler(this.btnNoiseDriftStyle_Click);
			// 
			// lbNoiseDrift
			// 
			this.lbNoiseDrift.Name = "lbNoiseDrift";
			this.lbNoiseDrift.Size = new System.Drawing.Size(59, 28);
			this.lbNoiseDrift.Text = "NoiseDrift";
			// 
			// picbox
			// 
			this.picbox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.picbox.Location = new System.Drawing.Point(0, 31);
			this.picbox.Name = "picbox";
			this.picbox.Size = new System.Drawing.Size(730, 328);
			this.picbox.TabIndex = 1;
			this.picbox.TabStop = false;
			// 
			// DisU20UC
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.picbox);
			this.Controls.Add(this.toolStrip1);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "DisplayUC";
			this.Size = new System.Drawing.Size(730, 359);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picbox)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripLabel lbTimeFrom;
		private System.Windows.Forms.ToolStripTextBox tbxF;
		private System.Windows.Forms.ToolStripLabel lbTimeTo;
		private System.Windows.Forms.ToolStripTextBox tbxT;
		private System.Windows.Forms.ToolStripLabel lbSignalFrom;
		private System.Windows.Forms.ToolStripTextBox tbyF;
		private System.Windows.Forms.ToolStripLabel lbSignalTo;
		private System.Windows.Forms.ToolStripTextBox tbyT;
		private System.Windows.Forms.ToolStripLabel lbAuxilary;
		private System.Windows.Forms.ToolStripComboBox cbAuxStyle;
		private System.Windows.Forms.ToolStripButton btnPeakStyle;
		private System.Windows.Forms.ToolStripButton btnNoiseDriftStyle;
		/// <summary>
		/// Public, so callers can reach picbox.dis directly.
		/// </summary>
		public DisplayBox picbox;
		public System.Windows.Forms.ToolStripLabel lbNoiseDrift;
	}
}
