/*
 * Renders Revit lines, arcs and labelled text into a Windows Forms Graphics as a preview.
 * CurveInfo and TextNoteInfo carry the geometry together with a pen colour and either a line width
 * or a text box size. DrawingPlotter receives lists of them, and Draw fits the curves' combined 2D
 * bounding box into 90% of the control with one transform built by ComputerTransMatrix. Every
 * line, arc and text goes through that same transform, so positions and sizes stay consistent.
 * Text is drawn after the curves, each on a white ellipse that covers any curves beneath it.
 */
namespace CydaRio.Ramp
{
    #region namespace

    using System;
    using System.Collections.Generic;
    using Autodesk.Revit.DB;
    using AutoAndUTils = TableTools.Utilities.Geometry;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Color = System.Drawing.Color;
    #endregion

    /// <summary>
    /// 绘图结构。CurveInfo:曲线信息
    /// </summary>
    public struct CurveInfo
    {
        /// <summary>
        /// The fields are private and set only by the constructors, so a CurveInfo cannot change
        /// after it is built.
        /// </summary>
        private Autodesk.Revit.DB.Curve m_Curve;
        private PenColor m_Color;
        private float m_LineWidth;
        /// <summary>
        /// 曲线对象
        /// </summary>
        public Autodesk.Revit.DB.Curve CurveObj { get { return m_Curve; } }

        /// <summary>
        /// 绘制颜色
        /// </summary>
        public PenColor Color { get { return m_Color; } }

        /// <summary>
        /// 线宽
        /// </summary>
        public float LineWidth { get { return m_LineWidth; } }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="rhs">曲线</param>
        public CurveInfo(CurveInfo rhs)
        {
            // The copy shares the same Curve object as rhs, since Curve is a reference type.
            m_Curve = rhs.CurveObj;
            m_Color = rhs.Color;
            m_LineWidth = rhs.m_LineWidth;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="curve">曲线</param>
        /// <param name="color">颜色</param>
        /// <param name="lineWidth">宽度</param>
        public CurveInfo(Autodesk.Revit.DB.Curve curve, PenColor color, float lineWidth)
        {
            m_Curve = curve;
            m_Color = color;
            m_LineWidth = lineWidth;
        }
    }

    /// <summary> 
    /// 绘图结构。TextNoteInfo:一个文本信息 
    /// </summary>
    public struct TextNoteInfo
    {
        /// <summary>
        /// 文本内容
        /// </summary>
        public string m_Text;

        /// <summary>
        /// 画笔颜色
        /// </summary>
        public PenColor m_Color;

        /// <summary>
        /// Arial 9 pt 的高度
        /// </summary>
        public double m_Height;

        /// <summary>
        /// 运行文本的中心
        /// </summary>
        public Autodesk.Revit.DB.XYZ m_Center;

        /// <summary>
        /// 边框大小
        /// </summary>
        public double m_BoundingBoxWidth;

        /// <summary>
        /// 边框高度
        /// </summary>
        public double m_BoundingBoxHeight;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="rhs">需要标注的线</param>
        public TextNoteInfo(TextNoteInfo rhs)
        {
            m_Text = rhs.m_Text;
            m_Color = rhs.m_Color;
            m_Height = rhs.m_Height;
            m_Center = rhs.m_Center;
            m_BoundingBoxWidth = rhs.m_BoundingBoxWidth;
            m_BoundingBoxHeight = rhs.m_BoundingBoxHeight;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="text">文本</param>
        /// <param name="color">颜色</param>
        /// <param name="height">文字高度</param>
        /// <param name="center">文字中点</param>
        /// <param name="boundingBoxWidth">框体宽度</param>
        /// <param name="boundingBoxHeight">框体高度</param>
        public TextNoteInfo(string text, PenColor color, double height, Autodesk.Revit.DB.XYZ center, double boundingBoxWidth, double boundingBoxHeight)
        {
            // m_Height and both box sizes are model lengths; DrawText multiplies them by the
            // transform scale, making m_Height the font size and the box the white ellipse behind
            // the text.
            m_Text = text;
            m_Color = color;
            m_Height = height;
            m_Center = center;
            m_BoundingBoxWidth = boundingBoxWidth;
            m_BoundingBoxHeight = boundingBoxHeight;
        }
    }
    /// <summary>
    /// 绘图类。
    /// </summary>
    public class DrawingPlotter
    {
        private Graphics m_Graphics;
        private Control m_Control;
        /// <summary>
        /// These empty lists are replaced by the constructor's arguments, so Draw reads the
        /// caller's lists, and changes the caller makes to them show in the next Draw.
        /// </summary>
        private List<CurveInfo> m_Curves = new List<CurveInfo>();
        private List<TextNoteInfo> m_TextNotes = new List<TextNoteInfo>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="control">控制空间</param>
        /// <param name="graphics">图层</param>
        /// <param name="curves">曲线</param>
        /// <param name="textNotes">文本</param>
        public DrawingPlotter(Control control, Graphics graphics, List<CurveInfo> curves, List<TextNoteInfo> textNotes)
        {
            m_Control = control;
            m_Graphics = graphics;
            m_Curves = curves;
            m_TextNotes = textNotes;
        }

