using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CydaRio.Assist
{
    /// <summary>
    /// 曲线扩展方法
    /// </summary>
    public static class CurveExtension
    {
        /// <summary>
        /// Line or arc; any other curve is eError.
        /// </summary>
        public static global::Assist.CurveType GetCurveType(this Curve curve)
        {
            if (curve is Line)
            {
                return global::Assist.CurveType.eLine;
            }
            if (curve is Arc)
            {
                return global::Assist.CurveType.eArc;
            }
            return global::Assist.CurveType.eError;
        }

        /// <summary>
        /// The line's vector from its start to its end.
        /// </summary>
        public static XYZ GetVector(this Line line)
        {
            return global::Assist.LineAssistFunc.GetVector(line);
        }

        /// <summary>
        /// The point of the curve (extended if asked) closest to pt.
        /// </summary>
        public static XYZ GetClosestPointTo(this UIApplication uiApp, Curve curve, XYZ pt, bool extend)
        {
            return global::Assist.CurveAssistFunc.GetClosestPointTo(uiApp, curve, pt, extend);
        }
    }
}
