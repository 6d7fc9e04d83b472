/*
 * Plain value types describing what to draw. CurveInfo pairs a Revit curve with a pen color and
 * line width behind read-only properties, while TextNoteInfo carries text, color, height, center
 * point and bounding-box size as public fields. Each has a copy constructor and a full
 * constructor, and copies share the same Curve and XYZ references.
 */
using System.Windows.Forms;
using System.Drawing;

using Autodesk.Revit.DB;
using CydaRio.Ramp;
using Autodesk.Revit.UI;

namespace TableTools.Kits
{
    /// <summary>
    /// Its fields can be set only through the constructors, so a value does not change after
    /// creation; default(CurveInfo) has a null curve.
    /// </summary>
    public struct CurveInfo
    {
        Curve m_Curve;
        PenColor m_Color;
        float m_LineWidth;

        public Curve CurveObj
        {
            get { return m_Curve; }
        }
        public PenColor Color
        {
            get { return m_Color; }
        }
        public float LineWidth
        {
            get { return m_LineWidth; }
        }
        /// <summary>
        /// 构造
        /// </summary>
        public CurveInfo(CurveInfo rhs)
        {
            m_Curve = rhs.CurveObj;
            m_Color = rhs.Color;
            m_LineWidth = rhs.m_LineWidth;
        }
        /// <summary>
        /// 构造
        /// </summary>
        public CurveInfo(Curve curve, PenColor color, float lineWidth)
        {
            m_Curve = curve;
            m_Color = color;
            m_LineWidth = lineWidth;
        }
    }
    /// <summary>
    /// Unlike CurveInfo, every field is public and can be changed after construction.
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
        /// 构造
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
        /// <summary>
        /// 构造
        /// </summary>
        public TextNoteInfo(string text, PenColor color, double height, XYZ center, double boundingBoxWidth,double boundingBoxHeight)
        {
            m_Text = text;
            m_Color = color;
            m_Height = height;
            m_Center = center;
            m_BoundingBoxWidth = boundingBoxWidth;
            m_BoundingBoxHeight = boundingBoxHeight;
        }
    }
}
