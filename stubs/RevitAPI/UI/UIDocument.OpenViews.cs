// Stand-in for the CAD program's API: the open view windows of a document (the active view's).
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public partial class UIDocument
    {
        public IList<UIView> GetOpenUIViews()
        {
            List<UIView> views = new List<UIView>();
            if (ActiveView != null) views.Add(new UIView(ActiveView.Id));
            return views;
        }
    }
}