        /// <summary>
        /// 绘图函数
        /// </summary>
        public void Draw()
        {
            // 判断输入结果的合理性

            // 如果曲线为空，则不绘制任何内容，直接跳过。
            if (m_Curves.Count < 1)
            {
                // With no curves the method returns before clearing, so whatever was already drawn
                // on the surface stays.
                return;
            }

            // 设置图面
            m_Graphics.SmoothingMode = SmoothingMode.HighQuality;
            m_Graphics.PixelOffsetMode = PixelOffsetMode.HighSpeed;
            // PenColorToColor maps unknown colours to white as well, so such curves are invisible
            // on this background.
            m_Graphics.Clear(Color.White);

            // 计算转换矩阵(从Revit空间到draw控件空间)
            Size winSize = m_Control.Size;
            // The fit area is 90% of the control on each axis, truncated to whole pixels; a
            // 200×100 control gives 180×90.
            Size drawSize = new Size((int)(0.9 * winSize.Width), (int)(0.9 * winSize.Height));
            Transform trans = ComputerTransMatrix(drawSize);

            // 进行逐个曲线的绘制。
            foreach (CurveInfo curveInfo in m_Curves)
            {
                // 根据曲线的绘制颜色和线宽计算笔刷
                Pen pen = GetPenWithCurveInfo(curveInfo.Color, curveInfo.LineWidth);
                // Only Line and Arc are drawn; other curve types are skipped, and GetBoundingBox
                // ignores them as well.
                Line line = curveInfo.CurveObj as Line;
                if (line != null)
                {
                    DrawLine(pen, line, trans);
                }
                else
                {
                    Arc arc = curveInfo.CurveObj as Arc;
                    if (arc != null)
                    {
                        DrawArc(pen, arc, trans);
                    }
                }
            }

            // 逐个绘制文本信息
            foreach (TextNoteInfo textNoteInfo in m_TextNotes)
            {
                // Texts come after all curves so that their white backgrounds sit on top.
                DrawText(textNoteInfo, trans);
            }
        }

        /// <summary>
        /// 获取颜色
        /// </summary>
        /// <param name="penColor">颜色数据</param>
        /// <param name="lineWidth">像素数据</param>
        /// <returns>笔刷</returns>
        protected Pen GetPenWithCurveInfo(PenColor penColor, float lineWidth)
        {
            Color color = PenColorToColor(penColor);
            // A new Pen is made for each curve; the line width is used as given and is not scaled
            // by the transform.
            return new Pen(color, lineWidth);
        }

        // 颜色转换
        protected Color PenColorToColor(PenColor penColor)
        {
            Color colorResult = Color.White;
            switch (penColor)
            {
                case PenColor.PC_Red:
                    colorResult = Color.Red;
                    break;
                case PenColor.PC_Blue:
                    colorResult = Color.Blue;
                    break;
                case PenColor.PC_Green:
                    colorResult = Color.Green;
                    break;
                case PenColor.PC_Yellow:
                    colorResult = Color.Yellow;
                    break;
                case PenColor.PC_Gray:
                    colorResult = Color.Gray;
                    break;
                case PenColor.PC_Black:
                    colorResult = Color.Black;
                    break;
                default:
                    colorResult = Color.White;
                    break;
            }

            return colorResult;
        }

