/*
 * Displays a list of U20 results as plot curves on top of ListDis, one curve per entry, with a
 * current selection. AppendU20 replaces any entry that is the same object or has the same
 * fullname, colours each new entry, selects the last one added and records a display range in
 * disChain. The draw overrides pass names, colours and states to the base drawing, draw each curve
 * with an optional staggered offset and scale the auxiliary z axis from the results' tables. A
 * manual mode, started by BeginManual and advanced by mouse clicks, adds text, draws arrows,
 * erases labels or picks one or two x positions for the exit callback.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Common.Data;
using U2000.calibrate;
using U2000.analysis;

namespace Common.Display
{
    public class U20Dis : ListDis
    {
        #region 成员变量

        /// <summary>是单个显示还是多个显示</summary>
        public int pk_show = 0;
        /// <summary>设定要显示的导数阶数</summary>
        public int nd_show = 2;

        /// <summary>降噪列表</summary>
        List<U20> u20s = new List<U20>(); // 每种方法一张图
         /// <summary>当前手动操作类型</summary>
        int manual = 0;
        /// <summary>最多两个参数：开始点，结束点</summary>
        float[] mTime = new float[3];
        /// <summary>当前绘制的箭头标注对象</summary>
        DisArrow newArrow = new DisArrow();
        /// <summary>
        /// Holds the index that the current result's analyse.RetXn returns for the mouse x; it is
        /// updated and shown only when Gbl.SUPER is set.
        /// </summary>
        int TestN;

        #endregion

        #region U20特性

        /// <summary>构造降噪的列表显示对象</summary>
        public U20Dis(Control control)
            : base(control)
        {
        }

        /// <summary>
        /// First removes every entry that is this same object, then every entry with the same
        /// fullname, so appending again replaces the old entry and moves it to the end.
        /// </summary>
        private void check(U20 u20)
        {
            // 第一次筛选:是否有重复的对象
            for (int i = 0; i < u20s.Count; i++) 
                if (u20s[i] == u20) 
                {
                    // Stepping i back keeps the element shifted into slot i from being skipped.
                    u20s.RemoveAt(i);
                    i--;
                }
            // 第二次筛选:是否有通道\分离方法完全相同的对象
            for (int i = 0; i < u20s.Count; i++)
                if (u20s[i].fullname == u20.fullname)
                {
                    u20s.RemoveAt(i);
                    i--;
                }
        }

        /// <summary>返回是否已包含了指定的颜色</summary>
        private bool Contains(Color color)
        {
            for (int i = 0; i < u20s.Count; i++) if (u20s[i].MultiColor == color) return true; return false;
        }

        /// <summary>追加上新的降噪对象到列表中</summary>
        public void AppendU20(params U20[] items)
        {
            // The item that was current before appending is kept, to decide afterwards whether the
            // selection changed and a range must be recorded.
            object oldItem = this.CurItem;
            for (int i = 0; i < items.Length; i++)
            {
                U20 u20 = items[i]; if (u20 == null) continue;

                check(u20); // 避免重复

                #region 设置唯一颜色
                
                // In single mode the colour comes from the background or the foreground setting.
                // In multi mode the first palette colour no other entry uses is taken; if every
                // colour is in use, MultiColor keeps its earlier value.
                if (Single)
                    u20.SiglColor = u20.IsBkGnd ? bkGndColor : opt.ForeColor;
                else
                    for (int j = 0; j < opt.Colors.Length; j++)
                    {
                        Color color = opt.Colors[j];
                        if (Contains(color)) continue;
                        u20.MultiColor = color;
                        break;
                    }
                
                #endregion

                u20s.Add(u20);
                // Each appended item becomes the current one, so after the loop the last non-null
                // item is selected.
                this.CurIndex = u20s.Count - 1;
            }

            // 刷新组件
            if (CurItem == oldItem) return;
            // Reaching here means the selection changed. The earlier return also skips the redraw,
            // for example when every argument is null or the current item is appended again.
            U20 u20cur = CurItem as U20;

            // 记录按钮操作动作到状态链表
            if (u20cur.state == 0)
                if (u20cur.TempToSave.X != 0) // 手工分析 -> 矩形显示范围
                {
                    // This runs only when the result's state is 0. A saved manual range with
                    // non-zero width copies the current chain entry and takes x and y from it,
                    // keeping z; otherwise the automatic range from DisLgCur1st is used. Append
                    // may still refuse an equal range.
                    DisLg lg2 = this.disChain.Current.Clone();
                    lg2.xFrom = u20cur.TempToSave.xFrom;
                    lg2.xTo = u20cur.TempToSave.xTo;
                    lg2.yFrom = u20cur.TempToSave.yFrom;
                    lg2.yTo = u20cur.TempToSave.yTo;
                    disChain.Append(lg2);
                }
                else // 自动分析
                    disChain.Append(this.DisLgCur1st());

            // 触发事件
            if (ctrl != null) ctrl.Invalidate();
            if (CurItem != oldItem) this.SelectChanged();
        }
        /// <summary>从列表中删除指定的降噪对象</summary>
        public void DeleteU20(U20 u20)
        {
            // Matching is by reference. The selection is clamped to the new last index, which
            // becomes -1 when the list empties, and no selection-changed notification is raised.
            for (int i = 0; i < u20s.Count; i++)
                if (u20s[i] == u20)
                {
                    u20s.Remove(u20);
                    if (CurIndex >= u20s.Count) this.CurIndex = u20s.Count - 1;
                    if (ctrl != null) ctrl.Invalidate();
                    break;
                }
        }

        /// <summary>是否进行偏移显示</summary>
        public bool OffsetDis
        {
            get
            {
                // Offsets apply only in multi mode, with at least two curves and a non-zero offset
                // on either axis.
                return (!this.Single && u20s.Count > 1 && (opt.Offset.X!=0  || opt.Offset.Y!=0));
            }
        }

        #endregion



        #region 绘新的降噪图

        /// <summary>返回是否需要画图</summary>
        protected override bool drawEvrmPrep()
        {
            // In single mode opt starts from the default options and is overwritten by each
            // non-background result's method options, so the last such result wins; each result
            // also gets its own method's foreground colour. Example: with [background, A, B], opt
            // ends as B's options.
            if (Single)
            {
                opt = dftGraphOpt;
                for (int i = 0; i < u20s.Count; i++)
                {
                    U20 u20 = u20s[i]; if (u20.IsBkGnd) continue;
                    opt = u20.method.GraphOpt;
                    u20.SiglColor = opt.ForeColor;
                }
            }
            return base.drawEvrmPrep();
        }

        /// <summary>辅助性的曲线显示</summary>
        protected override void aux_disLg_z()
        {
            base.aux_disLg_z();
            // maxV starts at 0, so when no table or value is found, the small-range branch at the
            // end applies.
            U20 u20 = CurItem as U20; float maxV = 0;
            string txtZ = ""; string unitZ = "";
            switch (this.auxStyle)
            {
                // With no auxiliary style the method returns before touching z, keeping the base
                // result.
                case ICtrls.AuxStyle.None:
                    return;
                case ICtrls.AuxStyle.icGradient:
                case ICtrls.AuxStyle.icFlowRate:
                case ICtrls.AuxStyle.icProgTemp:
                case ICtrls.AuxStyle.icProgWave:

                    if (u20 == null) break;

                    //  仅显示当前耦合
                    if (this.auxStyle == Common.ICtrls.AuxStyle.icGradient || opt.AuxiCurrent)
                    {
                        // The gradient style always uses only the current result, as do the other
                        // table styles when AuxiCurrent is set. When the analysis has zero
                        // minutes, the x range is stretched to 110% of the table's maximum time.
                        IcTable icTable = u20.RetGraphIcTable1(this.auxStyle);
                        if (icTable == null) break;
                        // 最大横坐标
                        if (u20.analyse.Minutes == 0) disLg.xTo = icTable.maxT * 1.1f;
                        // 最大纵坐标
                        maxV = icTable.maxV;
                        txtZ = icTable.zTxt;
                        unitZ = icTable.zUnit;
                    }
                    // 显示所有耦合
                    else
                    {
                        // Across all results, maxV is the largest table maximum, and titles are
                        // joined with ", " unless the text already contains them. Units collapse
                        // to "[?]" once two different ones appear, e.g. "[%]" and "[bar]".
                        for (int i = 0; i < u20s.Count; i++)
                        {
                            U20 u = u20s[i]; if (u == null) continue;
                            IcTable icTable = u.RetGraphIcTable1(this.auxStyle);
                            if (icTable == null) continue;
                            // 最大坐标
                            maxV = Math.Max(maxV, icTable.maxV);
                            // 标题:不得重复
                            if (!string.IsNullOrEmpty(icTable.zTxt) &&
                                (txtZ.IndexOf(icTable.zTxt) < 0))
                                txtZ += (txtZ == "" ? "" : ", ") + icTable.zTxt;
                            // 单位
                            if (!string.IsNullOrEmpty(icTable.zUnit))
                                if (string.IsNullOrEmpty(unitZ)) unitZ = icTable.zUnit;
                                else if (icTable.zUnit != unitZ) unitZ = "[?]";
                        }
                    }
                    
                    break;
                case Common.ICtrls.AuxStyle.Pressure:
                case Common.ICtrls.AuxStyle.FlowRate:
                case Common.ICtrls.AuxStyle.Temperature:

                    if (u20 == null) break;
                    // 仅显示当前耦合
                    if (opt.AuxiCurrent)
                    {
                        // Pressure, flow and temperature take their maximum, title and unit
                        // straight from the result rather than from a table, with the same choice
                        // between the current result and all results.
                        maxV = u20.RetAuxMaxV(this.auxStyle);

                        txtZ = u20.RetAuxTxt(this.auxStyle);
                        unitZ = u20.RetAuxUnit(this.auxStyle);
                    }
                    // 显示所有耦合
                    else
                    for (int i = 0; i < u20s.Count; i++)
                    {
                        U20 u = u20s[i]; if (u == null) continue;
                        // 最大坐标
                        maxV = Math.Max(maxV, u.RetAuxMaxV(this.auxStyle));

                        // 标题:不得重复
                        string newTxt = u.RetAuxTxt(this.auxStyle);
                        if (!string.IsNullOrEmpty(newTxt))
                            if (txtZ.IndexOf(newTxt) < 0)
                                txtZ += (txtZ == "" ? "" : ", ") + newTxt;
                        // 单位
                        string newUnit = u.RetAuxUnit(this.auxStyle);
                        if (!string.IsNullOrEmpty(newUnit))
                            if (string.IsNullOrEmpty(unitZ)) unitZ = newUnit;
                            else if (newUnit != unitZ) unitZ = "[?]";
                    }

                    break;
            }

            if (!string.IsNullOrEmpty(txtZ)) this.txtZ = txtZ;
            if (!string.IsNullOrEmpty(unitZ)) this.unitZ = unitZ;
            // A percent unit keeps the maximum as the top; any other unit gets 10% headroom, so
            // maxV 50 gives zTo 55.
            if (this.unitZ == "[%]") disLg.zTo = maxV; else disLg.zTo = maxV * 1.1f;
            disLg.zFrom = 0;
            // A maximum of 0.1 or less, including no data, gives a fixed range from -4 to 1.
            if (maxV <= 0.1f)
            {
                disLg.zTo = 1;
                disLg.zFrom = -4;
            }
        }

        /// <summary>画新的降噪图</summary>
        protected override void draw_init()
        {
            base.draw_init();

            int length = u20s.Count;
            // The base label arrays are resized to the result count, so index i in each array
            // describes u20s[i], and extends carries that result's state.
            Array.Resize(ref names, length);
            Array.Resize(ref rcNames, length);
            Array.Resize(ref colors, length);
            Array.Resize(ref extends, length);
            for (int i = 0; i < u20s.Count; i++)
            {
                U20 u20 = u20s[i];
                this.names[i] = u20.name;
                this.colors[i] = this.Single ? u20.SiglColor : u20.MultiColor;
                this.extends[i] = u20.state;
            }
            if (CurItem != null)
                this.unitY = "[" + (this.CurItem as U20).detector_unit + "]";
        }

        /// <summary>画作图背景和主曲线图</summary>
        protected override void draw_context()
        {
            #region 鼠标移动情况

            // Without a current item nothing is drawn here, not even the base content. Otherwise
            // the current result's shadow is drawn first, then the base content and the curves.
            if (CurItem == null) return;

            (CurItem as U20).DrawShadow(this);

            #endregion

            base.draw_context();

            #region 
            for (int i = 0; i < u20s.Count; i ++)
            {
                U20 u20 = u20s[i];
                if (OffsetDis) 
                {
                    // 可能要偏移显示
                    float dx = i * opt.Offset.X;
                    float dy = i * opt.Offset.Y;
                    u20.scSmooth.offset = new PointF(dx, dy);
                } 
                else // 清空所有曲线的偏移
                    u20.scSmooth.offset = new PointF();
                
                // The second argument tells each curve whether it is the selected one.
                u20.Draw(this, i == this.CurIndex);
            }
            #endregion

            // 在鼠标位置显示手工绘制信息
            ManualDraw();

            this.Must = false; // 该画的都画了
        }

        protected override void draw_finish()
        {
            base.draw_finish();
            if (CurItem == null) return;
            (this.CurItem as U20).CurDrawFinish(this);
        }

        #endregion

        #region 手动操作

        /// <summary>关闭某个降噪对象事件。参数为null表示全部关闭完了</summary>
        public event MyHandler OnClosingItem;

        /// <summary>关闭全部的降噪结果</summary>
        public void ClearItems()
        {
            // Closes index 0 until no result is left, taking the returned index as the selection
            // each time. The change notification and the redraw are skipped when nothing was open.
            int count = this.Count;
            while (this.Count != 0) this.CurIndex = this.CloseItem(0);
            if (count == 0) return;
            this.SelectChanged();
            if (ctrl != null) ctrl.Invalidate();
        }
        
        /// <summary>关闭第几个降噪结果。这是一个虚函数</summary>
        protected override int CloseItem(int index)
        {
            base.CloseItem(index);
            // The closing event is raised only in multi mode, with the result at index, or with
            // null when the index is out of range.
            if (!this.Single && OnClosingItem != null)
                OnClosingItem((u20s.Count == 0 || index >= u20s.Count) ? null : u20s[index]);
            u20s.RemoveAt(index);
            // The returned index is the current one clamped to the new last index, which is -1 for
            // an empty list.
            return this.CurIndex >= u20s.Count ? u20s.Count - 1 : this.CurIndex;
        }

        /// <summary>返回当前显示的数据范围参数</summary>
        public override DisLg DisLgAll1st()
        {
            return this.disLg1st(false, true);
        }
        /// <summary>返回当前显示的数据范围参数</summary>
        public override DisLg DisLgAll2nd()
        {
            return disLg2nd(false, true);
        }
        /// <summary>返回当前显示的数据范围参数</summary>
        public override DisLg DisLgCur1st()
        {
            return this.disLg1st(true, true);
        }
        /// <summary>返回当前显示的数据范围参数</summary>
        public override DisLg DisLgCur2nd()
        {
            return disLg2nd(true, true);
        }

        /// <summary>处理光标点击事件</summary>
        public override void MouseClick(
            object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.MouseClick(sender, e);

            if (CurItem == null) return;

            // 鼠标处于特殊状态
            if (ctrl.Cursor == Cursors.Hand || Scaling || Moving) return;

            // Clicks while the hand cursor shows, or while scaling or moving, were rejected above.
            // A left click then marks a peak at the click's logical position, and any button goes
            // on to the manual-mode handler.
            if (!(CurItem is U20)) return;
            U20 u20 = CurItem as U20;

            // 标记峰点
            if (e.Button == MouseButtons.Left)
                u20.MouseClick(scrToLg(e.Location, true));

            // 手动绘图状态的结束
            ManualClick(e);
        }
        /// <summary>在指定的位置附近响应双击事件</summary>
        public override void MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Double clicks are ignored while a manual operation is in progress, so they cannot
            // trigger the base action.
            if (this.manual != 0) return;
            base.MouseDoubleClick(sender, e);
        }

        /// <summary>返回当前项目</summary>
        public override object CurItem
        {
            get
            {
                // Returns null when the list is empty or the index lies past its end.
                return (u20s.Count == 0 || CurIndex >= u20s.Count) ? null : u20s[CurIndex];
            }
        }
        /// <summary>项目的数量</summary>
        public override int Count { get { return u20s.Count; } }
        /// <summary>返回第几个降噪结果</summary>
        public override object RetItem(int index)
        {
            return index >= u20s.Count ? null : u20s[index];
        }

        /// <summary>响应鼠标移动事件</summary>
        public override void MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ptMsMove = e.Location;
            // The base class may move or scale only while no manual operation runs; during one,
            // every move repaints so the guide lines follow the mouse.
            this.can_move_scale = (manual == 0);
            base.MouseMove(sender, e);

            // 手动操作绘图
            if (this.manual != 0) ctrl.Invalidate();

            if (CurItem == null || disLg == null) return;

            // 计算鼠标当前的位置并显示
            if (Gbl.SUPER)
            {
                PointF pt = scrToLg(ptMsMove, true);
                if (CurItem is U20)
                    TestN = (CurItem as U20).analyse.RetXn(pt.X);
            }
        }

        /// <summary>当前鼠标的提示内容</summary>
        protected override void adjust_msinfo(ref string message)
        {
            base.adjust_msinfo(ref message);
            // When Gbl.SUPER is set, the tooltip is prefixed with TestN, e.g. "57: " followed by
            // the usual text.
            if (Gbl.SUPER) message = TestN + ": " + message;
        }

        #endregion

        #region 文字标记

        /// <summary>手动绘图状态的结束事件</summary>
        event ExitManual OnExitManual;

        /// <summary>复位手工绘图</summary>
        public void ResetManual()
        {
            // Ends manual mode without calling the exit callback.
            this.manual = 0;
        }

        /// <summary>开始指定类型的手动绘图状态</summary>
        public void BeginManual(ManualStyle style, ExitManual onExitManual)
        {
            // mTime[0] keeps the style cast to a number. manual 1 means waiting for the first
            // click; each accepted left click stores a logical x in mTime[manual] and increments
            // manual.
            this.mTime[0] = (int)style; this.manual = 1;
            OnExitManual = onExitManual;
        }

        /// <summary>在鼠标光标的位置绘制手工信息</summary>
        void ManualDraw()
        {
            // Called from draw_context after the curves; it draws only while the mouse is inside
            // the plot frame.
            if (manual == 0) return; // 不需要手工绘图

            if (this.frmRC.Contains(ptMsMove)) // 鼠标处于绘图图像
            {
                pen.Color = frmColor;
                pen.DashStyle = DashStyle.Dot;

                float x = ptMsMove.X;
                float y = ptMsMove.Y;
                ManualStyle style = (ManualStyle)mTime[0];
                switch (style)
                {
                    case ManualStyle.AddText:
                        g.DrawLine(pen, x, frmRC.Top + 5, x, frmRC.Bottom - 5);
                        g.DrawLine(pen, frmRC.Left + 5, y, frmRC.Right - 5, y);
                        break;
                    case ManualStyle.NewArrow:
                        g.DrawLine(pen, x, frmRC.Top + 5, x, frmRC.Bottom - 5);
                        g.DrawLine(pen, frmRC.Left + 5, y, frmRC.Right - 5, y);
                        // After the first click (manual 2), the arrow is drawn from its start to
                        // the current mouse position.
                        if (this.manual == 2) // 描绘轨迹
                        {
                            this.newArrow.ScrEnd = this.ptMsMove;
                            this.DrawArrow(this.newArrow);
                        }
                        break;
                    case ManualStyle.EraseText:
                        // The first text label and the first arrow under the mouse are outlined
                        // and remembered as the targets of the next left click. They are reset on
                        // every redraw, so moving off them clears the targets.
                        Method method = (CurItem as U20).method;
                        // 文本对象
                        curTextLabel = null;
                        foreach (DisText dt in method.disTexts)
                            if (dt.Screen.Contains(ptMsMove))
                            {
                                g.DrawRectangles(pen, new RectangleF[] { dt.Screen });
                                curTextLabel = dt;
                                break; // 只删除一个
                            }
                        // 箭头对象
                        curArrowLabel = null;
                        foreach (DisArrow arrow in method.disArrows)
                            if (arrow.Hover(ptMsMove))
                            {
                                g.DrawPath(pen, arrow.gp);
                                curArrowLabel = arrow;
                                break;
                            }
                        break;
                    default:
                        // The default styles draw a vertical line at the mouse and, after the
                        // first click, a second one at the stored x.
                        g.DrawLine(pen, x, frmRC.Top + 5, x, frmRC.Bottom - 5);
                        if (manual == 2)
                        {
                            x = lgToScrX(mTime[1]);
                            g.DrawLine(pen, x, frmRC.Top + 5, x, frmRC.Bottom - 5);
                        }
                        // 积分起点，画寻峰点
                        if (style == ManualStyle.Integral)
                        {
                            U20 u20 = CurItem as U20;

                            // Before the first click the logical x comes from the mouse: xFrom
                            // 0.5, frame left 40, fX 100 and mouse x 240 give 2.5. After that
                            // click the stored x is used.
                            float xOld = this.manual == 1 ?
                                this.disLg.xFrom + (x - this.frmRC.Left) / this.fX : mTime[1];

                            // A non-negative index from get_pforn marks that analysis point in the
                            // curve's colour.
                            int index = u20.analyse.get_pforn(xOld);
                            if (index >= 0)
                            {
                                PointF pt = u20.analyse.RetDot(index);
                                DrawMark(true, pt, Single ? u20.SiglColor : u20.MultiColor, 4);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>结束手动绘制状态</summary>
        void ManualClick(MouseEventArgs e)
        {
            if (manual == 0) return; // 不是绘制状态

            switch (e.Button)
            {
                case MouseButtons.Right: // 结束绘制状态但没有产生事件
                    // A right click cancels any style and calls the exit callback with null.
                    manual = 0;
                    if (OnExitManual != null) OnExitManual(null);
                    break;
                case MouseButtons.Left: // 结束绘制状态并且产生事件

                    // Left clicks outside the plot frame are ignored and leave the manual state as
                    // it was.
                    if (!frmRC.Contains(ptMsMove)) return;  // 没有击中绘图区域

                    #region 操作初始化

                    ManualStyle style = (ManualStyle)mTime[0];
                    // The click's logical x goes to mTime[manual] before manual is incremented, so
                    // the first click fills mTime[1] and the second fills mTime[2].
                    mTime[manual++] = disLg.xFrom + (ptMsMove.X - this.frmRC.Left) / this.fX;
                    switch (style)
                    {
                        case ManualStyle.AddText:

                            // The text dialog is created once and reused. The label is added at
                            // the click position only on OK, and the mode ends either way.
                            if (dlgNewText == null) dlgNewText = new Common.NewTextFm();
                            if (dlgNewText.ShowDialog() == DialogResult.OK)
                            {
                                // 创建新的文字说明
                                DisText item = new DisText();
                                item.content = dlgNewText.Content;
                                item.center = scrToLg(e.Location, true);
                                (CurItem as U20).method.disTexts.Add(item);
                            }
                            
                            manual = 0;
                            if (OnExitManual != null) OnExitManual(null);
                            break;
                        case ManualStyle.NewArrow:
                            // The first click fixes the arrow start. The second click adds a copy
                            // of the arrow only if the pointer moved at least 5 pixels in x or y,
                            // then ends the mode.
                            if (this.manual == 2)
                            {
                                this.newArrow.ScrStart = new PointF(e.X, e.Y);
                                this.newArrow.start = scrToLg(e.Location, true);
                            }

                            if (this.manual >= 3)
                            {
                                if (Math.Abs(this.newArrow.ScrStart.X- e.X)>=5  ||    // 避免误操作
                                     Math.Abs(this.newArrow.ScrStart.Y - e.Y)>=5)
                                {
                                    this.newArrow.ScrEnd = new PointF(e.X, e.Y);
                                    this.newArrow.end = scrToLg(e.Location, true);

                                    (CurItem as U20).method.disArrows.Add(this.newArrow.Clone());
                                }
                        
                                manual = 0;
                                if (OnExitManual != null) OnExitManual(null);
                            }

                            break;
                        case ManualStyle.EraseText:
                            while (manual > 2) manual = 2;
                            // Erasing stays active for repeated clicks until a right click. The
                            // clamp above keeps manual at 2, so later clicks write mTime[2] and
                            // never past the three-slot array. Each click removes the remembered
                            // text and arrow; a null target is simply not found.
                            if (curTextLabel != null || curArrowLabel != null)
                            {
                                Method method=(CurItem as U20).method;
                                method.disTexts.Remove(curTextLabel);
                                method.disArrows.Remove(curArrowLabel);
                            }
                            break;
                        default: // 调整积分窗口
                            // Area_Adjust finishes on the first click, with NaN as the end; the
                            // other styles finish on the second click, with both stored x values.
                            if (style == ManualStyle.Area_Adjust)
                                if (manual >= 2)
                                {
                                    ManuCommand mCmd1 =
                                        new ManuCommand(style, mTime[1], float.NaN);
                                    manual = 0;
                                    if (OnExitManual != null) OnExitManual(mCmd1);
                                }
                            if (manual >= 3)
                            {
                                ManuCommand mCmd = new ManuCommand(style, mTime[1], mTime[2]);
                                manual = 0;
                                if (OnExitManual != null) OnExitManual(mCmd);
                            }
                            break;
                    }
                    #endregion

                    break;
            }
        }

        /// <summary>绘图文字时临时用到的文本框</summary>
        NewTextFm dlgNewText = null;
        /// <summary>列表反转控件的文本标记对象</summary>
        DisText curTextLabel=null;
        /// <summary>列表反转控件的箭头标注对象</summary>
        DisArrow curArrowLabel = null;

        #endregion
    }
}
