// Stand-in for the CAD program's API: the set of selected elements of the 2012-2014 API; adding
// to it or clearing it changes the selection.
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class SelElementSet : ElementSet
    {
        private readonly List<ElementId> m_selected;

        public SelElementSet(List<ElementId> selected)
        {
            m_selected = selected;
        }

        public void Add(Element element)
        {
            if (Insert(element))
            {
                m_selected.Add(element.Id);
            }
        }

        public new void Clear()
        {
            base.Clear();
            m_selected.Clear();
        }
    }
}
