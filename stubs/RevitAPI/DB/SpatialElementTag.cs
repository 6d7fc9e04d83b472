// Stand-in for the CAD program's API: the tag of a room, area or space, placed in a view.
namespace Autodesk.Revit.DB
{
    public class SpatialElementTag : Element
    {
        public UV TagHeadPosition { get; set; }
    }
}
