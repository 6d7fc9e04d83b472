/*
 * Renumbers a run of Revit grids: the user enters a starting name, picks a start grid and an end
 * grid, and every grid of the same kind lying between them gets a consecutive name. Sort drives
 * the flow: the name dialog, the two picks and a choice when the starting name is already taken.
 * It then dispatches on geometry. Parallel straight grids are ranked by perpendicular offset from
 * the start grid, radiating straight grids by counterclockwise angle about their common
 * intersection, concentric arcs by radius, and multi-segment grids by the offset between matching
 * segments. Each branch gathers grids from the active view, keeps those within the span from the
 * start grid to the end grid, sorts them by that value and passes the list to ChangeSortedGrid,
 * which takes a name sequence from AxisNameManager and applies it in order. The geometry helpers
 * at the bottom supply foot points, side tests, angle normalization and arc midpoints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Assist;
using CydaRio.Assist;

namespace CydaRio.AxisModule
{
    /// <summary>
    /// Its only state is the command data given to the constructor. Every document, view, selection
    /// and geometry-creation call below goes through it, and each call reads whichever document and
    /// view are active at that moment.
    /// </summary>
    class SortAxisBy2Pt
    {
        /// <summary>
        /// Chosen in Sort only when an ordinary grid pick meets an already used starting name.
        /// ChangeSortedGrid acts only on Underline, so AutoSort means no grid is renamed ahead of
        /// the main renumbering.
        /// </summary>
        public enum ReNameTag
        {
            AutoSort = 0,     // 自动顺延排序
            Underline = 1,    // 加"_"后缀重命名
        }
        /// <summary>
        /// Absolute tolerance used by LessThan and IsEqual. Is_Points_Collinear compares a squared
        /// cross-product length against it, so there the tolerance applies to that squared value,
        /// not to a distance.
        /// </summary>
        public const double _epsDouble = 0.000000001;

        /// <summary>
        /// Set once in the constructor and never replaced; holds the application, active UI
        /// document, selection and creation objects used by every method.
        /// </summary>
        protected ExternalCommandData m_Revit;


        /// <summary>
        /// Only stores the command data; no document access happens until Sort runs.
        /// </summary>
        public SortAxisBy2Pt(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        /// <summary>
        /// Returns Cancelled only when the name dialog is not confirmed with OK. Every other early
        /// exit returns Failed: an aborted pick, a mixed selection, a grid whose curve is neither
        /// Line nor Arc, or an exception raised inside the try. message is set for the type
        /// mismatches and for exceptions. ecd is used only to build the AxisNameManager for the
        /// duplicate-name check; everything else goes through m_Revit.
        /// </summary>
        public Result Sort(ref string message, ExternalCommandData ecd)
        {
            try
            {
                // 1.选择要改变的轴线,一个作为起始轴线(修改为用户定义的轴线名称), 一个作为终止轴线
                SortAxisForm form = new SortAxisForm(m_Revit);
                // NewName is read only after OK, so a dismissed dialog leaves the model untouched.
                if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return Result.Cancelled;
                }
                string newName = form.NewName;
                Element gridStartElem;
                Element gridEndElem;
                ReNameTag renameType;
                // The loop lets the user restart the picks. CommandLink1 in the duplicate-name
                // dialog jumps back here, and both the start grid and the end grid are picked
                // again. Every other path either breaks out or returns.
                while (true)
                {
                    gridStartElem = this.SelectGrid("选择要修改的起始轴线", ref message);
                    if (gridStartElem == null)
                    {
                        return Result.Failed;
                    }

                    gridEndElem = this.SelectGrid("选择要修改的终止轴线", ref message);
                    if (gridEndElem == null)
                    {
                        return Result.Failed;
                    }

                    // Compares runtime classes, so a Grid can never be paired with a
                    // MultiSegmentGrid. Straight and arc grids share the Grid class and are told
                    // apart later by their curve type.
                    if (gridStartElem.GetType() != gridEndElem.GetType())
                    {
                        message = "轴线类型不同，无法重排！";
                        return Result.Failed;
                    }

                    // 检查轴号如已被占用，用户选择自动向后排序还是"_"延续，或是重新选择
                    renameType = ReNameTag.AutoSort;
                    // Only ordinary grids get the duplicate-name check. For MultiSegmentGrid picks
                    // the mode stays AutoSort without asking.
                    if (gridStartElem.GetType() == typeof(Grid))
                    {
                        Grid gridStart = gridStartElem as Grid;
                        Grid gridEnd = gridEndElem as Grid;
                        AxisNameManager naming = new AxisNameManager(ecd);
                        Grid haveSameName = null;
                        // The dialog below appears only when FindNameGetGrid returns a grid for
                        // the entered name.
                        haveSameName = naming.FindNameGetGrid(newName);
                        if (haveSameName != null)
                        {
                            TaskDialog mainDialog = new TaskDialog("轴号重名");
                            TaskDialogCommonButtons buttons = TaskDialogCommonButtons.Ok | TaskDialogCommonButtons.Cancel;
                            mainDialog.CommonButtons = buttons;
                            mainDialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink1, "重新选择起始轴线");
                            mainDialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink2, "将重名轴线自动向后排序");
                            mainDialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink3, "将重名轴线加‘_’后缀");
                            TaskDialogResult result = mainDialog.Show();
                            if (result == TaskDialogResult.CommandLink1)
                            {
                                continue;
                            }
                            else if (result == TaskDialogResult.CommandLink2)
                            {
                                renameType = ReNameTag.AutoSort;
                            }
                            else if (result == TaskDialogResult.CommandLink3)
                            {
                                renameType = ReNameTag.Underline;
                            }
                            else
                            {
                                // The OK and Cancel buttons, or closing the dialog, end the
                                // command as Failed rather than Cancelled.
                                return Result.Failed;
                            }
                        }
                    }

                    break;
                }

                // 2.按轴线类型分别排序
                if (gridStartElem.GetType() == typeof(Grid))
                {
                    Grid gridStart = gridStartElem as Grid;
                    Grid gridEnd = gridEndElem as Grid;
                    if (gridStart.Curve.GetType() == typeof(Line))
                    {
                        if (gridEnd.Curve.GetType() == typeof(Line))
                        {
                            return SortLineAxis(newName, gridStart, gridEnd, renameType, ref message);
                        }
                        else
                        {
                            message = "轴线类型不同，无法重排！";
                            return Result.Failed;
                        }
                    }
                    else if (gridStart.Curve.GetType() == typeof(Arc))
                    {
                        if (gridEnd.Curve.GetType() == typeof(Arc))
                        {
                            return SortArcAxis(newName, gridStart, gridEnd, renameType, ref message);
                        }
                        else
                        {
                            message = "轴线类型不同，无法重排！";
                            return Result.Failed;
                        }
                    }
                }
                else if (gridStartElem.GetType() == typeof(MultiSegmentGrid))
                {
                    MultiSegmentGrid gridStart = gridStartElem as MultiSegmentGrid;
                    MultiSegmentGrid gridEnd = gridEndElem as MultiSegmentGrid;
                    return SortMultiSegmentGrid(newName, gridStart, gridEnd, renameType, ref message);
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
            return Result.Failed;
        }

        /// <summary>
        /// The end grid's offset from the start grid, maxSpace, sets the upper bound, and the end
        /// grid's side sets the direction. A multi-segment grid in the active view joins only if
        /// its segments pair up as parallel with the start grid's, it lies on the same side and its
        /// offset does not exceed maxSpace. If the start and end grids fail the parallel test, the
        /// method returns Failed without a message.
        /// </summary>
        private Result SortMultiSegmentGrid(string startName, MultiSegmentGrid gridStart, MultiSegmentGrid gridEnd, ReNameTag rn, ref string message)
        {
            // 0.判断多段轴网的偏移方向
            double maxSpace = 0;
            if (!this.IsParallelWithMultiSegmentGrid(gridStart, gridEnd, ref maxSpace))
            {
                return Result.Failed;
            }
            // The boolean only has meaning when compared with other results that use gridStart as
            // the reference. A candidate counts as lying on the end grid's side when it produces
            // the same value.
            bool directionByRef = this.EstimateDirectionWithMSGrids(gridStart, gridEnd);

            // 1.查找多段轴网
            ICollection<Element> eles = this.GetCollectionByGridsBounding(gridStart, gridEnd);

            // 2.记录相同方向偏移的多段轴网
            List<GridSortInfos> locExtraCurves = new List<GridSortInfos>();
            foreach (Element ele in eles)
            {
                MultiSegmentGrid multiGrid = ele as MultiSegmentGrid;
                if (multiGrid != null && multiGrid.Id != gridStart.Id && multiGrid.Id != gridEnd.Id)
                {
                    double space = 0;
                    if (IsParallelWithMultiSegmentGrid(gridStart, multiGrid, ref space))
                    {
                        bool directionCur = this.EstimateDirectionWithMSGrids(gridStart, multiGrid);
                        // Example: the end grid is 8 units away on one side. A candidate on that
                        // side at 3 units is kept; one on that side at 9 units, or on the other
                        // side at 3 units, is dropped.
                        if (directionCur == directionByRef && maxSpace >= space)
                        {
                            GridSortInfos sortInfos = new GridSortInfos(space, multiGrid);
                            locExtraCurves.Add(sortInfos);
                        }
                    }
                }
            }

            {
                // 3.添加用户选定的起始和终止轴网
                GridSortInfos startInfo = new GridSortInfos(0, gridStart);
                locExtraCurves.Add(startInfo);
                // Picking one grid as both start and end adds it once, at offset 0.
                if (gridStart.Id.IntegerValue != gridEnd.Id.IntegerValue)
                {
                    GridSortInfos endInfo = new GridSortInfos(maxSpace, gridEnd);
                    locExtraCurves.Add(endInfo);
                }

                // 4.轴网按记录的偏移值来排序
                locExtraCurves.Sort(
                    (left, right) =>
                    {
                        return left.SortValue.CompareTo(right.SortValue);
                    }
                );

                // 5.依次将这些轴网修改轴号
                ChangeSortedGrid(startName, locExtraCurves, rn);

                // 6. 强制刷新
                m_Revit.Application.ActiveUIDocument.Document.Regenerate();
                m_Revit.Application.ActiveUIDocument.RefreshActiveView();
                return Result.Succeeded;
            }
        }

        /// <summary>
        /// Succeeds only when each segment of the grid with fewer segments has at least one
        /// parallel segment in the other grid. Parallel means the same direction for lines or the
        /// same centre for arcs. space is overwritten by every matching pair, so it ends up holding
        /// the offset of the last match found, not a minimum or a maximum. A segment id in the
        /// smaller set that does not resolve to a Grid returns false; in the larger set such an id
        /// is simply skipped.
        /// </summary>
        private bool IsParallelWithMultiSegmentGrid(MultiSegmentGrid gridStart, MultiSegmentGrid gridEnd, ref double space)
        {
            ICollection<ElementId> gridStartIds = gridStart.GetGridIds();
            ICollection<ElementId> gridEndIds = gridEnd.GetGridIds();

            ICollection<ElementId> secondToFirstIds = null;
            ICollection<ElementId> firstToSecondIds = null;
            // Ties go to the else branch, so with equal counts it is gridStart's segments that
            // must each find a partner.
            if (gridStartIds.Count > gridEndIds.Count)
            {
                secondToFirstIds = gridEndIds;
                firstToSecondIds = gridStartIds;
            }
            else
            {
                secondToFirstIds = gridStartIds;
                firstToSecondIds = gridEndIds;
            }

            Document doc = m_Revit.Application.ActiveUIDocument.Document;

            // 找出secondToFirst的每一个轴网Element在第一个轴网的所有Element中是否都有单独轴网的平行的轴网，有则返回true
            foreach (ElementId id1 in secondToFirstIds)
            {
                Element ele1 = global::Assist.RevitVersionFuncs.GetElement(doc, id1);
                Grid grid1 = ele1 as Grid;
                if (grid1 == null)
                {
                    return false;
                }

                bool bFound = false;
                foreach (ElementId id2 in firstToSecondIds)
                {
                    Element ele2 = global::Assist.RevitVersionFuncs.GetElement(doc, id2);
                    Grid grid2 = ele2 as Grid;
                    if (grid2 != null)
                    {
                        if (this.IsParallelWithGrid(grid1, grid2, ref space))
                        {
                            bFound = true;
                        }
                    }
                }

                if (!bFound)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Both curves must be of the same kind. Two lines must have parallel directions, and the
        /// offset is the distance from line1's first endpoint to its foot on line2. Two arcs must
        /// share a centre, and the offset is the difference of their radii. Mixed kinds return
        /// false. A start curve that is neither Line nor Arc falls through to true and leaves space
        /// unchanged.
        /// </summary>
        private bool IsParallelWithGrid(Grid gridStart, Grid gridEnd, ref double space)
        {
            if (gridStart.Curve.GetType() == typeof(Line))
            {
                if (gridEnd.Curve.GetType() == typeof(Line))
                {
                    Line line1 = gridStart.Curve as Line;
                    Line line2 = gridEnd.Curve as Line;
                    if (!GeoUtil.IsParallel(line1.Direction, line2.Direction))
                    {
                        return false;
                    }

                    // Grid1起点到Line2的垂足与Grid1起点的距离为偏离长度
                    XYZ ptStart = line1.get_EndPoint(0);
                    XYZ footPoint = CalculateFootPoint(line2.get_EndPoint(0), line2.get_EndPoint(1), ptStart);
                    // Example: line2 runs along X through the origin and line1 starts at (3,4,0).
                    // The foot is (3,0,0), so space is 4.
                    space = (ptStart - footPoint).GetLength();
                }
                else
                {
                    return false;
                }
            }
            else if (gridStart.Curve.GetType() == typeof(Arc))
            {
                if (gridEnd.Curve.GetType() == typeof(Arc))
                {
                    Arc arc1 = gridStart.Curve as Arc;
                    Arc arc2 = gridEnd.Curve as Arc;
                    if (!GeoUtil.IsPointEqual(arc1.Center, arc2.Center))
                    {
                        return false;
                    }

                    // 相同圆心的弧线，半径差为偏离长度
                    space = Math.Abs(arc1.Radius - arc2.Radius);
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds refGrid's chained, consistently oriented location curves. It then takes the
        /// second endpoint of the first segment of curGrid that resolves to a Grid as the test
        /// point, and asks EstimateDirection which side of refGrid that point lies on. Throws when
        /// curGrid has no Grid segment; Sort turns that into Failed through its catch.
        /// </summary>
        private bool EstimateDirectionWithMSGrids(MultiSegmentGrid refGrid, MultiSegmentGrid curGrid)
        {
            // 获取作为偏移基准的轴线的定位线
            List<Curve> locationCurves = this.GetLocationCurves(refGrid);

            // 获取轴线其中一条轴网信息，用于测试距离
            ICollection<ElementId> ids2 = curGrid.GetGridIds();
            XYZ ptThird = null;
            foreach (ElementId id in ids2)
            {
                Element ele = global::Assist.RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, id);
                Grid grid = ele as Grid;
                if (grid != null)
                {
                    ptThird = grid.Curve.get_EndPoint(1);
                    break;
                }
            }

            if (ptThird == null)
            {
                throw new Exception("not find test point!");
            }

            return EstimateDirection(locationCurves, ptThird);
        }

        /// <summary>
        /// Walks the segment ids in their collection order and returns their curves reoriented head
        /// to tail, so each curve starts where the previous one ends. The first segment is kept as
        /// is if its end touches either endpoint of the second; otherwise it is reversed. Each
        /// later segment is appended forward if its start meets the running end point, reversed if
        /// its end does, and skipped if neither does, which leaves the running end point unchanged.
        /// </summary>
        private List<Curve> GetLocationCurves(MultiSegmentGrid grid)
        {
            List<Curve> locationCurves = new List<Curve>();
            ICollection<ElementId> ids = grid.GetGridIds();
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            XYZ ptLastEnd = null;
            for (int i = 1; i < ids.Count; ++i)
            {
                Element ele1 = global::Assist.RevitVersionFuncs.GetElement(doc, ids.ElementAt(i - 1));
                Grid grid1 = ele1 as Grid;
                Curve curve1 = grid1.Curve;
                XYZ ptStart1 = curve1.get_EndPoint(0);
                XYZ ptEnd1 = curve1.get_EndPoint(1);

                Element ele2 = global::Assist.RevitVersionFuncs.GetElement(doc, ids.ElementAt(i));
                Grid grid2 = ele2 as Grid;
                Curve curve2 = grid2.Curve;
                XYZ ptStart2 = curve2.get_EndPoint(0);
                XYZ ptEnd2 = curve2.get_EndPoint(1);

                // Example: segment A runs from (0,0) to (10,0) and B from (10,5) to (10,0). A's
                // end meets B's end, so A is kept and the running end becomes (10,0). B's end
                // matches it, so B is reversed to run from (10,0) to (10,5).
                if (i == 1)
                {
                    if (GeoUtil.IsPointEqual(ptEnd1, ptStart2) || GeoUtil.IsPointEqual(ptEnd1, ptEnd2))
                    {
                        locationCurves.Add(curve1);
                        ptLastEnd = ptEnd1;
                    }
                    else
                    {
                        Curve reverseCurve = CalculateReverseCurve(curve1);
                        locationCurves.Add(reverseCurve);
                        ptLastEnd = ptStart1;
                    }
                }

                if (GeoUtil.IsPointEqual(ptLastEnd, ptStart2))
                {
                    locationCurves.Add(curve2);
                    ptLastEnd = ptEnd2;
                }
                else if (GeoUtil.IsPointEqual(ptLastEnd, ptEnd2))
                {
                    Curve reverseCurve = CalculateReverseCurve(curve2);
                    locationCurves.Add(reverseCurve);
                    ptLastEnd = ptStart2;
                }
            }

            return locationCurves;
        }

        /// <summary>
        /// Returns the same geometry traversed the other way. A line is rebuilt from end to start.
        /// An arc is rebuilt through its end, its start and its arc midpoint, so the three-point
        /// arc covers the same span and not the complementary one. Any other curve type gives null.
        /// </summary>
        private Curve CalculateReverseCurve(Curve curve)
        {
            Curve reverseCurve = null;
            if (curve.GetType() == typeof(Line))
            {
                Line line = curve as Line;
                reverseCurve = Line.get_Bound(line.get_EndPoint(1), line.get_EndPoint(0));
            }
            else if (curve.GetType() == typeof(Arc))
            {
                Arc arc = curve as Arc;
                XYZ center = arc.Center;
                XYZ ptStart = arc.get_EndPoint(0);
                XYZ ptEnd = arc.get_EndPoint(1);
                XYZ normal = arc.Normal;
                XYZ ptMid = CalculatMidPoint(ptStart, ptEnd, center, normal);
                reverseCurve = m_Revit.Application.Application.Create.NewArc(ptEnd, ptStart, ptMid);
            }
            return reverseCurve;
        }

        // 根据测试点与最近定位线的相对位置判断偏移方向
        private bool EstimateDirection(List<Curve> locationCurves, XYZ ptOffsetDir)
        {
            // Finds the location curve closest to the test point, with the first of equal
            // distances winning, and judges the side against that curve alone. For a line, false
            // means the point lies left of start-to-end as PointAtLineLeft defines it. Points
            // exactly on the line, and curves of other types, return true.
            double minDis = double.MaxValue;
            int nIndex = 0, nMinIndex = 0;

            double dis;
            while (nIndex < locationCurves.Count)
            {
                dis = locationCurves[nIndex].Distance(ptOffsetDir);
                if (dis < minDis)
                {
                    minDis = dis;
                    nMinIndex = nIndex;
                }
                nIndex++;
            }
            Curve curveMinDis = locationCurves[nMinIndex];
            if (curveMinDis.GetType() == typeof(Line))
            {
                if (this.PointAtLineLeft(ptOffsetDir, curveMinDis.get_EndPoint(0), curveMinDis.get_EndPoint(1)))
                {
                    return false;
                }
            }
            else if (curveMinDis.GetType() == typeof(Arc))
            {
                Arc arc = curveMinDis as Arc;
                double radius = arc.Radius;
                double dist = arc.Center.DistanceTo(ptOffsetDir);
                // An arc with normal +Z runs counterclockwise, so its left side is the inside;
                // with normal -Z it runs clockwise and its left side is the outside. Flipping the
                // test this way keeps false meaning left of travel, as it does for lines.
                if (arc.Normal.Z > 0)
                {
                    if (dist < radius)
                    {
                        return false;
                    }
                }
                else
                {
                    if (dist > radius)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the picked element only if its runtime class is exactly Grid or
        /// MultiSegmentGrid. Anything else, and any exception from the pick, including the user
        /// pressing Esc, gives null, which Sort treats as Failed. message is not written here.
        /// </summary>
        private Element SelectGrid(string statusPrompt, ref string message)
        {
            Selection picks = m_Revit.Application.ActiveUIDocument.Selection;
            try
            {
                // 避免选中其他类型的实例
                AxisFilter selFilter = new AxisFilter();
                Reference selRef = picks.PickObject(ObjectType.Element, selFilter, statusPrompt);
                Element picked = m_Revit.Application.ActiveUIDocument.Document.GetElement(selRef);
                if (picked.GetType() == typeof(MultiSegmentGrid) || picked.GetType() == typeof(Grid))
                {
                    return picked;
                }
            }
            catch (System.Exception)
            {
                return null;
            }
            return null;
        }

        // 轴号排序
        private Result SortLineAxis(string startName, Grid gridStart, Grid gridEnd, ReNameTag rn, ref string message)
        {
            // Parallel start and end lines are ranked by offset; non-parallel ones are treated as
            // radial lines about their intersection. The document is regenerated and the view
            // refreshed whichever branch runs and whatever it returns.
            Result result = Result.Failed;
            Line startline = gridStart.Curve as Line;
            Line endLine = gridEnd.Curve as Line;
            if (GeoUtil.IsParallel(startline.Direction, endLine.Direction))
            {
                result = SortParallelLineAxis(startName, gridStart, gridEnd, rn, ref message);
            }
            else
            {
                result = SortRadiateLineAxis(startName, gridStart, gridEnd, rn, ref message);
            }

            // 强制刷新
            m_Revit.Application.ActiveUIDocument.Document.Regenerate();
            m_Revit.Application.ActiveUIDocument.RefreshActiveView();
            return result;
        }

        /// <summary>
        /// Ranks grids by perpendicular distance from the start line. The end grid's first endpoint
        /// sets both the maximum distance valG and the side. A grid in the active view joins if its
        /// line is parallel to the start line, its first endpoint lies on that side and its
        /// distance is at most valG. A point exactly on the start line counts as the right side.
        /// This method always returns Succeeded.
        /// </summary>
        private Result SortParallelLineAxis(string startName, Grid gridStart, Grid gridEnd, ReNameTag rn, ref string message)
        {
            Result result = Result.Succeeded;
            Line startline = gridStart.Curve as Line;
            Line endLine = gridEnd.Curve as Line;
            // 起始轴线设定起点为P1，终点为P2，P5为终止轴线的端点之一
            XYZ startP1 = startline.get_EndPoint(0);
            XYZ startP2 = startline.get_EndPoint(1);
            XYZ endPoint = endLine.get_EndPoint(0);
            // P4为P5到直线P1:P2的垂足，P4,P5间距为终止轴线的偏移值
            XYZ footPoint = CalculateFootPoint(startP1, startP2, endPoint);
            double valG = (endPoint - footPoint).GetLength();

            // 点P5在直线P1:P2的左右
            bool bAtLeft = this.PointAtLineLeft(endPoint, startP1, startP2);

            // 所有轴线
            ICollection<Element> eles = GetCollectionByGridsBounding(gridStart, gridEnd);
            List<GridSortInfos> locExtraCurves = new List<GridSortInfos>();
            foreach (Element ele in eles)
            {
                Grid grid = ele as Grid;
                if (grid != null && grid.Id != gridStart.Id && grid.Id != gridEnd.Id)
                {
                    Line line = grid.Curve as Line;
                    if (line != null)
                    {
                        XYZ ptStart = line.get_EndPoint(0);
                        XYZ ptEnd = line.get_EndPoint(1);
                        // 与起始轴线平行的轴线
                        if (GeoUtil.IsParallel(startP2 - startP1, ptEnd - ptStart))
                        {
                            // 偏移方向与终止轴线一样
                            bool bAt = PointAtLineLeft(ptStart, startP1, startP2);
                            // Example: the start line runs along +X from the origin and the end
                            // line lies at y = 6, which is the left side, so valG is 6. A parallel
                            // grid at y = 3 is kept with value 3; one at y = -3 fails the side
                            // test and one at y = 8 fails the distance test.
                            if (bAt == bAtLeft)
                            {
                                // 偏移值不超过终止轴线的轴线
                                XYZ footPt = CalculateFootPoint(startP1, startP2, ptStart);
                                double valS = (ptStart - footPt).GetLength();
                                if (valG >= valS)
                                {
                                    GridSortInfos sortInfos = new GridSortInfos(valS, grid);
                                    locExtraCurves.Add(sortInfos);
                                }
                            }
                        }
                    }
                }
            }

            {
                // 添加起始和终止轴线
                GridSortInfos startInfo = new GridSortInfos(0, gridStart);
                locExtraCurves.Add(startInfo);
                if (gridStart.Id.IntegerValue != gridEnd.Id.IntegerValue)
                {
                    GridSortInfos endInfo = new GridSortInfos(valG, gridEnd);
                    locExtraCurves.Add(endInfo);
                }

                // 轴线按记录的偏移值来排序之后，重命名即可
                locExtraCurves.Sort(
                    (left, right) =>
                    {
                        // The start grid has value 0, so it heads the list and receives the
                        // starting name, and the names increase toward the end grid.
                        return left.SortValue.CompareTo(right.SortValue);
                    }
                );

                ChangeSortedGrid(startName, locExtraCurves, rn);
                return result;
            }
        }

        /// <summary>
        /// Treats the two grids as rays from a common point. Both lines are extended without
        /// bounds, their intersection becomes the centre, and each grid is ranked by the
        /// counterclockwise angle from the start grid's midpoint direction to its own midpoint
        /// direction. If the extended lines do not give an Overlap result, the method returns
        /// Failed with no message.
        /// </summary>
        private Result SortRadiateLineAxis(string startName, Grid gridStart, Grid gridEnd, ReNameTag rn, ref string message)
        {
            Result result = Result.Succeeded;
            Line startline = gridStart.Curve as Line;
            Line endLine = gridEnd.Curve as Line;

            // With bound set to false, NewLine makes an unbounded line through the first endpoint,
            // so grids that stop short of each other still intersect.
            Line checkLine1 = m_Revit.Application.Application.Create.NewLine(startline.get_EndPoint(0), startline.Direction, false);
            Line checkLine2 = m_Revit.Application.Application.Create.NewLine(endLine.get_EndPoint(0), endLine.Direction, false);
            IntersectionResultArray resultArray;
            SetComparisonResult ret = checkLine1.Intersect(checkLine2, out resultArray);
            if (ret != SetComparisonResult.Overlap)
            {
                return Result.Failed;
            }
            // Only the first intersection is used; two distinct unbounded lines meet at most once.
            XYZ intersectPt = resultArray[0].XYZPoint;
            // 起始轴线
            XYZ startMidPt = CalculatMidPoint(startline.get_EndPoint(0), startline.get_EndPoint(1));
            double startAngle = GetAngle(intersectPt, startMidPt);
            // 终止轴线
            XYZ endMidPt = CalculatMidPoint(endLine.get_EndPoint(0), endLine.get_EndPoint(1));
            double endAngle = GetAngle(intersectPt, endMidPt);
            // Example: start midpoint at 30° and end midpoint at 90° about the intersection give
            // valG = 60°. With the start at 80° and the end at 20°, the sweep wraps to 300°. The
            // range therefore always runs counterclockwise from the start grid.
            double valG = BetweenTheAngles(startAngle, endAngle, true);


            // 所有轴线
            ICollection<Element> eles = GetCollectionByGridsBounding(gridStart, gridEnd);
            List<GridSortInfos> locExtraCurves = new List<GridSortInfos>();
            foreach (Element ele in eles)
            {
                Grid grid = ele as Grid;
                if (grid != null && grid.Id != gridStart.Id && grid.Id != gridEnd.Id)
                {
                    Line line = grid.Curve as Line;
                    if (line != null)
                    {
                        XYZ ptStart = line.get_EndPoint(0);
                        XYZ ptEnd = line.get_EndPoint(1);
                        // 经过交点的放射轴线
                        if (Is_Points_Collinear(ptStart, ptEnd, intersectPt))
                        {
                            // 与起始轴线比较
                            XYZ midPt = CalculatMidPoint(ptStart, ptEnd);
                            // A line counts as radiating only if its two endpoints and the
                            // intersection point are collinear within tolerance. Its angle is
                            // taken at its midpoint.
                            double ptAngle = GetAngle(intersectPt, midPt);
                            double valS = BetweenTheAngles(startAngle, ptAngle, true);
                            // Example with the start at 30° and valG 60°: a radial grid at 60°
                            // (sweep 30°) is kept, while one at 120° (sweep 90°) or at 10° (sweep
                            // 340°) is dropped.
                            if (valG >= valS)
                            {
                                GridSortInfos sortInfos = new GridSortInfos(valS, grid);
                                locExtraCurves.Add(sortInfos);
                            }
                        }
                    }
                }
            }

            {
                // 添加起始和终止轴线
                GridSortInfos startInfo = new GridSortInfos(0, gridStart);
                locExtraCurves.Add(startInfo);
                if (gridStart.Id.IntegerValue != gridEnd.Id.IntegerValue)
                {
                    GridSortInfos endInfo = new GridSortInfos(valG, gridEnd);
                    locExtraCurves.Add(endInfo);
                }

                // 轴线按记录的偏移值来排序之后，重命名即可
                locExtraCurves.Sort(
                    (left, right) =>
                    {
                        return left.SortValue.CompareTo(right.SortValue);
                    }
                );

                ChangeSortedGrid(startName, locExtraCurves, rn);
                return result;
            }
        }

        /// <summary>
        /// Requires concentric start and end arcs; otherwise it returns Failed with the message
        /// set. Arcs in the active view with the same centre and a radius between the smaller and
        /// larger of the two radii are ranked by radius. The list is reversed when the start arc is
        /// the larger one, so numbering begins at the start grid and moves toward the end grid.
        /// </summary>
        private Result SortArcAxis(string startName, Grid gridStart, Grid gridEnd, ReNameTag rn, ref string message)
        {
            Arc arcStart = gridStart.Curve as Arc;
            Arc arcEnd = gridEnd.Curve as Arc;
            if (!GeoUtil.IsPointEqual(arcStart.Center, arcEnd.Center))
            {
                message = "两轴线不共圆";
                return Result.Failed;
            }

            // 判断半径大小
            bool bOrderBig = true;
            // 起始轴线
            double startRadi = arcStart.Radius;
            // 结束轴线
            double endRadi = arcEnd.Radius;
            // 确定最大半径和最小半径
            if (startRadi > endRadi)
            {
                // Example: start radius 20 and end radius 10 give bounds 10..20 and set bOrderBig
                // to false. Candidates at 12 and 15 sort to 10, 12, 15, 20, and the reverse gives
                // 20 (start), 15, 12, 10 (end).
                startRadi = arcEnd.Radius;
                endRadi = arcStart.Radius;
                bOrderBig = false;
            }

            // 选择范围内的所有轴网
            ICollection<Element> eles = GetCollectionByGridsBounding(gridStart, gridEnd);
            List<GridSortInfos> locExtraCurves = new List<GridSortInfos>();
            foreach (Element ele in eles)
            {
                Grid grid = ele as Grid;
                if (grid != null && grid.Id != gridStart.Id && grid.Id != gridEnd.Id)
                {
                    // 弧形轴线
                    Arc arcTemp = grid.Curve as Arc;
                    if (arcTemp != null)
                    {
                        // 轴线需要与起始轴线共圆心
                        if (GeoUtil.IsPointEqual(arcStart.Center, arcTemp.Center))
                        {
                            // Both bounds are inclusive, so another arc with exactly the start or
                            // end radius is also renamed.
                            if (arcTemp.Radius >= startRadi && arcTemp.Radius <= endRadi)
                            {
                                GridSortInfos sortInfos = new GridSortInfos(arcTemp.Radius, grid);
                                locExtraCurves.Add(sortInfos);
                            }
                        }
                    }
                }
            }

            {
                // 添加起始和终止轴线
                GridSortInfos startInfo = new GridSortInfos(arcStart.Radius, gridStart);
                locExtraCurves.Add(startInfo);
                if (gridStart.Id.IntegerValue != gridEnd.Id.IntegerValue)
                {
                    GridSortInfos endInfo = new GridSortInfos(arcEnd.Radius, gridEnd);
                    locExtraCurves.Add(endInfo);
                }

                // 轴线按记录的偏移值来排序之后，重命名即可
                locExtraCurves.Sort(
                    (left, right) =>
                    {
                        return left.SortValue.CompareTo(right.SortValue);
                    }
                );

                // Reversing the whole sorted list keeps the start arc at the head, because it
                // holds the largest radius in this case.
                if (!bOrderBig)
                {
                    locExtraCurves.Reverse();
                }
                // 弧形轴线第一根直接从起始号连续排号
                ChangeSortedGrid(startName, locExtraCurves, rn);

                // 增加强制刷新
                m_Revit.Application.ActiveUIDocument.Document.Regenerate();
                m_Revit.Application.ActiveUIDocument.RefreshActiveView();
                return Result.Succeeded;
            }
        }

        /// <summary>
        /// Assigns names by position: the i-th grid of sortedGrids receives the i-th entry of the
        /// list from CalculatSortedName, so that list must have at least as many entries as there
        /// are grids. In Underline mode, every existing grid whose name equals one of the new names
        /// first gets '_' appended, before any ChangeName call. In AutoSort mode no grid is renamed
        /// here beforehand.
        /// </summary>
        private void ChangeSortedGrid(string startName, List<GridSortInfos> sortedGrids, ReNameTag rn)
        {
            AxisNameManager naming = new AxisNameManager(m_Revit);
            // 最核心的部分！！！
            List<string> newNames = naming.CalculatSortedName(startName, sortedGrids.Count);

            // 重命名已经重名的轴线
            if (rn == ReNameTag.Underline)
            {
                foreach (string name in newNames)
                {
                    // A SubTransaction can start only inside an open Transaction, so this must run
                    // within a transaction the caller has already started. One SubTransaction
                    // object is created per new name and is started and committed once for each
                    // matching grid.
                    SubTransaction transaction = new SubTransaction(m_Revit.Application.ActiveUIDocument.Document);
                    try
                    {
                        foreach (Element e in AxisNameManager.GetAllAxis(m_Revit))
                        {
                            Grid grid = e as Grid;
                            if (grid != null && grid.Name == name)
                            {
                                transaction.Start();
                                grid.Name = grid.Name + "_";
                                transaction.Commit();
                            }
                        }
                    }
                    catch
                    {
                        // A failure while handling one name rolls back that name's subtransaction,
                        // and the loop goes on with the next name.
                        transaction.RollBack();
                    }
                }

            }


            // Rename轴网
            for (int i = 0; i < sortedGrids.Count; i++)
            {
                // Renaming follows the sorted order. ChangeName is given the grid's name as
                // returned by info.Name(), not the element itself.
                GridSortInfos info = sortedGrids[i];
                string newName = newNames[i];
                naming.ChangeName(info.Name(), newName);
            }
        }

        /// <summary>
        /// Returns every Grid in the active view followed by every MultiSegmentGrid in it. Callers
        /// drop the start and end grids by Id and apply their own geometric tests to the rest.
        /// </summary>
        private ICollection<Element> GetCollectionByGridsBounding(Element grid1, Element grid2)
        {
            // 获得当前视图
            View view1 = m_Revit.Application.ActiveUIDocument.ActiveView;
            BoundingBoxXYZ box1 = grid1.get_BoundingBox(view1);
            BoundingBoxXYZ box2 = grid2.get_BoundingBox(view1);

            // 合并为一个boundingBox
            BoundingBoxXYZ box = BoundingBoxesMerge(box1, box2);
            Outline outline = new Outline(box.Min, box.Max);
            BoundingBoxIntersectsFilter filter = new BoundingBoxIntersectsFilter(outline, false);

            FilteredElementCollector collectors1 = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document, view1.Id);
            ICollection<Element> eles = collectors1.OfClass(typeof(Grid)).ToElements();

            FilteredElementCollector collectors2 = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document, m_Revit.Application.ActiveUIDocument.ActiveView.Id);
            // 多段轴网和普通轴网分别用两个collector取值，再合并
            ICollection<Element> eles2 = collectors2.OfClass(typeof(MultiSegmentGrid)).ToElements();
            // ToElements returns a list, so the multi-segment grids can be appended to the same
            // collection.
            foreach (Element ele in eles2)
            {
                eles.Add(ele);
            }

            return eles;
        }

        /// <summary>
        /// Takes the component-wise minimum and maximum of the two boxes. Example: box1 from
        /// (0,0,0) to (5,5,1) and box2 from (-2,3,0) to (4,9,2) merge to (-2,0,0)..(5,9,2).
        /// </summary>
        private BoundingBoxXYZ BoundingBoxesMerge(BoundingBoxXYZ box1, BoundingBoxXYZ box2)
        {
            // box1的bounding
            BoundingBoxXYZ box = new BoundingBoxXYZ();
            double xMin = box1.Min.X;
            double yMin = box1.Min.Y;
            double zMin = box1.Min.Z;
            double xMax = box1.Max.X;
            double yMax = box1.Max.Y;
            double zMax = box1.Max.Z;

            // box2的bounding
            XYZ ptMin = box2.Min;
            XYZ ptMax = box2.Max;

            // 计算出最小值
            if (ptMin.X < xMin)
            {
                xMin = ptMin.X;
            }

            if (ptMin.Y < yMin)
            {
                yMin = ptMin.Y;
            }

            if (ptMin.Z < zMin)
            {
                zMin = ptMin.Z;
            }
            box.Min = new XYZ(xMin, yMin, zMin);

            // 计算出最大值
            if (ptMax.X > xMax)
            {
                xMax = ptMax.X;
            }

            if (ptMax.Y > yMax)
            {
                yMax = ptMax.Y;
            }

            if (ptMax.Z > zMax)
            {
                zMax = ptMax.Z;
            }
            box.Max = new XYZ(xMax, yMax, zMax);

            return box;
        }

        #region -------------------- Clone From geUser.cs --------------------
        /// <summary>
        ///     较小检测
        /// </summary>
        /// <param name="val1">比较数1</param>
        /// <param name="val2">比较数2</param>
        /// <returns>是否比较数1小于比较数2</returns>
        private bool LessThan(double val1, double val2)
        {
            // LessThan(1.0, 1.0 + 1e-10) is false because the gap is within the tolerance;
            // LessThan(1.0, 1.0 + 1e-8) is true.
            return (((val1 - val2) < -_epsDouble));
        }

        ////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///     相等检测
        /// </summary>
        /// <param name="val1">比较数1</param>
        /// <param name="val2">比较数2</param>
        /// <returns>是否比较数1等于比较数2</returns>
        private bool IsEqual(double val1, double val2)
        {
            // Two values within 1e-9 of each other therefore count as equal.
            return (!LessThan(val1, val2) && !LessThan(val2, val1));
        }

        /// <summary>
        /// 判断三点是否共线(如需要判断方向，则需要另外进行判断)
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <param name="pt3"></param>
        /// <returns></returns>
        private bool Is_Points_Collinear(XYZ pt1, XYZ pt2, XYZ pt3)
        {
            double A1 = pt2.X - pt1.X;
            double B1 = pt2.Y - pt1.Y;
            double C1 = pt2.Z - pt1.Z;

            double A2 = pt3.X - pt1.X;
            double B2 = pt3.Y - pt1.Y;
            double C2 = pt3.Z - pt1.Z;

            // These are the components of the cross product of pt2-pt1 and pt3-pt1, and val is its
            // squared length. Example: (0,0,0), (1,0,0), (2,0,0) gives 0 and returns true;
            // replacing the third point with (2,1,0) gives n3 = 1, val = 1, and false.
            double n1 = B1 * C2 - B2 * C1;
            double n2 = A2 * C1 - A1 * C2;
            double n3 = A1 * B2 - A2 * B1;
            double val = n1 * n1 + n2 * n2 + n3 * n3;
            // double型数据不能直接和0比较
            return IsEqual(val, 0);
        }

        // 计算中点
        private XYZ CalculatMidPoint(XYZ ptStart, XYZ ptEnd)
        {
            // Works component-wise, so Z is averaged too.
            XYZ ptVector = ptEnd - ptStart;
            return ptStart + ptVector / 2;
        }

        /// <summary>
        /// 计算圆弧中点
        /// </summary>
        /// <param name="ptStart">弦端点1</param>
        /// <param name="ptEnd">弦端点2</param>
        /// <param name="ptCenter">圆心</param>
        /// <returns>弧中点</returns>
        private XYZ CalculatMidPoint(XYZ ptStart, XYZ ptEnd,
          XYZ ptCenter, XYZ normal)
        {
            // 保持起始点和中点在法线一侧，所以可能需要倒序
            if (normal.Z < 0)
            {
                // Swapping on a downward normal makes the start-to-end sweep below run
                // counterclockwise about +Z, the direction in which the angles are measured.
                XYZ ptTemp = ptStart;
                ptStart = ptEnd;
                ptEnd = ptTemp;
            }

            XYZ direction = ptStart - ptCenter;
            // Keeps the radius so that the rotated unit vector can be scaled back onto the arc.
            double length = direction.GetLength();
            direction = direction.Normalize();

            // 圆弧起始角度
            double startAngle = XYZ.BasisX.AngleOnPlaneTo(
                ptStart - ptCenter, XYZ.BasisZ);
            double endAngle = XYZ.BasisX.AngleOnPlaneTo(
                ptEnd - ptCenter, XYZ.BasisZ);

            //防止起始角度比结束角度大
            if (startAngle > endAngle)
            {
                // Example: centre at the origin, start (0,-1,0) at 3π/2 and end (0,1,0) at π/2.
                // The start becomes -π/2, the half sweep is π/2, and rotating (0,-1,0) by it about
                // +Z gives (1,0,0), the midpoint of the right-hand half circle.
                startAngle -= 2 * Math.PI;
            }

            // 求起始角度和结束角度的中间角度
            double midAngle
              = (endAngle - startAngle) / (2);

            // 起点向量以Z轴做为旋转轴线，旋转“（结束角度-起始角度）/ 2” 的度数,并求得单位向量
            XYZ ptMid = RotateTo(direction, midAngle, XYZ.BasisZ).Normalize();

            // 缩放中点到半径长度
            return ptCenter + ptMid * length;
        }

        /// <summary>
        /// Applies the full transform. It multiplies by the three basis vectors as columns and then
        /// adds the origin, so for a rotation about the origin, as built in RotateTo, the result is
        /// simply the rotated vector.
        /// </summary>
        private XYZ TransformPoint(XYZ point, Autodesk.Revit.DB.Transform transform)
        {
            double x = point.X;
            double y = point.Y;
            double z = point.Z;

            XYZ basisX = transform.get_Basis(0);
            XYZ basisY = transform.get_Basis(1);
            XYZ basisZ = transform.get_Basis(2);

            XYZ point3 = new XYZ(x * basisX.X + y * basisY.X + z * basisZ.X, x * basisX.Y + y * basisY.Y + z * basisZ.Y, x * basisX.Z + y * basisY.Z + z * basisZ.Z);

            XYZ origin = transform.Origin;
            return new XYZ(point3.X + origin.X, point3.Y + origin.Y, point3.Z + origin.Z);
        }

        //绕矢量轴旋转给定弧度
        private XYZ RotateTo(XYZ vector, double angle, XYZ axis)
        {
            // Follows the right-hand rule about the axis: with BasisZ, a positive angle turns
            // counterclockwise seen from above, so (1,0,0) rotated by π/2 gives (0,1,0).
            Transform localToGlobal = Transform.get_Rotation(new XYZ(), axis, angle);
            return TransformPoint(vector, localToGlobal);
        }

        /// <summary>
        /// 格式化角度，把角度转为0-2PI之间
        /// </summary>
        /// <param name="angle">给定角度</param>
        /// <returns>格式化后角度</returns>
        private double FormatAngle(double angle)
        {
            // The cast truncates toward zero, and the negative fix-up then adds one turn.
            // Examples: 7 gives 0.717; -1 gives 5.283; -7 gives -0.717 and then 5.566; exactly 2π
            // gives 0.
            int group = (int)(angle / (2 * Math.PI));//超出2PI的圈数
            double Ret = angle - group * (2 * Math.PI); //格式化后的结果
            if (Ret < 0)
            {
                Ret = Ret + (2 * Math.PI);
            }
            return Ret;
        }

        /// <summary>
        /// 计算圆心到圆弧上的点的角度
        /// </summary>
        /// <param name="ptCenter">圆心</param>
        /// <param name="ptOut">圆弧上点</param>
        /// <returns>角度</returns>
        private double GetAngle(XYZ ptCenter, XYZ ptOut)
        {
            // Measured counterclockwise about +Z from the +X axis. Example: centre (0,0,0) and
            // point (0,2,0) give π/2.
            XYZ direction = ptOut - ptCenter;
            double pangle = XYZ.BasisX.AngleOnPlaneTo(direction, XYZ.BasisZ);
            pangle = FormatAngle(pangle);
            return pangle;
        }

        /// <summary>
        /// 计算角度差，如果第二个角度大于第一个角度，结果为正，否则为负数
        /// </summary>
        /// <param name="dSAngle">第一个角度</param>
        /// <param name="dEAngle">第二个角度</param>
        /// <param name="range2PI">是否在0-2PI之间</param>
        /// <returns>角度差</returns>
        private double BetweenTheAngles(double dSAngle, double dEAngle, bool range2PI)
        {
            // Example: a start of 350° and an end of 10° with range2PI give 10° + 360° - 350° =
            // 20°. Angles that differ by less than 1e-5 radians after normalizing return exactly
            // 0.
            dSAngle = FormatAngle(dSAngle);
            dEAngle = FormatAngle(dEAngle);

            //如果两个角度差很小，则认为是0
            if (Math.Abs(dEAngle - dSAngle) < 0.00001)
            {
                return 0.0;
            }

            //如果要求角度在0-360之内，且第二角度小于第一角，则加上360度
            if (range2PI)
            {
                // Without range2PI, the result lies in (-2π, 2π) and may be negative.
                if (dEAngle < dSAngle)
                {
                    dEAngle += 2 * Math.PI;
                }
            }

            return dEAngle - dSAngle;
        }

        /// <summary>
        /// 获得点pt在直线Ptstart-Ptend的左右
        /// </summary>
        /// <param name="pt">所判断的点</param>
        /// <param name="ptStart">直线起点</param>
        /// <param name="ptEnd">直线终点</param>
        /// <returns>是否在左边</returns>
        private bool PointAtLineLeft(XYZ pt, XYZ ptStart, XYZ ptEnd)
        {
            // value is the 2D cross product of the line direction with the point offset, negated,
            // so only X and Y matter. Example: for the line (0,0) to (1,0), value is -y, so (0,1)
            // returns true (left when walking toward the end) and (0,-1) returns false. Points on
            // the line give 0 and return false.
            double line_A = ptEnd.Y - ptStart.Y;
            double line_B = ptStart.X - ptEnd.X;
            double line_C = ptEnd.X * ptStart.Y - ptStart.X * ptEnd.Y;
            double value = line_A * pt.X + line_B * pt.Y + line_C;

            if (value < 0)
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// 求某一点到直线的垂线交点
        /// </summary>
        /// <param name="line">目标直线</param>
        /// <param name="point">比对点</param>
        /// <returns>垂点足</returns>
        private XYZ CalculateFootPoint(Line line, XYZ point)
        {
            // The endpoints serve only to define an infinite line, so the foot may fall outside
            // the segment.
            XYZ ptStart = line.get_EndPoint(0);
            XYZ ptEnd = line.get_EndPoint(1);

            return CalculateFootPoint(ptStart, ptEnd, point);
        }

        //求点到直线的垂足
        private XYZ CalculateFootPoint(XYZ ptStart, XYZ ptEnd, XYZ point)
        {
            XYZ footPt = null;

            double temp = System.Math.Sqrt((ptEnd.X - ptStart.X) * (ptEnd.X - ptStart.X) +
                                            (ptEnd.Y - ptStart.Y) * (ptEnd.Y - ptStart.Y) +
                                            (ptEnd.Z - ptStart.Z) * (ptEnd.Z - ptStart.Z));

            double num2 = (ptEnd.X - ptStart.X) * (point.X - ptStart.X) +
                        (ptEnd.Y - ptStart.Y) * (point.Y - ptStart.Y) +
                        (ptEnd.Z - ptStart.Z) * (point.Z - ptStart.Z);
            // temp becomes the projection parameter, dot(end-start, point-start) / |end-start|².
            // Example: start (0,0,0), end (2,0,0) and point (1,3,0) give 2/4 = 0.5 and a foot of
            // (1,0,0). The start and end must differ, or this divides by zero.
            temp = num2 / (temp * temp);

            double x = ptStart.X + (ptEnd.X - ptStart.X) * temp;
            double y = ptStart.Y + (ptEnd.Y - ptStart.Y) * temp;
            double z = ptStart.Z + (ptEnd.Z - ptStart.Z) * temp;

            footPt = new XYZ(x, y, z);

            return footPt;
        }
        #endregion
    }
}
