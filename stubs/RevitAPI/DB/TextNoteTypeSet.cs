// Stand-in for the CAD program's API: a set of text types.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class TextNoteTypeSet : IEnumerable
    {
        private readonly List<TextNoteType> m_items = new List<TextNoteType>();
        public int Size { get { return m_items.Count; } }
        public bool Insert(TextNoteType item)
        {
            if (m_items.Contains(item)) return false;
            m_items.Add(item);
            return true;
        }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }
}
