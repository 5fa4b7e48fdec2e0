/*
 * Designer half of a base control: it builds a Process group docked to the bottom, holding two
 * radio buttons, two sunken labels and an Adopt button whose click goes to btnAdopt_Click. The
 * group exists only as a local in InitializeComponent, so only its children are fields.
 */
namespace Common.MethodUC
{
    partial class mPartUC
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
            System.Windows.Forms.GroupBox gbProcess;
            this.lbAfter = new System.Windows.Forms.Label();
            this.lbBefore = new System.Windows.Forms.Label();
            this.btnAdopt = new System.Windows.Forms.Button();
            this.rbAfter = new System.Windows.Forms.RadioButton();
            this.rbBefore = new System.Windows.Forms.RadioButton();
            gbProcess = new System.Windows.Forms.GroupBox();
            gbProcess.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbProcess
            // 
            gbProcess.Controls.Add(this.lbAfter);
            gbProcess.Controls.Add(this.lbBefore);
            gbProcess.Controls.Add(this.btnAdopt);
            gbProcess.Controls.Add(this.rbAfter);
            gbProcess.Controls.Add(this.rbBefore);
            gbProcess.Dock = System.Windows.Forms.DockStyle.Bottom;
            gbProcess.Location = new System.Drawing.Point(0, 253);
            gbProcess.Name = "gbProcess";
            gbProcess.Size = new System.Drawing.Size(700, 106);
            gbProcess.TabIndex = 5;
            gbProcess.TabStop = false;
            gbProcess.Text = "Process";
            // 
            // lbAfter
            // 
            this.lbAfter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.lbAfter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbAfter.Location = new System.Drawing.Point(207, 61);
            this.lbAfter.Name = "lbAfter";
            this.lbAfter.Size = new System.Drawing.Size(261, 23);
            this.lbAfter.TabIndex = 3;
            // 
            // lbBefore
            // 
            this.lbBefore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.lbBefore.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbBefore.Location = new System.Drawing.Point(207, 26);
            this.lbBefore.Name = "lbBefore";
            this.lbBefore.Size = new System.Drawing.Size(261, 23);
            this.lbBefore.TabIndex = 3;
            // 
            // btnAdopt
            // 
            this.btnAdopt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdopt.Location = new System.Drawing.Point(542, 37);
            this.btnAdopt.Name = "btnAdopt";
            this.btnAdopt.Size = new System.Drawing.Size(147, 35);
            this.btnAdopt.TabIndex = 2;
            this.btnAdopt.Text = "Adopt";
            this.btnAdopt.UseVisualStyleBackColor = true;
            this.btnAdopt.Click += new System.EventHandler(this.btnAdopt_Click);
            // 
            // rbAfter
            // 
            this.rbAfter.AutoSize = true;
            this.rbAfter.Location = new System.Drawing.Point(19, 64);
            this.rbAfter.Name = "rbAfter";
            this.rbAfter.Size = new System.Drawing.Size(57, 18);
            this.rbAfter.TabIndex = 1;
            this.rbAfter.TabStop = true;
            this.rbAfter.Text = "radioButton2";
            this.rbAfter.UseVisualStyleBackColor = true;
            // 
            // rbBefore
            // 
            this.rbBefore.AutoSize = true;
            this.rbBefore.Location = new System.Drawing.Point(19, 29);
            this.rbBefore.Name = "rbBefore";
            this.rbBefore.Size = new System.Drawing.Size(57, 18);
            this.rbBefore.TabIndex = 0;
            this.rbBefore.TabStop = true;
            this.rbBefore.Text = "radioButton1";
            this.rbBefore.UseVisualStyleBackColor = true;
            // 
            // mPartUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(gbProcess);
            this.Name = "mPartUC";
            this.Size = new System.Drawing.Size(700, 359);
            this.Controls.SetChildIndex(gbProcess, 0);
            gbProcess.ResumeLayout(false);
            gbProcess.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Protected rather than private, so a derived control's designer code can move it, as
        /// GraphOptUC's does.
        /// </summary>
        protected System.Windows.Forms.Button btnAdopt;
        private System.Windows.Forms.RadioButton rbAfter;
        private System.Windows.Forms.RadioButton rbBefore;
        private System.Windows.Forms.Label lbAfter;
        private System.Windows.Forms.Label lbBefore;

    }
}