        /// <summary>
        /// 矩阵计算
        /// Matrix:矩阵
        /// </summary>
        /// <param name="size">矩阵二维结构</param>
        /// <returns>转换矩阵</returns>
        private Transform ComputerTransMatrix(Size size)
        {
            // 计算翻转操作。为了方便计算由于控件上屏幕坐标系是左上角为原点，x右，y下。而工程
            // 中坐标系是左下角为圆点，x右，y上。因此需要对上下进行翻转。
            Transform trans = Transform.Identity;
            trans.Origin = XYZ.Zero;
            trans.BasisX = XYZ.BasisX;
            // Negating Y turns model up into screen down; it is applied below as an inverse, which
            // for this transform equals itself.
            trans.BasisY = -XYZ.BasisY;
            trans.BasisZ = XYZ.BasisZ;

            // 计算缩放操作。
            // 首先计算包围盒
            BoundingBoxUV bbox = GetBoundingBox();
            // bbox is null when m_Curves holds no Line or Arc, so at least one of those is
            // required here.
            UV bMax = bbox.Max;
            UV bMin = bbox.Min;

            // 计算缩放参数
            double xScale = size.Width / (bMax.U - bMin.U);
            double yScale = size.Height / (bMax.V - bMin.V);

            // The smaller scale is used so the box fits both width and height. Example: a 10×5 box
            // in a 90×90 area gives xScale 9 and yScale 18, so scale is 9. A box with zero width
            // or height makes that axis's scale infinite, leaving the other as the minimum.
            double scale = xScale <= yScale ? xScale : yScale;

            // 计算缩放矩阵
            Transform scaleTrans = Transform.Identity;
            scaleTrans = scaleTrans.ScaleBasis(scale);

            // 计算平移操作。将实体平移到原点
            // 绘图控件的区域为正常屏幕左上角为原点
            // 右为x正，下为y正。
            XYZ boxCenter = new XYZ(0.5*(bMin.U + bMax.U), 0.5 * (bMin.V + bMax.V), 0.0);
            Transform inverseTrans = Transform.get_Translation(boxCenter);

            Transform result = Transform.Identity;

            // 首先将和中心坐标系重合，才能确定其坐标系变换。
            result = result.Multiply(trans.Inverse);

            // 先进行缩放
            result = result.Multiply(scaleTrans);

            // 再将其移动到中心坐标
            result = result.Multiply(inverseTrans.Inverse);
            // Multiply composes this × right, so a point is first translated by −boxCenter, then
            // scaled, then flipped in Y. Example with the box (0,0)–(10,5) and scale 9: its centre
            // (5,2.5) maps to (0,0) and the corner (10,5) to (45,−22.5).
            return result;
        }

        /// <summary>
        /// 获取边界区域
        /// </summary>
        /// <returns>边界坐标点</returns>
        protected BoundingBoxUV GetBoundingBox()
        {
            BoundingBoxUV bboxUv = null;
            foreach (CurveInfo curveInfo in m_Curves)
            {
                Line line = curveInfo.CurveObj as Line;
                if (line != null)
                {
                    // The first Line starts the box and each later Line or Arc is merged into it;
                    // arcs follow the same rule in the branch below.
                    if (bboxUv == null)
                    {
                        bboxUv = AutoAndUTils.CalculateBoundingBox2D(line);
                    }
                    else
                    {
                        BoundingBoxUV bboxUv2 = AutoAndUTils.CalculateBoundingBox2D(line);
                        bboxUv = AutoAndUTils.BoundingBoxesMerge(bboxUv, bboxUv2);
                    }
                }
                else
                {
                    Arc arc = curveInfo.CurveObj as Arc;
                    if (arc != null)
                    {
                        if (bboxUv == null)
                        {
                            bboxUv = AutoAndUTils.CalculateBoundingBox2D(arc);
                        }
                        else
                        {
                            BoundingBoxUV bboxUv2 = AutoAndUTils.CalculateBoundingBox2D(arc);
                            bboxUv = AutoAndUTils.BoundingBoxesMerge(bboxUv, bboxUv2);
                        }
                    }
                }
            }

            return bboxUv;
        }

