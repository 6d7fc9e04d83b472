// Stand-in for the CAD program's API: a set of views, in the order they were inserted.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ViewSet : IEnumerable
    {
        private readonly List<View> m_views = new List<View>();

        public bool Insert(View item)
        {
            if (m_views.Contains(item)) return false;
            m_views.Add(item);
            return true;
        }

        public IEnumerator GetEnumerator() { return m_views.GetEnumerator(); }
    }
}
