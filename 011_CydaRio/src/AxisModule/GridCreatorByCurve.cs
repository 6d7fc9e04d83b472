/*
 * Turns flat line and arc geometry into Revit grids and names them. CreateGridByCurves projects
 * every curve onto z = 0 and splits arcs from lines. The arc pass runs before the line pass
 * because the centres found for arcs are used to pull radial lines out of the ordinary line
 * groups. Each pass groups its shapes (arcs by shared centre, lines by direction), merges
 * overlapping members, sorts each group and creates one grid per remaining shape. Names come from
 * two counters that the constructor seeds from labels already in the document and that
 * AddNewNumberName advances as each grid is made.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Assist;

namespace CydaRio.AxisModule
{
    /// <summary>
    /// 通过识别线条段来创建轴网，依据基本样式创建.
    /// </summary>
    public class GridCreatorByCurve
    {
        private ExternalCommandData m_Revit;
        private GridType m_GridType;
        /// <summary>
        /// Number-style and letter-style labels to hand out next. AddNewNumberName returns the
        /// stored value and then advances it.
        /// </summary>
        private string m_CurrentMaxDigitalGridNumber = "";
        private string m_CurrentMaxCharGridNumber = "";
        /// <summary>
        /// Distance added at each end of a grid. Zero makes arc groups produce plain arc grids
        /// instead of multi-segment ones.
        /// </summary>
        private double m_ExtendLength;

        public GridCreatorByCurve(ExternalCommandData cmdData, GridType gridType, double extendLength)
        {
            m_Revit = cmdData;
            m_GridType = gridType;
            m_ExtendLength = extendLength;
            // The counters must be seeded before any grid is named, so seeding runs in the
            // constructor.
            InitMaxNumber();
        } 

        public void CreateGridByCurves(List<Curve> curveList)
        {
            List<ArcInfo> arcInfoList = new List<ArcInfo>();
            List<LineInfo> lineInfoList = new List<LineInfo>();

            foreach (Curve curve in curveList)
            {
                // Exact type tests are used, so curves that are neither Arc nor Line, such as
                // ellipses or splines, are dropped.
                if (curve.GetType() == typeof(Arc))
                {
                    Arc arc = curve as Arc;
                    XYZ start = new XYZ(arc.get_EndPoint(0).X, arc.get_EndPoint(0).Y, 0);
                    XYZ end = new XYZ(arc.get_EndPoint(1).X, arc.get_EndPoint(1).Y, 0);
                    // An arc whose normal points down runs clockwise seen from above. Swapping its
                    // ends makes every stored arc run counterclockwise from StartPoint to
                    // EndPoint, so the extension code in CreateGridByArcs sees one orientation.
                    if (arc.Normal.IsAlmostEqualTo(-XYZ.BasisZ))
                    {
                        XYZ temp = start;
                        start = end;
                        end = temp;
                    }
                    XYZ center = new XYZ(arc.Center.X, arc.Center.Y, 0);

                    ArcInfo arcInfo = new ArcInfo(center, start, end);
                    arcInfoList.Add(arcInfo);
                }
                else if (curve.GetType() == typeof(Line))
                {
                    Line line = curve as Line;
                    XYZ start = new XYZ(line.get_EndPoint(0).X, line.get_EndPoint(0).Y, 0);
                    XYZ end = new XYZ(line.get_EndPoint(1).X, line.get_EndPoint(1).Y, 0);

                    LineInfo lineInfo = new LineInfo(start, end);
                    lineInfoList.Add(lineInfo);
                }
            }

            {
                // CreateGridByArcs fills this with one centre per concentric group, and
                // CreateGridByLines then reads it.
                List<XYZ> centerList = new List<XYZ>(); //保存所有的圆心信息
                CreateGridByArcs(arcInfoList, ref centerList);
                CreateGridByLines(lineInfoList, centerList);
            }

        }

        /// <summary>
        /// 初始化最大轴号.
        /// </summary>
        private void InitMaxNumber()
        {
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            List<string> axisLableList = AxisAssistFunc.GetAllAxisLables(doc);

            // Both counters start from the largest numeric and alphabetic labels found among the
            // existing grid labels.
            m_CurrentMaxDigitalGridNumber = AxisAssistFunc.GetLargestNumber(axisLableList).ToString();
            m_CurrentMaxCharGridNumber = AxisAssistFunc.GetLargestAlpha(axisLableList).ToString();
        }

        /// <summary>
        /// 给新生成的轴网命名.
        /// </summary>
        private string AddNewNumberName(Boolean isDigital)
        {
            string name = "";
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            if (isDigital)
            {
                // Returns the current label and then moves the counter on, so the value seeded by
                // InitMaxNumber is the first name handed out.
                name = m_CurrentMaxDigitalGridNumber;
                m_CurrentMaxDigitalGridNumber = AxisAssistFunc.GetNextLable(m_CurrentMaxDigitalGridNumber);
            }
            else
            {
                name = m_CurrentMaxCharGridNumber;
                m_CurrentMaxCharGridNumber = AxisAssistFunc.GetNextLable(m_CurrentMaxCharGridNumber);
            }

            return name;
        }

        /// <summary>
        /// Groups arcs into concentric sets, merges overlaps in each set, orders each set from the
        /// inside out and creates one grid per arc. The centre of every set is appended to
        /// centerList.
        /// </summary>
        private void CreateGridByArcs(List<ArcInfo> arcInfoList, ref List<XYZ> centerList)
        {
            List<List<ArcInfo>> parallelArcInfoList = new List<List<ArcInfo>>();

            foreach (ArcInfo arcInfo in arcInfoList)
            {
                bool foundParallelGridGroup = false;
                for (int i = 0; i < parallelArcInfoList.Count; i++)
                {
                    // Each arc is compared only with the first member of a group, so membership is
                    // decided against that arc's centre. Example: centres (0,0), (0,0.00005) and
                    // (0,0.0002) give two groups.
                    if (arcInfo.IsParallel(parallelArcInfoList[i][0]))
                    {
                        parallelArcInfoList[i].Add(arcInfo);
                        foundParallelGridGroup = true;
                        break;
                    }
                }

                if (!foundParallelGridGroup)
                {
                    List<ArcInfo> arcInfoGroupList = new List<ArcInfo>();
                    arcInfoGroupList.Add(arcInfo);
                    parallelArcInfoList.Add(arcInfoGroupList);
                }
            }
            
            for (int i = 0; i < parallelArcInfoList.Count; i++)
            {
                List<ArcInfo> grids = parallelArcInfoList[i];
                FilteringOverlapArcs(ref grids);
                /// 由近及远.
                grids.Sort(new DistanceComparerWithArc(grids[0].Center));
                centerList.Add(grids[0].Center);
                parallelArcInfoList[i] = grids;
            }

            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            SketchPlane sketchPlane = m_Revit.Application.ActiveUIDocument.ActiveView.SketchPlane;

            for (int i = 0; i < parallelArcInfoList.Count; i++)
            {
                List<ArcInfo> grids = parallelArcInfoList[i];
                foreach (ArcInfo arcInfo in grids)
                {
                    // With no extension, each arc becomes an ordinary arc grid through its start,
                    // its end and the midpoint computed from the centre.
                    if (Geometry.IsEqual(m_ExtendLength, 0))
                    {
                        XYZ mid = Geometry.CalculatMidPoint(arcInfo.StartPoint, arcInfo.EndPoint, arcInfo.Center, XYZ.BasisZ);
                        Arc geoArc = m_Revit.Application.Application.Create.NewArc(arcInfo.StartPoint, arcInfo.EndPoint, mid);
                        Grid grid = m_Revit.Application.ActiveUIDocument.Document.Create.NewGrid(geoArc);
                        if (null != grid)
                        {
                            grid.Name = AddNewNumberName(false);
                            if (null != m_GridType)
                            {
                                grid.GridType = m_GridType;
                            }
                        }
                    }
                    else
                    {
                        // Otherwise a stub is added at each end. The radius direction at that end,
                        // scaled to m_ExtendLength and turned a quarter turn, lies perpendicular
                        // to the radius. The first stub is turned the opposite way and ends at
                        // StartPoint, while the second starts at EndPoint. Stub, arc and stub
                        // therefore join end to end, as CurveLoop.Create needs.
                        XYZ temp = (arcInfo.StartPoint - arcInfo.Center).Normalize() * m_ExtendLength;
                        temp = Geometry.RotateTo(temp, Math.PI / 2, -XYZ.BasisZ);
                        Line line1 = Line.get_Bound(arcInfo.StartPoint + temp, arcInfo.StartPoint);

                        temp = (arcInfo.EndPoint - arcInfo.Center).Normalize() * m_ExtendLength;
                        temp = Geometry.RotateTo(temp, Math.PI / 2, XYZ.BasisZ);
                        Line line2 = Line.get_Bound(arcInfo.EndPoint, arcInfo.EndPoint + temp);

                        XYZ mid = Geometry.CalculatMidPoint(arcInfo.StartPoint, arcInfo.EndPoint, arcInfo.Center, XYZ.BasisZ);
                        Arc geoArc = m_Revit.Application.Application.Create.NewArc(arcInfo.StartPoint, arcInfo.EndPoint, mid);

                        List<Curve> lstCurve = new List<Curve>();
                        lstCurve.Add(line1);
                        lstCurve.Add(geoArc);
                        lstCurve.Add(line2);

                        CurveLoop curveLoop = CurveLoop.Create(lstCurve);
                        // The three joined curves become one multi-segment grid on the active
                        // view's sketch plane. Its type is passed to Create, so only its name is
                        // set afterwards.
                        ElementId gridElementId = MultiSegmentGrid.Create(doc, m_GridType.Id, curveLoop, sketchPlane.Id);
                        if (null != gridElementId)
                        {
                            MultiSegmentGrid grid = doc.GetElement(gridElementId) as MultiSegmentGrid;
                            if (grid != null)
                            {
                                grid.Name = AddNewNumberName(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Groups lines by direction, merges overlaps and sorts each group. It then moves lines
        /// that point at an arc centre into separate radial groups. Grids are created for the
        /// ordinary groups before the radial ones, so radial number labels continue after theirs.
        /// </summary>
        private void CreateGridByLines(List<LineInfo> lineInfoList, List<XYZ> centerList)
        {
            List<List<LineInfo>> parallelLineInfoList = new List<List<LineInfo>>();

            foreach (LineInfo lineInfo in lineInfoList)
            {
                bool foundParallelGridGroup = false;
                for (int i = 0; i < parallelLineInfoList.Count; i++)
                {
                    // As with arcs, a line joins the first group whose first member it is parallel
                    // to, in either direction.
                    if (lineInfo.IsParallel(parallelLineInfoList[i][0]))
                    {
                        parallelLineInfoList[i].Add(lineInfo);
                        foundParallelGridGroup = true;
                        break;
                    }
                }

                if (!foundParallelGridGroup)
                {
                    List<LineInfo> lineInfoGroupList = new List<LineInfo>();
                    lineInfoGroupList.Add(lineInfo);
                    parallelLineInfoList.Add(lineInfoGroupList);
                }
            }

            for (int i = 0; i < parallelLineInfoList.Count; i++)
            {
                List<LineInfo> grids = parallelLineInfoList[i];
                FilteringOverlapLines(ref grids);
                /// 固定从左下往右上排序.
                grids.Sort(new DistanceComparerWithLine(new XYZ(-10000, -10000, 0)));

                parallelLineInfoList[i] = grids;
            }

            List<List<LineInfo>> radialParallelLineInfoList = new List<List<LineInfo>>();
            /// 把径向线提取出来
            {
                for (int i = 0; i < centerList.Count; i++)
                {
                    XYZ center = centerList[i];
                    List<LineInfo> lineInfoGroupList = new List<LineInfo>();
                    for (int j = 0; j < parallelLineInfoList.Count; j++)
                    {
                        List<LineInfo> lineInfoList1 = parallelLineInfoList[j];
                        for (int k = 0; k < lineInfoList1.Count; k++)
                        {
                            LineInfo lineInfo = lineInfoList1[k];
                            XYZ start = lineInfo.StartPoint;
                            XYZ end = lineInfo.EndPoint;

                            // A line counts as radial when its two ends and the centre are
                            // collinear, so its extension passes through the centre.
                            if (Geometry.Is_Points_Collinear(start, end, center))
                            {
                                lineInfoGroupList.Add(lineInfo);
                                // Removing the line keeps it out of the ordinary pass, and --k
                                // stops the loop from skipping the element that shifts into slot
                                // k. A line already taken by one centre is not seen by later
                                // centres.
                                lineInfoList1.RemoveAt(k);
                                --k;
                            }
                        }
                    }
                    if (lineInfoGroupList.Count > 0)
                    {
                        // Radial lines are ordered by the counterclockwise angle of their
                        // midpoints about the centre, measured from the +X direction, since the
                        // reference point lies ten units along X.
                        lineInfoGroupList.Sort(new AngleComparerWithLine(center, center + XYZ.BasisX * 10));
                        radialParallelLineInfoList.Add(lineInfoGroupList);
                    }
                }
            }

            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            for (int i = 0; i < parallelLineInfoList.Count; i++)
            {
                List<LineInfo> lineInfoGroupList = parallelLineInfoList[i];
                foreach (LineInfo lineInfo in lineInfoGroupList)
                {
                    XYZ start = lineInfo.StartPoint;
                    XYZ end = lineInfo.EndPoint;
                    // Both ends are pushed out by m_ExtendLength along the line, so (0,0)-(10,0)
                    // with 2 becomes (-2,0)-(12,0). A zero length leaves the line as drawn.
                    XYZ direction = (end - start).Normalize();
                    XYZ temp = direction * m_ExtendLength;
                    start = start - temp;
                    end = end + temp;

                    Line newLine = Line.get_Bound(start, end);
                    Grid grid = m_Revit.Application.ActiveUIDocument.Document.Create.NewGrid(newLine);
                    if (null != grid)
                    {
                        // AngleTo gives a value from 0 to π. Lines more than 45° and up to 135°
                        // from X, such as a vertical line at 90°, take number labels. Horizontal
                        // lines (0 or π) and lines at exactly 45° take letter labels.
                        double testAngle = XYZ.BasisX.AngleTo(direction);
                        if (Geometry.GreaterThan(testAngle, Math.PI / 4) && Geometry.Lessthan_Or_Equal(testAngle, 3 * Math.PI / 4))
                        {
                            grid.Name = AddNewNumberName(true);
                        }
                        else
                        {
                            grid.Name = AddNewNumberName(false);
                        }
                        if (null != m_GridType)
                        {
                            grid.GridType = m_GridType;
                        }
                    }
                }
            }

            // Radial lines always take number labels, whatever their direction.
            for (int i = 0; i < radialParallelLineInfoList.Count; i++)
            {
                List<LineInfo> lineInfoGroupList = radialParallelLineInfoList[i];
                foreach (LineInfo lineInfo in lineInfoGroupList)
                {
                    XYZ start = lineInfo.StartPoint;
                    XYZ end = lineInfo.EndPoint;
                    XYZ temp = (end - start).Normalize() * m_ExtendLength;
                    start = start - temp;
                    end = end + temp;

                    Line newLine = Line.get_Bound(start, end);
                    Grid grid = m_Revit.Application.ActiveUIDocument.Document.Create.NewGrid(newLine);
                    if (null != grid)
                    {
                        grid.Name = AddNewNumberName(true);
                        if (null != m_GridType)
                        {
                            grid.GridType = m_GridType;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 把重合和包含在内的圆弧给删除掉.
        /// 合并具有部分重合关系的圆弧
        /// </summary>
        private void FilteringOverlapArcs(ref List<ArcInfo> arcInfoList)
        {
            for (int i = 0; i < arcInfoList.Count; ++i)
            {
                Boolean hasRemovedOrmergered = false;
                for (int j = i + 1; j < arcInfoList.Count; ++j)
                {
                    XYZ sp1 = arcInfoList[i].StartPoint;
                    XYZ ep1 = arcInfoList[i].EndPoint;
                    XYZ ct1 = arcInfoList[i].Center;

                    XYZ sp2 = arcInfoList[j].StartPoint;
                    XYZ ep2 = arcInfoList[j].EndPoint;
                    XYZ ct2 = arcInfoList[j].Center;

                    XYZ sp3 = null;
                    XYZ ep3 = null;

                    Geometry.OverlapType overlapType = Geometry.MergerOfTwoArc(sp1, ep1, ct1, sp2, ep2, ct2, ref sp3, ref ep3);
                    if (Geometry.OverlapType._OT_None == overlapType)
                    {
                        continue;
                    }
                    else if (Geometry.OverlapType._OT_Equality == overlapType || Geometry.OverlapType._OT_FirstIncludeSecond == overlapType)
                    {
                        arcInfoList.RemoveAt(j);
                        // --j re-examines the slot that the removal shifted into.
                        --j;
                    }
                    else if (Geometry.OverlapType._OT_SecondIncludeFirst == overlapType ||
                        Geometry.OverlapType._OT_Part == overlapType || Geometry.OverlapType._OT_Linked == overlapType)
                    {
                        arcInfoList[i] = new ArcInfo(ct1, sp3, ep3);
                        arcInfoList.RemoveAt(j);
                        --j;
                        hasRemovedOrmergered = true;
                    }
                }
            
                if (hasRemovedOrmergered)
                {
                    // After a merge, arc i has grown, so --i, undone by the loop's ++i, compares
                    // it again with all later arcs. Each merge removes one arc, so the repeats
                    // end.
                    --i;
                }
            }
        }
        /// <summary>
        /// 把重合和包含在内的线条直接给删除掉
        /// </summary>
        private void FilteringOverlapLines(ref List<LineInfo> lineInfoList)
        {
            // Works like FilteringOverlapArcs but uses Geometry.MergerOfTwoLine. Duplicates and
            // lines inside line i are dropped, and a line that contains, partly overlaps or
            // touches line i is folded into it as the span sp3 to ep3.
            for (int i = 0; i < lineInfoList.Count; ++i)
            {
                Boolean hasRemovedOrmergered = false;
                for (int j = i + 1; j < lineInfoList.Count; ++j)
                {
                    XYZ sp1 = lineInfoList[i].StartPoint;
                    XYZ ep1 = lineInfoList[i].EndPoint;

                    XYZ sp2 = lineInfoList[j].StartPoint;
                    XYZ ep2 = lineInfoList[j].EndPoint;

                    /// 新线的起点和终点.
                    XYZ sp3 = null;
                    XYZ ep3 = null;

                    Geometry.OverlapType overlapType = Geometry.MergerOfTwoLine(sp1, ep1, sp2, ep2, ref sp3, ref ep3);
                    if (Geometry.OverlapType._OT_None == overlapType)
                    {
                        continue;
                    }
                    else if (Geometry.OverlapType._OT_Equality == overlapType || Geometry.OverlapType._OT_FirstIncludeSecond == overlapType)
                    {
                        lineInfoList.RemoveAt(j);
                        --j;
                    }
                    else if (Geometry.OverlapType._OT_SecondIncludeFirst == overlapType || Geometry.OverlapType._OT_Part == overlapType
                        || Geometry.OverlapType._OT_Linked == overlapType)
                    {
                        lineInfoList[i] = new LineInfo(sp3, ep3);
                        lineInfoList.RemoveAt(j);
                        // --j re-examines the slot that the removal shifted into, and the flag
                        // below restarts line i against all later lines.
                        --j;
                        hasRemovedOrmergered = true;
                    }
                }
                /// 合并线后，需要重新开始循环.
                if (hasRemovedOrmergered)
                {
                    --i;
                }
            }
        }


        /// <summary>
        /// Flattened arc stored by its centre and its two ends, which CreateGridByCurves orders
        /// counterclockwise.
        /// </summary>
        public struct ArcInfo
        {
            public XYZ StartPoint { get { return m_ptStart; } set { m_ptStart = value; } }
            public XYZ EndPoint { get { return m_ptEnd; } set { m_ptEnd = value; } }
            public XYZ Center { get { return m_ptCenter; } set { m_ptCenter = value; } }

            public ArcInfo(ArcInfo rhs)
            {
                m_ptCenter = rhs.m_ptCenter;
                m_ptStart = rhs.m_ptStart;
                m_ptEnd = rhs.m_ptEnd;
            }
            public ArcInfo(XYZ center, XYZ startPoint, XYZ endPoint)
            {
                m_ptCenter = center;
                m_ptStart = startPoint;
                m_ptEnd = endPoint;
            }

            /// <summary>
            /// Parallel here means concentric: centres equal to within 0.0001 in each coordinate,
            /// whatever the radius or span.
            /// </summary>
            public bool IsParallel(ArcInfo arcInfo)
            {
                if (Geometry.IsEqual(this.Center.X, arcInfo.Center.X, 0.0001) &&
                    Geometry.IsEqual(this.Center.Y, arcInfo.Center.Y, 0.0001) &&
                    Geometry.IsEqual(this.Center.Z, arcInfo.Center.Z, 0.0001))
                {
                    return true;
                }
                return false;
            }

            private XYZ m_ptCenter;
            private XYZ m_ptStart;
            private XYZ m_ptEnd;

        }

        /// <summary>
        /// Line segment kept by its two ends. Its direction follows the order in which the ends
        /// were given.
        /// </summary>
        public struct LineInfo
        {
            public XYZ StartPoint { get { return m_ptStart; } set { m_ptStart = value; } }
            public XYZ EndPoint { get { return m_ptEnd; } set { m_ptEnd = value; } }
            
            public LineInfo(LineInfo rhs)
            {
                m_ptStart = rhs.m_ptStart;
                m_ptEnd = rhs.m_ptEnd;
            }
            public LineInfo(XYZ startPoint, XYZ endPoint)
            {
                m_ptStart = startPoint;
                m_ptEnd = endPoint;
            }

            /// <summary>
            /// Directions are compared both ways, so a line drawn right to left matches one drawn
            /// left to right.
            /// </summary>
            public Boolean IsParallel(LineInfo lineInfo)
            {
                XYZ thisLine = (EndPoint - StartPoint).Normalize();
                XYZ cmpLine = (lineInfo.EndPoint - lineInfo.StartPoint).Normalize();

                if (Geometry.IsParallel(thisLine, cmpLine) || Geometry.IsParallel(thisLine, -cmpLine))
                {
                    return true;
                }

                return false;
            }

            private XYZ m_ptStart;
            private XYZ m_ptEnd;
        }

        public class DistanceComparerWithArc : IComparer<ArcInfo>
        {
            private XYZ m_ReferencePoint;
            public DistanceComparerWithArc(XYZ refPoint)
            {
                m_ReferencePoint = refPoint;
            }

            /// <summary>
            /// Orders arcs by how far their start points lie from the reference point.
            /// </summary>
            public int Compare(ArcInfo arcInfo1, ArcInfo arcInfo2)
            {
                XYZ p1 = arcInfo1.StartPoint;
                XYZ p2 = arcInfo2.StartPoint;

                return p1.DistanceTo(m_ReferencePoint).CompareTo(p2.DistanceTo(m_ReferencePoint));
            }
        }
        /// <summary>
        /// 由近及远排序.
        /// </summary>
        public class DistanceComparerWithLine : IComparer<LineInfo>
        {
            private XYZ m_ReferencePoint;
            public DistanceComparerWithLine(XYZ refPoint)
            {
                m_ReferencePoint = refPoint;
            }

            public int Compare(LineInfo lineInfo1, LineInfo lineInfo2)
            {
                XYZ p1 = Geometry.CalculateFootPoint(lineInfo1.StartPoint, lineInfo1.EndPoint, m_ReferencePoint);
                XYZ p2 = Geometry.CalculateFootPoint(lineInfo2.StartPoint, lineInfo2.EndPoint, m_ReferencePoint);

                return p1.DistanceTo(m_ReferencePoint).CompareTo(p2.DistanceTo(m_ReferencePoint));
            }
        }
        /// <summary>
        /// 以从小到大的顺序按与横坐标的夹角排序.
        /// </summary>
        public class AngleComparerWithLine : IComparer<LineInfo>
        {
            private XYZ m_ReferencePoint;
            private XYZ m_Center;
            public AngleComparerWithLine(XYZ center, XYZ refPoint)
            {
                m_ReferencePoint = refPoint;
                m_Center = center;
            }

            /// <summary>
            /// AngleOnPlaneTo about +Z gives values in [0, 2π). A result within 1e-6 of 2π is
            /// treated as 0, so a midpoint lying on the reference direction, which rounding puts
            /// just below it, sorts first instead of last.
            /// </summary>
            public int Compare(LineInfo lineInfo1, LineInfo lineInfo2)
            {
                XYZ referenceLine = m_ReferencePoint - m_Center;
                XYZ currentLine = (Geometry.CalculatMidPoint(lineInfo1.StartPoint, lineInfo1.EndPoint)) - m_Center;
                XYZ cmpLine = (Geometry.CalculatMidPoint(lineInfo2.StartPoint, lineInfo2.EndPoint)) - m_Center;

                double angle1 = referenceLine.AngleOnPlaneTo(currentLine, XYZ.BasisZ);
                if (Math.Abs(angle1 - 2 * Math.PI) < 1e-6)
                {
                    angle1 = 0;
                }
                double angle2 = referenceLine.AngleOnPlaneTo(cmpLine, XYZ.BasisZ);
                if (Math.Abs(angle2 - 2 * Math.PI) < 1e-6)
                {
                    angle2 = 0;
                }

                return angle1.CompareTo(angle2);
            }
        }
    }
}
