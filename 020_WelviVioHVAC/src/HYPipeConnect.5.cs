using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using WelviVio.Revit;
using WelviVio.LIB;

namespace WelviVio.HVAC
{
    public partial class HYPipeConnect
    {
        // ..........首尾连水管时，判断接上的水管
        private Pipe CheckPipeEndPoint(HYPiping<Pipe> hyPipe, HYPiping<Pipe> hyPipe2, ref XYZ endPoint)
        {
            Pipe pipeResult = null;
            // Sums each pipe's distances from its two connectors to the end point. The sum equals
            // the pipe length when the point lies on the pipe and grows as the pipe lies farther
            // away. For example, with the end point at 0 and pieces 0–5 and 5–10, the sums are 5
            // and 15.
            double dOriginalLength = hyPipe.StartConnector.Origin.DistanceTo(endPoint) + hyPipe.EndConnector.Origin.DistanceTo(endPoint);
            double dExtendlength = hyPipe2.StartConnector.Origin.DistanceTo(endPoint) + hyPipe2.EndConnector.Origin.DistanceTo(endPoint);
            // hyPipe2 is kept only when hyPipe's sum is not larger by at least 0.0001. Otherwise
            // hyPipe, the piece lying farther from the end point, is returned. In the 0/5/10
            // example, 15 − 5 = 10, so hyPipe (5–10) is returned.
            if (dOriginalLength - dExtendlength < 0.0001)  // 未延长水管
            {
                pipeResult = hyPipe2.Piping;
                if (hyPipe2.StartConnector.Origin.DistanceTo(endPoint) > hyPipe2.EndConnector.Origin.DistanceTo(endPoint))
                {
                    // The end point moves to the nearer connector of the returned piece, the joint
                    // just created. In the example it becomes 5, so the next connection continues
                    // from there.
                    endPoint = hyPipe2.EndConnector.Origin;
                }
                else
                {
                    endPoint = hyPipe2.StartConnector.Origin;
                }
            }
            else
            {
                pipeResult = hyPipe.Piping;
                // Same rule for hyPipe: the end point moves to its nearer connector.
                if (hyPipe.StartConnector.Origin.DistanceTo(endPoint) > hyPipe.EndConnector.Origin.DistanceTo(endPoint))
                {
                    endPoint = hyPipe.EndConnector.Origin;
                }
                else
                {
                    endPoint = hyPipe.StartConnector.Origin;
                }
            }
            return pipeResult;
        }

        // ..........首尾连水管时，判断接上的水管
        private Pipe CheckPipeEndPoint(HYPiping<Pipe> hyPipe, ref XYZ endPoint)
        {
            Pipe pipeResult = null;
            pipeResult = hyPipe.Piping;
            // Strictly less, so on a tie the end connector is taken.
            if (hyPipe.StartConnector.Origin.DistanceTo(endPoint) < hyPipe.EndConnector.Origin.DistanceTo(endPoint)) // startPnt<endPnt
            {
                endPoint = hyPipe.StartConnector.Origin;
            }
            else
            {
                endPoint = hyPipe.EndConnector.Origin;
            }
            return pipeResult;
        }


