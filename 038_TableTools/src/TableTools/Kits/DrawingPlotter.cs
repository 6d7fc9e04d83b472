/*
 * Renders Revit Line and Arc curves and text notes onto a WinForms Graphics surface. Draw clears
 * the surface to white and derives one transform from the 2D bounding box of the curves and 90% of
 * the control's size. It then draws every line, arc and non-empty text note through that
 * transform, so curves, circle radii and font sizes share one scale. Curves of any other type are
 * skipped and add nothing to the bounding box. The control, Graphics and both lists come from the
 * caller and are kept by reference, not copied.
 */
#region Namespaces
using System.Drawing;
using Autodesk.Revit.DB;
using CydaRio.Ramp;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TableTools.Utilities;
#endregion
namespace TableTools.Kits
{
    public class DrawingPlotter
    {
       
        private Graphics m_Graphics;  
        private Control m_Control;
        
        private List<CurveInfo> m_Curves = new List<CurveInfo>();
        private List<TextNoteInfo> m_TextNotes = new List<TextNoteInfo>();

        private String m_FontName = "宋体";        
        /// <summary>
        /// Multiplied by the transform scale in DrawText, so it is in the same units as the curve
        /// coordinates rather than screen pixels.
        /// </summary>
        private double m_FontHeight = 3.5; // mm

        public DrawingPlotter(Control control, Graphics graphics, List<CurveInfo> curves, List<TextNoteInfo> textNotes, String fontName, double fontHeight)
        {
            m_Control = control;
            m_Graphics = graphics;
            m_Curves = curves;
            m_TextNotes = textNotes;
            m_FontName = fontName;
            m_FontHeight = fontHeight;
        }

        public void Draw()
        {
            // 没有曲线信息直接返回
            if (this.m_Curves.Count < 1)
                return;

            m_Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            m_Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighSpeed;

            m_Graphics.Clear(System.Drawing.Color.White);

            Size controlSize = m_Control.Size;
            // For example, a 400 x 300 control gives a 360 x 270 area that the model is fitted
            // into.
            Size DrawingSize = new Size((int)(controlSize.Width * 0.9), (int)(controlSize.Height * 0.9));

            // Null when no curve is a Line or Arc, since the bounding box is then null.
            Transform transMatrix = ComputerTransMatrix(DrawingSize);

            foreach (CurveInfo curveInfo in m_Curves)
            {
                Pen drawingPen = GetPenWithCurveInfo(curveInfo.Color, curveInfo.LineWidth);
                // 暂时只支持 Line 和 Arc 的绘制
                Line line = curveInfo.CurveObj as Line;
                if (line != null)
                {
                    // 如果 curve 为 Line
                    DrawLine(drawingPen, line, transMatrix);
                    continue;
                }
                else
                {
                    // 如果 curve 为 Arc
                    Arc arc = curveInfo.CurveObj as Arc;
                    if (arc != null)
                    {
                        DrawArc(drawingPen, arc, transMatrix);
                        continue;
                    }
                }
            }

            // Text is drawn after all curves, so it appears on top of them.
            foreach (TextNoteInfo textNoteInfo in this.m_TextNotes)
            {
                DrawText(textNoteInfo, transMatrix);
            }
        }

        protected Pen GetPenWithCurveInfo(PenColor penColor, float lineWidth)
        {

            System.Drawing.Color color = PenColorToColor(penColor);
            // The width is used in pixels as given; unlike the font height it is not multiplied by
            // the transform scale.
            return new Pen(color, lineWidth);//(color, width)
        }

        protected System.Drawing.Color PenColorToColor(PenColor penColor)
        {
            // Any colour not listed below becomes white, which is the same as the cleared
            // background.
            System.Drawing.Color returnColor = System.Drawing.Color.White;

            switch (penColor)
            {
                case PenColor.PC_Red:
                    returnColor = System.Drawing.Color.Red;
                    break;
                case PenColor.PC_Blue:
                    returnColor = System.Drawing.Color.Blue;
                    break;
                case PenColor.PC_Green:
                    returnColor = System.Drawing.Color.Green;
                    break;
                case PenColor.PC_Yellow:
                    returnColor = System.Drawing.Color.Yellow;
                    break;
                case PenColor.PC_Gray:
                    returnColor = System.Drawing.Color.Gray;
                    break;
                case PenColor.PC_Black:
                    returnColor = System.Drawing.Color.Black;
                    break;
                default:
                    returnColor = System.Drawing.Color.White;
                    break;
            }
            return returnColor;
        }

