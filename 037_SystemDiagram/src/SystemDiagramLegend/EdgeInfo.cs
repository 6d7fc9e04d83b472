/*
 * Stores a line or an arc as two end points plus a bulge, the ratio of the arc's sagitta to half
 * its chord, and converts to and from Revit curves. FromCurve measures the bulge from an arc's
 * midpoint, MiddlePoint rebuilds that midpoint, and ToCurve passes it to Arc.Create. The three
 * therefore share one sign convention.
 */
using Autodesk.Revit.DB;
using SystemDiagram.Utils;

namespace SystemDiagram.SystemDiagramLegend
{
    /// <summary>
    /// 图例的一条边：起点、终点和凸度（0 为直线；否则为圆弧，凸度 = tan(圆心角/4)，正值为逆时针）。
    /// </summary>
    public class EdgeInfo
    {
        private XYZ m_StartPoint;
        private XYZ m_EndPoint;
        private double m_Bulge;

        public EdgeInfo(XYZ startPoint, XYZ endPoint, double bulge)
        {
            m_StartPoint = startPoint;
            m_EndPoint = endPoint;
            m_Bulge = bulge;
        }

        public XYZ StartPoint
        {
            get { return m_StartPoint; }
        }

        public XYZ EndPoint
        {
            get { return m_EndPoint; }
        }

        public double Bulge
        {
            get { return m_Bulge; }
        }

        /// <summary>
        /// 圆弧的中点（直线时为弦的中点）：弦中点沿弦方向的右法向偏移 凸度×半弦长。
        /// </summary>
        public XYZ MiddlePoint()
        {
            XYZ chord = m_EndPoint - m_StartPoint;
            XYZ middle = (m_StartPoint + m_EndPoint) / 2;
            XYZ right = new XYZ(chord.Y, -chord.X, 0);
            // Example: start (0,0,0), end (2,0,0) and bulge 1 give right = (0,-2,0) and midpoint
            // (1,0,0)+(0,-1,0) = (1,-1,0), the middle of a half circle.
            return middle + right * (m_Bulge / 2);
        }

        /// <summary>
        /// 按变换后的端点生成直线或圆弧
        /// </summary>
        public Curve ToCurve(Transform transform)
        {
            XYZ startPoint = transform.OfPoint(m_StartPoint);
            XYZ endPoint = transform.OfPoint(m_EndPoint);
            if (Geometry.IsEqual(m_Bulge, 0))
            {
                return Line.get_Bound(startPoint, endPoint);
            }
            // The midpoint is built from the untransformed ends and then transformed, so under
            // translation, rotation or uniform scaling it still lies on the moved arc.
            return Arc.Create(startPoint, endPoint, transform.OfPoint(MiddlePoint()));
        }

        /// <summary>
        /// 由直线或圆弧得到边：圆弧的凸度由其中点到弦的距离求得。
        /// </summary>
        public static EdgeInfo FromCurve(Curve curve)
        {
            XYZ startPoint = curve.get_EndPoint(0);
            XYZ endPoint = curve.get_EndPoint(1);
            if (!(curve is Arc))
            {
                return new EdgeInfo(startPoint, endPoint, 0);
            }
            XYZ chord = endPoint - startPoint;
            XYZ offset = curve.Evaluate(0.5, true) - (startPoint + endPoint) / 2;
            XYZ right = new XYZ(chord.Y, -chord.X, 0);
            // Projects the midpoint's offset onto the right normal, divides by that normal's
            // squared length (the chord length squared) and doubles the result. For the half
            // circle above, offset (0,-1,0) gives 2/4*2 = 1.
            double bulge = offset.DotProduct(right) / right.DotProduct(right) * 2;
            return new EdgeInfo(startPoint, endPoint, bulge);
        }

        public EdgeInfo Transform(Transform transform)
        {
            // The bulge is a ratio of lengths, so it is kept unchanged.
            return new EdgeInfo(transform.OfPoint(m_StartPoint), transform.OfPoint(m_EndPoint), m_Bulge);
        }
    }
}
