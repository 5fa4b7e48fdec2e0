/*
 * A modal dialog that accepts a key at up to three rank rows (User, Assist, Admin) and closes with
 * OK as soon as one entered key hashes to the value expected for its row. ShowDialog(rank, lines)
 * resets every row, puts each row's name in its V label and its expected hash in the text box Tag,
 * then disables rows that got no Tag. On OK, btnOK_Click checks the filled rows in the order user,
 * assist, admin against User.MakeKey and shows the unmatched text if none fits. Typing in any key
 * box clears that message.
 */
using System;
using System.Windows.Forms;

namespace Common.Data
{
    public partial class FileKeyFm : Form
    {
        public FileKeyFm()
        {   InitializeComponent();

            // '\0' turns masking off, so the three boxes show plain text when Gbl.SUPER is set.
            tbUser.PasswordChar = tbAssist.PasswordChar = tbAdmin.PasswordChar = Gbl.SUPER ? '\0' : '*';

            lbUser.Text = "(" + Txts.OnMain.rkUser + ")";
            lbAssist.Text = "(" + Txts.OnMain.rkAssist + ")";
            lbAdmin.Text = "(" + Txts.OnMain.rkAdmin + ")";

            btnOK.Text = Txts.Common.Ok;
            btnCancel.Text = Txts.Common.Cancel;
        }
        private void FileKeyFm_Load(object sender, EventArgs e)
        {   lbResult.Text = "";
        }
        private void FileKeyFm_KeyDown(object sender, KeyEventArgs e)
        {   if (e.KeyCode == Keys.Escape)
                Close();
        }

        /// <summary>
        /// Each entry in lines is "name|hash" and must contain a '|', or ss[1] throws. Admin reads
        /// only lines[0] and assist reads lines[0..1]. Any other rank except guest reads lines[2],
        /// so it needs three entries, and a null third entry means lines[1] belongs to the admin
        /// row.
        /// </summary>
        public DialogResult ShowDialog(int rank, params string[] lines)
        {   lbUserV.Text = lbAssistV.Text = lbAdminV.Text = "";
            tbUser.Text = tbAssist.Text = tbAdmin.Text = "";
            tbUser.Tag = tbAssist.Tag = tbAdmin.Tag = null;

            string[] ss;
            switch (rank)
            {
                case UserRank.admin:
                    ss = lines[0].Split('|'); 
                    lbAdminV.Text = ss[0]; tbAdmin.Tag = ss[1];
                 break;
                case UserRank.assist:
                    ss = lines[0].Split('|'); 
                    lbAssistV.Text = ss[0]; tbAssist.Tag = ss[1];
                    ss = lines[1].Split('|'); 
                    lbAdminV.Text = ss[0]; tbAdmin.Tag = ss[1];
                 break;
                case UserRank.guest:
                 break;
                default:
                    ss = lines[0].Split('|'); 
                    lbUserV.Text = ss[0]; tbUser.Tag = ss[1];
                    if (lines[2] != null)
                    { ss = lines[1].Split('|');
                      lbAssistV.Text = ss[0]; tbAssist.Tag = ss[1];
                      ss = lines[2].Split('|');
                      lbAdminV.Text = ss[0]; tbAdmin.Tag = ss[1];
                    }
                    else
                    { ss = lines[1].Split('|');
                      lbAdminV.Text = ss[0]; tbAdmin.Tag = ss[1];
                    }
                    break;
            }

            // A row is usable only when ShowDialog found an expected hash for it.
            tbUser.Enabled = tbUser.Tag != null;
            tbAssist.Enabled = tbAssist.Tag != null;
            tbAdmin.Enabled = tbAdmin.Tag != null;

            return base.ShowDialog();
        }

        /// <summary>
        /// Setting DialogResult on the modal form closes it. A row is tried only when both its name
        /// label and its typed key are non-empty.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {   if (!string.IsNullOrEmpty(lbUserV.Text) && !string.IsNullOrEmpty(tbUser.Text))
                if (UserMgr.User.MakeKey(lbUserV.Text, tbUser.Text) == tbUser.Tag as string)
                { DialogResult = DialogResult.OK;
                  return;
                }
            if (!string.IsNullOrEmpty(lbAssistV.Text) && !string.IsNullOrEmpty(tbAssist.Text))
               if (UserMgr.User.MakeKey(lbAssistV.Text, tbAssist.Text) == tbAssist.Tag as string)
                { DialogResult = DialogResult.OK;
                  return;
                }
            if (!string.IsNullOrEmpty(lbAdminV.Text) && !string.IsNullOrEmpty(tbAdmin.Text))
                if (UserMgr.User.MakeKey(lbAdminV.Text, tbAdmin.Text) == tbAdmin.Tag as string)
                { DialogResult = DialogResult.OK;
                  return;
                }
            lbResult.Text = Txts.Backup.UnmatchKey;
        }

        /// <summary>
        /// All three key boxes share this handler.
        /// </summary>
        private void tbUser_KeyDown(object sender, KeyEventArgs e)
        {
            lbResult.Text = "";
        }
    }

}
