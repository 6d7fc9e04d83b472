/*
 * Hosts a PictureBox on a parent form that draws the held curves and text notes through
 * DrawingPlotter under a zoom-and-pan transform. Zoom is derived from the accumulated wheel delta;
 * pan is the m_OriginX/m_OriginY translation. Wheel zoom moves the origin so the point under the
 * cursor stays put, and a mouse drag shifts it by the drag vector. Each paint first sends
 * WM_FICBOX_PAINT with the message flag to the parent. MouseWheel is not hooked here, so the
 * owning form attaches it; double-click resets the view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using System.Drawing;
using System.Runtime.InteropServices;
using CydaRio.Ramp.Utils;
using Point = System.Drawing.Point;
using Color = System.Drawing.Color;

namespace CydaRio.Ramp
{
    public class Previewer
    {
        [DllImport("User32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Matches WM_USER (0x0400), the start of the range for private window messages.
        /// </summary>
        public const int USER = 1024;
        /// <summary>
        ///  图片盒外框的重绘自定义消息
        /// </summary>
        public const int WM_FICBOX_PAINT = USER + 101;

        /// <summary>
        /// Passed unchanged as wParam of every WM_FICBOX_PAINT sent to the parent.
        /// </summary>
        private uint m_MessageFlag;
        private PictureBox m_PictureBoxView;
        /// <summary>
        /// 缩放倍数
        /// </summary>
        private float m_ZoomDelta;
        /// <summary>
        /// 鼠标左键是否按下
        /// </summary>
        private bool m_MouseDown;
        /// <summary>
        /// The origin is the pixel position where drawing coordinate (0,0) lands. InitData sets it
        /// to the control's center; wheel zoom and drag-release move it.
        /// </summary>
        private float m_OriginX;
        private float m_OriginY;
        private List<CurveInfo> m_Curves = new List<CurveInfo>();
        private List<TextNoteInfo> m_TextNotes = new List<TextNoteInfo>();
        /// <summary>
        /// 鼠标左键的按下点
        /// </summary>
        private Point m_PtDown = Point.Empty;
        /// <summary>
        /// 当前鼠标位置点(既可以为鼠标抬起后的点，也可以为鼠标移动过程中的点)
        /// </summary>
        private Point m_PtUp = Point.Empty;

        /// <summary>
        /// Null is ignored, so painting never sees a null list. The caller's list is held, not
        /// copied; painting draws from copies and leaves its entries unchanged.
        /// </summary>
        public List<CurveInfo> Curves
        {
            set { if (null != value) m_Curves = value; }
        }
        public List<TextNoteInfo> TextNotes
        {
            // Same rule as Curves: null is ignored and the list is held, not copied.
            set { if (null != value) m_TextNotes = value; }
        }

        /// <summary>
        /// The box's size must be set before InitData, because InitData centers the origin from
        /// that size.
        /// </summary>
        public Previewer(Form parent, int left, int top, int width, int height, uint messageFlag)
        {
            m_PictureBoxView = new PictureBox();
            m_PictureBoxView.BackColor = Color.White;
            m_PictureBoxView.BorderStyle = BorderStyle.Fixed3D;
            m_PictureBoxView.Location = new Point(left, top);
            m_PictureBoxView.Size = new Size(width, height);
            m_PictureBoxView.SizeMode = PictureBoxSizeMode.AutoSize;
            m_PictureBoxView.TabStop = false;
            // Parent须在Paint事件之前设置，避免Parent_Paint中的重绘自定义消息无效
            m_PictureBoxView.Parent = parent;
            m_PictureBoxView.Paint += new PaintEventHandler(PictureBox_Paint);
            m_PictureBoxView.MouseDoubleClick += new MouseEventHandler(PictureBox_MouseDoubleClick);
            m_PictureBoxView.MouseDown += new MouseEventHandler(PictureBox_MouseDown);
            m_PictureBoxView.MouseEnter += new EventHandler(PictureBox_MouseEnter);
            m_PictureBoxView.MouseLeave += new EventHandler(PictureBox_MouseLeave);
            m_PictureBoxView.MouseMove += new MouseEventHandler(PictureBox_MouseMove);
            m_PictureBoxView.MouseUp += new MouseEventHandler(PictureBox_MouseUp);
            
            m_MessageFlag = messageFlag;
            InitData();
        }

        /// <summary>
        /// Changes zoom by the wheel delta and keeps the point under the cursor fixed. It acts only
        /// while the box has focus, which MouseEnter grants.
        /// </summary>
        public void MouseWheel(object sender, MouseEventArgs e)
        {
            if (m_PictureBoxView.Focused)
            {
                float maxZoom = 5f;

                float currZoom = GetZoom();
                // Zooming out stops once zoom is at or below 0.2, and zooming in once it is at or
                // above 5. A single step taken just inside a limit can still pass it, e.g. 4.99
                // rising to about 5.04.
                if (Geometry.Lessthan_Or_Equal(currZoom, 1f / maxZoom) && e.Delta < 0)
                    return;
                if (Geometry.Greaterthan_Or_Equal(currZoom, maxZoom) && e.Delta > 0)
                    return;

                m_ZoomDelta += e.Delta;
                float afterZoom = GetZoom();
                // Relative zoom change. For width 500, one +120 notch from delta 0 gives zoom 1 +
                // (120/500)/5 = 1.048, so deltaValue is 0.048.
                float deltaValue = (afterZoom - currZoom) / currZoom;

                // Subtracting the box's Left/Top treats e as being in the parent's client
                // coordinates.
                Point mouse = new Point(e.X - m_PictureBoxView.Left, e.Y - m_PictureBoxView.Top);
                float deltaX = m_OriginX - mouse.X;
                float deltaY = m_OriginY - mouse.Y;
                // Moving the origin away from the mouse by deltaValue times its offset keeps the
                // mouse point fixed. origin + (origin − mouse)·(z′−z)/z + z′·(mouse − origin)/z
                // equals mouse.
                m_OriginX += deltaX * deltaValue;
                m_OriginY += deltaY * deltaValue;

                // Refreshing the parent repaints the box and whatever the parent draws around it.
                m_PictureBoxView.Parent.Refresh();
            }
        }

        /// <summary>
        /// Resets zoom to 1, clears drag state and recenters the origin using integer division; a
        /// width of 301 gives an X of 150.
        /// </summary>
        private void InitData()
        {
            m_ZoomDelta = 0;
            m_MouseDown = false;
            m_PtDown = Point.Empty;
            m_PtUp = Point.Empty;

            Size sizeControl = m_PictureBoxView.Size;
            m_OriginX = sizeControl.Width / 2;
            m_OriginY = sizeControl.Height / 2;
        }

        /// <summary>
        /// zoom = 1 + (delta / width) / 5. With width 400, a delta of 600 gives 1.3 and a delta of
        /// −1600 gives 0.2.
        /// </summary>
        private float GetZoom()
        {
            Size sizeControl = m_PictureBoxView.Size;

            float maxZoomRatio = 5.0f;
            float zoomRatio = (m_ZoomDelta / sizeControl.Width) / maxZoomRatio;
            return 1.0f + zoomRatio;
        }

        private void PictureBox_Paint(object sender, PaintEventArgs e)
        {
            Size sizeControl = m_PictureBoxView.Size;
            float zoom = GetZoom();

            // The matrix maps a drawing point (x, y) to (zoom·x + m_OriginX, zoom·y + m_OriginY).
            e.Graphics.Transform = new System.Drawing.Drawing2D.Matrix(zoom, 0, 0, zoom, m_OriginX, m_OriginY);

            // 重绘指定的自定义消息
            SendMessage(m_PictureBoxView.Parent.Handle, WM_FICBOX_PAINT, new IntPtr(m_MessageFlag), IntPtr.Zero);

            // 因为之前对画布进行了比例变换，所以直线的线宽也会按比例缩放，现在需要先反向变换一下
            List<CurveInfo> zoomedCurves = new List<CurveInfo>();
            for (int i = 0; i < m_Curves.Count; ++i)
            {
                CurveInfo ci = m_Curves[i];
                // Dividing by zoom offsets the matrix scale, so lines keep about the same
                // on-screen width. The copies leave m_Curves unchanged.
                zoomedCurves.Add(new CurveInfo(ci.CurveObj, ci.Color, ci.LineWidth / zoom));
            }
            // The plotter draws the width-adjusted copies; text notes are passed as held, with no
            // width adjustment.
            DrawingPlotter plotter = new DrawingPlotter(m_PictureBoxView, e.Graphics, zoomedCurves, m_TextNotes);
            plotter.Draw();
        }

        /// <summary>
        /// Focus is what MouseWheel checks, so entering the box is what enables wheel zoom.
        /// </summary>
        private void PictureBox_MouseEnter(object sender, EventArgs e)
        {
            m_PictureBoxView.Focus();
        }
        /// <summary>
        /// Clearing the form's active control takes focus off the box, so wheel zoom stops outside
        /// it. The cast relies on the parent being a Form.
        /// </summary>
        private void PictureBox_MouseLeave(object sender, System.EventArgs e)
        {
            ((Form)m_PictureBoxView.Parent).ActiveControl = null;
        }
        /// <summary>
        /// Any mouse button starts a drag. Capture keeps move and up events coming while the
        /// pointer is outside the box.
        /// </summary>
        private void PictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            m_PtDown = new Point(e.X, e.Y);
            m_MouseDown = true;
            m_PictureBoxView.Capture = true;
        }
        /// <summary>
        /// The pan is applied only if a move was recorded. A press moved from (100,100) to (130,90)
        /// shifts the origin by (+30, −10); a click without movement changes nothing.
        /// </summary>
        private void PictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            // 记录鼠标左键拖动的值
            if (!m_PtUp.IsEmpty)
            {
                m_OriginX += (m_PtUp.X - m_PtDown.X);
                m_OriginY += (m_PtUp.Y - m_PtDown.Y);
            }

            m_PtUp = Point.Empty;
            m_MouseDown = false;
            m_PictureBoxView.Capture = false;
            // The refresh repaints the box, which also wipes the last reversible rubber-band line.
            m_PictureBoxView.Parent.Refresh();
        }
        /// <summary>
        /// Reversible lines are drawn in screen coordinates. Redrawing the previous line over
        /// itself erases it, so only one line from the press point to the current point stays
        /// visible.
        /// </summary>
        private void PictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_MouseDown)
            {
                // 注意须将图片盒的点转换为屏幕上的点
                // (对于包含外框的图片盒来说，图片盒上的点是相对于外框左上角的坐标，转换之后是相对于屏幕左上角的坐标)
                Point ptOrigin = Point.Empty;
                // 删除图片盒上次绘制的直线
                if (m_PtUp != Point.Empty)
                {
                    ptOrigin = m_PictureBoxView.PointToScreen(m_PtUp);
                    ControlPaint.DrawReversibleLine(m_PictureBoxView.PointToScreen(m_PtDown), ptOrigin, Color.Black);
                }
                // 写入直线
                // (绘制从图片盒上的按下点到鼠标指定的点，始终绘制一条直线，替代移动鼠标过程中零散的点)
                Point ptCurrent = FormatPoint(new Point(e.X, e.Y));
                m_PtUp = ptCurrent;
                ptOrigin = m_PictureBoxView.PointToScreen(m_PtUp);
                ControlPaint.DrawReversibleLine(m_PictureBoxView.PointToScreen(m_PtDown), ptOrigin, Color.Black);
            }
        }
        private void PictureBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            InitData();
        }

        /// <summary>
        /// Clips the segment from the press point to ptCurrent against a rectangle with corners
        /// (−2,−2) and (Width−4, Height−4). Edges are tested top, right, bottom, left, and the
        /// first hit is returned; with no hit, ptCurrent is returned as is.
        /// </summary>
        private Point FormatPoint(Point ptCurrent)
        {
            int offset = 2;

            Point pt0 = new Point(0 - offset, 0 - offset);
            Point pt1 = new Point(m_PictureBoxView.Width - 2 * offset, 0 - offset);
            Point pt2 = new Point(m_PictureBoxView.Width - 2 * offset, m_PictureBoxView.Height - 2 * offset);
            Point pt3 = new Point(0 - offset, m_PictureBoxView.Height - 2 * offset);
            Point ptOut = Point.Empty;
            if (Intersect2Line(m_PtDown, ptCurrent, pt0, pt1, out ptOut))
                return ptOut;
            if (Intersect2Line(m_PtDown, ptCurrent, pt1, pt2, out ptOut))
                return ptOut;
            if (Intersect2Line(m_PtDown, ptCurrent, pt2, pt3, out ptOut))
                return ptOut;
            if (Intersect2Line(m_PtDown, ptCurrent, pt3, pt0, out ptOut))
                return ptOut;

            return ptCurrent;
        }

        /// <summary>
        /// Builds bounded Revit lines at z = 0 from the two pixel segments. If creating either line
        /// throws, for example when its two points coincide, it reports no intersection.
        /// </summary>
        private bool Intersect2Line(Point ptS1, Point ptE1, Point ptS2, Point ptE2, out Point ptInter)
        {
            Autodesk.Revit.DB.Line l1 = null;
            Autodesk.Revit.DB.Line l2 = null;
            try
            {
                l1 = Autodesk.Revit.DB.Line.get_Bound(new XYZ(ptS1.X, ptS1.Y, 0), new XYZ(ptE1.X, ptE1.Y, 0));
                l2 = Autodesk.Revit.DB.Line.get_Bound(new XYZ(ptS2.X, ptS2.Y, 0), new XYZ(ptE2.X, ptE2.Y, 0));
            }
            catch (Exception)
            {
                ptInter = Point.Empty;
                return false;
            }
            IntersectionResultArray results;
            SetComparisonResult iResult = l1.Intersect(l2, out results);
            // Only an Overlap result with at least one point counts. The first point is truncated
            // toward zero into pixel coordinates.
            if (iResult == SetComparisonResult.Overlap && results.Size > 0)
            {
                XYZ p = results[0].XYZPoint;
                ptInter = new Point((int)p.X, (int)p.Y);
                return true;
            }

            ptInter = Point.Empty;
            return false;
        }
    }
}
