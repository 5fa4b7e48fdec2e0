namespace Common
{
    partial class GvColumnsFm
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.gvColumns = new Common.DragGridView();
            this.clmVisible = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmHeader = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmFormat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gvColumns)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(156, 397);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(278, 397);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 26);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1, 429);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 14);
            this.label1.TabIndex = 1;
            this.label1.Text = "....";
            // 
            // gvColumns
            // 
            this.gvColumns.AllowDrop = true;
            this.gvColumns.AllowUserToAddRows = false;
            this.gvColumns.AllowUserToDeleteRows = false;
            this.gvColumns.AllowUserToResizeRows = false;
            this.gvColumns.BackgroundColor = System.Drawing.Color.White;
            this.gvColumns.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvColumns.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvColumns.ColumnHeadersHeight = 24;
            this.gvColumns.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvColumns.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmVisible,
            this.clmHeader,
            this.clmFormat});
            this.gvColumns.Dock = System.Windows.Forms.DockStyle.Top;
            this.gvColumns.Location = new System.Drawing.Point(4, 4);
            this.gvColumns.Name = "gvColumns";
            this.gvColumns.RowHeadersWidth = 50;
            this.gvColumns.RowTemplate.Height = 23;
            this.gvColumns.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvColumns.ShowCellToolTips = false;
            this.gvColumns.Size = new System.Drawing.Size(389, 383);
            this.gvColumns.TabIndex = 2;
            // 
            // clmVisible
            // 
            this.clmVisible.HeaderText = "Visible";
            this.clmVisible.Name = "clmVisible";
            this.clmVisible.Width = 50;
            // 
            // clmHeader
            // 
            this.clmHeader.HeaderText = "Header";
            this.clmHeader.Name = "clmHeader";
            this.clmHeader.ReadOnly = true;
            this.clmHeader.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmHeader.Width = 180;
            // 
            // clmFormat
            // 
            this.clmFormat.HeaderText = "Format";
            this.clmFormat.Name = "clmFormat";
            this.clmFormat.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.clmFormat.Width = 90;
            // 
            // GvColumnsFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(397, 446);
            this.Controls.Add(this.gvColumns);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GvColumnsFm";
            this.Padding = new System.Windows.Forms.Padding(4);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GvColumnsFm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GvColumnsFm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.gvColumns)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label label1;
        private DragGridView gvColumns;
        private System.Windows.Forms.DataGridViewCheckBoxColumn clmVisible;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmHeader;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmFormat;
    }
}
