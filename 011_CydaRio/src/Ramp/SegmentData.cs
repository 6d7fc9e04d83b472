/*
 * Holds one ramp segment in plan: start and end points joined by a straight line when the bulge is
 * zero or by an arc otherwise, plus the elevation at each end and the width to each side. Instance
 * methods derive the arc centre and radius, the length, a Revit curve, points along the segment
 * and its midpoint, each branching on whether the bulge is zero and passing the arc maths to
 * Geometry. Static helpers merge two touching segments that share shape, widths and rate of rise,
 * and split a segment into pieces. Splitting interpolates elevation linearly with distance.
 */
using System;
using System.Collections.Generic;

using CydaRio.Ramp.Utils;

namespace CydaRio.Ramp
{
    // 坡道数据
    public class SegmentData
    {
        private Autodesk.Revit.DB.XYZ m_StartPoint;// 起点

        private Autodesk.Revit.DB.XYZ m_EndPoint;// 终点

        /// <summary>
        /// Zero marks a straight segment and anything else an arc; a negative value makes GetCurve
        /// and MidPoint use -Z instead of +Z and makes GetPointAtDist turn by a negated angle.
        /// </summary>
        private double m_Bulge;// 凸度

        private double m_StartElevation;// 起点高度

        private double m_EndElevation;// 终点高度

        /// <summary>
        /// The two widths are taken relative to travel from start to end, which is why Reverse
        /// swaps them.
        /// </summary>
        private double m_LeftWidth;// 左侧长度

        private double m_RightWidth;// 右侧长度

        public Autodesk.Revit.DB.XYZ StartPoint
        {
            get { return m_StartPoint; } set { m_StartPoint = value; }
        }

        public Autodesk.Revit.DB.XYZ EndPoint
        {
            get { return m_EndPoint; } set { m_EndPoint = value; }
        }

        public double Bulge
        {
            get { return m_Bulge; } set { m_Bulge = value; }
        }

        public double StartElevation
        {
            get { return m_StartElevation; } set { m_StartElevation = value; }
        }

        public double EndElevation
        {
            get { return m_EndElevation; } set { m_EndElevation = value; }
        }

        public double LeftWidth
        {
            get { return m_LeftWidth; } set { m_LeftWidth = value; }
        }

        public double RightWidth
        {
            get { return m_RightWidth; } set { m_RightWidth = value; }
        }

        /// <summary>
        /// Copies every field of rhs; the two points refer to the same XYZ objects as rhs.
        /// </summary>
        public SegmentData(SegmentData rhs)
        {
            m_StartPoint = rhs.m_StartPoint;
            m_EndPoint = rhs.m_EndPoint;
            m_Bulge = rhs.m_Bulge;
            m_StartElevation = rhs.m_StartElevation;
            m_EndElevation = rhs.m_EndElevation;
            m_LeftWidth = rhs.m_LeftWidth;
            m_RightWidth = rhs.m_RightWidth;
        }

        public SegmentData(Autodesk.Revit.DB.XYZ startPoint, Autodesk.Revit.DB.XYZ endPoint, double bulge, double startElevation,
            double endElevation, double leftWidth, double rightWidth)
        {
            m_StartPoint = startPoint;
            m_EndPoint = endPoint;
            m_Bulge = bulge;
            m_StartElevation = startElevation;
            m_EndElevation = endElevation;
            m_LeftWidth = leftWidth;
            m_RightWidth = rightWidth;
        }

        // 获取圆心
        public bool Center(ref Autodesk.Revit.DB.XYZ center)
        {
            // A straight segment has no centre, so the method returns false and leaves the
            // caller's center unchanged.
            if (Geometry.IsEqual(Bulge, 0))
            {
                return false;
            }
            Geometry.GetCenterWithBulge(StartPoint, EndPoint, Bulge, ref center);

            return true;
        }

        // 获取半径
        public bool Radius(ref double radius)
        {
            // As with Center, a straight segment returns false and leaves radius unchanged.
            if (Geometry.IsEqual(Bulge, 0))
            {
                return false;
            }
            Geometry.GetRadiusWithBulge(StartPoint, EndPoint, Bulge, ref radius);

            return true;
        }

