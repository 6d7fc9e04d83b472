// Stand-in for the CAD program's API: a cylinder's face (an arc wall's side), upright, by its lower
// edge (an arc) and its height; it intersects lines for real.
namespace Autodesk.Revit.DB
{
    public class CylindricalFace : Face
    {
        private readonly Arc m_bottom;
        private readonly double m_height;

        /// <summary>Stand-in only: the upright face from its lower edge, the height up.</summary>
        public CylindricalFace(Arc bottom, double height)
        {
            m_bottom = bottom;
            m_height = height;
            Origin = bottom.Center;
        }

        public XYZ Origin { get; }
        public XYZ get_Radius(int index) { return (index == 0 ? m_bottom.XDirection : m_bottom.YDirection) * m_bottom.Radius; }

        public override SetComparisonResult Intersect(Curve curve, out IntersectionResultArray results)
        {
            results = new IntersectionResultArray();
            Line line = curve as Line;
            if (line == null) return SetComparisonResult.Disjoint;
            XYZ start = line.IsBound ? line.get_EndPoint(0) : line.Origin;
            XYZ direction = line.IsBound ? line.get_EndPoint(1) - start : line.Direction;
            // In plan: solve |o + d t| = r, o and d the line's start from the axis and its direction.
            XYZ o = new XYZ(start.X - Origin.X, start.Y - Origin.Y, 0), d = new XYZ(direction.X, direction.Y, 0);
            double a = d.DotProduct(d), b = 2 * o.DotProduct(d), c = o.DotProduct(o) - m_bottom.Radius * m_bottom.Radius;
            double disc = b * b - 4 * a * c;
            if (a < 1e-18 || disc < 0) return SetComparisonResult.Disjoint;
            disc = System.Math.Sqrt(disc);
            foreach (double t in disc < 1e-12 ? new[] { -b / (2 * a) } : new[] { (-b - disc) / (2 * a), (-b + disc) / (2 * a) })
            {
                if (line.IsBound && (t < -1e-9 || t > 1 + 1e-9)) continue;
                XYZ point = start + direction * t;
                double up = point.Z - Origin.Z;
                if (up < -1e-9 || up > m_height + 1e-9 || m_bottom.Distance(new XYZ(point.X, point.Y, Origin.Z)) > 1e-6) continue;
                results.Append(new IntersectionResult { XYZPoint = point, Parameter = t });
            }
            return results.IsEmpty ? SetComparisonResult.Disjoint : SetComparisonResult.Overlap;
        }
    }
}
