using Autodesk.Revit.DB;
using Geometry = CydaRio.Ramp.Utils.Geometry;

namespace CydaRio.BalAndStepModule.CreateFootstep
{
    /// <summary>
    /// One edge of a footstep's outline: a line (bulge 0) or an arc given by its bulge, the model
    /// curve it came from, and whether the step may grow out from it. An arc keeps its circle when
    /// an end is moved (to where it meets its neighbour): its bulge follows its ends.
    /// </summary>
    public class LoopEdge
    {
        public enum EdgeType
        {
            ET_Fixed,
            ET_Extensible,
            ET_AuxEdge,
        }

        private XYZ m_Center;
        private double m_Bulge;

        public XYZ StartPoint { get; set; }
        public XYZ EndPoint { get; set; }
        public ElementId CurveId { get; set; }
        public EdgeType TheEdgeType { get; set; }

        public LoopEdge(XYZ startPoint, XYZ endPoint, double bulge, ElementId curveId, EdgeType edgeType)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            Bulge = bulge;
            CurveId = curveId;
            TheEdgeType = edgeType;
        }

        public double Bulge
        {
            get
            {
                if (!IsArc) return 0;
                return Geometry.GetBulge(StartPoint, EndPoint, m_Center, m_Bulge > 0);
            }
            set
            {
                m_Bulge = value;
                if (IsArc) Geometry.GetCenterWithBulge(StartPoint, EndPoint, value, ref m_Center);
            }
        }

        public LoopEdge(LoopEdge rhs)
            : this(rhs.StartPoint, rhs.EndPoint, rhs.Bulge, rhs.CurveId, rhs.TheEdgeType)
        {
        }

        public bool IsArc
        {
            get { return !Geometry.IsEqual(m_Bulge, 0); }
        }

        public XYZ Center()
        {
            return m_Center;
        }

        /// <summary>Up for a counter-clockwise arc, down for a clockwise one.</summary>
        public XYZ Normal()
        {
            return m_Bulge > 0 ? XYZ.BasisZ : -XYZ.BasisZ;
        }

        public Curve ConvertToCurve(Autodesk.Revit.Creation.Application creApp)
        {
            if (!IsArc)
            {
                return creApp.NewLineBound(StartPoint, EndPoint);
            }
            return creApp.NewArc(StartPoint, EndPoint, Geometry.CalculatMidPoint(StartPoint, EndPoint, Center(), Normal()));
        }

        public void Move(XYZ offset)
        {
            StartPoint = StartPoint + offset;
            EndPoint = EndPoint + offset;
            if (m_Center != null) m_Center = m_Center + offset;
        }

        public void SetElevation(double elevation)
        {
            StartPoint = new XYZ(StartPoint.X, StartPoint.Y, elevation);
            EndPoint = new XYZ(EndPoint.X, EndPoint.Y, elevation);
            if (m_Center != null) m_Center = new XYZ(m_Center.X, m_Center.Y, elevation);
        }
    }
}
