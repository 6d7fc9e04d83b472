// Stand-in for the CAD program's API: a tag of an element in a view, with its head position and
// whether it has a leader.
namespace Autodesk.Revit.DB
{
    public enum TagMode { TM_ADDBY_CATEGORY, TM_ADDBY_MULTICATEGORY, TM_ADDBY_MATERIAL }

    public enum TagOrientation { Horizontal, Vertical }

    public partial class IndependentTag : Element
    {
        public ElementId TaggedLocalElementId { get; internal set; } = ElementId.InvalidElementId;
        public bool HasLeader { get; set; }
        public TagOrientation TagOrientation { get; set; }

        /// <summary>The tag's head is its location, so that moving the tag moves its head.</summary>
        public XYZ TagHeadPosition
        {
            get { return (Location as LocationPoint)?.Point; }
            set { Document?.CheckModifiable(); Location = new LocationPoint(value); }
        }

        public Element GetTaggedLocalElement() { return Document?.GetElement(TaggedLocalElementId); }
    }
}