        /// <summary>
        /// 计算转换矩阵
        /// 通过计算模型的包围盒，得到缩放比例和中心坐标，最终得到转换矩阵
        /// 由于绘制的控件和画笔的坐标系不同，先通过转换矩阵将模型镜像到第四象限
        /// </summary>
        /// <param name="size"></param>
        /// <returns></returns>
        private Transform ComputerTransMatrix(Size size)
        {
            Transform mirrorTrans = Transform.Identity;
            mirrorTrans.Origin = XYZ.Zero;
            mirrorTrans.BasisX = XYZ.BasisX;
            // Flips Y, because screen Y grows downward while model Y grows upward; this mirror is
            // its own inverse.
            mirrorTrans.BasisY = -XYZ.BasisY;
            mirrorTrans.BasisZ = XYZ.BasisZ;

            // 获取模型的UV坐标
            BoundingBoxUV boundingBoxUV = GetBoundingBox();
            if (boundingBoxUV == null)
                return null;

            UV max = boundingBoxUV.Max;
            UV min = boundingBoxUV.Min;


            // 计算缩放比例
            
            double scaleX = size.Width / (max.U - min.U);
            // For a 100 x 50 box and a 360 x 270 area, scaleX is 3.6 and scaleY is 5.4. A zero
            // extent on one axis gives positive infinity there, so the other axis decides.
            double scaleY = size.Height / (max.V - min.V);

            // The smaller factor is kept so the whole box fits on both axes while keeping
            // proportions.
            double scale = scaleX <= scaleY ? scaleX : scaleY;

            Transform scaleTrans = Transform.Identity;
            // Uniform scale on all three bases; DrawArc and DrawText read it back through
            // trans.Scale to size lengths.
            scaleTrans = scaleTrans.ScaleBasis(scale);

            // 计算模型的中心点，平移至画笔绘制原点（左上角）
            XYZ centerPoint = new XYZ((min.U + max.U) / 2.0, (min.V + max.V) / 2.0, 0);

            Transform moveTrans = Transform.get_Translation(centerPoint);

            // 数学乘法相反顺序得到转换矩阵
            Transform returnTrans = Transform.Identity;
            returnTrans = returnTrans.Multiply(mirrorTrans.Inverse);
            returnTrans = returnTrans.Multiply(scaleTrans);
            // Applied to a point the factors act right to left: subtract the center, scale, then
            // flip Y. With center (50,25) and scale 3.6, the corner (100,50) goes to (50,25), then
            // (180,90), then (180,-90), so the model center lands on the Graphics origin.
            returnTrans = returnTrans.Multiply(moveTrans.Inverse);

            return returnTrans;
        }

        /// <summary>
        /// 获取要绘制的模型的UV包围盒
        /// 把WCS坐标投影在XOY平面上（YOZ XOZ平面理论上一样）
        /// </summary>
        /// <returns></returns>
        protected BoundingBoxUV GetBoundingBox()
        {
            // Stays null until the first Line or Arc is met; later boxes are merged into it.
            BoundingBoxUV returnValue = null;

            // 遍历所有曲线，对其中图元进行包围盒计算
            foreach (CurveInfo curveInfo in this.m_Curves)
            {
                // 对于 Line
                Line line = curveInfo.CurveObj as Line;
                if (line != null)
                {
                    if (returnValue == null)
                    {
                        returnValue = Geometry.CalculateBoundingBox2D(line);
                        continue;
                    }
                    else
                    {
                        BoundingBoxUV bbx = Geometry.CalculateBoundingBox2D(line);
                        returnValue = Geometry.BoundingBoxesMerge(returnValue, bbx);
                        continue;
                    }
                }

                // 对于 arc
                Arc arc = curveInfo.CurveObj as Arc;
                if (arc != null)
                {
                    if (returnValue == null)
                    {
                        returnValue = Geometry.CalculateBoundingBox2D(arc);
                        continue;
                    }
                    else
                    {
                        BoundingBoxUV bbx = Geometry.CalculateBoundingBox2D(arc);
                        returnValue = Geometry.BoundingBoxesMerge(returnValue, bbx);
                        continue;
                    }
                }
            }
            return returnValue;
        }

