// Stand-in for the CAD program's API: solids, faces, edges and instance geometry. Solids are not
// rebuilt: they hold the faces and edges they are given.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Solid : GeometryObject
    {
        public FaceArray Faces { get; } = new FaceArray();
        public EdgeArray Edges { get; } = new EdgeArray();
        /// <summary>
        /// Volume here is whatever was last set, 0 by default, as is Face.Area; Revit computes both
        /// from the geometry.
        /// </summary>
        public double Volume { get; set; }
    }

    public partial class Face : GeometryObject
    {
        public double Area { get; set; }
        public Reference Reference { get; set; }
    }

    public partial class Edge : GeometryObject
    {
        private readonly Curve m_curve;
        public Edge(Curve curve) { m_curve = curve; }
        public Curve AsCurve() { return m_curve; }
        public IList<XYZ> Tessellate() { return m_curve.Tessellate(); }
    }

    public class FaceArray : IEnumerable
    {
        private readonly List<Face> m_items = new List<Face>();
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public void Append(Face face) { m_items.Add(face); }
        [System.Runtime.CompilerServices.IndexerName("Items")]
        public Face this[int index] { get { return m_items[index]; } }
        public Face get_Item(int index) { return m_items[index]; }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public class EdgeArray : IEnumerable
    {
        private readonly List<Edge> m_items = new List<Edge>();
        public int Size { get { return m_items.Count; } }
        public void Append(Edge edge) { m_items.Add(edge); }
        public Edge this[int index] { get { return m_items[index]; } }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public class GeometryObjectArray : IEnumerable
    {
        private readonly List<GeometryObject> m_items = new List<GeometryObject>();
        public int Size { get { return m_items.Count; } }
        public void Append(GeometryObject item) { m_items.Add(item); }
        public GeometryObject this[int index] { get { return m_items[index]; } }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public class GeometryInstance : GeometryObject
    {
        private readonly GeometryElement m_symbol;
        public GeometryInstance(GeometryElement symbolGeometry, Transform transform) { m_symbol = symbolGeometry; Transform = transform; }
        public Transform Transform { get; }
        public GeometryElement GetSymbolGeometry() { return m_symbol; }
        public GeometryElement GetInstanceGeometry() { return m_symbol.GetTransformed(Transform); }
    }

    public partial class ReferenceArray : IEnumerable
    {
        private readonly List<Reference> m_items = new List<Reference>();
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public void Append(Reference reference) { m_items.Add(reference); }
        public Reference get_Item(int index) { return m_items[index]; }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }
}

namespace Autodesk.Revit.DB
{
    public class SolidArray : IEnumerable
    {
        private readonly List<Solid> m_items = new List<Solid>();
        public int Size { get { return m_items.Count; } }
        public void Append(Solid solid) { m_items.Add(solid); }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }
}