        /// <summary>
        /// 采用首尾相连接方式批量穿插立管到水管
        /// </summary>
        /// <param name="pipe">当前选中管段</param>
        /// <param name="hSprinklers">连接立管1</param>
        /// <param name="hSprinklers2">连接立管2</param>
        /// <param name="endPoint">当前水管端头点，经过十字、端头连接时水管端头会发生变化</param>
        /// <returns>接入的水管</returns>
        public IList<Pipe> PipeConnectHSprinklersCross(ref Pipe pipe, FamilyInstance hSprinklers, FamilyInstance hSprinklers2, ref XYZ endPoint)
        {
            IList<Pipe> listPipe = new List<Pipe>();
            SubTransaction subTran = null;
            try
            {
                Document doc = pipe.Document;
                Connector connectorFirst = GetHSprinklersConnector(hSprinklers);
                Connector connectorSecond = GetHSprinklersConnector(hSprinklers2);
                subTran = new SubTransaction(doc);
                subTran.Start();

                // 获得立管1的起始点和终止点
                IList<XYZ> listOriginTerminalFirst = new List<XYZ>();
                // 获得立管2的起始点和终止点
                IList<XYZ> listOriginTerminalSecond = new List<XYZ>();
                // 获得立管1的中心线和管段中心线的交点
                listOriginTerminalFirst.Add(connectorFirst.Origin);
                listOriginTerminalFirst.Add(GetConnectorDirectionPoint(connectorFirst));
                // 获得立管2的中心线和管段中心线的交点
                listOriginTerminalSecond.Add(connectorSecond.Origin);
                listOriginTerminalSecond.Add(GetConnectorDirectionPoint(connectorSecond));

                HYPiping<Pipe> hypipe = new HYPiping<Pipe>(pipe);

                // The riser direction line and the pipe line are made unbound before intersecting.
                // The axes usually meet only on their extensions, so bounded segments would give
                // no intersection.
                Line lineStandardFirst = Line.get_Bound(listOriginTerminalFirst[0], listOriginTerminalFirst[1]);
                Line lineStandardPipe = Line.get_Bound(hypipe.StartConnector.Origin, hypipe.EndConnector.Origin);
                Line lineStandardSecond = Line.get_Bound(listOriginTerminalSecond[0], listOriginTerminalSecond[1]);
                lineStandardFirst.MakeUnbound();
                lineStandardPipe.MakeUnbound();
                lineStandardSecond.MakeUnbound();

                // 计算水管和两个立管中心线的交点，水管和立管中心线一般情况下不会相交，一定要做延长
                XYZ ptIntersectionFirst = GetCurveIntersection(lineStandardFirst, lineStandardPipe);
                XYZ ptIntersectionSecond = GetCurveIntersection(lineStandardSecond, lineStandardPipe);

                // 如果计算后的两个点
                if (ptIntersectionFirst != null && ptIntersectionFirst.IsAlmostEqualTo(ptIntersectionSecond))
                {
                    Pipe pipeAdapter = doc.Create.NewPipe(ptIntersectionFirst, connectorFirst, hypipe.Piping.PipeType);
                    PipeSetParameter(connectorFirst, pipeAdapter);
                    Pipe pipeAdapter1 = doc.Create.NewPipe(ptIntersectionFirst, connectorSecond, hypipe.Piping.PipeType);
                    PipeSetParameter(connectorSecond, pipeAdapter1);

                    HYPiping<Pipe> hypipeAdapter = new HYPiping<Pipe>(pipeAdapter);
                    HYPiping<Pipe> hypipeAdapter1 = new HYPiping<Pipe>(pipeAdapter1);

                    // The pipe is split at the intersection. The cross then joins this pipe, the
                    // split-off piece [1] and the two adapter pipes.
                    IList<Pipe> listPipeSeparate = hypipe.Separate(ptIntersectionFirst);

                    // Regenerate so the split pieces and new pipes have updated connectors before
                    // they are looked up by position.
                    doc.Regenerate();
                    if (listPipeSeparate != null)
                    {
                        HYPiping<Pipe> hypipeAdapter3 = new HYPiping<Pipe>(listPipeSeparate[1]);
                        // Each connector is picked as the one at the intersection point. The four
                        // connectors meet there: the two pipe halves and the two riser adapters.
                        doc.Create.NewCrossFitting(hypipe.GetAppropriateConnector(ptIntersectionFirst), hypipeAdapter3.GetAppropriateConnector(ptIntersectionFirst), hypipeAdapter.GetAppropriateConnector(ptIntersectionFirst), hypipeAdapter1.GetAppropriateConnector(ptIntersectionFirst));

                        listPipe.Add(hypipeAdapter.Piping);
                        listPipe.Add(hypipeAdapter1.Piping);
                        pipe = CheckPipeEndPoint(hypipe, hypipeAdapter3, ref endPoint);  // 获得到底哪根管含有端头点
                    }
                    else
                    {
                        // A null result tells the caller the split did not happen. The already
                        // created adapter pipes are still committed.
                        listPipe = null;
                    }

                }
                else
                {
                    // The code later treats 1 as the value under which both risers can share a
                    // cross. Any other value leads to a tee on the unsplit pipe.
                    int iAngleFirst = 1, iAngleSecond = 1;

                    #region 判断角度

                    IList<XYZ> listPointResultFirst = GetPipeHSprinklersPoint(listOriginTerminalFirst[0], listOriginTerminalFirst[1], hypipe, ref iAngleFirst);
                    IList<XYZ> listPointResultSecond = GetPipeHSprinklersPoint(listOriginTerminalSecond[0], listOriginTerminalSecond[1], hypipe, ref iAngleSecond);
                    // The elbow route is used only when both risers project to the same point on
                    // the pipe (index 0). Each result list must hold the pipe point and the elbow
                    // point (index 1).
                    if (listPointResultFirst != null && listPointResultFirst.Count > 1 && listPointResultSecond != null && listPointResultSecond.Count > 1 && listPointResultFirst[0].IsAlmostEqualTo(listPointResultSecond[0]))
                    {
                        Pipe pipeAdapterFirst = doc.Create.NewPipe(listPointResultFirst[1], connectorFirst, hypipe.Piping.PipeType);
                        PipeSetParameter(connectorFirst, pipeAdapterFirst);
                        // Branch pipe from the point on the main pipe to the elbow point, typed
                        // and sized like the main pipe. The riser connector's parameters are then
                        // applied to it.
                        Pipe pipeElbow1 = HYRevitTools.NewPipe(hypipe.Piping, listPointResultFirst[0], listPointResultFirst[1]);
                        PipeSetParameter(connectorFirst, pipeElbow1);
                        Pipe pipeAdapterSecond = doc.Create.NewPipe(listPointResultSecond[1], connectorSecond, hypipe.Piping.PipeType);
                        PipeSetParameter(connectorSecond, pipeAdapterSecond);
                        Pipe pipeElbow2 = HYRevitTools.NewPipe(hypipe.Piping, listPointResultSecond[0], listPointResultSecond[1]);
                        PipeSetParameter(connectorSecond, pipeElbow2);
                        doc.Regenerate();

                        HYPiping<Pipe> hypipeAdapterFirst = new HYPiping<Pipe>(pipeAdapterFirst);
                        HYPiping<Pipe> hypipeElbow1 = new HYPiping<Pipe>(pipeElbow1);
                        HYPiping<Pipe> hypipeAdapterSecond = new HYPiping<Pipe>(pipeAdapterSecond);
                        HYPiping<Pipe> hypipeElbow2 = new HYPiping<Pipe>(pipeElbow2);

                        // An elbow joins each riser adapter to its branch at the elbow point [1].
                        doc.Create.NewElbowFitting(hypipeAdapterFirst.GetAppropriateConnector(listPointResultFirst[1]), hypipeElbow1.GetAppropriateConnector(listPointResultFirst[1]));
                        doc.Create.NewElbowFitting(hypipeAdapterSecond.GetAppropriateConnector(listPointResultSecond[1]), hypipeElbow2.GetAppropriateConnector(listPointResultSecond[1]));
                        // With both angle flags at 1, the main pipe is split and a cross is
                        // placed. Otherwise a tee is placed on the main pipe and it is not split.
                        if (iAngleFirst == 1 && iAngleSecond == 1)
                        {
                            IList<Pipe> listPipeSeparate = hypipe.Separate(listPointResultFirst[0]);
                            doc.Regenerate();
                            if (listPipeSeparate != null)
                            {
                                HYPiping<Pipe> hypipeSeparate = new HYPiping<Pipe>(listPipeSeparate[1]);
                                doc.Create.NewCrossFitting(hypipe.GetAppropriateConnector(listPointResultFirst[0]), hypipeSeparate.GetAppropriateConnector(listPointResultFirst[0]), hypipeElbow1.GetAppropriateConnector(listPointResultFirst[0]), hypipeElbow2.GetAppropriateConnector(listPointResultFirst[0]));

                                listPipe.Add(hypipeElbow1.Piping);
                                listPipe.Add(hypipeElbow2.Piping);
                                pipe = CheckPipeEndPoint(hypipe, hypipeSeparate, ref endPoint);
                            }
                            else
                            {
                                listPipe = null;
                            }
                        }
                        else
                        {
                            // Tee order: the two branch pipes first, the main pipe last. The main
                            // pipe stays whole, so its end point is only snapped to the nearer
                            // connector.
                            doc.Create.NewTeeFitting(hypipeElbow1.GetAppropriateConnector(listPointResultFirst[0]), hypipeElbow2.GetAppropriateConnector(listPointResultFirst[0]), hypipe.GetAppropriateConnector(listPointResultFirst[0]));
                            listPipe.Add(hypipeElbow1.Piping);
                            listPipe.Add(hypipeElbow2.Piping);
                            pipe = CheckPipeEndPoint(hypipe, ref endPoint);
                        }
                    }

                    #endregion
                }
                // Commit only on the full path. Any exception skips it, and the finally block then
                // rolls back everything created here.
                subTran.Commit();
                return listPipe;

            }
            catch (Exception)
            {
                listPipe = null;
                // Any failure is reported as a null list, the same as a failed split.
                return listPipe;
            }
            finally
            {
                if (subTran != null)
                {
                    TransactionStatus transStatus = subTran.GetStatus();
                    // Rolls back every sub-transaction left uncommitted, whether an exception
                    // occurred or a branch left it open.
                    if (transStatus != TransactionStatus.Committed)
                        subTran.RollBack();
                }
            }
        }

