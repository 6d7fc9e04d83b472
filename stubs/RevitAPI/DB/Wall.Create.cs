// Stand-in for the CAD program's API: every wall has its location line parameter (its center line
// unless set); a wall of the document's default type (its first wall type) along a curve on a
// level, 10 feet high.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Wall
    {
        public Wall()
        {
            AddParameter("Location Line", StorageType.Integer, (int)WallLocationLine.WallCenterline, BuiltInParameter.WALL_KEY_REF_PARAM);
        }

        public static Wall Create(Document document, Curve curve, ElementId levelId, bool structural)
        {
            WallType defaultType = document.Elements.OfType<WallType>().OrderBy(t => t.Id.IntegerValue).FirstOrDefault();
            return Create(document, curve, defaultType?.Id ?? ElementId.InvalidElementId, levelId, 10.0, 0.0, false, structural);
        }
    }
}
