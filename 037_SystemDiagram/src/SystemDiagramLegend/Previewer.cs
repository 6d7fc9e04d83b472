/*
 * Draws a legend preview in a black picture box placed on a parent form. Before each paint it
 * synchronously sends the custom WM_FICBOX_PAINT message to the parent, with the message flag as
 * WParam, so the parent can set Curves, TextNotes and FillRegions for what is to be shown. The
 * paint then fits all points into the box and draws fill regions, curves, text and, if asked, the
 * bounding box. Zoom multiplies that fit; MouseWheel changes it and Update resets it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Point = System.Drawing.Point;

namespace SystemDiagram.SystemDiagramLegend
{
    /// <summary>
    /// 图例预览框：父窗口上的一个图片框。每次绘制前向父窗口发送 WM_FICBOX_PAINT 消息
    /// （WParam 为 messageFlag），父窗口在消息里交回要画的曲线、文字和填充区域；
    /// 图形按外框缩放到预览框内居中，滚轮缩放。
    /// </summary>
    public class Previewer
    {
        /// <summary>
        /// WM_USER, the start of the range Windows leaves for application-defined messages.
        /// </summary>
        public const int USER = 0x0400;
        public const int WM_FICBOX_PAINT = USER + 101;

        private Form m_Form;
        private PictureBox m_PictureBoxView;
        private uint m_MessageFlag;
        private float m_Zoom = 1.0f;

        private List<CurveInfo> m_Curves = new List<CurveInfo>();
        private List<TextNoteInfo> m_TextNotes = new List<TextNoteInfo>();
        private List<FillRegion> m_FillRegions = new List<FillRegion>();
        private bool m_DrawReferenceBox = false;

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        public Previewer(Form parent, int left, int top, int width, int height, uint messageFlag)
        {
            m_Form = parent;
            m_MessageFlag = messageFlag;
            m_PictureBoxView = new PictureBox();
            m_PictureBoxView.BackColor = System.Drawing.Color.Black;
            m_PictureBoxView.Location = new Point(left, top);
            m_PictureBoxView.Size = new Size(width, height);
            m_PictureBoxView.Parent = parent;
            m_PictureBoxView.BringToFront();
            m_PictureBoxView.Paint += new PaintEventHandler(PictureBox_Paint);
            // Taking focus on mouse entry is what lets MouseWheel act once the pointer has entered
            // the preview.
            m_PictureBoxView.MouseEnter += delegate { m_PictureBoxView.Focus(); };
        }

        public List<CurveInfo> Curves
        {
            // Null is ignored, so the previous list stays in use.
            set { if (value != null) m_Curves = value; }
        }

        public List<TextNoteInfo> TextNotes
        {
            set { if (value != null) m_TextNotes = value; }
        }

        public List<FillRegion> FillRegions
        {
            set { if (value != null) m_FillRegions = value; }
        }

        /// <summary>
        /// 是否画出图形的外框
        /// </summary>
        public bool DrawReferenceBox
        {
            set { m_DrawReferenceBox = value; }
        }

        /// <summary>
        /// 重新绘制（恢复原始缩放）
        /// </summary>
        public void Update()
        {
            m_Zoom = 1.0f;
            m_PictureBoxView.Invalidate();
        }

        /// <summary>
        /// Not subscribed here: the owner must attach it to a mouse-wheel event for zooming to
        /// work. Each notch forward multiplies the zoom by 1.1; each notch back divides it by 1.1.
        /// </summary>
        public void MouseWheel(object sender, MouseEventArgs e)
        {
            if (!m_PictureBoxView.Focused)
            {
                return;
            }
            m_Zoom *= e.Delta > 0 ? 1.1f : 1 / 1.1f;
            m_PictureBoxView.Invalidate();
        }

        private void PictureBox_Paint(object sender, PaintEventArgs e)
        {
            // SendMessage waits until the parent has handled the message, so whatever lists it
            // sets are the ones drawn below.
            SendMessage(m_Form.Handle, WM_FICBOX_PAINT, new IntPtr(m_MessageFlag), IntPtr.Zero);

            List<XYZ> points = new List<XYZ>();
            foreach (CurveInfo curve in m_Curves)
            {
                points.AddRange(EdgePoints(curve.CurveObj));
            }
            foreach (FillRegion region in m_FillRegions)
            {
                foreach (EdgeInfo edge in region.EdgeLoop)
                {
                    points.AddRange(EdgePoints(edge));
                }
            }
            foreach (TextNoteInfo text in m_TextNotes)
            {
                points.Add(text.m_Center);
            }
            // With nothing to draw, the black background is left as it is.
            if (points.Count == 0)
            {
                return;
            }

            // 外框：图形缩放到预览框的九成，居中，Y 轴向上
            double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
            foreach (XYZ pt in points)
            {
                minX = Math.Min(minX, pt.X); minY = Math.Min(minY, pt.Y);
                maxX = Math.Max(maxX, pt.X); maxY = Math.Max(maxY, pt.Y);
            }
            Size size = m_PictureBoxView.ClientSize;
            // The larger of width and height, floored at 1e-6 so that a single point or a
            // zero-size shape does not divide by zero.
            double extent = Math.Max(Math.Max(maxX - minX, maxY - minY), 1e-6);
            // Example: a 200 by 150 box and an extent of 10 give 0.9*150/10 = 13.5 pixels per unit
            // at zoom 1.
            float scale = (float)(0.9 * Math.Min(size.Width, size.Height) / extent) * m_Zoom;
            float centerX = (float)(minX + maxX) / 2, centerY = (float)(minY + maxY) / 2;
            // Screen Y grows downwards, so the Y offset is subtracted to keep model Y pointing up.
            Func<XYZ, PointF> toScreen = pt => new PointF(size.Width / 2 + ((float)pt.X - centerX) * scale, size.Height / 2 - ((float)pt.Y - centerY) * scale);

            using (Pen pen = new Pen(System.Drawing.Color.White))
            using (Brush brush = new SolidBrush(System.Drawing.Color.White))
            {
                foreach (FillRegion region in m_FillRegions)
                {
                    List<PointF> outline = new List<PointF>();
                    foreach (EdgeInfo edge in region.EdgeLoop)
                    {
                        foreach (XYZ pt in EdgePoints(edge)) outline.Add(toScreen(pt));
                    }
                    // FillPolygon needs at least three points.
                    if (outline.Count > 2) e.Graphics.FillPolygon(brush, outline.ToArray());
                }
                foreach (CurveInfo curve in m_Curves)
                {
                    List<PointF> line = new List<PointF>();
                    foreach (XYZ pt in EdgePoints(curve.CurveObj)) line.Add(toScreen(pt));
                    // EdgePoints yields at least two points, enough for DrawLines.
                    e.Graphics.DrawLines(pen, line.ToArray());
                }
                using (Font font = new Font("宋体", 9))
                {
                    foreach (TextNoteInfo text in m_TextNotes)
                    {
                        // Text uses a fixed font size and its top-left corner sits at the note's
                        // centre point, the only point of the text that took part in the fit.
                        e.Graphics.DrawString(text.m_Text, font, brush, toScreen(text.m_Center));
                    }
                }
                if (m_DrawReferenceBox)
                {
                    // The top-left screen corner is the model point with the smallest X and the
                    // largest Y.
                    PointF corner = toScreen(new XYZ(minX, maxY, 0));
                    e.Graphics.DrawRectangle(Pens.Gray, corner.X, corner.Y, (float)(maxX - minX) * scale, (float)(maxY - minY) * scale);
                }
            }
        }

        /// <summary>
        /// 边的折线点：直线两点，圆弧取起点、中点、终点
        /// </summary>
        private static List<XYZ> EdgePoints(EdgeInfo edge)
        {
            List<XYZ> points = new List<XYZ>();
            points.Add(edge.StartPoint);
            // Arcs are sampled only at start, middle and end, so the preview and its fit treat
            // them as two straight segments.
            if (!Utils.Geometry.IsEqual(edge.Bulge, 0))
            {
                points.Add(edge.MiddlePoint());
            }
            points.Add(edge.EndPoint);
            return points;
        }
    }
}
