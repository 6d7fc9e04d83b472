// Stand-in for the CAD program's API: a list of combinable elements.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class CombinableElementArray : IEnumerable
    {
        private readonly List<CombinableElement> m_items = new List<CombinableElement>();
        public int Size { get { return m_items.Count; } }
        public void Append(CombinableElement item) { m_items.Add(item); }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }
}
