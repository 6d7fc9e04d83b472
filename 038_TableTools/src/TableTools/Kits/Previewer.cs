/*
 * Creates a PictureBox under the given parent and paints the current curve and text-note lists
 * through a zoom-and-pan transform. Dragging with the mouse draws a rubber-band line clipped to
 * the box, and releasing the button pans by the drag vector. The wheel zooms around the cursor,
 * but only through the public MouseWheel method, which the constructor does not subscribe, so the
 * owning form must forward wheel events to it. m_ZoomDelta, m_OriginX and m_OriginY are shared by
 * the wheel, mouse-up and paint paths. Double-clicking resets this state through InitData. Before
 * each paint, the form is sent WM_FICBOX_PAINT with the message flag as wParam.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Point = System.Drawing.Point;
using Color = System.Drawing.Color;

namespace TableTools.Kits
{
    public class Previewer
    {
        #region 变量

        /// <summary>
        /// The Curves and TextNotes setters ignore null and keep the previous list. They store the
        /// caller's list itself without copying it.
        /// </summary>
        private List<CurveInfo> m_Curves = new List<CurveInfo>();
        private List<TextNoteInfo> m_TextNotes = new List<TextNoteInfo>();

        /// <summary>
        /// Sent as wParam of WM_FICBOX_PAINT, which lets the form tell which previewer is painting.
        /// </summary>
        private uint m_MessageFlag;
        private Point m_PtDown = Point.Empty;
        private Point m_PtUp = Point.Empty;
        private Form m_Form;
        private PictureBox m_PictureBoxView;

        private string m_FontName = "宋体";
        private double m_FontHeight = 3.5;

        #endregion

        #region 属性

        public List<CurveInfo> Curves
        {
            set
            {
                if(value != null)
                {
                    m_Curves = value;
                }
            }
        }

        public List<TextNoteInfo> TextNotes
        {
            set
            {
                if(value != null)
                {
                    m_TextNotes = value;
                }
            }
        }

        public string FontName
        {
            set
            {
                m_FontName = value;
            }
        }

        public double FontHeight
        {
            set
            {
                m_FontHeight = value;
            }
        }

		/// <summary>
		/// 0x0400 is the Win32 WM_USER base for private window messages, so WM_FICBOX_PAINT is
		/// 0x0400 + 101 = 1125.
		/// </summary>
		public const int USER = 0x0400;
        /// <summary>
        /// 内部消息-预览框绘制消息
        /// </summary>
        public const int WM_FICBOX_PAINT = (USER + 101);
        #endregion

        #region 方法

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="form">父窗口</param>
        /// <param name="parent">父控件</param>
        /// <param name="left">预览窗口左上角的X轴坐标</param>
        /// <param name="top">预览窗口左上角的Y轴坐标</param>
        /// <param name="width">预览窗口宽度</param>
        /// <param name="height">预览窗口高度</param>
		/// <param name="messageFlag">指示哪一个消息的参数组对象被访问</param>
		public Previewer(System.Windows.Forms.Form form, Control parent, int left, int top, int width, int height, uint messageFlag)
		{
            m_Form = form;
            m_PictureBoxView = new System.Windows.Forms.PictureBox();
            m_PictureBoxView.BackColor = System.Drawing.Color.White;
            m_PictureBoxView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            m_PictureBoxView.Location = new System.Drawing.Point(left, top);
            m_PictureBoxView.Size = new System.Drawing.Size(width, height);
            m_PictureBoxView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            m_PictureBoxView.TabStop = false;
            m_PictureBoxView.Parent = parent;
            m_PictureBoxView.Paint += new System.Windows.Forms.PaintEventHandler(this.PictureBox_Paint);
            m_PictureBoxView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PictureBox_MouseDoubleClick);
            m_PictureBoxView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBox_MouseDown);
            m_PictureBoxView.MouseEnter += new System.EventHandler(this.PictureBox_MouseEnter);
            m_PictureBoxView.MouseLeave += new System.EventHandler(this.PictureBox_MouseLeave);
            m_PictureBoxView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PictureBox_MouseMove);
            m_PictureBoxView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBox_MouseUp);

            m_MessageFlag = messageFlag;

            //初始化全部变量
            this.InitData();
		}

        /// <summary>
        /// Zoom is kept by scaling the origin's offset from the cursor, so the drawing point under
        /// the cursor stays under it.
        /// </summary>
        public void MouseWheel(object sender, MouseEventArgs e)
        {
            // Focus is gained in MouseEnter and dropped in MouseLeave, so wheel events only zoom
            // while the pointer is over the box.
            if(m_PictureBoxView.Focused)
            {
                float ZOOM_MAX = 5.0f;

                float preZoom = this.GetZoom();
                // The limits are checked on the zoom before this step, so one step can overshoot
                // past 5 or below 0.2. Only the next step in the same direction is refused.
                if(Utilities.Geometry.Lessthan_Or_Equal(preZoom, 1.0f / ZOOM_MAX) && e.Delta < 0)
                {
                    return;
                }
                if(Utilities.Geometry.Greaterthan_Or_Equal(preZoom, ZOOM_MAX) && e.Delta > 0)
                {
                    return;
                }

                m_ZoomDelta += e.Delta;

                //计算缩放比例变化
                float currZoom = this.GetZoom();
                // Relative change: going from 1.0 to 1.06 gives 0.06.
                float deltaZoom = (currZoom - preZoom) / preZoom;

                //缩放中心（选中原点）                
                Point ptMouseDCS = new Point(e.X - m_PictureBoxView.Left, e.Y - m_PictureBoxView.Top);

                // Example: origin 200, cursor 100 and deltaZoom 0.06 move the origin to 206. The
                // world point -100 that was under the cursor at zoom 1.0 then maps to 206 - 100 ×
                // 1.06 = 100.
                float deltaMoveX = m_OriginX - ptMouseDCS.X;
                float deltaMoveY = m_OriginY - ptMouseDCS.Y;
                
                m_OriginX += deltaMoveX * deltaZoom;
                m_OriginY += deltaMoveY * deltaZoom;

                //刷新图纸
                m_Form.Refresh();
            }
        }
        #region private

        /// <summary>
        /// Accumulated wheel delta; GetZoom turns it into a scale factor, and only InitData resets
        /// it.
        /// </summary>
        private float m_ZoomDelta;      //+增大变量，-减小变量
        private bool m_MouseDown;
        private float m_OriginX;
        private float m_OriginY;

        /// <summary>
        /// Win32 SendMessage is synchronous, so it returns only after the form's window procedure
        /// has handled the message.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern int SendMessage(
            IntPtr hwnd, // handle to destination window
            int wMsg, // message
            IntPtr wParam, // first message parameter
            IntPtr lParam // second message parameter
            );

        /// <summary>
        /// The origin is taken from the box's current size, so this must run after Size is set, as
        /// the constructor does. Integer division truncates: a width of 401 gives 200.
        /// </summary>
        private void InitData()
        {
            m_ZoomDelta = 0.0f;
            m_MouseDown = false;
            m_PtDown = Point.Empty;
            m_PtUp = Point.Empty;
            Size size = m_PictureBoxView.Size;
            m_OriginX = size.Width / 2;
            m_OriginY = size.Height / 2;
        }

        private float GetZoom()
        {
            Size size = m_PictureBoxView.Size;
            const float ZOOM_FACTOR = 5.0f;//缩放系数 - 移动鼠标量程的 1/DEFAULT_ZOOM_DELTA
            // zoom = 1 + delta / (width × 5). For width 400, one wheel notch of 120 gives 1.06;
            // zoom reaches 5 at a delta of 8000 and 0.2 at -1600.
            float delta = m_ZoomDelta / size.Width / ZOOM_FACTOR;
            return (1 + delta);
        }
        #endregion

        #region control

        private void PictureBox_Paint(object sender, PaintEventArgs e)
        {
            //计算缩放比例
            Size size = m_PictureBoxView.Size;
            float zoom = this.GetZoom();
            // The matrix scales by zoom and then translates, so a drawing point p lands at p ×
            // zoom + origin in pixels.
            e.Graphics.Transform = new System.Drawing.Drawing2D.Matrix(zoom, 0, 0, zoom, m_OriginX, m_OriginY);

            //绘制之前的消息
            SendMessage(m_Form.Handle, WM_FICBOX_PAINT, new IntPtr(m_MessageFlag), IntPtr.Zero);

            //缩放后的曲线对象
            List<CurveInfo> zoomedCurves = new List<CurveInfo>();
            // Each line width is divided by zoom, so the transform scales it back to the same
            // on-screen width. For example, width 2 at zoom 2 becomes 1 drawing unit, which is 2
            // pixels.
            for(int i = 0; i < m_Curves.Count; i++)
            {
                CurveInfo curveInfo = m_Curves[i];
                zoomedCurves.Add(new CurveInfo(curveInfo.CurveObj, curveInfo.Color, curveInfo.LineWidth / zoom));
            }
            DrawingPlotter drawing = new DrawingPlotter(m_PictureBoxView, e.Graphics, zoomedCurves, m_TextNotes, m_FontName, m_FontHeight);
            drawing.Draw();
        }

        private void PictureBox_MouseEnter(object sender, EventArgs e)
        {
            m_PictureBoxView.Focus();
        }

        private void PictureBox_MouseLeave(object sender, EventArgs e)
        {
            // Clearing the active control removes focus from the box, so MouseWheel stops zooming
            // once the pointer leaves.
            m_Form.ActiveControl = null;
        }

        private void PictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            m_PtDown = new Point(e.X, e.Y);
            m_MouseDown = true;
            // Capture keeps MouseMove and MouseUp coming to the box while the pointer is dragged
            // outside it.
            m_PictureBoxView.Capture = true;
        }

        private void PictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            // m_PtUp stays empty when the button was released without any move, so a plain click
            // does not pan. A drag that ends exactly at (0,0) is treated the same way.
            if(!(m_PtUp.IsEmpty))
            {                
                //将移动量保存 - 偏离原点
                m_OriginX += (m_PtUp.X - m_PtDown.X);
                m_OriginY += (m_PtUp.Y - m_PtDown.Y);
            }
            
            m_PtUp = Point.Empty;                 //重初始化
            m_MouseDown = false;
            m_PictureBoxView.Capture = false;
            
            //刷新图纸
            m_Form.Refresh();
        }

        private void PictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if(m_MouseDown)
            {
                Point ptPrev = Point.Empty;
                // A reversible line drawn twice over the same spot vanishes, so the previous
                // segment is drawn again to erase it before the new one is drawn.
                if(m_PtUp != Point.Empty)
                {
                    ptPrev = m_PictureBoxView.PointToScreen(m_PtUp);
                    //擦除原线段
                    ControlPaint.DrawReversibleLine(m_PictureBoxView.PointToScreen(m_PtDown), ptPrev, Color.Black);
                }
                //过滤临时点(DCS坐标系中)
                Point ptTmp = FormatPoint(new Point(e.X, e.Y));
                //更新成员变量(自动赋DCS坐标系中值)
                m_PtUp = ptTmp;
                ptPrev = m_PictureBoxView.PointToScreen(m_PtUp);
                //画新线
                ControlPaint.DrawReversibleLine(m_PictureBoxView.PointToScreen(m_PtDown), ptPrev, Color.Black);
            }
        }

        private void PictureBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.InitData();
        }

        /// <summary>
        /// Clips the rubber-band end point to a rectangle from -2 to width-4 and height-4. For a
        /// width of 300, the right edge is at x = 296. The sides are tested in the order top,
        /// right, bottom, left, and the first crossing of the segment from m_PtDown wins. If the
        /// segment crosses no side, ptCurrent is returned unchanged.
        /// </summary>
        private Point FormatPoint(Point ptCurrent)
        {
            const int OFFSET = 2;

            int nWidth = m_PictureBoxView.Width - 2 * OFFSET;
            int nHeight = m_PictureBoxView.Height - 2 * OFFSET;

            Point topLeft = new Point(-OFFSET, -OFFSET);
            Point topRight = new Point(nWidth, -OFFSET);
            Point bottomRight = new Point(nWidth, nHeight);
            Point bottomLeft = new Point(-OFFSET, nHeight);

            Point ptInter = Point.Empty;

            if(Intersect2Line(m_PtDown, ptCurrent, topLeft, topRight, ref ptInter))
            {
                return ptInter;
            }
            if(Intersect2Line(m_PtDown, ptCurrent, topRight, bottomRight, ref ptInter))
            {
                return ptInter;
            }
            if(Intersect2Line(m_PtDown, ptCurrent, bottomRight, bottomLeft, ref ptInter))
            {
                return ptInter;
            }
            if(Intersect2Line(m_PtDown, ptCurrent, bottomLeft, topLeft, ref ptInter))
            {
                return ptInter;
            }

            return ptCurrent;
        }

        /// <summary>
        /// Builds Revit lines in the z = 0 plane. If creating either line throws, for example on a
        /// zero-length segment when the pointer has not moved, this returns false as though the
        /// lines did not meet.
        /// </summary>
        private bool Intersect2Line(Point ptS1, Point ptE1, Point ptS2, Point ptE2, ref Point ptInter)
        {
            Line tLine1 = null;
            Line tLine2 = null;

            try
            {
                tLine1 = Line.get_Bound(new XYZ(ptS1.X, ptS1.Y, 0), new XYZ(ptE1.X, ptE1.Y, 0));
                tLine2 = Line.get_Bound(new XYZ(ptS2.X, ptS2.Y, 0), new XYZ(ptE2.X, ptE2.Y, 0));
            }
            catch(System.Exception)
            {
                return false;
            }

            IntersectionResultArray resultArray;
            Autodesk.Revit.DB.SetComparisonResult iRes = tLine1.Intersect(tLine2, out resultArray);

            // Only an Overlap result with at least one point counts. The first point's coordinates
            // are truncated to whole pixels.
            if(iRes == Autodesk.Revit.DB.SetComparisonResult.Overlap && resultArray.Size > 0)
            {
                XYZ point = resultArray.get_Item(0).XYZPoint;
                ptInter = new Point((int)point.X, (int)point.Y);
                return true;
            }

            return false;
        }
        #endregion

        #endregion
    }
}
