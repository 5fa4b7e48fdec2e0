namespace Common.Data
{
    partial class FileKeyFm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lbUserV = new System.Windows.Forms.Label();
            this.tbUser = new System.Windows.Forms.TextBox();
            this.lbAssistV = new System.Windows.Forms.Label();
            this.tbAssist = new System.Windows.Forms.TextBox();
            this.lbAdminV = new System.Windows.Forms.Label();
            this.tbAdmin = new System.Windows.Forms.TextBox();
            this.lbAdmin = new System.Windows.Forms.Label();
            this.lbAssist = new System.Windows.Forms.Label();
            this.lbUser = new System.Windows.Forms.Label();
            this.lbResult = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(251, 124);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(78, 27);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(153, 124);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 27);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lbUserV
            // 
            this.lbUserV.AutoSize = true;
            this.lbUserV.Location = new System.Drawing.Point(80, 22);
            this.lbUserV.Name = "lbUserV";
            this.lbUserV.Size = new System.Drawing.Size(39, 14);
            this.lbUserV.TabIndex = 1;
            this.lbUserV.Text = "UserV";
            // 
            // tbUser
            // 
            this.tbUser.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbUser.Location = new System.Drawing.Point(135, 19);
            this.tbUser.Name = "tbUser";
            this.tbUser.Size = new System.Drawing.Size(228, 22);
            this.tbUser.TabIndex = 2;
            this.tbUser.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbUser_KeyDown);
            // 
            // lbAssistV
            // 
            this.lbAssistV.AutoSize = true;
            this.lbAssistV.Location = new System.Drawing.Point(80, 50);
            this.lbAssistV.Name = "lbAssistV";
            this.lbAssistV.Size = new System.Drawing.Size(45, 14);
            this.lbAssistV.TabIndex = 1;
            this.lbAssistV.Text = "AssistV";
            // 
            // tbAssist
            // 
            this.tbAssist.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbAssist.Location = new System.Drawing.Point(135, 47);
            this.tbAssist.Name = "tbAssist";
            this.tbAssist.Size = new System.Drawing.Size(228, 22);
            this.tbAssist.TabIndex = 2;
            this.tbAssist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbUser_KeyDown);
            // 
            // lbAdminV
            // 
            this.lbAdminV.AutoSize = true;
            this.lbAdminV.Location = new System.Drawing.Point(80, 78);
            this.lbAdminV.Name = "lbAdminV";
            this.lbAdminV.Size = new System.Drawing.Size(49, 14);
            this.lbAdminV.TabIndex = 1;
            this.lbAdminV.Text = "AdminV";
            // 
            // tbAdmin
            // 
            this.tbAdmin.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbAdmin.Location = new System.Drawing.Point(135, 75);
            this.tbAdmin.Name = "tbAdmin";
            this.tbAdmin.Size = new System.Drawing.Size(228, 22);
            this.tbAdmin.TabIndex = 2;
            this.tbAdmin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbUser_KeyDown);
            // 
            // lbAdmin
            // 
            this.lbAdmin.AutoSize = true;
            this.lbAdmin.Location = new System.Drawing.Point(12, 78);
            this.lbAdmin.Name = "lbAdmin";
            this.lbAdmin.Size = new System.Drawing.Size(41, 14);
            this.lbAdmin.TabIndex = 5;
            this.lbAdmin.Text = "Admin";
            // 
            // lbAssist
            // 
            this.lbAssist.AutoSize = true;
            this.lbAssist.Location = new System.Drawing.Point(12, 50);
            this.lbAssist.Name = "lbAssist";
            this.lbAssist.Size = new System.Drawing.Size(37, 14);
            this.lbAssist.TabIndex = 4;
            this.lbAssist.Text = "Assist";
            // 
            // lbUser
            // 
            this.lbUser.AutoSize = true;
            this.lbUser.Location = new System.Drawing.Point(12, 22);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new System.Drawing.Size(31, 14);
            this.lbUser.TabIndex = 3;
            this.lbUser.Text = "User";
            // 
            // lbResult
            // 
            this.lbResult.AutoSize = true;
            this.lbResult.ForeColor = System.Drawing.Color.DarkRed;
            this.lbResult.Location = new System.Drawing.Point(12, 168);
            this.lbResult.Name = "lbResult";
            this.lbResult.Size = new System.Drawing.Size(40, 14);
            this.lbResult.TabIndex = 5;
            this.lbResult.Text = "Result";
            // 
            // FileKeyFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(378, 191);
            this.Controls.Add(this.lbResult);
            this.Controls.Add(this.lbAdmin);
            this.Controls.Add(this.lbAssist);
            this.Controls.Add(this.lbUser);
            this.Controls.Add(this.tbAdmin);
            this.Controls.Add(this.lbAdminV);
            this.Controls.Add(this.tbAssist);
            this.Controls.Add(this.lbAssistV);
            this.Controls.Add(this.tbUser);
            this.Controls.Add(this.lbUserV);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "FileKeyFm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FileKeyFm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FileKeyFm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FileKeyFm_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lbUserV;
        private System.Windows.Forms.TextBox tbUser;
        private System.Windows.Forms.Label lbAssistV;
        private System.Windows.Forms.TextBox tbAssist;
        private System.Windows.Forms.Label lbAdminV;
        private System.Windows.Forms.TextBox tbAdmin;
        private System.Windows.Forms.Label lbAdmin;
        private System.Windows.Forms.Label lbAssist;
        private System.Windows.Forms.Label lbUser;
        private System.Windows.Forms.Label lbResult;
    }
}
