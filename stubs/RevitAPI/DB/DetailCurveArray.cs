// Stand-in for the CAD program's API: a list of detail curves.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class DetailCurveArray : IEnumerable
    {
        private readonly List<DetailCurve> m_items = new List<DetailCurve>();
        public int Size { get { return m_items.Count; } }
        public void Append(DetailCurve item) { m_items.Add(item); }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }
}
