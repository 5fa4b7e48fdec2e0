/*
 * Shared static helpers used across the application: device-change handling, colour and text
 * measuring for drawing, expanding capture file-name patterns, copying peak results into PeakV
 * records, setting up DataGridViews and saving and restoring their column layouts, reading and
 * writing the user list, checking names for invalid characters, loading IProduct plug-ins from
 * assemblies, writing log entries and stripping event handlers through reflection. Column layouts
 * move as gvColumnItem lists: gvRetCurrentCI captures one in display order, InitGv keeps it in the
 * grid's Tag, and gvApplyCI writes a list back. gvRetPrintCI builds a separate list of visible
 * columns for printing. The user helpers and LoadCtrlGroups fill the static users, ComProtocols
 * and Dlls lists that the rest of the program shares.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;

using U2000;
using Common.UserMgr;
using Common.MethodUC;
using Common.ICtrls;

namespace Common {
    public class Gbl : gbl {
        public const int WM_USER = 0x8000;
        private const int WM_DEVICECHANGE = 0x0219;


        public const string NoMsgBox = "NoMessageBox";

        public const string DataDir = @"\Data\";
        public const string AuditDir = @"\Audit\";

        /// <summary>
        /// Win32 PostMessage queues the message for the window and returns without waiting; a
        /// nonzero result means it was posted.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern int PostMessage(IntPtr hWnd, int message, int wParam, int lParam);

        /// <summary>
        /// Process-wide flag with no shown writer here; it starts false.
        /// </summary>
        public static bool SUPER = false;

        /// <summary>
        /// Centred string format that all grids share for row-header painting; gvCellPainting
        /// creates it on first use.
        /// </summary>
        private static StringFormat sf;

        /// <summary>
        /// Binary user file under the application's Config folder; LoadUsers and SaveUsers both use
        /// this path.
        /// </summary>
        private static string uii = Application.StartupPath + @"\Config\sys.uii";
        public static List<User> users = new List<User>();
        public static User guest = new User();
        public static LoginFm dlgLogin = new LoginFm();

        /// <summary>
        /// Invalid-character sets are fetched once; InvalidPathChars and InvalidNameChars search
        /// the input for each one.
        /// </summary>
        private static char[] ipc = System.IO.Path.GetInvalidPathChars();
        private static char[] ifc = System.IO.Path.GetInvalidFileNameChars();


        /// <summary>
        /// One ComProtocol is added for each IProduct type that LoadCtrlGroups finds.
        /// </summary>
        public static List<ComProtocol> ComProtocols = new List<ComProtocol>();

        /// <summary>
        /// Full paths of the assemblies that supplied at least one IProduct, each listed once.
        /// </summary>
        public static List<string> Dlls = new List<string>();

        public static PrintDialog dlgPrint = new PrintDialog();
        public static PagePrintFm dlgPagePrint = new PagePrintFm();
        static Gbl()
        {
            // Makes PrintDialog show the newer system print dialog instead of the old one.
            dlgPrint.UseEXDialog = true;
        }


        /// <summary>
        /// Must be passed the host form's messages; only WM_DEVICECHANGE with wParam 0x0007 is
        /// acted on, by clearing chk before calling CHECK().
        /// </summary>
        public static void WndProc(Message m)
        {
            if (m.Msg == WM_DEVICECHANGE)
            {
                int code = m.WParam.ToInt32();
                switch (code)
                {
                    case 0x0007:    // U盘插拔
                        chk = false;
                        CHECK();
                        break;
                }
            }
        }
        #region 绘图工具

        /// <summary>
        /// Rounds the measured string width to the nearest whole pixel.
        /// </summary>
        public static int Width(Graphics g, string str, Font font)
        {
            return Convert.ToInt32(g.MeasureString(str, font).Width);
        }

        /// <summary>
        /// Adds the same offset to R, G and B and keeps alpha. Color.FromArgb throws for channel
        /// values outside 0 to 255, which is why every channel goes through Confine with those
        /// bounds first.
        /// </summary>
        public static Color OffColor(Color color, int offset)
        {
            int r = color.R + offset;
            int g = color.G + offset;
            int b = color.B + offset;
            Confine(ref r, 0, 255);
            Confine(ref g, 0, 255);
            Confine(ref b, 0, 255);
            return Color.FromArgb(color.A, r, g, b);
        }
        #endregion

        #region 处理实时获取谱图的过程
        /// <summary>
        /// Replaces tokens with the current local time: %Y is the four-digit year, %M, %D, %h, %m
        /// and %s are two digits, and %C is the counter padded to four digits. For example,
        /// "Run_%C" with counter 12 gives "Run_0012". Replace is case-sensitive, so %M (month) and
        /// %m (minute) never clash. A counter above 9999 simply uses more digits.
        /// </summary>
        public static string ParseFmt(string format, int counter)
        {
            DateTime dt = DateTime.Now;
            string year = dt.Year.ToString();
            string month = dt.Month.ToString("00");
            string day = dt.Day.ToString("00");
            string hour = dt.Hour.ToString("00");
            string minute = dt.Minute.ToString("00");
            string second = dt.Second.ToString("00");
            string c = counter.ToString("0000");
            format = format.Replace("%Y", year);
            format = format.Replace("%M", month);
            format = format.Replace("%D", day);
            format = format.Replace("%h", hour);
            format = format.Replace("%m", minute);
            format = format.Replace("%s", second);
            format = format.Replace("%C", c);

            return format;
        }

        /// <summary>
        /// Returns null for null input; otherwise returns one PeakV per entry of RltPeaks, in the
        /// same order. Every entry must be a Data.Peak with at least four customs, because the cast
        /// result and customs[0..3] are used without checks.
        /// </summary>
        public static List<PeakV> Make(Data.U20 u20)
        {
            if (u20 == null) return null;
            List<PeakV> pvs = new List<PeakV>();
            for (int i = 0; i < u20.RltPeaks.Count; i++)
            {
                Data.Peak peak = u20.RltPeaks[i] as Data.Peak;
                PeakV v = new PeakV();
                v.name = peak.name;
                v.group = peak.GroupName;
                v.area = peak.area;
                v.areaPer = peak.areaPer;
                v.height = peak.height;
                v.heightPer = peak.heightPer;
                v.amount = peak.amount;
                v.amountPer = peak.amountPer;
                v.custom0 = peak.customs[0].value;
                v.custom1 = peak.customs[1].value;
                v.custom2 = peak.customs[2].value;
                v.custom3 = peak.customs[3].value;
                pvs.Add(v);
            }
            return pvs;
        }
        #endregion

        #region gridview表格组件
        /// <summary>
        /// The layout captured into Tag here is the grid's initial column order, visibility, format
        /// and width, so it should be called after the columns are created.
        /// </summary>
        public static void InitGv(params DataGridView[] gvs)
        {
            for (int i = 0; i < gvs.Length; i++)
            {
                gvs[i].BackgroundColor = SystemColors.InactiveBorder;
                gvs[i].DefaultCellStyle.SelectionBackColor = Color.LightBlue;
                gvs[i].DefaultCellStyle.SelectionForeColor = Color.Black;
                gvs[i].CellPainting += new DataGridViewCellPaintingEventHandler(gvCellPainting);
                gvs[i].DataError += new DataGridViewDataErrorEventHandler(gvDataError);
                gvs[i].CellEndEdit += new DataGridViewCellEventHandler(gvCellEndEdit);
                gvs[i].Tag = gvRetCurrentCI(gvs[i]);
            }
        }
        /// <summary>
        /// For a FormatException the message shows the current column header with line breaks
        /// removed, followed by a hint chosen from the cell's ValueType (int, float or a general
        /// check-input text). Any other exception shows its own message.
        /// </summary>
        private static void gvDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Exception is System.FormatException)
            {
                DataGridView gv = sender as DataGridView;
                string hd = gv.Columns[gv.CurrentCell.ColumnIndex].HeaderText.Replace("\n", "");
                string txt = Txts.Common.CheckInput;

                Type t = gv.CurrentCell.ValueType;
                if (t == typeof(int)) txt = Txts.Common.PleaseInput + Txts.Common.Int;
                else if (t == typeof(float)) txt = Txts.Common.PleaseInput + Txts.Common.Float;
                MsgE(null, hd + "\n" + txt);
            }
            else
                MsgE(null, e.Exception.Message);
        }

        /// <summary>
        /// Mono's grid keeps an edited value as its text whatever the column's ValueType; this
        /// stores the typed value as .NET's grid does (empty text becomes the style's
        /// DataSourceNullValue, DBNull), and text that is
        /// no such value is reported as gvDataError reports it.
        /// </summary>
        private static void gvCellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView gv = sender as DataGridView;
            DataGridViewCell cell = gv.Rows[e.RowIndex].Cells[e.ColumnIndex];
            Type t = gv.Columns[e.ColumnIndex].ValueType;
            string s = cell.Value as string;
            if (s == null || t == null || t == typeof(string) || t == typeof(object)) return;
            try { cell.Value = s.Trim() == "" ? cell.InheritedStyle.DataSourceNullValue : Convert.ChangeType(s, t); }
            catch (FormatException ex)
            {
                cell.Value = null;
                gvDataError(gv, new DataGridViewDataErrorEventArgs(ex, e.ColumnIndex, e.RowIndex, DataGridViewDataErrorContexts.Commit));
            }
        }

        private static void gvCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only row-header cells of data rows are custom-drawn; column headers and normal cells
            // keep the default painting.
            if (e.ColumnIndex == -1 && e.RowIndex >= 0)
            {//行头
                bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
                DataGridView gv = sender as DataGridView;
                if (sf == null)
                {
                    sf = new StringFormat();
                    sf.Alignment = sf.LineAlignment = StringAlignment.Center;
                }
                // Setting Handled stops the default header painting, so the header value is drawn
                // centred over a plain background in place of the default row indicator.
                e.PaintBackground(e.ClipBounds, selected);
                e.Graphics.DrawString(e.Value as string, gv.Font,Brushes.Black, e.CellBounds, sf);
                e.Handled = true;
            }
        }
        /// <summary>
        /// Appends an empty row, tags it with the caller's object so it can be found later, and
        /// returns its cells so they can be filled in.
        /// </summary>
        public static DataGridViewCellCollection gvAddNewRow(DataGridView gv, object tag)
        {
            int nIndex = gv.Rows.Add();
            DataGridViewRow dr = gv.Rows[nIndex];
            dr.Tag = tag;
            return dr.Cells;
        }
        /// <summary>
        /// Numbers rows from 1. With AllowUserToAddRows, the last row is the new-row placeholder
        /// and gets no number: three data rows give "1", "2", "3" and a blank.
        /// </summary>
        public static void gvSetRowNos(DataGridView gv)
        {
            for (int i = 0; i < gv.RowCount; i++)
                gv.Rows[i].HeaderCell.Value = (i + 1).ToString();
            if (gv.AllowUserToAddRows && gv.RowCount != 0)
                gv.Rows[gv.RowCount - 1].HeaderCell.Value = null;
        }
        /// <summary>
        /// Walks columns by DisplayIndex, not collection order, so the list reflects what the user
        /// sees; gvApplyCI depends on this order. Columns whose Name contains a NUL character are
        /// left out.
        /// </summary>
        public static List<gvColumnItem> gvRetCurrentCI(DataGridView gv)
        {
            List<gvColumnItem> cis = new List<gvColumnItem>();
            for (int i = 0; i < gv.Columns.Count; i++)
            {
                DataGridViewColumn column = gvRetColumn(gv, i);
                string name = column.Name;
                if (column.Name.Contains("\0")) continue;
                gvColumnItem ci = new gvColumnItem();
                ci.clm      = column;
                ci.visible  = column.Visible;
                ci.clm_name = name;
                ci.format   = column.DefaultCellStyle.Format;
                ci.width    = column.Width;
                cis.Add(ci);
            }
            return cis;
        }

        /// <summary>
        /// Only visible columns are kept, in display order, with header text and alignment for
        /// printing. When the grid shows row headers and at least one column is kept, a "no" item
        /// with the row-header width is put first.
        /// </summary>
        public static List<gvColumnItem> gvRetPrintCI(DataGridView gv)
        {
            List<gvColumnItem> cis = new List<gvColumnItem>();
            for (int i = 0; i < gv.Columns.Count; i++)
            {
                DataGridViewColumn column = gvRetColumn(gv, i);
                string name = column.Name;
                if (!column.Visible) continue;

                gvColumnItem ci = new gvColumnItem();
                ci.clm          = column;
                ci.clm_name     = name;
                ci.header       = column.HeaderText;
                ci.align        = conv(column.DefaultCellStyle.Alignment);
                ci.format       = column.DefaultCellStyle.Format;
                ci.width        = column.Width;
                cis.Add(ci);
            }
            if (cis.Count != 0 && gv.RowHeadersVisible)
            {
                gvColumnItem ci = new gvColumnItem();
                ci.clm_name = "no";
                ci.width = gv.RowHeadersWidth;
                cis.Insert(0, ci);
            }
            return cis;
        }
        /// <summary>
        /// Left alignments and NotSet map to Near and centre alignments map to Center; every right
        /// alignment falls through to Far.
        /// </summary>
        public static StringAlignment conv(DataGridViewContentAlignment align)
        {
            switch (align)
            {
                case DataGridViewContentAlignment.NotSet:
                case DataGridViewContentAlignment.TopLeft:
                case DataGridViewContentAlignment.MiddleLeft:
                case DataGridViewContentAlignment.BottomLeft: return StringAlignment.Near;

                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.BottomCenter: return StringAlignment.Center;
            }
            return StringAlignment.Far;
        }
        /// <summary>
        /// Returns the column shown at the given display position, or null if no column has that
        /// DisplayIndex.
        /// </summary>
        public static DataGridViewColumn gvRetColumn(DataGridView gv, int display)
        {
            for (int i = 0; i < gv.Columns.Count; i++)
                if (gv.Columns[i].DisplayIndex == display)
                    return gv.Columns[i];
            return null;
        }
        /// <summary>
        /// List position becomes DisplayIndex, so items are applied in saved order. Names not found
        /// in the grid are skipped, and their positions are not reused. Width is not restored.
        /// </summary>
        public static void gvApplyCI(DataGridView gv, List<gvColumnItem> cis)
        {
            for (int i = 0; i < cis.Count; i++)
            {
                gvColumnItem ci = cis[i];
                DataGridViewColumn column = gv.Columns[ci.clm_name];
                if (column == null) continue;

                column.Visible = ci.visible;
                column.DisplayIndex = i;
                // Mono's grid only re-sorts the columns by DisplayIndex, so on a tie the column may
                // land one place behind; the one ahead of it then goes to the end (an index past
                // the last, which only Mono takes).
                if (column.DisplayIndex != i) gvRetColumn(gv, i).DisplayIndex = gv.Columns.Count;
                column.DefaultCellStyle.Format = ci.format;
            }
            // Switching the size mode off and back on makes the grid recalculate the header height
            // after columns are shown, hidden or reformatted.
            if (gv.ColumnHeadersHeightSizeMode == DataGridViewColumnHeadersHeightSizeMode.AutoSize)
            {//用来刷新列头高度
                gv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                gv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            }
        }
        #endregion

        #region 用户
        /// <summary>
        /// Replaces the whole users list. The format is a 32-bit count followed by each user's own
        /// record, which must match WriteUser.
        /// </summary>
        private static void ReadUser(BinaryReader br)
        {
            users.Clear();
            int c = br.ReadInt32();
            for (int i = 0; i < c; i++)
            {
                User user = new User();
                user.Read(br);
                users.Add(user);
            }
        }

        private static void WriteUser(BinaryWriter bw)
        {
            bw.Write(users.Count);
            for (int i = 0; i < users.Count; i++)
                users[i].Write(bw);
        }

        /// <summary>
        /// When the file does not exist, one default account is added to users with rank -1,
        /// idxOwner -1 and a fixed key, and true is returned without creating the file. That branch
        /// does not clear the list first.
        /// </summary>
        public static bool LoadUsers()
        {
            if (!File.Exists(uii))
            {
                User user = new User();
                users.Add(user);
                user.rank = UserRank.admin;
                user.key = User.MakeKey("*", "123456");
                user.MakeKet("123456");
                user.idxOwner = -1;
                return true;
            }
            return Load(ReadUser, uii);
        }

        public static bool SaveUsers()
        {
            return Save(WriteUser, uii);
        }
        #endregion


        #region
        /// <summary>
        /// true -> 处于gridview的CurrentCell有值且处于编辑态
        /// false-> 还没初始化或在创建窗口时处于非编辑态的情况下

        /// 每一个控件在C#中都有一个Parent属性,可以通过该属性访问包含了该控件的控件
        ///
        /// 所以，就可以通过循环来查找出包含了该控件的窗口。应用程序从上到下，主窗口->子窗口->pannel(panel1,panel2)->gridview
        /// </summary>
        public static bool GridViewEditing(Control active)
        {
            // Walks up from the focused control, because while a cell is being edited the focus
            // sits on the editing control inside the grid. The search stops at the first
            // DataGridView found. A control with no parent is never tested.
            if (active == null) return false;
            for (Control ctrl = active; ctrl.Parent != null; ctrl = ctrl.Parent)
            {
                if (ctrl is DataGridView)
                {
                    DataGridView gv = ctrl as DataGridView;
                    if (gv.CurrentCell != null && gv.CurrentCell.IsInEditMode && gv.EditingControl != null)
                        return true;
                    break;
                }
            }
            return false;
        }
        #endregion

        #region 以字符串构造出合法的文件目录和文件名


        /// <summary>
        /// Returns null when nothing matches; otherwise returns the matching characters joined
        /// together, in the order of GetInvalidPathChars.
        /// </summary>
        public static string InvalidPathChars(string name)
        {
            string s = null;
            foreach (char c in ipc)
                if (name.Contains(c.ToString()))
                    s += c;
            return s;
        }

        /// <summary>
        /// Same as InvalidPathChars but checks against the file-name set, which also contains path
        /// separators.
        /// </summary>
        public static string InvalidNameChars(string name)
        {
            string s = null;
            foreach (char c in ifc)
                if (name.Contains(c.ToString()))
                    s += c;
            return s;
        }
        #endregion

        #region 加载子系统功能性能组

        /// <summary>
        /// Loads the assembly at the full path and creates every type assignable to IProduct. Each
        /// group name and control name is checked, and CheckName throws on the first bad one. A
        /// ComProtocol is then registered under the file name only. Afterwards the help texts are
        /// copied into U2000.gbl, but only when CHECK accepts the software name.
        /// </summary>
        public static void LoadCtrlGroups(string file)
        {
            Assembly assembly = Assembly.LoadFile(file);
            Type[] types = assembly.GetTypes();
            Type iCtrlGroupType = typeof(ICtrls.IProduct);
            foreach (Type t in types)
            {
                if (iCtrlGroupType.IsAssignableFrom(t))
                {
                    ICtrls.IProduct iCtrlGroup = (ICtrls.IProduct)assembly.CreateInstance(t.FullName);

                    string prefix = iCtrlGroup.GetType().Name;
                    CheckName(prefix + ".Name", iCtrlGroup.Name);

                    List<ICtrls.ICtrl> ctrls = AllCtrls(iCtrlGroup);
                    foreach (ICtrls.ICtrl ctrl in ctrls)
                        CheckName(prefix + "." + ctrl.GetType().Name, ctrl.Name);

                    ComProtocols.Add(new ComProtocol(Path.GetFileName(file), iCtrlGroup));
                    if (!Dlls.Contains(file))
                        Dlls.Add(file);
                }
            }
            
            string[] msg = new string[] { Txts.Help.SoftName};
            if (CHECK(msg))
            {
                U2000.gbl.SoftName = Txts.Help.SoftName;
                U2000.gbl.TitleOn = Txts.Help.TitleOn;
                U2000.gbl.TitleOff = Txts.Help.TitleOff;
                U2000.gbl.Company = Txts.Help.Company;
                U2000.gbl.AboutVersion = Txts.Help.AboutVersion;
                U2000.gbl.AboutCopyright = Txts.Help.AboutCopyright;
                U2000.gbl.AboutTelephone = Txts.Help.AboutTelephone;
                U2000.gbl.AboutWebsite = Txts.Help.AboutWebsite;
            }
        }
        /// <summary>
        /// Rejects a name that is null, empty or contains '|' with a generic message, and a name
        /// holding invalid file-name characters with those characters. Both messages are prefixed
        /// by the item label, such as "TypeName.Name".
        /// </summary>
        private static void CheckName(string item, string name)
        {
            if (string.IsNullOrEmpty(name) || name.Contains("|"))
                throw new Exception(item + ":\n" + Txts.OnMain.NameInvalid);

            string s = InvalidNameChars(name);
            if (s != null)
                throw new Exception(item + ":\n" + s);
        }

        /// <summary>
        /// 返回 调色板
        /// </summary>
        public static List<ICtrls.ICtrl> AllCtrls(ICtrls.IProduct iCtrlGroup)
        {
            // Copies OnCtrls into a new list, so callers can change the list without touching the
            // group. A null OnCtrls gives an empty list.
            List<ICtrls.ICtrl> ctrls = new List<ICtrls.ICtrl>();
            if (iCtrlGroup.OnCtrls == null) return ctrls;
            foreach (ICtrls.ICtrl ctrl in iCtrlGroup.OnCtrls)
                ctrls.Add(ctrl);

            return ctrls;
        }
        #endregion



        /// <summary>
        /// 写 操作:保存 ...
        /// </summary>
        public static void WriteLog(string action, string expression, byte[] data)
        {
            // Always records an InsConfig entry with the action and expression and an empty note2;
            // the data argument is not stored.
            Data.LogItem item = new Data.LogItem();
            item.style = LogItemStyle.InsConfig;
            item.operate = action;
            item.note1 = expression;
            item.note2 = "";
            item.Write();
        }
        public static void WriteLog(LogItemStyle style, string operate, string note1, string note2)
        {
            Data.LogItem item = new Data.LogItem();
            item.style = style;
            item.operate = operate;
            item.note1 = note1;
            item.note2 = note2;
            item.Write();
        }


        /// <summary>
        /// 调用
        /// Gbl.ClearEvent(o2d, "MouseDown");
        /// Gbl.ClearEvent(o2d, "MouseMove");
        /// </summary>
        public static void ClearEvent(Control pControl, string pEventName)
        {
            // Null control or empty name returns quietly. Otherwise the handler key is read from
            // Control's private static field named "Event" plus the name (for example "MouseDown"
            // reads EventMouseDown), so the name must match such a field on Control itself.
            if (null == pControl) return;

            if (string.IsNullOrEmpty(pEventName)) return;

            BindingFlags _AnyMember = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            BindingFlags _PrivateStatic = BindingFlags.Static | BindingFlags.NonPublic;

            Type _ControlType = typeof(Control);
            PropertyInfo _EventsProperty = _ControlType.GetProperty("Events", _AnyMember);

            EventHandlerList _Events = (EventHandlerList)_EventsProperty.GetValue(pControl, null);

            FieldInfo _EventObj = typeof(Control).GetField("Event" + pEventName, _PrivateStatic);

            // A null delegate means no handlers are attached. Otherwise each handler in the
            // invocation list is removed through the public event so the control's own remove
            // logic runs.
            Delegate _Delegate = _Events[_EventObj.GetValue(pControl)];
            if (_Delegate == null) return;

            EventInfo _EventInfo = _ControlType.GetEvent(pEventName);
            foreach (Delegate _Handler in _Delegate.GetInvocationList())
                _EventInfo.RemoveEventHandler(pControl, _Handler);

        }
    }

    /// <summary>
    /// Carries the parameters for a background job: an action label, a work delegate, a finish
    /// delegate and extra arguments. The arguments become an empty array when none are passed.
    /// </summary>
    public class BgwArgu
    {
        public string action;
        public MyBkgndHandler work;
        public MyHandler finish;
        public object[] paras;

        public BgwArgu(string action, MyBkgndHandler work, MyHandler finish, params object[] paras)
        {
            this.action = action;
            this.work = work;
            this.finish = finish;
            this.paras = paras;
        }
    }
}
