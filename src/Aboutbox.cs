/*
 * Two double-buffered WinForms controls: a tab page, and a text box whose background paint draws a
 * fixed green-yellow string in 30-point Tahoma at (50, 100), while its own paint override draws
 * nothing.
 */
using System.Drawing;

using System.Windows.Forms;
using U2000;

namespace Common
{
    #region 创建自绘图的组件

    /// <summary>启用双缓冲的页面</summary>
    class AboutPage : TabPage
    {
        public AboutPage()
        {
            this.DoubleBuffered = true;
        }
    }
    /// <summary>修改了文本框的背景图</summary>
    class AboutTB : TextBox
    {
        Font font = new Font("Tahoma", 30);
        public AboutTB()
        {
            this.DoubleBuffered = true;
        }
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            pevent.Graphics.DrawString("ABC", font, Brushes.GreenYellow, 50, 100);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            
        }
    }

    #endregion
}
