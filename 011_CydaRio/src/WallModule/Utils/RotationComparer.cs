using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace CydaRio.WallModule.Utils
{
    /// <summary>
    /// Orders points on a circle by the counter-clockwise angle from a start point about the
    /// center.
    /// </summary>
    public class RotationComparer : IComparer<XYZ>
    {
        private XYZ m_StartPoint;
        private XYZ m_Center;

        public RotationComparer(XYZ startPoint, XYZ center)
        {
            m_StartPoint = startPoint;
            m_Center = center;
        }

        public int Compare(XYZ x, XYZ y)
        {
            return AngleFromStart(x).CompareTo(AngleFromStart(y));
        }

        private double AngleFromStart(XYZ point)
        {
            double angle = Geometry.getAngle(m_Center, point) - Geometry.getAngle(m_Center, m_StartPoint);
            if (angle < -1e-9)
            {
                angle += 2 * Math.PI;
            }
            return Math.Max(angle, 0.0);
        }
    }
}
