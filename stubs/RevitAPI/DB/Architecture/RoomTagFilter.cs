// Stand-in for the CAD program's API: passes the room tags.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB.Architecture
{
    public class RoomTagFilter : ElementFilter
    {
        public override bool PassesFilter(Element element) { return element is RoomTag; }
    }
}