        // 获取长度
        public double Length()
        {
            // A straight segment gives the 3D distance between its ends. An arc gives radius times
            // the angle BetweenTheAngles returns for its start and end angles; for example, radius
            // 2 with an angle of π/2 gives π, about 3.14.
            if (Geometry.IsEqual(Bulge, 0))
            {
                return m_StartPoint.DistanceTo(m_EndPoint);
            }

            Autodesk.Revit.DB.XYZ center = null;
            double radius = 0.0;
            double startAngle = 0.0;
            double endAngle = 0.0;
            Geometry.GetArcInfoWithBulge(m_StartPoint, m_EndPoint, m_Bulge, ref center, ref radius, ref startAngle, ref endAngle);

            double angle = Geometry.BetweenTheAngles(startAngle, endAngle, true);

            return radius * angle;
        }

        // 根据数据创建曲线
        public Autodesk.Revit.DB.Curve GetCurve(Autodesk.Revit.Creation.Application app)
        {
            // A straight segment becomes a bound line, and app is used only for arcs. An arc
            // passes through start, end and a third point from CalculatMidPoint, with -Z as the
            // reference direction when the bulge is negative.
            if (Geometry.IsEqual(Bulge, 0))
            {
                return Autodesk.Revit.DB.Line.get_Bound(m_StartPoint, m_EndPoint);
            }
            Autodesk.Revit.DB.XYZ center = null;
            Center(ref center);
            Autodesk.Revit.DB.XYZ basisZ = Autodesk.Revit.DB.XYZ.BasisZ;
            if (Geometry.LessThan(m_Bulge, 0))
            {
                basisZ = -Autodesk.Revit.DB.XYZ.BasisZ;
            }
            Autodesk.Revit.DB.XYZ point = Geometry.CalculatMidPoint(m_StartPoint, m_EndPoint, center, basisZ);

            return app.NewArc(m_StartPoint, m_EndPoint, point);
        }

        // 求线段上距离起始点为 dist的点
        public bool GetPointAtDist(double dist, ref Autodesk.Revit.DB.XYZ pt)
        {
            double length = Length();
            // Distances at or beyond the length are rejected, so the end point itself is never
            // returned and pt is left unchanged on false.
            if (Geometry.Lessthan_Or_Equal(length, dist))
            {
                return false;
            }

            Autodesk.Revit.DB.XYZ center = null;
            if (Center(ref center))
            {
                // Arc length equals radius times angle, so dist/radius is the angle to turn the
                // start radius vector. For example, radius 5 and dist 2.5 turn it by 0.5 rad,
                // negated when the bulge is negative.
                double radius = center.DistanceTo(StartPoint);// 半径

                // 求角度 
                double angle = dist / radius;
                if (Geometry.LessThan(m_Bulge, 0))
                {
                    pt = center + Geometry.RotateTo(StartPoint - center, -angle, Autodesk.Revit.DB.XYZ.BasisZ);
                }
                else
                {
                    pt = center + Geometry.RotateTo(StartPoint - center, angle, Autodesk.Revit.DB.XYZ.BasisZ);
                }
            }
            else
            {
                // Example: start (0,0,0), end (10,0,0) and dist 4 give (4,0,0).
                pt = StartPoint + (EndPoint - StartPoint).Normalize() * dist;
            }

            return true;
        }

        // 求线段的中点
        public Autodesk.Revit.DB.XYZ MidPoint()
        {
            Autodesk.Revit.DB.XYZ midPoint = null;
            // The arc branch makes the same centre-and-direction call as GetCurve, so this returns
            // the third point GetCurve passes to NewArc.
            if (Geometry.IsEqual(Bulge, 0d))
            {
                midPoint = Geometry.CalculatMidPoint(m_StartPoint, m_EndPoint);
            }
            else
            {
                // 求解圆心
                Autodesk.Revit.DB.XYZ center = null;
                Center(ref center);

                Autodesk.Revit.DB.XYZ basisZ = Autodesk.Revit.DB.XYZ.BasisZ;
                if (Geometry.LessThan(m_Bulge, 0))
                {
                    basisZ = -Autodesk.Revit.DB.XYZ.BasisZ;
                }
                midPoint = Geometry.CalculatMidPoint(m_StartPoint, m_EndPoint, center, basisZ);
            }

            return midPoint;
        }

        // 反向
        public void Reverse()
        {
            // Describes the same ramp walked the other way: the ends and elevations swap, the
            // bulge changes sign, and the left and right widths trade places. Calling it twice
            // restores the original values.
            Autodesk.Revit.DB.XYZ stPt = m_StartPoint;
            m_StartPoint = m_EndPoint;
            m_EndPoint = stPt;

            m_Bulge = -m_Bulge;
            double startElev = m_StartElevation;
            m_StartElevation = m_EndElevation;
            m_EndElevation = startElev;
            double leftWide = m_LeftWidth;
            m_LeftWidth = m_RightWidth;
            m_RightWidth = leftWide;
        }

