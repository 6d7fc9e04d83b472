// Stand-in for the CAD program's API: walking a family's types with the older iterator.
using System.Collections;

namespace Autodesk.Revit.DB
{
    public partial class FamilySymbolSet
    {
        public FamilySymbolSetIterator ForwardIterator() { return new FamilySymbolSetIterator(GetEnumerator()); }
    }

    public class FamilySymbolSetIterator : IEnumerator
    {
        private readonly IEnumerator m_items;

        internal FamilySymbolSetIterator(IEnumerator items) { m_items = items; }

        public object Current { get { return m_items.Current; } }
        public bool MoveNext() { return m_items.MoveNext(); }
        public void Reset() { m_items.Reset(); }
    }
}
