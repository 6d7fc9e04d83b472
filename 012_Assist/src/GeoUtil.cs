/*
 * Provides geometry helpers for point lists: tolerance comparisons of numbers, points and
 * directions, a quadrant test against a segment, in-place orderings and reductions of point lists,
 * an XY bounding box, a convex hull and a polygon centroid. Each sort helper pairs a point with a
 * numeric key in a PointSort and orders the pairs with PointComparer. It then writes the points
 * back into the caller's list. Several methods build Revit lines and project points through
 * CurveAssistFunc.GetClosestPointTo, so they need a UIApplication. The list-changing methods work
 * in place and return nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Creation;

namespace Assist
{
    public class GeoUtil
    {
        /// <summary>
        /// A single absolute tolerance serves lengths, dot products and angles alike. Comparisons
        /// use strict less-than, so a difference of 0.000004 counts as equal.
        /// </summary>
        private const double precision = 0.00001;
        public static bool IsEqual(double d1, double d2)
        {
            double dDelta = Math.Abs(d1 - d2);
            if (dDelta < precision)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Runs the same test as above, but with a tolerance the caller chooses.
        /// </summary>
        public static bool IsEqual(double d1, double d2, double dPrecision)
        {
            double dDelta = Math.Abs(d1 - d2);
            if (dDelta < dPrecision)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Each axis is checked on its own, so points match within a box rather than a sphere. For
        /// example, (0,0,0) and (0.000009,0.000009,0.000009) are equal although their distance is
        /// about 0.0000156.
        /// </summary>
        public static bool IsPointEqual(XYZ pt1, XYZ pt2)
        {
            if ((Math.Abs(pt1.X - pt2.X) < precision) &&
               (Math.Abs(pt1.Y - pt2.Y) < precision) &&
               (Math.Abs(pt1.Z - pt2.Z) < precision))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 判断两个向量是否平行
        /// </summary>
        /// <param name="firstVec"></param>
        /// <param name="secondVec"></param>
        /// <returns></returns>
        public static bool IsParallel(XYZ firstVec, XYZ secondVec)
        {
            // True when the vectors point the same way or opposite ways, each case tested through
            // the dot product of unit vectors.
            if (IsSameDirection(firstVec, secondVec)
                || IsOppositeDirection(firstVec, secondVec))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 同向
        /// </summary>
        /// <param name="firstVec"></param>
        /// <param name="secondVec"></param>
        /// <returns></returns>
        public static bool IsSameDirection(XYZ firstVec, XYZ secondVec)
        {
            // Both vectors are normalized first, so their lengths do not affect the result.
            XYZ norFir = firstVec.Normalize();
            XYZ norSec = secondVec.Normalize();
            double dDotProduct = norFir.DotProduct(norSec);
            return IsEqual(dDotProduct, 1.0);
        }
        /// <summary>
        /// 反向
        /// </summary>
        /// <param name="firstVec"></param>
        /// <param name="secondVec"></param>
        /// <returns></returns>
        public static bool IsOppositeDirection(XYZ firstVec, XYZ secondVec)
        {
            XYZ norFir = firstVec.Normalize();
            XYZ norSec = secondVec.Normalize();
            double dDotProduct = norFir.DotProduct(norSec);
            return IsEqual(dDotProduct, -1.0);
        }
        /// <summary>
        /// 获得点所处的象限
        /// </summary>
        /// <param name="ptStart"></param>
        /// <param name="ptEnd"></param>
        /// <param name="ptTest"></param>
        /// <returns></returns>
        public static int GetPointQuadrant(XYZ ptStart, 
                                           XYZ ptEnd, 
                                           XYZ ptTest)
        {
            // Quadrants are measured from the segment midpoint, with vtUnit as one axis and
            // vtLiftDir as the other. For start (0,0,0) and end (2,0,0), test point (2,-1,0) gives
            // 1, (2,1,0) gives 2, (0,1,0) gives 3 and (0,-1,0) gives 4.
            XYZ vtUnit    = (ptEnd - ptStart).Normalize();
            XYZ vtTemp    = XYZ.BasisZ;
            // A quarter turn about -Z turns the direction clockwise seen from above, so (1,0,0)
            // becomes (0,-1,0) and vtLiftDir points to the right of the segment. The rotation
            // origin does not affect OfVector.
            Transform trf = Transform.get_Rotation(ptStart, -vtTemp, 
                                Math.PI/2.0);
            XYZ vtLiftDir = trf.OfVector(vtUnit);
            XYZ ptMid     = (ptStart + ptEnd) / 2.0;
            XYZ vtUnitTmp = (ptTest - ptMid).Normalize();
            double dDot1  = vtUnitTmp.DotProduct(vtLiftDir);
            double dDot2  = vtUnitTmp.DotProduct(vtUnit);
            // The tolerances overlap on the axes, so a point exactly on an axis takes the first
            // matching quadrant in the order 1 to 4. A result of 0 comes only when no test passes,
            // as when both dot products are exactly zero.
            if (dDot1 > -precision && dDot2 > 0.0)
            {
                return 1;
            }
            else if (dDot1 < 0.0 && dDot2 > -precision)
            {
                return 2;
            }
            else if (dDot1 < precision && dDot2 < 0.0)
            {
                return 3;
            }
            else if (dDot1 > 0.0 && dDot2 < precision)
            {
                return 4;
            }
            return 0;
        }
        /// <summary>
        /// 压缩墙体，点规范化
        /// </summary>
        /// <param name="uiApp"></param>
        /// <param name="arPts"></param>
        public static void CompressPtsByDirect(UIApplication uiApp, List<XYZ> arPts)
        {
            if (arPts.Count <= 2)
            {
                return;
            }
            XYZ ptFirst, ptLast;
            ptFirst = arPts.First();
            ptLast  = arPts.Last();
            List<XYZ> arPtsTemp = new List<XYZ>();
            // Each pass takes the first two remaining points as a segment and gathers every later
            // point lying on it. It removes the gathered points from arPts and keeps only the two
            // extreme ones, so each collinear run shrinks to its ends. Every pass removes at least
            // its first two points, so the loop ends.
            while (arPts.Count > 1)
            {
                List<XYZ> listPts = new List<XYZ>();
                Line lineBody = uiApp.Application.Create.
                    NewLineBound(arPts.ElementAt(0), arPts.ElementAt(1));
                listPts.Add(arPts.ElementAt(0));
                listPts.Add(arPts.ElementAt(1));
                for (int i = 2; i < arPts.Count; i++)
                {
                    XYZ ptCur      = arPts.ElementAt(i);
                    XYZ ptTemp     = CurveAssistFunc.GetClosestPointTo(uiApp, 
                        lineBody, ptCur, true);
                    // A point counts as on the run when its closest point on lineBody lies within
                    // precision of it.
                    if (ptTemp.DistanceTo(ptCur) < precision)
                    {
                        listPts.Add(ptCur);
                    }
                }
                // The starting minimum of 100000 holds only while distances to ptTest stay below
                // it. That is the case for points up to about 90000 units past the first point.
                double minDistance = 100000.0;
                double maxDistance = 0.0;
                XYZ ptMin          = null;
                XYZ ptMax          = null;
                XYZ ptTest         = null;
                // The test point lies 10000 units behind the first point along the run, so
                // distance from it grows along the run. For a run from (0,0,0) toward (4,0,0),
                // ptTest is (-10000,0,0); the nearest point becomes ptMin and the farthest becomes
                // ptMax.
                ptTest = listPts.First() - (listPts.Last() - 
                    listPts.First()).Normalize() * 10000;
                for (int i = 0; i < listPts.Count; i++)
                {
                    double dDistance  = listPts.ElementAt(i).DistanceTo(ptTest);
                    if (dDistance < minDistance)
                    {
                        minDistance   = dDistance;
                        ptMin         = listPts.ElementAt(i);
                    }
                    if (dDistance > maxDistance)
                    {
                        maxDistance   = dDistance;
                        ptMax         = listPts.ElementAt(i);
                    }
                    // Points are removed from arPts while listPts is walked, so the loop index is
                    // not disturbed.
                    arPts.Remove(listPts.ElementAt(i));
                }
                arPtsTemp.Add(ptMin);
                arPtsTemp.Add(ptMax);
            }
            // A last point that no run took is kept as it is.
            arPtsTemp.AddRange(arPts);
            arPts.Clear();
            arPts.AddRange(arPtsTemp);
        }
        /// <summary>
        /// 通过方向开排序
        /// </summary>
        /// <param name="uiApp"></param>
        /// <param name="arPts"></param>
        /// <param name="vtDir"></param>
        public static void SortPointByDirect(UIApplication uiApp, 
                                             List<XYZ> arPts, 
                                             XYZ vtDir)
        {
            if (arPts.Count <= 2)
            {
                return;
            }
            // A reference line two vtDir lengths long is centered on the first point. Each point's
            // key is the distance from ptStart to the point GetClosestPointTo returns on that
            // line, and the points are put in ascending key order.
            XYZ ptStart = arPts.First() - vtDir;
            XYZ ptEnd   = arPts.First() +  vtDir;
            Line lineBody = uiApp.Application.Create.
                NewLineBound(ptStart, ptEnd);
            List<PointSort> arPairs = new List<PointSort>();
            for (int i = 0; i < arPts.Count; i++)
            {
                PointSort ptPair = new PointSort();
                ptPair.pt        = arPts.ElementAt(i);
                XYZ ptTemp       = CurveAssistFunc.GetClosestPointTo(uiApp, 
                                        lineBody, arPts.ElementAt(i), true); 
                ptPair.param     = ptTemp.DistanceTo(ptStart);
                arPairs.Add(ptPair);
            }
            PointComparer pComparer = new PointComparer();
            // List.Sort is not stable, so points whose keys are within precision of each other may
            // come back in either order.
            arPairs.Sort(pComparer);
            arPts.Clear();
            for (int i = 0; i < arPairs.Count; i++)
            {
                arPts.Add(arPairs.ElementAt(i).pt);
            }
        }
        public static void SortPointByCircle(UIApplication uiApp,
                                             List<XYZ> arPts,
                                             XYZ ptCenter)
        {
            if (arPts.Count <= 2)
            {
                return;
            }
            List<PointSort> arPairs = new List<PointSort>();
            for (int i = 0; i < arPts.Count; i++)
            {
                PointSort ptPair = new PointSort();
                ptPair.pt = arPts.ElementAt(i);
                XYZ vtStart = ptPair.pt - ptCenter;
                // AngleOnPlaneTo measures from the ray to +X counterclockwise about -Z, giving
                // keys from 0 to 2π. A ray along +X gets 0, +Y gets π/2, -X gets π and -Y gets
                // 3π/2, so the sorted points run counterclockwise seen from above, starting at +X.
                ptPair.param = vtStart.AngleOnPlaneTo(XYZ.BasisX, -XYZ.BasisZ);
                arPairs.Add(ptPair);
            }
            PointComparer pComparer = new PointComparer();
            arPairs.Sort(pComparer);
            arPts.Clear();
            for (int i = 0; i < arPairs.Count; i++)
            {
                arPts.Add(arPairs.ElementAt(i).pt);
            }
        }
        /// <summary>
        /// 弧线
        /// </summary>
        /// <param name="uiApp"></param>
        /// <param name="arPts"></param>
        /// <param name="arc"></param>
        public static void SortPointByArc(UIApplication uiApp, List<XYZ> arPts, Arc arc)
        {
            if (arPts.Count <= 2)
            {
                return;
            }
            XYZ ptStart = arc.Center;
            XYZ vtFir = arc.get_EndPoint(0) - ptStart;
            XYZ vtSec = arc.get_EndPoint(1) - ptStart;
            // The reference ray runs from the center to the start point, or to the end point for a
            // clockwise arc. Keys then grow counterclockwise, seen from above, from that end.
            XYZ vtTemp = ArcAssistFunc.IsClockwise(arc) ? vtSec : vtFir;
            List<PointSort> arPairs = new List<PointSort>();
            for (int i = 0; i < arPts.Count; i++)
            {
                PointSort ptPair = new PointSort();
                ptPair.pt        = arPts.ElementAt(i);
                XYZ vtRay        = ptPair.pt - ptStart;
                ptPair.param     = vtRay.AngleOnPlaneTo(vtTemp, -XYZ.BasisZ);
                // For a clockwise arc, an angle within precision of 2π is set to 0, so a point on
                // the reference ray sorts first instead of last.
                if ((Math.Abs(ptPair.param - 2.0 * Math.PI) < precision) 
                    && (ArcAssistFunc.IsClockwise(arc)))
                {
                    ptPair.param = 0.0;
                }
                arPairs.Add(ptPair);
            }
            PointComparer pComparer = new PointComparer();
            arPairs.Sort(pComparer);
            arPts.Clear();
            for (int i = 0; i < arPairs.Count; i++)
            {
                arPts.Add(arPairs.ElementAt(i).pt);
            }
        }
        /// <summary>
        /// 获得某多边形的点最大最小值
        /// </summary>
        /// <param name="arPts"></param>
        /// <param name="ptMin"></param>
        /// <param name="ptMax"></param>
        public static void GetPolyBoundPts(List<XYZ> arPts, ref XYZ ptMin, ref XYZ ptMax)
        {
            // Only X and Y are scanned, and the Z of the incoming ptMin and ptMax is kept, so both
            // must be non-null on entry. Points (1,5) and (3,2) give (1,2) and (3,5); an empty
            // list gives 0 for X and Y.
            double moMinX = 0.0;
            double moMinY = 0.0;

            double moMaxX = 0.0;
            double moMaxY = 0.0;
            for (int i = 0; i < arPts.Count; i++)
            {
                XYZ ptTemp = arPts.ElementAt(i);
                if (0 == i)
                {
                    moMinX = ptTemp.X;
                    moMinY = ptTemp.Y;
                    moMaxX = ptTemp.X;
                    moMaxY = ptTemp.Y;
                }
                else
                {
                    if (ptTemp.X < moMinX)
                    {
                        moMinX = ptTemp.X;
                    }
                    if (ptTemp.Y < moMinY)
                    {
                        moMinY = ptTemp.Y;
                    }
                    if (ptTemp.X > moMaxX)
                    {
                        moMaxX = ptTemp.X;
                    }
                    if (ptTemp.Y > moMaxY)
                    {
                        moMaxY = ptTemp.Y;
                    }
                }
            }
            ptMin = new XYZ(moMinX, moMinY, ptMin.Z);
            ptMax = new XYZ(moMaxX, moMaxY, ptMax.Z);
        }
        /// <summary>
        /// Returns the Z of the cross product of p1-p0 and p2-p0. It is positive when p2 lies
        /// counterclockwise of p1 around p0 and zero when the three points are collinear; p0 (0,0),
        /// p1 (1,0), p2 (0,1) gives 1.
        /// </summary>
        private static double 
            multiply(XYZ p1, XYZ p2, XYZ p0)
        {
          return((p1.X-p0.X)*(p2.Y-p0.Y)-(p2.X-p0.X)*(p1.Y-p0.Y)); 
        }
        /// <summary>
        /// Graham's Scan获得凸形
        /// </summary>
        /// <param name="arPts"></param>
        public static void GrahamScan(List<XYZ> arPts)
        {
          // Replaces arPts with its XY convex hull, counterclockwise from the lowest point. The
          // list must hold at least one point, because index 0 is read unconditionally.
          int i,j;
          int k = 0;//用于存储最左下方的点
          XYZ temp = null;  
          int iCount = arPts.Count; 
          for (i = 1; i < iCount; i++)  
          {  
            //选取最左下方的点  
            if (arPts[i].Y < arPts[k].Y
             || (arPts[i].Y == arPts[k].Y && arPts[i].X < arPts[k].X)) 
            {  
              k = i;  
            }  
          }  
          //将最左下的点换至首位  
          temp      = arPts[0];  
          arPts[0]  = arPts[k];  
          arPts[k]  = temp;  
          for (i = 1; i < iCount-1; i++)  
          {  
            k = i;  
            //从剩下的点与最左下方的点作向量叉乘，值最大的距离最左下方的点越近  
            for (j = i+1; j < iCount; j++)
            {  
              // arPts[j] replaces arPts[k] when it lies clockwise of it around the pivot, or on
              // the same ray but nearer. Each pass therefore picks the smallest polar angle,
              // leaving the points in counterclockwise order with nearer points first on ties.
              if ((multiply(arPts[j], arPts[k], arPts[0]) > 0) 
               || multiply(arPts[j], arPts[k], arPts[0]) == 0 
                            && arPts[0].DistanceTo(arPts[j]) 
                            < arPts[0].DistanceTo(arPts[k]))
              {   
                k = j;  
              }  
            }  
            temp      = arPts[i];  
            arPts[i]  = arPts[k];  
            arPts[k]  = temp;  
          }  
          int top = 0;
          for (i = 1; i < iCount; i++)
          {
            // The stack lives at the front of arPts. A top point is popped while top-1, top and i
            // fail to make a left turn, so collinear points on the hull are dropped too.
            while (top > 0 && multiply(arPts[top], arPts[i], arPts[top-1]) <= 0)
            {
              top--;
            }
            top++;
            arPts[top] = arPts[i];
          }
          // Entries past the stack top are leftovers and are cut off, leaving top+1 hull points.
          arPts.RemoveRange(top + 1, iCount - top - 1);
          return;
        }
        /// <summary>
        /// 获得某多边形的中心
        /// </summary>
        /// <param name="p"></param>
        /// <param name="Center"></param>
        /// <param name="area"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static int polyCentriod(List<XYZ> p, ref XYZ Center, 
            ref double area, ref double length)
        {
          int i, j;
          double temp;
          double area2 = 0.0;
          double x = 0.0;
          double y = 0.0; 
          double dLength = 0.0;
          int n = p.Count;
          // The method returns 1 for fewer than three points, with no outputs changed. It returns
          // 2 for zero signed area and 0 on success.
          if(n < 3)
          {
              return 1;
          }
          i = n-1;
          // The shoelace sums run over every edge, including the closing edge from the last point
          // to the first. For the square (0,0),(1,0),(1,1),(0,1), area2 is 2, giving area 1,
          // center (0.5,0.5) and length 4.
          for ( j = 0 ; j < n ; j++)
          {
              temp = p[i].X * p[j].Y - p[j].X * p[i].Y;
              area2 += temp;
              x += (p[j].X + p[i].X)*temp;
              y += (p[j].Y + p[i].Y)*temp;
              dLength += Math.Sqrt((p[j].X - p[i].X) * (p[j].X - p[i].X)
                  + (p[j].Y - p[i].Y) * (p[j].Y - p[i].Y));
              i = j;
          }
          area = area2/2.0;
          // With zero area, the center and length are left as passed in, though area has already
          // been set to 0.
          if(area2 != 0.0)
          {
              // Center keeps its incoming Z, or 0 when it was null.
              Double dTempZ = Center == null ? 0.0 : Center.Z;
              XYZ temp1 = new XYZ(x/(3.0*area2), y/(3.0*area2), dTempZ);
              Center    = temp1;
              length    = dLength;
              // Dividing by the signed area2 gives the same center for either winding; only the
              // reported area is made positive.
              if(area < 0.0)  
              { 
                  area = -area;
              }
              return 0;
          } 
          else
          {
              return 2;
          }
        }
    }
    
    /// <summary>
    /// Pairs a point with the key it is sorted by.
    /// </summary>
    public class PointSort
    {
        public XYZ pt;
        public double param;
    }
    public class PointComparer : IComparer<PointSort>
    {
        /// <summary>
        /// Keys within GeoUtil's precision compare as equal; otherwise the smaller key sorts first.
        /// As an explicit interface implementation, the method is reached through
        /// IComparer&lt;PointSort&gt;, as List.Sort does.
        /// </summary>
        int IComparer<PointSort>.Compare(PointSort first, PointSort second)
        {
            if (GeoUtil.IsEqual(first.param, second.param))
            {
                return 0;
            }
            else if (first.param > second.param)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
    }
}
