// Stand-in for the CAD program's API: walking what a collector passed, one element at a time.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class FilteredElementCollector
    {
        public FilteredElementIterator GetElementIterator() { return new FilteredElementIterator(ToElements()); }
    }

    public class FilteredElementIterator
    {
        private readonly IList<Element> m_items;
        private int m_index = -1;
        internal FilteredElementIterator(IList<Element> items) { m_items = items; }
        public bool MoveNext() { return ++m_index < m_items.Count; }
        public void Reset() { m_index = -1; }
        public Element Current { get { return m_items[m_index]; } }
    }
}
