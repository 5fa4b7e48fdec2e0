/*
 * Shows a modal login dialog where the user picks a rank, then a name and key. The key is checked
 * against the global user list, and successful logins are remembered in a binary file under the
 * startup folder. On load, the remembered list is read and pruned to names still present in
 * Gbl.users. Picking a rank refills the name list and key box from that list. ModelShow fills the
 * ranks and runs the dialog, and btnOK_Click sets LoginUser and closes with OK only when the key
 * matches, then rewrites the remembered list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Common.UserMgr
{
    public class LoginFm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ComboBox cbRank;
        private Label lbName;
        private CheckBox cbRemUserKey;
        private ComboBox cbNames;
        private Label lbRank;
        private TextBox tbKey;
        private Label lbKey;
        private Button btnOK;
        private Label lbUserKeyError;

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
            this.cbRank = new System.Windows.Forms.ComboBox();
            this.lbName = new System.Windows.Forms.Label();
            this.cbRemUserKey = new System.Windows.Forms.CheckBox();
            this.cbNames = new System.Windows.Forms.ComboBox();
            this.lbRank = new System.Windows.Forms.Label();
            this.tbKey = new System.Windows.Forms.TextBox();
            this.lbKey = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.lbUserKeyError = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbRank
            // 
            this.cbRank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRank.FormattingEnabled = true;
            this.cbRank.Location = new System.Drawing.Point(98, 89);
            this.cbRank.Name = "cbRank";
            this.cbRank.Size = new System.Drawing.Size(107, 22);
            this.cbRank.TabIndex = 5;
            this.cbRank.SelectionChangeCommitted += new System.EventHandler(this.cbRank_SelectionChangeCommitted);
            // 
            // lbName
            // 
            this.lbName.AutoSize = true;
            this.lbName.Location = new System.Drawing.Point(29, 27);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(38, 14);
            this.lbName.TabIndex = 4;
            this.lbName.Text = "Name";
            // 
            // cbRemUserKey
            // 
            this.cbRemUserKey.AutoSize = true;
            this.cbRemUserKey.Location = new System.Drawing.Point(32, 127);
            this.cbRemUserKey.Name = "cbRemUserKey";
            this.cbRemUserKey.Size = new System.Drawing.Size(94, 18);
            this.cbRemUserKey.TabIndex = 6;
            this.cbRemUserKey.Text = "RemUserKey";
            this.cbRemUserKey.UseVisualStyleBackColor = true;
            // 
            // cbNames
            // 
            this.cbNames.FormattingEnabled = true;
            this.cbNames.Location = new System.Drawing.Point(98, 23);
            this.cbNames.Name = "cbNames";
            this.cbNames.Size = new System.Drawing.Size(170, 22);
            this.cbNames.TabIndex = 5;
            this.cbNames.SelectionChangeCommitted += new System.EventHandler(this.cbNames_SelectionChangeCommitted);
            this.cbNames.TextChanged += new System.EventHandler(this.cbNames_TextChanged);
            // 
            // lbRank
            // 
            this.lbRank.AutoSize = true;
            this.lbRank.Location = new System.Drawing.Point(29, 93);
            this.lbRank.Name = "lbRank";
            this.lbRank.Size = new System.Drawing.Size(33, 14);
            this.lbRank.TabIndex = 7;
            this.lbRank.Text = "Rank";
            // 
            // tbKey
            // 
            this.tbKey.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.tbKey.Location = new System.Drawing.Point(98, 56);
            this.tbKey.Name = "tbKey";
            this.tbKey.Size = new System.Drawing.Size(170, 22);
            this.tbKey.TabIndex = 9;
            this.tbKey.TextChanged += new System.EventHandler(this.cbNames_TextChanged);
            // 
            // lbKey
            // 
            this.lbKey.AutoSize = true;
            this.lbKey.Location = new System.Drawing.Point(29, 59);
            this.lbKey.Name = "lbKey";
            this.lbKey.Size = new System.Drawing.Size(27, 14);
            this.lbKey.TabIndex = 8;
            this.lbKey.Text = "Key";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(197, 155);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(86, 28);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lbUserKeyError
            // 
            this.lbUserKeyError.AutoSize = true;
            this.lbUserKeyError.ForeColor = System.Drawing.Color.Maroon;
            this.lbUserKeyError.Location = new System.Drawing.Point(4, 186);
            this.lbUserKeyError.Name = "lbUserKeyError";
            this.lbUserKeyError.Size = new System.Drawing.Size(77, 14);
            this.lbUserKeyError.TabIndex = 11;
            this.lbUserKeyError.Text = "UserKeyError";
            this.lbUserKeyError.Visible = false;
            // 
            // LoginFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(314, 204);
            this.Controls.Add(this.lbUserKeyError);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tbKey);
            this.Controls.Add(this.lbKey);
            this.Controls.Add(this.lbRank);
            this.Controls.Add(this.cbRemUserKey);
            this.Controls.Add(this.cbNames);
            this.Controls.Add(this.cbRank);
            this.Controls.Add(this.lbName);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "LoginFm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LoginFm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.LoginFm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LoginFm_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Remembered-logins file, read on Load and rewritten after each successful non-guest
        /// login.
        /// </summary>
        private string file = Application.StartupPath + @"\Config\sys.lgs";

        /// <summary>
        /// Remembered logins, most recently saved first; they prefill the name list and key box for
        /// the chosen rank.
        /// </summary>
        private List<User> logins = new List<User>();
        private User loginUser;
        public LoginFm()
        {
            InitializeComponent();
            this.Text = Txts.OnMain.Login;
            lbName.Text = Txts.OnMain.UsrName;
            lbKey.Text = Txts.OnMain.UsrKey;
            lbRank.Text = Txts.OnMain.UsrRank;
            cbRemUserKey.Text = Txts.OnMain.RemUserKey;
            lbUserKeyError.Text = Txts.OnMain.UserKeyError;
            btnOK.Text = Txts.Common.Ok;
        }

        private void LoginFm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) this.Close();
        }

        #region Model
        /// <summary>
        /// Rank codes map -1 to admin, -2 to assistant, 0 to guest and any other value to user;
        /// passing no codes offers all four. The previous rank text is reselected if it is still
        /// offered; otherwise nothing is selected and the refresh leaves OK disabled. Returns true
        /// only when btnOK_Click accepted a login.
        /// </summary>
        public bool ModelShow(params int[] ranks)
        {
            cbNames.Visible = tbKey.Visible = false;
            // A zero PasswordChar shows the key as plain text.
            tbKey.PasswordChar = Gbl.SUPER ? (char)0 : '*';
            string rank_last = cbRank.Text;
            cbRank.Text = "";
            cbRank.Items.Clear();
            if (ranks.Length == 0)
            {
                cbRank.Items.Add(Txts.OnMain.rkAdmin);
                cbRank.Items.Add(Txts.OnMain.rkAssist);
                cbRank.Items.Add(Txts.OnMain.rkUser);
                cbRank.Items.Add(Txts.OnMain.rkGuest);
            }
            else
            {
                for (int i = 0; i < ranks.Length; i++) switch (ranks[i])
                {
                    case UserRank.admin: cbRank.Items.Add(Txts.OnMain.rkAdmin); break;
                    case UserRank.assist: cbRank.Items.Add(Txts.OnMain.rkAssist); break;
                    case UserRank.guest: cbRank.Items.Add(Txts.OnMain.rkGuest); break;
                    default: cbRank.Items.Add(Txts.OnMain.rkUser); break;
                }
            }
            int index = cbRank.Items.IndexOf(rank_last);
            if (0<=index) cbRank.SelectedIndex = index;
            // Refreshes names, key and OK state for the rank now shown, because setting
            // SelectedIndex from code does not raise SelectionChangeCommitted.
            cbRank_SelectionChangeCommitted(null, null);
            DialogResult dr = ShowDialog();
            return (dr == DialogResult.OK);
        }

        /// <summary>
        /// Also wired to the key box, so editing either the name or the key hides the error label.
        /// </summary>
        private void cbNames_TextChanged(object sender, EventArgs e)
        {
            lbUserKeyError.Visible = false;
        }

        private void cbNames_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (cbNames.SelectedItem == null) return;
            tbKey.Text = (cbNames.SelectedItem as User).KeyText;
            cbRemUserKey.Checked = true;
        }

        /// <summary>
        /// Clears names, key and error, then repopulates from remembered logins. Admin prefills the
        /// key of the first remembered rank -1 entry; assistant and user list remembered names of
        /// rank -2 and above 0; guest needs no name or key. An unknown rank text returns before OK
        /// is re-enabled.
        /// </summary>
        private void cbRank_SelectionChangeCommitted(object sender, EventArgs e)
        {
            cbNames.Items.Clear();
            tbKey.Text = "";
            btnOK.Enabled = false;
            lbUserKeyError.Visible = false;
            if (cbRank.Text == Txts.OnMain.rkAdmin)
            {
                cbNames.Visible = false;
                tbKey.Visible = true;
                for (int i = 0; i < logins.Count; i++) if (logins[i].rank == UserRank.admin)
                    {
                        tbKey.Text = logins[i].KeyText;
                        cbRemUserKey.Checked = true;
                        break;
                    }
            }
            else if (cbRank.Text == Txts.OnMain.rkAssist)
            {
                cbNames.Visible = tbKey.Visible = true;
                cbNames.Text = "";
                for (int i = 0; i < logins.Count; i++) if (logins[i].rank == UserRank.assist) cbNames.Items.Add(logins[i]);
            }
            else if (cbRank.Text == Txts.OnMain.rkUser)
            {
                cbNames.Visible = tbKey.Visible = true;
                cbNames.Text = "";
                for (int i = 0; i < logins.Count; i++) if (logins[i].rank > 0) cbNames.Items.Add(logins[i]);
            }
            else if (cbRank.Text == Txts.OnMain.rkGuest)
            {
                cbNames.Visible = tbKey.Visible = false;
            }
            else return;
            btnOK.Enabled = true;
        }
        public User LoginUser
        {
            get { return loginUser; }
            private set { loginUser = value; }
        }

        /// <summary>
        /// Admin is always checked against Gbl.users[0], while assistants and users are searched
        /// from index 1 by exact name and rank. The key matches when User.MakeKey of the name and
        /// typed key equals the stored key. An empty user list or an unknown rank fails and shows
        /// the error label.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            LoginUser = null;
            bool bad=false;
            lbUserKeyError.Text = Txts.OnMain.UserKeyError;
            if (Gbl.users.Count == 0)
            {
                bad = true;
                lbUserKeyError.Text = Txts.OnMain.UserException;
            }
            else if (cbRank.Text == Txts.OnMain.rkAdmin)
            {
                if (User.MakeKey(Gbl.users[0].name,tbKey.Text) != Gbl.users[0].key) bad = true;
                else LoginUser = Gbl.users[0];
            }
            else if (cbRank.Text == Txts.OnMain.rkAssist)
            {
                for (int i = 1; i < Gbl.users.Count; i++) if (Gbl.users[i].name == cbNames.Text && Gbl.users[i].rank == UserRank.assist)
                    {
                        LoginUser = Gbl.users[i];
                        break;
                    }
                if (LoginUser == null || User.MakeKey(LoginUser.name, tbKey.Text) != LoginUser.key) bad = true;
            }
            else if (cbRank.Text == Txts.OnMain.rkUser)
            {
                for (int i = 1; i < Gbl.users.Count; i++) if (Gbl.users[i].name == cbNames.Text && Gbl.users[i].rank > 0)
                    {
                        LoginUser = Gbl.users[i];
                        break;
                    }
                if (LoginUser == null || User.MakeKey(LoginUser.name, tbKey.Text) != LoginUser.key) bad = true;
            }
            else if (cbRank.Text == Txts.OnMain.rkGuest) LoginUser = Gbl.guest;
            else bad = true;
            if (bad)
            {
                LoginUser = null;
                lbUserKeyError.Visible = true;
            }
            else
            {
                // Setting DialogResult closes the modal dialog; guests return here, so they are
                // never remembered.
                DialogResult = DialogResult.OK;
                if (LoginUser.rank == UserRank.guest) return;
                // Drops every remembered entry with this name (i-- keeps the index on the shifted
                // item), so unchecking remember forgets the user and checking it puts a copy at
                // the front.
                for (int i = 0; i < logins.Count; i++) if (logins[i].name == LoginUser.name) logins.RemoveAt(i--);
                if (cbRemUserKey.Checked) logins.Insert(0, LoginUser.Clone());
                U2000.gbl.Save(new U2000.WriteB(Write), file);
            }
        }
        #endregion
        private void LoginFm_Load(object sender, EventArgs e)
        {
            cbNames.Text = "";
            U2000.gbl.Load(new U2000.ReadB(Read), file, new string[0]);
        }
        #region "读写文件 己记住的用户名 和 密码"
        /// <summary>
        /// The layout is an Int32 count followed by that many User records; records whose name is
        /// not in Gbl.users are read but dropped.
        /// </summary>
        private void Read(System.IO.BinaryReader br)
        {
            logins.Clear();
            int count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                User u = new User();
                u.Read(br);
                foreach (User user in Gbl.users) if (user.name == u.name)
                    {
                        logins.Add(u);
                        break;
                    }
            }
        }
        /// <summary>
        /// Writes the same count-then-records layout that Read expects.
        /// </summary>
        private void Write(System.IO.BinaryWriter bw)
        {
            bw.Write(logins.Count);
            for (int i = 0; i < logins.Count; i++) logins[i].Write(bw);
        }
        #endregion
    }
}
