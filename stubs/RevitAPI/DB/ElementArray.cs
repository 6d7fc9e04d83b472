// Stand-in for the CAD program's API: an array of elements.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Holds elements in append order for indexing and enumeration.
    /// </summary>
    public class ElementArray : IEnumerable
    {
        private readonly List<Element> m_items = new List<Element>();
        public int Size { get { return m_items.Count; } }
        public void Append(Element element) { m_items.Add(element); }
        public Element this[int index] { get { return m_items[index]; } }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }
}
