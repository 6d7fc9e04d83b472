// Stand-in for the CAD program's API: points and vectors, in the program's internal feet.
using System;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Points and vectors (XYZ) and surface parameters (UV) that never change after construction:
    /// each arithmetic method and operator returns a new value. Normalize gives a zero vector when
    /// the length is under 1e-12, and the length and equality checks use 1e-9 unless a tolerance is
    /// given. AngleOnPlaneTo projects both vectors onto the plane of the normal and takes the
    /// signed atan2 angle, shifting negatives up by 2 pi: from BasisX to the negative of BasisY
    /// about BasisZ, atan2 gives -pi/2, returned as 3 pi/2.
    /// </summary>
    public class XYZ
    {
        public XYZ() : this(0, 0, 0) { }
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static XYZ Zero { get { return new XYZ(0, 0, 0); } }
        public static XYZ BasisX { get { return new XYZ(1, 0, 0); } }
        public static XYZ BasisY { get { return new XYZ(0, 1, 0); } }
        public static XYZ BasisZ { get { return new XYZ(0, 0, 1); } }

        public double get_Item(int index) { return index == 0 ? X : index == 1 ? Y : Z; }

        public XYZ Add(XYZ v) { return new XYZ(X + v.X, Y + v.Y, Z + v.Z); }
        public XYZ Subtract(XYZ v) { return new XYZ(X - v.X, Y - v.Y, Z - v.Z); }
        public XYZ Multiply(double f) { return new XYZ(X * f, Y * f, Z * f); }
        public XYZ Divide(double f) { return new XYZ(X / f, Y / f, Z / f); }
        public XYZ Negate() { return new XYZ(-X, -Y, -Z); }

        public double DotProduct(XYZ v) { return X * v.X + Y * v.Y + Z * v.Z; }
        public XYZ CrossProduct(XYZ v) { return new XYZ(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X); }
        public double TripleProduct(XYZ m, XYZ n) { return DotProduct(m.CrossProduct(n)); }
        public double GetLength() { return Math.Sqrt(X * X + Y * Y + Z * Z); }
        public double DistanceTo(XYZ p) { return Subtract(p).GetLength(); }

        public XYZ Normalize()
        {
            double len = GetLength();
            return len < 1e-12 ? new XYZ(0, 0, 0) : Divide(len);
        }

        public bool IsZeroLength() { return GetLength() < 1e-9; }
        public bool IsUnitLength() { return Math.Abs(GetLength() - 1) < 1e-9; }
        public bool IsAlmostEqualTo(XYZ p) { return IsAlmostEqualTo(p, 1e-9); }
        public bool IsAlmostEqualTo(XYZ p, double tolerance) { return DistanceTo(p) <= tolerance; }

        /// <summary>The angle to another vector, from 0 to pi.</summary>
        public double AngleTo(XYZ v)
        {
            double d = Normalize().DotProduct(v.Normalize());
            return Math.Acos(Math.Max(-1, Math.Min(1, d)));
        }

        /// <summary>The angle from this vector to another, counter-clockwise about the normal, from 0 to 2 pi.</summary>
        public double AngleOnPlaneTo(XYZ right, XYZ normal)
        {
            XYZ n = normal.Normalize();
            XYZ a = Subtract(n.Multiply(DotProduct(n))), b = right.Subtract(n.Multiply(right.DotProduct(n)));
            double angle = Math.Atan2(n.DotProduct(a.CrossProduct(b)), a.DotProduct(b));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        public static XYZ operator +(XYZ a, XYZ b) { return a.Add(b); }
        public static XYZ operator -(XYZ a, XYZ b) { return a.Subtract(b); }
        public static XYZ operator -(XYZ a) { return a.Negate(); }
        public static XYZ operator *(XYZ a, double f) { return a.Multiply(f); }
        public static XYZ operator *(double f, XYZ a) { return a.Multiply(f); }
        public static XYZ operator /(XYZ a, double f) { return a.Divide(f); }

        public override string ToString() { return string.Format("({0:0.000000000}, {1:0.000000000}, {2:0.000000000})", X, Y, Z); }
    }

    public partial class UV
    {
        public UV() : this(0, 0) { }
        public UV(double u, double v) { U = u; V = v; }
        public double U { get; }
        public double V { get; }
        public static UV Zero { get { return new UV(0, 0); } }
        public static UV BasisU { get { return new UV(1, 0); } }
        public static UV BasisV { get { return new UV(0, 1); } }
        public double get_Item(int index) { return index == 0 ? U : V; }
        public UV Add(UV p) { return new UV(U + p.U, V + p.V); }
        public UV Subtract(UV p) { return new UV(U - p.U, V - p.V); }
        public UV Multiply(double f) { return new UV(U * f, V * f); }
        public UV Divide(double f) { return new UV(U / f, V / f); }
        public UV Negate() { return new UV(-U, -V); }
        public double GetLength() { return Math.Sqrt(U * U + V * V); }
        public double DistanceTo(UV p) { return Subtract(p).GetLength(); }
        public double DotProduct(UV p) { return U * p.U + V * p.V; }
        public double CrossProduct(UV p) { return U * p.V - V * p.U; }
        public UV Normalize() { double l = GetLength(); return l < 1e-12 ? new UV(0, 0) : Divide(l); }
        public bool IsAlmostEqualTo(UV p) { return DistanceTo(p) <= 1e-9; }
        public bool IsAlmostEqualTo(UV p, double tolerance) { return DistanceTo(p) <= tolerance; }
        public static UV operator +(UV a, UV b) { return a.Add(b); }
        public static UV operator -(UV a, UV b) { return a.Subtract(b); }
        public static UV operator *(UV a, double f) { return a.Multiply(f); }
        public static UV operator /(UV a, double f) { return a.Divide(f); }
        public override string ToString() { return string.Format("({0:0.000000000}, {1:0.000000000})", U, V); }
    }
}
