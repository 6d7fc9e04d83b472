using System;
using Autodesk.Revit.DB;

namespace CydaRio.AxisModule
{
    /// <summary>
    /// 几何计算: arcs by their ends and bulge (the tangent of a quarter of the sweep, positive when
    /// the arc turns anticlockwise from start to end), angles about a centre, plane boxes and
    /// comparisons (what the column profile and import call).
    /// </summary>
    public partial class Geometry
    {
        public static bool LessThan(double value1, double value2)
        {
            return value1 - value2 < -Epsilon;
        }

        public static bool Greaterthan_Or_Equal(double value1, double value2)
        {
            return !LessThan(value1, value2);
        }

        /// <summary>
        /// Perpendicular vectors.
        /// </summary>
        public static bool IsVertical(XYZ vector1, XYZ vector2)
        {
            return Math.Abs(vector1.Normalize().DotProduct(vector2.Normalize())) < 1e-6;
        }

        /// <summary>
        /// 点相对中心的角度: from the X axis, anticlockwise, in [0, 2π).
        /// </summary>
        public static double getAngle(XYZ center, XYZ point)
        {
            double angle = Math.Atan2(point.Y - center.Y, point.X - center.X);
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        /// <summary>
        /// 两角之间的夹角: from the first angle to the second, anticlockwise or clockwise, in [0, 2π).
        /// </summary>
        public static double BetweenTheAngles(double startAngle, double endAngle, bool isAnticlockwise)
        {
            double angle = isAnticlockwise ? endAngle - startAngle : startAngle - endAngle;
            while (angle < 0) angle += 2 * Math.PI;
            while (angle >= 2 * Math.PI) angle -= 2 * Math.PI;
            return angle;
        }

        /// <summary>
        /// 圆弧的突度: of the arc about the centre from start to end, turning anticlockwise or
        /// clockwise; negative when clockwise.
        /// </summary>
        public static double GetBulge(XYZ ptStart, XYZ ptEnd, XYZ ptCenter, bool isAnticlockwise)
        {
            double sweep = BetweenTheAngles(getAngle(ptCenter, ptStart), getAngle(ptCenter, ptEnd), isAnticlockwise);
            double bulge = Math.Tan(sweep / 4);
            return isAnticlockwise ? bulge : -bulge;
        }

        /// <summary>
        /// 由突度求圆心: on the left of start-to-end for a positive bulge under a half circle.
        /// </summary>
        public static void GetCenterWithBulge(XYZ ptStart, XYZ ptEnd, double bulge, ref XYZ ptCenter)
        {
            XYZ chord = ptEnd - ptStart;
            XYZ left = new XYZ(-chord.Y, chord.X, 0).Normalize();
            double distance = chord.GetLength() / 2 * (1 - bulge * bulge) / (2 * bulge);
            ptCenter = (ptStart + ptEnd) / 2 + left * distance;
        }

        public static BoundingBoxUV CalculateBoundingBox2D(Line line)
        {
            return TableTools.Utilities.Geometry.CalculateBoundingBox2D(line);
        }

        public static BoundingBoxUV CalculateBoundingBox2D(Arc arc)
        {
            return TableTools.Utilities.Geometry.CalculateBoundingBox2D(arc);
        }

        public static BoundingBoxUV BoundingBoxesMerge(BoundingBoxUV box1, BoundingBoxUV box2)
        {
            return TableTools.Utilities.Geometry.BoundingBoxesMerge(box1, box2);
        }

        public static XYZ CalculatMidPoint(Line line)
        {
            return CalculatMidPoint(line.get_EndPoint(0), line.get_EndPoint(1));
        }

        public static XYZ CalculatMidPoint(Arc arc)
        {
            return CalculatMidPoint(arc.get_EndPoint(0), arc.get_EndPoint(1), arc.Center, arc.Normal);
        }

        public static void GetArcAngles(Arc arc, ref double startAngle, ref double endAngle)
        {
            TableTools.Utilities.Geometry.GetArcAngles(arc, ref startAngle, ref endAngle);
        }

        public static XYZ TransformPoint(XYZ point, Transform transform)
        {
            return transform.OfPoint(point);
        }
    }
}
