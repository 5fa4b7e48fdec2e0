/*
 * The example's main form: the chromatograms in a DisU20UC, and the compound, calculation, graph
 * and report pages bound to the current record's method. It offers ssRunAsync, which the
 * compound page calls to load standard runs in the background, and hands its window messages to
 * Gbl.WndProc.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Common;
using Common.Data;
using Common.MethodUC;
using Common.UserMgr;

namespace Example
{
    public class MainFm : Form
    {
        public DisU20UC display = new DisU20UC();
        public CompoundsUC compounds = new CompoundsUC();
        public CalculateUC calculate = new CalculateUC();
        public GraphOptUC graphOpt = new GraphOptUC();
        public ReportEditUC reportEdit = new ReportEditUC();
        private ToolStripProgressBar progress = new ToolStripProgressBar();
        private ToolStripStatusLabel status = new ToolStripStatusLabel();

        public MainFm(User login, params string[] files)
        {
            Text = U2000.gbl.CurTitle;
            Width = 1000; Height = 720;
            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            Control[] pages = { display, compounds, calculate, graphOpt, reportEdit };
            string[] titles = { Txts.Common.Chromatograph, Txts.Compounds.Compounds, Txts.Calculate.Calculate,
                                Txts.GraphOpt.GraphOpt, Txts.ReportEdit.ReportEdit };
            for (int i = 0; i < pages.Length; i++)
            {
                TabPage page = new TabPage(titles[i]);
                pages[i].Dock = DockStyle.Fill;
                page.Controls.Add(pages[i]);
                tabs.TabPages.Add(page);
            }
            StatusStrip strip = new StatusStrip();
            strip.Items.Add(status);
            strip.Items.Add(progress);
            Controls.Add(tabs);
            Controls.Add(strip);

            compounds.login = login;
            ItgResultUC.SetPrintGrids(compounds); // the report's tables take their layouts from these grids
            Method method = new Method();
            foreach (string file in files)
            {
                U20 u20 = new U20();
                if (!u20.Load(login, file) || !u20.Analysis(true, true)) continue;
                u20.Manual_Execute();
                u20.PrepareRltPeaks();
                u20.Calculate();
                u20.Make(true);
                display.AppendU20(u20);
                method = u20.method;
            }
            compounds.ptFmMtd = method.Compounds;
            calculate.ptFmMtd = method.Calculate;
            graphOpt.ptFmMtd = method.GraphOpt;
            reportEdit.ptFmMtd = method.ReportEdit;
        }

        /// <summary>
        /// Runs work in the background, showing its progress, then finish with its result on
        /// this form's thread.
        /// </summary>
        public void ssRunAsync(string title, MyBkgndHandler work, MyHandler finish, object[] paras)
        {
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.WorkerReportsProgress = true;
            status.Text = title;
            bgw.DoWork += (s, e) => e.Result = work(bgw, paras);
            bgw.ProgressChanged += (s, e) => progress.Value = Math.Min(100, e.ProgressPercentage);
            bgw.RunWorkerCompleted += (s, e) =>
            {
                status.Text = "";
                progress.Value = 0;
                if (e.Error != null) Gbl.MsgE(title, e.Error.Message);
                else finish(e.Result as object[]);
            };
            bgw.RunWorkerAsync();
        }

        protected override void WndProc(ref Message m)
        {
            Gbl.WndProc(m);
            base.WndProc(ref m);
        }
    }
}
