// Stand-in for the CAD program's API: the room a space stands in (the room of its level holding its
// location point; none: null).
using System.Linq;
using Autodesk.Revit.DB.Architecture;

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class Space
    {
        public Room Room
        {
            get
            {
                XYZ point = (Location as LocationPoint)?.Point;
                if (point == null || Document == null) return null;
                return Document.Elements.OfType<Room>().FirstOrDefault(room => room.LevelId == LevelId && room.IsPointInRoom(point));
            }
        }
    }
}