        protected void DrawLine(Pen pen, Line line, Transform trans)
        {
            XYZ start = line.get_EndPoint(0);
            XYZ end = line.get_EndPoint(1);

            // 坐标转换
            start = Geometry.TransformPoint(start, trans);
            // Only X and Y are used after the transform; Z is dropped.
            end = Geometry.TransformPoint(end, trans);

            // 搞个PointF就是为了调用Graphics重载的DrawLine函数
            PointF startPoint = new PointF((float)start.X, (float)start.Y);
            PointF endPoint = new PointF((float)end.X, (float)end.Y);

            m_Graphics.DrawLine(pen, startPoint, endPoint);
        }



        protected void DrawArc(Pen pen, Arc arc, Transform trans)
        {
            XYZ start = arc.get_EndPoint(0);
            XYZ end = arc.get_EndPoint(1);

            XYZ center = arc.Center;
            // The radius is a length, not a point, so it is only scaled, not moved or mirrored.
            float radius = (float)(arc.Radius * trans.Scale);

            XYZ arcNormal = arc.Normal;

            double startAngle = 0;
            double endAngle = 0;
            Geometry.GetArcAngles(arc, ref startAngle, ref endAngle);//不转换的话是半径和角度都是弧度


            // The Y flip turns counterclockwise model angles into clockwise screen angles, which
            // is how GDI+ DrawArc measures them, so each angle t becomes 2π - t and start and end
            // swap. A model arc from 0 to π/2 becomes 3π/2 to 2π, which is 270° with a 90° sweep.
            float drawingStartAngle = (float)(2 * Math.PI - endAngle);
            float drawingEndAngle = (float)(2 * Math.PI - startAngle);
            // When the arc passes angle 0 the mapped end is smaller than the start. A model arc
            // from 3π/2 to π/2 gives 3π/2 and π/2, so the end is raised to 5π/2 for a sweep of π.
            if (drawingStartAngle > drawingEndAngle)
            {
                drawingEndAngle = (float)(drawingEndAngle + 2 * Math.PI);
            }

            float arcSweepAngle = (float)(drawingEndAngle - drawingStartAngle);

            drawingStartAngle = (float)(drawingStartAngle * 180) / (float)Math.PI;
            arcSweepAngle = (float)(arcSweepAngle * 180) / (float)Math.PI;
            // 坐标转换
            center = Geometry.TransformPoint(center, trans);

            // DrawArc expects the bounding square of the full circle, with side 2r around the
            // transformed center.
            float drawingX = (float)(center.X - radius);
            float drawingY = (float)(center.Y - radius);
            float drawingWidth = (float)(radius * 2);

            m_Graphics.DrawArc(pen, drawingX, drawingY, drawingWidth, drawingWidth, drawingStartAngle, arcSweepAngle);
        }


        protected void DrawText(TextNoteInfo textNoteInfo, Transform trans)
        {
            // Empty notes draw nothing.
            if (textNoteInfo.m_Text.CompareTo("") == 0)
            {
                return;
            }

            // 生成打印字体
            float fontHeight = (float)(m_FontHeight * trans.Scale);
            // This Font constructor reads the size in points, so the scaled height is used as a
            // point size.
            Font font = new Font(m_FontName, fontHeight);
            // 生成笔刷
            System.Drawing.Color color = PenColorToColor(textNoteInfo.m_Color);
            SolidBrush brush = new SolidBrush(color);
            // 中点
            XYZ center = Geometry.TransformPoint(textNoteInfo.m_Center, trans);

            double boundingBoxWidth = textNoteInfo.m_BoundingBoxWidth * trans.Scale;
            double boundingBoxHeight = textNoteInfo.m_BoundingBoxHeight * trans.Scale;
            double drawingBoundingBoxX = center.X - (boundingBoxWidth / 2);
            double drawingBoundingBoxY = center.Y - (boundingBoxHeight / 2);

           
            // The box is centered on the transformed note center and scaled like the curves.
            // Casting to int drops fractions, and DrawString then centers the text both ways
            // inside it.
            Rectangle rect = new System.Drawing.Rectangle((int)drawingBoundingBoxX, (int)drawingBoundingBoxY, (int)boundingBoxWidth, (int)boundingBoxHeight);

            StringFormat drawFormat = new StringFormat();
            drawFormat.LineAlignment = StringAlignment.Center;
            drawFormat.Alignment = StringAlignment.Center;//设置字符串相对于RectangleF对象的垂直和水平对齐

            m_Graphics.DrawString(textNoteInfo.m_Text, font, brush, rect, drawFormat);
        }
    }
}
