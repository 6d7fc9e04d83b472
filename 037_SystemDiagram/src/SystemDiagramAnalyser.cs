/*
 * Turns a selection of Revit elements into a PipingSystemInfo of nodes joined by pipe segments for
 * an axonometric system diagram. Analyse sorts the selection into pipes and family instances, and
 * InitializSystem builds one node per connected family instance and one per open pipe end. Adjust
 * then runs three passes in a fixed order: repair transition-piece and fitting nodes in model
 * coordinates, scale, shift and rotate to the axonometric angle, and then mark where pipes cross
 * in plan. Analyse stores the angle and scale in fields, and TransformToShaftSide reads them
 * later, so they hold the values of the latest call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;

using SystemDiagram.TypeDefinition;
using SystemDiagram.Utils;

namespace SystemDiagram
{
    /// <summary>
    /// 系统图分析类，用于把框选的构建处理为构建链表
    /// </summary>
    public class SystemDiagramAnalyser
    {
        /// <summary>
        /// Gives access to the active document and view; AdjustAloneTransitionPiece uses it to read
        /// element geometry.
        /// </summary>
        private ExternalCommandData m_Revit;
        /// <summary>
        /// Axonometric angle passed to PipingSystemInfo.TransformShaftSide; overwritten on every
        /// Analyse call.
        /// </summary>
        private double m_Angle;
        /// <summary>
        /// Per-axis scale factors; TransformToShaftSide reads X, Y and Z separately.
        /// </summary>
        private XYZ m_Scale;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cmdData"></param>
        public SystemDiagramAnalyser(ExternalCommandData cmdData)
        {
            // The defaults (45 and unit scale) only matter until Analyse replaces them with its
            // arguments.
            m_Revit = cmdData;
            m_Angle = 45.0;
            m_Scale = new XYZ(1, 1, 1);
        }

        /// <summary>
        /// 分析构件
        /// </summary>
        /// <param name="elementSet">vector构件</param>
        /// <returns>构件链表</returns>
        public PipingSystemInfo Analyse(string sysName, ElementSet elementSet, double angle, double xScale, double yScale, double zScale)
        {
            m_Angle = angle;
            m_Scale = new XYZ(xScale, yScale, zScale);

            // The comparison is on the exact runtime type, so subclasses of Pipe or FamilyInstance
            // and all other elements are ignored.
            List<Pipe> pipeList = new List<Pipe>();
            List<FamilyInstance> familyInstanceList = new List<FamilyInstance>();
            foreach (Element curEle in elementSet)
            {
                if (curEle.GetType() == typeof(Pipe))
                {
                    pipeList.Add(curEle as Pipe);
                }
                else if (curEle.GetType() == typeof(FamilyInstance))
                {
                    familyInstanceList.Add(curEle as FamilyInstance);
                }
            }

            
            // Nodes are built from the raw selection before any adjustment.
            List<Node> nodeList = InitializSystem(pipeList, familyInstanceList);
            PipingSystemInfo pipingSysInfo = new PipingSystemInfo(sysName, nodeList);

            // A system that reports IsNull is returned as built, with none of the adjustment
            // passes applied.
            if (pipingSysInfo.IsNull)
            {
                return pipingSysInfo;
            }
            
            Adjust(ref pipingSysInfo);

            return pipingSysInfo;
        }
        #region 调整
        /// <summary>
        /// 调整模型连接关系，修正（增减）节点和管段的关系
        /// </summary>
        /// <param name="pipingSysInfo"></param>
        private void Adjust(ref PipingSystemInfo pipingSysInfo)
        {
            // Order matters: the 500 mm search in AdjustNode measures model distances, so it has
            // to run before TransformToShaftSide scales the positions, and DisposeCoverPipes looks
            // for crossings on the transformed coordinates.
            AdjustNode(ref pipingSysInfo);              // 调整不合理的节点
            TransformToShaftSide(ref pipingSysInfo);    // 将系统转换到轴测图方向
            DisposeCoverPipes(ref pipingSysInfo);       // 处理在俯视情况下覆盖的管段
        }

        /// <summary>
        /// 调整不合理的节点
        /// </summary>
        /// <param name="pipingSysInfo"></param>
        private void AdjustNode(ref PipingSystemInfo pipingSysInfo)
        {
            List<Node> nodeList = pipingSysInfo.NodeList;
            List<Node> transitionPieceNodeList = new List<Node>();
            List<Node> pipefittingNodeList = new List<Node>();
            List<Node> pipeaccessoryNodeList = new List<Node>();
            List<Node> pipesprinklerNodeList = new List<Node>();
            List<Node> plumbingFixturesNodeList = new List<Node>();
            List<Node> mechanicalEquipmentNodeList = new List<Node>();
            // Transition pieces go into both lists so that the ones that survive
            // AdjustTransitionPiece also get their pipe ends snapped in AdjustPipefitting.
            for (int index = 0; index < nodeList.Count; index++)
            {
                Node tmpNode = nodeList[index];
                switch (tmpNode.TheNodeType)
                {
                    case Node.NodeType.NT_PIPEFITTING:
                        pipefittingNodeList.Add(tmpNode);
                        break;
                    case Node.NodeType.NT_PIPE_TRANSITION_PIECE:
                        transitionPieceNodeList.Add(tmpNode);
                        pipefittingNodeList.Add(tmpNode);
                        break;
                    case Node.NodeType.NT_PIPEACCESSORY:
                        pipeaccessoryNodeList.Add(tmpNode);
                        break;
                    case Node.NodeType.NT_SPRINKLERS:
                        pipesprinklerNodeList.Add(tmpNode);
                        break;
                    case Node.NodeType.NT_PLUMBING_FIXTURES:
                        plumbingFixturesNodeList.Add(tmpNode);
                        break;
                    case Node.NodeType.NT_MECHANICAL_EQUIPMENT:
                        mechanicalEquipmentNodeList.Add(tmpNode);
                        break;
                    default:
                        continue;
                }
            }

            // 调整transitionPiece, transitionPiece链接了四根管段中的三根，或者仅有两根管段相连
            AdjustTransitionPiece(transitionPieceNodeList, ref pipingSysInfo);
            // AdjustTransitionPiece removes merged or rebuilt nodes from its own list, so they are
            // also dropped here and are not snapped after leaving the system.
            pipefittingNodeList.RemoveAll(n => n.TheNodeType == Node.NodeType.NT_PIPE_TRANSITION_PIECE && !transitionPieceNodeList.Contains(n));

            // 调整pipefitting
            AdjustPipefitting(pipefittingNodeList, ref pipingSysInfo);
        }

        /// <summary>
        /// 调整transitionPiece, transitionPiece链接了四根管段中的三根，或者仅有两根管段相连
        /// </summary>
        /// <param name="pipingSysInfo"></param>
        private void AdjustTransitionPiece(List<Node> nodeList, ref PipingSystemInfo pipingSysInfo)
        {
            // After each RemoveAt the index steps back one so the next node is not skipped. A node
            // with one pipe hands that pipe to the nearest other node within 500 mm and is
            // deleted, and is kept if there is none. A node with no pipes is replaced by a pipe
            // drawn from its geometry, and nodes with two or more pipes are left unchanged.
            for (int index = 0; index < nodeList.Count; index++)
            {
                Node tmpNode = nodeList[index];
                List<PipeInfo> pipeList = tmpNode.PipeList;

                if (pipeList.Count == 1)
                {
                    Node nearNode = FindNearNode(tmpNode, pipingSysInfo.NodeList);
                    if (nearNode != null)
                    {
                        // 合并到pipefitting
                        nearNode.AddPipe(tmpNode.PipeList[0]);

                        // 删除TransitionPiece
                        pipingSysInfo.RomoveNode(nodeList[index]);
                        nodeList.RemoveAt(index);
                        index--;
                    }
                }
                else if (pipeList.Count == 0)
                {
                    // The node is removed before AdjustAloneTransitionPiece runs, so the point
                    // search there cannot return the node itself.
                    pipingSysInfo.RomoveNode(nodeList[index]);
                    AdjustAloneTransitionPiece(tmpNode, ref pipingSysInfo);
                    nodeList.RemoveAt(index);
                    index--;
                }
            }
        }

        /// <summary>
        /// 调整PipeFitting
        /// </summary>
        /// <param name="pipingSysInfo"></param>
        private void AdjustPipefitting(List<Node> nodeList, ref PipingSystemInfo pipingSysInfo)
        {
            // For each pipe, the end nearer the node position is moved onto that position. If both
            // ends are equally far, the end point is moved. Example: ends 0.1 and 3.0 from the
            // node move the start point.
            foreach (Node node in nodeList)
            {
                XYZ tmpPosition = node.Position;

                List<PipeInfo> pipeList = node.PipeList;

                // 修改管段端点至构件中心点
                for (int index = 0; index < pipeList.Count; index++)
                {
                    PipeInfo tmpPipe = pipeList[index];
                    double distanceStart = tmpPosition.DistanceTo(tmpPipe.CurStartPoint(tmpPosition));
                    double distanceEnd = tmpPosition.DistanceTo(tmpPipe.CurEndPoint(tmpPosition));
                    if (Utils.Geometry.LessThan(distanceStart, distanceEnd))
                    {
                        tmpPipe.SetCurStartPoint(tmpPosition, tmpPosition);
                    }
                    else
                    {
                        tmpPipe.SetCurEndPoint(tmpPosition, tmpPosition);
                    }
                }
            }
        }

        /// <summary>
        /// 调整AloneTransitionPiece
        /// </summary>
        /// <param name="node"></param>
        private void AdjustAloneTransitionPiece(Node node, ref PipingSystemInfo pipingSysInfo)
        {
            // If the component id does not resolve to a FamilyInstance in the active document,
            // nothing is rebuilt and the node stays removed.
            FamilyInstance transitionPiece = m_Revit.Application.ActiveUIDocument.Document.GetElement(node.ComponentId) as FamilyInstance;
            if (transitionPiece == null)
            {
                return;
            }

            // The geometry is read as it appears in the active view.
            Options options = m_Revit.Application.Application.Create.NewGeometryOptions();
            options.ComputeReferences = true;
            options.View = m_Revit.Application.ActiveUIDocument.ActiveView;
            GeometryElement geomElem = transitionPiece.get_Geometry(options);

            GeometryObjectArray geomObjArr = Assist.RevitVersionFuncs.GetGeometryObjectArray(geomElem);

            Line line = null;
            // Searches for a Line among the top-level objects and inside each GeometryInstance's
            // instance geometry. The break inside the inner foreach only leaves that loop, so the
            // scan goes on to later objects.
            for (int i = 0; i < geomObjArr.Size; i++)
            {
                GeometryObject geomObj = geomObjArr[i];
                if (geomObj is GeometryInstance)
                {
                    GeometryInstance geomInst = geomObj as GeometryInstance;
                    GeometryObjectArray geomArr = Assist.RevitVersionFuncs.GetGeometryObjectArray(geomInst.GetInstanceGeometry());
                    foreach (object geomo in geomArr)
                    {
                        if (geomo is Line)
                        {
                            line = geomo as Line;
                            break;
                        }
                    }
                }
                else if (geomObj is Line)
                {
                    line = geomObj as Line;
                    break;
                }
            }

            // With no line found, the removed node is not replaced by anything.
            if (line == null)
            {
                return;
            }
            // Diameter and both elevations start at 0 and are filled in from the nodes found at
            // each end.
            PipeInfo pipeInfo = new PipeInfo(node.ComponentId, line.get_EndPoint(0), line.get_EndPoint(1), 0, 0, 0);

            int maxDiameter = 0;

            // Each end attaches to the nearest node within 500 mm, and the pipe takes its end
            // elevation from that node's Z.
            Node startNode = FindNearNode(pipeInfo.StartPoint, pipingSysInfo.NodeList);
            if (startNode != null)
            {
                if (startNode.PipeList.Count > 0)
                {
                    PipeInfo pipe = startNode.PipeList[0];
                    // The diameter becomes the larger of the first pipe diameters at the two ends.
                    // Example: 50 at the start and 80 at the end gives 80. If neither end finds a
                    // node, it stays 0 and the pipe is attached nowhere.
                    maxDiameter = pipe.Diameter;
                }
                pipeInfo.StartElevation = startNode.Position.Z;
                startNode.AddPipe(pipeInfo);
            }

            Node endNode = FindNearNode(pipeInfo.EndPoint, pipingSysInfo.NodeList);
            if (endNode != null)
            {
                if (endNode.PipeList.Count > 0)
                {
                    PipeInfo pipe = endNode.PipeList[0];
                    if (Utils.Geometry.LessThan(maxDiameter, pipe.Diameter))
                    {
                        maxDiameter = pipe.Diameter;
                    }
                }
                pipeInfo.EndElevation = endNode.Position.Z;
                endNode.AddPipe(pipeInfo);
            }
            pipeInfo.Diameter = maxDiameter;
        }

        /// <summary>
        ///  查找距离最接近且小于500MM的节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="nodeList"></param>
        /// <returns></returns>
        private Node FindNearNode(Node node, List<Node> nodeList)
        {
            // Nodes that IsEqual the given node are skipped. The first strictly nearer node wins a
            // tie.
            Node nearNode = null;
            double minDistance = Double.MaxValue;
            int nodeIndex = 0;
            int minIndex = -1;
            for (; nodeIndex < nodeList.Count; nodeIndex++)
            {
                Node tmpNode = nodeList[nodeIndex];
                if (tmpNode.IsEqual(node))
                {
                    continue;
                }

                double tmpDis = tmpNode.Position.DistanceTo(node.Position);

                if (Utils.Geometry.LessThan(tmpDis, minDistance))
                {
                    minIndex = nodeIndex;
                    minDistance = tmpDis;
                }
            }

            // If the list is empty or every node was skipped, minDistance stays at
            // Double.MaxValue, the test fails and null is returned, so minIndex is never read as
            // -1.
            if (Utils.Geometry.Lessthan_Or_Equal(minDistance, Common.MMtoIntch(500)))
            {
                nearNode = nodeList[minIndex];
            }

            return nearNode;
        }

        /// <summary>
        /// 查找距离最接近且小于500MM的节点,pt作为判断本身
        /// </summary>
        private Node FindNearNode(XYZ pt, List<Node> nodeList)
        {
            // Works like the node overload but excludes nothing, so the caller must remove the
            // point's own node from the list first.
            Node nearNode = null;
            double minDistance = Double.MaxValue;
            int nodeIndex = 0;
            int minIndex = -1;
            for (; nodeIndex < nodeList.Count; nodeIndex++)
            {
                Node tmpNode = nodeList[nodeIndex];

                double tmpDis = tmpNode.Position.DistanceTo(pt);

                if (Utils.Geometry.LessThan(tmpDis, minDistance))
                {
                    minIndex = nodeIndex;
                    minDistance = tmpDis;
                }
            }

            if (Utils.Geometry.Lessthan_Or_Equal(minDistance, Common.MMtoIntch(500)))
            {
                nearNode = nodeList[minIndex];
            }

            return nearNode;
        }

        /// <summary>
        /// 使用平移矩阵和缩放矩阵，将系统转换到轴测图方向
        /// </summary>
        /// <param name="pipingSysInfo"></param>
        private void TransformToShaftSide(ref PipingSystemInfo pipingSysInfo)
        {
            //缩放
            Transform scale = Transform.Identity;
            // Builds a diagonal scale matrix. Example: xScale 2 doubles every X coordinate and
            // leaves Y and Z as they are.
            scale.BasisX = XYZ.BasisX * m_Scale.X;
            scale.BasisY = XYZ.BasisY * m_Scale.Y;
            scale.BasisZ = XYZ.BasisZ * m_Scale.Z;

            //平移
            Transform translation = Transform.get_Translation(pipingSysInfo.NodeList[0].Position);

            // translation.Multiply(scale) applies the scale first and then the shift, so each
            // point p becomes scale(p) plus the first node's position.
            Transform transform = translation.Multiply(scale);
            pipingSysInfo.Transform(transform);
            // The axonometric projection by m_Angle is applied after scaling and shifting.
            pipingSysInfo.TransformShaftSide(m_Angle);
        }

        #endregion

        #region 初始化

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns>节点链表</returns>
        private List<Node> InitializSystem(List<Pipe> pipeList, List<FamilyInstance> familyInstanceList)
        {
            // Keys for open pipe ends count up from this value (the first is 10000001) so they
            // stay apart from the element-id keys in nodeMap. Dictionary.Add throws if a key is
            // already present.
            int NULLNODEID = 10000000;
            Dictionary<int, Node> nodeMap = new Dictionary<int, Node>();
            foreach (Pipe pipe in pipeList)
            {
                int pipeId = pipe.Id.IntegerValue;
                LocationCurve lc = pipe.Location as LocationCurve;
                Curve curve = lc.Curve;
                // The diameter is read in feet, converted to millimetres and truncated by the int
                // cast, so 50.8 becomes 50.
                double dia = pipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM).AsDouble();

                int diameter = (int)Assist.AssistFunc.feetToMM(dia);

                // Start and end elevations are absolute: each offset plus the reference level
                // elevation.
                double refLevel = pipe.ReferenceLevel.Elevation;
                double beginOffSet = pipe.get_Parameter(BuiltInParameter.RBS_START_OFFSET_PARAM).AsDouble() + refLevel;
                double endOffSet = pipe.get_Parameter(BuiltInParameter.RBS_END_OFFSET_PARAM).AsDouble() + refLevel;
                PipeInfo pipeInfo = new PipeInfo(pipe.Id, curve.get_EndPoint(0), curve.get_EndPoint(1), diameter, beginOffSet, endOffSet);

                // Each connector of the pipe either creates an open-end node or joins a
                // family-instance node.
                ConnectorSet connnector = pipe.ConnectorManager.Connectors;
                foreach (Connector con in connnector)
                {
                    FamilyInstance refFamilyInstance = null;
                    ConnectorSet refConnnectorSet = con.AllRefs;
                    {
                        // Looks for a connected owner, other than the pipe itself, that is among
                        // the selected family instances. A pipe joined directly to another pipe or
                        // to an unselected element gets an open-end node.
                        foreach (Connector refConnector in refConnnectorSet)
                        {
                            if (refConnector.Owner.Id.IntegerValue != pipeId)
                            {
                                int FIIndex = familyInstanceList.FindIndex(s => s.Id.IntegerValue == refConnector.Owner.Id.IntegerValue);
                                if (FIIndex != -1)
                                {
                                    refFamilyInstance = refConnector.Owner as FamilyInstance;
                                    break;
                                }
                            }
                        }
                    }

                    if (refFamilyInstance == null)
                    {
                        List<PipeInfo> pipeInfoList = new List<PipeInfo>();
                        pipeInfoList.Add(pipeInfo);
                        Node.NodeType conNodeType = Node.NodeType.NT_NULL;
                        XYZ nodePosition = con.Origin;
                        Node node = new Node(conNodeType, null, nodePosition, pipeInfoList);
                        // Every open end gets its own node, so two pipes joined directly to each
                        // other produce two separate nodes.
                        nodeMap.Add(++NULLNODEID, node);
                    }
                    else
                    {
                        int tmpNodeId = refFamilyInstance.Id.IntegerValue;
                        if (!nodeMap.ContainsKey(tmpNodeId))
                        {
                            List<PipeInfo> pipeInfoList = new List<PipeInfo>();
                            pipeInfoList.Add(pipeInfo);
                            Node.NodeType nodeType = Node.GetNodeType(refFamilyInstance);
                            XYZ nodePosition = null;
                            // Fittings and transition pieces are placed at their insertion point
                            // so all their pipes share one centre, which AdjustPipefitting snaps
                            // them to. Other kinds are placed at the connector origin of the first
                            // pipe that reaches them.
                            if (nodeType == Node.NodeType.NT_PIPEFITTING || nodeType == Node.NodeType.NT_PIPE_TRANSITION_PIECE)
                            {
                                nodePosition = (refFamilyInstance.Location as LocationPoint).Point;
                            }
                            else
                            {
                                nodePosition = con.Origin;
                            }

                            Node node = new Node(nodeType, refFamilyInstance.Id, nodePosition, pipeInfoList);
                            nodeMap.Add(tmpNodeId, node);
                        }
                        else
                        {
                            // Later pipes reaching the same instance are appended to its existing
                            // node.
                            Node tmpNode = nodeMap[tmpNodeId];
                            tmpNode.AddPipe(pipeInfo);
                        }
                    }
                }
            }


            // The first node in this list becomes the origin of the translation in
            // TransformToShaftSide.
            List<Node> nodeList = new List<Node>();
            foreach (KeyValuePair<int, Node> tmpPair in nodeMap)
            {
                nodeList.Add(tmpPair.Value);
            }

            //创建没有连接管段的节点
            foreach (FamilyInstance subEle in familyInstanceList)
            {
                ElementId id = subEle.Id;
                int uselessEle = nodeList.FindIndex(delegate(Node s) { return s.Finded(id); });
                if (uselessEle == -1)
                {
                    LocationPoint lp = subEle.Location as LocationPoint;

                    Node.NodeType nodeType = Node.GetNodeType(subEle);

                    List<PipeInfo> pipeInfoList = new List<PipeInfo>();
                    Node edNode = new Node(nodeType, subEle.Id, lp.Point, pipeInfoList);
                    nodeList.Add(edNode);
                }
            }

            return nodeList;
        }

        #endregion

        #region 解决覆盖问题

        /// <summary>
        /// 处理在俯视情况下覆盖的管段
        /// </summary>
        /// <param name="pipingSysInfo"></param>
        private void DisposeCoverPipes(ref PipingSystemInfo pipingSysInfo)
        {
            // Each pair of pipes is compared once, because the inner loop starts after the outer
            // index.
            List<PipeInfo> pipeInfoList = pipingSysInfo.PipeInfoList();

            for (int index = 0; index < pipeInfoList.Count; index++)
            {
                PipeInfo firstLine = pipeInfoList[index];

                //把构建投影到xy平面上
                XYZ p1StartPoint = new XYZ(firstLine.StartPoint.X, firstLine.StartPoint.Y, 0);
                XYZ p1EndPoint = new XYZ(firstLine.EndPoint.X, firstLine.EndPoint.Y, 0);

                Line line1 = null;
                try
                {
                    // Line.get_Bound throws when the points are too close together, for example a
                    // vertical pipe whose plan projection is a point, and such segments are
                    // skipped.
                    line1 = Line.get_Bound(p1StartPoint, p1EndPoint);
                }
                catch (Exception)
                {
                    continue;
                }

                for (int curIndex = index + 1; curIndex < pipeInfoList.Count; curIndex++)
                {
                    PipeInfo curItem = pipeInfoList[curIndex];

                    XYZ p2StartPoint = new XYZ(curItem.StartPoint.X, curItem.StartPoint.Y, 0);
                    XYZ p2EndPoint = new XYZ(curItem.EndPoint.X, curItem.EndPoint.Y, 0);

                    Line line2 = null;
                    try
                    {
                        line2 = Line.get_Bound(p2StartPoint, p2EndPoint);
                    }
                    catch (Exception)
                    {
                        continue;
                    }


                    IntersectionResultArray ira;
                    SetComparisonResult results = line1.Intersect(line2, out ira);
                    // Only an Overlap result is handled, using the first intersection.
                    if (results == SetComparisonResult.Overlap)//有交点
                    {
                        IntersectionResult intersectResult = ira[0];

                        XYZ intersectPoint = intersectResult.XYZPoint;

                        // Pipes that meet at an end in plan are joined rather than crossing, so
                        // these are skipped.
                        if (intersectPoint.IsAlmostEqualTo(p1StartPoint) ||
                            intersectPoint.IsAlmostEqualTo(p1EndPoint) ||
                            intersectPoint.IsAlmostEqualTo(p2StartPoint) ||
                            intersectPoint.IsAlmostEqualTo(p2EndPoint)) // 去除端点相交情况
                        {
                            continue;
                        }

                        // 求交点在真实的线段上的点位
                        double disP1ToIntersect = p1StartPoint.DistanceTo(intersectPoint);
                        double disP1ToP2 = p1StartPoint.DistanceTo(p1EndPoint);
                        double disP1 = firstLine.StartPoint.DistanceTo(firstLine.EndPoint);
                        XYZ direcP1 = (firstLine.EndPoint - firstLine.StartPoint).Normalize();
                        XYZ disP1ToReal = firstLine.StartPoint + direcP1 * disP1 * disP1ToIntersect / disP1ToP2;

                        double disp2ToIntersect = p2StartPoint.DistanceTo(intersectPoint);
                        double disp2ToP2 = p2StartPoint.DistanceTo(p2EndPoint);
                        double disP2 = curItem.StartPoint.DistanceTo(curItem.EndPoint);
                        XYZ direcP2 = (curItem.EndPoint - curItem.StartPoint).Normalize();
                        XYZ disp2ToReal = curItem.StartPoint + direcP2 * disP2 * disp2ToIntersect / disp2ToP2;

                        // The lower pipe receives the plan intersection as a split point. Equal
                        // heights leave both pipes unchanged.
                        if (Utils.Geometry.LessThan(disP1ToReal.Z, disp2ToReal.Z))
                        {
                            pipeInfoList[index].AddSplitePoint(intersectPoint);
                        }
                        else if (Utils.Geometry.LessThan(disp2ToReal.Z, disP1ToReal.Z))
                        {
                            pipeInfoList[curIndex].AddSplitePoint(intersectPoint);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
