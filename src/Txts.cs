/*
 * Holds every interface string as a public field, with one class per screen, and moves those
 * strings between memory and text files. Txts exposes one static instance per screen group, and
 * each group except the About texts derives from U2000._txts and gets its Chinese screen name
 * through the constructor. TxtsFile walks those static fields by reflection and calls LoadFile or
 * SaveFile on every _txts object it finds. It then reads or writes each About string as its own
 * .TXT file under the startup folder. The static instances are built during type initialization,
 * before TxtsFile can read them, so a load replaces the built-in defaults and a save writes out
 * whatever is currently held.
 */
using System;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// 文本
    /// </summary>
    public class Txts : U2000.txts
    {
        /// <summary>
        /// With load true, this replaces the in-memory texts with file contents; with load false,
        /// it writes the current texts to files. The order is fixed: the _txts groups first, the
        /// About strings second, and the External fallback last, which runs only after a load.
        /// </summary>
        public static void TxtsFile(bool load)
        {
            // Public fields of the base class are read first, so any static field declared there
            // that holds a _txts object is loaded or saved like the groups declared below.
            Type type = typeof(U2000.txts);
            FieldInfo[] fs1 = type.GetFields();
            // GetFields with no flags returns the public fields declared on Txts but not the
            // inherited static ones, which is why the base class is read separately above. The
            // list includes the two const strings and About, and the type check below skips all
            // three.
            type = typeof(Txts);
            FieldInfo[] fs2 = type.GetFields();
            FieldInfo[][] fs = new FieldInfo[][] { fs1, fs2 };
            foreach (FieldInfo[] fs0 in fs)
                foreach (FieldInfo ff in fs0)
                {
                    // A null target works because only static fields are read here; a const field
                    // simply yields its string value.
                    object value = ff.GetValue(null);
                    // The else pairs with the inner if (load), so a field that is not a _txts is
                    // ignored in both directions. Each group object does its own reading or
                    // writing.
                    if (value is U2000._txts) if (load) (value as U2000._txts).LoadFile(); else (value as U2000._txts).SaveFile();
                }

            // The parts are joined by plain concatenation, and StartupPath has no trailing
            // backslash, so dir must supply the separators. For example, the field AboutNewOn maps
            // to StartupPath + dir + "AboutNewOn.TXT".
            string path = Application.StartupPath + global::U2000.txts.dir;
            // txtAbout does not derive from _txts, so its public instance fields are handled here
            // instead, with one file per field.
            type = typeof(txtAbout);
            // The array holds a single group; it only keeps the same two-level loop shape as
            // above.
            fs = new FieldInfo[][] { type.GetFields() };
            foreach (FieldInfo[] fs0 in fs)
                foreach (FieldInfo fi in fs0)
                    if (load)
                    {
                        // The reader is closed in finally, so the file handle is released whether
                        // the read succeeds or throws.
                        StreamReader sr = null;
                        try
                        {
                            // A missing or unreadable file throws here, and the empty catch then
                            // keeps that field's built-in text, so a partial set of About files
                            // still loads. With no encoding given, the reader assumes UTF-8 unless
                            // a byte-order mark says otherwise, so edited files must keep an
                            // encoding that preserves the Chinese text.
                            sr = new StreamReader(path + fi.Name + ".TXT");
                            // Sets the field on the single About instance and replaces the whole
                            // text, line breaks included, with the file's full contents.
                            fi.SetValue(About, sr.ReadToEnd());
                        }
                        catch { }
                        finally { if (sr != null) sr.Close(); }
                    }
                    else
                    {
                        // Saving has no catch. If a file cannot be created or written, finally
                        // closes the writer and the exception then leaves the method, so the
                        // fields after it are not written.
                        StreamWriter sw = null;
                        try
                        {
                            // The writer creates or overwrites the file and writes UTF-8, which
                            // matches what the load branch reads back.
                            sw = new StreamWriter(path + fi.Name + ".TXT");
                            // Write(object) writes the value's text; a null field writes nothing
                            // and leaves an empty file.
                            sw.Write(fi.GetValue(About));
                        }
                        finally { if (sw != null) sw.Close(); }
                    }
            // Saving ends here; the fallback below applies only to freshly loaded texts.
            if (!load) return;
            // Common resolves to the static field Txts.Common, not to the namespace of the same
            // name, because class members are found first. If External is empty or only spaces
            // after loading, it becomes "<?>", so that text is never shown blank.
            if (String.IsNullOrEmpty(Common.External.Trim())) Common.External = "<?>";
        }
        /// <summary>
        /// These are const, so each value is compiled into the places that use it. TxtsFile never
        /// reads or writes them, because a string is not a _txts.
        /// </summary>
        public const string RsdPerLimit = "RSD% :";
        public const string RsdPer = "RSD[%]";

        /// <summary>
        /// Static initializers run in declaration order during type initialization. Each group
        /// receives its Chinese screen name through the _txts base constructor.
        /// </summary>
        public static txtCommon Common = new txtCommon("公用");
        public static txtDisplay Display = new txtDisplay("显示");
        public static txtOnMain OnMain = new txtOnMain("在线窗口");
        public static txtExpInfo ExpInfo = new txtExpInfo("实验信息");
        public static txtCompounds Compounds = new txtCompounds("组分表");
        public static txtCalculate Calculate = new txtCalculate("计算");
        public static txtItgResult ItgResult = new txtItgResult("结果");
        public static txtGraphOpt GraphOpt = new txtGraphOpt("谱图显示");
        public static txtReportEdit ReportEdit = new txtReportEdit("报告编辑");
        public static txtOffMain OffMain = new txtOffMain("离线窗口");
        public static txtViewPrint ViewPrint = new txtViewPrint("预览");
        public static txtHelp Help = new txtHelp("帮助");
        public static txtBackup Backup = new txtBackup("备份");
        /// <summary>
        /// About takes no name because TxtsFile saves its texts field by field rather than through
        /// _txts.
        /// </summary>
        public static txtAbout About = new txtAbout();
    }
    /// <summary>
    /// 公用-文本
    /// </summary>
    public class txtCommon : U2000._txts
    {
        /// <summary>
        /// Each initializer gives the built-in text that is used before any loading takes place.
        /// </summary>
        public string Ok = "确认";
        public string Cancel = "取消";
        public string Adopt = "采用";
        /// <summary>
        /// Fields named blank have no initializer, so they start as null; any code that reads one
        /// must allow for null.
        /// </summary>
        public string blank2;
        public string blank0;
        public string blank1;
        public string New = "新建";
        public string Open = "打开";
        public string Load = "载入";
        public string Save = "保存";
        public string Saveas = "另存";
        public string File = "文件";
        public string InsConfig = "仪器配置";
        public string NoInsInfo = "{无仪器信息}";
        public string Chromatograph = "谱图";
        public string Process = "处理中...";
        public string SysBusy = "系统忙,请稍后再试!";
        public string Method = "方法";
        public string Default = "默认";
        /// <summary>
        /// TxtsFile checks this field after a load and replaces it with "&lt;?&gt;" when it is
        /// empty or blank.
        /// </summary>
        public string External = "外部";
        public string BkgndFile = "背景文件";
        public string InitFail = "初始化失败!";
        public string ReadFail = "读取失败";
        public string OkGoon = "[确定]尝试继续载入";
        public string CancelAbort = "[取消]放弃载入";
        public string NoAdoptPage = "还有尚未[采用]的页面:";
        public string ColumnSet = "列设置...";
        public string blank3;
        public string blank4;
        public string DefaultClms = "默认列设置";
        public string Visible = "可见";
        public string ClmHeader = "列标题";
        public string Format = "格式";
        /// <summary>
        /// The parenthesized hint is part of the label itself, so a translation must keep it with
        /// the label.
        /// </summary>
        public string Rearray = "(可拖曳选中的行重新排序)";
        public string PleaseInput = "请输入: ";
        public string Int = "整数";
        public string Float = "浮点数";
        public string CheckInput = "请检查输入!";

        /// <summary>
        /// Passes the screen name to the _txts base; every group class below repeats this pattern.
        /// </summary>
        public txtCommon(string file) : base(file) { }
    }
    /// <summary>
    /// 显示-文本
    /// </summary>
    public class txtDisplay : U2000._txts
    {
        /// <summary>
        /// The units in brackets are part of each label, so any replacement text must still name
        /// the unit the axis actually uses.
        /// </summary>
        public string TimeFrom = "从[min]";
        public string TimeTo = "到[min]";
        public string WaveFrom = "从[nm]";
        public string WaveTo = "到[nm]";
        public string SignalFrom = "从[mAu]";
        public string SignalTo = "到[mAu]";
        public string From = "从";
        public string To = "到";
        public string PeakStyle = "峰显示方式";
        public string NoiseDriftStyle = "显示噪音/漂移";
        public string Auxilary = "辅助轴";
        public string Sensor = "灵敏度";
        public string asNone = "(无)";
        public string asIcGradient = "(IC)梯度";
        public string asIcFlowRate = "(IC)流速";
        public string asIcProgTemp = "(IC)程序升温";
        public string asIcProgWave = "(IC)程序波长";
        /// <summary>
        /// blank0 has no default text and separates the (IC) entries from the plain pressure, flow
        /// and temperature entries.
        /// </summary>
        public string blank0;
        public string asPressure = "压力";
        public string asFlowRate = "流速";
        public string asTemperature = "温度";
        public txtDisplay(string file) : base(file) { }
    }
    /// <summary>
    /// 组分表-文本
    /// </summary>
    public class txtCompounds : U2000._txts
    {
        public string Compounds = "组分表";
        public string CmpdName = "组分名";
        public string TimeWidth = "时间宽度";
        public string Sample = "试样";
        public string Internal = "内标";
        public string Clear = "<清除>";
        public string Amount = "数量";
        public string FreeFractor = "自定义方程";
        public string blank0;
        public string RecsNum = "校正点个数";
        public string RespStyle = "响应类型";
        public string rsArea = "面积";
        public string rsHeight = "高度";
        /// <summary>
        /// √ is not an ASCII character, so the file holding this group must use an encoding that
        /// keeps it.
        /// </summary>
        public string rsSqrtArea = "√面积";
        public string rsLnArea = "Ln面积";
        public string rsLgArea = "Lg面积";
        public string blank1;
        public string AmtStyle = "数量类型";
        public string asOrigin = "原值";
        public string asLnOrigin = "Ln原值";
        public string asLgOrigin = "Lg原值";
        public string blank2;
        public string AmtUnit = "数量单位";
        public string AddLevel = "添加校正点";
        public string blank3;
        public string DeleteCmpds = "删除组分";
        public string ClearLevels = "清除校正点";
        public string MakeCmpds = "制定组分表";
        public string CmpdsChrom = "组分谱图";
        public string StandChrom = "标样谱图";
        public string InsertCmpd = "插入";
        public string ChooseAll = "全选";
        public string Calibrate = "校正点";
        public string CmpdAmount = "组分数量";
        public string AddStand = "加入标样";
        public string CalibAbort = "放弃";
        /// <summary>
        /// Another null entry with no default text, like the other blank fields.
        /// </summary>
        public string blank4;
        public string RepeatN = "重复次数";
        public string LeftN = "剩余次数";
        public string SelectPeak = "请选择要添加的峰!";
        public string MakeCmpdsFirst = "请先 制定组分表!";
        public string NoRepeatN = "请填写重复次数(>0)!";
        public string CalibFunc = "校正曲线";
        public string CalibLevel = "校正点";
        public string Response = "响应";
        public string Use = "使用";
        public string FuncAttrib = "方程属性";
        public string Equation = "方程";
        public string CurveFit = "曲线类型";
        /// <summary>
        /// The cf entries are the curve-fit choices listed under CurveFit, and the os entries below
        /// are the choices listed under OriStyle.
        /// </summary>
        public string cfFree = "自定义";
        public string cfPtToPt = "点到点";
        public string cfLinear = "线性";
        public string cfQuadratic = "二次";
        public string cfCubic = "三次";
        public string OriStyle = "原点类型";
        public string osIgnore = "忽略";
        public string osWith = "考虑";
        public string osPass = "经过";
        public string CorrFactor = "相关系数";
        public string Residuum = "残余";
        public string FromFile = "来自文件";
        public txtCompounds(string file) : base(file) { }
    }
    /// <summary>
    /// 计算-文本
    /// </summary>
    public class txtCalculate : U2000._txts
    {
        public string Calculate = "计算";
        public string Criterion = "标准";
        public string China = "中美";
        public string Europe = "欧标";
        public string Japan = "日标";
        public string General = "常规";
        /// <summary>
        /// The explanation in parentheses is part of the displayed text, so it is loaded and saved
        /// together with the label.
        /// </summary>
        public string Width = "峰宽W (与半峰宽W05无关)";
        public string Tangent = "切线";
        public string HeightPer = "峰高%";
        public string Formula = "公式";
        public string UncalibPeak = "未校正峰";
        public string UncalStyle = "响应类型";
        public string UncalFactor = "因子";
        public string Amt_Resp = "[数量/响应]";
        public string blank0;
        public string UseAmtScale = "使用数量因子";
        public string AmtScaleF = "因子";
        public string NewUnit = "新单位";
        /// <summary>
        /// The "(4列)" in the text states a count of four; it is only part of the label and does not
        /// set any number of columns.
        /// </summary>
        public string Custom4 = "自定义计算(4列)";
        public string Custom = "自定义";
        public string Column = "列名";
        public string CmpdSelf = "(本组分)";
        public string Compound = "组分";
        public string Item = "项目";
        public string Mark = "标识";
        public string Performance = "柱效";
        public string UnretainTime = "死时间[min]";
        public string ColumnLength = "柱长[mm]";
        public string ResultTable = "结果表";
        public string HideInternal = "隐藏内标峰";
        public string DetectPeaks = "检测峰";
        public string CalibPeaks = "校正峰";
        public string ByCompounds = "按组分表";
        public txtCalculate(string file) : base(file) { }
    }
    /// <summary>
    /// 积分-文本
    /// </summary>
    public class txtItgResult : U2000._txts
    {
        public string ItgResult = "谱图&积分&结果";
        public string ItgGlobal = "全局参数";
        public string TimeProg = "时间程序";
        public string blank0;
        public string Time = "时间";
        public string LockTime = "锁定时间";
        public string AutoWidth = "自动峰宽";
        public string MinWidth = "最小峰宽";
        public string MinHeight = "最小峰高";
        public string blank3;
        public string MinArea = "最小面积";
        public string Drift = "漂移";
        public string Negtive = "负峰阈值";
        /// <summary>
        /// Hold keeps its own field even though HoldBase has the same default text, so the two can
        /// be changed separately.
        /// </summary>
        public string Lock = "锁定";
        public string Hold = "保持";
        public string Tail = "拖尾";
        public string ItgManual = "手动积分";
        public string AddPosi = "正峰";
        public string AddNeg = "负峰";
        public string DeletePeak = "删除";
        public string SplitPeak = "分割";
        public string MoveVale = "移动";
        public string SinglePeak = "单峰";
        public string HoldBase = "保持";
        public string TgntHead = "前切";
        /// <summary>
        /// TgntTail shares the same default text with Tail and msTgntTail, yet each field can be
        /// changed on its own.
        /// </summary>
        public string TgntTail = "拖尾";
        public string blank1;
        public string ForwHorz = "前水平";
        public string BackHorz = "后水平";
        public string Group = "编组";
        public string Noise = "噪音";
        public string htGroup = "选择范围编组";
        public string htNoise = "计算范围噪音";
        public string htDrift = "计算范围漂移";
        public string htNewText = "添加文本标签";
        public string htNewArrow = "添加箭头标签";
        public string htClearLabel = "清除标签";
        public string htClearAll = "清除全部标签";
        public string LabelChanged = "标签(文本/箭头)变化";
        public string ManuStyle = "操作类型";
        public string ReturnV = "返回值";
        /// <summary>
        /// The ms entries repeat the manual-integration commands above in longer form. They are
        /// separate fields, so editing one list does not change the other.
        /// </summary>
        public string msAddPosi = "添加正峰";
        public string msAddNeg = "添加负峰";
        public string msDelete = "删除峰";
        public string msSplit = "分割峰";
        public string msMoveV = "移动谷点";
        public string msSinglePeak = "单峰化";
        public string msHoldBase = "保持基线";
        public string msTgntHead = "前肩切";
        public string msTgntTail = "拖尾";
        public string msForwH = "基线前水平";
        public string msBackH = "基线后水平";
        public string msGroup = "编组";
        public string msNoise = "噪音";
        public string msDrift = "漂移";
        public string DelManual = "删除命令";
        public string Result = "结果";
        public string ManuName = "手工组分名";
        public string Total = "合计";
        public string PeakStyle = "峰类型";
        /// <summary>
        /// The ps entries are the choices listed under PeakStyle in this group, which is a
        /// different field from Display.PeakStyle.
        /// </summary>
        public string psSingle = "单峰";
        public string psOverlap = "重叠";
        public string psExtend = "延展";
        public string psShoulder = "肩峰";
        public string PeakStart = "峰起始";
        public string PeakEnd = "峰结束";
        public string RetainTime = "保留时间";
        public string Width = "峰宽";
        public string HalfW = "半峰宽";
        public string Area = "面积";
        public string Height = "峰高";
        public string Amount = "数量";
        public string S_N = "信噪比";
        public string TailF = "拖尾因子";
        public string Capacity = "容量因子";
        public string EffColL = "柱效";
        public string Theory = "理论";
        public string Effciency = "塔板数";
        public string HETP = "塔板高";
        public string Resolution = "分离度";
        public string Custom = "自定义";
        public string ClearManuNames = "清除手工组分名";
        public txtItgResult(string file) : base(file) { }
    }
    /// <summary>
    /// 在线窗口-文本
    /// </summary>
    public class txtOnMain : U2000._txts
    {
        public string Window = "窗口";
        public string Horizontal = "水平";
        public string Vertical = "垂直";
        public string Hard = "硬件";
        public string Instru = "仪器";
        public string Start = "采样";
        public string Stop = "停止";
        public string blank1;
        public string Log = "日志";
        public string Query = "查询";
        public string Abort = "终止";
        /// <summary>
        /// Two consecutive entries with no default text stay null until something sets them.
        /// </summary>
        public string blank3;
        public string blank4;
        public string FromTo = "时段";
        public string From = "起始:";
        public string To = "截止:";
        public string Sample = "采样";
        public string Scanning = "扫描";
        public string WaitQuery = "请等待,或终止查询!";
        public string DateTime = "日期-时间";
        public string LogStyle = "类型";
        public string User = "用户";
        public string Operate = "操作";
        public string Note = "备注";
        public string HistoryReport = "打印历史报告";
        public string HistorySample = "导出历史采样";
        public string UserManager = "用户管理";
        public string UsrName = "用户名";
        public string UsrKey = "密码";
        public string UsrRank = "阶层";
        public string UsrLevel = "级别";
        public string UsrSign = "签名";
        public string blank0;
        public string blank2;
        public string Create = "创建";
        public string Modify = "修改";
        public string Delete = "删除";
        /// <summary>
        /// The four rank texts run from admin through assistant and user to guest, the same four
        /// levels the About text describes.
        /// </summary>
        public string rkAdmin = "管理员";
        public string rkAssist = "副管";
        public string rkUser = "用户";
        public string rkGuest = "访客";
        public string Login = "登录";
        public string RemUserKey = "记住用户名和密码";
        public string UserException = "用户异常: 删除/Config/sys(.lgs, .uii)";
        public string UserKeyError = "用户名,密码,或阶层错误";
        public string Exists = "已存在";
        /// <summary>
        /// Starts with a colon and a space, so it reads correctly only after some other text.
        /// </summary>
        public string SignFileNameUsed = ": 已使用该签名文件名";
        public string PleaseSet = "请设置";
        public string HasInvalidChar = "包含非法字符";
        /// <summary>
        /// The About text states that a user's level is a natural number and a guest's level is 0.
        /// </summary>
        public string NaturalNum = "自然数";
        public string NullName = "(空)";
        public string ExitUserFirst = "请先退出日志/仪器/离线等窗口";
        public string ExitInstruFirst = "请先退出已登录的仪器窗口";
        public string NoRight = "权限不足";
        public string nrGuest = "访客仅能打开访客级文件";
        public string nrUserNom = "不同系用户";
        public string nrReadOnly = "只读";
        public string Link = "通讯";
        /// <summary>
        /// Ends with a colon, like CtrlName's neighbours, so a name follows it when shown.
        /// </summary>
        public string CtrlSameName = "子件重名:";
        public string NameInvalid = "命名无效";
        public string CtrlName = "子件名";
        public string SampleData = "采集数据";
        public string BkGndChrom = "背景谱图";
        public string BkGndSpec = "背景光谱";
        public string ViewBase = "查看基线";
        public string StopView = "停止查看";
        public string StartSample = "开始采集";
        public string StopSample = "停止采集";
        public string AbortSample = "放弃采集";
        public string SetZero = "零点校正";
        public string WaveScan = "波长扫描";
        public string StopScan = "停止扫描";
        public string ExitScan = "退出扫描";
        public string InvalidPath = "请检查保存路径!";
        public string InvalidName = "请检查报告标题(文件名)!";
        public string StopFirst = "请先停止采集!";
        public string CtrlLocking = "子件锁定(采集/扫描)中!";
        public txtOnMain(string file) : base(file) { }
    }
    /// <summary>
    /// 实验信息-文本
    /// </summary>
    public class txtExpInfo : U2000._txts
    {
        public string ExpInfo = "实验信息";
        public string blank0;
        public string Project = "项目";
        public string Department = "单位";
        public string Analyst = "实验人";
        public string InfoTime = "日期";
        public string blank1;
        public string InjTime = "进样时间";
        /// <summary>
        /// The parenthesized text stands beside InjTime as its own field and can be changed
        /// separately.
        /// </summary>
        public string LocalTime = "(系统时间)";
        public string Test = "测试";
        public string blank2;
        public string Summary = "简介";
        public string SavePath = "保存路径";
        /// <summary>
        /// The trailing colon is part of the prompt text.
        /// </summary>
        public string ChooseSaveFolder = "选择样品保存目录:";
        public string DeductBkgnd = "扣除背景";
        public string NoExpInfo = "{无实验信息}";
        public txtExpInfo(string file) : base(file) { }
    }
    /// <summary>
    /// 谱图显示-文本
    /// </summary>
    public class txtGraphOpt : U2000._txts
    {
        public string GraphOpt = "谱图显示";
        public string BkgndColor = "背景颜色";
        public string ChromColor = "谱图颜色";
        public string Font = "字体...";
        public string Grid = "显示网格";
        public string Baseline = "基线";
        public string BlShow = "显示";
        public string Style = "样式";
        public string BlMark = "标识";
        public string blank0;
        public string blank1;
        public string PeakMark = "峰标签";
        /// <summary>
        /// The braces are literal characters of the label.
        /// </summary>
        public string PkGroup = "{组名}";
        public string PkName = "组分名";
        public string PkArea = "面积";
        public string PkHeight = "高度";
        public string PkRetainT = "保留时间";
        public string PkNo = "序号";
        public string Offset = "显示偏移";
        public string OffsetX = "偏移[min]";
        public string OffsetY = "偏移[mAu]";
        public txtGraphOpt(string file) : base(file) { }
    }
    /// <summary>
    /// 报告编辑-文本
    /// </summary>
    public class txtReportEdit : U2000._txts
    {
        /// <summary>
        /// Unlike the other groups, this class starts with a blank entry.
        /// </summary>
        public string blank0;
        public string ReportEdit = "报告编辑";
        public string Page = "页面";
        public string PgSize = "尺寸";
        public string Direct = "方向";
        public string Horz = "横向";
        public string Vert = "纵向";
        public string Margin = "页边距";
        public string Left = "左";
        public string Top = "顶";
        public string Bottom = "底";
        public string Right = "右";
        public string Font = "字体";
        public string Title = "标题";
        public string RptTitle = "报告标题";
        public string Item = "项目";
        public string Value = "值";
        public string Color = "颜色";
        public string PageFooter = "页脚";
        public string Pattern = "图案";
        public string SysInfo = "系统信息";
        public string Content = "内容";
        public string Image = "图像";
        /// <summary>
        /// As the About text explains, a positive value in these fields means a percent of the page
        /// and a negative value means an absolute size; the [%/-] in the label marks this.
        /// </summary>
        public string ImageWidth = "图宽[%/-]";
        public string ImageHeight = "图高[%/-]";
        public string DisLogic = "显示逻辑";
        /// <summary>
        /// These three texts are the display-logic choices named under DisLogic; DislgCur is
        /// written with a lower-case l, unlike its neighbours.
        /// </summary>
        public string DisLg1st = "全显示";
        public string Dislg2nd = "第2峰高";
        public string DislgCur = "(当前逻辑)";
        public string Integral = "积分表";
        public string Audit = "审计追踪";
        public txtReportEdit(string file) : base(file) { }
    }
    /// <summary>
    /// 离线窗口-文本
    /// </summary>
    public class txtOffMain : U2000._txts
    {
        public string CurChrom = "(当前谱图)";
        public string Overlap = "重叠模式";
        public string SaveAll = "全保存";
        public string CloseAll = "全关闭";
        public string SaveAllChm = "保存全部谱图";
        public string CloseAllChm = "关闭全部谱图";
        public string ChangeUser = "更改(文件)用户";
        public string SampleUser = "采集用户";
        public string LoginUser = "登录用户: ";
        public string AssistUp = "须要(有下辖权的)副管以上用户登录!";
        public string CurrentUser = "当前用户";
        public string Modifyer = "修改人";
        /// <summary>
        /// The trailing colon and space mean another value is expected to follow this text.
        /// </summary>
        public string Locate = "(定位): ";
        public string DATPara = "N2000.DAT参数";
        public string ProcFreq = "处理频率[Hz]";
        public string TXT = "文本";
        public string Format = "格式";
        public string Import = "导入";
        public string Export = "导出";
        public string ApplyAll = "全应用";
        /// <summary>
        /// ApplyAllChm is the long form of ApplyAll, kept as a separate field like SaveAllChm and
        /// CloseAllChm.
        /// </summary>
        public string ApplyAllChm = "应用到全部谱图";
        public string Environ = "环境";
        public string EnvNew = "新建环境";
        public string EnvLoad = "载入环境...";
        public string EnvSave = "保存环境";
        public string EnvSaveas = "另存环境...";
        public string Spectrum = "光谱";
        public string CombResult = "合并结果";
        public string FileName = "文件名";
        public string InjVol = "进样量";
        public string Summary = "总结";
        public string Average = "均值";
        public string SD = "标准偏差";
        public string RSD = "相对标准偏差";
        public string ComClmSet = "公共列设置...";
        public string RltClmSet = "结果列设置...";
        public string Cmpd_Result = "组分-结果";
        public string Result_Cmpd = "结果-组分";
        public string Evaluate = "评价";
        /// <summary>
        /// Ends with " :", the same form as Txts.RsdPerLimit, so the limit labels line up.
        /// </summary>
        public string UpperLimit = "上限 :";
        public string LowerLimit = "下限 :";
        public string ParaResult = "参数结果";
        public string UpdateCmpds = "刷新组分表";
        public string ClearParas = "清除参数";
        public string CmpdRlt = "结果";
        public string ArchSignUser = "存档&签名&用户";
        public string NoWriteRight = "无写权限!";
        public string Archive = "存档";
        public string Charger = "主管";
        public string Sign = "签名";
        public string ChooseArchNode = "请选择要载入的存档节点";
        public string SampleFinish = "采集完成";
        public string Date = "日期";
        public string Item = "项目";
        public string OldV = "原值";
        public string NewV = "新值";
        /// <summary>
        /// Reason and Note have the same default text but are separate fields, so either one can be
        /// changed without affecting the other.
        /// </summary>
        public string Reason = "备注";
        public string Note = "备注";
        public string Overwrite = "覆盖已存在的文件?";
        public txtOffMain(string file) : base(file) { }
    }
    /// <summary>
    /// 预览-文本
    /// </summary>
    public class txtViewPrint : U2000._txts
    {
        public string Preview = "预览";
        public string Print = "打印";
        public string Printer = "打印机...";
        public string MatchHeight = "匹配高度";
        public string MatchWidth = "匹配宽度";
        public string Report = "报告";
        public string ChromCur = "单谱图(当前)";
        public string ChromAll = "单谱图(全部)";
        public string SpecSingle = "单光谱";
        public string SpecComb = "合并光谱";
        public string SpecGraph = "光谱图像";
        /// <summary>
        /// A plain message text; nothing in this class decides when it is shown.
        /// </summary>
        public string UpgradeLock = "请升级加密锁!";
        public txtViewPrint(string file) : base(file) { }
    }
    /// <summary>
    /// 帮助-文本
    /// </summary>
    public class txtHelp : U2000._txts
    {
        /// <summary>
        /// The product, contact and version texts are ordinary fields too, so a loaded group file
        /// can change what is shown without any change to the assembly.
        /// </summary>
        public string SoftName = "U2000";
        public string TitleOn = "采集卡在线";
        public string TitleOff = "采集卡离线";
        public string Company = "Example Instruments Ltd.";
        public string AboutVersion = "1.0.0.0";
        public string AboutCopyright = "Copyright © 2012 - 2016";
        public string AboutTelephone = "0086-000-55501234";
        public string AboutWebsite = "http://www.instruments.example";
        public string Help = "帮助";
        /// <summary>
        /// IQ and Qualification share the same default text but are kept as separate fields.
        /// </summary>
        public string IQ = "安装验证";
        public string About = "关于";
        public string New = "新增";
        public string Description = "描述";
        public string NoIqFile = "没有验证文件,请创建!";
        public string CreateIQ = "创建IQ";
        public string blank3;
        public string IqChecking = "验证中,请等待...";
        public string Date = "日期";
        public string Application = "应用程序";
        public string Version = "版本";
        public string Certificate = "证书";
        public string System = "系统";
        public string User = "用户";
        public string Qualification = "安装验证";
        public string Success = "成功";
        public string Failed = "失败";
        public string File = "文件";
        public string Path = "路径";
        public string Size = "大小";
        public string Result = "结果";
        public string LoadChkFail = "载入IQ文件失败!";
        /// <summary>
        /// These result words are independent strings; nothing here ties them to any check outcome.
        /// </summary>
        public string Passed = "通过";
        public string VerUnmatch = "版本不匹配";
        public string Badsize = "错误大小";
        public string Modified = "被修改";
        public string Lost = "遗失";
        public txtHelp(string file) : base(file) { }
    }
    /// <summary>
    /// 备份-文本
    /// </summary>
    public class txtBackup : U2000._txts
    {
        public string ViewOriginal = "调阅原始档";
        public string Download = "下载";
        /// <summary>
        /// Key, OldKey, NewKey and NewKey2 are labels only; this class holds no password values.
        /// </summary>
        public string Key = "密码";
        public string Filter = "筛选条件";
        public string DateFrom = "起始日期";
        public string DateTo = "结束日期";
        public string blank0;
        public string blank1;
        public string IncludeSub = "(包括子文件夹)";
        public string Query = "查询";
        public string Stop = "停止";
        public string ModifyKey = "修改密码";
        public string OldKey = "原密码";
        public string NewKey = "新密码";
        public string NewKey2 = "确认新密码";
        public string Modify = "修改";
        public string SelectAll = "全选";
        public string Invert = "反选";
        public string DownFolder = "下载目录";
        public string Backup = "备份";
        public string CheckBackup = "检查备份";
        public string Target = "目标网址";
        public string Folder = "目标文件夹";
        public string File = "目标文件";
        public string AutoBackup = "采样结束时备份";
        public string ClearInfo = "清除信息";
        public string Verify1 = "检查:";
        public string Verify2 = "验证";
        public string GetFile = "备份档:";
        public string Delete = "删除";
        public string Info = "信息";
        public string NoKey = "(没有加密锁)";
        public string FolderNull = "须指定目标文件夹";
        public string FolderInvalid = "请检查目标文件夹";
        /// <summary>
        /// FolderNull, FolderInvalid and FolderRooted are three distinct messages, each its own
        /// field.
        /// </summary>
        public string FolderRooted = "目标文件夹是绝对路径";
        public string SetDownFolder = "设置保存备份的目录";
        public string Downloading = "下载进行中...";
        public string Querying = "查询进行中...";
        public string IsFolder = "(文件夹)";
        /// <summary>
        /// Ends with a space, so a number can be appended straight after the label.
        /// </summary>
        public string GetBytesNum = "收到字节数: ";
        public string Backuped = "已完成备份!";
        public string FolderNoExists = "文件夹不存在!";
        public string FolderDeleted = "文件夹已删除!";
        public string FileNoExists = "文件不存在!";
        public string FileLoadFailed = "文件载入失败!";
        public string FileTooBig = "文件太大!";
        public string FileIsnotMy = "非本系统文件!";
        public string FileModified = "文件只读信息已修改!";
        public string FileBackuped = "(已经备份过的文件)";
        public string FileRefreshFailed = "文件更新失败!";
        public string FileDeleted = "文件已删除!";
        public string UnmatchKey = "密码不匹配!";
        public string KeyNoChg = "密码无变化!";
        public string UnNewKey = "新密码不一致!";
        public string ChgKeySuc = "修改密码成功!";
        public string IsTesting = "测试进行中...";
        /// <summary>
        /// The parentheses are part of these three status texts.
        /// </summary>
        public string Success = "(成功)";
        public string NoMatch = "(不匹配)";
        public string Unknown = "(未知)";
        public txtBackup(string file) : base(file) { }
    }
    /// <summary>
    /// 关于-文本
    /// </summary>
    public class txtAbout
    {
        /// <summary>
        /// These are long texts with \r\n line breaks. TxtsFile stores each field as one whole .TXT
        /// file, so the file keeps the text exactly, breaks included.
        /// </summary>
        public string AboutNewOn = "\r\n{初版暂无}\r\n";
        /// <summary>
        /// The On fields hold the online texts and the Off fields the offline ones. A loaded file
        /// replaces the whole literal, not parts of it.
        /// </summary>
        public string AboutDescriptOn = "\r\n工作站在线功能介绍:\r\n    与硬件互联采集谱图.\r\n    并提供开放的插件接口,符合规范的插件都能被系统识别并自动加载.\r\n\r\n实验信息-保存路径: 支持时间设定\r\n    年%Y ,  月%M ,  日%D ,  时%h ,  分%m ,  秒%s ,  计数%C \r\n\r\n采集谱图:\r\n    停止采集(有加密锁时)会将谱图保存到磁盘\r\n    停止后,修改方法(比如积分参数)采用后:\r\n        可观察到结果变化,但并不更新到磁盘上U20文件\r\n\r\n用户体系(有4个等级):\r\n    管理员:  1个\r\n    副管理:  n个 (由管理员设置)\r\n    用户:n个 (由管理员或副管理设置) 分别为管理员系/各副管系用户\r\n    访客:    1个\r\n\r\n    管理员, 副管理没有级别\r\n    用户有自然数级别,如 1, 2, 3, 4...\r\n    访客的级别是0\r\n\r\n备份:\r\n    当管理员在备份窗口勾选[采样结束时备份], 新采集的谱图会被添加到下方待备份列表\r\n    服务器运行在企业或监管部门指定的远程主机上.\r\n    离线可验证文件与远程备份的一致性\r\n    (用户可以架设自己的服务器,购买域名及ECS云服,在云服上运行Server.exe即可)\r\n";
        public string AboutNewOff = "\r\n{初版暂无}\r\n";
        /// <summary>
        /// The largest literal in the group; any edited file for this field takes its place
        /// entirely, and if the file is missing or unreadable the built-in text stays.
        /// </summary>
        public string AboutDescriptOff = "\r\n工作站离线功能描述:\r\n    处理各类谱图,拿到结果报告\r\n    (统计类[总结/系统适应性]报告需要高级加密锁支持)\r\n    \r\n环境(保存离线的整体状态):\r\n    各主页面有诸多表格,各表显示的列,顺序,小数位数等;\r\n    以及谱图显示,预览页面等相关设置\r\n    以及[系统适应性]页面,当前打开的SST文件\r\n    以及调阅备份时,曾用过的目标网址,文件夹,搜索条件等\r\n    (第1个主页面,专用于单谱图,各页面内容,均内置于谱图中,不属于环境管理范围)\r\n\r\n谱图文件级别(实际指的当前用户):\r\n    打开文件时自动定位文件级别: 尝试将文件记录的当前用户,解析到工作站的用户体系\r\n    若以上(逐级的)解析过程失败,会要求输入密码. 该谱图可能是:\r\n        其它工作站(用户体系不同)采集的;\r\n        本工作站早前(用户体系有变化了)采集的.\r\n    文件级别是: 管理员级, 或副管理级, 或用户自然数级, 访客级.\r\n    修改[当前用户],文件级别可以被提升或下降(受限于登录用户的级别)\r\n\r\n关于读(打开) 写(修改/保存)权限:\r\n    (登录用户自己的文件均可读写)\r\n    管理员:无限制\r\n    副管理:可读任何系的用户文件，可写自系下辖用户文件\r\n    用户-    读: 管理员系用户,可读取任何系用户; 副管系用户,可读取自身系用户文件\r\n                 写: 只取决于级别, 高于或等于文件级别就可写\r\n    访客:    仅限读写访客级文件\r\n\r\n谱图显示区 显示逻辑:\r\n    打开谱图: 谱图全逻辑,或上次关闭时的逻辑\r\n    双击谱图界面右上角谱图名: 当前谱图第2峰高\r\n    右向左拖曳时:  当前谱图全逻辑 (按Alt 全部谱图全逻辑) (按Ctrl 全部谱图第2峰高)\r\n\r\n谱图显示-显示偏移:\r\n    多张谱图同时显示时,可以逐次平移横纵坐标\r\n    (此时仅显示单独的谱图线)\r\n\r\n积分全局参数-负蜂阈值:\r\n    指相对当前基线的偏移量. 即使用当前基线值+偏移量,作为当前的正/负域分界.\r\n    比如两个相邻峰,中间的共同谷点,在基线下方10mAU处\r\n    指定负阈值-15: 从基线降低15 才检出负峰, 因此, 结果会是两个相邻正峰\r\n    指定负阈值-5: 从基线降低5 就检出负峰, 因此,结果会是中间为1个负峰\r\n\r\n预览/报告编辑-图像宽度,高度[%/-]数值:\r\n    正值 表示%,即占页面宽度/高度的比值\r\n    负值 表示绝对值,即直接指定图像的宽度/高度\r\n    最终的像素宽度或高度过小,会屏蔽图像打印\r\n\r\n计算-自定义列:\r\n    自定义某些二次处理, 比如需要1列结果是: √面积/2 + 峰高; √(面积/2); (面积+高度)/2\r\n    公式中可以关联别的组分, 比如都与组分1的面积相比: 面积/组分1.面积 \r\n    多谱图情况下: \r\n        自定义列的标题,由当前谱图决定; \r\n        非当前谱图的该列,(不检查公式)只要[标题栏]一致,即显示值.\r\n\r\n预览/打印报告需要有加密锁:\r\n    否则,无法对U20文件进行校验, 报告开头就会显示“-?-”\r\n\r\n";
    }
}
