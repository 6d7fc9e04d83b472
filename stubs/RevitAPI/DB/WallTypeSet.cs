// Stand-in for the CAD program's API: a set of wall types.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Insert refuses a wall type already held, returning false.
    /// </summary>
    public class WallTypeSet : IEnumerable
    {
        private readonly List<WallType> m_items = new List<WallType>();
        public int Size { get { return m_items.Count; } }
        public bool Contains(WallType item) { return m_items.Contains(item); }
        public bool Insert(WallType item)
        {
            if (m_items.Contains(item)) return false;
            m_items.Add(item);
            return true;
        }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }
}
