// Stand-in for the CAD program's API: a face's edge loops, its normal at a point and the place of
// an edge's point on the face. A plane face's loop is its boundary; a face of no known shape has
// no edges and no normal.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class Face
    {
        public virtual EdgeArrayArray EdgeLoops { get { return new EdgeArrayArray(); } }
        public virtual XYZ ComputeNormal(UV point) { return XYZ.Zero; }
        /// <summary>Stand-in only: the face coordinates of a point of the face.</summary>
        internal virtual UV ToUV(XYZ point) { return UV.Zero; }
    }

    public partial class PlanarFace
    {
        public override EdgeArrayArray EdgeLoops
        {
            get
            {
                EdgeArray loop = new EdgeArray();
                for (int i = 0; i < m_boundary.Count; i++)
                    loop.Append(new Edge(Line.CreateBound(m_boundary[i], m_boundary[(i + 1) % m_boundary.Count])));
                EdgeArrayArray loops = new EdgeArrayArray();
                loops.Append(loop);
                return loops;
            }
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

    public class EdgeArrayArray : IEnumerable
    {
        private readonly List<EdgeArray> m_items = new List<EdgeArray>();
        public int Size { get { return m_items.Count; } }
        public void Append(EdgeArray loop) { m_items.Add(loop); }
        public EdgeArray this[int index] { get { return m_items[index]; } }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }
}
