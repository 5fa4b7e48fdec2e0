/*
 * Page setup of a report: edits every field of an RptPage (paper size, orientation, margins, the
 * fonts and colours of titles, items and values, the footer, the pattern image and the system
 * information line). Refresh(true) shows rptPage in the controls, Refresh(false) writes them back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Common.MethodUC
{
    /// <summary>
    /// Edits a report's page setup held in rptPage. The constructor fills cbSize from sizes in list
    /// order, so a combo index and RptPage.SizeStyle name the same entry. Refresh(true) loads
    /// rptPage into the controls, repairing a bad SizeStyle and clamping margins to the boxes'
    /// range. Refresh(false) writes the controls back, cloning the fonts and taking PgSize from the
    /// chosen entry. The pattern dialog is made on first click, reused, and disposed with the
    /// control.
    /// </summary>
    public class RptPageUC : UserControl
    {
        /// <summary>A named paper size, hundredths of an inch.</summary>
        public class PageSize
        {
            public string name;
            public Size size;
            public PageSize(string name, int width, int height) { this.name = name; size = new Size(width, height); }
        }

        /// <summary>The paper sizes offered; RptPage.SizeStyle indexes this list.</summary>
        public static List<PageSize> sizes = new List<PageSize>
        {
            new PageSize("A3", 1169, 1654), new PageSize("A4", 827, 1169), new PageSize("A5", 583, 827),
            new PageSize("B4", 984, 1390), new PageSize("B5", 693, 984),
            new PageSize("Letter", 850, 1100), new PageSize("Legal", 850, 1400),
        };
        /// <summary>Index in sizes of the size used when SizeStyle is -1 (A4).</summary>
        public static int szDefault = 1;
        /// <summary>
        /// Refresh reads and writes whatever RptPage this field holds when it is called, so a
        /// caller that swaps the record must do so before Refresh(true).
        /// </summary>
        public RptPage rptPage = new RptPage();

        private ComboBox cbSize;
        private RadioButton rbVert, rbHorz;
        private NumericUpDown nudLeft, nudRight, nudTop, nudBottom;
        private FontButton btnTitleFont, btnItemFont, btnValueFont;
        private CheckBox cbFooter, cbSysInfo;
        private TextBox tbFooter, tbPattern;
        private Button btnPattern;
        private OpenFileDialog dlgPattern;

        public RptPageUC()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates cbSize; adding the names in list
            // order keeps SelectedIndex equal to the index into sizes.
            foreach (PageSize ps in sizes) cbSize.Items.Add(ps.name);
        }

        /// <summary>
        /// With read true the controls show rptPage; a SizeStyle of -1 or out of range shows the
        /// default size and is set to it. With false the controls are written into rptPage, and
        /// PgSize follows the chosen size.
        /// </summary>
        public void Refresh(bool read)
        {
            RptPage p = rptPage;
            if (read)
            {
                if (p.SizeStyle < 0 || p.SizeStyle >= sizes.Count) p.SizeStyle = szDefault;
                cbSize.SelectedIndex = p.SizeStyle;
                rbHorz.Checked = p.Landscape;
                rbVert.Checked = !p.Landscape;
                // Setting Value outside Minimum or Maximum throws, so stored margins are clamped
                // first: with the box range 0 to 500, a stored 650 shows as 500 and -10 as 0.
                nudLeft.Value = Confine(nudLeft, p.Margins.Left);
                nudRight.Value = Confine(nudRight, p.Margins.Right);
                nudTop.Value = Confine(nudTop, p.Margins.Top);
                nudBottom.Value = Confine(nudBottom, p.Margins.Bottom);
                btnTitleFont.SetFontColor(p.TitleFont, p.TitleColor);
                btnItemFont.SetFontColor(p.ItemFont, p.ItemColor);
                btnValueFont.SetFontColor(p.ValueFont, p.ValueColor);
                // CheckedChanged fires only when the state actually changes, and that handler is
                // what sets tbFooter.Enabled to match.
                cbFooter.Checked = p.UseFooter;
                tbFooter.Text = p.Footer;
                tbPattern.Text = p.Pattern;
                cbSysInfo.Checked = p.SysInfo;
                return;
            }
            // With nothing selected the default A4 entry is stored, so the sizes lookup on the
            // next line never gets -1.
            p.SizeStyle = cbSize.SelectedIndex < 0 ? szDefault : cbSize.SelectedIndex;
            // The listed width and height are stored as they are; orientation is kept apart in
            // Landscape.
            p.PgSize = sizes[p.SizeStyle].size;
            p.Landscape = rbHorz.Checked;
            p.Margins = new Margins((int)nudLeft.Value, (int)nudRight.Value, (int)nudTop.Value, (int)nudBottom.Value);
            // Clone gives rptPage its own Font object instead of sharing the one the button holds.
            p.TitleFont = (Font)btnTitleFont.Font.Clone();
            p.TitleColor = btnTitleFont.ForeColor;
            p.ItemFont = (Font)btnItemFont.Font.Clone();
            p.ItemColor = btnItemFont.ForeColor;
            p.ValueFont = (Font)btnValueFont.Font.Clone();
            p.ValueColor = btnValueFont.ForeColor;
            p.UseFooter = cbFooter.Checked;
            p.Footer = tbFooter.Text;
            // The path is trimmed, so a path typed with surrounding spaces is stored without them.
            p.Pattern = tbPattern.Text.Trim();
            p.SysInfo = cbSysInfo.Checked;
        }

        static decimal Confine(NumericUpDown nud, int v)
        {
            return Math.Max(nud.Minimum, Math.Min(nud.Maximum, v));
        }

        private void cbFooter_CheckedChanged(object sender, EventArgs e)
        {
            // The footer text can be edited only while the footer is switched on.
            tbFooter.Enabled = cbFooter.Checked;
        }

        private void btnPattern_Click(object sender, EventArgs e)
        {
            if (dlgPattern == null)
            {
                dlgPattern = new OpenFileDialog();
                // The filter has two entries: image files under the Pattern text, then all files.
                dlgPattern.Filter = Txts.ReportEdit.Pattern + "|*.bmp;*.jpg;*.jpeg;*.png;*.gif;*.emf;*.wmf|*.*|*.*";
            }
            // The dialog opens on the path currently in the box, and the box changes only when the
            // user confirms with OK.
            dlgPattern.FileName = tbPattern.Text;
            if (dlgPattern.ShowDialog() == DialogResult.OK) tbPattern.Text = dlgPattern.FileName;
        }

        protected override void Dispose(bool disposing)
        {
            // The dialog is never added to Controls, so the base Dispose does not reach it and it
            // is released here.
            if (disposing && dlgPattern != null) dlgPattern.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>Builds and places the controls, with the texts of Txts.ReportEdit.</summary>
        private void InitializeComponent()
        {
            txtReportEdit t = Txts.ReportEdit;
            SuspendLayout();
            Label lbSize = NewLabel(t.PgSize, 6, 9);
            cbSize = new ComboBox();
            cbSize.DropDownStyle = ComboBoxStyle.DropDownList;
            cbSize.SetBounds(80, 6, 100, 22);
            rbVert = new RadioButton();
            rbVert.Text = t.Vert;
            rbVert.SetBounds(190, 6, 70, 22);
            rbHorz = new RadioButton();
            rbHorz.Text = t.Horz;
            rbHorz.SetBounds(262, 6, 70, 22);
            Label lbMargin = NewLabel(t.Margin, 6, 37);
            nudLeft = NewMargin(t.Left, 80, 34);
            nudRight = NewMargin(t.Right, 210, 34);
            nudTop = NewMargin(t.Top, 80, 62);
            nudBottom = NewMargin(t.Bottom, 210, 62);
            btnTitleFont = NewFont(t.Title + t.Font, 6);
            btnItemFont = NewFont(t.Item + t.Font, 117);
            btnValueFont = NewFont(t.Value + t.Font, 228);
            cbFooter = new CheckBox();
            cbFooter.Text = t.PageFooter;
            cbFooter.SetBounds(6, 142, 72, 22);
            cbFooter.CheckedChanged += new EventHandler(cbFooter_CheckedChanged);
            tbFooter = new TextBox();
            tbFooter.SetBounds(80, 142, 255, 22);
            tbFooter.Enabled = false;
            Label lbPattern = NewLabel(t.Pattern, 6, 173);
            tbPattern = new TextBox();
            tbPattern.SetBounds(80, 170, 225, 22);
            btnPattern = new Button();
            btnPattern.Text = "...";
            btnPattern.SetBounds(308, 169, 27, 24);
            btnPattern.Click += new EventHandler(btnPattern_Click);
            cbSysInfo = new CheckBox();
            cbSysInfo.Text = t.SysInfo;
            cbSysInfo.SetBounds(6, 198, 200, 22);
            Controls.AddRange(new Control[] { lbSize, cbSize, rbVert, rbHorz, lbMargin, btnTitleFont, btnItemFont,
                btnValueFont, cbFooter, tbFooter, lbPattern, tbPattern, btnPattern, cbSysInfo });
            Name = "RptPageUC";
            Size = new Size(341, 278);
            ResumeLayout(false);
        }

        Label NewLabel(string text, int x, int y)
        {
            Label lb = new Label();
            lb.Text = text;
            lb.AutoSize = true;
            lb.Location = new Point(x, y);
            return lb;
        }

        /// <summary>A margin box labelled text at (x, y), hundredths of an inch.</summary>
        NumericUpDown NewMargin(string text, int x, int y)
        {
            // The label sits 3 pixels lower than its box so its text lines up with the box's; it
            // goes straight into Controls and only the box is returned.
            Controls.Add(NewLabel(text, x, y + 3));
            NumericUpDown nud = new NumericUpDown();
            // Minimum stays at its default of 0, so a margin ranges over 0 to 500 hundredths of an
            // inch, which is 5 inches.
            nud.Maximum = 500;
            nud.SetBounds(x + 60, y, 60, 22);
            Controls.Add(nud);
            return nud;
        }

        FontButton NewFont(string text, int x)
        {
            FontButton btn = new FontButton();
            btn.Text = text;
            // All three font buttons share one row at y 92, and only x sets them apart.
            btn.SetBounds(x, 92, 107, 44);
            btn.UseVisualStyleBackColor = true;
            return btn;
        }
    }
}
