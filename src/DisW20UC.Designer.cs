namespace Common
{
    partial class DisW20UC
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.lbWaveFrom = new System.Windows.Forms.ToolStripLabel();
            this.tbxF = new System.Windows.Forms.ToolStripTextBox();
            this.lbWaveTo = new System.Windows.Forms.ToolStripLabel();
            this.tbxT = new System.Windows.Forms.ToolStripTextBox();
            this.lbSignalFrom = new System.Windows.Forms.ToolStripLabel();
            this.tbyF = new System.Windows.Forms.ToolStripTextBox();
            this.lbSignalTo = new System.Windows.Forms.ToolStripLabel();
            this.tbyT = new System.Windows.Forms.ToolStripTextBox();
            this.tbSensor = new System.Windows.Forms.ToolStripTextBox();
            this.lbSensor = new System.Windows.Forms.ToolStripLabel();
            this.picbox = new Common.WaveScanBox();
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
                this.lbWaveFrom, this.tbxF, this.lbWaveTo, this.tbxT, this.lbSignalFrom, this.tbyF, this.lbSignalTo, this.tbyT, this.tbSensor, this.lbSensor });

            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(730, 31);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // lbWaveFrom
            // 
            this.lbWaveFrom.Name = "lbWaveFrom";
            this.lbWaveFrom.Size = new System.Drawing.Size(65, 28);
            this.lbWaveFrom.Text = "WaveFrom";
            // 
            // tbxF
            // 
            this.tbxF.Name = "tbxF";
            this.tbxF.Size = new System.Drawing.Size(40, 31);
            this.tbxF.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbx_KeyDown);
            this.tbxF.DoubleClick += new System.EventHandler(this.tb_DoubleClick);
            // 
            // lbWaveTo
            // 
            this.lbWaveTo.Name = "lbWaveTo";
            this.lbWaveTo.Size = new System.Drawing.Size(53, 28);
            this.lbWaveTo.Text = "WaveTo";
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
            // tbSensor
            // 
            this.tbSensor.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbSensor.Name = "tbSensor";
            this.tbSensor.Size = new System.Drawing.Size(50, 31);
            this.tbSensor.TextChanged += new System.EventHandler(this.tbSensor_TextChanged);
            // 
            // lbSensor
            // 
            this.lbSensor.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.lbSensor.Name = "lbSensor";
            this.lbSensor.Size = new System.Drawing.Size(44, 28);
            this.lbSensor.Text = "Sensor";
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
            // WaveScanUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.picbox);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "WaveScanUC";
            this.Size = new System.Drawing.Size(730, 359);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel lbWaveFrom;
        private System.Windows.Forms.ToolStripTextBox tbxF;
        private System.Windows.Forms.ToolStripLabel lbWaveTo;
        private System.Windows.Forms.ToolStripTextBox tbxT;
        private System.Windows.Forms.ToolStripLabel lbSignalFrom;
        private System.Windows.Forms.ToolStripTextBox tbyF;
        private System.Windows.Forms.ToolStripLabel lbSignalTo;
        private System.Windows.Forms.ToolStripTextBox tbyT;
        public WaveScanBox picbox;
        private System.Windows.Forms.ToolStripLabel lbSensor;
        public System.Windows.Forms.ToolStripTextBox tbSensor;
    }
}
