// Stand-in for the CAD program's API: the selection's element set (the older interface), whose
// Add selects the element, Erase deselects it and Clear empties the selection.
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public class SelElementSet : ElementSet
    {
        private readonly List<ElementId> m_selected;

        internal SelElementSet(List<ElementId> selected) { m_selected = selected; }

        public void Add(Element element)
        {
            if (Insert(element)) m_selected.Add(element.Id);
        }

        public new bool Erase(Element element)
        {
            m_selected.Remove(element.Id);
            return base.Erase(element);
        }

        public new void Clear()
        {
            base.Clear();
            m_selected.Clear();
        }
    }
}
