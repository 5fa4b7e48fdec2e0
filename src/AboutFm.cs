/*
 * Builds a modal dialog with four tabs: a painted About page, release notes, a description and a
 * plugin-development guide. Callers fill the notes and description through ShowDialog(string,
 * string), which then shows the form. The About page is redrawn on every Paint: tpAbout_Paint
 * stacks text blocks upward from the bottom-right through draw. draw shares the g and right fields
 * and returns each block's rectangle; the website's is kept in webRC. The mouse handlers hit-test
 * webRC to show a hand cursor and open the site. The guide tab saves an embedded archive to a file
 * the user picks.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using U2000;

namespace Common
{
    public class AboutFm : Form
    {
        #region 自动生成代码
        private Button btnOK;
        private TabControl tcAbout;
        private TabPage tpNew;
        private AboutPage tpAbout;
        private AboutPage tpDescript;
        private TabPage tpPluginDev;
        private AboutTB tbNew;
        private AboutTB tbDescript;
        private AboutTB tbPluginDev;
        private Label lbRights;
        private Panel panel1;
        private PictureBox pictureBox1;
        private Label lbDevExample;
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            if (disposing)
                foreach (IDisposable d in new IDisposable[] { fontT, fontTe, fontC, fontB, font, pen, sb, sfdDevExample })
                    if (d != null) d.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutFm));
            this.btnOK = new System.Windows.Forms.Button();
            this.lbRights = new System.Windows.Forms.Label();
            this.tcAbout = new System.Windows.Forms.TabControl();
            this.tpAbout = new Common.AboutPage();
            this.tpNew = new System.Windows.Forms.TabPage();
            this.tbNew = new Common.AboutTB();
            this.tpDescript = new Common.AboutPage();
            this.tbDescript = new Common.AboutTB();
            this.tpPluginDev = new System.Windows.Forms.TabPage();
            this.tbPluginDev = new Common.AboutTB();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbDevExample = new System.Windows.Forms.Label();
            this.tcAbout.SuspendLayout();
            this.tpNew.SuspendLayout();
            this.tpDescript.SuspendLayout();
            this.tpPluginDev.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(409, 352);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 28);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // lbRights
            // 
            this.lbRights.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbRights.AutoSize = true;
            this.lbRights.BackColor = System.Drawing.Color.Transparent;
            this.lbRights.Font = new System.Drawing.Font("Tahoma", 7F);
            this.lbRights.ForeColor = System.Drawing.Color.LightGray;
            this.lbRights.Location = new System.Drawing.Point(9, 355);
            this.lbRights.Name = "lbRights";
            this.lbRights.Size = new System.Drawing.Size(30, 12);
            this.lbRights.TabIndex = 1;
            this.lbRights.Text = "label1";
            // 
            // tcAbout
            // 
            this.tcAbout.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tcAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcAbout.Controls.Add(this.tpAbout);
            this.tcAbout.Controls.Add(this.tpNew);
            this.tcAbout.Controls.Add(this.tpDescript);
            this.tcAbout.Controls.Add(this.tpPluginDev);
            this.tcAbout.ItemSize = new System.Drawing.Size(64, 24);
            this.tcAbout.Location = new System.Drawing.Point(5, 8);
            this.tcAbout.Name = "tcAbout";
            this.tcAbout.SelectedIndex = 0;
            this.tcAbout.Size = new System.Drawing.Size(574, 332);
            this.tcAbout.TabIndex = 1;
            this.tcAbout.SelectedIndexChanged += new System.EventHandler(this.tcAbout_SelectedIndexChanged);
            // 
            // tpAbout
            //
            this.tpAbout.Location = new System.Drawing.Point(4, 4);
            this.tpAbout.Name = "tpAbout";
            this.tpAbout.Padding = new System.Windows.Forms.Padding(3);
            this.tpAbout.Size = new System.Drawing.Size(566, 300);
            this.tpAbout.TabIndex = 2;
            this.tpAbout.Text = "About";
            this.tpAbout.UseVisualStyleBackColor = true;
            this.tpAbout.Paint += new System.Windows.Forms.PaintEventHandler(this.tpAbout_Paint);
            this.tpAbout.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tpAbout_MouseMove);
            this.tpAbout.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tpAbout_MouseDown);
            // 
            // tpNew
            // 
            this.tpNew.Controls.Add(this.tbNew);
            this.tpNew.Location = new System.Drawing.Point(4, 4);
            this.tpNew.Name = "tpNew";
            this.tpNew.Padding = new System.Windows.Forms.Padding(3);
            this.tpNew.Size = new System.Drawing.Size(566, 300);
            this.tpNew.TabIndex = 0;
            this.tpNew.Text = "New";
            this.tpNew.UseVisualStyleBackColor = true;
            // 
            // tbNew
            // 
            this.tbNew.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbNew.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbNew.Font = new System.Drawing.Font("Tahoma", 10F);
            this.tbNew.Location = new System.Drawing.Point(3, 3);
            this.tbNew.Multiline = true;
            this.tbNew.Name = "tbNew";
            this.tbNew.ReadOnly = true;
            this.tbNew.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbNew.Size = new System.Drawing.Size(560, 294);
            this.tbNew.TabIndex = 0;
            // 
            // tpDescript
            // 
            this.tpDescript.Controls.Add(this.tbDescript);
            this.tpDescript.Location = new System.Drawing.Point(4, 4);
            this.tpDescript.Name = "tpDescript";
            this.tpDescript.Size = new System.Drawing.Size(566, 300);
            this.tpDescript.TabIndex = 1;
            this.tpDescript.Text = "Descript";
            this.tpDescript.UseVisualStyleBackColor = true;
            // 
            // tbDescript
            // 
            this.tbDescript.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDescript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbDescript.Font = new System.Drawing.Font("Tahoma", 10F);
            this.tbDescript.Location = new System.Drawing.Point(0, 0);
            this.tbDescript.Multiline = true;
            this.tbDescript.Name = "tbDescript";
            this.tbDescript.ReadOnly = true;
            this.tbDescript.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbDescript.Size = new System.Drawing.Size(566, 300);
            this.tbDescript.TabIndex = 1;
            // 
            // tpPluginDev
            // 
            this.tpPluginDev.Controls.Add(this.tbPluginDev);
            this.tpPluginDev.Controls.Add(this.panel1);
            this.tpPluginDev.Location = new System.Drawing.Point(4, 4);
            this.tpPluginDev.Name = "tpPluginDev";
            this.tpPluginDev.Size = new System.Drawing.Size(566, 300);
            this.tpPluginDev.TabIndex = 3;
            this.tpPluginDev.Text = "PluginDev";
            this.tpPluginDev.UseVisualStyleBackColor = true;
            // 
            // tbPluginDev
            // 
            this.tbPluginDev.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPluginDev.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbPluginDev.Font = new System.Drawing.Font("Tahoma", 10F);
            this.tbPluginDev.Location = new System.Drawing.Point(0, 0);
            this.tbPluginDev.Multiline = true;
            this.tbPluginDev.Name = "tbPluginDev";
            this.tbPluginDev.ReadOnly = true;
            this.tbPluginDev.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbPluginDev.Size = new System.Drawing.Size(566, 275);
            this.tbPluginDev.TabIndex = 2;
            this.tbPluginDev.Text = @"
        欢迎广大用户自主开发插件应用

说明:
1. 工作站提供了开发硬件控制的接口:
    只要有硬件的通信协议,即可编写控制外部硬件设备的 插件.dll
2. 界面语言: 
    主程序快捷按钮栏,右侧的大图标,单击即可在Config目录生成Texts文件夹.
    用户可自行更改使用全套的界面,比如其它语言版本. 
    (”关于”对话框页面1的内容,需 ”帮助.[SoftName]” 通过加密锁验证有效)
3. 界面图标: 
    (Config\Images中是程序使用的全套图标)
    用户可自行更换,注意不要改变(像素)大小! 
    图标左上角(0,0)像素的颜色,为指定透明色.
        (公开项中: ”关于”,”软件” 两张图片,只在软件名称非U2000时采用
        ”关于”: 即软件关于对话框,第1个页面的图像背景
        ”软件”: 即主程序快捷按钮栏,右边的大图像)
4. 开发插件时,若更改了软件名称: U2000,请在购买加密锁时,告知新的名称

示例工程
环境:                    Win7 x64  .NET3
工具:                    Microsoft Visual Studio 2008 C#
生成-目标平台:    x86

源码推荐阅读顺序:
    1. Ctrl.cs                    子件基类
    2. ComProtocol.cs        通信协议
    3. Sampler.cs             进样器子件
    4. ......                       其它子件

结构:
    一个产品(仪器)一般包括几个部分(子件),
    比如一台液相仪,包括进样器,泵,检测器等.
    这台仪器与电脑连接,会使用一套 通讯协议(串口/网口…)
    因此,结构是:
                通讯协议(组件)    实现IComProtocol接口
    下辖:   子件1:进样器       建议实现ISampler接口
                子件2:泵              建议实现ICtrl接口
                子件3:柱温箱       建议实现ICtrl接口
                子件4:检测器       建议实现IChannel接口
                子件5:馏分收集   建议实现INotify接口
                子件…
    实现ICtrl的就成为子件;
    另外提供了几个专门的接口(在ICtrl上增加了相应特色函数)
        ISampler    可通知主程序进样已完成
        IChannel    可设置信号频率,单位
        IManage    可设置仪器相关内容,比如是否开启波长扫描
        INotify        可获得主程序反馈,比如判峰过程的峰起/峰止
        IResult        可定制谱图内容显示,比如用仿真界面代替传统列表

程序启动时,会扫描Config\*.dll中所有的[通讯协议]
[仪器配置]对话框显示 协议(组件) 中包含的子件

某些企业产品是单一子件,比如专业生产自动进样器的企业. 
所以,一个通信协议下仅有1个子件,是正常而普遍的,可灵活设计.

                                                            赛智科技(杭州)有限公司
                                                                                2016年6月
";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.lbDevExample);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 275);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(566, 25);
            this.panel1.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(18, 18);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // lbDevExample
            // 
            this.lbDevExample.AutoSize = true;
            this.lbDevExample.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbDevExample.ForeColor = System.Drawing.Color.Blue;
            this.lbDevExample.Location = new System.Drawing.Point(34, 6);
            this.lbDevExample.Name = "lbDevExample";
            this.lbDevExample.Size = new System.Drawing.Size(73, 14);
            this.lbDevExample.TabIndex = 5;
            this.lbDevExample.Text = "DevExample";
            this.lbDevExample.Click += new System.EventHandler(this.lbDevExample_Click);
            // 
            // AboutFm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 400);
            this.Controls.Add(this.lbRights);
            this.Controls.Add(this.tcAbout);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "AboutFm";
            this.Padding = new System.Windows.Forms.Padding(10, 9, 10, 9);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AboutBox";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AboutBox_KeyDown);
            this.tcAbout.ResumeLayout(false);
            this.tpNew.ResumeLayout(false);
            this.tpNew.PerformLayout();
            this.tpDescript.ResumeLayout(false);
            this.tpDescript.PerformLayout();
            this.tpPluginDev.ResumeLayout(false);
            this.tpPluginDev.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        //---------------------------------------------------------
        public AboutFm()
        {
            // The controls must exist before their texts are set; calling
            // tcAbout_SelectedIndexChanged directly sets lbRights' starting visibility for the
            // first tab.
            InitializeComponent();
            this.Icon = Imgs.GetIcon(Imgs.Common.About);

            string about = "U2000色谱工作站 1.0" + "\r\n" +
                "版权 @ 2008-2020" + "\r\n" +
                "赛智科技(杭州)有限公司";
            lbRights.Text = about;
            tpPluginDev.Text = "插件开发";
            lbDevExample.Text = "仪器插件开发示例.RAR";
            tcAbout_SelectedIndexChanged(null, null);
            this.Text = Txts.Help.About + " " + gbl.SoftName; //SoftName
            tpAbout.Text = Txts.Help.About;
            tpNew.Text = Txts.Help.New;
            tpDescript.Text = Txts.Help.Description;
            btnOK.Text = Txts.Common.Ok;
        }
        private void AboutBox_KeyDown(object sender, KeyEventArgs e)
        { if (e.KeyCode == Keys.Escape) this.Close(); }
        /// <summary>
        /// Only the tab leaves the collection; the page and its controls remain as fields.
        /// </summary>
        public void Hide_tpDevExample()  { tcAbout.TabPages.Remove(tpPluginDev); }
        private void tcAbout_SelectedIndexChanged(object sender, EventArgs e)
        { lbRights.Visible = (tcAbout.SelectedTab == tpDescript); }
        private Font fontT = new Font("Microsoft YaHei", 32, FontStyle.Bold);
        private Font fontTe = new Font("Microsoft YaHei", 16, FontStyle.Regular);
        private Font fontC = new Font("Microsoft YaHei", 18, FontStyle.Italic);
        private Font fontB = new Font("Microsoft YaHei", 10, FontStyle.Bold);
        private Font font = new Font("Microsoft YaHei", 10);
        private Pen pen = new Pen(Color.AliceBlue, 1.6f);
        private SolidBrush sb = new SolidBrush(Color.AliceBlue);
        /// <summary>
        /// Drawing runs bottom-up: curY starts 10 pixels above the bottom and each draw call moves
        /// it up by one text height, so the website lands lowest and the software name highest.
        /// </summary>
        private void tpAbout_Paint(object sender, PaintEventArgs e) 
        {
            Rectangle r = tpAbout.ClientRectangle;
            g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            // The background is Imgs.Public.About unless SoftCode equals one specific code; in
            // that case one of two embedded resources is chosen by whether Company contains a
            // given substring.
            Image img = gbl.SoftCode != "080668" ? Imgs.Public.About :
                       !gbl.Company.Contains("中国") ? Properties.Resources.About : Properties.Resources.Default;
            // The same substring check swaps the italic company font for a regular one, and fontC
            // keeps that font for later paints.
            if (gbl.Company.Contains("中国") && fontC.Italic)
            {
                fontC.Dispose();
                fontC = new Font("Microsoft YaHei", 18, FontStyle.Regular);
            }
            if (img != null) g.DrawImage(img, r);
            right = r.Width - 20;
            float curY = r.Height - 10;
            // Only the website rectangle is stored, because the mouse handlers hit-test against
            // it.
            webRC = draw(gbl.AboutWebsite, font, ref curY, Brushes.Blue);
            draw(gbl.AboutTelephone, font, ref curY, Brushes.Black);
            draw(gbl.AboutCopyright, font, ref curY, Brushes.Black);
            draw(gbl.AboutVersion, font, ref curY, Brushes.Black);
            draw(gbl.Company, fontC, ref curY, Brushes.Black);
            RectangleF rc = draw(gbl.CurTitle, fontTe, ref curY, Brushes.Gold);
            // The title is drawn again in black, one pixel down and right, on top of the gold
            // copy.
            rc.Offset(1, 1); g.DrawString(gbl.CurTitle, fontTe, Brushes.Black, rc);

            SizeF s = g.MeasureString(gbl.SoftName, fontT);
            // The font shrinks 2 points at a time until the name is at most 380 pixels wide or the
            // size reaches 10 (32, 30, 28, and so on). fontT is a field, so the smaller size
            // carries into later paints.
            while (s.Width > 380 && fontT.Size > 10)
            {
                fontT = new Font("Microsoft YaHei", fontT.Size - 2, FontStyle.Bold);
                s = g.MeasureString(gbl.SoftName, fontT);
            }
            rc = draw(gbl.SoftName, fontT, ref curY, Brushes.LightGray);
            // The name is layered three times: LightGray at rc, Gold 4 pixels up-left, then Black
            // 2 pixels back toward the original.
            rc.Offset(-4, -4); g.DrawString(gbl.SoftName, fontT, Brushes.Gold, rc);
            rc.Offset(2, 2); g.DrawString(gbl.SoftName, fontT, Brushes.Black, rc);
        }
        /// <summary>
        /// Right-aligns the text at right, with curY moved up by its height but never above 10. It
        /// frames the text with a margin widened 10 pixels leftward, draws the text and returns the
        /// unwidened text rectangle.
        /// </summary>
        private RectangleF draw(string str, Font font, ref float curY, Brush brush)
        {
            SizeF s = g.MeasureString(str, font);
            curY -= s.Height;
            curY = Math.Max(10, curY);
            RectangleF rc1 = new RectangleF(right - s.Width, curY, s.Width, s.Height);
            RectangleF rc = new RectangleF(rc1.Left - 10, rc1.Top, rc1.Width + 10, rc1.Height);
            // The fading band is about 40% of the box height, clamped to 2–30 pixels, and k steps
            // alpha from 10 toward 220. Example: a 25-pixel box gives lj 10 and k 21, so 10 rings
            // each one pixel further in.
            float lj = Math.Max(2, rc.Height * 0.4F);
            lj = Math.Min(lj, 30);
            int b = 220, a = 10;
            int k = Convert.ToInt32((b - a) / lj);
            for (int i = a; i < b; i += k)
            {
                if (rc.Height <= 0) break;
                pen.Color = Color.FromArgb(i, Color.WhiteSmoke);
                g.DrawRectangle(pen, rc.Left, rc.Top, rc.Width, rc.Height);
                rc.Inflate(-1, -1);
            }
            // The remaining rings reuse the last, most opaque colour until the box collapses,
            // forming a solid backing behind the text.
            while (true)
            {
                if (rc.Height <= 0) break;
                g.DrawRectangle(pen, rc.Left, rc.Top, rc.Width, rc.Height);
                rc.Inflate(-1, -1);
            }
            g.DrawString(str, font, brush, rc1);
            return rc1;
        }
        private void tpAbout_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // tpAbout_MouseMove sets the hand cursor only over webRC, so a left click opens
                // the site only there; start failures are reported through gbl.MsgE.
                if (e.Button == MouseButtons.Left &&
                    tpAbout.Cursor == Cursors.Hand)
                    System.Diagnostics.Process.Start(gbl.AboutWebsite);
            }
            catch (Exception err) { gbl.MsgE(gbl.AboutWebsite, err.Message); }
        }
        private void tpAbout_MouseMove(object sender, MouseEventArgs e)
        { tpAbout.Cursor = webRC.Contains(e.Location) ? Cursors.Hand : Cursors.Default; }

        private RectangleF webRC;
        private Graphics g;
        private float right;
        private SaveFileDialog sfdDevExample;
        /// <summary>
        /// The call blocks until the dialog closes and discards its result; the description is also
        /// stored in tpDescript.Tag.
        /// </summary>
        public void ShowDialog(string New, string Descript)
        {
            tbNew.Text = New;
            tpDescript.Tag = tbDescript.Text = Descript;
            this.ShowDialog();
        }
        private void lbDevExample_Click(object sender, EventArgs e)
        {
            // The save dialog is created on the first click and reused afterwards.
            if (sfdDevExample == null)
            {
                sfdDevExample = new SaveFileDialog();
                sfdDevExample.Title = lbDevExample.Text;
                sfdDevExample.Filter = "(*.RAR)|*.RAR";
            }
            sfdDevExample.FileName = lbDevExample.Text;
            if (!(sfdDevExample.ShowDialog() == DialogResult.OK)) return;
            // The embedded archive is written in one call; FileMode.Create overwrites an existing
            // file, and open and write errors are reported instead of thrown.
            byte[] b = Properties.Resources.PluginDemo;
            FileStream f = null;
            try
            {
                f = new FileStream(sfdDevExample.FileName, FileMode.Create);
                f.Write(b, 0, b.Length);
            }
            catch (Exception err) { gbl.MsgE(Txts.Backup.Download + lbDevExample.Text, err.Message); }
            finally { if (f != null) f.Close(); }
        }
    }
}