        // ..........判断水管连接立管水平，返回一个管
        private Pipe CheckPipeLength(Pipe pipe, IList<Element> listTermianl)
        {
            Pipe pipeResult = null;
            HYPiping<Pipe> hypipe = new HYPiping<Pipe>(pipe);
            List<XYZ> listProjectPoint = new List<XYZ>();
            List<XYZ> listPointOutOfLine = new List<XYZ>();
            List<XYZ> listPipeOutPointFromDuct = new List<XYZ>();
            foreach (Element elem in listTermianl)
            {
                XYZ point = HYRevitTools.GetLoctaionPoint(elem);
                // GetProject and GetLineProject give two projections of each terminal onto the
                // pipe. Where they differ, the terminal projects beyond the pipe's ends.
                listProjectPoint.Add(hypipe.GetProject(point));
                listPointOutOfLine.Add(hypipe.GetLineProject(point));
            }
            bool bLabel = false;
            foreach (XYZ ptLine in listPointOutOfLine)
            {
                bLabel = false;
                foreach (XYZ ptProject in listProjectPoint)
                {
                    // A line projection matching any of the projection points counts as lying
                    // within the pipe and is not used for extension.
                    if (ptProject.IsAlmostEqualTo(ptLine))
                    {
                        bLabel = true;
                    }
                }
                if (!bLabel)
                {
                    listPipeOutPointFromDuct.Add(ptLine);
                }
            }
            if (listPipeOutPointFromDuct.Count > 0)
            {
                XYZ startPoint = hypipe.StartConnector.Origin;
                XYZ endPoint = hypipe.EndConnector.Origin;
                XYZ vector = (endPoint - startPoint).Normalize();
                foreach (XYZ ptOut in listPipeOutPointFromDuct)
                {
                    // Each outside point extends the pipe end it is closer to.
                    if (startPoint.DistanceTo(ptOut) < endPoint.DistanceTo(ptOut))
                    {
                        // 采用向量进行判断，防止，投影点在外边线上
                        XYZ ptOutVector = (startPoint - ptOut).Normalize();
                        // The extension is made only if the step from the point to the start runs
                        // along the pipe direction, that is, the point really lies before the
                        // start. This keeps the pipe from being shortened.
                        if (ptOutVector.IsAlmostEqualTo(vector))
                        {
                            startPoint = ptOut;
                        }
                    }
                    else
                    {
                        XYZ ptOutVector = (ptOut - endPoint).Normalize();
                        if (ptOutVector.IsAlmostEqualTo(vector))
                        {
                            endPoint = ptOut;
                        }
                    }
                }
                // The pipe is rebuilt between the possibly moved ends. With no outside points it
                // is returned unchanged.
                pipeResult = hypipe.Extend(startPoint, endPoint);
            }
            else
                pipeResult = pipe;
            return pipeResult;
        }

