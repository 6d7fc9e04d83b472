using System;
using Autodesk.Revit.DB;
using CydaRio.AxisModule;
using Edge = CydaRio.ColumnModule.DataDefine.Edge;

namespace CydaRio.ColumnModule.Utils
{
    /// <summary>
    /// 二维杆件: an axis from start to end (an arc when the bulge is not zero), its positive and
    /// negative side lines, and the positions of the nodes at its two ends. At a node where poles
    /// of different widths run on in line, a side keeps the short step between them (variable
    /// cross-section).
    /// </summary>
    public class Structure2DPole
    {
        /// <summary>
        /// Where a point lies on the pole: at its start node, at its end node, or elsewhere.
        /// </summary>
        public enum _tagPositionType
        {
            _StartNode,
            _EndNode,
            _Other
        }

        protected ElementId m_ComponentId;
        protected XYZ m_ptStart;
        protected XYZ m_ptEnd;
        protected double m_Bulge;
        protected XYZ m_ptPositiveStart;
        protected XYZ m_ptPositiveEnd;
        protected XYZ m_ptNegativeStart;
        protected XYZ m_ptNegativeEnd;
        protected bool m_PositiveDirection;
        protected XYZ m_ptStartNodePosition;
        protected XYZ m_ptEndNodePosition;
        protected Edge m_VariableCross_SectionInPositiveStart;
        protected Edge m_VariableCross_SectionInPositiveEnd;
        protected Edge m_VariableCross_SectionInNegativeStart;
        protected Edge m_VariableCross_SectionInNegativeEnd;

        protected Structure2DPole() { }

        public Structure2DPole(Structure2DPole rhs)
        {
            m_ComponentId = rhs.m_ComponentId;
            m_ptStart = rhs.m_ptStart;
            m_ptEnd = rhs.m_ptEnd;
            m_Bulge = rhs.m_Bulge;
            m_ptPositiveStart = rhs.m_ptPositiveStart;
            m_ptPositiveEnd = rhs.m_ptPositiveEnd;
            m_ptNegativeStart = rhs.m_ptNegativeStart;
            m_ptNegativeEnd = rhs.m_ptNegativeEnd;
            m_PositiveDirection = rhs.m_PositiveDirection;
            m_ptStartNodePosition = rhs.m_ptStartNodePosition;
            m_ptEndNodePosition = rhs.m_ptEndNodePosition;
            m_VariableCross_SectionInPositiveStart = rhs.m_VariableCross_SectionInPositiveStart;
            m_VariableCross_SectionInPositiveEnd = rhs.m_VariableCross_SectionInPositiveEnd;
            m_VariableCross_SectionInNegativeStart = rhs.m_VariableCross_SectionInNegativeStart;
            m_VariableCross_SectionInNegativeEnd = rhs.m_VariableCross_SectionInNegativeEnd;
        }

        public Structure2DPole(ElementId componentId, XYZ ptStart, XYZ ptEnd, double bulge, XYZ ptPositiveStart,
            XYZ ptPositiveEnd, XYZ ptNegativeStart, XYZ ptNegativeEnd, bool positiveDirection)
        {
            m_ComponentId = componentId;
            m_ptStart = ptStart;
            m_ptEnd = ptEnd;
            m_Bulge = bulge;
            m_ptPositiveStart = ptPositiveStart;
            m_ptPositiveEnd = ptPositiveEnd;
            m_ptNegativeStart = ptNegativeStart;
            m_ptNegativeEnd = ptNegativeEnd;
            m_PositiveDirection = positiveDirection;
            m_ptStartNodePosition = ptStart;
            m_ptEndNodePosition = ptEnd;
        }

        public ElementId ComponentId { get { return m_ComponentId; } }
        public XYZ StartPoint { get { return m_ptStart; } }
        public XYZ EndPoint { get { return m_ptEnd; } }
        public double Bulge { get { return m_Bulge; } }
        public XYZ PositiveStartPoint { get { return m_ptPositiveStart; } }
        public XYZ PositiveEndPoint { get { return m_ptPositiveEnd; } }
        public XYZ NegativeStartPoint { get { return m_ptNegativeStart; } }
        public XYZ NegativeEndPoint { get { return m_ptNegativeEnd; } }
        public Edge VariableCross_SectionInPositiveStart { get { return m_VariableCross_SectionInPositiveStart; } }
        public Edge VariableCross_SectionInPositiveEnd { get { return m_VariableCross_SectionInPositiveEnd; } }
        public Edge VariableCross_SectionInNegativeStart { get { return m_VariableCross_SectionInNegativeStart; } }
        public Edge VariableCross_SectionInNegativeEnd { get { return m_VariableCross_SectionInNegativeEnd; } }

        public bool IsArcPole
        {
            get { return !Geometry.IsEqual(m_Bulge, 0); }
        }

        public XYZ Center
        {
            get
            {
                XYZ center = null;
                Geometry.GetCenterWithBulge(m_ptStart, m_ptEnd, m_Bulge, ref center);
                return center;
            }
        }

        public double Radius
        {
            get { return Center.DistanceTo(m_ptStart); }
        }

        /// <summary>
        /// Distance of the positive side from the axis.
        /// </summary>
        public double PositiveHalfWidth
        {
            get { return DistanceToAxis(m_ptPositiveStart); }
        }

        public double NegativeHalfWidth
        {
            get { return DistanceToAxis(m_ptNegativeStart); }
        }

