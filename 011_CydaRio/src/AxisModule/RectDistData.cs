/*
 * Holds a distance and an integer type code as a plain settable pair; a new instance starts with
 * both at zero.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;

namespace CydaRio.AxisModule
{
    public class RectDistData
    {
        public double Dist
        {
            get { return m_dDist; }
            set { m_dDist = value; }
        }
        public int Type
        {
            get { return m_nType; }
            set { m_nType = value; }
        }
        private double m_dDist;
        private int m_nType;

        public RectDistData()
        { }
    }
}