        // ..........批量连接水管和立管
        public bool PipeConnectHSprinklersByRectangle(Pipe pipe, IList<Element> listSprinklers, int connectType)
        {
            // Null input is reported as success and does nothing.
            if (pipe == null || listSprinklers == null)
                return true;

            // Stored for the per-element connectors: 1 means tee, any other value means tap-off.
            pipeConnectType = connectType;  // 构件和水管的连接方式

            bool bInit = false;
            IList<AutoConnectParameter> listParam1 = null;
            IList<AutoConnectParameter> listParam2 = null;

            try
            {
                Document doc = pipe.Document;
                // The pipe is first extended so every sprinkler projects onto it. Later alignment
                // and splitting rely on that.
                pipe = CheckPipeLength(pipe, listSprinklers); //.................. 判断水管水平或者垂直，返回一个管

                ConnectHelper ch = new ConnectHelper();
                listParam1 = ch.InitHYElement(pipe, listSprinklers);

                IList<Connector> listConnector = new List<Connector>();
                listConnector = ch.GetPipeConnectorEnd(pipe);
                XYZ pnt1, pnt2;
                pnt1 = listConnector[0].Origin;
                pnt2 = listConnector[1].Origin;
                // 批量连接立管
                listParam2 = ch.PositionAssign(ch.OrderByDistanceOfEnd(pnt1, pnt2, listParam1), pnt1, pnt2);
                IList<AutoConnectParameter> listDuctConnect = new List<AutoConnectParameter>();
                int iIndexSprinklers = 1;
                // Each outer pass collects the run of entries whose IndexOfDuct equals the current
                // group number, starting at 1. i is then set to j−1, so after i++ the next pass
                // starts at the first entry of the next group.
                for (int i = 0, j = 0; i < listParam2.Count; i++)
                {
                    for (j = i; j < listParam2.Count; j++)
                    {
                        if (listParam2[j].IndexOfDuct == iIndexSprinklers)
                        {
                            listDuctConnect.Add(listParam2[j]);
                        }
                        else
                        {
                            i = j - 1;
                            break;
                        }
                    }
                    // When the run reached the end of the list without a break, this still moves i
                    // past it, so the outer loop ends.
                    if (i != j - 1)
                        i = j - 1;
                    if (listDuctConnect.Count > 0)
                    {
                        // Several elements in one group are aligned together only if they are not
                        // already aligned.
                        if (listDuctConnect.Count > 1)
                        {
                            if (!ch.IsElementAlign(listDuctConnect))
                            {
                                List<Element> listElem = new List<Element>();
                                foreach (AutoConnectParameter param in listDuctConnect)
                                {
                                    listElem.Add(doc.GetElementById(param.ElementId));
                                }
                                ch.AlignElement(pnt1, pnt2, listElem);
                            }
                        }
                        else if (listDuctConnect[0].PositionFlag == 3 && listDuctConnect[0].VectorToDuct.GetLength() < 0.33)  // 处于立管投影线上
                        {
                            ch.AlignElement(pnt1, pnt2, doc.GetElementById(listDuctConnect[0].ElementId));
                            listDuctConnect[0].PositionFlag = 1;
                        }
                        else if (listDuctConnect[0].PositionFlag == 1 && listDuctConnect[0].VectorToDuct.GetLength() > 0.0001)
                        {
                            ch.AlignElement(pnt1, pnt2, doc.GetElementById(listDuctConnect[0].ElementId));
                        }
                        else if (listDuctConnect[0].PositionFlag == 2)
                        {
                            ch.AlignElement(pnt1, pnt2, doc.GetElementById(listDuctConnect[0].ElementId));
                        }
                        #region 排列后进行分析

                        if (listDuctConnect[0].PositionFlag == 2)
                        {
                            ConnectPipeSprinklersLoop2(doc, ref pipe, listDuctConnect);
                        }
                        else if (listDuctConnect[0].PositionFlag == 1)
                        {
                            // pnt1 is replaced by the end point returned from the connection, so
                            // the next group continues from the last joint rather than the
                            // original pipe end.
                            pnt1 = ConnectPipeSprinklersLoop1(doc, ref pipe, listDuctConnect, pnt1);
                        }
                        else if (listDuctConnect[0].PositionFlag == 3)
                        {
                            // Flag-3 elements are reordered by their vector to the pipe before
                            // being paired across the pipe.
                            IList<AutoConnectParameter> listOrder = ch.OrderByOfVector(listDuctConnect);
                            pnt1 = ConnectPipeSprinklersLoop3(doc, ref pipe, listOrder, pnt1);
                        }

                        #endregion
                    }
                    doc.Regenerate();
                    listDuctConnect.Clear();
                    // The group number advances every pass, even when a pass collected nothing.
                    iIndexSprinklers++;
                    // True once any pass completes. An empty list gives false, and any exception
                    // also gives false without rolling back earlier groups.
                    bInit = true;
                }
            }
            catch (Exception)
            {
                bInit = false;
            }
            return bInit;
        }

