/*
 * Draws a plan preview of Revit lines, arcs and text labels onto a Windows Forms Graphics surface.
 * Draw builds one transform from the extent of the curves flagged Scaled, fitting them into 90% of
 * the control size with the Y axis flipped for screen coordinates. It then draws every curve and
 * every text note through that transform. Pens and text brushes both get their colour from the
 * PenColor enum through PenColorToColor. The plotter keeps the list objects handed to its
 * constructor, so later changes the caller makes to them show up on the next Draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using CydaRio.AxisModule;
using CydaRio.ImportStructureProject;
using Color = System.Drawing.Color;

namespace CydaRio.ColumnModule.Utils
{
    /// <summary>
    /// Describes one label: its text, colour, font height, and a box around its centre, all in the
    /// curves' units until DrawText scales them.
    /// </summary>
    public struct TextNoteInfo
    {
        public string m_Text;
        public PenColor m_Color;
        public double m_Height;
        public XYZ m_Center;
        public double m_BoundingBoxWidth;
        public double m_BoundingBoxHeight;

        /// <summary>
        /// Copies field by field; the m_Center reference is shared with rhs.
        /// </summary>
        public TextNoteInfo(TextNoteInfo rhs)
        {
            m_Text = rhs.m_Text;
            m_Color = rhs.m_Color;
            m_Height = rhs.m_Height;
            m_Center = rhs.m_Center;
            m_BoundingBoxWidth = rhs.m_BoundingBoxWidth;
            m_BoundingBoxHeight = rhs.m_BoundingBoxHeight;
        }

        public TextNoteInfo(
            string text, PenColor color, double height, 
            XYZ center, double boundingBoxWidth, double boundingBoxHeight)
        {
            m_Text = text;
            m_Color = color;
            m_Height = height;
            m_Center = center;
            m_BoundingBoxWidth = boundingBoxWidth;
            m_BoundingBoxHeight = boundingBoxHeight;
        }
    }

    public class DrawingPlotter
    {
        private Graphics m_Graphics;
        private Control m_Control;
        private List<CurveInfo> m_Curves = new List<CurveInfo>();
        private List<TextNoteInfo> m_TextNotes = new List<TextNoteInfo>();

        public DrawingPlotter(
           Control control, Graphics graphics, 
           List<CurveInfo> curves, List<TextNoteInfo> textNotes)
        {
            m_Control = control;
            m_Graphics = graphics;
            m_Curves = curves;
            m_TextNotes = textNotes;
        }

        /// <summary>
        ///  绘制当前节点插板示意图
        /// </summary>
        public void Draw()
        {
            // With no curves nothing is drawn, not even the text notes, and the surface is not
            // cleared.
            if (m_Curves.Count < 1)
            {
                return;
            }

            // 清楚屏幕
            m_Graphics.SmoothingMode = SmoothingMode.HighQuality;
            m_Graphics.PixelOffsetMode = PixelOffsetMode.HighSpeed;
            m_Graphics.Clear(Color.White);

            // 开始绘制
            Size origSize = m_Control.Size;
            // Only 90% of the control is used for fitting; for example, a 400×300 control gives a
            // 360×270 target.
            Size scaleSize = new Size((int)(0.9 * origSize.Width), (int)(0.9 * origSize.Height));
            Transform transMatrix = ComputerTransMatrix(scaleSize);

            foreach (CurveInfo curveInfo in m_Curves)
            {
                Pen pen = GetPenWithCurveInfo(curveInfo.Color, curveInfo.LineWidth);

                Curve curve = curveInfo.CurveObj;

                Line line = curve as Line;
                if (line != null)
                {
                    // Scaled lines have both ends mapped. An unscaled line is drawn as a vector
                    // from its start: the start is mapped, but the length stays its model length
                    // in pixels, so it does not grow or shrink with the fit.
                    if (curveInfo.Scaled)
                    {
                        DrawLine(pen, line, transMatrix);
                    }
                    else
                    {
                        DrawLine(pen, line.get_EndPoint(0), line.get_EndPoint(1) - line.get_EndPoint(0), transMatrix);
                    }
                    continue;
                }

                Arc arc = curve as Arc;
                if (arc != null)
                {
                    // Arcs always go through the transform, whatever their Scaled flag, and curves
                    // of any other type are skipped.
                    DrawArc(pen, arc, transMatrix);
                    continue;
                }
            }

            // Text is drawn after all curves so labels paint over them.
            foreach (TextNoteInfo textNoteInfo in m_TextNotes)
            {
                DrawText(textNoteInfo, transMatrix);
            }
        }

        protected Pen GetPenWithCurveInfo(PenColor penColor, float lineWidth)
        {
            Color actualColor = PenColorToColor(penColor);
            return new Pen(actualColor, lineWidth);
        }

        protected Color PenColorToColor(PenColor penColor)
        {
            // Unknown colours fall back to white, the same colour Draw clears to.
            Color actualColor = Color.White;

            switch (penColor)
            {
                case PenColor.PC_Red:
                    actualColor = Color.Red;
                    break;
                case PenColor.PC_Blue:
                    actualColor = Color.Blue;
                    break;
                case PenColor.PC_Green:
                    actualColor = Color.Green;
                    break;
                case PenColor.PC_Yellow:
                    actualColor = Color.Yellow;
                    break;
                case PenColor.PC_Gray:
                    actualColor = Color.Gray;
                    break;
                case PenColor.PC_Black:
                    actualColor = Color.Black;
                    break;
                default:
                    actualColor = Color.White;
                    break;
            }
            return actualColor;
        }

        // 计算平面坐标转换矩阵
        private Transform ComputerTransMatrix(Size size)
        {
            // orient flips Y, because model Y grows upward while screen Y grows downward.
            Transform orient = Transform.Identity;
            orient.Origin = XYZ.Zero;
            orient.BasisX = XYZ.BasisX;
            orient.BasisY = -XYZ.BasisY;
            orient.BasisZ = XYZ.BasisZ;

            // Only Scaled lines and arcs contribute to this extent.
            BoundingBoxUV boundingBox = GetBoundingBox();
            UV max = boundingBox.Max;
            UV min = boundingBox.Min;

            double scaleX = size.Width / (max.U - min.U);
            double scaleY = size.Height / (max.V - min.V);
            // The smaller ratio keeps the aspect ratio and fits both directions. A box 10 wide and
            // 5 high in a 90×45 target gives scaleX = scaleY = 9; in a 90×90 target, scaleX = 9
            // wins over scaleY = 18.
            double scale = (scaleX <= scaleY) ? scaleX : scaleY;

            Transform scaleTrans = Transform.Identity;
            scaleTrans = scaleTrans.ScaleBasis(scale);

            XYZ moveXYZ = new XYZ(((min.U + max.U) / 2), ((min.V + max.V) / 2), 0);
            Transform moveTrans = Transform.get_Translation(moveXYZ);

            // The rightmost factor acts first: a point is moved so the box centre sits at the
            // origin, then scaled, then Y-flipped. With the box 0..10 by 0..5 and scale 9, the
            // corner (10, 5) maps to (45, −22.5), and the box centre lands on the Graphics origin.
            Transform transMatrix = Transform.Identity;
            transMatrix = transMatrix.Multiply(orient.Inverse);
            transMatrix = transMatrix.Multiply(scaleTrans);
            transMatrix = transMatrix.Multiply(moveTrans.Inverse);

            return transMatrix;
        }

        /// <summary>
        /// 计算m_Curves的外边框
        /// </summary>
        /// <returns></returns>
        protected BoundingBoxUV GetBoundingBox()
        {
            // Stays null when no curve is both Scaled and a Line or an Arc.
            BoundingBoxUV result = null;

            foreach (CurveInfo curveInfo in m_Curves)
            {
                if (curveInfo.Scaled)
                {
                    Line line = curveInfo.CurveObj as Line;
                    if (line != null)
                    {
                        if (result == null)
                        {
                            result = Geometry.CalculateBoundingBox2D(line);
                        }
                        else
                        {
                            BoundingBoxUV boundingBoxTemp = Geometry.CalculateBoundingBox2D(line);
                            result = Geometry.BoundingBoxesMerge(result, boundingBoxTemp);
                        }
                        continue;
                    }

                    Arc arc = curveInfo.CurveObj as Arc;
                    if (arc != null)
                    {
                        if (result == null)
                        {
                            result = Geometry.CalculateBoundingBox2D(arc);
                        }
                        else
                        {
                            BoundingBoxUV boundingBoxTemp = Geometry.CalculateBoundingBox2D(arc);
                            result = Geometry.BoundingBoxesMerge(result, boundingBoxTemp);
                        }
                        continue;
                    }
                }
            }

            return result;
        }

        // 绘制线段
        protected void DrawLine(Pen pen, Line line, Transform trans)
        {
            // Both ends go through the full transform and then become float screen points.
            XYZ pPt = line.get_EndPoint(0);
            XYZ pPt2 = line.get_EndPoint(1);

            pPt = Geometry.TransformPoint(pPt, trans);
            pPt2 = Geometry.TransformPoint(pPt2, trans);

            PointF point1 = new PointF((float)(pPt.X), (float)(pPt.Y));
            PointF point2 = new PointF((float)(pPt2.X), (float)(pPt2.Y));

            m_Graphics.DrawLine(pen, point1, point2);
        }

        /// <summary>
        /// 绘制三维方向向量
        /// </summary>
        /// <param name="pen"></param>
        /// <param name="ptOrigin">向量的起点坐标</param>
        /// <param name="direction">向量的方向</param>
        /// <param name="trans">转换矩阵</param>
        private void DrawLine(Pen pen, XYZ ptOrigin, XYZ direction, Transform trans)
        {
            // The transformed direction supplies only the on-screen heading. The length is reset
            // to the untransformed direction's length, and the end points are truncated to whole
            // pixels.
            XYZ pPt2 = ptOrigin + direction;
            ptOrigin = Geometry.TransformPoint(ptOrigin, trans);
            pPt2 = Geometry.TransformPoint(pPt2, trans);
            pPt2 = ptOrigin + (pPt2 - ptOrigin).Normalize() * direction.GetLength();

            Point point1 = new Point((int)(ptOrigin.X), (int)(ptOrigin.Y));
            Point point2 = new Point((int)(pPt2.X), (int)(pPt2.Y));

            m_Graphics.DrawLine(pen, point1, point2);
        }

        // 绘制弧形
        protected void DrawArc(Pen pen, Arc arc, Transform trans)
        {
            // 绘制弧形
            XYZ startPoint = arc.get_EndPoint(0);
            XYZ endPoint = arc.get_EndPoint(1);
            XYZ centerPoint = arc.Center;
          
            // The radius is multiplied by the transform's scale, matching how ScaleBasis enlarged
            // the points.
            float radius = (float)(arc.Radius * trans.Scale);
            XYZ normalVector = arc.Normal;
            double StartAngle = 0.0;
            double EndAngle = 0.0;
            Geometry.GetArcAngles(arc, ref StartAngle, ref EndAngle);
            // Flipping Y mirrors angles, so a model angle a appears at 2π − a, while GDI+ measures
            // angles clockwise from +X in degrees. Start and end therefore swap as they mirror:
            // angles 0 and π/2 from Geometry.GetArcAngles give a start of 3π/2 and an end of 2π,
            // drawn as 270° with a 90° sweep.
            float drawStartAngle = (float)(2 * Math.PI - EndAngle);
            float drawEndAngle = (float)(2 * Math.PI - StartAngle);
            // A mirrored start above the end means the arc crosses angle 0, so the end moves up a
            // full turn to keep the sweep positive. For example, 7π/4 and π/4 become 7π/4 and
            // 9π/4, a sweep of π/2.
            if (drawStartAngle > drawEndAngle)
            {
                drawEndAngle += (float)(Math.PI * 2);
            }
            float sweepAngle = drawEndAngle - drawStartAngle;
            drawStartAngle = drawStartAngle * 180 / (float)Math.PI;
            sweepAngle = sweepAngle * 180 / (float)Math.PI;


            // DrawArc takes the square around the mapped centre, with a side of 2 × radius.
            centerPoint = Geometry.TransformPoint(centerPoint, trans);
            float UpperLeftX = (float)(centerPoint.X - radius);
            float UpperLeftY = (float)(centerPoint.Y - radius);
            float width_height = radius * 2;
            m_Graphics.DrawArc(pen, UpperLeftX, UpperLeftY, width_height, width_height, drawStartAngle, sweepAngle);
        }

        protected void DrawText(TextNoteInfo textNoteInfo, Transform trans)
        {
            // An empty label draws nothing.
            if (textNoteInfo.m_Text.CompareTo("") == 0)
            {
                return;
            }

            // The font size follows the transform scale, so labels grow and shrink with the
            // drawing.
            float scaledFontSize = (float)(textNoteInfo.m_Height * trans.Scale);
            Font font = new Font("宋体", scaledFontSize);

            Color penColor = PenColorToColor(textNoteInfo.m_Color);
            SolidBrush solidBrush = new SolidBrush(penColor);

            XYZ centerPoint = Geometry.TransformPoint(textNoteInfo.m_Center, trans);

            // The label box is scaled the same way and centred on the mapped centre point.
            double boundingBoxWidth = textNoteInfo.m_BoundingBoxWidth * trans.Scale;
            double boundingBoxHeight = textNoteInfo.m_BoundingBoxHeight * trans.Scale;

            double boundingBoxStartPoinX = centerPoint.X - boundingBoxWidth / 2;
            double boundingBoxStartPoinY = centerPoint.Y - boundingBoxHeight / 2;

            Rectangle rectangle = new Rectangle((int)(boundingBoxStartPoinX), (int)(boundingBoxStartPoinY), (int)(boundingBoxWidth), (int)(boundingBoxHeight));

            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Alignment = StringAlignment.Center;

            // A white ellipse inscribed in the box is painted first to cover the curves beneath,
            // then the text is centred in that same box.
            m_Graphics.FillEllipse(Brushes.White, rectangle);
            m_Graphics.DrawString(textNoteInfo.m_Text, font, solidBrush, rectangle, stringFormat);
        }
    }
}
