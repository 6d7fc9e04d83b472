/*
 * Bundles a Revit curve with the pen color, line width and scaled flag used to draw it. The values
 * are set only by the constructors and read back through get-only properties, so a value stays
 * fixed once built. MidPoint picks its midpoint from the curve's exact runtime type.
 */
using Autodesk.Revit.DB;
using CydaRio.AxisModule;
using CydaRio.ImportStructureProject;

namespace CydaRio.ColumnModule.Utils
{
    public struct CurveInfo
    {
        private bool m_Scaled;
        private Curve m_Curve;
        private PenColor m_Color;
        private float m_LineWidth;

        public bool Scaled { get { return m_Scaled; } }
        public Curve CurveObj { get { return m_Curve; } }
        public PenColor Color { get { return m_Color; } }
        public float LineWidth { get { return m_LineWidth; } }

        /// <summary>
        /// Copies each field of rhs. The Curve is a Revit class, so the copy shares the same curve
        /// object rather than cloning it.
        /// </summary>
        public CurveInfo(CurveInfo rhs)
        {
            m_Scaled = rhs.Scaled;
            m_Curve = rhs.CurveObj;
            m_Color = rhs.Color;
            m_LineWidth = rhs.m_LineWidth;
        }
        public CurveInfo(Curve curve, PenColor color, float lineWidth, bool scaled)
        {
            m_Curve = curve;
            m_Color = color;
            m_LineWidth = lineWidth;
            m_Scaled = scaled;
        }

        public XYZ MidPoint()
        {
            // The start endpoint is the fallback for any curve whose runtime type is not exactly
            // Line or Arc. The exact type comparison means subclasses of those types also fall
            // back.
            XYZ midPoint = m_Curve.get_EndPoint(0);
            if (m_Curve.GetType() == typeof(Line))
            {
                midPoint = Geometry.CalculatMidPoint((Line)m_Curve);
            }
            else if (m_Curve.GetType() == typeof(Arc))
            {
                midPoint = Geometry.CalculatMidPoint((Arc)m_Curve);
            }
            return midPoint;
        }
    }
}