        // ..........放置二通，立管连接水管弯头连接
        private void ConnectPipeSprinklersLoop2(Document doc, ref Pipe pipe, IList<AutoConnectParameter> listParam)
        {
            foreach (AutoConnectParameter param in listParam)
            {
                PipeConnectHSprinklersElbow(ref pipe, doc.GetElementById(param.ElementId) as FamilyInstance);
                PipeConnectHSprinklersElbow(ref pipe, doc.GetElementById(param.ElementId) as FamilyInstance);
            }
        }

        // ...........位置关系1，立管连接水管二通
        private XYZ ConnectPipeSprinklersLoop1(Document doc, ref Pipe pipe, IList<AutoConnectParameter> listParam, XYZ endPoint)
        {
            // Local copies are threaded through the loop. Each connection's resulting pipe and end
            // point become the input of the next element, and the caller sees only the final pair.
            Pipe pipeTemp = pipe;
            XYZ endPointTemp = endPoint;
            foreach (AutoConnectParameter param in listParam)
            {
                XYZ endPointTime = endPointTemp;
                Pipe pipeTime = pipeTemp;
                if (pipeConnectType == 1)
                {
                    PipeConnectHSprinklersTee(ref pipeTime, doc.GetElementById(param.ElementId) as FamilyInstance, ref endPointTime);
                }
                else
                {
                    // A tap-off leaves the pipe and end point as they were, so the following
                    // elements connect to the same pipe.
                    PipeConnectHSprinklersTakeOff(pipeTime, doc.GetElementById(param.ElementId) as FamilyInstance);
                }
                endPointTemp = endPointTime;
                pipeTemp = pipeTime;
            }

            pipe = pipeTemp;
            return endPointTemp;
        }

