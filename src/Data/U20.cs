/*
 * Holds one chromatogram record and does four jobs with it: drawing, paged printing, its own
 * binary file format with user ownership and archive history, and remote backup commands. Load
 * sets the login, fills the signal and user data through Read, r_fixed and CurUserRead, and builds
 * the report helpers. Draw, DrawShadow and the print path then read the shared state: the analyse
 * peaks and smoothed signal, the method options, scAuxis and the archives. Printing is resumable.
 * InitContent resets the page and item counters. RptContent is then called once per page and keeps
 * its place in item_no, ppi, ri, cmpdn and cmpdi until it returns true. The backup commands report
 * through one handler registered with Set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using Common.Display;
using Common.ICtrls;
using Common.UserMgr;
using Common.MethodUC;
using U2000.data;
using U2000.analysis;
using U2000.calibrate;
using Server;
using IU2000Server = Server.IU2000Server;

namespace Common.Data
{
    public sealed class U20 : U2000.data.u20
    {
        /// <summary>
        /// When true, Draw never overlays the background curve, so a record shown as another
        /// record's background does not draw a background of its own.
        /// </summary>
        public bool IsBkGnd = false;
        public Common.ICtrls.IChannel iChnl;
        /// <summary>
        /// Every stroke and label of this record uses SiglColor on a single-record display and
        /// MultiColor when several records share one display.
        /// </summary>
        public Color SiglColor = Color.Black;
        public Color MultiColor = Color.Green;
        /// <summary>
        /// Draw refills this curve from analyse.smooth and Freq60 before each render, so it always
        /// shows the latest analysis.
        /// </summary>
        public ShowCurve scSmooth = new ShowCurve(true);
        public ShowCurve scBkgnd = new ShowCurve(true);
        /// <summary>
        /// Auxiliary curves, each tagged with an AuxStyle. A display shows only the curves whose
        /// style matches its own auxStyle. Only curves marked Valid are written back by w_fixed.
        /// </summary>
        public List<ShowCurve> scAuxis = new List<ShowCurve>();
        /// <summary>
        /// Scratch point buffers shared by draw_shadow and draw_baseline. They are resized for each
        /// peak rather than allocated fresh.
        /// </summary>
        private PointF[] vss, bss;

        #region 备份参数
        /// <summary>
        /// Cache for NewProxy: the trimmed target of the last channel built and the channel itself.
        /// </summary>
        private string tempTarget;
        private IU2000Server tempProxy;
        /// <summary>
        /// Where the record was backed up. It is read from and written to the file header right
        /// after the version, and DownSave rewrites it in downloaded copies.
        /// </summary>
        public string BackupTarget = "";
        public string BackupFolder = "";
        public string BackupName = "";
        #endregion

        #region Report

        /// <summary>
        /// Set by Draw only from on-screen single or offset displays. Printing never changes them.
        /// </summary>
        private DisLg curDisLg;
        private AuxStyle curAuxStyle;

        public DisLg CurDisLg
        {
            get { return curDisLg; }
            private set { curDisLg = value; }
        }

        public AuxStyle CurAuxStyle
        {
            get { return curAuxStyle; }
            private set { curAuxStyle = value; }
        }

        /// <summary>
        /// Starts at 0, so it returns 0 when no curve has the style or when every matching maxV is
        /// negative.
        /// </summary>
        public float RetAuxMaxV(AuxStyle style)
        {
            float xMax = 0;
            for (int i = 0; i < scAuxis.Count; i++)
                if (scAuxis[i].style == style)
                    xMax = Math.Max(xMax, scAuxis[i].maxV);
            return xMax;
        }

        /// <summary>
        /// Returns a name only when exactly one curve carries the style; zero or several matches
        /// give null.
        /// </summary>
        public string RetAuxTxt(AuxStyle style)
        {
            if (RetAuxNum(style) == 1)
                for (int i = 0; i < scAuxis.Count; i++)
                    if (scAuxis[i].style == style) return scAuxis[i].name;
            return null;
        }

        /// <summary>
        /// Empty units are ignored. For example "mL","mL" gives "mL", while "mL","%" gives "[?]",
        /// and "[?]" then stays because any later unit differs from it. No units at all gives null.
        /// </summary>
        public string RetAuxUnit(AuxStyle style)
        {
            string unit = null;
            for (int i = 0; i < scAuxis.Count; i++)
                if (scAuxis[i].style == style && !String.IsNullOrEmpty(scAuxis[i].unit))
                    if (String.IsNullOrEmpty(unit)) unit = scAuxis[i].unit; else
                        if (scAuxis[i].unit != unit) unit = "[?]";
            return unit;
        }

        private int RetAuxNum(AuxStyle style)
        {
            int num = 0;
            for (int i = 0; i < scAuxis.Count; i++)
                if (scAuxis[i].style == style) num++;
            return num;
        }

        /// <summary>
        /// Offset displays get no shading. The gradient table is drawn first so that peak shadows
        /// paint over it. Shadows need a display control and are limited to peaks inside the
        /// visible range.
        /// </summary>
        public void DrawShadow(U20Dis dis)
        {
            if (dis != null && dis.OffsetDis) return;
            if (dis.auxStyle == AuxStyle.icGradient)
            {
                IcTable icTable = RetGraphIcTable1(AuxStyle.icGradient);
                if (icTable != null) icTable.Draw(dis, dis.Single ? SiglColor : MultiColor, AuxStyle.icGradient);
            }
            if (dis.ctrl == null) return;
            for (int i = 0; i < analyse.mpeaks.Count; i++)
            {
                Peak peak = analyse.mpeaks[i] as Peak;
                if (!peak.InDisplay(dis.disLg)) continue;
                draw_shadow(dis, peak);
            }
        }

        /// <summary>
        /// Builds one closed polygon per peak from the signal run followed by the baseline run
        /// reversed. With 5 points, vss[0..4] holds the signal left to right and vss[5..9] holds
        /// baseline points 4..0. This needs bs to be at least as long as vs.
        /// </summary>
        private void draw_shadow(U20Dis dis, Peak peak)
        {
            // Shading appears only in peak-show mode 1 and only for the selected peak.
            if (dis.pk_show != 1 || !peak.selected) return;
            float[] bs = peak.bs;
            float[] vs = peak.vs;
            // One extra slot holds the closing point that get_scr appends at the last signal
            // value.
            Array.Resize(ref bss, bs.Length + 1);
            get_scr(dis, ref bss, bs, vs[vs.Length - 1], peak.pf1);
            Array.Resize(ref vss, vs.Length + vs.Length);
            get_scr(dis, ref vss, vs, Single.NaN, peak.pf1);
            // The clone is reversed so that bss keeps its order. Copying from index 1 drops the
            // closing point, which would repeat the last signal point already in vss.
            PointF[] bf = (PointF[])bss.Clone();
            Array.Reverse(bf);
            Array.Copy(bf, 1, vss, vs.Length, vs.Length);
            dis.DrawShadow(dis.Single ? SiglColor : MultiColor, vss);
        }

        /// <summary>
        /// Paint order matters: baselines go under the smoothed curve, then the auxiliary curves
        /// and their labels. Texts, arrows, the background overlay, parallels, fraction marks and
        /// peak annotations follow only for the current record.
        /// </summary>
        public void Draw(FrameDis dis, bool current)
        {
            Color color = dis.Single ? SiglColor : MultiColor;
            PointF[] ss;
            U20Dis u20dis = dis as U20Dis;
            // An offset display shows only the smoothed curve and resets the recorded aux style to
            // None.
            if (u20dis != null && u20dis.OffsetDis)
            {
                CurDisLg = dis.disLg;
                CurAuxStyle = AuxStyle.None;
                scSmooth.freq60 = analyse.Freq60;
                scSmooth.values = analyse.smooth;
                ss = scSmooth.AsyncWritePlay(dis);
                dis.DrawLines(color, ss, DashStyle.Solid);
                return;
            }
            // Only an on-screen single display records its range and aux style, so printing or
            // overlays cannot change what CurDisLg reports.
            if (!dis.IsPrint)
                if (dis.Single) { CurDisLg = dis.disLg; CurAuxStyle = dis.auxStyle; }
            for (int m = 0; m < analyse.mpeaks.Count; m++)
            {
                Peak peak = analyse.mpeaks[m] as Peak;
                if (!peak.InDisplay(dis.disLg)) continue;
                draw_baseline(dis, peak);
            }

            scSmooth.freq60 = analyse.Freq60;
            scSmooth.values = analyse.smooth;
            ss = scSmooth.AsyncWritePlay(dis);
            dis.DrawLines(color, ss, DashStyle.Solid);

            GraphOpt opt = dis.opt;
            // With AuxiCurrent on, only the current record draws auxiliary data, which keeps
            // overlaid records from stacking duplicate curves.
            if (!opt.AuxiCurrent || current)
            {
                // The gradient table is skipped here because DrawShadow already draws it before
                // the shadows.
                if (dis.auxStyle != AuxStyle.icGradient)
                {
                    IcTable icTable = RetGraphIcTable1(dis.auxStyle);
                    if (icTable != null) icTable.Draw(dis, color, dis.auxStyle);
                }
                
                // index gives each matching curve the next dash style from IcTable.ds_item, so
                // curves of the same style stay distinguishable.
                int index = 0;
                // Boxes of labels already placed on this display, used to stop names overlapping.
                RectangleF[] rects = new RectangleF[0];
                RectangleF rect = new RectangleF();
                
                for (int m=0;m<scAuxis.Count;m++)
                {
                    if (scAuxis[m].style != dis.auxStyle) continue;
                    scAuxis[m].freq60 = analyse.Freq60;
                    ss = scAuxis[m].AsyncWritePlay(dis);
                    dis.DrawLines(color, ss, IcTable.ds_item(index++));

                    // Inline names are drawn only when several curves share this style. A lone
                    // curve, or one with fewer than two screen points, gets no inline label.
                    int num = RetAuxNum(dis.auxStyle);
                    if (num <= 1 || ss == null || ss.Length < 2) continue;

                    // The label box is tried at each curve point in turn, and the first spot that
                    // meets no earlier box wins. If two curves start at the same point, the second
                    // name moves to its curve's next free point. When every point collides, no
                    // label is drawn.
                    rect.Size = dis.g.MeasureString(scAuxis[m].name, dis.opt.Font);
                    for (int i = 0; i < ss.Length; i++)
                    {
                        rect.Location = ss[i];
                        Boolean noFind = true;
                        for (int k = 0; k < rects.Length; k++)
                            if (rects[k].IntersectsWith(rect))
                            {
                                noFind = false;
                                break;
                            }
                        if (noFind)
                        {
                            dis.DrawStringL(scAuxis[m].name, rect.Location, color);
                            U2000.gbl.Append(ref rects, rect);
                            break;
                        }
                    }
                }
            }

            // Everything below is drawn only for the current record.
            if (!current) return;

            foreach (DisText txt in method.disTexts)
            {
                // Screen positions are recomputed from logical coordinates on every draw, so they
                // follow zooming and panning of disLg.
                PointF pt = dis.lgToScr(txt.center,true);
                txt.Screen = dis.DrawString(txt.content, pt, color);
            }
            foreach (DisArrow arr in method.disArrows)
            {
                arr.ScrStart = dis.lgToScr(arr.start,true);
                arr.ScrEnd = dis.lgToScr(arr.end,true);
                arr.gpWrite();
                dis.DrawArrow(arr);
            }

            // Keeps a copy of the current record's display range in TempToSave.
            TempToSave = dis.disLg.Clone();
            // The background overlay appears only on single displays, never for a record that is
            // itself a background, and not when integration already subtracts the background.
            // Multiplying freq by 60 gives a per-minute rate, matching analyse.Freq60.
            if (dis.Single && !IsBkGnd && background != null && !method.ItgResult.Integral.DeductBkgnd)
            {
                scBkgnd.freq60 = background.freq * 60;
                scBkgnd.values = background.smooth;
                ss = scBkgnd.AsyncWritePlay(dis);
                dis.DrawLines(Gbl.OffColor(color, 120), ss, DashStyle.Solid);
            }

            // nd_show 1 draws the parallelENs set and any other non-zero value draws parallelEDs.
            // Both are shifted by the smoothed curve's offset.
            if (u20dis != null && u20dis.nd_show != 0)
            {
                List<U2000.analysis.Parallel> ps;
                ps = (u20dis.nd_show == 1) ? analyse.parallelENs : analyse.parallelEDs;
                if (ps != null)
                {
                    for (int m = 0; m < ps.Count; m++)
                        u20dis.DrawParallel(ps[m], scSmooth.offset);
                }
            }

            // Fraction starts use mark style 6 and ends use style 7, at the points returned by
            // analyse.RetDot.
            foreach (int i in analyse.frac_starts)
            {
                dis.DrawMark(true, analyse.RetDot(i), color, 6);
            }
            foreach (int i in analyse.frac_ends)
            {
                dis.DrawMark(true, analyse.RetDot(i), color, 7);
            }
            if (dis.opt.BlMark)
            {
                for (int m = 0; m < analyse.mpeaks.Count; m++)
                {
                    Peak peak = analyse.mpeaks[m] as Peak;
                    if (!peak.InDisplay(dis.disLg)) continue;
                    // Peak start and end get marks -1 and 1. The apex mark is red for positive
                    // peaks and blue for negative ones, and its returned point ll is where the
                    // stacked labels start.
                    dis.DrawMark(peak.Positive, peak.n1v, color, -1);
                    dis.DrawMark(peak.Positive, peak.n2v, color, 1);
                    PointF ll = dis.DrawMark(peak.Positive, peak.pkv, peak.Positive ? Color.Red : Color.Blue, 0);
                    // Each enabled label moves ll through the ref argument, so number, time, name,
                    // group, area and height stack without overlapping.
                    if (opt.PkNo) dis.DrawString((m + 1).ToString(), ref ll, color, peak.Positive, true);
                    if (opt.PkRetainT) dis.DrawString(peak.pkv.X.ToString(dis.fmtX), ref ll, color, peak.Positive, true);
                    if (opt.PkName && !String.IsNullOrEmpty(peak.name)) dis.DrawString(peak.name, ref ll, color, peak.Positive, false);
                    if (opt.PkGroup && !String.IsNullOrEmpty(peak.GroupName)) dis.DrawString(peak.GroupName, ref ll, color, peak.Positive, false);
                    if (opt.PkArea) dis.DrawString(peak.area.ToString(), ref ll, color, peak.Positive, false);
                    if (opt.PkHeight) dis.DrawString(peak.height.ToString(), ref ll, color, peak.Positive, false);
                    if (peak.selected && u20dis != null && u20dis.pk_show == 2)
                    {
                        // Width style 0: the four width points are marked and a bracket is drawn
                        // whose legs drop from the width line toward the baseline.
                        if (method.Calculate.D.WidthStyle == WidthStyle.General)
                        {
                            dis.DrawMark(peak.Positive, peak.wthL, color, 2);
                            dis.DrawMark(peak.Positive, peak.wthR, color, 2);
                            dis.DrawMark(peak.Positive, peak.wthLb, color, 2);
                            dis.DrawMark(peak.Positive, peak.wthRb, color, 2);

                            // Each leg stops short of its baseline point by a tenth of the
                            // vertical gap, capped at 5. For a positive peak with wthL.Y=100 and
                            // wthLb.Y=140, the offset is 4 and bottomL is 136. With wthR.Y=100 and
                            // wthRb.Y=200, the offset is 5 and bottomR is 195. Min then picks 136
                            // for both legs.
                            float bottomL = peak.wthLb.Y;
                            float offset = Math.Min(5, 0.1f * Math.Abs(peak.wthL.Y - peak.wthLb.Y));
                            bottomL += peak.Positive ? -offset : offset;
                            float bottomR = peak.wthRb.Y;
                            offset = Math.Min(5, 0.1f * Math.Abs(peak.wthR.Y - peak.wthRb.Y));
                            bottomR += peak.Positive ? -offset : offset;

                            float y = peak.Positive ? Math.Min(bottomL, bottomR) : Math.Max(bottomL, bottomR);
                            PointF t1 = peak.wthL; t1.Y = y;
                            PointF t2 = peak.wthR; t2.Y = y;

                            dis.DrawLines2(color, new PointF[4] { t1, peak.wthL, peak.wthR, t2 }, DashStyle.DashDot);
                        }
                        // Width style 1 is the one the report describes as tangent. It draws the
                        // width line, the tangent marks and both tangent lines.
                        if (method.Calculate.D.WidthStyle == WidthStyle.Tangent)
                        {
                            dis.DrawLine(color, DashStyle.DashDot, peak.wthL, peak.wthR);
                            dis.DrawMark(peak.Positive, peak.wthL1t, color, 2);
                            dis.DrawMark(peak.Positive, peak.wthL1b, color, 2);
                            dis.DrawMark(peak.Positive, peak.wthR1t, color, 2);
                            dis.DrawMark(peak.Positive, peak.wthR1b, color, 2);
                            dis.DrawMark(peak.Positive, peak.wthLb, color, 2);
                            dis.DrawMark(peak.Positive, peak.wthRb, color, 2);
                            dis.DrawLine(color, DashStyle.DashDot, peak.wthL1bb, peak.wthL1tt);
                            dis.DrawLine(color, DashStyle.DashDot, peak.wthR1bb, peak.wthR1tt);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Drawn after the record, so the gradient labels sit on top of the curves.
        /// </summary>
        public void CurDrawFinish(FrameDis dis)
        {
            if (dis.auxStyle == AuxStyle.icGradient)
            {
                IcTable icTable = RetGraphIcTable1(AuxStyle.icGradient);
                if (icTable != null) icTable.DrawGradientLabels(dis);            
            }
        }

        /// <summary>
        /// The baseline ends with an extra point at the peak's last signal value, so the drawn line
        /// joins the curve. Selected peaks also get their two baseline anchor marks.
        /// </summary>
        private void draw_baseline(FrameDis dis, Peak peak)
        {           
            float[] bs = peak.bs;
            float[] vs = peak.vs;
            Array.Resize(ref bss, bs.Length + 1);
            get_scr(dis, ref bss, bs, vs[vs.Length - 1], peak.pf1);
            Color color = dis.Single ? SiglColor : MultiColor;
            if (peak.selected)
            {
                dis.DrawMark(peak.Positive, peak.bk1v, color, 2);
                dis.DrawMark(peak.Positive, peak.bk2v, color, 2);
            }
            if (dis.opt.BlShow) dis.DrawLines(color, bss, dis.opt.BlStyle);
        }

        /// <summary>
        /// Converts sample indices to minutes: X = (pf1 + i) / Freq60. With pf1=600 and Freq60=600
        /// (10 Hz), i=0 gives 1.0 min. ss must hold s.Length points, plus one when one is not NaN.
        /// </summary>
        private void get_scr(FrameDis dis, ref PointF[] ss, float[] s, float one, int pf1)
        {
            PointF pt = new PointF();
            for (int i = 0; i < s.Length; i++)
            {
                pt.X = (pf1 + i) / analyse.Freq60;
                pt.Y = s[i];
                ss[i] = dis.lgToScr(pt, true);
            }
            // The extra point keeps the X of the last sample and takes Y from one.
            if (Single.IsNaN(one)) return;
            pt.Y = one;
            ss[s.Length] = dis.lgToScr(pt, true);
        }

        #endregion

        #region backup

        /// <summary>
        /// True only when target, folder and name are all non-empty.
        /// </summary>
        public Boolean Backuped
        {
            get { return !String.IsNullOrEmpty(BackupTarget) && !String.IsNullOrEmpty(BackupFolder) && !String.IsNullOrEmpty(BackupName); }
        }

        /// <summary>
        /// Results of the last backup command. They are cleared before each call and read by the
        /// handler that ShowBackupInfo raises.
        /// </summary>
        public string BackupVerify { get { return _verify; } private set { _verify = value; } }
        private string _verify;
        public string BackupGetFile { get { return _getfile; } private set { _getfile = value; } }
        private string _getfile;
        public string BackupDelete { get { return _delete; } private set { _delete = value; } }
        private string _delete;
        public float BackupGetV { get { return _backupgetv; } private set { _backupgetv = value; } }
        private float _backupgetv;
        public string BackupInfo { get { return _backupinfo; } private set { _backupinfo = value; } }
        private string _backupinfo;


        /// <summary>
        /// Reuses the cached channel when the trimmed target is unchanged. Otherwise it builds an
        /// endpoint by appending a fixed port and service path to the target and opens a new
        /// channel with the shared binding. The target must therefore already carry scheme and
        /// host.
        /// </summary>
        private IU2000Server NewProxy(string target)
        {
            if (target.Trim() == tempTarget) return tempProxy;
            string address = target.Trim() + ":8000/U2000";
            System.ServiceModel.EndpointAddress epa = new System.ServiceModel.EndpointAddress(address);
            System.ServiceModel.BasicHttpBinding binding = Backup.NewBinding(false);
            System.ServiceModel.ChannelFactory<IU2000Server> channelFactory = new System.ServiceModel.ChannelFactory<IU2000Server>(binding, epa);
            tempProxy = channelFactory.CreateChannel();
            tempTarget = target.Trim();
            return tempProxy;
        }

        /// <summary>
        /// Asks the server whether its copy matches this record by sending the CalcuMake hash.
        /// Result 0 puts the server message in BackupInfo, while 1 to 4 set the verify text.
        /// Because the early returns sit inside try, the finally block still raises the handler on
        /// blank arguments.
        /// </summary>
        public void CmdBackupVerify(string target, string folder, string name)
        {
            try
            {
                // A null target throws here, and the catch turns that into BackupInfo.
                if (String.IsNullOrEmpty(target.Trim()) ||
                    String.IsNullOrEmpty(folder) || String.IsNullOrEmpty(name)) return;
                // Verification needs HasDog and a record of this program's own format, since
                // CalcuMake returns an empty hash without HasDog.
                if (!U2000.gbl.HasDog) { _backupinfo = Txts.Backup.NoKey; return; }
                if (!IsMy) { _backupinfo = Txts.Backup.FileIsnotMy; return; }
                // Cleared before the call so the handler never shows the result of an earlier
                // command.
                BackupVerify = BackupInfo = "";
                IU2000Server proxy = NewProxy(target);
                CmdRlt rlt = proxy.Verify(folder, name, CalcuMake());

                switch (rlt.Result)
                {
                    case 0:
                        _backupinfo = rlt.Message;
                        break;
                    case 1:
                        _verify = Txts.Backup.FileNoExists;
                        break;
                    case 2:
                        _verify = Txts.Backup.FileLoadFailed + ": " + rlt.Message;
                        break;
                    case 3:
                        _verify = Txts.Backup.Success;
                        break;
                    case 4:
                        _verify = Txts.Backup.NoMatch;
                        break;
                    default:
                        _verify = Txts.Backup.Unknown;
                        break;
                }
            }
            catch (Exception ex)
            {
                _backupinfo = ex.Message;
            }
            finally
            {
                ShowBackupInfo();
            }
        }

        /// <summary>
        /// Command 3 downloads and command 4 deletes. Any other command value only clears
        /// BackupInfo and raises the handler.
        /// </summary>
        public void CmdBackup(string target, string folder, string name, byte command)
        {
            try
            {
                if (String.IsNullOrEmpty(target.Trim()) ||
                    String.IsNullOrEmpty(folder) || String.IsNullOrEmpty(name)) return;
                if (!IsMy) { _backupinfo = Txts.Backup.FileIsnotMy; return; }
                if (command == 3) _getfile = ""; else
                    if (command == 4) _delete = "";
                BackupInfo = "";
                IU2000Server proxy = NewProxy(target);
                TransFileMessage msg = new TransFileMessage();
                msg.Folder = folder; msg.Name = name;
                if (command == 3)
                {
                    TransFileMessage reply = proxy.DownLoad(msg);
                    switch (reply.RetResult)
                    {
                        case "ERROR": _backupinfo = reply.RetMessage; break;
                        case "0": _getfile = Txts.Backup.FileNoExists; break;
                        case "1":
                            // The download is saved next to this record under the remote file
                            // name. If that name exists, "(2)", "(3)" and so on are inserted
                            // before the extension, so "a.U20" becomes "a(2).U20".
                            string l_name = Path.GetFileName(name);
                            string file = path + "\\" + l_name;
                            string t_name = Path.GetFileNameWithoutExtension(l_name);
                            string t_ext = Path.GetExtension(l_name);
                            int i = 2;
                            while (File.Exists(file)) file = path + "\\" + t_name + "(" + i++ + ")" + t_ext;
                            DownSave(reply.stream, file, target, folder, name);
                            _getfile = file;
                            break;
                        // Result "2" carries a message from the server, shown with a SERVER
                        // prefix.
                        case "2": _getfile = "SERVER: " + reply.RetMessage; break;
                        default:
                            _getfile = Txts.Backup.Unknown; break;
                    }
                }
                if (command == 4)
                {
                    // Delete results: 0 is a server message, 1 means the file was not found, 2
                    // means it was deleted.
                    CmdRlt rlt = proxy.DeleteFile(folder, name);
                    switch (rlt.Result)
                    {
                        case 0: _backupinfo = rlt.Message; break;
                        case 1: _delete = Txts.Backup.FileNoExists; break;
                        case 2: _delete = Txts.Backup.FileDeleted; break;
                        default:
                            _delete = Txts.Backup.Unknown; break;
                    }
                }
            }
            catch (Exception ex)
            {
                _backupinfo = ex.Message;
            }
            finally
            {
                ShowBackupInfo();
            }
        }

        /// <summary>
        /// Buffers the whole reply stream in memory, then rewrites the file header. The version and
        /// the first string are kept, and the next three strings (the backup target, folder and
        /// name in Write's order) are replaced. The rest is copied unchanged, so the saved copy
        /// records where it was fetched from.
        /// </summary>
        public static void DownSave(System.IO.Stream stream, string file, string target, string folder, string name)
        {
            while (folder.StartsWith("*\\")) folder = folder.Substring(2);
            using (System.IO.FileStream fs = new System.IO.FileStream(file, FileMode.Create, FileAccess.Write))
            {
                System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fs);
                Byte[] vs = new Byte[4096];
                int len = 0;
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                while ((len = stream.Read(vs, 0, 4096)) > 0) ms.Write(vs, 0, len);
                ms.Seek(0, System.IO.SeekOrigin.Begin);
                System.IO.BinaryReader br = new System.IO.BinaryReader(ms);
                bw.Write(br.ReadInt32());
                bw.Write(br.ReadString());
                br.ReadString(); br.ReadString(); br.ReadString();
                bw.Write(target);
                bw.Write(folder);
                bw.Write(name);
                // Asking for the stream's full length returns only the bytes left after the
                // header.
                vs = br.ReadBytes((int)ms.Length);
                bw.Write(vs);
                br.Close();
                fs.Flush();
                bw.Close();
                fs.Close();
            }
        }

        public delegate void ShowBackupInfoHandler(object sender);

        /// <summary>
        /// Holds a single subscriber. Set replaces any earlier handler, and passing null turns
        /// notification off.
        /// </summary>
        private event ShowBackupInfoHandler OnShowBackupInfo;
        private void ShowBackupInfo()
        {
            if (OnShowBackupInfo != null) OnShowBackupInfo(this);
        }

        public void Set(ShowBackupInfoHandler onShowBackupInfo)
        {
            OnShowBackupInfo = onShowBackupInfo;
        }

        #endregion

        #region Print

        private MyPrintDoc docPrint = new MyPrintDoc();
        /// <summary>
        /// Printable area, filled by InitContent and used both for layout and as the width limit
        /// when tables are split.
        /// </summary>
        private Rectangle margin;

        /// <summary>
        /// The print tables take column order, format, alignment and widths from these shared
        /// grids, so the grids must be assigned before printing or preview.
        /// </summary>
        public static DataGridView gvItgGlobal;
        public static DataGridView gvItgTimeProg;
        public static DataGridView gvItgManual;
        public static DataGridView gvCmpds;
        public static DataGridView gvCalibLevels;
        public static DataGridView gvResult;

        /// <summary>
        /// BeginPrint resets the paging state, then PrintPage is handed each page in turn.
        /// </summary>
        public void Print(string operate, string note1, string note2)
        {
            docPrint.Print(method.ReportEdit.Page, BeginPrint, PrintPage, operate, note1, note2);
        }

        private void BeginPrint(object sender, PrintEventArgs e)
        {
            InitContent(method.GraphOpt, method.ReportEdit);
        }

        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            // RptContent returns true once every section is finished, so more pages are requested
            // while it returns false. page_no counts from 0.
            e.HasMorePages = !RptContent(e.Graphics, margin, page_no++);
        }

        /// <summary>
        /// Renders the same pages into bitmaps sized to the page rectangle, stopping after the page
        /// on which RptContent reports completion. The caller owns the returned bitmaps.
        /// </summary>
        public List<Bitmap> Preview(User login)
        {
            Rectangle pageRect = InitContent(method.GraphOpt, method.ReportEdit);
            List<Bitmap> images = new List<Bitmap>();
            do
            {
                Bitmap image = new Bitmap(pageRect.Width, pageRect.Height);
                Graphics g = Graphics.FromImage(image);
                bool morePages = !RptContent(g, margin, page_no++);
                g.Dispose();

                images.Add(image);
                if (morePages) continue;
                break;
            } while (true);
            return images;
        }

        /// <summary>
        /// Only page_no and item_no are reset here. The table caches and the inner cursors are
        /// reset by RptContent when it draws page 0.
        /// </summary>
        private Rectangle InitContent(GraphOpt opt, Common.MethodUC.ReportEdit rptEdit)
        {
            Rectangle pageRect = MyPrinter.GetPageRect(rptEdit.Page, ref margin);

            eiPrint.Init(rptEdit);
            icInfo.Init(opt, rptEdit, margin);

            page_no = item_no = 0;
            return pageRect;

        }

        private int page_no = 0;
        private int item_no = 0;
        
        /// <summary>
        /// A resumable report writer. item_no selects the section and each section returns false as
        /// soon as the page is full. The counters are kept, so the next call continues that same
        /// section on the new page. item_no runs to 30, although only 0 to 20 print anything.
        /// </summary>
        private bool RptContent(Graphics g, Rectangle margin, int pgno)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;

            GraphOpt opt = method.GraphOpt;
            ReportEdit rptEdit = method.ReportEdit;
            RptPage rptPage = rptEdit.Page;

            String t1 = null, t2 = null;
            int i = U2000_chargers.Count;
            // Passes the signature of the latest signer to the header and footer, or null when
            // nobody has signed.
            byte[] sign = i == 0 ? null : U2000_chargers[i - 1].sign;
            MyPrinter.HeaderFooter(g, rptPage, margin, pgno, login, sign);

            // curY is the vertical cursor, starting 5 below the top margin.
            // Every printer call moves it down by ref.
            float curY = margin.Top + 5F;
            if (pgno == 0)
            {
                // Files of another format are titled by their bracketed file name, because their
                // experiment title is only a default.
                String exp = IsMy ? experiment_title : "[" + Path.GetFileName(this.fullname) + "]";
                MyPrinter.Title(g, rptPage, margin, exp, ref curY);
                // Clears all cached tables and cursors on the first page, so a second print of the
                // same record builds everything again.
                ppsItgGlobal = ppsItgTimeProg = ppsItgManual = ppsCmpds = ppsCalibLevels
                             = ppsResult = null;

                archs = null;
                cmpdn = cmpdi = 0;
            }

            if (pgno == 0)
            {
                t1 = PrefixName + Txts.Common.File; t2 = fullname;
                if (!MyPrinter.String(g, rptPage, margin, ref curY, t1, t2)) return false;

                if (background != null)
                {
                    t1 = Txts.Common.BkgndFile; t2 = background.file;
                    if (!MyPrinter.String(g, rptPage, margin, ref curY, t1, t2)) return false;
                }
            }

            if (pgno == 0 && rptPage.SysInfo)
                if (!MyPrinter.SysInfo(g, rptPage, margin, ref curY)) return false;
            // Experiment info and instrument configuration are handed the page on every call where
            // they are enabled.
            if (rptEdit.ExpInfo && !eiPrint.Print(g, margin, ref curY)) return false;
            if (rptEdit.InsConfig && !icInfo.Print(g, margin, ref curY)) return false;

            while (item_no < 30)
            {
                switch (item_no)
                {
                    case 0:
                        if (!rptEdit.ShowChmImage) break;
                        if (!MyPrinter.ChmGraph(g, opt, rptEdit.ChmImageSize, margin, ref curY,
                            null, AuxStyle.None, rptEdit.ChmImageDisLg, this))
                            return false; break;
                    case 1:
                        if (!rptEdit.Integral) break;
                        // Each table is built once and then printed by MyPrinter.Table. Table
                        // advances ppi (part) and ri (row) by ref, so a table cut off by a page
                        // break continues from those positions on the next page without being
                        // rebuilt.
                        if (ppsItgGlobal == null) { ppsItgGlobal = get_ppsItgGlobal(g, rptPage.ValueFont); ppi = 0; ri = -1; }
                        if (ppsItgGlobal != null && !MyPrinter.Table(0, g, rptPage, margin, ppsItgGlobal, ref ppi, ref ri, ref curY)) return false;
                        break;

                    case 2:
                        if (!rptEdit.Integral) break;
                        if (ppsItgTimeProg == null) { ppsItgTimeProg = get_ppsItgTimeProg(g, rptPage.ValueFont); ppi = 0; ri = -1; }
                        if (ppsItgTimeProg != null && !MyPrinter.Table(0, g, rptPage, margin, ppsItgTimeProg, ref ppi, ref ri, ref curY)) return false;
                        break;

                    case 3:
                        if (!rptEdit.Integral) break;
                        if (ppsItgManual == null) { ppsItgManual = get_ppsItgManual(g, rptPage.ValueFont); ppi = 0; ri = -1; }
                        if (ppsItgManual != null && !MyPrinter.Table(0, g, rptPage, margin, ppsItgManual, ref ppi, ref ri, ref curY)) return false;
                        break;

                    case 4:
                        if (!rptEdit.Compounds) break;
                        if (ppsCmpds == null) { ppsCmpds = get_ppsCmpds(g, rptPage.ValueFont); ppi = 0; ri = -1; }
                        if (ppsCmpds != null && !MyPrinter.Table(0, g, rptPage, margin, ppsCmpds, ref ppi, ref ri, ref curY)) return false;
                        break;

                    // Three single-line compound settings, each printed only when compounds are
                    // enabled.
                    case 5: case 6: case 7:
                        if (!rptEdit.Compounds) break;
                        switch (item_no)
                        {
                            case 5:
                                t1 = Txts.Compounds.RespStyle;
                                t2 = CompoundsUC.RetRespStyle(cmpds.RespStyle);
                                break;
                            case 6:
                                t1 = Txts.Compounds.AmtStyle;
                                t2 = CompoundsUC.RetAmtStyle(cmpds.AmtStyle);
                                break;
                            case 7:
                                t1 = Txts.Compounds.AmtUnit;
                                t2 = cmpds.AmtUnit;
                                break;
                        }
                        if (!MyPrinter.String(g, rptPage, margin, ref curY, t1, t2)) return false;
                        break;

                    case 8:
                        // Prints a block per compound, with cmpdn as the compound and cmpdi as the
                        // line within it. Both survive a page break, so printing can resume
                        // mid-compound. cmpdi returns to 0 before the next compound.
                        if (!rptEdit.ShowCalImage && !rptEdit.CalibLevel && !rptEdit.CalFucAttrib) break;
                        for (; cmpdn < cmpds.List.Count; cmpdn++)
                        {
                            Cmpd cmpd = cmpds.List[cmpdn];
                            for (; cmpdi < 10; cmpdi++)
                            {
                                switch (cmpdi)
                                {
                                    case 0:
                                        // The compound name and retention time are printed as a
                                        // heading only when no calibration image is shown and some
                                        // other calibration detail is.
                                        if (!rptEdit.ShowCalImage && (rptEdit.CalibLevel || rptEdit.CalFucAttrib))
                                        {
                                            t1 = Txts.Compounds.CmpdName; t2 = cmpd.name + cmpd.PeakRT.ToString(" - [0.000 min]");
                                            if (!MyPrinter.String(g, rptPage, margin, ref curY, t1, t2)) return false;
                                        } break;
                                    case 1:
                                        if (!rptEdit.ShowCalImage) break;
                                        if (!MyPrinter.FuncGraph(g, opt, rptEdit.CalImageSize, margin, ref curY, method.Compounds, cmpd)) return false;
                                        break;
                                    case 2:
                                        if (!rptEdit.CalibLevel) break;
                                        if (ppsCalibLevels == null) { ppsCalibLevels = get_ppsCalibLevels(g, rptPage.ValueFont, cmpd); ppi = 0; ri = -1; }
                                        if (ppsCalibLevels != null && !MyPrinter.Table(0, g, rptPage, margin, ppsCalibLevels, ref ppi, ref ri, ref curY)) return false;
                                        ppsCalibLevels = null; // the next compound builds its own
                                        break;
                                    case 3:
                                        if (!rptEdit.CalFucAttrib) break;
                                        t1 = Txts.Compounds.CurveFit; t2 = CompoundsUC.RetCurveFit(cmpd.func.curveFit);
                                        if (!MyPrinter.String(g, rptPage, margin, ref curY, t1, t2)) return false;
                                        break;
                                    case 4:
                                        if (!rptEdit.CalFucAttrib) break;
                                        t1 = Txts.Compounds.OriStyle; t2 = CompoundsUC.RetOriStyle(cmpd.func.original);
                                        if (!MyPrinter.String(g, rptPage, margin, ref curY, t1, t2)) return false;
                                        break;
                                    case 5:
                                        if (!rptEdit.CalFucAttrib) break;
                                        t1 = Txts.Compounds.Equation; t2 = cmpd.func.GetEquationStr();
                                        if (!MyPrinter.String(g, rptPage, margin, ref curY, t1, t2)) return false;
                                        break;
                                    case 6:
                                        if (!rptEdit.CalFucAttrib) break;
                                        t1 = Txts.Compounds.CorrFactor; t2 = cmpd.func.GetCorrFactorTxt();
                                        if (!MyPrinter.String(g, rptPage, margin, ref curY, t1, t2)) return false;
                                        break;
                                    case 7:
                                        if (!rptEdit.CalFucAttrib) break;
                                        t1 = Txts.Compounds.Residuum; String link = MyPrinter.funcdis.LinkFunc(method.Compounds, cmpd);
                                        t2 = cmpd.func.GetResiduumTxt(link);
                                        if (!MyPrinter.String(g, rptPage, margin, ref curY, t1, t2)) return false;
                                        break;
                                }
                            }
                            cmpdi = 0;
                        }
                        break;

                    // Prints the calculation settings as label-value lines. A step that leaves t1
                    // empty prints nothing, which covers unused custom formulas and the blank step
                    // 18.
                    case 9: case 10: case 11: case 12: case 13: case 14: case 15: case 16: case 17: case 18:
                        if (!rptEdit.Calculate) break;

                        switch (item_no)
                        {
                            case 9:
                                t1 = Txts.Calculate.Criterion + " (" + MethodUC.Calculate.CriteriaValue(calcu.Criteria) + ")";
                                t2 = Txts.ItgResult.Width + ": ";
                                // The width text uses Width1 with the tangent label when
                                // WidthStyle is non-zero, and Width0 with the general label
                                // otherwise.
                                t2 += (calcu.WidthStyle != WidthStyle.General ? Txts.Calculate.Tangent + ", " + calcu.Width1 + "%" :
                                                                Txts.Calculate.General + ", " + calcu.Width0 + "%")
                                                                + "; ";
                                // Formula numbers are shown from 1, so EfficiencyStyle 0 prints as
                                // formula 1.
                                t2 += Txts.ItgResult.Effciency + ": " + Txts.Calculate.Formula +
                                    (calcu.EfficiencyStyle + 1) + "; ";
                                t2 += Txts.ItgResult.Resolution + ": " + Txts.Calculate.Formula + (calcu.ResolutionStyle + 1);
                                break;
                            case 10:
                                t1 = Txts.Calculate.UncalibPeak;
                                t2 = Txts.Calculate.UncalStyle + ": " + CompoundsUC.RetRespStyle(calcu.UncalStyle)
                                + "; " + Txts.Calculate.UncalFactor + ": " + calcu.UncalFactor;
                                break;
                            case 11:
                                t1 = Txts.Calculate.UseAmtScale;
                                if (calcu.UseAmtScale)
                                    t2 = Txts.Calculate.AmtScaleF + ": " + calcu.AmtScaleF
                                        + "; " + Txts.Calculate.NewUnit + ": " + calcu.ScaleUnit;
                                else t2 = "×";
                                break;
                            case 12:
                                String c1 = calcu.CusCalcus[0].Line;
                                if (String.IsNullOrEmpty(c1)) { t1 = null; break; }
                                t1 = Txts.Calculate.Custom + "1"; t2 = c1;
                                break;
                            case 13:
                                String c2 = calcu.CusCalcus[1].Line;
                                if (String.IsNullOrEmpty(c2)) { t1 = null; break; }
                                t1 = Txts.Calculate.Custom + "2"; t2 = c2;
                                break;
                            case 14:
                                String c3 = calcu.CusCalcus[2].Line;
                                if (String.IsNullOrEmpty(c3)) { t1 = null; break; }
                                t1 = Txts.Calculate.Custom + "3"; t2 = c3;
                                break;
                            case 15:
                                String c4 = calcu.CusCalcus[3].Line;
                                if (String.IsNullOrEmpty(c4)) { t1 = null; break; }
                                t1 = Txts.Calculate.Custom + "4"; t2 = c4;
                                break;
                            case 16:
                                t1 = Txts.Calculate.Performance;
                                t2 = Txts.Calculate.UnretainTime + ": " + calcu.UnretainT
                                    + "; " + Txts.Calculate.ColumnLength + ": " + calcu.ColumnL;
                                break;
                            case 17:
                                t1 = Txts.Calculate.ResultTable;
                                t2 = calcu.HideInternal ? Txts.Calculate.HideInternal + "; " : "";
                                // ResultStyle 0 means detected peaks, 1 means calibrated peaks,
                                // and any other value means by compounds.
                                t2 += calcu.ResultStyle == ResultStyle.DetectPeaks ? Txts.Calculate.DetectPeaks :
                                      calcu.ResultStyle == ResultStyle.CalibPeaks ? Txts.Calculate.CalibPeaks : Txts.Calculate.ByCompounds;
                                break;
                            case 18:
                                t1 = t2 = "";
                                break;
                        }

                        if (String.IsNullOrEmpty(t1)) break;
                        if (!MyPrinter.String(g, rptPage, margin, ref curY, t1, t2)) return false;
                        break;

                    case 19:
                        if (!rptEdit.Result) break;
                        if (ppsResult == null) { ppsResult = get_ppsResult(g, rptPage.ValueFont); ppi = 0; ri = -1; }
                        if (ppsResult != null && !MyPrinter.Table(0, g, rptPage, margin, ppsResult, ref ppi, ref ri, ref curY)) return false;
                        break;

                    // Audit history reuses ri as an index into archs, and each archive prints in
                    // turn until the page fills.
                    case 20:
                        if (!rptEdit.Audit) break;
                        if (archs == null)
                        {
                            archs = AuditInit(rptEdit);
                            ri = 0;
                        }
                        if (archs == null) break;
                        for (; ri < archs.Count; ri++)
                            if (!archs[ri].Print(g, margin, ref curY)) return false;
                        break;
                }

                // Advanced only after a section finishes; an early return leaves it on the
                // interrupted section.
                ++item_no;
            }

            return true;

        }

        /// <summary>
        /// Cached table layouts built on first use during a print run and cleared on page 0.
        /// </summary>
        private List<PrintPart> ppsItgGlobal;
        private List<PrintPart> ppsItgTimeProg;
        private List<PrintPart> ppsItgManual;
        private List<PrintPart> ppsCmpds;
        private List<PrintPart> ppsCalibLevels;
        private List<PrintPart> ppsResult;

        private List<Archive> archs;

        /// <summary>
        /// Page cursors: ppi and ri for whichever table is printing (ri doubles as the archive
        /// index), and cmpdn and cmpdi for the compound blocks.
        /// </summary>
        private int ppi = 0, ri = 0, cmpdn = 0, cmpdi = 0;

        /// <summary>
        /// Builds a one-row table. Columns are packed left to right into parts, and a new part
        /// starts when adding a column would reach the page width. A part always takes its first
        /// column even if it is wider. With a width of 700 and three 300-wide columns, the result
        /// is [300,300] and [300].
        /// </summary>
        private List<PrintPart> get_ppsItgGlobal(Graphics g, Font font)
        {
            List<PrintPart> pps = new List<PrintPart>();
            List<gvColumnItem> clmItems = Gbl.gvRetPrintCI(gvItgGlobal);
            for (int i = 0; i < clmItems.Count; i++)
            {
                switch (clmItems[i].clm_name)
                {
                    // Columns holding signal quantities get the detector unit added on a second
                    // header line.
                    case "cigbMinHeight": clmItems[i].header = Txts.ItgResult.MinHeight + "\n[" + detector_unit + "]"; break;
                    case "cigbMinArea": clmItems[i].header = Txts.ItgResult.MinArea + "\n[" + detector_unit + ".s]"; break;
                    case "cigbDrift": clmItems[i].header = Txts.ItgResult.Drift + "\n[" + detector_unit + "/min]"; break;
                    case "cigbNegtive": clmItems[i].header = Txts.ItgResult.Negtive + "\n[" + detector_unit + "]"; break;
                }
            }
            Integral itg = method.ItgResult.Integral;
            string[] headers = MyPrinter.RetHeaders(clmItems);
            PrintPart pp = new PrintPart();
            for (int i = 0; i < headers.Length; i++)
            {
                String str = null;
                float r = Single.NaN;
                switch (clmItems[i].clm_name)
                {
                    case "cigbMinWidth": r = itg.MinWidth; break;
                    case "cigbMinHeight": r = itg.MinHeight; break;
                    case "cigbMinArea": r = itg.MinArea; break;
                    case "cigbLockTime": r = itg.LockTime; break;
                    case "cigbAutoWidth": r = itg.AutoWidthT; break;
                    case "cigbDrift": r = itg.Drift; break;
                    case "cigbNegtive": r = itg.Negtive; break;
                    case "cigbDeductBkgnd": str = itg.DeductBkgnd ? "√" : "×"; break;
                    // A grid column with no mapping here stops the print with an exception.
                    default: throw new Exception("U20_Print.get_ppsItgGlobal");
                }

                // Text values pass through unchanged. NaN numbers print blank and other numbers
                // use the column format.
                if (str == null) str = Single.IsNaN(r) ? "" : r.ToString(clmItems[i].format);

                PartClm pc = new PartClm(g, font, headers[i], clmItems[i].align, str);
                if (pp.clms.Length < 1 || pp.Width + pc.width < margin.Width) pp.Append(g, font, pc);
                else { pps.Add(pp); pp = new PrintPart(); pp.Append(g, font, pc); }
            }
            if (pp.clms.Length != 0) pps.Add(pp);

            return pps;
        }

        /// <summary>
        /// Builds one column at a time, each holding every program row. When the table is split,
        /// the first column (row numbers) is repeated at the start of each new part so rows stay
        /// identifiable. A part takes at least two columns before it can split. With no program
        /// rows, the list comes back empty.
        /// </summary>
        private List<PrintPart> get_ppsItgTimeProg(Graphics g, Font font)
        {
            List<PrintPart> pps = new List<PrintPart>();

            List<ProgPara> progs = method.ItgResult.Integral.pps;
            if (progs.Count == 0) return pps;
            PartClm first = null;

            List<gvColumnItem> clmItems = Gbl.gvRetPrintCI(gvItgTimeProg);
            for (int i = 0; i < clmItems.Count; i++)
            {
                switch (clmItems[i].clm_name)
                {
                    case "citpMinHeight": clmItems[i].header = Txts.ItgResult.MinHeight + "\n[" + detector_unit + "]"; break;
                    case "citpMinArea": clmItems[i].header = Txts.ItgResult.MinArea + "\n[" + detector_unit + ".s]"; break;
                    case "citpDrift": clmItems[i].header = Txts.ItgResult.Drift + "\n[" + detector_unit + "/min]"; break;
                    case "citpNegtive": clmItems[i].header = Txts.ItgResult.Negtive + "\n[" + detector_unit + "]"; break;
                }
            }
            string[] headers = MyPrinter.RetHeaders(clmItems);
            PrintPart pp = new PrintPart();
            for (int col = 0; col < headers.Length; col++)
            {
                string[] values = new string[progs.Count];
                for (int j = 0; j < values.Length; j++)
                {
                    ProgPara pp1 = progs[j];
                    float f = Single.NaN;
                    String str = null;
                    switch (clmItems[col].clm_name)
                    {
                        case "no": str = (j + 1).ToString(); break;
                        case "citpTimeA": f = pp1.TimeA; break;
                        case "citpTimeB": f = pp1.TimeB; break;
                        case "citpMinWidth": f = pp1.MinWidth; break;
                        case "citpMinHeight": f = pp1.MinHeight; break;
                        case "citpMinArea": f = pp1.MinArea; break;
                        case "citpDrift": f = pp1.Drift; break;
                        case "citpNegtive": f = pp1.Negtive; break;
                        case "citpLock": str = pp1.Lock ? "√" : ""; break;
                        case "citpHold": str = pp1.Hold ? "√" : ""; break;
                        case "citpTail": str = pp1.Tail ? "√" : ""; break;
                        default: throw new Exception("U20_Print.get_ppsItgTimeProg");
                    }
                    // Text wins, then NaN becomes blank, then the number is formatted.
                    values[j] = str == null ? Single.IsNaN(f) ? "" : f.ToString(clmItems[col].format) : str;
                }

                PartClm pc = new PartClm(g, font, headers[col], clmItems[col].align, values);
                if (col == 0) first = pc;
                if (pp.clms.Length < 2 || pp.Width + pc.width < margin.Width) pp.Append(g, font, pc);
                else
                {
                    pps.Add(pp); pp = new PrintPart();
                    pp.Append(g, font, first); pp.Append(g, font, pc);
                }
            }
            if (pp.clms.Length != 0) pps.Add(pp);

            return pps;
        }

        /// <summary>
        /// Same layout as the time program table, with one row per manual integration command.
        /// </summary>
        private List<PrintPart> get_ppsItgManual(Graphics g, Font font)
        {
            List<PrintPart> pps = new List<PrintPart>();

            List<ManuCommand> cmds = method.ItgResult.Integral.mcs;
            if (cmds.Count == 0) return pps;
            PartClm first = null;

            List<gvColumnItem> clmItems = Gbl.gvRetPrintCI(gvItgManual);
            string[] headers = MyPrinter.RetHeaders(clmItems);
            PrintPart pp = new PrintPart();
            for (int col = 0; col < headers.Length; col++)
            {
                string[] values = new string[cmds.Count];
                for (int j = 0; j < values.Length; j++)
                {
                    ManuCommand cmd = cmds[j];
                    float f = Single.NaN;
                    String str = null;
                    switch (clmItems[col].clm_name)
                    {
                        case "no": str = (j + 1).ToString(); break;
                        case "cimManuStyle": str = MethodUC.ItgResultUC.ManuStyleStr(cmd.style); break;
                        case "cimTimeA": f = cmd.time1; break;
                        case "cimTimeB": f = cmd.time2; break;
                        case "cimReturnV": str = cmd.result; break;
                        default: throw new Exception("U20_Print.get_ppsItgManual");
                    }

                    values[j] = str == null ? Single.IsNaN(f) ? "" : f.ToString(clmItems[col].format) : str;
                }

                PartClm pc = new PartClm(g, font, headers[col], clmItems[col].align, values);
                if (col == 0) first = pc;
                if (pp.clms.Length < 2 || pp.Width + pc.width < margin.Width) pp.Append(g, font, pc);
                else
                {
                    pps.Add(pp); pp = new PrintPart();
                    pp.Append(g, font, first); pp.Append(g, font, pc);
                }
            }
            if (pp.clms.Length != 0) pps.Add(pp);

            return pps;
        }

        /// <summary>
        /// Text columns write values directly, while numeric ones go through f. The level count is
        /// turned into a float so it takes the column format. Every row is one compound of the
        /// method.
        /// </summary>
        private List<PrintPart> get_ppsCmpds(Graphics g, Font font)
        {
            List<PrintPart> pps = new List<PrintPart>();

            List<Cmpd> cs = method.Compounds.D.List;
            if (cs.Count == 0) return pps;
            PartClm first = null;

            List<gvColumnItem> clmItems = Gbl.gvRetPrintCI(gvCmpds);
            string[] headers = MyPrinter.RetHeaders(clmItems);
            PrintPart pp = new PrintPart();
            for (int col = 0; col < headers.Length; col++)
            {
                string[] values = new string[cs.Count];
                gvColumnItem clmItem = clmItems[col];
                for (int j = 0; j < values.Length; j++)
                {
                    Cmpd c = cs[j];
                    float f = Single.NaN;
                    switch (clmItem.clm_name)
                    {
                        case "no": values[j] = (j + 1).ToString(); break;
                        case "ccpdCmpdName": values[j] = c.name; break;
                        case "ccpdRetainT": f = c.PeakRT; break;
                        case "ccpdTimeWidth": f = c.timeWidth; break;
                        case "ccpdInternal": values[j] = c.istd != null ? c.istd.name : ""; break;
                        case "ccpdInternalAmt": f = c.istdAmount; break;
                        case "ccpdFreeFractor": values[j] = c.cusFactors; break;
                        case "ccpdRecsNum": f = c.levels.Count; break;
                        default: throw new Exception("U20_Print.get_ppsCmpds");
                    }
                    values[j] = Single.IsNaN(f) ? values[j] : f.ToString(clmItems[col].format);
                }

                PartClm pc = new PartClm(g, font, headers[col], clmItems[col].align, values);
                if (col == 0) first = pc;
                if (pp.clms.Length < 2 || pp.Width + pc.width < margin.Width) pp.Append(g, font, pc);
                else
                {
                    pps.Add(pp); pp = new PrintPart();
                    pp.Append(g, font, first); pp.Append(g, font, pc);
                }
            }
            if (pp.clms.Length != 0) pps.Add(pp);

            return pps;
        }

        /// <summary>
        /// One row per calibration level of the given compound. The first header is replaced by the
        /// level label, and a null text value prints as empty.
        /// </summary>
        private List<PrintPart> get_ppsCalibLevels(Graphics g, Font font, Cmpd cmpd)
        {
            List<PrintPart> pps = new List<PrintPart>();

            if (cmpd.levels.Count == 0) return pps;
            PartClm first = null;

            List<gvColumnItem> clmItems = Gbl.gvRetPrintCI(gvCalibLevels);
            clmItems[0].header = Txts.Compounds.CalibLevel;
            string[] headers = MyPrinter.RetHeaders(clmItems);
            PrintPart pp = new PrintPart();
            for (int col = 0; col < headers.Length; col++)
            {
                string[] values = new string[cmpd.levels.Count];
                gvColumnItem clmItem = clmItems[col];
                for (int j = 0; j < values.Length; j++)
                {
                    Level l = cmpd.levels[j];
                    float f = Single.NaN;
                    switch (clmItem.clm_name)
                    {
                        case "no": values[j] = (j + 1).ToString(); break;
                        case "cclResponse": f = l.Response; break;
                        case "cclAmount": f = l.Amount; break;
                        case "cclUse": values[j] = l.used ? "√" : ""; break;
                        default: throw new Exception("U20_Print.get_ppsCalibLevels");
                    }
                    // A missing text value becomes "", so no cell of this table is null.
                    values[j] = Single.IsNaN(f) ? (values[j] ?? "") : f.ToString(clmItems[col].format);
                }

                PartClm pc = new PartClm(g, font, headers[col], clmItems[col].align, values);
                if (col == 0) first = pc;
                if (pp.clms.Length < 2 || pp.Width + pc.width < margin.Width) pp.Append(g, font, pc);
                else
                {
                    pps.Add(pp); pp = new PrintPart();
                    pp.Append(g, font, first); pp.Append(g, font, pc);
                }
            }
            if (pp.clms.Length != 0) pps.Add(pp);

            return pps;
        }

        /// <summary>
        /// Builds the results table from the method's visible result columns, with headers taken
        /// from the grid. The rows are one per result peak, then one per peak group, then a final
        /// total row. A number column, as wide as the grid's row headers, is put in front. Group
        /// rows leave that column empty.
        /// </summary>
        private List<PrintPart> get_ppsResult(Graphics g, Font font)
        {
            List<PrintPart> pps = new List<PrintPart>();

            if (RltPeaks.Count == 0) return pps;
            PartClm first = null;

            DataGridView gv = gvResult;
            List<gvColumnItem> clmSets = method.ItgResult.Result;

            List<gvColumnItem> clmItems = new List<gvColumnItem>();
            List<CusCalcu> ccs = method.Calculate.D.CusCalcus;
            for (int i = 0; i < clmSets.Count; i++)
            {
                if (!clmSets[i].visible) continue;

                gvColumnItem g1 = clmSets[i].Clone();
                clmItems.Add(g1);

                g1.LinkColumn(gv);
                g1.align = Gbl.conv(g1.clm.DefaultCellStyle.Alignment);
                g1.header = g1.clm.HeaderText;
                // Custom column headers come from the custom formula with that number, so
                // "clmCustom2" uses CusCalcus[1].
                if (g1.clm_name.StartsWith("clmCustom"))
                {
                    int n = Int32.Parse(g1.clm_name.Replace("clmCustom", ""));
                    g1.header = ccs[n - 1].header;
                }
                switch (g1.clm_name)
                {
                    case "clmArea": g1.header = Txts.ItgResult.Area + "\n[" + detector_unit + ".s]"; break;
                    case "clmHeight": g1.header = Txts.ItgResult.Height + "\n[" + detector_unit + "]"; break;
                    case "clmAmount": g1.header = Txts.ItgResult.Amount + "\n[" + AmountUnit + "]"; break;
                }
            }
            if (clmItems.Count == 0) return pps;
            {
                gvColumnItem g1 = new gvColumnItem();
                g1.clm_name = "no";
                g1.width = gv.RowHeadersWidth;
                clmItems.Insert(0, g1);
            }

            var rltPeaks = RltPeaks.ToArray();
            String[] headers = MyPrinter.RetHeaders(clmItems);
            PrintPart pp = new PrintPart();
            for (int col = 0; col < headers.Length; col++)
            {
                string[] values = new string[RltPeaks.Count + analyse.groups.Count + 1];
                gvColumnItem clmItem = clmItems[col];
                if (clmItem.clm_name == "no")
                {
                    for (int j = 0; j < RltPeaks.Count; j++) values[j] = (j + 1).ToString();
                    values[values.Length - 1] = Txts.ItgResult.Total;
                }
                else for (int j = 0; j < values.Length; j++)
                    {
                        if (j < RltPeaks.Count)
                        {
                            Peak peak = RltPeaks[j] as Peak;
                            // Each peak is given its 1-based row number before its values are
                            // taken.
                            peak.rindex = j + 1;
                            object o = ItgResultUC.pk_result(peak, false, clmItem.clm_name, clmItem.header);
                            if (o is float && !Single.IsNaN((float)o)) values[j] = ((float)o).ToString(clmItem.format);
                            if (o is String) values[j] = (String)o;
                        }
                        else if (j < RltPeaks.Count + analyse.groups.Count)
                        {
                            // Group rows fill only the name, height, area and amount columns and
                            // their percentages. All other cells stay empty.
                            switch (clmItem.clm_name)
                            {
                                case "clmCmpdName":
                                case "clmHeight": case "clmHeightPer":
                                case "clmArea": case "clmAreaPer":
                                case "clmAmount": case "clmAmountPer":
                                    U2000.analysis.Group group = analyse.groups[j - RltPeaks.Count];
                                    object o = ItgResultUC.gp_result(group, false, clmItem.clm_name, rltPeaks);
                                    if (o is float && !Single.IsNaN((float)o)) values[j] = ((float)o).ToString(clmItem.format);
                                    if (o is String) values[j] = (String)o;
                                    break;
                            }
                        }
                        else // total response
                        {
                            // Total row: name, retention time, width, half width and S/N stay
                            // empty. Other columns sum the per-peak numbers, skipping NaN and
                            // infinity. For areas 10.5, NaN and 4.5 the total is 15. A sum of
                            // exactly 0 is left blank.
                            switch (clmItem.clm_name)
                            {
                                case "clmCmpdName":
                                case "clmRetainTime":
                                case "clmWidth":
                                case "clmHalfW":
                                case "clmS_N":
                                    continue;
                            }
                            float f = 0;
                            for (int k = 0; k < RltPeaks.Count; k++)
                            {
                                Peak peak = RltPeaks[k] as Peak;
                                object o = ItgResultUC.pk_result(peak, false, clmItem.clm_name, clmItem.header);
                                if (!(o is float)) continue;
                                float f1 = (float)o;
                                if (Single.IsNaN(f1) || Single.IsInfinity(f1)) continue;
                                f += f1;
                            }
                            if (f != 0) values[j] = f.ToString(clmItem.format);
                        }
                    }

                PartClm pc = new PartClm(g, font, headers[col], clmItems[col].align, values);
                if (col == 0) first = pc;
                if (pp.clms.Length < 2 || pp.Width + pc.width < margin.Width) pp.Append(g, font, pc);
                else
                {
                    pps.Add(pp); pp = new PrintPart();
                    pp.Append(g, font, first); pp.Append(g, font, pc);
                }
            }
            if (pp.clms.Length != 0) pps.Add(pp);

            return pps;
        }

        /// <summary>
        /// Walks from the current archive to its parents by matching each pname against archive
        /// names, so the list runs from newest to oldest. It stops when no archive has the parent's
        /// name. Each listed archive is prepared with the report settings.
        /// </summary>
        private List<Archive> AuditInit(Common.MethodUC.ReportEdit rptEdit)
        {
            Archive arch = CurArchive;
            if (arch == null) return null;
            List<Archive> list = new List<Archive>();
            while (arch != null)
            {
                list.Add(arch);
                Archive next = null;
                for (int i = 0; i < archives.Count; i++)
                    if (archives[i].name == arch.pname) { next = archives[i]; break; }
                arch = next;
            }
            for (int i = 0; i < list.Count; i++) list[i].Init(rptEdit);
            return list;
        }

        #endregion

        #region From Open
        public User login { get; private set; }
        public Boolean rWrite { get; private set; }
        public string U2000_make { get; private set; }

        /// <summary>
        /// Index into archives of the version in use; -1 means none. Read sets it.
        /// </summary>
        public int idxCurArch;
        public Form fmSave;

        public Archive CurArchive
        {
            // Returns null for any index outside the list.
            get { return (idxCurArch < 0 || idxCurArch >= archives.Count) ? null : archives[idxCurArch]; }
        }

        public Boolean IsMy
        {
            // Only this program's own files carry experiment info. Imported formats leave it empty
            // and count as external.
            get { return !String.IsNullOrEmpty(U2000_expinfo); }
        }

        public Boolean Modified
        {
            // Compares the hash stored in the file with one recomputed from the current fixed
            // data. External files never count as modified.
            get { return IsMy ? U2000_make != CalcuMake() : false; }
        }

        public void SetMake()
        {
            // Records the hash only once, so later edits show up as Modified.
            if (String.IsNullOrEmpty(U2000_make)) U2000_make = CalcuMake();
        }

        /// <summary>
        /// Hashes only what w_fixed writes: the sample label, info strings, frequency, background,
        /// signal and valid aux curves. Users, history, archives and backup fields do not affect
        /// it. Without HasDog it returns an empty string.
        /// </summary>
        private string CalcuMake()
        {
            if (!U2000.gbl.HasDog) return "";
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms);
            try
            {
                w_fixed(bw);
                string s = U2000.en_try.md5.Encrypt(ms.ToArray(), true);
                return U2000.gbl.ETRetMake(s);
            }
            finally
            {
                if (bw != null) bw.Close();
                if (ms != null) ms.Close();
            }
        }

        /// <summary>
        /// Fixed sampling rate for .DAT recordings, which carry no rate of their own.
        /// </summary>
        public static float N2000DatFreq = 10;

        /// <summary>
        /// Resets the identity fields and picks a reader by extension, ignoring case. An unknown
        /// extension reads nothing but still returns true. The exception text "NoMessageBox" comes
        /// from a cancelled key dialog and fails without a message.
        /// </summary>
        public Boolean Load(User login, string file)
        {
            if (!System.IO.File.Exists(fullname = file)) return false;

            get_names();
            this.login = login;
            rWrite = true;
            U2000_make = "";
            idxCurArch = -1;

            try
            {
                switch (ext.ToUpper())
                {
                    // Read matches stored user keys and archive authors against login, so login
                    // must be set before this point.
                    case ".U20":
                        FileStream fs = null;
                        BinaryReader br = null;
                        try
                        {
                            fs = new FileStream(file, FileMode.Open, FileAccess.Read);
                            br = new BinaryReader(fs);
                            Read(br);
                        }
                        finally
                        {
                            if (br != null) br.Close();
                            if (fs != null) fs.Close();
                        }
                        break;
                    case ".CDF":
                        cdf cdfdata = new cdf();
                        if (!cdfdata.Load(file, false)) return false;

                        experiment_title = cdfdata.experiment_title;
                        separation_experiment_type = cdfdata.separation_experiment_type;
                        sample_injection_volume = cdfdata.sample_injection_volume;
                        detector_name = cdfdata.detector_name;
                        detector_unit = cdfdata.detector_unit;
                        detection_method_name = cdfdata.detection_method_name;
                        detection_method_comments = cdfdata.detection_method_comments;
                        injection_date_time_stamp = cdfdata.injection_date_time_stamp;
                        retention_unit = cdfdata.retention_unit;
                        operator_name = cdfdata.operator_name;
                        ordinate_values = cdfdata.ordinate_values;
                        actual_delay_time = cdfdata.actual_delay_time;
                        method.ItgResult.Integral.SampleAmount = cdfdata.sample_amount;

                        // A unit starting with "sec" means the run length is already in seconds.
                        // Any other non-empty unit is treated as minutes and rewritten to
                        // "seconds", because the length is converted below. An empty unit is also
                        // taken as minutes but left unchanged.
                        bool minutes = true;
                        if (!String.IsNullOrEmpty(retention_unit))
                        {
                            string unit = retention_unit.Trim().ToLower();
                            if (unit.StartsWith("sec")) minutes = false; else retention_unit = "seconds";
                        }
                        float f = cdfdata.actual_run_time_length;
                        if (minutes) f *= 60;
                        // The rate is in samples per second. For example, 6000 points over 10
                        // minutes gives 600 s and 10 Hz. A rate of zero or below aborts the load.
                        analyse.argu.freq = ordinate_values.Count / f;
                        if (analyse.argu.freq <= 0) throw new Exception(U2000.txts.U2000.NoConfirmFreq);

                        float scale = 1;
                        if (!String.IsNullOrEmpty(detector_unit))
                        {
                            string unit = detector_unit.Trim().ToLower();
                            // Absorbance in AU is scaled to mAU, so 0.0123 becomes 12.3.
                            if (unit == "au") { scale = 1000; detector_unit = "mAu"; }
                        }
                        if (scale != 1)
                            for (int i = 0; i < ordinate_values.Count; i++)
                                ordinate_values[i] *= scale;
                        break;
                    case ".DAT":
                        if (!U2000.gbl.Load(rs_n2k, file)) return false;
                        // Recordings shorter than 10 samples are rejected.
                        if (ordinate_values.Count < 10) return false;
                        analyse.argu.freq = N2000DatFreq;
                        detector_unit = "mV";
                        break;
                    case ".TXT":
                        using (StreamReader sr = new StreamReader(file))
                        {
                            // Tab-separated time (in minutes) and value. Lines without two numbers
                            // are skipped. The rate is the count divided by the span between the
                            // first and last time in seconds. For example, 3001 lines from 0 to 5
                            // min give 3001/300, about 10 Hz.
                            float t_o = -1, t_n = -1;
                            while (!sr.EndOfStream)
                            {
                                String l = sr.ReadLine();
                                String[] v = l.Split('\t');
                                if (v.Length < 2) continue;
                                float x, y;
                                if (!Single.TryParse(v[0], out x)
                                    || !Single.TryParse(v[1], out y))
                                    continue;
                                if (t_o < 0) t_o = x;
                                t_n = x;
                                ordinate_values.Add(y);
                            }
                            float time = (t_n - t_o) * 60;
                            analyse.argu.freq = ordinate_values.Count / time;
                            detector_unit = "mAu";
                        }
                        break;
                    default: break;
                }

                // The report helpers and their images are built from the freshly read info
                // strings, so this must follow the format-specific read.
                InitEiIc();
                CreateEiIcImages();

                // Imported formats carry no owner, so the login user becomes the owner.
                if (Current == null) Current = login;
            }
            catch (Exception ex)
            {
                if (ex.Message != Gbl.NoMsgBox)
                    U2000.gbl.MsgE(Txts.Common.Load + ": " + fName, ex.Message);
                return false;
            }

            return true;
        }

        public void InitEiIc()
        {
            eiPrint = new ExpInfoPrint(U2000_expinfo);
            icInfo = new IcInfo(U2000_insconfig);
        }

        private void get_names()
        {
            path = Path.GetDirectoryName(fullname);
            fName = Path.GetFileName(fullname);
            name = Path.GetFileNameWithoutExtension(fullname);
            ext = Path.GetExtension(fullname);
        }

        /// <summary>
        /// Each record is 8 bytes: a 32-bit value in thousandths (12345 becomes 12.345) followed by
        /// 4 skipped bytes.
        /// </summary>
        private void rs_n2k(BinaryReader br)
        {
            ordinate_values.Clear();

            Stream stream = br.BaseStream;
            while (stream.Position < stream.Length)
            {
                ordinate_values.Add(br.ReadInt32() / 1000F);
                stream.Seek(4, SeekOrigin.Current);
            }
        }

        /// <summary>
        /// The exact bytes of the last successful save.
        /// </summary>
        public byte[] SaveBytes { get; private set; }

        /// <summary>
        /// Always saves as .U20 in the record's folder under its base name, so an imported a.cdf
        /// becomes a.U20 beside it. Everything is serialized to memory first, so a failure in Write
        /// leaves any existing file untouched.
        /// </summary>
        public Boolean Save()
        {
            string path = this.path;
            if (!String.IsNullOrEmpty(path) && !path.EndsWith("\\")) path += "\\";
            string file = path + name + ".U20";

            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            try
            {
                Write(bw);
                // The record takes the new path before the file is opened, so later saves and
                // prints use the .U20 name.
                fullname = file; get_names();
                System.IO.FileInfo fi = new System.IO.FileInfo(file);
                if (!fi.Directory.Exists) fi.Directory.Create();
                FileStream fs = fi.Open(FileMode.Create);
                BinaryWriter f = new BinaryWriter(fs);
                try
                {
                    f.Write(SaveBytes = ms.ToArray());
                    return true;
                }
                finally
                {
                    f.Close();
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                U2000.gbl.MsgE(Txts.Common.Save + ": " + Path.GetFileName(file), ex.Message);
                return false;
            }
            finally
            {
                if (bw != null) bw.Close();
                if (ms != null) ms.Close();
            }
        }

        /// <summary>
        /// Writes the signal and descriptive fields as a .cdf next to the record. The file path is
        /// passed by ref, so Save can change it.
        /// </summary>
        public Boolean ExportCDF()
        {
            string path = this.path;
            if (!String.IsNullOrEmpty(path) && !path.EndsWith("\\")) path += "\\";
            string file = path + name + ".cdf";

            try
            {
                cdf cdfdata = new cdf();

                //实验及仪器设备参数
                cdfdata.experiment_title = experiment_title;
                cdfdata.separation_experiment_type = separation_experiment_type;
                cdfdata.sample_injection_volume = sample_injection_volume;
                cdfdata.detector_name = detector_name;
                cdfdata.detector_unit = detector_unit;
                cdfdata.sample_amount = method.ItgResult.Integral.SampleAmount;
                cdfdata.detection_method_name = detection_method_name;
                cdfdata.detection_method_comments = detection_method_comments;
                cdfdata.injection_date_time_stamp = injection_date_time_stamp;
                cdfdata.retention_unit = retention_unit;
                cdfdata.operator_name = operator_name;

                //检测数据
                cdfdata.ordinate_values = ordinate_values;

                //扩展数据
                cdfdata.actual_delay_time = actual_delay_time;
                // Interval and run length come from the rate: at 10 Hz with 6000 points they are
                // 0.1 s and 600 s.
                cdfdata.actual_sampling_interval = 1F / analyse.argu.freq;
                cdfdata.actual_run_time_length = ordinate_values.Count * cdfdata.actual_sampling_interval;

                return cdfdata.Save(ref file);
            }
            catch (Exception ex)
            {
                U2000.gbl.MsgE(Txts.OffMain.Export, name + ".cdf\n" + ex.Message);
                return false;
            }

        }

        /// <summary>
        /// Reads exactly the layout Write produces. Any version other than 0 returns without
        /// reading further. The current archive becomes the one authored by the login whose name
        /// sorts highest, or the last archive when the login authored none. The method is then
        /// loaded from it.
        /// </summary>
        public void Read(BinaryReader br)
        {
            int ver = br.ReadInt32();
            if (ver != 0) return;

            U2000_make = br.ReadString();
            BackupTarget = br.ReadString();
            BackupFolder = br.ReadString();
            BackupName = br.ReadString();//备份到服务器 3个

            CurUserRead(br);
            r_fixed(br);

            U2000_currents.Clear();
            int n = br.ReadInt32();
            for (int i = 0; i < n; i++) U2000_currents.Add(br.ReadString());
            U2000_chargers.Clear();
            n = br.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                UserLabelTime label = new UserLabelTime(null);
                label.Read(br);
                U2000_chargers.Add(label);
            }
            idxCurArch = -1; archives.Clear();
            int count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                Archive arch = new Archive();
                arch.Read(br);
                archives.Add(arch);
                // With archives named "A1", "A3" and "A2" all by the login, index 1 ("A3") is
                // chosen.
                if (login.Text == arch.text)
                    if (idxCurArch == -1 || arch.name.CompareTo(archives[idxCurArch].name) > 0)
                        idxCurArch = i;
            }

            if (idxCurArch == -1 && archives.Count != 0) idxCurArch = archives.Count - 1;
            if (idxCurArch >= 0)
                method.From(archives[idxCurArch].method);
        }

        public void Write(BinaryWriter bw)
        {
            // Layout: version 0, hash, the three backup strings, the owner block, the fixed data,
            // the history strings, the signatures, then the archives.
            bw.Write(0);
            bw.Write(U2000_make);
            bw.Write(BackupTarget);
            bw.Write(BackupFolder);
            bw.Write(BackupName);

            CurUserWrite(bw);
            w_fixed(bw);
            bw.Write(U2000_currents.Count);
            foreach (String current in U2000_currents) bw.Write(current);
            bw.Write(U2000_chargers.Count);
            foreach (UserLabelTime label in U2000_chargers) label.Write(bw);
            bw.Write(archives.Count);
            for (int i = 0; i < archives.Count; i++) archives[i].Write(bw);
        }

        /// <summary>
        /// Order must mirror w_fixed. Access is checked straight after the sample label, before the
        /// remaining data is read. A user without rights gets an exception that aborts Load.
        /// </summary>
        private void r_fixed(BinaryReader br)
        {
            U2000_sample.Read(br);
            CheckAccessRights();
            U2000_expinfo = br.ReadString();
            U2000_insconfig = br.ReadString();
            experiment_title = br.ReadString();
            separation_experiment_type = br.ReadString();
            sample_injection_volume = br.ReadSingle();
            detector_name = br.ReadString();
            detector_unit = br.ReadString();
            detection_method_name = br.ReadString();
            detection_method_comments = br.ReadString();
            injection_date_time_stamp = br.ReadString();
            retention_unit = br.ReadString();
            operator_name = br.ReadString();
            actual_delay_time = br.ReadSingle();
            analyse.argu.freq = br.ReadSingle();

            // A flag written by w_fixed says whether background data follows.
            background = null;
            if (br.ReadBoolean())
            {
                background = new Background();
                background.Read(br);
            }

            ordinate_values.Clear();
            int n = br.ReadInt32();
            for (int i = 0; i < n; i++) ordinate_values.Add(br.ReadSingle());

            scAuxis.Clear();
            n = br.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                ShowCurve sc = new ShowCurve(false);
                sc.Read(br);
                scAuxis.Add(sc);
            }
        }

        private void w_fixed(BinaryWriter bw)
        {
            U2000_sample.Write(bw);
            bw.Write(U2000_expinfo);
            bw.Write(U2000_insconfig);
            bw.Write(experiment_title);
            bw.Write(separation_experiment_type);
            bw.Write(sample_injection_volume);
            bw.Write(detector_name);
            bw.Write(detector_unit);
            bw.Write(detection_method_name);
            bw.Write(detection_method_comments);
            bw.Write(injection_date_time_stamp);
            bw.Write(retention_unit);
            bw.Write(operator_name);
            bw.Write(actual_delay_time);
            bw.Write(analyse.argu.freq);

            bw.Write(background != null);
            if (background != null)
                background.Write(bw);

            bw.Write(ordinate_values.Count);
            for (int i = 0; i < ordinate_values.Count; i++)
                bw.Write(ordinate_values[i]);

            // Only valid curves are counted and written, so the count matches what r_fixed reads
            // back.
            int num = 0;
            for (int i = 0; i < scAuxis.Count; i++)
                if (scAuxis[i].Valid) num++;
            bw.Write(num);
            for (int i = 0; i < scAuxis.Count; i++)
                if (scAuxis[i].Valid)
                    scAuxis[i].Write(bw);
        }

        /// <summary>
        /// Decides by rank whether the login may open the file and whether it may write. Rank -1
        /// may do both. Rank -2 is refused files of rank -1 or of another rank -2 user, and may
        /// write files of positive rank only when it owns them. Rank 0 may open only rank 0 files.
        /// A positive rank is refused files of rank -1 and -2, and needs the same owner unless its
        /// own owner has rank -1. It may write only when its rank is at least the file's.
        /// </summary>
        public void CheckAccessRights()
        {
            rWrite = true;
            string str = "\n\n" + Txts.OffMain.CurrentUser + Txts.OffMain.Locate + Current.Text;
            if (login.rank == UserRank.admin) { } // 网管
            else if (login.rank == UserRank.assist) // 管理员
            {
                if (Current.rank == UserRank.admin || Current.rank == UserRank.assist && login.name != Current.name) throw new Exception(Txts.OnMain.NoRight + str);
                if (Current.rank > 0) rWrite = Current.Owner.name == login.name;
            }
            else if (login.rank == UserRank.guest) // 操作工
            {
                if (Current.rank != UserRank.guest) throw new Exception(Txts.OnMain.nrGuest);
            }
            else if (login.rank > 0)// 操作员，
            {
                if (Current.rank == UserRank.admin || Current.rank == UserRank.assist) throw new Exception(Txts.OnMain.NoRight + str);
                else if (Current.rank > 0)
                {
                    if (login.Owner.rank != UserRank.admin && login.Owner != Current.Owner) throw new Exception(Txts.OnMain.nrUserNom + str);
                    rWrite = login.rank >= Current.rank;
                }
            }
            else throw new Exception("未知登录级别");
        }

        /// <summary>
        /// The user the file belongs to. It is read from the file, or set to login for imports and
        /// after a key is entered.
        /// </summary>
        public User Current { get; set; }

        /// <summary>
        /// Writes the owner block: rank, then name|key pairs. Rank -1 writes its own pair. Rank -2
        /// adds the first user in Gbl.users. Rank 0 writes nothing more. A positive rank adds its
        /// owner's rank and pair, plus the first user when that owner is -2. These extra pairs are
        /// the fallbacks CurUserRead tries.
        /// </summary>
        private void CurUserWrite(BinaryWriter bw)
        {
            bw.Write(Current.rank);
            User SupMan = Gbl.users[0];
            switch (Current.rank)
            {
                case UserRank.admin:
                    bw.Write(Current.name + "|" + Current.key);
                    break;
                case UserRank.assist:
                    bw.Write(Current.name + "|" + Current.key);
                    bw.Write(SupMan.name + "|" + SupMan.key);
                    break;
                case UserRank.guest:
                    break;
                default:
                    bw.Write(Current.name + "|" + Current.key);
                    User OwnerMan = Current.Owner;
                    bw.Write(OwnerMan.rank);
                    bw.Write(OwnerMan.name + "|" + OwnerMan.key);
                    if (OwnerMan.rank == UserRank.assist)
                        bw.Write(SupMan.name + "|" + SupMan.key);
                    break;
            }
        }

        /// <summary>
        /// Matches the stored name|key pairs against the user list. If the recorded user has gone,
        /// it falls back to the owner and then to the first user. For example, a file from a
        /// deleted operator whose rank -2 owner still exists opens as that owner's. If nothing
        /// matches, the key dialog decides: cancelling aborts the load quietly, and accepting makes
        /// the login the owner.
        /// </summary>
        private void CurUserRead(BinaryReader br)
        {
            Current = null;
            int rank = br.ReadInt32();
            User SupMan = Gbl.users[0];
            string cur_str = null;
            string own_str = null;
            string sup_str = null;

            string[] ss;
            switch (rank)
            {
                case UserRank.admin:
                    cur_str = br.ReadString();
                    ss = cur_str.Split('|');
                    if (SupMan.name == ss[0] && SupMan.key == ss[1])
                        Current = SupMan;
                    break;
                case UserRank.assist:
                    cur_str = br.ReadString();
                    own_str = br.ReadString();
                    ss = cur_str.Split('|');
                    User admin = ret_user(ss[0], UserRank.assist);
                    if (admin != null && admin.key == ss[1]) Current = admin;
                    else
                    {
                        ss = own_str.Split('|');
                        if (SupMan.name == ss[0] && SupMan.key == ss[1])
                            Current = SupMan;
                    }
                    break;
                case UserRank.guest:
                    Current = Gbl.guest;
                    break;
                default:
                    cur_str = br.ReadString();
                    int own_rank = br.ReadInt32();
                    own_str = br.ReadString();
                    if (own_rank == UserRank.assist) sup_str = br.ReadString();
                    ss = cur_str.Split('|');
                    User cur = ret_user(ss[0], rank);
                    if (cur != null && cur.key == ss[1]) Current = cur;
                    else if (own_rank == UserRank.assist)
                    {
                        ss = own_str.Split('|');
                        admin = ret_user(ss[0], UserRank.assist);
                        if (admin != null && admin.key == ss[1]) { Current = admin; break; }
                        ss = sup_str.Split('|');
                        if (SupMan.name == ss[0] && SupMan.key == ss[1])
                            Current = SupMan;
                    }
                    else
                    {
                        ss = own_str.Split('|');
                        if (SupMan.name == ss[0] && SupMan.key == ss[1])
                            Current = SupMan;
                    }
                    break;
            }
            if (Current == null)
            {
                if (dlgFileKey == null) dlgFileKey = new FileKeyFm();
                dlgFileKey.Text = fName;
                if (dlgFileKey.ShowDialog(rank, cur_str, own_str, sup_str) != DialogResult.OK) throw new Exception(Gbl.NoMsgBox);
                Current = login;
            }
            // Snapshot of the owner identity, compared later by refresh_U2000_currents.
            U2000_current_str = Current.UI.ToString();
        }

        private FileKeyFm dlgFileKey;

        /// <summary>
        /// Both name and rank must match; the first such user is returned.
        /// </summary>
        private User ret_user(string name, int rank)
        {
            foreach (User u in Gbl.users) if (u.name == name && u.rank == rank) return u;
            return null;
        }

        private string U2000_current_str;
        /// <summary>
        /// Appends an owner-change entry of the form owner|date time|login only when the owner
        /// differs from the last recorded one, and never without a login.
        /// </summary>
        public void refresh_U2000_currents()
        {
            string nui = Current.UI.ToString();
            if (nui == U2000_current_str) return;
            if (login == null) return;
            string str = nui + "|" + System.DateTime.Now.ToLongDateString() + " " + System.DateTime.Now.ToLongTimeString();
            str += "|" + login.UI.ToString();
            U2000_currents.Add(str);
            U2000_current_str = nui;
        }

        /// <summary>
        /// Only logins of negative rank with write rights may sign. The signature is copied so
        /// later changes to the login's signature leave the stored one intact. The report prints
        /// the last signer.
        /// </summary>
        public Boolean ChargerSign()
        {
            if (login.rank >= 0) { U2000.gbl.MsgI(Txts.OffMain.Charger + Txts.OffMain.Sign, Txts.OffMain.AssistUp); return false; }
            if (!rWrite) { U2000.gbl.MsgI(Txts.OffMain.Charger + Txts.OffMain.Sign, Txts.OffMain.NoWriteRight); return false; }

            UserLabelTime label = new UserLabelTime(login.UI);
            label.sign = (Byte[])login.sign.Clone();
            U2000_chargers.Add(label);
            return true;
        }


        private ExpInfoPrint eiPrint;
        private IcInfo icInfo;

        public Bitmap EiImage { get; set; }
        public Bitmap IcImage { get; set; }

        /// <summary>
        /// Only gradient, flow rate, temperature program and wavelength program tables can be
        /// returned. Other styles always give null, and the first match wins.
        /// </summary>
        public IcTable RetGraphIcTable1(AuxStyle style)
        {
            foreach (IcTable it in IcTables)
                switch (it.Style)
                {
                    case AuxStyle.icGradient: case AuxStyle.icFlowRate: case AuxStyle.icProgTemp: case AuxStyle.icProgWave:
                        if (it.Style == style) return it;
                        break;
                }
            return null;
        }
        #endregion

        #region u2000.U20
        /// <summary>
        /// Defaults kept by records until a load overwrites them. ExportCDF writes whatever values
        /// are current.
        /// </summary>
        public string experiment_title = "Sample";
        public string separation_experiment_type = "HPLC/GC";
        public float sample_injection_volume = 10f;
        public string detector_name = "UV detecter";
        public string detection_method_name = "(Default).mtd";
        public string detection_method_comments = "254 nm";
        public string injection_date_time_stamp = "20021024101010-0001";
        public string retention_unit = "seconds";
        public string operator_name = "Administrator";
        public float actual_delay_time = 0f;

        public List<Archive> archives = new List<Archive>();

        public UserLabel U2000_sample = new UserLabel();
        /// <summary>
        /// Empty for imported files; IsMy depends on this.
        /// </summary>
        public string U2000_expinfo = "";
        public string U2000_insconfig = "";
        /// <summary>
        /// Owner-change history entries written by refresh_U2000_currents; U2000_chargers holds the
        /// signatures.
        /// </summary>
        public List<String> U2000_currents = new List<string>();
        public List<UserLabelTime> U2000_chargers = new List<UserLabelTime>();

        /// <summary>
        /// Filled from the instrument configuration by CreateEiIcImages and searched by
        /// RetGraphIcTable1.
        /// </summary>
        public List<IcTable> IcTables = new List<IcTable>();

        public string AmountUnit
        {
            get
            {
                // For example, with amount scaling on and ScaleUnit "ng", the unit is "ng".
                // Otherwise the compound unit is used, and an empty result becomes "-".
                String s = method.Calculate.D.UseAmtScale ? method.Calculate.D.ScaleUnit : method.Compounds.D.AmtUnit;
                return String.IsNullOrEmpty(s) ? "-" : s;
            }
        }

        public Method method = new Method();
        public Common.Display.DisLg TempToSave = new Common.Display.DisLg(false);

        public String PrefixName
        {
            get
            {
                // An own, modified file gets "-?-.", an own unchanged file gets nothing, and an
                // external file gets the external label with a dot.
                String s = IsMy ? Modified ? "-?-" : null : Txts.Common.External;
                return s == null ? "" : s + ".";
            }
        }

        #region manutest

        /// <summary>
        /// State for incremental baseline testing: the summed noise measure and the last whole
        /// minute tested, starting at 1.
        /// </summary>
        private float baseTestW = 0;
        private int lstBND = 1;
        /// <summary>
        /// Noise and drift commands, each starting at minute 1. BaseTest moves their windows as
        /// data arrives.
        /// </summary>
        private ManuCommand mcNoise = new ManuCommand(ManualStyle.man_noise, 1, 60);
        private ManuCommand mcDrift = new ManuCommand(ManualStyle.man_drift, 1, 60);
        public List<U2000.data.ManuName> manu_names = new List<ManuName>();


        public U20()
        {
            U2000_make = "";
            analyse = new Analyse();
        }

        /// <summary>
        /// Adds the instrument tables to IcTables so the displays and the report can draw them.
        /// </summary>
        public void CreateEiIcImages()
        {
            EiImage = eiPrint.CreateEiImage(method.ReportEdit);
            IcImage = icInfo.CreateIcImage(method.GraphOpt, method.ReportEdit);
            IcTables.AddRange(icInfo.IcTables);
        }
        /// <summary>
        /// Turns background deduction off on the analysis integral before running the base
        /// analysis.
        /// </summary>
        public void OriSmooth(bool init)
        {
            analyse.Integral.DeductBkgnd = false;
            base.analysis(init, true, true);
        }

        public String BaseNoiseDrift
        {
            get //基线噪音漂移
            {
                // Failure and not-enough-data messages are shortened to "..." for compact display.
                string str = U2000.txts.U2000.Noise + ": " + mcNoise.result + "  " + U2000.txts.U2000.Drift + ": " + mcDrift.result;
                return str.Replace(U2000.txts.U2000.ParaFail, "...").Replace(U2000.txts.U2000.NotEnoughField, "...");
            }
        }

        /// <summary>
        /// Meant to be called repeatedly as data grows, and does nothing until a new whole minute
        /// is reached. At 3 minutes, noise is measured over minutes 1 to 3 and lstBND becomes 3. At
        /// 5 minutes, the noise window is 3 to 5, while drift always spans 1 to the current minute.
        /// </summary>
        public Boolean BaseTest()
        {
            int t = (int)analyse.Minutes;
            if (t <= lstBND) return true;
            mcNoise.time1 = lstBND;
            mcNoise.time2 = mcDrift.time2 = t;

            if ((U2000.gbl.General && !U2000.gbl.ETWriteFreq60(analyse.Freq60))
                || !analyse.Execute(mcNoise, detector_unit)) return false;

            baseTestW += analyse.baseTest1;
            mcNoise.result = U2000.analysis.analyse.sigvalue(baseTestW / lstBND, detector_unit);
            lstBND = t;
            // Old drift parallels are cleared so that only the latest drift run is drawn.
            analyse.parallelEDs.Clear();
            if (!analyse.Execute(mcDrift, detector_unit)) return false;

            return true;
        }
        #endregion

        /// <summary>
        /// Points the analysis, compounds, calculation and manual names at the method's current
        /// settings.
        /// </summary>
        public override void ParasFromMethod()
        {
            analyse.Integral = method.ItgResult.Integral;
            cmpds = method.Compounds.D;
            calcu = method.Calculate.D;
            manu_names = method.ItgResult.ManuNames;
        }

        /// <summary>
        /// After the base step, peaks matched to a compound take the compound's name. Every other
        /// peak takes the nearest manual name within 0.5, unless another peak lies closer to that
        /// name's time. For a name at 2.0 with peaks at 2.3 and 2.1, only the peak at 2.1 is named.
        /// </summary>
        public override void PrepareRltPeaks()
        {
            base.PrepareRltPeaks();

            for (int i = 0; i < analyse.mpeaks.Count; i++)
            {
                Peak peak = analyse.mpeaks[i] as Peak;
                {
                    if (peak.cmpd != null) peak.name = peak.cmpd.name;
                    else
                    {
                        peak.name = "";
                        peak.manu_name = null;

                        float v = peak.pkv.X; float minV = float.MaxValue;
                        int idxNmnV = -1;
                        for (int k = 0; k < manu_names.Count; k++)
                            if (Math.Abs(manu_names[k].time - v) < minV)
                            {
                                minV = Math.Abs(manu_names[k].time - v); idxNmnV = k;
                            }
                        if (idxNmnV == -1 || minV >= 0.5) continue;

                        ManuName mn = manu_names[idxNmnV];
                        bool have = false;
                        for (int k = 0; k < analyse.mpeaks.Count; k++)
                        {
                            Peak t = analyse.mpeaks[k] as Peak;
                            if (k != i && Math.Abs(t.pkv.X - mn.time) < minV)
                                { have = true; break; }
                        }
                        if (have) continue;
                        peak.name = peak.manu_name = mn.name;
                    }
                }
            }

        }

        #endregion

        #region from frmMain

        /// <summary>
        /// Selects every peak containing the point and deselects all the others. Overlapping peaks
        /// can end up selected together.
        /// </summary>
        public void MouseClick(PointF point)
        {
            for (int i = 0; i < analyse.mpeaks.Count; i++)
            {
                Peak p = analyse.mpeaks[i] as Peak;
                if ((p.selected = p.Contain(point))) continue;
            }
        }

        /// <summary>
        /// Returns the first result peak with that name, or null for an empty name or no match.
        /// </summary>
        public Peak RetPeak(string name)
        {
            if (String.IsNullOrEmpty(name)) return null;
            for (int i = 0; i < RltPeaks.Count; i++)
                if (RltPeaks[i].name == name)
                    return RltPeaks[i] as Peak;
            return null;
        }

        #endregion
    }
}
