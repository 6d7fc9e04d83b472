/*
 * Drives four outer-wall commands on the active document: highlighting the outer walls found,
 * changing their type, flipping those that face the wrong way, and shifting them to a new location
 * line. Every command starts from OutWallSearchManager.Search filling a list of WallData, and the
 * type and offset commands can first narrow that list to walls the user picks. Changes happen
 * inside one transaction per command. Walls are highlighted through the selection set and
 * ViewResultsForm asks for confirmation. A refusal clears the highlight, rolls back and returns
 * Cancelled, and any exception rolls back and returns Failed with its message. The offset command
 * chains GetOffsetCurveList, GetNewVertexList and OutWallEditor.Offset over lists that share one
 * index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CydaRio.WallModule.Utils;
using Result = Autodesk.Revit.UI.Result;

namespace CydaRio.WallModule.EditOutWall
{
    /// <summary>
    /// Holds only the command data passed to the constructor; each method looks up the active
    /// document and selection through it at the moment of the call.
    /// </summary>
    public class OutWallControler
    {
        /// <summary>
        /// CommandData 引用
        /// </summary>
        private ExternalCommandData m_Revit;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cmdData">Revit CommandData 引用</param>
        public OutWallControler(ExternalCommandData cmdData)
        {
            // 记录CommandData引用
            m_Revit = cmdData;
        }

        /// <summary>
        /// 搜索外墙
        /// </summary>
        /// <param name="msg">异常消息</param>
        /// <returns></returns>
        public Result SearchOutWalls(ref string msg)
        {
            // 初始化外墙搜索器
            OutWallSearchManager outWallSearchManager = new OutWallSearchManager(m_Revit);

            // 搜索结果列表
            List<WallData> outWallDataList = new List<WallData>();

            // 搜索外墙
            outWallSearchManager.Search(ref outWallDataList);

            // Declared outside the try so the catch can check whether a transaction was started
            // before it rolls one back.
            Transaction theTransaction = null;

            // 检查搜索结果
            try
            {
                Document doc = m_Revit.Application.ActiveUIDocument.Document;

                theTransaction = new Transaction(doc);
                // The search above runs before the transaction; only the selection change below
                // happens inside it.
                theTransaction.Start("Search Out Walls");

                // 清空当前选中
                Autodesk.Revit.UI.Selection.SelElementSet selectSet = m_Revit.Application.ActiveUIDocument.Selection.Elements;
                selectSet.Clear();

                // 为搜索到的外墙添加选中
                HighlightWall(outWallDataList);

                // Returns Succeeded even when the search found no walls, in which case the
                // selection is simply left empty.
                theTransaction.Commit();
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                // Rolls back only a transaction that has begun and not yet ended, so an exception
                // thrown before Start never leads to a rollback call on an unstarted transaction.
                if (null != theTransaction && theTransaction.HasStarted() && !theTransaction.HasEnded())
                {
                    theTransaction.RollBack();
                }

                return Autodesk.Revit.UI.Result.Failed;
            }
        }

        /// <summary>
        /// 更改外墙类型
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public Result OutWallsChangeType(ref string msg)
        {
            ChangeOutWallTypeForm changeOutWallTypeForm = new ChangeOutWallTypeForm(m_Revit);
            // Cancelling the type dialog returns before anything is searched or changed.
            if (changeOutWallTypeForm.ShowDialog() != DialogResult.OK)
            {
                return Autodesk.Revit.UI.Result.Cancelled;
            }

            // Pressing OK with no type chosen is reported as Failed with a message, not as
            // Cancelled.
            if (null == changeOutWallTypeForm.SelectWallType)
            {
                msg = "墙类型为空";
                return Autodesk.Revit.UI.Result.Failed;
            }

            // 选择区域内墙体
            List<ElementId> selectedWallsId = new List<ElementId>();
            // The pick happens only when the form asks for a region pick; an aborted pick returns
            // Cancelled before the search runs.
            if (changeOutWallTypeForm.SelectOutWall && !SelectWalls(ref selectedWallsId))
            {
                return Autodesk.Revit.UI.Result.Cancelled;
            }

            // 搜索外墙
            OutWallSearchManager outWallSearchManager = new OutWallSearchManager(m_Revit);
            List<WallData> outWallDataList = new List<WallData>();
            // The search always covers the whole document; the pick only narrows its result
            // afterwards.
            outWallSearchManager.Search(ref outWallDataList);

            if (changeOutWallTypeForm.SelectOutWall)
            {
                // Keeps only found outer walls whose Id is among the picked ones, so picked walls
                // that are not outer walls are ignored.
                FilterOutWall(selectedWallsId, ref outWallDataList);
            }

            Transaction transaction = null;
            try
            {
                Document doc = m_Revit.Application.ActiveUIDocument.Document;

                transaction = new Transaction(doc);
                transaction.Start("Out Walls Change Type");

                // The highlight and the Id list come from the same outWallDataList, so the
                // confirmation form shows exactly the walls that will be changed.
                HighlightWall(outWallDataList);
                List<ElementId> searchedOutWallId = GetSearchedOutWall(outWallDataList);
                var viewResultsForm = new ViewResultsForm(m_Revit.Application.ActiveUIDocument, searchedOutWallId);
                viewResultsForm.SetOutput("是否更改当前高亮显示的外墙");
                // Declining leaves the model untouched: the selection is cleared and the open
                // transaction is rolled back.
                if (viewResultsForm.ShowDialog() != DialogResult.OK)
                {
                    UnHighlightWall();
                    if (null != transaction && transaction.HasStarted() && !transaction.HasEnded())
                    {
                        transaction.RollBack();
                    }

                    return Autodesk.Revit.UI.Result.Cancelled;
                }
                UnHighlightWall();

                // 遍历墙体，更改墙体类型
                foreach (WallData outWallData in outWallDataList)
                {
                    // If an Id does not resolve to a Wall, the cast yields null and the assignment
                    // throws, and the catch below then rolls back every type change made so far.
                    Element element = m_Revit.Application.ActiveUIDocument.Document.GetElement(outWallData.Id);
                    Wall wall = element as Wall;
                    wall.WallType = changeOutWallTypeForm.SelectWallType;
                }

                transaction.Commit();
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                if (null != transaction && transaction.HasStarted() && !transaction.HasEnded())
                {
                    transaction.RollBack();
                }

                return Autodesk.Revit.UI.Result.Failed;
            }
        }

        /// <summary>
        /// 外墙翻转
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public Autodesk.Revit.UI.Result OutWallsFlipFacing(ref string msg)
        {
            // 初始化外墙搜索器
            OutWallSearchManager outWallSearchManager = new OutWallSearchManager(m_Revit);

            // 搜索结果列表
            List<WallData> outWallDataList = new List<WallData>();

            // 搜索外墙
            outWallSearchManager.Search(ref outWallDataList);

            Transaction theTransaction = null;

            // 检查搜索结果
            try
            {
                Document doc =
                    m_Revit.Application.ActiveUIDocument.
                    Document;

                theTransaction =
                    new Transaction(doc);
                theTransaction.
                    Start("Out Walls FlipFacing");

                // Two parallel lists are filled together: the walls to flip for the edit, and
                // their Ids for the confirmation form.
                List<Wall> listWaitFlip = new List<Wall>();
                List<ElementId> listWaitFlipWallId = new List<ElementId>();
                foreach (WallData outWallData in outWallDataList)
                {
                    Element element =
                        m_Revit.Application.ActiveUIDocument.
                        Document.GetElement(outWallData.Id);
                    Wall wall = element as Wall;
                    // Non-wall elements are left out, and so are walls whose outer side cannot be
                    // worked out because GetOrientation returns false.
                    if (null != wall)
                    {
                        XYZ wallOrientation =
                            wall.Orientation;

                        XYZ orientation = null;
                        if (outWallData.GetOrientation(
                            ref orientation))
                        {
                            // wallAngle holds the angle of the searched outward direction and
                            // wallDataAngle that of the wall's own Orientation, both measured from
                            // the origin by Geometry.getAngle.
                            double wallAngle =
                                Geometry.getAngle(
                                    XYZ.Zero, orientation);
                            double wallDataAngle =
                                Geometry.getAngle(
                                    XYZ.Zero, wallOrientation);
                            double intersectionAngle =
                                Geometry.
                                    IntersectionAngle(
                                        wallAngle,
                                        wallDataAngle);
                            // A wall is queued for flipping only when the angle between its own
                            // Orientation and the searched outward direction, as IntersectionAngle
                            // gives it, is greater than π/2; otherwise it is left as it is.
                            if (Geometry.
                                GreaterThan(
                                    intersectionAngle,
                                    (Math.PI / 2.0)))
                            {
                                listWaitFlip.Add(wall);
                                listWaitFlipWallId.Add(wall.Id);
                            }
                        }
                    }
                }

                // The List<Wall> overload is used here because this list is built directly from
                // Wall objects.
                HighlightWall(listWaitFlip);

                var viewResultsForm = new ViewResultsForm(m_Revit.Application.ActiveUIDocument, listWaitFlipWallId);
                viewResultsForm.SetOutput("是否更改当前高亮显示的外墙");
                if (viewResultsForm.ShowDialog() != DialogResult.OK)
                {
                    UnHighlightWall();
                    if (null != theTransaction &&
                        theTransaction.HasStarted() &&
                        !theTransaction.HasEnded())
                    {
                        theTransaction.RollBack();
                    }

                    return Result.Cancelled;
                }

                // The flips run only after confirmation and inside the same transaction, so one
                // Commit applies all of them.
                foreach (Wall wall in listWaitFlip)
                {
                    wall.Flip();
                }
                UnHighlightWall();

                theTransaction.Commit();
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                if (null != theTransaction &&
                    theTransaction.HasStarted() &&
                    !theTransaction.HasEnded())
                {
                    theTransaction.RollBack();
                }

                return Result.Failed;
            }
        }

        /// <summary>
        /// 外墙偏移
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public Result OutWallsOffset(ref string msg)
        {
            // The form supplies both the region-pick choice and the target location line, read
            // later as TheWallRefLineType.
            OutWallOffsetForm outWallOffsetForm = new OutWallOffsetForm();
            if (outWallOffsetForm.ShowDialog() != DialogResult.OK)
            {
                return Result.Cancelled;
            }

            List<ElementId> theAllSelectedWallsId = new List<ElementId>();
            // This is the same pick-and-narrow step as in the type change: an aborted pick returns
            // Cancelled.
            if (outWallOffsetForm.SelectOutWall && !SelectWalls(ref theAllSelectedWallsId))
            {
                return Result.Cancelled;
            }

            // 初始化外墙搜索器
            OutWallSearchManager outWallSearchManager = new OutWallSearchManager(m_Revit);

            // 搜索结果列表
            List<WallData> outWallDataList = new List<WallData>();

            // 搜索外墙
            outWallSearchManager.Search(ref outWallDataList);

            if (outWallOffsetForm.SelectOutWall)
            {
                FilterOutWall(theAllSelectedWallsId, ref outWallDataList);
            }

            // Keep only walls whose outward direction can be worked out, so every list shares one index.
            outWallDataList.RemoveAll(w =>
            {
                XYZ orientation = null;
                // An entry is dropped when its Id no longer resolves to a Wall or GetOrientation
                // returns false, which are exactly the two cases GetOffsetCurveList skips.
                return !(m_Revit.Application.ActiveUIDocument.Document.GetElement(w.Id) is Wall) || !w.GetOrientation(ref orientation);
            });

            Transaction theTransaction = null;

            // 检查搜索结果
            try
            {
                Document doc =
                    m_Revit.Application.ActiveUIDocument.
                    Document;

                theTransaction =
                    new Transaction(doc);
                theTransaction.
                    Start("Out Walls Offset");

                // Highlighting comes after the filtering, so walls that were removed are not shown
                // for confirmation.
                HighlightWall(outWallDataList);
                List<ElementId> searchedOutWallId =
                            GetSearchedOutWall(outWallDataList);
                var viewResultsForm =
                    new ViewResultsForm(
                            m_Revit.
                                Application.
                                ActiveUIDocument,
                            searchedOutWallId);
                viewResultsForm.SetOutput("是否更改当前高亮显示的外墙");
                if (viewResultsForm.ShowDialog() != DialogResult.OK)
                {
                    UnHighlightWall();
                    if (null != theTransaction &&
                        theTransaction.HasStarted() &&
                        !theTransaction.HasEnded())
                    {
                        theTransaction.RollBack();
                    }

                    return Result.Cancelled;
                }

                // One editor serves both the curve offsetting in GetOffsetCurveList and the final
                // wall moves; each list below receives one entry per wall, in the order of
                // outWallDataList.
                OutWallEditor outWallEditor =
                    new OutWallEditor(m_Revit);

                // 存储生成的偏移曲线
                List<Curve> offsetedCurveList = new List<Curve>();

                // 存储所有外墙的偏移向量
                List<XYZ> vecOffsetDirectionList = new List<XYZ>();

                // 基准线类型
                int wallRefLineType = (int)outWallOffsetForm.TheWallRefLineType;

                // 遍历墙体，生成偏移曲线
                Result result = GetOffsetCurveList(
                    outWallDataList,
                    wallRefLineType,
                    outWallEditor,
                    ref offsetedCurveList,
                    ref vecOffsetDirectionList);
                // Any result other than Succeeded from GetOffsetCurveList is returned directly,
                // without reaching the moves below or the Commit.
                if (Autodesk.Revit.UI.Result.Succeeded != result)
                {
                    return result;
                }

                // 存储偏移后墙体的起点坐标
                List<XYZ> ptNewStartVertexList = new List<XYZ>();

                // 存储偏移后墙体的终点坐标
                List<XYZ> ptNewEndVertexList = new List<XYZ>();

                // 计算墙体拐角的交点
                GetNewVertexList(
                    outWallDataList,
                    offsetedCurveList,
                    ref ptNewStartVertexList,
                    ref ptNewEndVertexList);

                // 开始更改墙体位置
                for (int i = 0; i < outWallDataList.Count; ++i)
                {
                    // Index i addresses outWallDataList, both vertex lists and
                    // vecOffsetDirectionList alike, because the RemoveAll above removed every
                    // entry GetOffsetCurveList would otherwise skip.
                    WallData wallData = outWallDataList[i];
                    Element element =
                        m_Revit.Application.
                        ActiveUIDocument.Document.GetElement(wallData.Id);
                    Wall wall = element as Wall;
                    if (null == wall)
                    {
                        continue;
                    }

                    var newStartVertex = ptNewStartVertexList[i];
                    var newEndVertex = ptNewEndVertexList[i];
                    // Each wall is moved by its own offset vector and given the endpoints adjusted
                    // at the corners, so neighbouring walls meet at the intersections worked out
                    // by GetNewVertexList.
                    outWallEditor.Offset(wall, vecOffsetDirectionList[i],
                        newStartVertex, newEndVertex);

                }

                // The highlight stays on while the edits are made and is cleared just before
                // Commit.
                UnHighlightWall();

                theTransaction.Commit();
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                if (null != theTransaction &&
                    theTransaction.HasStarted() &&
                    !theTransaction.HasEnded())
                {
                    theTransaction.RollBack();
                }

                return Result.Failed;
            }
        }

        /// <summary>
        /// 遍历墙体，生成偏移曲线
        /// </summary>
        /// <param name="outWallDataList"></param>
        /// <param name="wallRefLineType"></param>
        /// <param name="editor"></param>
        /// <param name="offsetedCurveList"></param>
        /// <param name="offsetDirectionList"></param>
        /// <returns></returns>
        private Result GetOffsetCurveList(List<WallData> outWallDataList, int wallRefLineType,
           OutWallEditor editor, ref List<Curve> offsetedCurveList, ref List<XYZ> offsetDirectionList)
        {
            // Appends one curve and one vector per processed wall, in list order; walls skipped
            // here leave no placeholder, so callers must filter first to keep the indices aligned.
            foreach (WallData outWallData in outWallDataList)
            {
                Element element = m_Revit.Application.ActiveUIDocument.Document.GetElement(outWallData.Id);
                Wall wall = element as Wall;
                if (null == wall)
                {
                    continue;
                }

                XYZ orientation = null;
                if (!outWallData.GetOrientation(ref orientation))
                {
                    continue;
                }

                // 墙体原基准线偏移点类型
                int theOldWallLocationLine = wall.get_Parameter(BuiltInParameter.WALL_KEY_REF_PARAM).AsInteger();

                // 获取基于结构层的墙体参数
                CompoundStructure compoundStructure = wall.WallType.GetCompoundStructure();

                // 记录墙体每层的偏移量
                CompoundStructureLayerAnalyzer.OffsetForWallLocationLine offsetForWallLocationLine =
                    CompoundStructureLayerAnalyzer.AnalyzerOffset(wall);

                // oldOffset and nowOffset are the distances GetOffsetForLocationLine reports for
                // the wall's current and requested location lines, both taken from the same
                // per-layer analysis of this wall.
                double oldOffset = CompoundStructureLayerAnalyzer.
                       GetOffsetForLocationLine((WallLocationLine)theOldWallLocationLine, offsetForWallLocationLine);

                double nowOffset = CompoundStructureLayerAnalyzer.
                   GetOffsetForLocationLine((WallLocationLine)wallRefLineType, offsetForWallLocationLine);
                // Worked example: oldOffset 0.5 and nowOffset 0.2 give 0.3, so the curve moves 0.3
                // along the outward orientation; a larger nowOffset gives a negative value and
                // moves the curve the other way.
                double offset = oldOffset - nowOffset;

                // 更改墙体基准线类型
                wall.get_Parameter(BuiltInParameter.WALL_KEY_REF_PARAM).Set(wallRefLineType);

                // 生成偏移曲线
                Curve offsetedCurvesList = null;
                // The location line parameter already holds the new value when OffsetCurve runs; a
                // false return aborts the whole pass with Failed, after earlier walls in the list
                // have already had their parameter changed.
                if (!editor.OffsetCurve(wall, orientation * offset, ref offsetedCurvesList))
                {
                    return Result.Failed;
                }
                // The curve and the vector are added together, so both lists keep the same index
                // for each wall.
                offsetedCurveList.Add(offsetedCurvesList);

                // 保存墙体偏移方向
                offsetDirectionList.Add(orientation * offset);
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// m_ptOffsetedCurvesStart, m_ptOffsetedCurvesEnd即为每
        /// 一段墙线修正后的新的左右端点，然后需要把生成的墙体布
        /// 置到当前文档中，大致思路是。例如有三段墙线首尾相接，
        /// 我想求取它和左右两边墙线的焦点，以生成新的墙体位置，
        /// 方法是：从m_ptOffsetedCurvesStart开始，判断相邻两墙
        /// 线的端点距离好了，如果小于0.1（这个距离随你需要可以
        /// 适当放大，可以说0.1已经近似于闭合），那么就求取这两
        /// 相连墙线的交点坐标，并赋值为这两墙线的新端点坐标即可。
        /// </summary>
        /// <param name="outWallDataList"></param>
        /// <param name="offsetedCurveList"></param>
        /// <param name="ptNewStartVertexList"></param>
        /// <param name="ptNewEndVertexList"></param>
        private void GetNewVertexList(List<WallData> outWallDataList,
            List<Curve> offsetedCurveList,
            ref List<XYZ> ptNewStartVertexList,
            ref List<XYZ> ptNewEndVertexList)
        {
            // 记录墙体偏移后的新端点
            for (int i = 0; i < offsetedCurveList.Count; ++i)
            {
                // Starts from the plain offset endpoints; an end that finds no linked neighbour,
                // or no intersection, keeps these values.
                Curve curve = offsetedCurveList[i];
                ptNewStartVertexList.Add(curve.get_EndPoint(0));
                ptNewEndVertexList.Add(curve.get_EndPoint(1));
            }

            // 计算墙体偏移后的拐角点
            for (int i = 0; i < offsetedCurveList.Count; ++i)
            {
                // Each pair with i<j is visited once, and an endpoint can be overwritten by a
                // later pair that also touches it.
                Curve curveOne = offsetedCurveList[i];
                Curve curveSecond = null;
                for (int j = i + 1; j < offsetedCurveList.Count; ++j)
                {
                    curveSecond = offsetedCurveList[j];
                    // Linked compares the original centerlines held in WallData, not the offset
                    // curves, so adjacency is judged on the walls before they moved; the pair is
                    // correct only because outWallDataList and offsetedCurveList share indices.
                    if (!outWallDataList[i].Linked(outWallDataList[j]))
                    {
                        continue;
                    }
                    bool curveOneStart = false;
                    bool curveSecondStart = false;
                    // 判断相邻两墙线的端点距离，求距离最近的端点，并判断是curveOne的起点还是终点，curvesSecond的起点还是终点
                    XYZ nearPoint = NearPoint(curveOne,curveSecond,ref curveOneStart,ref curveSecondStart);

                    // 求取两相连墙线的交点坐标
                    XYZ pt = Geometry.IntersectWithTwoCurves(curveOne, curveSecond,
                        nearPoint, true, true, m_Revit.Application.Application);
                    // For example, two walls meeting at a corner whose offset curves now stop
                    // short of each other get the intersection as the new end of one and the new
                    // start of the other; when IntersectWithTwoCurves returns null, both keep
                    // their earlier endpoints.
                    if (null != pt)
                    {
                        // 分别赋值为这两墙线的新端点坐标
                        if (curveOneStart)
                        {
                            ptNewStartVertexList[i] = pt;
                        }
                        else
                        {
                            ptNewEndVertexList[i] = pt;
                        }

                        if (curveSecondStart)
                        {
                            ptNewStartVertexList[j] = pt;
                        }
                        else
                        {
                            ptNewEndVertexList[j] = pt;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 判断相邻曲线端点的距离，返回距离最近的端点，并判断是那条曲线的端点
        /// </summary>
        /// <param name="curve1"></param>
        /// <param name="curve2"></param>
        /// <param name="curve1Start"></param>
        /// <param name="curve2Start"></param>
        /// <returns></returns>
        private XYZ NearPoint(Curve curve1, Curve curve2, ref bool curve1Start, ref bool curve2Start)
        {
            XYZ curve1Point1 = curve1.get_EndPoint(0);
            XYZ curve1Point2 = curve1.get_EndPoint(1);

            XYZ curve2Point1 = curve2.get_EndPoint(0);
            XYZ curve2Point2 = curve2.get_EndPoint(1);

            double twoStartPointsDistanceLength = curve1Point1.DistanceTo(curve2Point1);
            double curve1StartAndCurve2EndDistanceLength = curve1Point1.DistanceTo(curve2Point2);
            double curve1EndAndCurve2StartDistanceLength = curve1Point2.DistanceTo(curve2Point1);
            double twoEndPointsDistanceLength = curve1Point2.DistanceTo(curve2Point2);

            List<double> listLength = new List<double>();
            listLength.Add(twoStartPointsDistanceLength);
            listLength.Add(curve1StartAndCurve2EndDistanceLength);
            listLength.Add(curve1EndAndCurve2StartDistanceLength);
            listLength.Add(twoEndPointsDistanceLength);
            // Sorting a separate list finds the smallest distance, and the checks below match it
            // against the four pairings in a fixed order, so on a tie start-start wins, then
            // start-end, then end-start, then end-end.
            listLength.Sort();

            XYZ nearPoint = null;
            if (Geometry.IsEqual(listLength[0], twoStartPointsDistanceLength))
            {
                nearPoint = Geometry.CalculatMidPoint(curve1Point1, curve2Point1);
                curve1Start = true;
                curve2Start = true;
            }
            else if (Geometry.IsEqual(listLength[0], curve1StartAndCurve2EndDistanceLength))
            {
                nearPoint = Geometry.CalculatMidPoint(curve1Point1, curve2Point2);
                curve1Start = true;
                curve2Start = false;
            }
            else if (Geometry.IsEqual(listLength[0], curve1EndAndCurve2StartDistanceLength))
            {
                // Example: curve1 (0,0)-(10,0) and curve2 (10.2,0)-(10.2,5) give distances 10.2,
                // about 11.36, 0.2 and about 5.0; the smallest is end-to-start, so this branch
                // returns the midpoint (10.1,0) with curve1Start false and curve2Start true.
                nearPoint = Geometry.CalculatMidPoint(curve1Point2, curve2Point1);
                curve1Start = false;
                curve2Start = true;
            }
            else if (Geometry.IsEqual(listLength[0], twoEndPointsDistanceLength))
            {
                nearPoint = Geometry.CalculatMidPoint(curve1Point2, curve2Point2);
                curve1Start = false;
                curve2Start = false;
            }

            // The midpoint becomes the seed point passed to IntersectWithTwoCurves, and the two
            // flags tell the caller which end of each curve to replace.
            return nearPoint;
        }

        /// <summary>
        /// 选择区域内墙体
        /// </summary>
        /// <param name="wallsId"></param>
        /// <returns></returns>
        private bool SelectWalls(ref List<ElementId> wallsId)
        {
            IList<Reference> selection = null;
            var selReference = m_Revit.Application.ActiveUIDocument.Selection;
            try
            {
                // Any exception here, including the one raised when the user cancels the pick, is
                // turned into a false return.
                selection = selReference.PickObjects(ObjectType.Element, new WallFilter(), "区域选择");
            }
            catch (Exception)
            {
                return false;
            }

            foreach (var reference in selection)
            {
                Element element = m_Revit.Application.ActiveUIDocument.Document.GetElement(reference);
                // Elements the filter lets through that are not Wall objects are dropped.
                Wall wall = element as Wall;
                if (null != wall)
                {
                    wallsId.Add(wall.Id);
                }
            }

            // An empty pick still returns true with an empty list, which makes FilterOutWall
            // remove every wall found.
            return true;
        }

        /// <summary>
        /// 过滤外墙
        /// </summary>
        /// <param name="selectedWallsId"></param>
        /// <param name="outWallDataList"></param>
        private void FilterOutWall(List<ElementId> selectedWallsId, ref List<WallData> outWallDataList)
        {
            for (int i = 0; i < outWallDataList.Count; ++i)
            {
                WallData outWallData = outWallDataList[i];
                int id = outWallData.Id.IntegerValue;
                // Ids are matched by IntegerValue, so they are compared by value and not by
                // reference.
                int index = selectedWallsId.FindIndex(s => s.IntegerValue == id);
                if (index == -1)
                {
                    outWallDataList.RemoveAt(i);
                    // Stepping back after RemoveAt re-examines the item that slid into slot i; for
                    // example, with [A,B,C] and only B picked, A is removed at i=0, i returns to 0
                    // where B stays, and C is then removed at i=1.
                    i--;
                }
            }
        }

        /// <summary>
        /// 获取搜索到的外墙
        /// </summary>
        /// <param name="outWallDataList"></param>
        /// <returns></returns>
        private List<ElementId> GetSearchedOutWall(List<WallData> outWallDataList)
        {
            List<ElementId> listWallId = new List<ElementId>();
            foreach (WallData outWallData in outWallDataList)
            {
                // The Ids keep the order of outWallDataList, which matches the order of the
                // highlight.
                listWallId.Add(outWallData.Id);
            }

            return listWallId;
        }

        /// <summary>
        /// 搜索到的对象加到选中
        /// </summary>
        /// <param name="outWallDataList"></param>
        private void HighlightWall(List<WallData> outWallDataList)
        {
            Autodesk.Revit.UI.Selection.SelElementSet selectSet = m_Revit.Application.ActiveUIDocument.Selection.Elements;
            // The current selection serves as the highlight: it is cleared first so that only the
            // given walls remain selected.
            selectSet.Clear();
            foreach (WallData outWallData in outWallDataList)
            {
                Element element = m_Revit.Application.ActiveUIDocument.Document.GetElement(outWallData.Id);
                selectSet.Add(element);
            }
        }

        /// <summary>
        /// 指定对象添加到选中
        /// </summary>
        /// <param name="outWallList"></param>
        private void HighlightWall(List<Wall> outWallList)
        {
            Autodesk.Revit.UI.Selection.SelElementSet selectSet = m_Revit.Application.ActiveUIDocument.Selection.Elements;
            selectSet.Clear();
            foreach (Wall wall in outWallList)
            {
                selectSet.Add(wall);
            }
        }

        /// <summary>
        /// 对象取消选中
        /// </summary>
        private void UnHighlightWall()
        {
            Autodesk.Revit.UI.Selection.SelElementSet selectSet = m_Revit.Application.ActiveUIDocument.Selection.Elements;
            // Clearing the selection is what removes the highlight set by HighlightWall.
            selectSet.Clear();
        }
    }
}