        // ..........位置关系3，立管连接水管四通
        private XYZ ConnectPipeSprinklersLoop3(Document doc, ref Pipe pipe, IList<AutoConnectParameter> listParam, XYZ endPoint)
        {
            Pipe pipeTemp = pipe;
            XYZ endPointTemp = endPoint;
            int iIndexRecord = 0;//..记录新距离位置
            // Finds the last entry sharing the first entry's IndexOfElement, which is the element
            // on the opposite side paired with the first.
            for (int i = 0; i < listParam.Count; i++)
            {
                if (listParam[0].IndexOfElement == listParam[i].IndexOfElement)
                {
                    iIndexRecord = i;
                }
            }
            if (iIndexRecord != 0)
            {
                // The paired elements get one cross. listPipeResult holds the two riser-side
                // pipes, which the remaining elements on each side then connect to.
                IList<Pipe> listPipeResult = PipeConnectHSprinklersCross(ref pipeTemp, doc.GetElementById(listParam[0].ElementId) as FamilyInstance, doc.GetElementById(listParam[iIndexRecord].ElementId) as FamilyInstance, ref endPointTemp);
                ConnectHelper ch = new ConnectHelper();
                IList<AutoConnectParameter> listParamTime = new List<AutoConnectParameter>();
                Pipe pipe1 = listPipeResult[0];
                Pipe pipe2 = listPipeResult[1];
                // Elements lie both between the pair (from index 1) and after it (from
                // iIndexRecord + 1).
                if (iIndexRecord > 1)
                {
                    // Decides which of the two new pipes the element at index 1 projects onto,
                    // within 0.0001. The two side lists are assigned to pipe1 and pipe2
                    // accordingly.
                    XYZ pOut = ch.GetProjectOnPipe(listPipeResult[0], doc.GetElementById(listParam[1].ElementId), 0.0001);
                    if (pOut != null)
                    {
                        listParamTime = GetElementOutFirst(doc, listParam, 1);
                        // The chain starts from the end of that pipe nearest the first paired
                        // element's location.
                        ConnectPipeSprinklersLoop1(doc, ref pipe1, listParamTime, GetEndPointOfPipe(listPipeResult[0], listParam[0].LocationPoint.Point));

                        listParamTime = GetElementOutFirst(doc, listParam, iIndexRecord + 1);
                        ConnectPipeSprinklersLoop1(doc, ref pipe2, listParamTime, GetEndPointOfPipe(listPipeResult[1], listParam[iIndexRecord].LocationPoint.Point));
                    }
                    else
                    {
                        listParamTime = GetElementOutFirst(doc, listParam, 1);
                        ConnectPipeSprinklersLoop1(doc, ref pipe2, listParamTime, GetEndPointOfPipe(listPipeResult[1], listParam[0].LocationPoint.Point));

                        listParamTime = GetElementOutFirst(doc, listParam, iIndexRecord + 1);
                        ConnectPipeSprinklersLoop1(doc, ref pipe1, listParamTime, GetEndPointOfPipe(listPipeResult[0], listParam[iIndexRecord].LocationPoint.Point));
                    }
                }
                else if (iIndexRecord + 1 < listParam.Count)
                {
                    XYZ pOut = ch.GetProjectOnPipe(listPipeResult[0], doc.GetElementById(listParam[iIndexRecord + 1].ElementId), 0.0001);
                    if (pOut != null)
                    {
                        listParamTime = GetElementOutFirst(doc, listParam, iIndexRecord + 1);
                        ConnectPipeSprinklersLoop1(doc, ref pipe1, listParamTime, GetEndPointOfPipe(listPipeResult[0], listParam[iIndexRecord].LocationPoint.Point));
                    }
                    else
                    {
                        listParamTime = GetElementOutFirst(doc, listParam, iIndexRecord + 1);
                        ConnectPipeSprinklersLoop1(doc, ref pipe2, listParamTime, GetEndPointOfPipe(listPipeResult[1], listParam[iIndexRecord].LocationPoint.Point));
                    }
                }
            }
            else if (iIndexRecord == 0)
            {
                // With no opposite partner, the first element gets a single tee or tap-off. The
                // rest are chained onto the pipe that call returns.
                ConnectHelper ch = new ConnectHelper();
                Pipe pipeTime = null;
                if (pipeConnectType == 1)
                {
                    pipeTime = PipeConnectHSprinklersTee(ref pipeTemp, doc.GetElementById(listParam[0].ElementId) as FamilyInstance, ref endPointTemp);
                }
                else
                {
                    pipeTime = PipeConnectHSprinklersTakeOff(pipeTemp, doc.GetElementById(listParam[0].ElementId) as FamilyInstance, true);
                }

                IList<AutoConnectParameter> listParamTime = new List<AutoConnectParameter>();
                listParamTime = GetElementOutFirst(doc, listParam, iIndexRecord + 1);
                ConnectPipeSprinklersLoop1(doc, ref pipeTime, listParamTime, GetEndPointOfPipe(pipeTime, listParam[iIndexRecord].LocationPoint.Point));
            }
            pipe = pipeTemp;
            return endPointTemp;
        }


