// Stand-in for the CAD program's API: creation of rooms (named 房间), unplaced in a phase, then placed in a
// plan circuit (at its centre, on its level, with its area and its corners as boundary); a new one when none is given.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public Room NewRoom(Phase phase)
        {
            Room room = new Room { Category = Doc.Settings.Categories.get_Item(BuiltInCategory.OST_Rooms) };
            room.AddParameter("Phase", StorageType.ElementId, phase?.Id ?? ElementId.InvalidElementId);
            room.AddParameter("Name", StorageType.String, "房间", BuiltInParameter.ROOM_NAME);
            return Doc.Add(room);
        }

        public Room NewRoom(Room room, PlanCircuit circuit)
        {
            Doc.CheckModifiable();
            room = room ?? NewRoom(null);
            if (circuit.IsRoomLocated) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The circuit already holds a room.");
            room.Location = new LocationPoint(circuit.Centre);
            room.Area = circuit.Area;
            room.Boundary = circuit.Corners;
            room.LevelId = circuit.Level.Id;
            circuit.IsRoomLocated = true;
            return room;
        }
    }
}
