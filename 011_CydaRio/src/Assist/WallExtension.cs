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
    }
}
