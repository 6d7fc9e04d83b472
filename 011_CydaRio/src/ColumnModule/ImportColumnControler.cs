/*
 * Builds and places a custom column from walls the user picks in a floor plan. Import runs a fixed
 * chain: a box pick collects walls, and it is repeated until the split wall pieces number at least
 * two; each piece is offset by half its width into a profile part for a settings dialog. The
 * dialog's closed curves are recentred into one SectionRegion feeding one ColumnFamily and one
 * ColumnElement, after which family files are generated, loaded in one transaction and placed in
 * another. The stages share state through the family and element lists and the level and offset
 * fields, so they only work in this order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using CydaRio.AxisModule;
using CydaRio.ImportStructureProject;
using Autodesk.Revit.DB.Structure;

using CydaRio;
using CydaRio.ColumnModule.DataDefine;


namespace CydaRio.ColumnModule
{
    public class ImportColumnControler
    {

        /// <summary>
        /// Gives access to the active UI document, its selection and the application factory used
        /// throughout; it is set once by the constructor.
        /// </summary>
        private ExternalCommandData m_Revit = null;
        /// <summary>
        /// Appended by SearchColumnInfos, one family per call, and walked by
        /// CreateFamiliesAndSymbols to produce family files.
        /// </summary>
        private List<ColumnFamily> m_FamilyList = new List<ColumnFamily>();
        /// <summary>
        /// Appended alongside m_FamilyList; each entry names its family and type as text, so it can
        /// only be resolved after LoadFamiliesFile has brought that family into the document.
        /// </summary>
        private List<ColumnElement> m_ElementList = new List<ColumnElement>();
        /// <summary>
        /// Set from the settings dialog and applied to every instance by CreateOneColumn; the
        /// bottom level is also the host level passed to NewFamilyInstance.
        /// </summary>
        private Level m_TopLevel = null;
        private Level m_BottomLevel = null;
        /// <summary>
        /// Stored already converted with Common.MMtoIntch, so CreateOneColumn writes them to the
        /// offset parameters unchanged.
        /// </summary>
        private double m_TopOffset = 0;
        private double m_BottomOffset = 0;
        public ImportColumnControler(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        /// <summary>
        /// 导入中间文件
        /// </summary>
        public Result Import(string middleFilePath, ref string message)
        {
            Document doc = m_Revit.Application.ActiveUIDocument.Document;

            // Column families are loaded into this document and placed in it, which requires a
            // project rather than a family document.
            if (doc.IsFamilyDocument)
            {
                message = "当前文档不是工程文档";
                return Result.Cancelled;
            }
            // The pick box and the column placement work in the active view, so any view other
            // than a floor plan stops the command before any prompt.
            if (doc.ActiveView.ViewType != ViewType.FloorPlan)
            {
                message = "当视图不是楼层视图";
                return Result.Cancelled;
            }

            // Each stage reads what the previous one stored: the first fills the levels, offsets
            // and the family and element lists, the second returns file paths in family order, the
            // third loads those paths, and the fourth places instances by name. The first result
            // other than Succeeded is returned as is.
            Result ret = SelectClosedCurvesByWall(ref message);
            if (ret != Result.Succeeded)
            {
                return ret;
            }
            List<string> pathList = new List<string>();
            ret = CreateFamiliesAndSymbols(ref pathList, ref message);
            if (ret != Result.Succeeded)
            {
                return ret;
            }
            ret = LoadFamiliesFile(pathList, ref message);
            if (ret != Result.Succeeded)
            {
                return ret;
            }
            ret = CreateElements(ref message);
            if (ret != Result.Succeeded)
            {
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 选择剖面轮廓
        /// </summary>
        /// <param name="message">错误信息</param>
        /// <returns>状态码</returns>
        private Result SelectClosedCurvesByWall(ref string message)
        {
            #region 选择构件
            //双剖切面
            XYZ selecetBoxMin = null;
            XYZ selecetBoxMax = null;
            List<Element> walls = null;
            List<WallInfos> wallInfosList = null;
            Result ret;
            //至少双剖切面
            do
            {
                // The lists are rebuilt on every pass so pieces from an earlier pick do not add
                // up. The count tested below is taken after SelectWalls has split crossing walls,
                // so one lone wall triggers another pick, while cancelling the pick leaves the
                // loop.
                walls = new List<Element>();
                wallInfosList = new List<WallInfos>();
                ret = SelectWalls(ref walls, ref wallInfosList, ref selecetBoxMin, ref selecetBoxMax);
                if (ret != Result.Succeeded)
                {
                    return ret;
                }
            }
            while (wallInfosList.Count < 2);

            //剖面轮廓
            List<CydaRio.ColumnModule.Utils.ColumnProfilePart> profilePartList = new List<CydaRio.ColumnModule.Utils.ColumnProfilePart>();
            // Every profile part gets the same fixed 1000 thickness through Common.MMtoIntch, and
            // ids run 1, 2, 3 in wallInfosList order.
            double thickness = Common.MMtoIntch(1000);
            int valuenum_id = 1;
            foreach (WallInfos part in wallInfosList)
            {
                XYZ ptPositiveStart = null;
                XYZ ptPositiveEnd = null;
                XYZ ptNegativeStart = null;
                XYZ ptNegativeEnd = null;
                // The two offset edges of the wall piece, half its width on either side of the
                // centreline, go into the profile part together with the centreline ends and
                // bulge.
                GetOffsetCurveInfo(part, ref ptPositiveStart, ref ptPositiveEnd, ref ptNegativeStart, ref ptNegativeEnd);
                CydaRio.ColumnModule.Utils.ColumnProfilePart profilePart = new CydaRio.ColumnModule.Utils.ColumnProfilePart(part.Id, part.Start, part.End, part.Bugle, ptPositiveStart, ptPositiveEnd, ptNegativeStart, ptNegativeEnd, false, valuenum_id, thickness, true);
                valuenum_id++;
                profilePartList.Add(profilePart);
            }
            Autodesk.Revit.UI.Selection.Selection revitSelection = m_Revit.Application.ActiveUIDocument.Selection;
            // Adding the walls to the selection shows the user which walls feed the dialog; the
            // selection is cleared on both the cancel path and the OK path.
            foreach (Element ele in walls)
            {
                revitSelection.Elements.Add(ele);
            }
            ImportSettingForm profileForm = new ImportSettingForm(m_Revit, profilePartList, selecetBoxMin, selecetBoxMax);
            if (profileForm.ShowDialog() != DialogResult.OK)
            {
                revitSelection.Elements.Clear();
                return Result.Cancelled;
            }
            // The levels and offsets are copied only after OK; a cancelled dialog leaves these
            // fields as they were and returns Cancelled.
            m_TopLevel = profileForm.TopLevel;
            m_BottomLevel = profileForm.BottomLevel;
            m_TopOffset = Common.MMtoIntch(profileForm.TopOffset);
            m_BottomOffset = Common.MMtoIntch(profileForm.BottomOffset);
            revitSelection.Elements.Clear();
            List<List<Curve>> curvesList = profileForm.ProfileCurves;
            // The dialog's profile curves, one list per loop, and its family name decide the
            // single family and column that this call adds.
            return SearchColumnInfos(curvesList, profileForm.FamilyName, ref message);
            #endregion
        }

        /// <summary>
        /// 获取剖面曲线对应正负偏移曲线
        /// </summary>
        /// <param name="wallInfo">剖面墙信息</param>
        /// <param name="ptPositiveStart">正偏移曲线开始点</param>
        /// <param name="ptPositiveEnd">正偏移曲线结束点</param>
        /// <param name="ptNegativeStart">负偏移曲线开始点</param>
        /// <param name="ptNegativeEnd">负偏移曲线结束点</param>
        private void GetOffsetCurveInfo(WallInfos wallInfo,
            ref XYZ ptPositiveStart, ref XYZ ptPositiveEnd, ref XYZ ptNegativeStart, ref XYZ ptNegativeEnd)
        {
            // Geometry.IsEqual treats a near-zero bulge as straight. For lines the signs are
            // swapped relative to arcs, because OffsetLine moves a positive offset to the left:
            // with width 0.4 the positive points sit 0.2 to the right of the centreline and the
            // negative ones 0.2 to the left. For arcs the positive points lie on the radius plus
            // 0.2 and the negative ones on the radius minus 0.2.
            if (Geometry.IsEqual(wallInfo.Bugle, 0))
            {
                OffsetLine(wallInfo.Start, wallInfo.End, -wallInfo.Thickness / 2, ref ptPositiveStart, ref ptPositiveEnd);
                OffsetLine(wallInfo.Start, wallInfo.End, wallInfo.Thickness / 2, ref ptNegativeStart, ref ptNegativeEnd);
                return;
            }
            OffsetArc(wallInfo.Start, wallInfo.End, wallInfo.Bugle, wallInfo.Thickness / 2, ref ptPositiveStart, ref ptPositiveEnd);
            OffsetArc(wallInfo.Start, wallInfo.End, wallInfo.Bugle, -wallInfo.Thickness / 2, ref ptNegativeStart, ref ptNegativeEnd);
        }

        /// <summary>
        /// 偏移线段
        /// </summary>
        /// <param name="ptStart">线段的开始点</param>
        /// <param name="ptEnd">线段的结束点</param>
        /// <param name="offset">偏移值，正时向左边偏移，负时向右边偏移</param>
        /// <param name="ptOffsetStart">偏移后曲线的开始点</param>
        /// <param name="ptOffsetEnd">偏移后曲线的结束点</param>
        private void OffsetLine(XYZ ptStart, XYZ ptEnd, double offset, ref XYZ ptOffsetStart, ref XYZ ptOffsetEnd)
        {
            // Both ends move by the same vector, the unit direction turned a quarter turn about Z
            // and scaled by offset, so the result stays parallel and of equal length. By the
            // parameter comment a positive offset goes left, so (0,0,0)-(10,0,0) with offset 2
            // becomes (0,2,0)-(10,2,0).
            XYZ vector = (ptEnd - ptStart).Normalize();
            XYZ translate = Geometry.RotateTo(vector, Math.PI / 2, XYZ.BasisZ) * offset;
            ptOffsetStart = ptStart + translate;
            ptOffsetEnd = ptEnd + translate;
        }

        /// <summary>
        /// 偏移弧线
        /// </summary>
        /// <param name="ptStart">弧线的开始点</param>
        /// <param name="ptEnd">弧线的结束点</param>
        /// <param name="bugle">弧线的突度</param>
        /// <param name="offset">偏移值，正时向外边偏移，负时向内边偏移</param>
        /// <param name="ptOffsetStart">偏移后曲线的开始点</param>
        /// <param name="ptOffsetEnd">偏移后曲线的结束点</param>
        private void OffsetArc(XYZ ptStart, XYZ ptEnd, double bugle, double offset, ref XYZ ptOffsetStart, ref XYZ ptOffsetEnd)
        {
            XYZ ptCenter = null;
            // The centre comes from the chord and the bulge, and each end is pushed along its own
            // radial direction to the new radius, so the offset ends stay on the same rays from
            // the centre. Example: with the centre at the origin, start (5,0,0) and offset 1 give
            // (6,0,0); an offset of -5 or less puts the point at or past the centre.
            Geometry.GetCenterWithBulge(ptStart, ptEnd, bugle, ref ptCenter);
            //半径
            double radius = ptCenter.DistanceTo(ptStart);
            //新的半径
            double newradius = radius + offset;
            //起始点的圆心到起始点的矢量
            XYZ vStart = (ptStart - ptCenter).Normalize() * newradius;
            //终止点的圆心到终止点的矢量
            XYZ vEnd = (ptEnd - ptCenter).Normalize() * newradius;

            ptOffsetStart = ptCenter + vStart;
            ptOffsetEnd = ptCenter + vEnd;
        }

        /// <summary>
        /// 框选一组相交墙
        /// </summary>
        /// <param name="walls">返回框选的墙</param>
        /// <param name="wallInfosList">返回链表中为偏差角度为零向量线段和偏差角度非零弧线</param>
        /// <param name="selecetBoxMin">框选范围最小点</param>
        /// <param name="selecetBoxMax">框选范围最大点</param>
        /// <returns>状态</returns>
        private Result SelectWalls(ref List<Element> walls, ref List<WallInfos> wallInfosList, ref XYZ selecetBoxMin, ref XYZ selecetBoxMax)
        {
            PickedBox pickBox = null;
            try
            {
                // Any exception from the pick, including the one raised when the user escapes, is
                // reported as Cancelled with no message.
                pickBox = m_Revit.Application.ActiveUIDocument.Selection.PickBox(PickBoxStyle.Directional, "选择一组相交墙");
            }
            catch (Exception)
            {
                return Result.Cancelled;
            }

            //需要做一次大小判断，如果最大值比最小值小，那一定存在负数，应该交换两个函数
            double minX = pickBox.Min.X;
            // The Min and Max of a directional pick follow the corners the user dragged, so each
            // axis is ordered on its own: Min (10,5) and Max (2,8) become a box from (2,5) to
            // (10,8).
            double maxX = pickBox.Max.X;
            double minY = pickBox.Min.Y;
            double maxY = pickBox.Max.Y;
            double minZ = pickBox.Min.Z;
            double maxZ = pickBox.Max.Z;
            if (Geometry.LessThan(pickBox.Max.X, pickBox.Min.X))
            {
                minX = pickBox.Max.X;
                maxX = pickBox.Min.X;
            }
            if (Geometry.LessThan(pickBox.Max.Y, pickBox.Min.Y))
            {
                minY = pickBox.Max.Y;
                maxY = pickBox.Min.Y;
            }
            if (Geometry.LessThan(pickBox.Max.Z, pickBox.Min.Z))
            {
                minZ = pickBox.Max.Z;
                maxZ = pickBox.Min.Z;
            }
            selecetBoxMin = new XYZ(minX, minY, minZ);
            selecetBoxMax = new XYZ(maxX, maxY, maxZ);

            // The filter tests bounding boxes across the whole document, not only the active view.
            Outline outline = new Outline(selecetBoxMin, selecetBoxMax);
            BoundingBoxIntersectsFilter boxFilter = new BoundingBoxIntersectsFilter(outline);
            Autodesk.Revit.DB.FilteredElementCollector collector = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);
            IList<Autodesk.Revit.DB.Element> elems = collector.WherePasses(boxFilter).ToElements();

            //获取相交构件
            foreach (Element elem in elems)
            {
                // This is an exact type comparison, so only elements whose runtime type is Wall
                // become WallInfos.
                if (elem.GetType() == typeof(Wall))
                {
                    Wall curWall = elem as Wall;

                    LocationCurve line = curWall.Location as LocationCurve;
                    Curve wallCurve = line.Curve;
                    XYZ start = null;
                    XYZ end = null;
                    double bugle = 0;
                    if (wallCurve.GetType() == typeof(Arc))
                    {
                        Arc curArc = wallCurve as Arc;
                        XYZ center = curArc.Center;

                        // Ends are ordered as an arc with a +Z normal runs: such an arc keeps its
                        // order, any other normal has its ends swapped, and GetBulge then gets the
                        // same true flag in both cases.
                        if (curArc.Normal.IsAlmostEqualTo(XYZ.BasisZ, 1E-4))
                        {
                            start = wallCurve.get_EndPoint(0);       //弧线的起始点
                            end = wallCurve.get_EndPoint(1);       //弧线的结束点
                            bugle = Geometry.GetBulge(start, end, center,true);     //圆弧的突度
                        }
                        else
                        {
                            start = wallCurve.get_EndPoint(1);       //弧线的起始点
                            end = wallCurve.get_EndPoint(0);       //弧线的结束点
                            bugle = Geometry.GetBulge(start, end, center,true);     //圆弧的突度
                        }
                    }
                    else
                    {
                        // Non-arc location curves are taken as straight with bulge 0, which
                        // GetOffsetCurveInfo uses to choose OffsetLine.
                        start = wallCurve.get_EndPoint(0);
                        end = wallCurve.get_EndPoint(1);
                        bugle = 0;
                    }

                    // The wall's Width is the thickness that GetOffsetCurveInfo later halves for
                    // the offset edges.
                    WallInfos wallInfo = new WallInfos(start, end, bugle, curWall.Width, curWall.Id);

                    wallInfosList.Add(wallInfo);

                    walls.Add(curWall);
                }
            }

            //重置剖得墙墙体的方向
            for (int i = 0; i < wallInfosList.Count; ++i)
            {
                // Splits pieces where they cross. For piece i, each later piece j is tested both
                // ways with SplitTest: if j is cut, it is removed and its pieces are appended at
                // the end; if only j is cut, j steps back so the piece shifted into its slot is
                // tested. Once i is cut the inner loop stops, i is replaced by its pieces at the
                // end, and i steps back, so appended pieces are tested in turn.
                bool isSplit = false;
                WallInfos wallInfo = wallInfosList[i];
                List<WallInfos> resultList = new List<WallInfos>();
                for (int j = i + 1; j < wallInfosList.Count; ++j)
                {
                    WallInfos resultInfo = wallInfosList[j];
                    // resultList is cleared for each j so that only the pieces from the partner
                    // that cut i are kept; resultInfoList is new for each j.
                    resultList.Clear();
                    List<WallInfos> resultInfoList = new List<WallInfos>();
                    if (wallInfo.SplitTest(resultInfo, m_Revit.Application.Application.Create, ref resultList))
                    {
                        isSplit = true;
                        // When i is cut but j is not cut by i, j stays whole and only i is
                        // replaced after the loop.
                        if (!resultInfo.SplitTest(wallInfo, m_Revit.Application.Application.Create, ref resultInfoList))
                        {
                            break;
                        }
                        else
                        {
                            wallInfosList.RemoveAt(j);
                            wallInfosList.AddRange(resultInfoList);
                            break;
                        }
                    }
                    else
                    {
                        if (resultInfo.SplitTest(wallInfo, m_Revit.Application.Application.Create, ref resultInfoList))
                        {
                            wallInfosList.RemoveAt(j);
                            wallInfosList.AddRange(resultInfoList);
                            j--;
                            continue;
                        }
                    }
                }
                if (isSplit)
                {
                    wallInfosList.RemoveAt(i);
                    wallInfosList.AddRange(resultList);
                    i--;
                }
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 计算剖面信息
        /// </summary>
        /// <param name="curvesList">轮廓曲线链表集合</param>
        /// <param name="familyName">族名称</param>
        /// <param name="message">错误信息</param>
        /// <returns>状态</returns>
        private Result SearchColumnInfos(
                List<List<Curve>> curvesList,
                string familyName,
                ref string message)
        {
            // Each dialog curve list is passed to GetEdgeLoopsByEdgeList; an empty result fails
            // the whole call with the closed-region message.
            CydaRio.ColumnModule.Utils.StructureLoopSearcher loopSearcher = new CydaRio.ColumnModule.Utils.StructureLoopSearcher(m_Revit, true);
            try
            {
                List<SectionLoop> outEdgeLoop = new List<SectionLoop>();
                BoundingBoxUV boundingBox = null;
                List<List<Curve>> realityPath = new List<List<Curve>>();
                //判断是否是闭环
                foreach (List<Curve> curves in curvesList)
                {
                    List<Curve> newCurve = loopSearcher.GetEdgeLoopsByEdgeList(curves);

                    if (newCurve.Count < 1)
                    {
                        message = "不是单独的封闭区域";
                        return Result.Failed;
                    }
                    realityPath.Add(newCurve);
                    // One box grows over the lines and arcs of all loops, so its centre is the
                    // centre of the whole section. Other curve types add nothing, and a null box
                    // for one curve is skipped once a box exists.
                    foreach (Curve curve in newCurve)
                    {
                        if (curve.GetType() == typeof(Line))
                        {
                            Line curLine = curve as Line;
                            if (boundingBox == null)
                            {
                                boundingBox = Geometry.CalculateBoundingBox2D(curLine);
                            }
                            else
                            {
                                BoundingBoxUV newBox = Geometry.CalculateBoundingBox2D(curLine);
                                if (newBox != null)
                                {
                                    boundingBox = Geometry.BoundingBoxesMerge(boundingBox, newBox);
                                }
                            }
                        }
                        else if (curve.GetType() == typeof(Arc))
                        {
                            Arc curArc = curve as Arc;
                            if (boundingBox == null)
                            {
                                boundingBox = Geometry.CalculateBoundingBox2D(curArc);
                            }
                            else
                            {
                                BoundingBoxUV newBox = Geometry.CalculateBoundingBox2D(curArc);
                                if (newBox != null)
                                {
                                    boundingBox = Geometry.BoundingBoxesMerge(boundingBox, newBox);
                                }
                            }
                        }
                    }
                }
                UV center = null;
                foreach (List<Curve> curves in realityPath)
                {
                    //移动到坐标轴中心
                    center = boundingBox.Min + (boundingBox.Max - boundingBox.Min) / 2;
                    // The box no longer changes here, so every loop gets the same shift and the
                    // loops keep their positions relative to each other. Example: box (2,4)-(6,10)
                    // gives centre (4,7) and a shift of (-4,-7,0).
                    Transform transform = Transform.get_Translation(new XYZ(-center.U, -center.V, 0));

                    List<CydaRio.ColumnModule.DataDefine.Edge> edgesList = new List<CydaRio.ColumnModule.DataDefine.Edge>();
                    foreach (Curve oldCurve in curves)
                    {
                        CydaRio.ColumnModule.DataDefine.Edge curEdge = null;
                        if (oldCurve.GetType() == typeof(Line))
                        {
                            // Lines become edges with bulge 0 in the recentred coordinates, with Z
                            // flattened to 0 by TranslateLine.
                            Line line = TranslateLine(oldCurve as Line, transform);
                            XYZ start = line.get_EndPoint(0);
                            XYZ end = line.get_EndPoint(1);
                            curEdge = new CydaRio.ColumnModule.DataDefine.Edge(start, end, 0);

                        }
                        else if (oldCurve.GetType() == typeof(Arc))
                        {
                            Arc arc = TranslateArc(oldCurve as Arc, transform);
                            bool bugleflag = true;
                            // An arc whose normal is -Z gets false as the GetBulge flag and any
                            // other normal gets true; unlike in SelectWalls, the ends are not
                            // swapped here.
                            if (arc.Normal.IsAlmostEqualTo(-XYZ.BasisZ, 0.0001))
                            {
                                bugleflag = false;
                            }
                            XYZ start = arc.get_EndPoint(0);
                            XYZ end = arc.get_EndPoint(1);
                            double bugel = Geometry.GetBulge(start, end, arc.Center, bugleflag);
                            curEdge = new CydaRio.ColumnModule.DataDefine.Edge(start, end, bugel);
                        }
                        else
                        {
                            // Curves that are neither a Line nor an Arc are left out of the loop.
                            continue;
                        }
                        edgesList.Add(curEdge);
                    }
                    SectionLoop sectionLoop = new SectionLoop(edgesList);
                    outEdgeLoop.Add(sectionLoop);
                }

                // One call adds exactly one family with one type named type1, and its template and
                // symbol share the same region.
                SectionRegion region = new SectionRegion(outEdgeLoop);
                ColumnSymbol symbol = new ColumnSymbol("type1",region);
                List<ColumnSymbol> symbolList = new List<ColumnSymbol>();
                symbolList.Add(symbol);
                SectionTemplate template = new SectionTemplate(region);

                // An empty family name falls back to ColumnFamily; the element below must use the
                // same final name for GetFamilySymbolByName to find it.
                if (familyName.CompareTo("") == 0)
                {
                    familyName = "ColumnFamily";
                }
                ColumnFamily family = new ColumnFamily(familyName, symbolList, template);
                m_FamilyList.Add(family);

                //保存族的名称与类型
                XYZ position = new XYZ(center.U, center.V, 0);
                // The column goes back to the section centre in project coordinates at Z 0. The
                // stored height and bottom elevation are not read by CreateElements, which uses
                // levels and offsets instead.
                ColumnElement element = new ColumnElement(position, 0, Common.MMtoIntch(3500), 0, familyName, "type1");
                m_ElementList.Add(element);
            }
            catch (Exception ex)
            {
                // Any exception in the block, such as a null box when no line or arc was found,
                // ends in Failed with the exception text.
                message = ex.Message;
                return Result.Failed;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 创建族和族类型，但是不载入族文件
        /// </summary>
        private Result CreateFamiliesAndSymbols(ref List<string> familiyPathList, ref string message)
        {
            // Paths are collected in family order; the first design failure stops the loop and
            // returns its result and message.
            foreach (ColumnFamily family in m_FamilyList)
            {
                ColumnFamilyDesiger designer = new ColumnFamilyDesiger(m_Revit, family, null);
                string path = "";
                Result ret = designer.Design(ref path, ref message);
                if (ret != Result.Succeeded)
                {
                    return ret;
                }
                familiyPathList.Add(path);
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 载入族文件
        /// </summary>
        /// <param name="familiyPathList">文件路径集合</param>
        private Result LoadFamiliesFile(List<string> familiyPathList, ref string message)
        {
            Transaction transaction = null;
            // All loads share one transaction, so one failed load rolls back the families already
            // loaded by this call.
            transaction = new Transaction(m_Revit.Application.ActiveUIDocument.Document);
            transaction.Start("load families");
            foreach (string path in familiyPathList)
            {
                if (!m_Revit.Application.ActiveUIDocument.Document.LoadFamily(path))
                {
                    transaction.RollBack();
                    message = "载入族文件失败";
                    return Result.Failed;
                }
            }
            transaction.Commit();
            return Result.Succeeded;
        }

        /// <summary>
        /// 创建元素
        /// </summary>
        private Result CreateElements(ref string message)
        {
            Transaction transaction = null;
            transaction = new Transaction(m_Revit.Application.ActiveUIDocument.Document);
            // All instances from this call share one transaction. After each placement the
            // document is searched for elements whose geometry intersects the new column,
            // excluding the column itself. A column, door or window among them shows a dialog,
            // rolls back every instance placed so far and returns Cancelled, while elements of
            // other categories are allowed.
            transaction.Start("create elements");
            foreach (ColumnElement ele in m_ElementList)
            {
                // The lookup uses the names stored in the element, so it relies on
                // LoadFamiliesFile having committed first.
                FamilySymbol symbol = GetFamilySymbolByName(ele.ColumnFamilyName, ele.ColumnSymbolName);
                FamilyInstance newInstance = CreateOneColumn(ele.Position, symbol, false);
                FilteredElementCollector collector = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);
                // Passing false makes this a plain intersects filter rather than its inverted
                // form.
                ElementIntersectsElementFilter filter = new ElementIntersectsElementFilter(newInstance, false);
                collector.WherePasses(filter);
                List<ElementId> curElementIds = new List<ElementId>();
                curElementIds.Add(newInstance.Id);
                collector.Excluding(curElementIds);
                foreach (Element elem in collector)
                {
                    if (elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Columns
                        || elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Doors
                        || elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Windows)
                    {
                        TaskDialog.Show("Error", "插入点已有其它不允许相交的设备存在！");
                        transaction.RollBack();
                        return Result.Cancelled;
                    }
                }
            }
            transaction.Commit();
            return Result.Succeeded;
        }

        /// <summary>
        /// 按照名称查找族类型
        /// </summary>
        /// <param name="familyName">族名称</param>
        /// <param name="symbolName">族类型名称</param>
        /// <returns>返回族类型</returns>
        private FamilySymbol GetFamilySymbolByName(string familyName, string symbolName)
        {
            FamilySymbol ret = null;
            FilteredElementCollector colector = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);
            //过滤出族
            IList<Element> fmList = colector.OfClass(typeof(Family)).ToElements();
            foreach (Element e in fmList)
            {
                Family family = e as Family;
                if (family != null)
                {
                    //族的类型是不是柱
                    Category category = family.FamilyCategory;
                    if (category != null && (int)BuiltInCategory.OST_Columns == category.Id.IntegerValue)
                    {
                        if (familyName.ToUpper().CompareTo(family.Name.ToUpper()) == 0)
                        {
                            FamilySymbolSet symbols = family.Symbols;
                            foreach (FamilySymbol symbol in symbols)
                            {
                                if (symbolName.ToUpper().CompareTo(symbol.Name.ToUpper()) == 0)
                                {
                                    return symbol;
                                }
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 创建结构柱
        /// </summary>
        /// <param name="locationPoint">位置点</param>
        /// <param name="columType">结构柱类型</param>
        /// <param name="isStructure">是否计入结构</param>
        /// <returns>返回创建后的实例对象</returns>
        private FamilyInstance CreateOneColumn(XYZ locationPoint, FamilySymbol columType, bool isStructure)
        {
            // CreateElements passes false, so columns are created as non-structural; the bottom
            // level is both the host level for NewFamilyInstance and the base level parameter
            // below.
            StructuralType stype = StructuralType.NonStructural;
            if (isStructure)
            {
                stype = StructuralType.Column;
            }
            FamilyInstance instance = m_Revit.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(
                                                locationPoint,
                                                columType,
                                                m_BottomLevel,
                                                stype);
            //设置柱样式
            Parameter paraColumnType = instance.get_Parameter(BuiltInParameter.SLANTED_COLUMN_TYPE_PARAM);
            if (paraColumnType != null)
            {
                // The slanted-column parameter receives the enum member's name as text.
                paraColumnType.Set(SlantedOrVerticalColumnType.CT_EndPoint.ToString());
            }
            //设置相应参数
            if (instance != null)
            {
                // Levels are written only when both the parameter and the level exist, while the
                // two offsets are written whenever their parameter exists, including a value of 0.
                Parameter paraBaseLevel = instance.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
                if (paraBaseLevel != null && m_BottomLevel != null)
                {
                    paraBaseLevel.Set(m_BottomLevel.Id);
                }
                Parameter paraTopLevel = instance.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
                if (paraTopLevel != null && m_TopLevel != null)
                {
                    paraTopLevel.Set(m_TopLevel.Id);
                }
                Parameter paraTopOffset = instance.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);
                if (paraTopOffset != null)
                {
                    paraTopOffset.Set(m_TopOffset);
                }
                Parameter paraBaseOffset = instance.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);
                if (paraBaseOffset != null)
                {
                    paraBaseOffset.Set(m_BottomOffset);
                }
            }
            return instance;
        }

        /// <summary>
        /// 转移弧线
        /// </summary>
        /// <param name="arc">弧线</param>
        /// <param name="transform">矩阵</param>
        /// <returns>转换后的弧线</returns>
        private Arc TranslateArc(Arc arc, Transform transform)
        {
            // Ends and centre are moved by the transform, and the arc is rebuilt from three
            // points: start, end and a mid point from Geometry.CalculatMidPoint on the given
            // normal. A chord of Common.MMtoIntch(1) or less, or a NewArc failure, returns null.
            XYZ start = arc.get_EndPoint(0);
            XYZ end = arc.get_EndPoint(1);
            XYZ center = arc.Center;
            XYZ normal = arc.Normal;
            start = Geometry.TransformPoint(start, transform);
            end = Geometry.TransformPoint(end, transform);
            center = Geometry.TransformPoint(center, transform);
            XYZ midPoint = Geometry.CalculatMidPoint(start, end, center, normal);
            if (Geometry.Lessthan_Or_Equal((end - start).GetLength(), Common.MMtoIntch(1)))
            {
                return null;
            }
            Arc newArc = null;
            try
            {
                newArc = m_Revit.Application.Application.Create.NewArc(start, end, midPoint);
            }
            catch (Exception)
            {
                return null;
            }
            return newArc;
        }

        /// <summary>
        /// 转移线段
        /// </summary>
        /// <param name="line">线</param>
        /// <param name="transform">矩阵</param>
        /// <returns>转换后的线</returns>
        private Line TranslateLine(Line line, Transform transform)
        {
            // Both ends are moved and flattened to Z 0; a moved segment whose length is
            // Common.MMtoIntch(1) or less, or a Line.get_Bound failure, returns null.
            XYZ start = line.get_EndPoint(0);
            XYZ end = line.get_EndPoint(1);
            start = Geometry.TransformPoint(start, transform);
            end = Geometry.TransformPoint(end, transform);
            if (Geometry.Lessthan_Or_Equal((end - start).GetLength(), Common.MMtoIntch(1)))
            {
                return null;
            }
            Line newLine = null;
            try
            {
                newLine = Line.get_Bound(new XYZ(start.X, start.Y, 0), new XYZ(end.X, end.Y, 0));
            }
            catch (Exception)
            {
                return null;
            }
            return newLine;
        }
    }
}
