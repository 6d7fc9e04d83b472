using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace CydaRio.BalAndStepModule.CreateFootstep.Utils
{
    /// <summary>
    /// Points as dictionary keys: two points are the same when they lie within the program's
    /// tolerance (IsAlmostEqualTo); the hash is taken from the coordinates rounded to that tolerance.
    /// </summary>
    public class XYZComparer : IEqualityComparer<XYZ>
    {
        private const double Tolerance = 1e-6;

        public bool Equals(XYZ x, XYZ y)
        {
            return x.IsAlmostEqualTo(y, Tolerance);
        }

        public int GetHashCode(XYZ point)
        {
            return Math.Round(point.X / Tolerance / 1000).GetHashCode() ^ Math.Round(point.Y / Tolerance / 1000).GetHashCode() ^ Math.Round(point.Z / Tolerance / 1000).GetHashCode();
        }
    }
}
