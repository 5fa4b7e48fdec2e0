/*
 * Gbl.LoadCtrlGroups is tested on the Plugin.dll beside the test assembly and on the test assembly
 * itself. For the test assembly, the test expects BadProduct to be picked up and refused because
 * of its control's name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Common;
using Common.ICtrls;
using Xunit;

namespace Tests
{
    public class PluginTests
    {
        /// <summary>A product whose control's name holds a character no file name may hold.</summary>
        public class BadProduct : IProduct
        {
            public class BadCtrl : Plugin.Ctrl, ICtrl
            {
                /// <summary>
                /// The explicit name ends in '/', which the refusal message must also end with.
                /// </summary>
                string ICtrl.Name { get { return "Det/1"; } }
            }
            public string Company { get { return ""; } }
            public string Name { get { return "Bad"; } }
            public string Descript { get { return ""; } }
            public void Main_Load() { }
            public void Main_FormClosing() { }
            public int ConnState { get { return 0; } }
            public string ConnInfo { get { return ""; } }
            public Form ConnFm { get { return null; } }
            /// <summary>
            /// This is the only control offered, so the refusal is due to it alone.
            /// </summary>
            public List<ICtrl> OnCtrls { get { return new List<ICtrl> { new BadCtrl() }; } }
            public List<ICtrl> OffCtrls { get { return null; } }
            public event WriteLogHandler OnWriteLog { add { } remove { } }
        }

        [Fact]
        public void ThePluginLoadsAndABadControlNameIsRefused()
        {
            string dll = Path.Combine(Path.GetDirectoryName(typeof(PluginTests).Assembly.Location), "Plugin.dll");
            int before = Gbl.ComProtocols.Count;
            Gbl.LoadCtrlGroups(dll);
            // Each assembly accepted adds one entry to ComProtocols, and the entry records its
            // file name and product.
            Assert.Equal(before + 1, Gbl.ComProtocols.Count);
            Assert.Equal("Plugin.dll", Gbl.ComProtocols[before].dllName);
            Assert.Equal("StandIn", Gbl.ComProtocols[before].product.Name);
            Assert.Contains(dll, Gbl.Dlls);

            Exception ex = Assert.Throws<Exception>(() => Gbl.LoadCtrlGroups(typeof(PluginTests).Assembly.Location));
            Assert.Contains("BadCtrl", ex.Message);
            Assert.EndsWith("/", ex.Message);
            // The refused assembly leaves the count where the good plugin left it.
            Assert.Equal(before + 1, Gbl.ComProtocols.Count);
        }
    }
}