        /// <summary>
        /// 线段绘制
        /// </summary>
        /// <param name="pen">笔刷</param>
        /// <param name="line">Revit线段</param>
        /// <param name="trans">转化矩阵</param>
        protected void DrawLine(Pen pen, Line line, Transform trans)
        {
            // 获取线段的始点和结束点
            XYZ start = line.get_EndPoint(0);
            XYZ end = line.get_EndPoint(1);

            // 进行顶点转换
            start = AutoAndUTils.TransformPoint(start, trans);
            end = AutoAndUTils.TransformPoint(end, trans);

            // 从进行转换之后的稳定点替换之前的线段。
            PointF sPointF = new PointF((float)start.X, (float)start.Y);
            PointF ePointF = new PointF((float)end.X, (float)end.Y);

            // 绘制直线
            m_Graphics.DrawLine(pen, sPointF, ePointF);
        }

        /// <summary>
        /// 绘制圆弧
        /// </summary>
        /// <param name="pen">笔刷</param>
        /// <param name="arc">圆弧</param>
        /// <param name="trans">转换矩阵</param>
        protected void DrawArc(Pen pen, Arc arc, Transform trans)
        {
            XYZ start = arc.get_EndPoint(0);
            XYZ end = arc.get_EndPoint(1);
            XYZ center = arc.Center;
            // The radius is scaled with the same transform so that the arc's bounding square
            // matches its transformed centre.
            float r = (float)(arc.Radius * trans.Scale);
            XYZ normal = arc.Normal;

            // 获取两个角度
            double t1 = 0;
            double t2 = 0;
            AutoAndUTils.GetArcAngles(arc, ref t1, ref t2);

            // GDI+ measures DrawArc angles in degrees clockwise from the x-axis on a y-down
            // surface. After the Y flip a model angle t appears at 2π − t, so the ends swap and
            // the sweep stays positive. Example: t1 = 0 and t2 = π/2 give start 3π/2 and end 2π,
            // drawn from 270° with a 90° sweep.
            float angleB = (float)(2.0 * Math.PI - t2);
            float angleE = (float)(2.0 * Math.PI - t1);
            if (angleB > angleE)
            {
                // This moves the end past the start when the flipped range crosses zero: t1 = 3π/2
                // and t2 = π/2 give start 3π/2 and end π/2, so the end becomes 5π/2 and the sweep
                // is π, or 180°.
                angleE += (float)(2.0 * Math.PI);
            }

            float difAngle = angleE - angleB;

            angleB = angleB * 180.0f / (float)Math.PI;
            difAngle = difAngle * 180.0f / (float)Math.PI;

            // 圆弧也需要根据transfrom计算
            center = AutoAndUTils.TransformPoint(center, trans);

            // 计算位置
            float x = (float)(center.X - r);
            float y = (float)(center.Y - r);
            float width = 2.0f * r;
            float height = 2.0f * r;
            
            m_Graphics.DrawArc(pen, x, y, width, height, angleB, difAngle);
        }

        /// <summary>
        /// 绘制文字
        /// </summary>
        /// <param name="textNoteInfo">文本结构</param>
        /// <param name="trans">转化矩阵</param>
        protected void DrawText(TextNoteInfo textNoteInfo, Transform trans)
        {
            // 标题为空，短句跳出
            if (textNoteInfo.m_Text.CompareTo("") == 0)
            {
                return;
            }

            // 计算文本大小
            float fontSize = (float)textNoteInfo.m_Height;
            fontSize = (float)(fontSize * trans.Scale);

            // 创建字体
            Font font = new Font("宋体", fontSize);
            Color color = PenColorToColor(textNoteInfo.m_Color);
            SolidBrush textBrush = new SolidBrush(color);

            // 将文本中心转换到绘图坐标
            XYZ center = AutoAndUTils.TransformPoint(textNoteInfo.m_Center, trans);

            // 计算外包盒
            double width = textNoteInfo.m_BoundingBoxWidth * trans.Scale;
            double height = textNoteInfo.m_BoundingBoxHeight * trans.Scale;

            // 计算外包盒坐标
            double x = center.X - width/2.0;
            double y = center.Y - height/2.0;

            // 构造写文本的外包盒
            Rectangle rectangle = new Rectangle((int)x, (int)y, (int)width, (int)height);

            // 构造文本位置的样式
            StringFormat stringFormat = new StringFormat();
            stringFormat.LineAlignment = StringAlignment.Center;
            stringFormat.Alignment = StringAlignment.Center;

            // 绘制文本
            m_Graphics.FillEllipse(System.Drawing.Brushes.White, rectangle);
            m_Graphics.DrawString(textNoteInfo.m_Text, font, textBrush, rectangle, stringFormat);
        }
    }
}
