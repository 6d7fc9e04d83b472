/*
 * Provides static helpers for tolerance-based comparisons, mass and volume conversion, and
 * cross-section geometry. IsZero and IsEqual compare against a selectable precision, with 0.001 as
 * the default. Oval sections are modelled as a circle of the short axis plus a rectangle between
 * the ends. The area and circumference helpers are built on the round and rectangular formulas.
 */
using System;
using System.Linq;

namespace WelviVio.MEP
{
    public static class HYMathUtility
    {
        public const double PRECISION1 = 0.1;
        public const double PRECISION2 = 0.01;
        public const double PRECISION3 = 0.001;
        public const double PRECISION4 = 0.0001;
        public const double PRECISION5 = 0.00001;
        public const double PRECISION6 = 0.000001;
        public const double PRECISION7 = 0.0000001;
        public const double PRECISION8 = 0.00000001;
        public const double PRECISION9 = 0.000000001;
        /// <summary>
        /// The comparison is strict, so with the default 0.001, the value 0.0009 counts as zero but
        /// 0.001 does not.
        /// </summary>
        public static bool IsZero(double d, double prec=PRECISION3)
        {
            return Math.Abs(d) < prec;
        }
        public static bool IsEqual(double a,double b, double prec = PRECISION3)
        {
            return IsZero(a - b, prec);
        }
        public static double Volume(double mass,double density)
        {
            // Returns 0 instead of dividing when density is within 0.001 of zero.
            if (IsZero(density))
            {
                return 0.0;
            }

            return mass / density;
        }
        public static double Mass(double volume,double density)
        {
            return volume * density;
        }
        public static double Area_Rectangular(double w,double h)
        {
            return w * h;
        }
        public static double Circumference_Rectangular(double w,double h)
        {
            return 2.0 * (w + h);
        }

        public static double Area_Round(double diameter)
        {
            return Math.PI * diameter * diameter / 4.0;
        }
        public static double Circumference_Round(double diameter)
        {
            return Math.PI * diameter;
        }
        /// <summary>
        /// Inverts Area_Round, so an area of π gives a diameter of 2.
        /// </summary>
        public static double Diameter(double area)
        {
            return 2.0*Math.Sqrt(area / Math.PI);
        }
        /// <summary>
        /// Axis order does not matter. Axes 10 and 4 give π·4 + 2·6 ≈ 24.57.
        /// </summary>
        public static double Circumference_Oval(double longAxis,double shortAxis)
        {
            double max = Math.Max(longAxis, shortAxis);
            double min = Math.Min(longAxis, shortAxis);
            return Math.PI * min + 2.0 * (max - min);
        }
        /// <summary>
        /// Axes 10 and 4 give 4π for the circle plus 6·4 for the rectangle, about 36.57.
        /// </summary>
        public static double Area_Oval(double longAxis,double shortAxis)
        {
            double max = Math.Max(longAxis, shortAxis);
            double min = Math.Min(longAxis, shortAxis);
            return Area_Round(min) + Area_Rectangular(max - min, min);
        }
        public static double RToD(double r)
        {
            return 180.0 * r / Math.PI;
        }
        public static double DToR(double d)
        {
            return d * Math.PI / 180.0;
        }
    }
}
