using Autodesk.Revit.DB;

namespace Assist
{
    public partial class ArcAssistFunc
    {
        /// <summary>
        /// 圆弧上一点的切线方向, the way the arc runs (counter-clockwise about its normal).
        /// </summary>
        public static XYZ GetArcTangentVector(Arc arc, XYZ pt)
        {
            return arc.Normal.CrossProduct(pt - arc.Center).Normalize();
        }

        /// <summary>
        /// 圆弧中点
        /// </summary>
        public static XYZ GetArcMidPoint(Arc arc)
        {
            return arc.Evaluate(0.5, true);
        }
    }
}
