/*
 * Renders a chart frame with a plot rectangle, a time axis on the bottom, a signal axis on the
 * left and an optional auxiliary axis on the right, on a control or, when no control is given, for
 * print. Draw computes margins and the pixel-per-unit factors from the current range in disChain,
 * then lets derived classes paint their content clipped to the plot area before ticks, labels and
 * the cursor readout go on top. Mouse handlers turn left-drags into zoom entries, right-drags into
 * a panned copy of the range, and double-clicks into a step back through that history. The EXTEND
 * helpers draw in logical or screen coordinates through the Graphics kept from the last Draw call.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Common.ICtrls;
using Common.Data;
using Common.MethodUC;
using U2000;
using U2000.analysis;

namespace Common.Display
{

    /// <summary>
    /// Base renderer that derived displays extend through the draw_* hooks, the DisLg* range
    /// providers and adjust_msinfo; pen and sb are shared by every drawing call, so each call sets
    /// the color and dash style it needs.
    /// </summary>
    public class FrameDis
    {
        /// <summary>
        /// Length in pixels of tick marks; it is also used when sizing the left and right margins.
        /// </summary>
        protected const int markLength = 5;
        /// <summary>
        /// Tolerance added to each axis range so a tick that lands on an end of the range is still
        /// drawn despite float rounding.
        /// </summary>
        private const float minimal = 0.00001f;
        /// <summary>
        /// Null selects print mode (see IsPrint), and the mouse and readout code reads its Cursor
        /// and Handle.
        /// </summary>
        public Control ctrl;
        /// <summary>
        /// Whole drawing area; it is refreshed from the client rectangle only when the control has
        /// a parent, otherwise the caller must set it.
        /// </summary>
        public Rectangle dskRC;
        /// <summary>
        /// Plot rectangle inside dskRC after margins, recomputed on each Draw by drawEvrmPrep.
        /// </summary>
        public Rectangle frmRC;
        /// <summary>
        /// Pixels per logical unit for x, y and z; lgToScr multiplies by them and scrToLg divides
        /// by them.
        /// </summary>
        public float fX;
        public float fY;
        public float fZ;

        private Pen penScaling;
        protected bool drawY;
        protected bool drawZ;
        protected int txtHeight;

        public bool IsPrint { get { return ctrl == null; } }
        public Point ptMsDown;
        public Point ptMsMove;
        private Rectangle rcMsScaling;
        public bool Single = true;
        public bool Must = false;
        public bool showMsLgValue = true;
        private DisLg dlMovingBegin;

        /// <summary>
        /// When false, MouseMove ignores both the left-drag zoom rectangle and the right-drag pan.
        /// </summary>
        public bool can_move_scale = true;     //禁止移动缩放

        public int xNum = 7;
        public int yNum = 6;
        public int zNum = 6;
        public string unitX = "[min]";
        public string unitY = "[mAu]";
        public string unitZ = "[%]";
        public string txtX = "Time";
        public string txtY = "Value";
        public string txtZ = "Gradient";
        public string fmtX = "";
        public string fmtY = "";
        public string fmtZ = "";
        protected SolidBrush sb = new SolidBrush(Color.Black);
        protected Pen pen = new Pen(Color.Black);
        /// <summary>
        /// Range history: Current is the range drawn, No indexes into it, and zoom and pan append
        /// or replace entries.
        /// </summary>
        public DisChain disChain = new DisChain();
        protected GraphOpt dftGraphOpt = new GraphOpt();
        public GraphOpt opt = new GraphOpt();
        protected Color frmColor = Color.Black;

        public FrameDis(Control control)
        {
            this.ctrl = control;
        }

        #region 属性

        public bool Moving { get; private set; }
        public bool Scaling { get; private set; }
        public DisLg disLg { get; set; }

        #endregion

        #region 坐标
        /// <summary>
        /// Maps a logical point to the screen, taking the second coordinate from the y axis when Y
        /// is true and from the auxiliary z axis otherwise.
        /// </summary>
        public PointF lgToScr(PointF lgValue, bool Y)
        {
            PointF pt = new PointF();
            pt.X = lgToScrX(lgValue.X);
            if (Y) pt.Y = lgToScrY(lgValue.Y);
            else pt.Y = lgToScrZ(lgValue.Y);
            return pt;
        }
        public float lgToScrX(float lgX)
        {
            return frmRC.Left + fX * (lgX - disLg.xFrom);
        }
        public float lgToScrY(float lgY)
        {
            // Screen y grows downward, so values above yFrom move up from the frame's bottom edge.
            return frmRC.Bottom - fY * (lgY - disLg.yFrom);
        }
        public float lgToScrZ(float lgZ)
        {
            return frmRC.Bottom - fZ * (lgZ - disLg.zFrom);
        }
        #endregion

        #region Draw

        /// <summary>
        /// Set on each Draw; the EXTEND helpers draw through it and are only usable once Draw has
        /// run.
        /// </summary>
        public Graphics g { get; private set; }

        /// <summary>
        /// Order matters: background, layout, the draw_init hook, the unclipped title, content
        /// clipped to frmRC, then draw_finish, with the frame and ticks drawn last so content
        /// cannot cover them. If layout fails, only the background is painted.
        /// </summary>
        public void Draw(Graphics graphics)
        {
            if (opt == null) return;

            g = graphics;

            if (ctrl != null && ctrl.Parent != null)
                dskRC = ctrl.ClientRectangle;

            sb.Color = opt.BackColor;
            g.FillRectangle(sb, dskRC);
            if (!drawEvrmPrep()) return;

            draw_init();

            // The clip is saved before draw_context and restored after, so titles and scales can
            // still draw into the margins.
            var rectBak = g.ClipBounds;
            draw_title();
            g.SetClip(frmRC);
            draw_context();
            g.SetClip(rectBak);

            draw_finish();

            drawScale();

            // Repaints the zoom rectangle and the last readout text, which DrawMsLgValue otherwise
            // draws straight to the window between paints.
            if (showMsLgValue)
            {
                drawScalingRect();
                g.DrawString(strMsLgV, opt.Font, sb, rcMsLgV, sfMsLgValue);
            }
        }
        protected virtual void draw_init()
        { }
        protected virtual void draw_title()
        { }
        protected virtual void draw_context()
        { }
        protected virtual void draw_finish()
        { }

        protected virtual void drawScalingRect()
        {
            if (penScaling == null)
            {
                penScaling = new Pen(Color.Black);
                penScaling.DashStyle = DashStyle.DashDot;
            }
            if (Scaling)
            {
                penScaling.Color = frmColor;
                g.DrawRectangle(penScaling, rcMsScaling);
            }
        }

        /// <summary>
        /// Picks label precision from the range size: an x value of 25 gives "0.0" and one of 3
        /// gives "0.00"; y and z go one step finer below 1.
        /// </summary>
        protected virtual void valueFmt()
        {
            if (disLg.X < 10.0) fmtX = "0.00";
            else if (disLg.X < 100.0) fmtX = "0.0";
            else fmtX = "0";

            if (disLg.Y < 1.0) fmtY = "0.000";
            else if (disLg.Y < 10.0) fmtY = "0.00";
            else if (disLg.Y < 100.0) fmtY = "0.0";
            else fmtY = "0";

            if (disLg.Z < 1) fmtZ = "0.000";
            else if (disLg.Z < 10.0) fmtZ = "0.00";
            else if (disLg.Z < 100.0) fmtZ = "0.0";
            else fmtZ = "0";
        }
        /// <summary>
        /// Builds the layout for the current range and returns false when there is no range or the
        /// plot would be too small to draw. Example: with a text height of 15, up is 15*2+5-2=33,
        /// so the top margin is 16 and the height shrinks by 49, leaving 33 pixels at the bottom
        /// for tick labels and the x caption.
        /// </summary>
        protected virtual bool drawEvrmPrep()
        {
            disLg = disChain.Current;
            if (disLg == null) return false;

            // Runs before the margins are measured because it sets the z caption and can clear the
            // z range, which decides whether a right margin is needed.
            aux_disLg_z();

            valueFmt();

            frmRC = dskRC;
            SizeF szTxt = g.MeasureString("世界爱你", opt.Font);        //text height that is same for all strings
            txtHeight = Convert.ToInt32(szTxt.Height);
            int up = Convert.ToInt32(szTxt.Height * 2 + markLength - 2);
            string txtMax = ((disLg.yFrom + disLg.yTo) * 0.5f).ToString(fmtY);
            // The left margin is measured from this fixed sample label, so its width does not
            // follow the range.
            txtMax = "-00.00";

            SizeF szLft = g.MeasureString(txtMax, opt.Font);              //text widht that is max for all strings
            int left = Convert.ToInt32(szTxt.Height + szLft.Width + markLength);

            int rght = Convert.ToInt32(szTxt.Height);
            // The assignment also records whether the z axis is drawn later in drawScale; without
            // a z range the right margin is one text height.
            if (drawZ = disLg.Z > 0)
            {
                SizeF szRht = g.MeasureString(((disLg.zFrom + disLg.zTo) * 0.8f).ToString(fmtZ), opt.Font);
                rght = Convert.ToInt32(szTxt.Height + szRht.Width + markLength);
            }
            // A y range of zero or less means no left labels, so only room for the rotated caption
            // is kept.
            if (disLg.Y <= 0) left = Convert.ToInt32(szTxt.Height);

            frmRC.X += left;
            frmRC.Y += up / 2;
            frmRC.Width -= left + rght;
            frmRC.Height -= (up + up / 2);

            // Below these sizes the method returns before the scale factors are updated, and Draw
            // stops.
            if (frmRC.Width <= 70 || frmRC.Height <= 50)
                return false;

            g.SmoothingMode = SmoothingMode.AntiAlias;

            fX = frmRC.Width / disLg.X;
            fY = frmRC.Height / disLg.Y;
            fZ = frmRC.Height / disLg.Z;

            return true;
        }
        /// <summary>
        /// Each axis gets a rounded step of about span/count ticks. Ticks are found by stepping
        /// from 0 into the range and then drawing outward both ways until a tick falls outside the
        /// range. Example: xFrom 3.2, xTo 12, step 2 gives a start of 4, then 2 is rejected going
        /// down and 6, 8, 10 and 12 are drawn going up.
        /// </summary>
        protected virtual void drawScale()
        {
            SizeF tSzF;

            float vX = disLg.X / xNum;
            float vY = disLg.Y / yNum;
            float vZ = disLg.Z / zNum;
            adjust_to125(ref vX);
            adjust_to125(ref vY);
            adjust_to125(ref vZ);

            sb.Color = pen.Color = frmColor;
            pen.DashStyle = DashStyle.Solid;
            g.DrawRectangle(pen, frmRC);

            float value = 0;

            #region X轴
            if (vX > 0)
            {   //draw X
                value = 0;
                while (value < disLg.xFrom) value += vX;
                while (value > disLg.xTo) value -= vX;
                float min = value;
                while (drawScaleX(min)) min -= vX;
                min = value + vX;
                while (drawScaleX(min)) min += vX;
                tSzF = g.MeasureString(txtX, opt.Font);
                float top = dskRC.Height - tSzF.Height - 0;
                g.DrawString(txtX, opt.Font, sb, dskRC.Left + (dskRC.Width - tSzF.Width) / 2, dskRC.Top + top);
                tSzF = g.MeasureString(unitX, opt.Font);
                g.DrawString(unitX, opt.Font, sb, dskRC.Right - tSzF.Width - 2, dskRC.Top + top);
            }
            #endregion

            #region Y轴
            if (vY > 0)
            {   //draw left
                value = 0;
                while (value < disLg.yFrom) value += vY;
                while (value > disLg.yTo) value -= vY;
                float min = value;
                while (drawScaleY(min, true)) min -= vY;
                min = value + vY;
                while (drawScaleY(min, true)) min += vY;
                tSzF = g.MeasureString(txtY, opt.Font);
                Matrix matrix = g.Transform;
                // Moves the origin to the left edge at the vertical center and rotates by -90
                // degrees so the caption reads bottom to top; the saved transform is put back
                // afterwards.
                g.TranslateTransform(dskRC.Left, dskRC.Top + (dskRC.Height + tSzF.Width) / 2);
                g.RotateTransform(-90);
                g.DrawString(txtY, opt.Font, sb, new Point(0, 0));
                g.ResetTransform();
                g.Transform = matrix;
                tSzF = g.MeasureString(unitY, opt.Font);
                g.DrawString(unitY, opt.Font, sb, dskRC.Left + 1, dskRC.Top + 1);
            }
            #endregion

            #region Z轴
            if (drawZ && vZ > 0)
            {   //draw right
                value = 0;
                while (value < disLg.zFrom) value += vZ;
                while (value > disLg.zTo) value -= vZ;
                float min = value;
                while (drawScaleZ(min)) min -= vZ;
                min = value + vZ;
                while (drawScaleZ(min)) min += vZ;
                tSzF = g.MeasureString(txtZ, opt.Font);
                Matrix matrix = g.Transform;
                // Same rotation as the y caption, anchored one text height in from the right edge.
                g.TranslateTransform(dskRC.Right - tSzF.Height - 0, dskRC.Top + (dskRC.Height + tSzF.Width) / 2);
                g.RotateTransform(-90);
                g.DrawString(txtZ, opt.Font, sb, new Point(0, 0));
                g.ResetTransform();
                g.Transform = matrix;
                tSzF = g.MeasureString(unitZ, opt.Font);
                g.DrawString(unitZ, opt.Font, sb, dskRC.Right - tSzF.Width - 2, dskRC.Top + 1);
            }
            #endregion
        }
        /// <summary>
        /// Rounds a positive step to 1, 2, 5 or 10 times a power of ten; NaN and non-positive
        /// values are left unchanged, and drawScale then skips that axis. Example: 0.37 scales to
        /// 3.7 with t=0.1, rounds to 5 and gives 0.5; 23.4 becomes 2.34 with t=10 and gives 20.
        /// </summary>
        private void adjust_to125(ref float value)
        {
            if (float.IsNaN(value) || value <= 0) return;
            float t = 1;
            while (value >= 10) { value /= 10; t *= 10; }
            while (value < 1.0) { value *= 10; t /= 10; }
            if (value < 1.5) value = 1;
            else if (value < 3.5) value = 2;
            else if (value < 7.5) value = 5;
            else value = 10;
            value *= t;
        }
        /// <summary>
        /// Draws one x tick, its optional dotted grid line and a centered label under it; returning
        /// false ends the outward walk in drawScale.
        /// </summary>
        private bool drawScaleX(float value)
        {
            if (value < disLg.xFrom - minimal || value > disLg.xTo + minimal) return false;
            PointF off = new PointF(value, 0);
            PointF begin = lgToScr(off, true);
            begin.Y = frmRC.Bottom;
            PointF end = begin;
            end.Y += markLength;
            pen.DashStyle = DashStyle.Solid;
            g.DrawLine(pen, begin, end);
            if (opt.Grid)
            {
                pen.DashStyle = DashStyle.Dot;
                g.DrawLine(pen, begin.X, begin.Y - markLength + 2, begin.X, frmRC.Top + 3);
            }
            PointF pos = end;
            string strValue = value.ToString(fmtX);
            SizeF sf = g.MeasureString(strValue, opt.Font);
            pos.X -= sf.Width / 2;
            g.DrawString(strValue, opt.Font, sb, pos);
            return true;
        }
        /// <summary>
        /// With draw false this only checks whether the value lies in range.
        /// </summary>
        private bool drawScaleY(float value, bool draw)
        {
            if (value < disLg.yFrom - minimal || value > disLg.yTo + minimal) return false;
            if (!draw) return true;
            PointF off = new PointF(0, value);
            PointF begin = lgToScr(off, true);
            begin.X = frmRC.Left;
            PointF end = begin;
            end.X -= markLength;
            pen.DashStyle = DashStyle.Solid;
            g.DrawLine(pen, begin, end);
            if (opt.Grid)
            {
                pen.DashStyle = DashStyle.Dot;
                g.DrawLine(pen, begin.X + markLength - 2, begin.Y, frmRC.Right - 2, begin.Y);
            }
            PointF pos = end;
            string strValue = value.ToString(fmtY);
            SizeF sf = g.MeasureString(strValue, opt.Font);
            // When a y unit is shown, labels within 0.7 text heights of the frame top are skipped,
            // leaving that corner to the unit caption drawn at the top-left.
            if (unitY == "" || (unitY != "" && pos.Y > frmRC.Top + sf.Height * 0.7))
            {
                pos.X -= sf.Width;
                pos.Y -= sf.Height / 2;
                g.DrawString(strValue, opt.Font, sb, pos);
            }
            return true;
        }
        /// <summary>
        /// Like drawScaleY but on the right edge, left-aligned at the tick end, with no grid line.
        /// </summary>
        private bool drawScaleZ(float value)
        {
            if (value < disLg.zFrom - minimal || value > disLg.zTo + minimal) return false;
            PointF off = new PointF(0, value);
            PointF begin = lgToScr(off, false);
            begin.X = frmRC.Right;
            PointF end = begin;
            end.X += markLength;
            pen.DashStyle = DashStyle.Solid;
            g.DrawLine(pen, begin, end);
            PointF pos = end;
            string strValue = value.ToString(fmtZ);
            SizeF sf = g.MeasureString(strValue, opt.Font);
            if (unitZ == "" || (unitZ != "" && pos.Y > frmRC.Top + sf.Height * 0.7))
            {
                pos.Y -= sf.Height / 2;
                g.DrawString(strValue, opt.Font, sb, pos);
            }
            return true;
        }
        #endregion

        #region Mouse
        /// <summary>
        /// Inverse of lgToScr; isXY chooses between the y and the z axis for the second coordinate.
        /// </summary>
        public PointF scrToLg(Point ptScr, bool isXY)
        {
            PointF ptLg = new PointF();
            ptLg.X = disLg.xFrom + (ptScr.X - frmRC.Left) / fX;
            if (isXY)
                ptLg.Y = disLg.yFrom + (frmRC.Bottom - ptScr.Y) / fY;
            else
                ptLg.Y = disLg.zFrom + (frmRC.Bottom - ptScr.Y) / fZ;
            return ptLg;
        }
        /// <summary>
        /// Converts a pixel distance to logical units without any origin, used for pan offsets.
        /// </summary>
        public SizeF scrToLg(Size szScr, bool isXY)
        {
            SizeF szLg = new SizeF();
            szLg.Width = szScr.Width / fX;
            if (isXY)
                szLg.Height = szScr.Height / fY;
            else
                szLg.Height = szScr.Height / fZ;
            return szLg;
        }
        public virtual void MouseClick(object sender, MouseEventArgs e)
        { }
        /// <summary>
        /// Steps back one range in the history unless the cursor is a hand or there is no earlier
        /// entry.
        /// </summary>
        public virtual void MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ctrl.Cursor == Cursors.Hand || !disChain.HasPrev) return;
            disChain.No--;
            ctrl.Invalidate();
        }
        public virtual void MouseEnter(object sender, EventArgs e)
        { }
        public virtual void MouseDown(object sender, MouseEventArgs e)
        {
            ptMsDown = e.Location;
        }
        public virtual void MouseMove(object sender, MouseEventArgs e)
        {
            ptMsMove = e.Location;
            if (showMsLgValue) DrawMsLgValue();
            // Left-drag tracks a normalized rectangle from the press point; it only counts as a
            // zoom once both sides reach 5 pixels, so small jitters do not zoom.
            if (can_move_scale && ptMsDown != Point.Empty && ctrl.Cursor == Cursors.Default && e.Button == MouseButtons.Left)
            {
                rcMsScaling.X = Math.Min(ptMsDown.X, e.X);
                rcMsScaling.Y = Math.Min(ptMsDown.Y, e.Y);
                rcMsScaling.Width = Math.Abs(ptMsDown.X - e.X);
                rcMsScaling.Height = Math.Abs(ptMsDown.Y - e.Y);
                Scaling = rcMsScaling.Width >= 5 && rcMsScaling.Height >= 5;
                ctrl.Invalidate();
            }
            if (can_move_scale && ptMsDown != Point.Empty && ctrl.Cursor == Cursors.Default && e.Button == MouseButtons.Right)
            {
                // The first right-drag move stores the starting range and appends a copy of it;
                // later moves replace that entry with the start offset by the whole drag from the
                // press point, so the offsets are not added up move by move.
                if (!Moving)
                {
                    dlMovingBegin = disChain.Current.Clone();
                    disChain.Append(dlMovingBegin.Clone(), true);
                    Moving = true;
                }
                else
                {
                    // Signs are chosen so the data follows the cursor: dragging right gives a
                    // negative x offset and dragging up a negative y offset.
                    SizeF szOff = scrToLg(new Size(ptMsDown.X - e.X, e.Y - ptMsDown.Y), true);
                    DisLg t = dlMovingBegin.Clone();
                    t.Offset(szOff.Width, szOff.Height);
                    disChain.Replace(t, true);
                    ctrl.Invalidate();
                }
            }
        }
        /// <summary>
        /// A rectangle dragged leftward restores a range from the DisLg* providers, chosen by Alt
        /// or Control alone; any other modifier state uses DisLgCur1st. A rightward one zooms to
        /// the rectangle.
        /// </summary>
        public virtual void MouseUp(object sender, MouseEventArgs e)
        {
            if (Scaling)
            {
                DisLg dl = null;
                if (e.X < ptMsDown.X)					//左上角 - 还原
                {
                    if (Control.ModifierKeys == Keys.Alt) dl = DisLgAll1st();		//整个
                    else if (Control.ModifierKeys == Keys.Control) dl = DisLgAll2nd();     //整个
                    else dl = DisLgCur1st();
                }
                if (e.X > ptMsDown.X)
                {
                    // The screen top-left has the larger y value, so yFrom comes from the bottom
                    // corner and yTo from the top.
                    PointF ptLeftTop = scrToLg(rcMsScaling.Location, true);
                    PointF ptRiterBottom = scrToLg(new Point(rcMsScaling.Right, rcMsScaling.Bottom), true);
                    dl = disChain.Current.Clone();
                    // An axis is only narrowed when the rectangle spans more than 0.1 logical
                    // units in x or more than 1 in y; otherwise it keeps the current range.
                    if (Math.Abs(ptLeftTop.X - ptRiterBottom.X) > 0.1)
                    {
                        dl.xFrom = ptLeftTop.X;
                        dl.xTo = ptRiterBottom.X;
                    }
                    if (Math.Abs(ptRiterBottom.Y - ptLeftTop.Y) > 1)
                    {
                        dl.yFrom = ptRiterBottom.Y;
                        dl.yTo = ptLeftTop.Y;
                    }
                }
                disChain.Append(dl);
            }
            Scaling = Moving = false;
            ctrl.Invalidate();
        }

        /// <summary>
        /// Drops the cached window Graphics and creates a new one only when the control can take
        /// focus.
        /// </summary>
        public void SizeChanged(object sender, EventArgs e)
        {
            if (gCtrl != null)
            {
                gCtrl.Dispose();
                gCtrl = null;
            }
            if (!ctrl.CanFocus) return;
            gCtrl = Graphics.FromHwnd(ctrl.Handle);
            ctrl.Invalidate();
        }

        public void Paint(object sender, PaintEventArgs e)
        {
            Draw(e.Graphics);
        }

        public void Reset_gCtrl()
        {
            if (gCtrl != null)
                gCtrl.Dispose();
            gCtrl = null;
        }
        protected Graphics gCtrl = null;
        public Rectangle rcMsLgV = new Rectangle();
        Bitmap bmpMsLgV = new Bitmap(1, 1);
        public Rectangle rcBmpMsLgV = new Rectangle();
        private StringFormat sfMsLgValue = null;
        string strMsLgV = "";
        /// <summary>
        /// Writes the cursor's logical value straight to the window through gCtrl, outside the
        /// paint cycle, by drawing into an off-screen bitmap and copying it over the top margin. It
        /// returns false and draws nothing when there is no range, the mapping is infinite, or the
        /// text has not changed.
        /// </summary>
        protected virtual bool DrawMsLgValue()
        {
            if (disLg == null)
                return false;
            if (gCtrl == null) gCtrl = Graphics.FromHwnd(ctrl.Handle);
            if (gCtrl == null) return false;
            if (sfMsLgValue == null)
            {
                sfMsLgValue = new StringFormat();
                sfMsLgValue.Alignment = StringAlignment.Far;
                sfMsLgValue.LineAlignment = StringAlignment.Center;
                sfMsLgValue.FormatFlags |= StringFormatFlags.NoWrap;
            }
            PointF ptLg = scrToLg(ptMsMove, true);          //高亮区域重绘
            if (float.IsInfinity(ptLg.X) || float.IsInfinity(ptLg.Y))
                return false;
            // Outside the plot the text is empty, which clears the readout once.
            string strMessage = !frmRC.Contains(ptMsMove) ? "" : (ptLg.Y.ToString(fmtY) + " " + unitY + ", " + ptLg.X.ToString(fmtX) + " " + unitX);
            adjust_msinfo(ref strMessage);
            if (strMessage == strMsLgV)
                return false;
            SizeF szMessage = gCtrl.MeasureString(strMessage, opt.Font);
            // The readout box is 220 pixels wide, as tall as the top margin, and sits 80 pixels
            // left of the right edge.
            rcMsLgV.Size = new Size(220, frmRC.Top);
            rcMsLgV.X = dskRC.Right - rcMsLgV.Width - 80;
            if (rcMsLgV.Width != bmpMsLgV.Width || rcMsLgV.Height != bmpMsLgV.Height)
            {
                if (bmpMsLgV != null) bmpMsLgV.Dispose();
                bmpMsLgV = new Bitmap(rcMsLgV.Width, rcMsLgV.Height);
            }
            Graphics g = Graphics.FromImage(bmpMsLgV);
            sb.Color = opt.BackColor;
            rcBmpMsLgV.Width = rcMsLgV.Width;
            rcBmpMsLgV.Height = rcMsLgV.Height;
            g.FillRectangle(sb, rcBmpMsLgV);
            sb.Color = frmColor;
            // The text is stored here so the next full Draw repaints the same readout.
            g.DrawString(strMsLgV = strMessage, opt.Font, sb, rcBmpMsLgV, sfMsLgValue);
            g.Dispose();
            try
            {
                gCtrl.DrawImage(bmpMsLgV, rcMsLgV.Location);
            }
            catch
            {
                Reset_gCtrl();
            }
            return true;
        }
        protected virtual void adjust_msinfo(ref string message)
        {
        }

        #endregion

        #region DisLg
        /// <summary>
        /// Range providers used when a zoom rectangle is dragged leftward; this base class returns
        /// null from all of them.
        /// </summary>
        public virtual DisLg DisLgCur1st()
        {
            return null;
        }
        public virtual DisLg DisLgCur2nd()
        {
            return null;
        }
        public virtual DisLg DisLgAll1st()
        {
            return null;
        }
        public virtual DisLg DisLgAll2nd()
        {
            return null;
        }
        #endregion

        #region EXTEND
        /// <summary>
        /// Draws in screen coordinates with the shared pen; any drawing exception is ignored.
        /// </summary>
        public void DrawLines(Color color, PointF[] pts, DashStyle style)
        {
            if (pts == null || pts.Length < 2) return;
            pen.Color = color;
            pen.DashStyle = style;
            try
            {
                g.DrawLines(pen, pts);
            }
            catch
            { }
        }
        /// <summary>
        /// Converts the points to the screen in place, so the caller's array holds screen
        /// coordinates afterwards.
        /// </summary>
        public void DrawLines2(Color color, PointF[] pts, DashStyle style)
        {
            if (pts == null || pts.Length < 2) return;
            for (int i = 0; i < pts.Length; i++) pts[i] = lgToScr(pts[i], true);
            DrawLines(color, pts, style);
        }
        HatchBrush hb = new HatchBrush(HatchStyle.Percent20, Color.Red, Color.White);
        /// <summary>
        /// Fills screen-space points with a 20 percent hatch; the brush is only recreated when the
        /// color or the background changes.
        /// </summary>
        public void DrawShadow(Color color, PointF[] pts)
        {
            if (hb.ForegroundColor != color || hb.BackgroundColor != opt.BackColor)
            {
                hb.Dispose();
                hb = new HatchBrush(HatchStyle.Percent20, color, opt.BackColor);
            }
            g.FillPolygon(hb, pts);
        }
        public void DrawLine(Color color, DashStyle style, PointF pt1, PointF pt2)
        {
            pen.Color = color;
            pen.DashStyle = style;
            g.DrawLine(pen, lgToScr(pt1, true), lgToScr(pt2, true));
        }
        /// <summary>
        /// 绘制标记
        /// </summary>
        /// <param name="positive">值是正值</param>
        /// <param name="lg"></param>
        /// <param name="color"></param>
        /// <param name="style">-1高于全峰 0低于基线 1低于全峰 2十字横线</param>
        /// <returns>实际标记位置</returns>
        public PointF DrawMark(bool positive, PointF lg, Color color, int style)
        {
            const int n = 5;
            PointF btm = lgToScr(lg, true);
            PointF top = btm;
            if (style == -1)
                if (positive) top.Y -= n; else top.Y += n;
            if (style == 1)
                if (positive) top.Y += n; else top.Y -= n;
            if (style == 0)
                if (positive) top.Y -= n; else top.Y += n;

            pen.Color = color;
            pen.DashStyle = DashStyle.Solid;
            // Style 2 draws one diagonal, then moves the ends so the final line draws the other
            // diagonal, giving a small cross. In print mode it skips this and draws a zero-length
            // line.
            if (ctrl != null && style == 2)     //主动谱图上用, 报告上不用
            {
                btm.X -= 2;
                btm.Y -= 2;
                top.X += 2;
                top.Y += 2;
                g.DrawLine(pen, btm, top);
                btm.Y += 4;
                top.Y -= 4;
            }
            if (style == 4)
            {
                btm.X -= 4;
                btm.Y -= 4;
                g.DrawEllipse(pen, btm.X, btm.Y, 8, 8);
                return btm;
            }
            // Style 5 starts from a zero-length mark and becomes a dotted vertical line from 20
            // pixels above the point to 20 below.
            if (style == 5)
            {
                pen.DashStyle = DashStyle.Dot;
                const int m = 20;
                btm.Y -= m;
                top.Y += m;
            }
            if (style == 6)
            {
                pen.DashStyle = DashStyle.Dot;
                const int m = 10;
                btm.X -= m;
                btm.Y -= m;
                g.DrawEllipse(pen, btm.X, btm.Y, m + m, m + m);
                return btm;
            }
            if (style == 7)
            {
                const int m = 10;
                btm.X -= m;
                btm.Y -= m;
                g.DrawEllipse(pen, btm.X, btm.Y, m + m, m + m);
                return btm;
            }
            g.DrawLine(pen, btm, top);
            return top;
        }
        /// <summary>
        /// Draws a label at pos and moves pos past it so labels can be stacked: horizontally it is
        /// centered on pos.X and grows up or down by the text height minus 2, and vertically it is
        /// rotated and grows by the text width minus 2. It always returns true.
        /// </summary>
        public bool DrawString(string text, ref PointF pos, Color color, bool top, bool horz)
        {
            float p = pos.X;
            SizeF sz = g.MeasureString(text, opt.Font);
            float u = sz.Height - 2;
            sb.Color = color;
            Matrix matrix = null;
            if (horz)
            {
                pos.X -= sz.Width / 2 - 1;
                if (top) pos.Y -= u;
            }
            else
            {
                matrix = g.Transform;
                g.TranslateTransform(pos.X, pos.Y);
                g.RotateTransform(-90);
                // After rotating by -90 degrees, local x points up the screen, so with top the
                // text starts 2 pixels below pos and runs upward; otherwise it ends 2 pixels above
                // pos and hangs below. The -u/2 offset centers it across pos.X.
                PointF ptZero = new PointF(-2, -u / 2);
                if (!top) ptZero.X = 2 - sz.Width;
                g.DrawString(text, opt.Font, sb, ptZero);
            }
            if (horz)
            {
                if (horz) g.DrawString(text, opt.Font, sb, pos);
                if (!top) pos.Y += u;
                pos.X = p;
            }
            else
            {
                g.ResetTransform();
                g.Transform = matrix;
                u = sz.Width - 2;
                pos.Y += top ? -u : u;
            }
            return true;
        }
        public RectangleF DrawString(string text, PointF center, Color color)
        {
            RectangleF rcText = new RectangleF();
            rcText.Size = g.MeasureString(text, opt.Font);
            sb.Color = color;
            if (sf == null)
                sf = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            rcText.X = center.X - rcText.Size.Width / 2;
            rcText.Y = center.Y - rcText.Size.Height / 2;
            g.DrawString(text, opt.Font, sb, rcText, sf);
            return rcText;
        }
        /// <summary>
        /// Draws black text whose bottom edge sits on the given y.
        /// </summary>
        public void DrawString(string text, float x, float bottom)
        {
            SizeF sz = g.MeasureString(text, opt.Font);
            sb.Color = Color.Black;
            g.DrawString(text, opt.Font, sb, x, bottom - sz.Height);
        }
        public void DrawStringL(string text, PointF pos, Color color)
        {
            sb.Color = color;
            g.DrawString(text, opt.Font, sb, pos);
        }
        public void FillPolygon(Color color, PointF[] points)
        {
            sb.Color = color;
            g.FillPolygon(sb, points);
        }
        public void FillRectangles(Color color, params RectangleF[] rcs)
        {
            sb.Color = color;
            g.FillRectangles(sb, rcs);
        }
        public void DrawRectangles(Color color, params RectangleF[] rcs)
        {
            pen.Color = color;
            g.DrawRectangles(pen, rcs);
        }
        public void DrawParallel(Parallel parallel, PointF offset)
        {
            // Casting to object compares the reference directly, so any overloaded equality on
            // Parallel is not used.
            if ((object)parallel == null) return;
            // Each corner is shifted by the logical offset before mapping, and only the upper and
            // lower edges are drawn.
            PointF p1 = parallel.UL;
            p1.X += offset.X;
            p1.Y += offset.Y;
            PointF s1 = lgToScr(p1, true);

            p1 = parallel.UR;
            p1.X += offset.X;
            p1.Y += offset.Y;
            PointF s2 = lgToScr(p1, true);

            p1 = parallel.DL;
            p1.X += offset.X;
            p1.Y += offset.Y;
            PointF s3 = lgToScr(p1, true);

            p1 = parallel.DR;
            p1.X += offset.X;
            p1.Y += offset.Y;
            PointF s4 = lgToScr(p1, true);

            pen.DashStyle = DashStyle.DashDotDot;
            g.DrawLine(pen, s1, s2);
            g.DrawLine(pen, s3, s4);
        }
        public void DrawArrow(DisArrow arrow)
        {
            // The arrow cap is reset afterwards because the pen is shared with every other helper.
            pen.EndCap = LineCap.ArrowAnchor;
            pen.DashStyle = DashStyle.DashDotDot;
            g.DrawLine(pen, arrow.ScrStart, arrow.ScrEnd);
            pen.EndCap = LineCap.Flat;
        }
        #endregion

        StringFormat sf = null;
        /// <summary>
        /// Called on each layout pass: None clears the auxiliary range, and every other style sets
        /// the z caption and unit drawn on the right axis.
        /// </summary>
        protected virtual void aux_disLg_z()
        {
            switch (auxStyle)
            {
                case AuxStyle.None:
                    disLg.zFrom = disLg.zTo = 0;
                    break;
                case AuxStyle.icGradient:
                    txtZ = "Gradient";
                    unitZ = "[%]";
                    break;
                case AuxStyle.icFlowRate:
                    txtZ = "Flow Rate";
                    unitZ = "[mL/min]";
                    break;
                case AuxStyle.icProgTemp:
                    txtZ = "Program Temperature";
                    unitZ = "[℃]";
                    break;
                case AuxStyle.icProgWave:
                    txtZ = "Program Wave";
                    unitZ = "[nm]";
                    break;
                case AuxStyle.Pressure:
                    txtZ = "Pressure";
                    unitZ = "[MPa]";
                    break;
                case AuxStyle.FlowRate:
                    txtZ = "FlowRate";
                    unitZ = "[mL/min]";
                    break;
                case AuxStyle.Temperature:
                    txtZ = "Temperature";
                    unitZ = "[℃]";
                    break;
            }
        }
        public AuxStyle auxStyle = AuxStyle.None;
    }

}
