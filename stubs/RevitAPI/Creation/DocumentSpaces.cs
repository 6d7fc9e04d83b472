// Stand-in for the CAD program's API: the creation call that places an MEP space.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>
        /// A space on the level, at the plan point given, with the parameters the program gives a new
        /// space: its upper limit is its own level with the default limit offset of 8 ft (so its unbounded
        /// height is 8 ft), and its finishes are empty text.
        /// </summary>
        public Space NewSpace(Level level, UV point)
        {
            Space space = new Space
            {
                LevelId = level.Id,
                Location = new LocationPoint(new XYZ(point.U, point.V, level.Elevation)),
                Category = Doc.Settings.Categories.get_Item(BuiltInCategory.OST_MEPSpaces)
            };
            space.AddParameter("Upper Limit", StorageType.ElementId, level.Id, BuiltInParameter.ROOM_UPPER_LEVEL);
            space.AddParameter("Limit Offset", StorageType.Double, 8.0, BuiltInParameter.ROOM_UPPER_OFFSET);
            space.AddParameter("Unbounded Height", StorageType.Double, 8.0, BuiltInParameter.ROOM_HEIGHT);
            space.AddParameter("Ceiling Finish", StorageType.String, "", BuiltInParameter.ROOM_FINISH_CEILING);
            space.AddParameter("Wall Finish", StorageType.String, "", BuiltInParameter.ROOM_FINISH_WALL);
            space.AddParameter("Floor Finish", StorageType.String, "", BuiltInParameter.ROOM_FINISH_FLOOR);
            return Doc.Add(space);
        }
    }
}
