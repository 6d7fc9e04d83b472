// Stand-in for the CAD program's API: a face's edge loops (outer and inner), each an array of edges.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class Face
    {
        public EdgeArrayArray EdgeLoops { get; } = new EdgeArrayArray();
    }

    public partial class EdgeArrayArray : IEnumerable
    {
        private readonly List<EdgeArray> m_items = new List<EdgeArray>();
        public void Append(EdgeArray loop) { m_items.Add(loop); }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }
}
