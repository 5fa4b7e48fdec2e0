/*
 * The example host of the library: loads the interface texts and the users, logs in, loads the
 * instrument plug-ins of the Config folder and shows the chromatograms named on the command line
 * with the method pages of the current one.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Common;
using Common.UserMgr;

namespace Example
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Txts.TxtsFile(true);
            Gbl.LoadUsers();
            if (!Gbl.dlgLogin.ModelShow()) return;
            User login = Gbl.dlgLogin.LoginUser;

            string config = Path.Combine(Application.StartupPath, "Config");
            if (Directory.Exists(config))
                foreach (string dll in Directory.GetFiles(config, "*.dll"))
                    try { Gbl.LoadCtrlGroups(dll); }
                    catch (Exception ex) { Gbl.MsgE(Path.GetFileName(dll), ex.Message); }

            Application.Run(new MainFm(login, args));
        }
    }
}
