// Stand-in for the CAD program's API: a plane face bounded by a polygon; it intersects lines for real.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class PlanarFace : Face
    {
        private readonly IList<XYZ> m_boundary;

        /// <summary>Stand-in only: the face's outward normal and its boundary's corners, in order.</summary>
        public PlanarFace(XYZ normal, IList<XYZ> boundary)
        {
            Normal = normal.Normalize();
            m_boundary = boundary;
            Origin = boundary[0];
            EdgeLoops.Append(BoundaryLoop());
        }

        public XYZ Normal { get; }
        public XYZ Origin { get; }

        public override SetComparisonResult Intersect(Curve curve, out IntersectionResultArray results)
        {
            results = new IntersectionResultArray();
            Line line = curve as Line;
            if (line == null) return SetComparisonResult.Disjoint;
            XYZ start = line.IsBound ? line.get_EndPoint(0) : line.Origin;
            XYZ direction = line.IsBound ? line.get_EndPoint(1) - start : line.Direction;
            double along = Normal.DotProduct(direction);
            if (System.Math.Abs(along) < 1e-9) return SetComparisonResult.Disjoint;
            double t = Normal.DotProduct(Origin - start) / along;
            if (line.IsBound && (t < -1e-9 || t > 1 + 1e-9)) return SetComparisonResult.Disjoint;
            XYZ point = start + direction * t;
            if (!Contains(point)) return SetComparisonResult.Disjoint;
            results.Append(new IntersectionResult { XYZPoint = point, Parameter = t });
            return SetComparisonResult.Overlap;
        }

        /// <summary>Whether a point of the face's plane lies inside its boundary or on an edge (crossings counted along the plane).</summary>
        private bool Contains(XYZ point)
        {
            for (int i = 0, j = m_boundary.Count - 1; i < m_boundary.Count; j = i++)
            {
                XYZ edge = m_boundary[i] - m_boundary[j];
                double t = (point - m_boundary[j]).DotProduct(edge) / edge.DotProduct(edge);
                if (t >= -1e-9 && t <= 1 + 1e-9 && (m_boundary[j] + edge * t).DistanceTo(point) < 1e-6) return true;
            }
            XYZ u = (m_boundary[1] - m_boundary[0]).Normalize(), v = Normal.CrossProduct(u);
            bool inside = false;
            for (int i = 0, j = m_boundary.Count - 1; i < m_boundary.Count; j = i++)
            {
                double xi = (m_boundary[i] - Origin).DotProduct(u), yi = (m_boundary[i] - Origin).DotProduct(v);
                double xj = (m_boundary[j] - Origin).DotProduct(u), yj = (m_boundary[j] - Origin).DotProduct(v);
                double x = (point - Origin).DotProduct(u), y = (point - Origin).DotProduct(v);
                if ((yi > y) != (yj > y) && x < (xj - xi) * (y - yi) / (yj - yi) + xi) inside = !inside;
            }
            return inside;
        }
    }

    public partial class Face
    {
        /// <summary>A face of no known shape meets nothing; <see cref="PlanarFace"/> computes it.</summary>
        public virtual SetComparisonResult Intersect(Curve curve, out IntersectionResultArray results)
        {
            results = new IntersectionResultArray();
            return SetComparisonResult.Disjoint;
        }
    }
}
