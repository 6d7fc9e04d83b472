// Stand-in for the CAD program's API: a tag of a room in a view, showing the room's name.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB.Architecture
{
    public class RoomTag : Element
    {
        public Room Room { get; internal set; }
    }
}
