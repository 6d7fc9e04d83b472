// Stand-in for the CAD program's API: the creation call that places an MEP space.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>A space on the level, at the plan point given.</summary>
        public Space NewSpace(Level level, UV point)
        {
            Space space = new Space
            {
                LevelId = level.Id,
                Location = new LocationPoint(new XYZ(point.U, point.V, level.Elevation)),
                Category = Doc.Settings.Categories.get_Item(BuiltInCategory.OST_MEPSpaces)
            };
            return Doc.Add(space);
        }
    }
}