        public double Length()
        {
            if (!IsArcPole)
                return m_ptStart.DistanceTo(m_ptEnd);
            return 4 * Math.Atan(Math.Abs(m_Bulge)) * Radius;
        }

        public double PositiveSideLineLength()
        {
            return SideLineLength(m_ptPositiveStart, m_ptPositiveEnd);
        }

        public double NegativeSideLineLength()
        {
            return SideLineLength(m_ptNegativeStart, m_ptNegativeEnd);
        }

        public _tagPositionType TestPointPositionType(XYZ point)
        {
            if (point.IsAlmostEqualTo(m_ptStartNodePosition))
                return _tagPositionType._StartNode;
            if (point.IsAlmostEqualTo(m_ptEndNodePosition))
                return _tagPositionType._EndNode;
            return _tagPositionType._Other;
        }

        /// <summary>
        /// The node position at the other end from the given node.
        /// </summary>
        public XYZ CurOutNodePosition(XYZ nodePosition)
        {
            if (TestPointPositionType(nodePosition) == _tagPositionType._StartNode)
                return m_ptEndNodePosition;
            return m_ptStartNodePosition;
        }

        /// <summary>
        /// The positive side's point at the given node.
        /// </summary>
        public XYZ CurPositiveStartPoint(XYZ nodePosition)
        {
            return TestPointPositionType(nodePosition) == _tagPositionType._StartNode ? m_ptPositiveStart : m_ptPositiveEnd;
        }

        public XYZ CurNegativeStartPoint(XYZ nodePosition)
        {
            return TestPointPositionType(nodePosition) == _tagPositionType._StartNode ? m_ptNegativeStart : m_ptNegativeEnd;
        }

        public bool SameAs(Structure2DPole other)
        {
            return other != null && other.m_ComponentId.IntegerValue == m_ComponentId.IntegerValue;
        }

        public XYZ CalculateFootPointOnAxis(XYZ point)
        {
            if (!IsArcPole)
                return Geometry.CalculateFootPoint(m_ptStart, m_ptEnd, point);
            XYZ center = Center;
            return center + (point - center).Normalize() * Radius;
        }

        public BoxSide2Enum IsValidSideLineOfPositive()
        {
            return IsValidSideLine(m_ptPositiveStart, m_ptPositiveEnd);
        }

        public BoxSide2Enum IsValidSideLineOfNegative()
        {
            return IsValidSideLine(m_ptNegativeStart, m_ptNegativeEnd);
        }

        /// <summary>
        /// The tangent of the axis at the given node, pointing away from it.
        /// </summary>
        internal XYZ DirectionFrom(XYZ nodePosition)
        {
            bool atStart = TestPointPositionType(nodePosition) == _tagPositionType._StartNode;
            if (!IsArcPole)
                return atStart ? (m_ptEnd - m_ptStart).Normalize() : (m_ptStart - m_ptEnd).Normalize();
            XYZ radius = ((atStart ? m_ptStart : m_ptEnd) - Center).Normalize();
            // Anticlockwise from start to end: the tangent at the start turns the radius by +90°.
            bool anticlockwise = (m_Bulge > 0) == atStart;
            return anticlockwise ? new XYZ(-radius.Y, radius.X, 0) : new XYZ(radius.Y, -radius.X, 0);
        }

        /// <summary>
        /// Moves the positive or negative side's end at the given node.
        /// </summary>
        internal void SetSidePoint(XYZ nodePosition, bool positive, XYZ point)
        {
            bool atStart = TestPointPositionType(nodePosition) == _tagPositionType._StartNode;
            if (positive && atStart) m_ptPositiveStart = point;
            else if (positive) m_ptPositiveEnd = point;
            else if (atStart) m_ptNegativeStart = point;
            else m_ptNegativeEnd = point;
        }

        /// <summary>
        /// Keeps the step between this pole's side and the next one's at the given node.
        /// </summary>
        internal void SetVariableCrossSection(XYZ nodePosition, bool positive, Edge step)
        {
            bool atStart = TestPointPositionType(nodePosition) == _tagPositionType._StartNode;
            if (positive && atStart) m_VariableCross_SectionInPositiveStart = step;
            else if (positive) m_VariableCross_SectionInPositiveEnd = step;
            else if (atStart) m_VariableCross_SectionInNegativeStart = step;
            else m_VariableCross_SectionInNegativeEnd = step;
        }

        private double DistanceToAxis(XYZ point)
        {
            if (!IsArcPole)
                return point.DistanceTo(Geometry.CalculateFootPoint(m_ptStart, m_ptEnd, point));
            return Math.Abs(Center.DistanceTo(point) - Radius);
        }

        private double SideLineLength(XYZ start, XYZ end)
        {
            if (!IsArcPole)
                return start.DistanceTo(end);
            XYZ center = Center;
            double angle = Geometry.BetweenTheAngles(Geometry.getAngle(center, start), Geometry.getAngle(center, end), m_Bulge > 0);
            return angle * center.DistanceTo(start);
        }

        /// <summary>
        /// A side trimmed to nothing, or past itself, is inside.
        /// </summary>
        private BoxSide2Enum IsValidSideLine(XYZ start, XYZ end)
        {
            if (start.IsAlmostEqualTo(end))
                return BoxSide2Enum.Side2_Inside;
            if (!IsArcPole && (end - start).DotProduct(m_ptEnd - m_ptStart) <= 0)
                return BoxSide2Enum.Side2_Inside;
            return BoxSide2Enum.Side2_Outside;
        }
    }
}
