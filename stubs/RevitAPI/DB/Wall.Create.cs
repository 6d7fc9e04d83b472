// Stand-in for the CAD program's API: a wall of the document's default type (its first wall type)
// along a curve on a level, 10 feet high, located by its center line.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Wall
    {
        public static Wall Create(Document document, Curve curve, ElementId levelId, bool structural)
        {
            WallType defaultType = document.Elements.OfType<WallType>().OrderBy(t => t.Id.IntegerValue).FirstOrDefault();
            Wall wall = Create(document, curve, defaultType?.Id ?? ElementId.InvalidElementId, levelId, 10.0, 0.0, false, structural);
            wall.AddParameter("Location Line", StorageType.Integer, (int)WallLocationLine.WallCenterline, BuiltInParameter.WALL_KEY_REF_PARAM);
            return wall;
        }
    }
}