        // 判断两段坡道数据是否能合并
        public static bool CanBeMerged(SegmentData segmentData1, SegmentData segmentData2)
        {
            // Checks, in order: both segments straight or both arcs; equal left and right widths;
            // for arcs, the same centre and radius; for lines, the same plan direction with Z
            // dropped, so lines pointing opposite ways never merge; a matching rate of rise; and
            // one segment ending where the other starts, in either order.
            Autodesk.Revit.DB.XYZ center1 = null;
            Autodesk.Revit.DB.XYZ center2 = null;
            
            bool bHasCenter1 = segmentData1.Center(ref center1);
            bool bHasCenter2 = segmentData2.Center(ref center2);

            if (bHasCenter1 != bHasCenter2)
            {
                return false;
            }

            if (!Geometry.IsEqual(segmentData1.LeftWidth, segmentData2.LeftWidth)
                || !Geometry.IsEqual(segmentData1.RightWidth, segmentData2.RightWidth))
            {
                return false;
            }

            if (bHasCenter1)
            {
                if (!center1.IsAlmostEqualTo(center2))
                {
                    return false;
                }

                double radius1 = 0.0;
                double radius2 = 0.0;
                segmentData1.Radius(ref radius1);
                segmentData2.Radius(ref radius2);

                if (!Geometry.IsEqual(radius1, radius2))
                {
                    return false;
                }
            }
            else
            {
                Autodesk.Revit.DB.XYZ stPt1 = new Autodesk.Revit.DB.XYZ(segmentData1.StartPoint.X, segmentData1.StartPoint.Y, 0);
                Autodesk.Revit.DB.XYZ endPt1 = new Autodesk.Revit.DB.XYZ(segmentData1.EndPoint.X, segmentData1.EndPoint.Y, 0);
                Autodesk.Revit.DB.XYZ vec1 = (endPt1 - stPt1).Normalize();

                Autodesk.Revit.DB.XYZ stPt2 = new Autodesk.Revit.DB.XYZ(segmentData2.StartPoint.X, segmentData2.StartPoint.Y, 0);
                Autodesk.Revit.DB.XYZ endPt2 = new Autodesk.Revit.DB.XYZ(segmentData2.EndPoint.X, segmentData2.EndPoint.Y, 0);
                Autodesk.Revit.DB.XYZ vec2 = (endPt2 - stPt2).Normalize();

                if (!vec1.IsAlmostEqualTo(vec2))
                {
                    return false;
                }
            }

            // The rates of rise are compared as rise1/rise2 against length1/length2 with a
            // tolerance of 0.1. Example: lengths 10 and 5 with rises 1 and 0.5 both give 2, so the
            // check passes.
            double slope1 = (segmentData1.EndElevation - segmentData1.StartElevation) / (segmentData2.EndElevation - segmentData2.StartElevation);
            double slope2 = segmentData1.Length() / segmentData2.Length();
            if (!Geometry.IsEqual(slope1, slope2,0.1))
            {
                return false;
            }

            if (segmentData1.StartPoint.IsAlmostEqualTo(segmentData2.EndPoint) || segmentData1.EndPoint.IsAlmostEqualTo(segmentData2.StartPoint))
            {
                return true;
            }

            return false;
        }

        // 合并坡道数据
        public static bool MergeSegmentData(SegmentData segmentData1, SegmentData segmentData2, ref SegmentData mergedSegmentData)
        {
            // mergedSegmentData is assigned only when CanBeMerged passes. Widths always come from
            // segment 1. For arcs, the bulge is recomputed for the joined endpoints from segment
            // 1's centre and bulge sign; lines keep bulge 0.
            if (!CanBeMerged(segmentData1, segmentData2))
            {
                return false;
            }

            Autodesk.Revit.DB.XYZ center1 = null;
            Autodesk.Revit.DB.XYZ center2 = null;
            bool bHasCenter1 = segmentData1.Center(ref center1);
            segmentData2.Center(ref center2);

            Autodesk.Revit.DB.XYZ startPoint = null;
            Autodesk.Revit.DB.XYZ endPoint = null;
            double bulge = 0.0;
            double startElevation = 0.0;
            double endElevatiion = 0.0;
            double leftWidth = segmentData1.LeftWidth;
            double rightWidth = segmentData1.RightWidth;

            // Picks which segment comes first: if segment 1 starts where segment 2 ends, segment 2
            // supplies the start point and start elevation; otherwise segment 1 does, and segment
            // 2 supplies the end.
            if (segmentData1.StartPoint.IsAlmostEqualTo(segmentData2.EndPoint))
            {
                startPoint = segmentData2.StartPoint;
                endPoint = segmentData1.EndPoint;
                startElevation = segmentData2.StartElevation;
                endElevatiion = segmentData1.EndElevation;

                if (bHasCenter1)
                {
                    bulge = Geometry.GetBulge(startPoint, endPoint, center1, Geometry.GreaterThan(segmentData1.Bulge, 0));
                }
            }
            else
            {
                startPoint = segmentData1.StartPoint;
                endPoint = segmentData2.EndPoint;
                startElevation = segmentData1.StartElevation;
                endElevatiion = segmentData2.EndElevation;

                if (bHasCenter1)
                {
                    bulge = Geometry.GetBulge(startPoint, endPoint, center1, Geometry.GreaterThan(segmentData1.Bulge, 0));
                }
            }

            mergedSegmentData = new SegmentData(startPoint, endPoint, bulge, startElevation, endElevatiion, leftWidth, rightWidth);

            return true;
        }

