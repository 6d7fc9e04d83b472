using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace CydaRio.WallModule.Utils
{
    /// <summary>
    /// Orders points by their distance from a start point, nearest first.
    /// </summary>
    public class DistanceComparer : IComparer<XYZ>
    {
        private XYZ m_StartPoint;

        public DistanceComparer(XYZ startPoint)
        {
            m_StartPoint = startPoint;
        }

        public int Compare(XYZ x, XYZ y)
        {
            return x.DistanceTo(m_StartPoint).CompareTo(y.DistanceTo(m_StartPoint));
        }
    }
}
