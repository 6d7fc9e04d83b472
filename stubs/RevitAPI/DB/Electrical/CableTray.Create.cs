// Stand-in for the CAD program's API: creating a cable tray between two points.
namespace Autodesk.Revit.DB.Electrical
{
    public partial class CableTray
    {
        /// <summary>A cable tray of the type from start to end on the level, with its width and height, its offset its start's height above the level, its bottom elevation its start's Z.</summary>
        public static CableTray Create(Document document, ElementId cableTrayType, XYZ startPoint, XYZ endPoint, ElementId levelId)
        {
            CableTray cableTray = new CableTray
            {
                TypeId = cableTrayType,
                Location = new LocationCurve(Line.CreateBound(startPoint, endPoint)),
                Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_CableTray),
                LevelId = levelId
            };
            document.Add(cableTray);
            cableTray.AddParameter("Width", StorageType.Double, 0.0, BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM);
            cableTray.AddParameter("Height", StorageType.Double, 0.0, BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM);
            Level level = document.GetElement(levelId) as Level;
            cableTray.LevelOffset = startPoint.Z - (level == null ? 0 : level.Elevation);
            cableTray.AddParameter("Bottom Elevation", StorageType.Double, startPoint.Z, BuiltInParameter.RBS_CABLETRAY_RISER_BOTTOM_ELEVATION_PARAM);
            return cableTray;
        }
    }
}
