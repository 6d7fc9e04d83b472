using Autodesk.Revit.DB;

namespace CydaRio.AxisModule
{
    /// <summary>
    /// 几何计算: the foot of a point on a line or on an arc's circle (what the column alignment
    /// calls).
    /// </summary>
    public partial class Geometry
    {
        /// <summary>
        /// Foot of the point on the curve: on a line taken as unbounded, or the nearest point of
        /// an arc's circle, in the arc's plane.
        /// </summary>
        public static XYZ CalculateFootPoint(Curve curve, XYZ point)
        {
            Arc arc = curve as Arc;
            if (arc == null)
            {
                return CalculateFootPoint(curve.get_EndPoint(0), curve.get_EndPoint(1), point);
            }
            XYZ onPlane = point - arc.Normal * (point - arc.Center).DotProduct(arc.Normal);
            return arc.Center + (onPlane - arc.Center).Normalize() * arc.Radius;
        }
    }
}
