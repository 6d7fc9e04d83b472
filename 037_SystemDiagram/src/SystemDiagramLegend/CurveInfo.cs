/*
 * Plain data holders for legend geometry: a curve wraps one EdgeInfo with a colour and width, a
 * text note keeps its content and placement, and a fill region keeps a loop of edges. Curves and
 * fill regions cannot change once built, so transforms replace them; text notes expose public
 * fields that are changed in place.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace SystemDiagram.SystemDiagramLegend
{
    /// <summary>
    /// 图例中的一条曲线：边、颜色和线宽。
    /// </summary>
    public class CurveInfo
    {
        private EdgeInfo m_Curve;
        private PenColor m_Color;
        private float m_LineWidth;

        public CurveInfo(EdgeInfo curve, PenColor color, float lineWidth)
        {
            m_Curve = curve;
            m_Color = color;
            m_LineWidth = lineWidth;
        }

        public EdgeInfo CurveObj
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
        /// 没有边或两端重合（长度为零）
        /// </summary>
        public bool IsNull()
        {
            // A zero-length edge also counts as null; IsAlmostEqualTo compares within Revit's
            // tolerance, not exactly.
            return m_Curve == null || m_Curve.StartPoint.IsAlmostEqualTo(m_Curve.EndPoint);
        }
    }

    /// <summary>
    /// 图例中的文字：内容、颜色、字高、中心点和外框宽高。
    /// </summary>
    public class TextNoteInfo
    {
        public string m_Text;
        public PenColor m_Color;
        public double m_Height;
        /// <summary>
        /// This is the anchor point: it is what gets transformed when the legend is scaled, drawn
        /// or previewed.
        /// </summary>
        public XYZ m_Center;
        public double m_BoundingBoxWidth;
        public double m_BoundingBoxHeight;

        public TextNoteInfo(string text, PenColor color, double height, XYZ center, double boundingBoxWidth, double boundingBoxHeight)
        {
            m_Text = text;
            m_Color = color;
            m_Height = height;
            m_Center = center;
            m_BoundingBoxWidth = boundingBoxWidth;
            m_BoundingBoxHeight = boundingBoxHeight;
        }
    }

    /// <summary>
    /// 图例中的填充区域：闭合的边环和颜色。
    /// </summary>
    public class FillRegion
    {
        private List<EdgeInfo> m_EdgeLoop;
        private PenColor m_Color;

        public FillRegion(List<EdgeInfo> edgeLoop, PenColor color)
        {
            // The list is stored by reference, so later changes the caller makes to it show up in
            // the region.
            m_EdgeLoop = edgeLoop;
            m_Color = color;
        }

        public List<EdgeInfo> EdgeLoop
        {
            get { return m_EdgeLoop; }
        }

        public PenColor Color
        {
            get { return m_Color; }
        }
    }
}
