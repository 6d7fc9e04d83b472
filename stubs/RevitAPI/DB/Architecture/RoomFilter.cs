// Stand-in for the CAD program's API: passes the rooms.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB.Architecture
{
    public class RoomFilter : ElementFilter
    {
        public override bool PassesFilter(Element element) { return element is Room; }
    }
}