        // ..........获得水管离某一点的最近端点，出水管的时候输入的点
        private XYZ GetEndPointOfPipe(Pipe pipe, XYZ point)
        {
            XYZ endPoint = new XYZ();
            ConnectHelper ch = new ConnectHelper();
            IList<Connector> listEnd = ch.GetPipeConnectorEnd(pipe);
            // On a tie the first connector is returned.
            if (listEnd[0].Origin.DistanceTo(point) > listEnd[1].Origin.DistanceTo(point))
            {
                endPoint = listEnd[1].Origin;
            }
            else
            {
                endPoint = listEnd[0].Origin;
            }
            return endPoint;
        }

        // ..........获得从下标N开始的对象，指向外侧的数据列表,不包括立管，从下标N开始
        private IList<AutoConnectParameter> GetElementOutFirst(Document doc, IList<AutoConnectParameter> listElem, int iPosition)
        {
            IList<AutoConnectParameter> listResultOutFirst = new List<AutoConnectParameter>();
            // Collects entries from iPosition until the first one whose IndexOfElement is 1 or
            // less. That entry starts another pairing run and is not included. A start at or past
            // the end gives an empty list.
            for (int i = iPosition; i < listElem.Count; i++)
            {
                if (i < listElem.Count)
                {
                    if (listElem[i].IndexOfElement <= 1)
                    {
                        break;
                    }
                    else
                    {
                        listResultOutFirst.Add(listElem[i]);
                    }
                }
            }
            return listResultOutFirst;
        }



