/*
 * A small dialog that asks for the text of a new label on the chromatogram: a text box with OK
 * and Cancel. Each showing starts empty; Content is the text entered.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common
{
    public class NewTextFm : Form
    {
        private TextBox tbContent;

        public NewTextFm()
        {
            tbContent = new TextBox();
            tbContent.Multiline = true;
            tbContent.ScrollBars = ScrollBars.Vertical;
            tbContent.SetBounds(10, 10, 300, 70);
            Button btnOk = new Button(), btnCancel = new Button();
            btnOk.Text = Txts.Common.Ok;
            btnOk.DialogResult = DialogResult.OK;
            btnOk.SetBounds(134, 90, 85, 27);
            btnCancel.Text = Txts.Common.Cancel;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(225, 90, 85, 27);
            Controls.AddRange(new Control[] { tbContent, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Text = Txts.ItgResult.htNewText;
            ClientSize = new Size(320, 127);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>The text entered (lines joined by new lines).</summary>
        public string Content { get { return tbContent.Text; } }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible) return;
            tbContent.Clear();
            tbContent.Focus();
        }
    }
}
