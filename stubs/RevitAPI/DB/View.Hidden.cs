// Stand-in for the CAD program's API: elements hidden in a view, kept by element id.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class View
    {
        private readonly HashSet<int> m_hidden = new HashSet<int>();

        public void HideElements(ICollection<ElementId> elementIdSet)
        {
            Document?.CheckModifiable();
            // Ids are added without any check, while the program throws for elements that cannot
            // be hidden.
            foreach (ElementId id in elementIdSet) m_hidden.Add(id.IntegerValue);
        }

        public void UnhideElements(ICollection<ElementId> elementIdSet)
        {
            Document?.CheckModifiable();
            foreach (ElementId id in elementIdSet) m_hidden.Remove(id.IntegerValue);
        }

        internal bool Hides(ElementId id) { return m_hidden.Contains(id.IntegerValue); }
    }

    public partial class Element
    {
        public bool IsHidden(View view) { return view.Hides(Id); }
    }
}
