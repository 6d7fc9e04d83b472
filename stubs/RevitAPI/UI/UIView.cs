// Stand-in for the CAD program's API: the open window of a view (the active view's, here), which
// keeps the rectangle it was last zoomed to.
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class UIView
    {
        public UIView(ElementId viewId) { ViewId = viewId; }
        public ElementId ViewId { get; }
        public XYZ[] ZoomCorners { get; private set; }
        public void ZoomAndCenterRectangle(XYZ viewCorner1, XYZ viewCorner2) { ZoomCorners = new[] { viewCorner1, viewCorner2 }; }
    }

    public partial class UIDocument
    {
        private List<UIView> m_openUIViews;

        public IList<UIView> GetOpenUIViews()
        {
            if (m_openUIViews == null && ActiveView != null) m_openUIViews = new List<UIView> { new UIView(ActiveView.Id) };
            return m_openUIViews ?? new List<UIView>();
        }
    }
}
