using System;
using Autodesk.Revit.DB;

namespace Transfer.Utils
{
    public class Geometry
    {
        private const double Epsilon = 1.0e-9;

        /// <summary>
        /// 点相对中心的角度: the angle of the vector from center to point, in the XY plane, from the
        /// X axis counter-clockwise, in [0, 2π).
        /// </summary>
        public static double getAngle(XYZ center, XYZ point)
        {
            XYZ vector = point - center;
            double angle = Math.Atan2(vector.Y, vector.X);
            if (angle < 0)
            {
                angle += 2 * Math.PI;
            }
            return angle;
        }

        /// <summary>
        /// 两数在容差内相等
        /// </summary>
        public static bool IsEqual(double value1, double value2)
        {
            return Math.Abs(value1 - value2) < Epsilon;
        }
    }
}
