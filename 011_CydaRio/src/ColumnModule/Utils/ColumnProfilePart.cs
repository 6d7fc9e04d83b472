/*
 * Extends a 2D pole with a number, a checked flag, a wall length and an extend length. It can also
 * stretch or shrink one end of the pole to match that extend length. ResetEndWithCurve decides
 * which end to move from a node position and computes the target length with GetNewLength. It then
 * moves the opposite end along the line or around the arc, and rebuilds both side lines with
 * UpdateSideline. The inherited start, end, bulge and side-line points are shared state, and the
 * node positions are kept equal to the end points after every move.
 */
using Autodesk.Revit.DB;
using CydaRio.AxisModule;
using CydaRio.ImportStructureProject;

namespace CydaRio.ColumnModule.Utils
{
    public class ColumnProfilePart : Structure2DPole
    {
        private int m_Number;
        private double m_ExtendLength;
        private double m_WallLength;
        private bool m_Checked;

        public int Number
        {
            get { return m_Number; }
        }

        public double ExtendLength
        {
            get { return m_ExtendLength; }
            // Negative values are ignored silently and the old length stays; zero is accepted.
            set
            {
                if (!ValidatingOfExtendLength(value))
                    return;
                m_ExtendLength = value;
            }
        }

        /// <summary>
        /// The pole length captured when the part was built; it is not updated when the ends move
        /// later.
        /// </summary>
        public double WallLength { get { return m_WallLength; } }

        public bool Checked
        {
            get { return m_Checked; }
            set { m_Checked = value; }
        }

        private ColumnProfilePart() { }

        /// <summary>
        /// Copies every field from rhs, taking WallLength as stored rather than recomputing it, and
        /// sets both node positions to the copied end points.
        /// </summary>
        public ColumnProfilePart(ColumnProfilePart rhs)
            : base(rhs)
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
            m_Number = rhs.m_Number;
            m_ExtendLength = rhs.m_ExtendLength;
            m_Checked = rhs.m_Checked;
            m_WallLength = rhs.WallLength;

            m_ptStartNodePosition = m_ptStart;
            m_ptEndNodePosition = m_ptEnd;

            m_VariableCross_SectionInPositiveStart =rhs.m_VariableCross_SectionInPositiveStart;
            m_VariableCross_SectionInPositiveEnd = rhs.m_VariableCross_SectionInPositiveEnd;
            m_VariableCross_SectionInNegativeStart = rhs.m_VariableCross_SectionInNegativeStart;
            m_VariableCross_SectionInNegativeEnd = rhs.m_VariableCross_SectionInNegativeEnd;
        }

        public ColumnProfilePart(ElementId componentId,XYZ ptStart, XYZ ptEnd, double bulge, XYZ ptPositiveStart,
            XYZ ptPositiveEnd, XYZ ptNegativeStart, XYZ ptNegativeEnd, bool positiveDirection,int number, double extendLength,bool isChecked)
            : base(componentId,ptStart, ptEnd, bulge, ptPositiveStart, ptPositiveEnd, ptNegativeStart, ptNegativeEnd, positiveDirection)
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
            m_Number = number;
            m_Checked = isChecked;
            // Measured from the end points and bulge just assigned.
            m_WallLength = Length();

            // An extend length longer than the pole is replaced by half the summed half widths
            // plus Common.MMtoIntch(100); for example, half widths of 0.3 and 0.5 give 0.4 plus
            // that term. Equal or shorter values are kept.
            if (Geometry.LessThan(m_WallLength, extendLength))
            {
                //用户没有拾取到截面
                m_ExtendLength = (PositiveHalfWidth + NegativeHalfWidth) / 2 + Common.MMtoIntch(100);//杆件中点到端点距离 +100mm
            }
            else
            {
                m_ExtendLength = extendLength;
            }

