// Stand-in for the CAD program's API: a set of dimension types.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class DimensionTypeSet : IEnumerable
    {
        private readonly List<DimensionType> m_items = new List<DimensionType>();
        public bool Insert(DimensionType item)
        {
            if (m_items.Contains(item)) return false;
            m_items.Add(item);
            return true;
        }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }
}
