using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Assist;

namespace CalriFen.Task
{
    /// <summary>
    /// 构件辅助：a space's boundary, a wall's line type, ends and thickness (the wall ones hand on to
    /// WallAssistFunc).
    /// </summary>
    public static class ElementExtension
    {
        /// <summary>
        /// 空间是否有边界
        /// </summary>
        public static bool IsHasBoundary(this Space space)
        {
            return space.GetBoundarySegments(new SpatialElementBoundaryOptions()).Count > 0;
        }

        public static WallCurveType GetWallCurveType(this Wall wall)
        {
            return WallAssistFunc.GetWallCurveType(wall);
        }

        public static XYZ GetStartPt(this Wall wall)
        {
            return WallAssistFunc.GetStartPt(wall);
        }

        public static XYZ GetEndPt(this Wall wall)
        {
            return WallAssistFunc.GetEndPt(wall);
        }

        /// <summary>
        /// 墙厚(单位MM)
        /// </summary>
        public static double GetWallThick(this Document doc, Wall wall)
        {
            return WallAssistFunc.GetWallThick(doc, wall);
        }
    }
}
