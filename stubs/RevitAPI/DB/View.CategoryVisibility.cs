// Stand-in for the CAD program's API: categories hidden in a view, kept by category id.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class View
    {
        private readonly HashSet<int> m_hiddenCategories = new HashSet<int>();

        public bool getVisibility(Category category) { return !m_hiddenCategories.Contains(category.Id.IntegerValue); }

        public void setVisibility(Category category, bool visible)
        {
            Document?.CheckModifiable();
            if (visible) m_hiddenCategories.Remove(category.Id.IntegerValue); else m_hiddenCategories.Add(category.Id.IntegerValue);
        }
    }
}
