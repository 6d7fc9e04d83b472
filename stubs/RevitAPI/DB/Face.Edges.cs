// Stand-in for the CAD program's API: a face's normal at a point and the place of an edge's point
// on the face. A plane face's edge loop is its boundary; a face of no known shape has no normal.

namespace Autodesk.Revit.DB
{
    public partial class Face
    {
        public virtual XYZ ComputeNormal(UV point) { return XYZ.Zero; }
        /// <summary>Stand-in only: the face coordinates of a point of the face.</summary>
        internal virtual UV ToUV(XYZ point) { return UV.Zero; }
    }

    public partial class PlanarFace
    {
        /// <summary>The boundary's sides, in order, as one loop of edges.</summary>
        private EdgeArray BoundaryLoop()
        {
            EdgeArray loop = new EdgeArray();
            for (int i = 0; i < m_boundary.Count; i++)
                loop.Append(new Edge(Line.CreateBound(m_boundary[i], m_boundary[(i + 1) % m_boundary.Count])));
            return loop;
        }

        public override XYZ ComputeNormal(UV point) { return Normal; }

        internal override UV ToUV(XYZ point)
        {
            XYZ u = (m_boundary[1] - m_boundary[0]).Normalize(), v = Normal.CrossProduct(u);
            return new UV((point - Origin).DotProduct(u), (point - Origin).DotProduct(v));
        }
    }

    public partial class Edge
    {
        public UV EvaluateOnFace(double param, Face face) { return face.ToUV(AsCurve().Evaluate(param, true)); }
    }

    public partial class EdgeArrayArray
    {
        public EdgeArray this[int index] { get { return m_items[index]; } }
    }
}
