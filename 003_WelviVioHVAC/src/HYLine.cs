/*
 * Wraps a Revit Line with cached start and end points and offers geometry for HVAC layout:
 * parallel tests, distances, offset directions, intersections, point-on-line checks, projections
 * and evenly spaced layout points. Many methods take another Line, rebuild it from its two end
 * points and unbind that copy with MakeUnbound when infinite extent is wanted, leaving the
 * caller's Line untouched. The cached points come from the constructor and are not refreshed, so
 * methods reading startPoint or endPoint keep working from the original segment even after
 * MakeUnBound. Fixed tolerances are used: 0.0001 for angles and collinearity, 0.01 for end
 * proximity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace WelviVio.HVAC
{
    public class HYLine
    {
        private Line line;
        /// <summary>
        /// Set false by MakeUnBound or by an unbound source Line; the IsBound getter overwrites it
        /// from the wrapped Line on each read.
        /// </summary>
        private bool isBound;
        private XYZ startPoint;
        private XYZ endPoint;
        /// <summary>
        /// Builds a new bound Line from the two points; the zero defaults assigned first are
        /// replaced straight away.
        /// </summary>
        public HYLine(XYZ start,XYZ end)
        {
            isBound = true;
            startPoint = new XYZ(0, 0, 0);
            endPoint = new XYZ(0, 0, 0);
            line = Line.get_Bound(start, end);
            startPoint = start;
            endPoint = end;
        }
        /// <summary>
        /// Keeps the given Line object itself rather than a copy, so MakeUnBound on this wrapper
        /// unbinds the caller's Line as well. For an unbound Line no end points are read, and
        /// StartPoint and EndPoint stay at the origin, which the point-based methods below then
        /// use.
        /// </summary>
        public HYLine(Line line)
        {
            isBound = true;
            startPoint = new XYZ(0, 0, 0);
            endPoint = new XYZ(0, 0, 0);
            this.line = line;
            if (line.IsBound)
            {
                startPoint = line.get_EndPoint(0);
                endPoint = line.get_EndPoint(1);
            }
            else
            {
                isBound = false;
            }
        }
        public XYZ StartPoint
        {
            get { return startPoint; }
        }
        public XYZ EndPoint
        {
            get { return endPoint; }
        }
        /// <summary>
        /// Unbinds the wrapped Line in place; the cached startPoint and endPoint are kept, so the
        /// segment-based methods still use them.
        /// </summary>
        public void MakeUnBound()
        {
            isBound = false;
            line.MakeUnbound();
        }

        public bool IsBound
        {
            get
            {
                // Refreshes the field from the Line so the value holds even if the Line was
                // unbound elsewhere.
                isBound = line.IsBound;
                return isBound;
            }          
        }

        public Line Line
        {
            get { return line; }
        }

        /// <summary>
        /// 判断两直线是否平行
        /// </summary>
        /// <param name="otherLine"></param>
        /// <returns></returns>
        public bool IsParallel(Line otherLine)
        {
            bool returnValue = false;
            // otherLine must be bound, since both of its end points are read.
            HYLine line1 = new HYLine(otherLine.get_EndPoint(0), otherLine.get_EndPoint(1));
            XYZ vector1 = this.startPoint - this.endPoint;
            XYZ vector2 = line1.StartPoint - line1.EndPoint;
            // AngleTo gives a value from 0 to π; near 0 means the same direction, near π the
            // opposite one, and both count as parallel within 0.0001 rad.
            double angle = vector1.AngleTo(vector2);
            if (Math.Abs(angle - Math.PI) < 0.0001 || angle < 0.0001)
            {
                returnValue = true;
            }
            return returnValue;
        }
        /// <summary>
        /// 判断两直线的X-Y向是否平行（假设Z向坐标都为0）
        /// </summary>
        /// <param name="otherLine"></param>
        /// <returns></returns>
        public bool IsXYParallel(Line otherLine)
        {
            bool returnValue = false;
            HYLine line1 = new HYLine(otherLine.get_EndPoint(0), otherLine.get_EndPoint(1));
            // Z is dropped from both vectors, so lines at different heights or slopes compare by
            // plan direction only. Example: (0,0,0)-(10,0,0) and (0,3,5)-(10,3,2) are XY-parallel
            // though not parallel in 3D.
            XYZ vector1 = new XYZ(this.startPoint.X, this.startPoint.Y, 0) - new XYZ(this.endPoint.X, this.endPoint.Y, 0);
            XYZ vector2 = new XYZ(line1.StartPoint.X, line1.StartPoint.Y, 0) - new XYZ(line1.EndPoint.X, line1.EndPoint.Y, 0);
            double angle = vector1.AngleTo(vector2);
            if (Math.Abs(angle - Math.PI) < 0.0001 || angle < 0.0001)
            {
                returnValue = true;
            }
            return returnValue;
        }
        /// <summary>
        /// 获取与另一条平行直线之间的距离（将另一条直线视为无限长）
        /// </summary>
        /// <param name="otherLine"></param>
        /// <returns></returns>
        public double GetDistance(Line otherLine)
        {
            // -1 marks the not-parallel case, since a real distance is never negative.
            double returnValue = -1;
            if (this.IsParallel(otherLine))
            {
                // A fresh Line is unbound so otherLine itself is not changed; the distance from
                // this start point equals the gap between parallel lines. Example: this
                // (0,0,0)-(10,0,0), other (2,3,0)-(5,3,0) gives 3.
                HYLine line = new HYLine(otherLine.get_EndPoint(0), otherLine.get_EndPoint(1));
                line.MakeUnBound();
                returnValue = line.Line.Distance(this.startPoint);
            }
            return returnValue;
        }

        /// <summary>
        /// 获取与另一条平行直线之间的XY距离（将另一条直线视为无限长）
        /// </summary>
        /// <param name="otherLine"></param>
        /// <returns></returns>
        public double GetXYDistance(Line otherLine)
        {
            double returnValue = -1;          
            if (this.IsXYParallel(otherLine))
            {
                HYLine line = new HYLine(otherLine.get_EndPoint(0), otherLine.get_EndPoint(1));
                // Both lines are flattened to Z = 0 so the result is the plan gap whatever their
                // heights.
                XYZ start = new XYZ(line.StartPoint.X,line.StartPoint.Y,0);
                XYZ end = new XYZ(line.EndPoint.X, line.EndPoint.Y, 0);
                Line newline = Line.get_Bound(start,end);
                newline.MakeUnbound();
                XYZ point = new XYZ(startPoint.X,startPoint.Y,0);
                returnValue = newline.Distance(point);
            }
            return returnValue;
        }

        /// <summary>
        /// 获取从另外一条直线指向本直线的向量（仅考虑XY向）
        /// </summary>
        /// <param name="otherLine"></param>
        /// <returns></returns>
        public XYZ GetXYVector(Line otherLine)
        {
            // In plan, builds this line unbound and a perpendicular through the other line's
            // start, intersects them to get the foot point, and returns the unit vector from the
            // other line's start to that foot. Example: other (0,0)-(10,0), this (0,3)-(10,3):
            // foot (0,3), result (0,1,0). A zero vector comes back when the lines are not
            // XY-parallel or coincide in plan.
            XYZ returnVector = new XYZ(0, 0, 0);
            if (this.IsXYParallel(otherLine))
            {
                HYLine line = new HYLine(otherLine.get_EndPoint(0), otherLine.get_EndPoint(1));
                XYZ start = new XYZ(line.StartPoint.X, line.StartPoint.Y, 0);
                XYZ end = new XYZ(line.EndPoint.X, line.EndPoint.Y, 0);
                Line newline = Line.get_Bound(new XYZ(startPoint.X, startPoint.Y, 0), new XYZ(endPoint.X, endPoint.Y, 0));
                newline.MakeUnbound();
                XYZ tempVector = start - end;
                XYZ normal = new XYZ(0, 0, 1);
                // Crossing the plan direction with +Z gives a horizontal perpendicular; adding
                // start puts the perpendicular's second point one unit away from it.
                XYZ point1 = tempVector.CrossProduct(normal).Normalize() + start;
                Line newline2 = Line.get_Bound(start, point1);
                newline2.MakeUnbound();
                IntersectionResultArray irArray = new IntersectionResultArray();
                SetComparisonResult scr = newline.Intersect(newline2, out irArray);
                if (scr != SetComparisonResult.Disjoint)
                {
                    if (!irArray.IsEmpty)
                    {
                        returnVector = irArray[0].XYZPoint;
                    }
                }
                if(!start.IsAlmostEqualTo(returnVector))
                {
                    returnVector = (returnVector - start).Normalize();
                }
                else
                {
                    returnVector = new XYZ(0, 0, 0);
                }
            }
            return returnVector;
        }

        /// <summary>
        /// 获取从另外一条直线指向本直线起点的向量（三维空间中）
        /// </summary>
        /// <param name="otherLine"></param>
        /// <returns></returns>
        public XYZ GetVector(Line otherLine)
        {
            // Unlike GetXYVector the result keeps Z: the other line is unbound, this start point
            // is projected onto it, and the unit vector from the foot to the start is returned.
            // The parallel test is still done in plan only; zero when not XY-parallel.
            XYZ returnVector = new XYZ(0, 0, 0);
            if (this.IsXYParallel(otherLine))
            {
                HYLine line = new HYLine(otherLine.get_EndPoint(0), otherLine.get_EndPoint(1));
                Line l = line.Line;
                l.MakeUnbound();
                IntersectionResult ir = new IntersectionResult();
                ir = l.Project(this.startPoint);
                XYZ point = new XYZ();
                if (ir != null)
                {
                    point = ir.XYZPoint;
                }
                if (point != null)
                {
                    returnVector = (this.startPoint - point).Normalize();
                }

            }
            return returnVector;
        }
        /// <summary>
        /// 获取与另外一条直线之间的交汇点
        /// </summary>
        /// <param name="otherLine"></param>
        /// <returns></returns>
        public XYZ IntersectionPoint(Line otherLine)
        {
            // Intersects the stored Line as it is, bound or unbound, so two bound segments only
            // meet within their ends; null when disjoint or no point comes back.
            XYZ returnPoint = new XYZ();
            returnPoint = null;
            IntersectionResultArray iArray = new IntersectionResultArray();
            SetComparisonResult sResult = line.Intersect(otherLine, out iArray);
            if (sResult != SetComparisonResult.Disjoint)
            {
                if (iArray != null)
                {
                    if (!iArray.IsEmpty)
                    {
                        returnPoint = iArray[0].XYZPoint;
                    }
                }
            }           
            return returnPoint;
        }
        /// <summary>
        /// 获取与另外一条直线之间的交汇点（两直线均视为无限长）
        /// </summary>
        /// <param name="otherLine"></param>
        /// <returns></returns>
        public XYZ IntersectionPoint(Line otherLine, bool unBound)
        {
            // The value of unBound is not read; it only selects this overload. Both lines are
            // rebuilt from their end points and unbound, so non-parallel coplanar lines meet even
            // beyond their ends; null otherwise.
            XYZ returnPoint = new XYZ();
            returnPoint = null;
            Line line = Line.get_Bound(startPoint, endPoint);
            line.MakeUnbound();
            Line line2 = Line.get_Bound(otherLine.get_EndPoint(0), otherLine.get_EndPoint(1));
            line2.MakeUnbound();
            IntersectionResultArray iArray = new IntersectionResultArray();
            SetComparisonResult sResult = line.Intersect(line2, out iArray);
            if (sResult != SetComparisonResult.Disjoint)
            {
                if (iArray != null)
                {
                    if (!iArray.IsEmpty)
                    {
                        returnPoint = iArray[0].XYZPoint;
                    }
                }
            }
            return returnPoint;
        }
        /// <summary>
        /// 验证点是否在直线内
        /// </summary>
        /// <param name="xyz"></param>
        /// <returns></returns>
        public bool IsPointOnLine(XYZ xyz)
        {
            bool returnValue = false;
            // The sum of distances to the two ends equals the length only for points on the
            // segment. Example with ends (0,0,0) and (10,0,0): (4,0,0) gives 4+6-10 = 0, true;
            // (4,1,0) gives about 10.206-10, false.
            if (Math.Abs(xyz.DistanceTo(startPoint) + xyz.DistanceTo(endPoint) - startPoint.DistanceTo(endPoint)) < 0.0001)
            {
                returnValue = true;
            }
            return returnValue;
        }
        /// <summary>
        /// 验证点是否在直线延长线上
        /// </summary>
        /// <param name="xyz"></param>
        /// <returns></returns>
        public bool IsPointOnLineExtension(XYZ xyz)
        {
            bool returnValue = false;
            // The difference of distances equals the length for collinear points outside the
            // segment and at the ends themselves. Example: (12,0,0) gives |12-2|-10 = 0, true;
            // (4,0,0) gives |4-6|-10 = -8, false.
            if (Math.Abs(Math.Abs(xyz.DistanceTo(startPoint) - xyz.DistanceTo(endPoint)) - startPoint.DistanceTo(endPoint)) < 0.0001)
            {
                returnValue = true;
            }
            return returnValue;
        }
        /// <summary>
        /// 验证点是否在直线或其延长线上
        /// </summary>
        /// <param name="xyz"></param>
        /// <returns></returns>
        public bool IsPointOnCurveLine(XYZ xyz)
        {
            bool returnValue = false;
            // Together the two tests accept any point on the infinite line through the ends,
            // within 0.0001.
            if (this.IsPointOnLine(xyz) || this.IsPointOnLineExtension(xyz))
            {
                returnValue = true;
            }
            return returnValue;
        }
        /// <summary>
        /// 验证某条直线是否在本直线上或其延长线上
        /// </summary>
        /// <param name="otherLine"></param>
        /// <returns></returns>
        public bool IsLineOnLine(Line otherLine)
        {
            bool returnValue = false;
            // Both ends of otherLine lying on this line's infinite extension means the lines are
            // collinear; overlap is not required.
            if (this.IsPointOnCurveLine(otherLine.get_EndPoint(0)) && this.IsPointOnCurveLine(otherLine.get_EndPoint(1)))
            {
                returnValue = true;
            }
            return returnValue;
        }
        /// <summary>
        /// 本直线视为无限长，与另一条直线（两端之间）的交点
        /// </summary>
        public XYZ IntersectionPoint(bool unBound, Line otherLine)
        {
            // Only this line is unbound; otherLine is rebuilt bound, so the hit must fall between
            // otherLine's ends.
            Line line = Line.get_Bound(startPoint, endPoint);
            line.MakeUnbound();
            IntersectionResultArray iArray = new IntersectionResultArray();
            SetComparisonResult sResult = line.Intersect(Line.get_Bound(otherLine.get_EndPoint(0), otherLine.get_EndPoint(1)), out iArray);
            return sResult != SetComparisonResult.Disjoint && iArray != null && !iArray.IsEmpty ? iArray[0].XYZPoint : null;
        }
        /// <summary>
        /// 点靠近直线的某一端
        /// </summary>
        public bool IsNearEndPoint(XYZ xyz)
        {
            // 0.01 is in the same length units as the points and is looser than the 0.0001 used
            // elsewhere.
            return xyz.DistanceTo(startPoint) < 0.01 || xyz.DistanceTo(endPoint) < 0.01;
        }
        /// <summary>
        /// 直线（视为无限长）上与点平面位置相同的点：点在平面上到直线的垂足，按直线的坡度取高
        /// </summary>
        public XYZ GetVertial(XYZ xyz)
        {
            // t is the plan projection of xyz onto the line divided by the squared plan length;
            // scaling the full 3D direction by t lifts the foot onto the slope. Example: start
            // (0,0,0), end (10,0,5), xyz (4,3,0): plan (10,0,0), t = 40/100 = 0.4, result (4,0,2).
            XYZ direction = endPoint - startPoint, plan = new XYZ(direction.X, direction.Y, 0);
            return startPoint + direction * ((xyz - startPoint).DotProduct(plan) / plan.DotProduct(plan));
        }
        /// <summary>
        /// 直线上以 center 为中点、相距 2 * distance 的两点，沿起点到终点的方向排列
        /// </summary>
        public IList<XYZ> GetLineXYZList(XYZ center, double distance)
        {
            // center is used as given and is not checked to lie on the line. Example: center
            // (5,0,0), distance 2, direction (1,0,0) gives (3,0,0) then (7,0,0).
            XYZ direction = (endPoint - startPoint).Normalize();
            return new List<XYZ> { center - direction * distance, center + direction * distance };
        }
        public XYZ GetProject(XYZ point)
        {
            IntersectionResult result = new IntersectionResult();
            // Projects onto the stored Line, bound or unbound as it currently is, unlike
            // GetVector, which unbinds a copy; null when Project gives no result.
            result = line.Project(point);
            XYZ dim = null;
            if (result != null)
            {
                dim = result.XYZPoint;
            }
            return dim;
        }
    
        /// <summary>
        /// 沿线布置点（按数量）: count points along the line, spaced evenly, the first and last ratio
        /// times the spacing from the line's ends (the spacing is length / (count - 1 + 2 * ratio)),
        /// from the end nearer the picked point; each at height z. One point with ratio 0 stands in
        /// the middle.
        /// </summary>
        public List<XYZ> GetLayLineXYZList(XYZ pickPoint, int count, double ratio, double z)
        {
            // Example: plan length 10, count 4, ratio 0.5: parts 4, spacing 2.5, side 1.25,
            // stations 1.25, 3.75, 6.25, 8.75. With count 1 and ratio 0, parts is 0 and the one
            // station is length / 2; count 0 gives an empty list.
            double parts = count - 1 + 2 * ratio;
            double length = GetLayLineLength();
            double spacing = parts > 0 ? length / parts : 0;
            double side = parts > 0 ? ratio * spacing : length / 2;
            List<double> stations = new List<double>();
            for (int i = 0; i < count; i++)
            {
                stations.Add(side + i * spacing);
            }
            return GetLayLinePoints(pickPoint, stations, z);
        }

        /// <summary>
        /// 沿线布置点（按间距）: the first point distanceSide from the end nearer the picked point,
        /// then one every distance while it stays distanceSide or more from the other end; each at
        /// height z.
        /// </summary>
        public List<XYZ> GetLayLineXYZList(XYZ pickPoint, double distance, double distanceSide, double z)
        {
            double length = GetLayLineLength();
            List<double> stations = new List<double>();
            // The 1e-9 lets a station landing exactly on length - distanceSide survive rounding.
            // Example: length 10, distance 3, side 1 gives 1, 4, 7, since 10 exceeds 9. If
            // distanceSide is over half the length, no point is laid.
            for (double station = distanceSide; station <= length - distanceSide + 1e-9; station += distance)
            {
                stations.Add(station);
                // A zero or negative step would never advance, so only the first station is kept.
                if (distance <= 0)
                {
                    break;
                }
            }
            return GetLayLinePoints(pickPoint, stations, z);
        }

        /// <summary>
        /// Plan length only, matching GetLayLinePoints, which walks in plan and sets Z separately.
        /// </summary>
        private double GetLayLineLength()
        {
            return new XYZ(endPoint.X - startPoint.X, endPoint.Y - startPoint.Y, 0).GetLength();
        }

        private List<XYZ> GetLayLinePoints(XYZ pickPoint, List<double> stations, double z)
        {
            XYZ from = startPoint;
            XYZ to = endPoint;
            // Points are laid from the end nearer pickPoint in plan; a null pickPoint or an exact
            // tie starts from startPoint.
            if (pickPoint != null && new XYZ(pickPoint.X - endPoint.X, pickPoint.Y - endPoint.Y, 0).GetLength()
                < new XYZ(pickPoint.X - startPoint.X, pickPoint.Y - startPoint.Y, 0).GetLength())
            {
                from = endPoint;
                to = startPoint;
            }
            XYZ direction = new XYZ(to.X - from.X, to.Y - from.Y, 0).Normalize();
            List<XYZ> points = new List<XYZ>();
            foreach (double station in stations)
            {
                // Each point takes z for its height instead of the line's own Z, so a sloped line
                // yields level points.
                points.Add(new XYZ(from.X + direction.X * station, from.Y + direction.Y * station, z));
            }
            return points;
        }
    }
}
