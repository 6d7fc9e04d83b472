// Stand-in for the CAD program's API: passes the elements owned by one view (view-specific
// elements such as tags), or with inverted those that are not.
namespace Autodesk.Revit.DB
{
    public class ElementOwnerViewFilter : ElementFilter
    {
        private readonly ElementId m_viewId;
        private readonly bool m_inverted;

        public ElementOwnerViewFilter(ElementId viewId) : this(viewId, false) { }
        public ElementOwnerViewFilter(ElementId viewId, bool inverted) { m_viewId = viewId; m_inverted = inverted; }
        public override bool PassesFilter(Element element) { return (element.OwnerViewId == m_viewId) != m_inverted; }
    }
}