            m_ptStartNodePosition = m_ptStart;
            m_ptEndNodePosition = m_ptEnd;
        }

        public void ResetEndWithCurve(XYZ ptCurNodePos)
        {
            // Only a position matched as the start node or the end node changes geometry; any
            // other position still triggers UpdateSideline.
            _tagPositionType ptType = TestPointPositionType(ptCurNodePos);

            if (ptType == _tagPositionType._StartNode)
            {
                if (!IsArcPole)
                {
                    // The start stays fixed, and the end is placed on the line from start through
                    // end at the length GetNewLength returns.
                    m_ptEnd = ResetEndWithLine(m_ptEnd, m_ptStart, GetNewLength());
                }
                else
                {

                    XYZ ptCenter = Center;
                    // For an arc, the end is rotated about the centre by the difference between
                    // the new and current length, and the bulge is recomputed from the same centre
                    // with its sign kept.
                    m_ptEnd = ResetEndWithArc(m_ptEnd, GetNewLength() - Length());
                    m_Bulge=Geometry.GetBulge(m_ptStart, m_ptEnd, ptCenter, Geometry.LessThan(0,m_Bulge));
                }
                m_ptEndNodePosition = m_ptEnd;
            }
            else if (ptType == _tagPositionType._EndNode)
            {
                if (!IsArcPole)
                {
                    m_ptStart = ResetEndWithLine(m_ptStart, m_ptEnd, GetNewLength());

                }
                else
                {
                    XYZ ptCenter = Center;
                    // The difference is taken the other way round than for the end, because the
                    // start is rotated from the opposite end of the arc.
                    m_ptStart = ResetEndWithArc(m_ptStart, Length() - GetNewLength());
                    m_Bulge=Geometry.GetBulge(m_ptStart, m_ptEnd, ptCenter, Geometry.LessThan(0,m_Bulge));
                }
                m_ptStartNodePosition = m_ptStart;
            }

            UpdateSideline();
        }

        /// <summary>
        /// The target length is the extend length plus the part of the pole beyond the shorter side
        /// line, that is baseLength minus the shorter side length. For example, a pole of 10 with
        /// side lines of 9 and 8 and an extend length of 1.5 gives 10 - 8 + 1.5 = 3.5. For an arc,
        /// each side length is its subtended angle times the centre-line radius, not the side's own
        /// radius.
        /// </summary>
        private double GetNewLength()
        {
            double baseLength = Length();

            double baseToOutsideLeft = 0;
            double baseToOutsideRight = 0;
            double newOtherLength = 0;
            if (IsArcPole)
            {
                XYZ center = Center;
                double radius = Radius;

                double angleToPosStart = Geometry.getAngle(center, m_ptPositiveStart);
                double angleToPosEnd = Geometry.getAngle(center, m_ptPositiveEnd);

                double angle = Geometry.BetweenTheAngles(angleToPosStart, angleToPosEnd, true);
                baseToOutsideLeft = angle * radius;

                double dis = center.DistanceTo(m_ptNegativeStart);
                double angleToNegStart = Geometry.getAngle(center, m_ptNegativeStart);
                double angleToNegEnd = Geometry.getAngle(center, m_ptNegativeEnd);
                double angle2 = Geometry.BetweenTheAngles(angleToNegStart, angleToNegEnd, true);
                baseToOutsideRight = angle2 * radius;
            }
            else
            {
                baseToOutsideLeft = PositiveSideLineLength();
                baseToOutsideRight = NegativeSideLineLength();
            }

            if (Geometry.LessThan(baseToOutsideLeft, baseToOutsideRight))
            {
                newOtherLength = baseLength - baseToOutsideLeft;
            }
            else
            {
                newOtherLength = baseLength - baseToOutsideRight;
            }

            return m_ExtendLength + newOtherLength;
        }

        /// <summary>
        /// Side lines are rebuilt from the current ends. A straight pole shifts both ends along a
        /// perpendicular, and the positive side uses the negated half width so the two sides land
        /// on opposite sides. An arc pole grows the radius by the positive half width and shrinks
        /// it by the negative half width.
        /// </summary>
        public void UpdateSideline()
        {
            if (!IsArcPole)
            {
                OffsetLine(m_ptStart, m_ptEnd, -(PositiveHalfWidth), ref m_ptPositiveStart, ref m_ptPositiveEnd);
                OffsetLine(m_ptStart, m_ptEnd, NegativeHalfWidth, ref m_ptNegativeStart, ref m_ptNegativeEnd);
            }
            else
            {
                OffsetArc(m_ptStart, m_ptEnd, m_Bulge, PositiveHalfWidth, ref m_ptPositiveStart, ref m_ptPositiveEnd);
                OffsetArc(m_ptStart, m_ptEnd, m_Bulge, -NegativeHalfWidth, ref m_ptNegativeStart, ref m_ptNegativeEnd);
            }
        }

        private void OffsetLine(XYZ ptStart, XYZ ptEnd, double offset, ref XYZ ptOffsetStart, ref XYZ ptOffsetEnd)
        {
            XYZ vec = (ptEnd - ptStart).Normalize();
            // The perpendicular is the unit direction rotated 90 degrees about Z and scaled by
            // offset; the same vector moves both ends.
            XYZ vecOffset = Geometry.RotateTo(vec, 90.0f * System.Math.PI / 180.0f, XYZ.BasisZ) * offset;
            ptOffsetStart = ptStart + vecOffset;
            ptOffsetEnd = ptEnd + vecOffset;
        }

        private void OffsetArc(XYZ ptStart, XYZ ptEnd, double bugle, double offset, ref XYZ ptOffsetStart, ref XYZ ptOffsetEnd)
        {
            XYZ ptCenter = null;
            // The centre is recomputed from the bulge, and each offset end lies on the ray from
            // the centre through the original end, at the radius plus offset.
            Geometry.GetCenterWithBulge(ptStart, ptEnd, bugle, ref ptCenter);

            double raidus = ptCenter.DistanceTo(ptStart);
            double newRaidus = raidus + offset;

            XYZ vecTemp1 = (ptStart - ptCenter).Normalize() * newRaidus;
            XYZ vecTemp2 = (ptEnd - ptCenter).Normalize() * newRaidus;
            ptOffsetStart = ptCenter + vecTemp1;
            ptOffsetEnd = ptCenter + vecTemp2;

        }

        protected XYZ ResetEndWithLine(XYZ ptChange, XYZ ptOther, double newLength)
        {
            // A length shorter than the average half width plus Common.MMtoIntch(10) is rejected
            // and the point is returned unchanged. The sign of newLength is ignored for this
            // check, but a negative value still places the point on the far side of ptOther.
            if (Geometry.LessThan(System.Math.Abs(newLength), (PositiveHalfWidth + NegativeHalfWidth) / 2 + Common.MMtoIntch(10)))//大于截面一半加10mm
            {
                //长度值输入错误
                return ptChange;
            }

            return ptOther + (ptChange - ptOther).Normalize() * newLength;
        }

        protected XYZ ResetEndWithArc(XYZ ptOld, double newLength)
        {
            // ptOld is rotated about the arc centre by newLength divided by Radius, about +Z for a
            // non-negative bulge and about -Z for a negative one; a negative newLength rotates
            // backwards.
            double angle = newLength / Radius;
            XYZ ptCenter = Center;

            XYZ vec = ptOld - ptCenter;
            XYZ vecRotateCenter = XYZ.BasisZ;
            if (Geometry.LessThan(Bulge,0))
            {
                vecRotateCenter = -XYZ.BasisZ;
            }
            vec = Geometry.RotateTo(vec, angle, vecRotateCenter);
            return ptCenter + vec;
        }
        public bool ValidatingOfExtendLength(double extendLength)
        {
            // Only negative values fail.
            if (Geometry.LessThan(extendLength, 0))
            {
                return false;
            }

            return true;
        }
    }
}
