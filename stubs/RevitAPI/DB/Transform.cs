// Stand-in for the CAD program's API: affine transforms that compute.
using System;

namespace Autodesk.Revit.DB
{
    public class Transform
    {
        public Transform(Transform source)
        {
            Origin = source.Origin; BasisX = source.BasisX; BasisY = source.BasisY; BasisZ = source.BasisZ;
        }

        private Transform(XYZ origin, XYZ x, XYZ y, XYZ z) { Origin = origin; BasisX = x; BasisY = y; BasisZ = z; }

        public XYZ Origin { get; set; }
        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }

        public static Transform Identity { get { return new Transform(XYZ.Zero, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ); } }
        public bool IsIdentity { get { return Origin.IsZeroLength() && BasisX.IsAlmostEqualTo(XYZ.BasisX) && BasisY.IsAlmostEqualTo(XYZ.BasisY) && BasisZ.IsAlmostEqualTo(XYZ.BasisZ); } }
        public bool IsTranslation { get { return BasisX.IsAlmostEqualTo(XYZ.BasisX) && BasisY.IsAlmostEqualTo(XYZ.BasisY) && BasisZ.IsAlmostEqualTo(XYZ.BasisZ); } }
        public double Scale { get { return BasisX.GetLength(); } }
        public bool AlmostEqual(Transform right) { return Origin.IsAlmostEqualTo(right.Origin) && BasisX.IsAlmostEqualTo(right.BasisX) && BasisY.IsAlmostEqualTo(right.BasisY) && BasisZ.IsAlmostEqualTo(right.BasisZ); }
        /// <summary>
        /// Any index other than 0 or 1 returns BasisZ here, whereas the program's Transform throws
        /// for an index outside 0 to 2.
        /// </summary>
        public XYZ get_Basis(int i) { return i == 0 ? BasisX : i == 1 ? BasisY : BasisZ; }

        public static Transform CreateTranslation(XYZ v) { return new Transform(v, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ); }
        public static Transform get_Translation(XYZ v) { return CreateTranslation(v); }

        public static Transform CreateRotation(XYZ axis, double angle) { return CreateRotationAtPoint(axis, angle, XYZ.Zero); }
        public static Transform get_Rotation(XYZ origin, XYZ axis, double angle) { return CreateRotationAtPoint(axis, angle, origin); }

        public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ origin)
        {
            XYZ u = axis.Normalize();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            XYZ bx = new XYZ(t * u.X * u.X + c, t * u.X * u.Y + s * u.Z, t * u.X * u.Z - s * u.Y);
            XYZ by = new XYZ(t * u.X * u.Y - s * u.Z, t * u.Y * u.Y + c, t * u.Y * u.Z + s * u.X);
            XYZ bz = new XYZ(t * u.X * u.Z + s * u.Y, t * u.Y * u.Z - s * u.X, t * u.Z * u.Z + c);
            Transform r = new Transform(XYZ.Zero, bx, by, bz);
            r.Origin = origin - r.OfVector(origin);
            return r;
        }

        public static Transform CreateReflection(Plane plane)
        {
            XYZ n = plane.Normal.Normalize();
            Func<XYZ, XYZ> reflect = v => v - n * (2 * v.DotProduct(n));
            Transform r = new Transform(XYZ.Zero, reflect(XYZ.BasisX), reflect(XYZ.BasisY), reflect(XYZ.BasisZ));
            r.Origin = n * (2 * plane.Origin.DotProduct(n));
            return r;
        }

        public static Transform get_Reflection(Plane plane) { return CreateReflection(plane); }

        public XYZ OfPoint(XYZ p) { return Origin + OfVector(p); }
        public XYZ OfVector(XYZ v) { return BasisX * v.X + BasisY * v.Y + BasisZ * v.Z; }

        public Transform Multiply(Transform right)
        {
            return new Transform(OfPoint(right.Origin), OfVector(right.BasisX), OfVector(right.BasisY), OfVector(right.BasisZ));
        }

        public static Transform operator *(Transform left, Transform right) { return left.Multiply(right); }

        public Transform ScaleBasis(double scale) { return new Transform(Origin, BasisX * scale, BasisY * scale, BasisZ * scale); }

        public Transform Inverse
        {
            get
            {
                XYZ a = BasisX, b = BasisY, c = BasisZ;
                double det = a.TripleProduct(b, c);
                XYZ r0 = b.CrossProduct(c) / det, r1 = c.CrossProduct(a) / det, r2 = a.CrossProduct(b) / det;
                Transform inv = new Transform(XYZ.Zero, new XYZ(r0.X, r1.X, r2.X), new XYZ(r0.Y, r1.Y, r2.Y), new XYZ(r0.Z, r1.Z, r2.Z));
                inv.Origin = -inv.OfVector(Origin);
                return inv;
            }
        }
    }
}
