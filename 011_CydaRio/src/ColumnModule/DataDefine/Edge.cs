using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using CydaRio.AxisModule;

namespace CydaRio.ColumnModule.DataDefine
{
    /// <summary>
    /// 截面的边: a line from start to end, or an arc when the bulge is not zero (positive when it
    /// turns anticlockwise).
    /// </summary>
    public class Edge
    {
        private readonly XYZ m_StartPoint;
        private readonly XYZ m_EndPoint;
        private readonly double m_Bulge;

        public Edge(XYZ startPoint, XYZ endPoint, double bulge)
        {
            m_StartPoint = startPoint;
            m_EndPoint = endPoint;
            m_Bulge = bulge;
        }

        public XYZ StartPoint
        {
            get { return m_StartPoint; }
        }

        public XYZ EndPoint
        {
            get { return m_EndPoint; }
        }

        public double Bulge
        {
            get { return m_Bulge; }
        }

        public bool IsArc
        {
            get { return !Geometry.IsEqual(m_Bulge, 0); }
        }

        /// <summary>
        /// 边的曲线
        /// </summary>
        public Curve GetCurve(Application revitApp)
        {
            if (!IsArc)
            {
                return revitApp.Create.NewLineBound(m_StartPoint, m_EndPoint);
            }
            XYZ center = null;
            Geometry.GetCenterWithBulge(m_StartPoint, m_EndPoint, m_Bulge, ref center);
            XYZ middle = Geometry.CalculatMidPoint(m_StartPoint, m_EndPoint, center, m_Bulge > 0 ? XYZ.BasisZ : -XYZ.BasisZ);
            return revitApp.Create.NewArc(m_StartPoint, m_EndPoint, middle);
        }
    }
}
