// Stand-in for the CAD program's API: the angle between two 2D vectors.
using System;

namespace Autodesk.Revit.DB
{
    public partial class UV
    {
        /// <summary>The angle turned anticlockwise from this vector to the other, from 0 to 2π.</summary>
        public double AngleTo(UV source)
        {
            double angle = Math.Atan2(CrossProduct(source), DotProduct(source));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }
    }
}