        // 分割坡道数据
        public static void AverageSegmentData(SegmentData segmentData, int count, ref List<SegmentData> halfSegmentDataList)
        {
            // Cuts the segment into count equal-length pieces by repeatedly splitting dist off the
            // front of what remains, appending to the caller's list without clearing it. Example:
            // length 9 and count 3 give dist 3; the loop adds [0,3] and [3,6], and the rest,
            // [6,9], is added last. With count 1 the loop does not run and only a copy of the
            // whole segment is added. Working on a copy leaves segmentData itself unchanged.
            SegmentData splitSegmentData = new SegmentData(segmentData);

            double length = segmentData.Length();
            double dist = length / count;
            // 分成count段
            for (int i = 0; i < count - 1; i++)
            {
                SegmentData halfSegmentData1 = null;
                SegmentData halfSegmentData2 = null;
                SplitSegmentDataAtDist(splitSegmentData, dist, ref halfSegmentData1, ref halfSegmentData2);
                halfSegmentDataList.Add(halfSegmentData1);

                splitSegmentData = halfSegmentData2;
            }

            halfSegmentDataList.Add(splitSegmentData);
        }

        // 将坡道数据分割为两份
        public static bool SplitSegmentDataAtDist(SegmentData segmentData, double dist, ref SegmentData halfSegmentData1, ref SegmentData halfSegmentData2)
        {
            // Fails when dist is at or past the end, leaving both outputs unassigned.
            double totalLength = segmentData.Length();
            if (Geometry.Lessthan_Or_Equal(totalLength, dist))
            {
                return false;
            }

            Autodesk.Revit.DB.XYZ startPoint = segmentData.StartPoint;
            Autodesk.Revit.DB.XYZ endPoint = segmentData.EndPoint;
            Autodesk.Revit.DB.XYZ midPoint = null;
            if (!segmentData.GetPointAtDist(dist, ref midPoint))
            {
                return false;
            }

            double startElevation = segmentData.StartElevation;
            double endElevation = segmentData.EndElevation;
            // Elevation changes linearly with distance: ends at 0 and 3 over length 6, split at 2,
            // give a middle elevation of 1.
            double midElevation = startElevation + (endElevation - startElevation) / totalLength * dist;
            double leftWidth = segmentData.LeftWidth;
            double rightWidth = segmentData.RightWidth;

            Autodesk.Revit.DB.XYZ center = null;
            if(segmentData.Center(ref center))
            {
                // Both halves keep the original centre and side of the arc; only their bulges are
                // recomputed for the shorter spans.
                bool bLeft = Geometry.GreaterThan(segmentData.Bulge, 0);
                double bulge1 = Geometry.GetBulge(startPoint, midPoint, center, bLeft);
                double bulge2 = Geometry.GetBulge(midPoint, endPoint, center, bLeft);

                halfSegmentData1 = new SegmentData(startPoint, midPoint, bulge1, startElevation, midElevation, leftWidth, rightWidth);
                halfSegmentData2 = new SegmentData(midPoint, endPoint, bulge2, midElevation, endElevation, leftWidth, rightWidth);
            }
            else
            {
                halfSegmentData1 = new SegmentData(startPoint, midPoint, 0, startElevation, midElevation, leftWidth, rightWidth);
                halfSegmentData2 = new SegmentData(midPoint, endPoint, 0, midElevation, endElevation, leftWidth, rightWidth);
            }

            return true;
        }
    }
}
