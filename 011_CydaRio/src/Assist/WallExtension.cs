using Autodesk.Revit.DB;

namespace CydaRio.Assist
{
    /// <summary>
    /// 墙体扩展方法
    /// </summary>
    public static class WallExtension
    {
        /// <summary>
        /// The wall's location curve.
        /// </summary>
        public static Curve GetWallCurve(this Wall wall)
        {
            return global::Assist.WallAssistFunc.GetWallCurve(wall);
        }

        /// <summary>
        /// The start point of the wall's location curve.
        /// </summary>
        public static XYZ GetStartPt(this Wall wall)
        {
            return global::Assist.WallAssistFunc.GetStartPt(wall);
        }

        /// <summary>
        /// The end point of the wall's location curve.
        /// </summary>
        public static XYZ GetEndPt(this Wall wall)
        {
            return global::Assist.WallAssistFunc.GetEndPt(wall);
        }

        /// <summary>
        /// Whether the wall runs along a line or an arc.
        /// </summary>
        public static global::Assist.WallCurveType GetWallCurveType(this Wall wall)
        {
            return global::Assist.WallAssistFunc.GetWallCurveType(wall);
        }
    }
}
