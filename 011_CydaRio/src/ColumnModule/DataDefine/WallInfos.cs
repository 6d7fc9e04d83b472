/*
 * Holds one wall's centreline as start, end and bulge, together with its thickness and element id.
 * From these it derives the arc centre, the length and a Revit curve. SplitTest intersects this
 * wall's curve with another wall's curve and, when they cross, cuts this wall at the crossing
 * points through SplitLineWallTest or SplitArcWallTest. Those methods drop short pieces and give
 * each piece a derived id. A zero bulge, as judged by Geometry.IsEqual, marks a straight wall, and
 * the centre and curve are recomputed on each use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using CydaRio.AxisModule;
using CydaRio.ImportStructureProject;

namespace CydaRio.ColumnModule.DataDefine
{
    public class WallInfos
    {
        public XYZ Start
        {
            get { return m_Start; }
        }
        private XYZ m_Start;

        public XYZ End
        {
            get { return m_End; }
        }
        private XYZ m_End;

        public double Bugle
        {
            get { return m_Bugle; }
        }
        private double m_Bugle;

        public double Thickness
        {
            get { return m_Thickness; }
        }
        private double m_Thickness;

        public ElementId Id
        {
            get { return m_Id; }
        }
        private ElementId m_Id;
        
        /// <summary>
        /// Takes every field from rhs; the XYZ and ElementId references are shared with rhs rather
        /// than duplicated.
        /// </summary>
        public WallInfos(WallInfos rhs)
        {
            m_Start = rhs.Start;
            m_End = rhs.End;
            m_Bugle = rhs.Bugle;
            m_Thickness = rhs.Thickness;
            m_Id = rhs.Id;
        }

        public WallInfos(XYZ start, XYZ end, double bugle, double thickness, ElementId id)
        {
            m_Start = start;
            m_End = end;
            m_Bugle = bugle;
            m_Thickness = thickness;
            m_Id = id;
        }

        public bool IsArcWall
        {
            get
            {
                return !Geometry.IsEqual(m_Bugle, 0);
            }
        }

        /// <summary>
        /// Recomputed on each read from the two ends and the bulge by Geometry.GetCenterWithBulge,
        /// so Length and the arc split pay for it every time they use it.
        /// </summary>
        public XYZ Center
        {
            get
            {
                XYZ centerPoint = new XYZ();
                Geometry.GetCenterWithBulge(m_Start, m_End, m_Bugle, ref centerPoint);

                return centerPoint;
            }
        }

        /// <summary>
        /// 创建一个和当前墙属性匹配的曲线对象
        /// </summary>
        /// <param name="create"></param>
        /// <returns>曲线对象</returns>
        public Curve GetCurve(Autodesk.Revit.Creation.Application create)
        {
            Curve curve = null;
            // The arc is built through three points. A negative bulge selects −Z and a positive
            // one +Z as the normal passed to Geometry.CalculatMidPoint, so the sign of the bulge
            // decides which mid point is used.
            if (IsArcWall)
            {
                XYZ normalVector = XYZ.BasisZ;
                if (Geometry.LessThan(m_Bugle, 0))
                {
                    normalVector = -XYZ.BasisZ;
                }
                XYZ midPoint = Geometry.CalculatMidPoint(m_Start, m_End, Center, normalVector);
                Arc arc = create.NewArc(m_Start, m_End, midPoint);

                curve = arc;
            }
            else
            {
                Line line = create.NewLineBound(m_Start, m_End);

                curve = line;
            }

            return curve;
        }

        /// <summary>
        /// 用当前墙体拆分other
        /// </summary>
        /// <param name="other"></param>
        /// <param name="create"></param>
        /// <param name="parts"></param>
        /// <returns>是否需要拆分： true - 需要拆分且产生新的墙体 </returns>
        public bool SplitTest(WallInfos other, Autodesk.Revit.Creation.Application create, ref List<WallInfos> parts)
        {
            // 得到墙的中心线
            Curve curveSource = other.GetCurve(create);
            // 得到当前墙体
            Curve curveSplit = GetCurve(create);

            // 线段分割
            Line lineSplit = curveSplit as Line;
            // The pieces are cut from this wall's own curve, not from other, which only supplies
            // the crossing points. parts grows only when SplitLineWallTest or SplitArcWallTest
            // returns true.
            if (lineSplit != null)
            {
                IntersectionResultArray ptArray;
                SetComparisonResult setCompareResult = SetComparisonResult.Disjoint;
                try
                {
                    // An exception from Intersect is treated as no split, the same as any result
                    // other than Overlap.
                    setCompareResult = lineSplit.Intersect(curveSource, out ptArray);
                }
                catch (Exception)
                {
                	 return false;
                }
              
                if (setCompareResult != SetComparisonResult.Overlap)
                {
                    // 不压线，则不拆墙
                    return false;
                }

                // 返回当前分割墙生成新墙，则分割相交线点、 起始线点和终止线点集合
                List<XYZ> pointArray = new List<XYZ>();
                // This wall's own ends go in with the crossing points so that the pieces span the
                // whole wall. A crossing at an end therefore appears twice before
                // Common.UniqueAndSortIntersectPoints sees the list.
                pointArray.Add(m_Start);
                pointArray.Add(m_End);
                foreach (IntersectionResult ptR in ptArray)
                {
                    pointArray.Add(ptR.XYZPoint);
                }

                return SplitLineWallTest(curveSplit, pointArray, ref parts);
            }

            // 圆弧分割
            Arc arcSplit = curveSplit as Arc;
            // Same steps as the straight case, ending in SplitArcWallTest.
            if (arcSplit != null)
            {
                IntersectionResultArray ptArray;
                SetComparisonResult setCompareResult = SetComparisonResult.Disjoint;
                try
                {
                    setCompareResult = arcSplit.Intersect(curveSource, out ptArray);
                }
                catch (Exception)
                {
                    return false;
                }

                if (setCompareResult != SetComparisonResult.Overlap)
                {
                    // 不压线，则不拆墙
                    return false;
                }

                // 返回当前分割墙生成新墙，则分割相交线点、 起始线点和终止线点集合
                List<XYZ> pointArray = new List<XYZ>();
                pointArray.Add(m_Start);
                pointArray.Add(m_End);
                foreach (IntersectionResult ptR in ptArray)
                {
                    pointArray.Add(ptR.XYZPoint);
                }

                return SplitArcWallTest(curveSplit, pointArray, ref parts);
            }

            // A curve that is neither a Line nor an Arc is not split.
            return false;
        }

        /// <summary>
        /// 分割直线墙
        /// </summary>
        /// <param name="curve"></param>
        /// <param name="pointArray"></param>
        /// <param name="parts"></param>
        /// <returns></returns>
        private bool SplitLineWallTest(Curve curve, List<XYZ> pointArray, ref List<WallInfos> parts)
        {
            // 找到分割墙线上所有点集合
            List<XYZ> pointArrayRet = Common.UniqueAndSortIntersectPoints(curve, pointArray);

            // 构建分割墙
            List<WallInfos> wallListRet = new List<WallInfos>();
            // Pieces join consecutive points in the order Common.UniqueAndSortIntersectPoints
            // returns them, so n points give at most n − 1 pieces. Each piece is straight, with
            // bulge 0.
            for (int i = 0; i < pointArrayRet.Count - 1; ++i)
            {
                XYZ ptStart = pointArrayRet[i];
                XYZ ptEnd = pointArrayRet[i + 1];

                // 默认一个墙最多拆分10次
                ElementId thisId = new ElementId(Id.IntegerValue * 100 + i);
                // Piece ids are derived from this wall's id: wall 57 gives 5700, 5701, ... for i =
                // 0, 1, .... A piece dropped below still uses up its index and leaves a gap.
                WallInfos newWall = new WallInfos(ptStart, ptEnd, 0, Thickness, thisId);

                // 新生成的墙墙长度不为0 且 长度不小于10mm
                if (Geometry.LessThan(newWall.Length(), Common.MMtoIntch(10)))
                {
                    continue;
                }

                wallListRet.Add(newWall);
            }

            // 不需要拆分
            if (wallListRet.Count <= 1)
            {
                // With zero or one surviving piece, parts is left as it was.
                return false;
            }

            parts.AddRange(wallListRet);

            return true;
        }

        /// <summary>
        /// 返回圆形墙拆分后的墙集合
        /// </summary>
        /// <param name="curve"></param>
        /// <param name="pointArray"></param>
        /// <param name="parts"></param>
        /// <returns></returns>
        private bool SplitArcWallTest(Curve curve, List<XYZ> pointArray, ref List<WallInfos> parts)
        {
            // 找到分割墙线上所有点集合
            List<XYZ> pointArrayRet = Common.UniqueAndSortIntersectPoints(curve, pointArray);

            // 构建分割墙
            List<WallInfos> wallListRet = new List<WallInfos>();
            for (int i = 0; i < pointArrayRet.Count - 1; ++i)
            {
                XYZ ptStart = pointArrayRet[i];
                XYZ ptEnd = pointArrayRet[i + 1];

                // Coincident neighbours are skipped before a bulge is computed for them. i still
                // advances, so ids keep their gaps.
                if(ptStart.IsAlmostEqualTo(ptEnd, 0.0001))
                {
                    continue;
                }

                // 默认一个墙最多拆分10次
                ElementId thisId = new ElementId(Id.IntegerValue * 100 + i);

                // 计算拆分后墙的突度
                double newBugle = Geometry.GetBulge(ptStart, ptEnd, Center, true);
                // Each piece's bulge comes from its own ends and this wall's Center through
                // Geometry.GetBulge.
                WallInfos newWall = new WallInfos(ptStart, ptEnd, newBugle, Thickness, thisId);

                // 新生成的墙墙长度不为0 且 长度不小于10mm
                if (Geometry.LessThan(newWall.Length(), Common.MMtoIntch(10)))
                {
                    continue;
                }

                wallListRet.Add(newWall);
            }

            // 不需要拆分
            if (wallListRet.Count <= 1)
            {
                return false;
            }

            parts.AddRange(wallListRet);

            return true;
        }

        /// <summary>
        /// 计算墙长度
        /// </summary>
        /// <returns></returns>
        public double Length()
        {
            // Arc length is the radius times the angle Geometry.BetweenTheAngles gives between the
            // two end directions seen from the centre. With radius 2 and an angle of π/2, the
            // result is about 3.14.
            if (IsArcWall)
            {
                XYZ ptCenter = Center;
                double wallRadius = m_Start.DistanceTo(ptCenter);
                double wallStartAngle = Geometry.getAngle(ptCenter, m_Start);
                double wallEndAngle = Geometry.getAngle(ptCenter, m_End);
                double wallAngle = Geometry.BetweenTheAngles(wallStartAngle, wallEndAngle, true);

                return wallAngle * wallRadius;
            }
            else
            {
                return m_Start.DistanceTo(m_End);
            }
        }
    }
}