        public bool NewBeatchPipeEquipment(IList<FamilyInstance> familyInstances, IList<Pipe> pipes)
        {
            bool bResult = false;
            IList<HYPiping<Pipe>> hypipes = new List<HYPiping<Pipe>>();
            List<HYLine> listLine = new List<HYLine>();
            List<XYZ> listPtFamilyInstanceDuct = new List<XYZ>();
            foreach (Pipe pipe in pipes)
            {
                HYPiping<Pipe> hypipe = new HYPiping<Pipe>(pipe);
                hypipes.Add(hypipe);
            }
            #region ..........批量水系统设备加水管

            // Only the first pipe becomes the standard. The loop breaks after its first pass, and
            // the other pipes are checked against it.
            HYPiping<Pipe> hypipeStandard = null;  //................... pipes第1根管为标准管
            // 起点和终点的方向向量
            XYZ ptStartDirection = new XYZ();
            XYZ ptEndDirection = new XYZ();
            foreach (HYPiping<Pipe> pipe in hypipes)
            {
                hypipeStandard = pipe;
                ptStartDirection = pipe.StartConnector.Origin;
                ptEndDirection = pipe.EndConnector.Origin;

                //判断选择的管都是平行的
                foreach (HYPiping<Pipe> child in hypipes)
                {
                    // Throws out of this method when any pipe is not parallel to the standard
                    // pipe. Nothing is connected yet.
                    if (!pipe.IsParallel(child.Piping))
                        throw new Exception("多个设备批量连接时，所有水管须平行");

                    HYLine line = new HYLine(child.StartConnector.Origin, child.EndConnector.Origin);
                    listLine.Add(line);
                    // 获得偏移管始端还是末端
                    if (!child.StartConnector.Connector.CoordinateSystem.BasisZ.IsAlmostEqualTo(pipe.StartConnector.Connector.CoordinateSystem.BasisZ))
                    {
                        listPtFamilyInstanceDuct.Add(child.StartConnector.Origin);
                    }
                    else
                    {
                        listPtFamilyInstanceDuct.Add(child.EndConnector.Origin);
                    }
                }
                break;  // 用Pipe选取的第一根管作为标准管
            }

            // 1 首先对设备进行排序
            IList<EquipmentCoilDouble> listDouble = new List<EquipmentCoilDouble>();
            // 连接设备
            EquipmentCoilDouble fiDouble;
            {
                // 根据标准管，对设备进行连接
                for (int i = 0; i < familyInstances.Count - 1; i++)
                {
                    bool bIn = false;
                    for (int j = i + 1; j < familyInstances.Count; j++)
                    {
                        if (IsAlignEquipment(familyInstances[i], familyInstances[j], hypipeStandard))//单个连接
                        {
                            fiDouble = new EquipmentCoilDouble(familyInstances[i], familyInstances[j], true, PointToFiDistance(familyInstances[i], hypipeStandard));
                            listDouble.Add(fiDouble);
                            bIn = true;
                            break;
                        }
                    }
                    if (!bIn && !IsExistInEquipmentDouble(listDouble, familyInstances[i]))
                    {
                        fiDouble = new EquipmentCoilDouble(familyInstances[i], null, false, PointToFiDistance(familyInstances[i], hypipeStandard));
                        listDouble.Add(fiDouble);
                    }
                    if (!bIn && i == familyInstances.Count - 2 && !IsExistInEquipmentDouble(listDouble, familyInstances[i + 1]))
                    {
                        fiDouble = new EquipmentCoilDouble(familyInstances[i + 1], null, false, PointToFiDistance(familyInstances[i + 1], hypipeStandard));
                        listDouble.Add(fiDouble);
                    }
                }
                //↓按照距离进行排序
                listDouble = listDouble.OrderBy(c => c.Position).ToList();
                foreach (EquipmentCoilDouble oldDouble in listDouble)
                {
                    if (oldDouble.IsDouble)
                    {
                        // Wrappers are rebuilt from the current pipes, because earlier connections
                        // replaced the pipe elements.
                        hypipes.Clear();
                        foreach (Pipe pipe in pipes)
                        {
                            hypipes.Add(new HYPiping<Pipe>(pipe));
                        }
                        IList<HYPiping<Pipe>> listPipeResult = EquipmentConnect(oldDouble, hypipes);
                        PipesConnect(listPipeResult, (oldDouble.ElemFirst as Element).Document, ref pipes);
                    }
                    else
                    {
                        // Single instances use the one-device overload, which updates pipes by
                        // reference.
                        NewBeatchPipeEquipment(oldDouble.ElemFirst as FamilyInstance, ref pipes, 1);
                    }

                    // 重新计算水管偏移的距离
                    IList<Pipe> pipTimes = new List<Pipe>();
                    // 管上侧管以相同的距离生成，双设备的时候为母管

                    foreach (HYLine lineTime in listLine)
                    {
                        foreach (Pipe pipe in pipes)
                        {
                            bool bLabel = false;
                            HYPiping<Pipe> hypipeTime = new HYPiping<Pipe>(pipe);

                            // After each connection the pipes to continue with are looked up
                            // again. For each original line, the first pipe lying on it that
                            // touches one of the recorded ends is taken.
                            if (lineTime.IsLineOnLine(hypipeTime.GetLocationCurve() as Line)) // 选中的管，是否在offsetPipe的旁边
                            {
                                foreach (XYZ pnt in listPtFamilyInstanceDuct) // 这跟管是否在偏移管的旁边
                                {
                                    if (pnt.IsAlmostEqualTo(hypipeTime.StartConnector.Origin) || pnt.IsAlmostEqualTo(hypipeTime.EndConnector.Origin))
                                    {
                                        pipTimes.Add(pipe);
                                        bLabel = true;
                                        break;
                                    }
                                }
                                if (bLabel)
                                    break;
                            }
                        }
                    }
                    // 但母管连水管和设备，不偏移的时候，连一根
                    if (pipTimes.Count == listLine.Count)
                    {
                        pipes = pipTimes;
                    }
                    bResult = true;
                }
            }

            #endregion
            return bResult;
        }


        private bool IsExistInEquipmentDouble(IList<EquipmentCoilDouble> fiDoubleList, FamilyInstance fi)
        {
            bool bIs = false;
            foreach (EquipmentCoilDouble fiDouble in fiDoubleList)
            {
                // Matches by element Id against either member of each pair. The loop does not stop
                // at the first match.
                if (fiDouble.ElemFirst != null && fi.Id == (fiDouble.ElemFirst as FamilyInstance).Id)
                {
                    bIs = true;
                }
                else if (fiDouble.ElemSecond != null && fi.Id == (fiDouble.ElemSecond as FamilyInstance).Id)
                {
                    bIs = true;
                }
            }
            return bIs;
        }
    }
}
