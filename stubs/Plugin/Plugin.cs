/*
 * Stand-in instrument plug-in. Real plug-ins are instrument drivers from outside; this one is a
 * plain product with one control that drives no device, so that Gbl.LoadCtrlGroups has a DLL to
 * load. The example's build puts it into the example's Config folder.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Common.ICtrls;

namespace Plugin
{
    public class Product : IProduct
    {
        private List<ICtrl> ctrls = new List<ICtrl> { new Ctrl() };

        public string Company { get { return "Stand-in"; } }
        public string Name { get { return "StandIn"; } }
        public string Descript { get { return "Stand-in instrument plug-in"; } }
        public void Main_Load() { }
        public void Main_FormClosing() { }
        public int ConnState { get { return 0; } }
        public string ConnInfo { get { return Name; } }
        public Form ConnFm { get { return null; } }
        public List<ICtrl> OnCtrls { get { return ctrls; } }
        public List<ICtrl> OffCtrls { get { return new List<ICtrl>(); } }
        public event WriteLogHandler OnWriteLog;
    }

    public class Ctrl : ICtrl
    {
        private UserControl display = new UserControl();

        public string Name { get { return "Detector"; } }
        public void Instru_Login() { }
        public void Instru_Closing() { }
        public UserControl Display { get { return display; } }
        public IMethod Method { get { return null; } }
        public bool DisplayMethodRefresh(bool read) { return true; }
        public void View(Content content) { }
        public void NotifyInstruChanged(InstruState old, InstruState state) { }
        public event GetAuxiHandler OnGetAuxi;
        public event RetInstruCtrlsHandler OnRetInstruCtrls;
        public event InstruShowStatusHandler OnInstruShowStatus;
        public event WriteLogHandler OnWriteLog;
    }
}
