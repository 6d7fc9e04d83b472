// Stand-in for the CAD program's API: the tag of a space.
namespace Autodesk.Revit.DB.Mechanical
{
    public class SpaceTag : SpatialElementTag
    {
        public ElementId TaggedSpaceId { get; set; } = ElementId.InvalidElementId;

        public Space Space { get { return Document?.GetElement(TaggedSpaceId) as Space; } }
    }
}
