// Stand-in for the CAD program's API: a tag of an element in a view, with its head position and
// whether it has a leader.
namespace Autodesk.Revit.DB
{
    public enum TagMode { TM_ADDBY_CATEGORY, TM_ADDBY_MULTICATEGORY, TM_ADDBY_MATERIAL }

    public enum TagOrientation { Horizontal, Vertical }

    public class IndependentTag : Element
    {
        private XYZ m_head;

        public ElementId TaggedLocalElementId { get; internal set; } = ElementId.InvalidElementId;
        public bool HasLeader { get; set; }
        public TagOrientation TagOrientation { get; set; }

        public XYZ TagHeadPosition
        {
            get { return m_head; }
            set { Document?.CheckModifiable(); m_head = value; }
        }

        public Element GetTaggedLocalElement() { return Document?.GetElement(TaggedLocalElementId); }
    }
}
