/*
 * A button that edits its own Font and ForeColor: clicking opens a font dialog seeded with them
 * and applies the choice only on OK, so callers read the result back from the button.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Common
{
    public class FontButton : Button
    {

        private FontDialog fdChoose = new FontDialog();
        public FontButton() : base()
        {
            fdChoose.ShowColor = true;
            this.Click += new EventHandler(LclFontBtn_Click);
        }
        public bool IsColor
        {
            get { return fdChoose.ShowColor; }
            set { fdChoose.ShowColor = value; }
        }
        private void LclFontBtn_Click(object sender, EventArgs e)
        {
            fdChoose.Font = this.Font;
            fdChoose.Color = this.ForeColor;
            if (fdChoose.ShowDialog() == DialogResult.OK)
            {
                this.ForeColor = fdChoose.Color;
                this.Font = fdChoose.Font;
            }
        }
        public void SetFontColor(Font font, Color color)
        {
            // Clones the font so the button does not share the caller's Font object.
            this.Font = (Font)font.Clone();
            this.ForeColor = color;
        }
    }
}
