// Stand-in for the CAD program's API: the creation call that tags a room at a point of a view.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public RoomTag NewRoomTag(Room room, UV point, View view)
        {
            return Doc.Add(new RoomTag
            {
                Room = room,
                OwnerViewId = view.Id,
                Location = new LocationPoint(new XYZ(point.U, point.V, 0)),
                Category = Doc.Settings.Categories.get_Item(BuiltInCategory.OST_RoomTags)
            });
        }
    }
}
