/*
 * Draws a pan-and-zoom preview of curves and text notes in a PictureBox that it creates inside the
 * given form. Each paint first sets a scale-and-translate transform from the zoom and origin
 * fields. It then sends the parent a synchronous WM_FICBOX_PAINT message tagged with the message
 * flag, so the parent can replace Curves and TextNotes. Finally it hands zoom-adjusted copies of
 * the curves to DrawingPlotter. Mouse drags pan the origin, the wheel handler zooms about the
 * cursor, and a double click restores the first view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using CydaRio.AxisModule;
using CydaRio.ImportStructureProject;
using Autodesk.Revit.UI;
using Assist;

namespace CydaRio.ColumnModule.Utils
{
    public class Previewer
    {
        #region Fields
        /// <summary>
        /// Win32 keeps message numbers from 0x0400 upward for messages an application defines
        /// itself.
        /// </summary>
        public const int USER = 0x0400;
        // 窗体消息，可用于更新选择预览信息
        public const int WM_FICBOX_PAINT = USER + 101;
        /// <summary>
        /// Passed as wParam of each paint message, so the parent can tell which previewer is
        /// painting.
        /// </summary>
        private uint m_MessageFlag;
        private System.Windows.Forms.PictureBox m_PictureBoxView;

        private List<CurveInfo> m_Curves = new List<CurveInfo>();
        private List<TextNoteInfo> m_TextNotes = new List<TextNoteInfo>();
        // 图纸缩放增量
        private float m_ZoomDelta;
        // 鼠标按下标识
        private bool m_MouseDown = false;
        // 图纸原点
        private float m_OriginX;
        private float m_OriginY;
        // 鼠标按下时坐标
        private System.Drawing.Point m_PtDown = System.Drawing.Point.Empty;
        // 鼠标放开时坐标
        private System.Drawing.Point m_PtUp = System.Drawing.Point.Empty;
        #endregion

        #region Method - Constructors, Destructor, Finalize
        public Previewer(
          System.Windows.Forms.Form parent,
          int left,
          int top,
          int width,
          int height,
          uint messageFlag)
        {
            m_PictureBoxView = new System.Windows.Forms.PictureBox();
            m_PictureBoxView.BackColor = System.Drawing.Color.White;
            m_PictureBoxView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_PictureBoxView.Location = new System.Drawing.Point(left, top);
            m_PictureBoxView.Size = new System.Drawing.Size(width, height);
            m_PictureBoxView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            m_PictureBoxView.TabStop = false;
            m_PictureBoxView.Parent = parent;
            // Wire up event handler for paint
            m_PictureBoxView.Paint += PictureBox_Paint;
            // Wire up event handler for mouse event
            m_PictureBoxView.MouseDoubleClick += PictureBox_MouseDoubleClick;
            m_PictureBoxView.MouseDown += PictureBox_MouseDown;
            m_PictureBoxView.MouseEnter += PictureBox_MouseEnter;
            m_PictureBoxView.MouseLeave += PictureBox_MouseLeave;
            m_PictureBoxView.MouseMove += PictureBox_MouseMove;
            m_PictureBoxView.MouseUp += PictureBox_MouseUp;

            m_MessageFlag = messageFlag;
            // Runs after Size is set, because it centres the origin from the box's size.
            InitData();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Curves
        /// </summary>
        public List<CurveInfo> Curves
        {
            set
            {
                // Null is ignored and the old list is kept. The caller's own list is stored;
                // Paint draws from adjusted copies and leaves its entries unchanged.
                if (value != null)
                {
                    m_Curves = value;
                }
            }
        }
        public List<TextNoteInfo> TextNotes
        {
            set
            {
                if (value != null)
                {
                    m_TextNotes = value;
                }
            }
        }
        #endregion

        #region Method - SendMessage By Win API
        /// <summary>
        /// Win32 SendMessage blocks until the parent's window procedure has handled the message, so
        /// Paint draws any data the parent set in response.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern int SendMessage(IntPtr hwnd, int wMsg,
          IntPtr wParam, IntPtr lParam);
        #endregion

        #region Method - Picture Dispose, Get, Set and Conversion, Change, Undo, Save, Drawing Preview
        /// <summary>
        /// 鼠标滚轮控制图纸的缩放
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void MouseWheel(object sender, MouseEventArgs e)
        {
            // 保证预览框聚焦的情况下执行缩放操作
            if (m_PictureBoxView.Focused)
            {
                // 若已到达缩放极限之外，则不继续执行缩放操作
                // 缩放倍率
                float MAX_ZOOM_VALUE = 5.0f;
                // The constructor does not attach this handler, so it runs only when an owner
                // hooks it to a wheel event. Limits are checked before the step, so one notch can
                // carry zoom slightly past 5 or below 0.2. The next notch in the same direction is
                // then refused.
                float curZoom = GetZoom();
                if (Geometry.Lessthan_Or_Equal(curZoom, 1 / MAX_ZOOM_VALUE) && e.Delta < 0)
                {
                    return;
                }
                else if (Geometry.Greaterthan_Or_Equal(curZoom, MAX_ZOOM_VALUE) && e.Delta > 0)
                {
                    return;
                }

                // 计算缩放值增量
                m_ZoomDelta += e.Delta;
                // Example: box width 400 and one notch of +120 add 120/400/5 = 0.06, so zoom goes
                // from 1 to 1.06 and dDelta is 0.06.
                float dZoom = GetZoom();
                float dDelta = (dZoom - curZoom) / curZoom;

                // 调整图纸原点坐标：以定位点为原点缩放
                System.Drawing.Point ptZoomPoint = new System.Drawing.Point(e.X - m_PictureBoxView.Left,
                                              e.Y - m_PictureBoxView.Top);
                // Scaling the origin's offset from the cursor by the relative zoom change keeps
                // the drawing point under the cursor in place. Example: origin 200, cursor 100,
                // dDelta 0.06 give origin 206, and the drawing point at -100 maps to 206 - 106 =
                // 100 again. e.X and e.Y are taken as parent coordinates, since the box's Left and
                // Top are subtracted.
                float dx = m_OriginX - ptZoomPoint.X;
                float dy = m_OriginY - ptZoomPoint.Y;
                m_OriginX += dx * dDelta;
                m_OriginY += dy * dDelta;

                // 更新窗体
                m_PictureBoxView.Parent.Refresh();
            }
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            m_ZoomDelta = 0.0f;
            m_MouseDown = false;
            m_PtDown = System.Drawing.Point.Empty;
            m_PtUp = System.Drawing.Point.Empty;
            // 初始化原点
            System.Drawing.Size size = m_PictureBoxView.Size;
            // These are integer halves of the box size, so a width of 201 puts the origin at 100.
            m_OriginX = size.Width / 2;
            m_OriginY = size.Height / 2;
        }
        /// <summary>
        /// 根据缩放值增量获取缩放值
        /// </summary>
        /// <returns></returns>
        private float GetZoom()
        {
            System.Drawing.Size size = m_PictureBoxView.Size;
            float ZOOM_FACTOR = 5;
            // Zoom is linear in the accumulated wheel delta: a delta of zero gives 1. Example:
            // with width 400, a delta of -1600 gives the 0.2 floor.
            float diffWheelValue = m_ZoomDelta / size.Width / ZOOM_FACTOR;
            return 1 + diffWheelValue;
        }

        /// <summary>
        /// 实现图纸画图操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PictureBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // 设置原点及图纸缩放
            System.Drawing.Size size = m_PictureBoxView.Size;
            float zoom = GetZoom();
            // Drawing coordinates are multiplied by zoom and then shifted by the origin, so the
            // drawing's (0,0) appears at the origin in box pixels.
            e.Graphics.Transform =
              new System.Drawing.Drawing2D.Matrix(zoom, 0, 0, zoom, m_OriginX, m_OriginY);
            // 更新图纸数据
            SendMessage(
              m_PictureBoxView.Parent.Handle,
              WM_FICBOX_PAINT,
              new System.IntPtr(m_MessageFlag),
              System.IntPtr.Zero);

            // 矫正线条宽度
            List<CurveInfo> zoomedCurves = new List<CurveInfo>();
            // Widths are divided by zoom because the transform multiplies them back, so strokes
            // keep their on-screen thickness at any zoom.
            for (int i = 0; i < m_Curves.Count; i++)
            {
                CurveInfo curveInfo = m_Curves[i];
                zoomedCurves.Add(new CurveInfo(curveInfo.CurveObj, curveInfo.Color, curveInfo.LineWidth / zoom, curveInfo.Scaled));
            }

            // 执行绘制操作
            DrawingPlotter dp = new DrawingPlotter(m_PictureBoxView, e.Graphics, zoomedCurves, m_TextNotes);
            dp.Draw();
            
        }

        /// <summary>
        /// Mouse enter handler for picture box view
        /// </summary>
        private void PictureBox_MouseEnter(object sender, System.EventArgs e)
        {
            // 保证预览框聚焦以获得鼠标滚轮消息
            m_PictureBoxView.Focus();
        }

        /// <summary>
        /// Clearing ActiveControl takes focus from the box, so the wheel handler's Focused check
        /// stops zooming once the pointer leaves. The parent must be a Form, or the cast yields
        /// null and this line throws.
        /// </summary>
        private void PictureBox_MouseLeave(object sender, System.EventArgs e)
        {
            (m_PictureBoxView.Parent as System.Windows.Forms.Form).ActiveControl = null;
        }

        private void PictureBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_PtDown = new System.Drawing.Point(e.X, e.Y);
            m_MouseDown = true;
            // 鼠标捕获
            m_PictureBoxView.Capture = true;
        }

        private void PictureBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // m_PtUp stays Empty until the pointer moves after a press, so a click without
            // movement does not pan. Since Empty is (0,0), a drag whose last clipped point is
            // exactly (0,0) does not pan either.
            if (!m_PtUp.IsEmpty)
            {
                // The pan uses the drag vector in box pixels, without scaling by zoom, so the
                // drawing moves by exactly the pointer's travel.
                m_OriginX += m_PtUp.X - m_PtDown.X;
                m_OriginY += m_PtUp.Y - m_PtDown.Y;
            }
            // 重置标识
            m_PtUp = System.Drawing.Point.Empty;
            m_MouseDown = false;
            // 释放鼠标
            m_PictureBoxView.Capture = false;

            m_PictureBoxView.Parent.Refresh();
        }

        private void PictureBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // 鼠标按下的情况执行操作
            if (m_MouseDown)
            {
                System.Drawing.Point ptEnd = System.Drawing.Point.Empty;
                // DrawReversibleLine inverts screen pixels, so drawing the previous rubber-band
                // line a second time erases it before the new one appears.
                if (m_PtUp != System.Drawing.Point.Empty)
                {
                    ptEnd = (sender as System.Windows.Forms.PictureBox).PointToScreen(m_PtUp);
                    System.Windows.Forms.ControlPaint.DrawReversibleLine((sender as System.Windows.Forms.PictureBox).PointToScreen(m_PtDown), ptEnd, System.Drawing.Color.Black);
                }

                // The end point is clipped to the box edge, so the rubber band stays within the
                // preview.
                System.Drawing.Point ptCurrent = FormatPoint(new System.Drawing.Point(e.X, e.Y));
                m_PtUp = ptCurrent;

                ptEnd = (sender as System.Windows.Forms.PictureBox).PointToScreen(m_PtUp);
                System.Windows.Forms.ControlPaint.DrawReversibleLine((sender as System.Windows.Forms.PictureBox).PointToScreen(m_PtDown), ptEnd, System.Drawing.Color.Black);
            }
        }

        private void PictureBox_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Resets zoom, pan and drag state to the first, centred view.
            InitData();
        }
        /// <summary>
        /// 格式化点：将点限定至预览框边界
        /// </summary>
        /// <param name="ptCurrent"></param>
        /// <returns></returns>
        private System.Drawing.Point FormatPoint(System.Drawing.Point ptCurrent)
        {
            // The clip rectangle runs from (-2,-2) to (Width-4, Height-4). The segment from the
            // press point to the current point is tested against the top, right, bottom and left
            // edges in that order, and the first crossing wins. A point inside the box crosses no
            // edge and is returned as it is. Example: box 204×204, press (50,50), current
            // (50,300): the bottom edge y = 200 is crossed at (50,200).
            int borderWidth = 2;
            int width = m_PictureBoxView.Width - 2 * borderWidth;
            int height = m_PictureBoxView.Height - 2 * borderWidth;
            System.Drawing.Point ptLeftTop = new System.Drawing.Point(-borderWidth, -borderWidth);
            System.Drawing.Point ptRightTop = new System.Drawing.Point(width, -borderWidth);
            System.Drawing.Point ptRightBottom = new System.Drawing.Point(width, height);
            System.Drawing.Point ptLeftBottom = new System.Drawing.Point(-borderWidth, height);
            System.Drawing.Point ptIntersect = System.Drawing.Point.Empty;

            if (Intersect2Line(m_PtDown, ptCurrent, ptLeftTop, ptRightTop, ref ptIntersect))
            {
                return ptIntersect;
            }
            else if (Intersect2Line(m_PtDown, ptCurrent, ptRightTop, ptRightBottom, ref ptIntersect))
            {
                return ptIntersect;
            }
            else if (Intersect2Line(m_PtDown, ptCurrent, ptRightBottom, ptLeftBottom, ref ptIntersect))
            {
                return ptIntersect;
            }
            else if (Intersect2Line(m_PtDown, ptCurrent, ptLeftBottom, ptLeftTop, ref ptIntersect))
            {
                return ptIntersect;
            }

            return ptCurrent;
        }

        /// <summary>
        /// 已知2点确定直线，判断另外两点确定的直线是否相交，如相交返回交点
        /// </summary>
        /// <param name="ptS1"></param>
        /// <param name="ptE1"></param>
        /// <param name="ptS2"></param>
        /// <param name="ptE2"></param>
        /// <param name="ptInter"></param>
        /// <returns></returns>
        private bool Intersect2Line(System.Drawing.Point ptS1,
                                    System.Drawing.Point ptE1,
                                    System.Drawing.Point ptS2,
                                    System.Drawing.Point ptE2,
                                    ref System.Drawing.Point ptInter)
        {
            Line line1 = null;
            Line line2 = null;

            #region 直线相交算法实现
            try
            {
                // The integer points become Revit lines in the z = 0 plane, so Revit's curve
                // intersection finds the crossing.
                line1 = Line.get_Bound(new XYZ(ptS1.X, ptS1.Y, 0), new XYZ(ptE1.X, ptE1.Y, 0));
                line2 = Line.get_Bound(new XYZ(ptS2.X, ptS2.Y, 0), new XYZ(ptE2.X, ptE2.Y, 0));
            }
            catch (System.Exception)
            {
                //线段长度为零会抛出异常，所以在捕获到异常时返回false
                return false;
            }
            IntersectionResultArray results;
            SetComparisonResult result = line1.Intersect(line2, out results);
            // Overlap with at least one result means the two bounded segments cross. The point is
            // truncated toward zero to whole pixels.
            if (result == SetComparisonResult.Overlap && results.Size > 0)
            {
                XYZ pt = results.get_Item(0).XYZPoint;
                ptInter = new System.Drawing.Point((int)pt.X, (int)pt.Y);
                return true;
            }
            return false;
            #endregion
        }
        #endregion
    }
}
