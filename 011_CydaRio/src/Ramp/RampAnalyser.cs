/*
 * Works out a ramp's centre line, elevations and widths from two sloped floor slabs. It projects
 * each floor's vertical faces onto the XY plane, giving lines from planar faces and arcs from
 * cylindrical faces, and records the highest Z seen at each projected point in one shared
 * elevation list. Edges that both floors share become the centre line, which SerializeCurves
 * chains end to end and orients from one open end to the other. The public AnalyserRamp then turns
 * each chained curve into a SegmentData with bulge, elevations in millimetres and widths read from
 * each floor's extensible storage, running from the low end to the high end when there is more
 * than one segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CydaRio.Ramp.Utils;
using CydaRio.Ramp.Utils.Generics;
using XYZComparer = CydaRio.BalAndStepModule.CreateFootstep.Utils.XYZComparer;


namespace CydaRio.Ramp
{
    public class RampAnalyser
    {
        /// <summary>
        /// 外部命令数据
        /// </summary>
        ExternalCommandData m_Revit;


        /// <summary>
        /// Keeps the command data so geometry options and new arcs can be created through the
        /// running application.
        /// </summary>
        public RampAnalyser(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        /// <summary>
        /// 序列化曲线（保证相连曲线首尾相连）
        /// </summary>
        /// <returns></returns>
        public bool SerializeCurves(List<Curve> curves, ref List<Curve> serializedCurves, ref string message)
        {
            // An empty input fails here with its own message; the public AnalyserRamp reaches this
            // case when the two floors share no edge.
            if (curves.Count == 0)
            {
                message = "曲线数量为0";
                return false;
            }

            // Maps every endpoint, as grouped by XYZComparer, to the curves touching it, so a
            // node's list size is its degree in the curve graph.
            Dictionary<XYZ, List<Curve>> cachedMap = new Dictionary<XYZ, List<Curve>>(new XYZComparer());
            foreach (var currentCurve in curves)
            {
                var startPoint = currentCurve.get_EndPoint(0);
                var endPoint = currentCurve.get_EndPoint(1);

                if (!cachedMap.ContainsKey(startPoint))
                {
                    List<Curve> curveList = new List<Curve> {currentCurve};
                    cachedMap.Add(startPoint, curveList);
                }
                else
                {
                    List<Curve> curveList = cachedMap[startPoint];
                    curveList.Add(currentCurve);
                }

                if (!cachedMap.ContainsKey(endPoint))
                {
                    List<Curve> curveList = new List<Curve> {currentCurve};
                    cachedMap.Add(endPoint, curveList);
                }
                else
                {
                    List<Curve> curveList = cachedMap[endPoint];
                    curveList.Add(currentCurve);
                }
            }

            XYZ startNode = null;
            // A node with more than two curves means a branch or overlap, and a chain must have a
            // node of degree one, which becomes the walk's start.
            foreach (var kv in cachedMap)
            {
                var nodeKey = kv.Key;
                var nodeValue = kv.Value;
                if (nodeValue.Count > 2)
                {
                    message = "所选参照线重叠或者存在分支";
                    return false;
                }

                if (nodeValue.Count == 1 && startNode == null)
                {
                    startNode = nodeKey;
                }
            }

            // With no degree-one node every point is shared by two curves, so the selection is
            // rejected as a loop.
            if (startNode == null)
            {
                message = "所选参照线不能为环";
                return false;
            }

            // Walks node to node starting from the open end; ptPrior is the node just left and
            // stays null only on the first step.
            XYZ ptPrior = null;
            while (cachedMap.ContainsKey(startNode))
            {
                var lstCurves = cachedMap[startNode];
                Curve currentCurve = null;
                // A curve is returned only when the walk arrives at that curve's far end, so the
                // first step adds nothing and the last step adds the final curve and returns null.
                XYZ ptNext = GetNextPoint(startNode, lstCurves, ptPrior, ref currentCurve);
                if (currentCurve != null)
                {
                    // Flips the curve when needed so it starts at the node the walk came from,
                    // which keeps each curve's end equal to the next curve's start.
                    var serializedCurve = SerializeCurve(currentCurve, ptPrior);
                    serializedCurves.Add(serializedCurve);
                }

                // A null next point ends the walk, either at the far open end or at a node where
                // neither curve leads back to ptPrior.
                if (ptNext == null)
                {
                    break;
                }

                ptPrior = startNode;
                startNode = ptNext;
            }

            // A single chain of n curves has n + 1 distinct nodes, e.g. curves A and B sharing one
            // point give three nodes and two curves; disconnected pieces leave the walk short of
            // that count.
            if (serializedCurves.Count != cachedMap.Count - 1)
            {
                // The output list is only appended to before this check, so it is emptied on
                // failure rather than left partly filled.
                serializedCurves.Clear();
                message = "所选参照线不连续";
                return false;
            }

            return true;
        }


        /// <summary>
        /// Runs the whole analysis: shared edges and elevations, chaining, width lookup and segment
        /// building, with message set by SerializeCurves when chaining fails.
        /// </summary>
        public bool AnalyserRamp(
           Floor floor1, 
           Floor floor2,  
           ref List<SegmentData> segmentDataList,
           ref string message)
        {
            List<Curve> centerLineList = new List<Curve>();
            List<KeyValuePair<XYZ, double>> elevationMap = new List<KeyValuePair<XYZ, double>>();
            // This step returns false only when a floor has no projected vertical edges, and in
            // that case message is left as the caller passed it.
            if (!AnalyserRamp(floor1, floor2, ref centerLineList, ref elevationMap))
            {
                return false;
            }

            List<Curve> serializeCurves = new List<Curve>();
            if (!SerializeCurves(centerLineList, ref serializeCurves, ref message))
            {
                return false;
            }

            // The width lists come from each floor's own storage and are matched to segments by
            // position in GetSegmentDataByPairFloor.
            List<double> floor1WidthList = GetWidthList(floor1);
            List<double> floor2WidthList = GetWidthList(floor2);

            segmentDataList = GetSegmentDataByPairFloor(serializeCurves, elevationMap, floor1WidthList, floor2WidthList);

            // A single segment is never flipped; only a list of two or more is checked for
            // direction.
            if (segmentDataList.Count > 1)
            {
                double firstElevation = segmentDataList[0].StartElevation;
                double endElevation = segmentDataList[segmentDataList.Count - 1].EndElevation;
                // When the chain ends lower than it starts, every segment and the list order are
                // reversed so the result rises from first to last.
                if (Geometry.LessThan(endElevation, firstElevation))
                {
                    foreach (var segmentData in segmentDataList)
                    {
                        var startPoint = segmentData.StartPoint;
                        segmentData.StartPoint = segmentData.EndPoint;
                        segmentData.EndPoint = startPoint;

                        // Reversing an arc's direction needs the bulge negated to keep the same
                        // arc.
                        segmentData.Bulge = -segmentData.Bulge;
                        var startElevation = segmentData.EndElevation;
                        segmentData.EndElevation = segmentData.StartElevation;
                        segmentData.StartElevation = startElevation;
                        // Walking the other way swaps the two sides, so the left and right widths
                        // change places.
                        var leftWidth = segmentData.LeftWidth;
                        segmentData.LeftWidth = segmentData.RightWidth;
                        segmentData.RightWidth = leftWidth;
                    }

                    // Reverses the order last, after each segment has been flipped, so the former
                    // last segment now starts at the lowest point.
                    segmentDataList.Reverse();
                }
            }

            return true;
        }




        /// <summary>
        /// 获取某个底板族的宽度信息列表
        /// </summary>
        private List<double> GetWidthList(Floor floor)
        {
            List<double> widthList = new List<double>();
            // The list starts empty and is filled by
            // ExtensibleStorageManager.ReadRampExtensibleStorage; it stays empty if that call adds
            // nothing.
            ExtensibleStorageManager.ReadRampExtensibleStorage(floor, ref widthList);
            return widthList;
        }

        /// <summary>
        /// 分析斜坡板
        /// </summary>
        private bool AnalyserRamp(Floor floor1, Floor floor2,
            ref List<Curve> centerLineList, ref List<KeyValuePair<XYZ, double>> elevationMap)
     {
            // 获取两个底板的投影轮廓线
            List<Curve> curves1 = GetRampProjectionEdgeList(floor1, ref elevationMap);
            // Both floors add to the same elevationMap, and the helpers skip points already in it,
            // so floor1's elevation wins at points both floors share.
            if (curves1.Count < 1)
            {
                return false;
            }

            List<Curve> curves2 = GetRampProjectionEdgeList(floor2, ref elevationMap);
            if (curves2.Count < 1)
            {
                return false;
            }

            // 遍历曲线找重叠的作为中心线
            foreach (var curve1 in curves1)
            {
                // A curve of floor1 counts as centre line when some curve of floor2 has the same
                // two endpoints within 0.0001, in either direction.
                var curve1StartPoint = curve1.get_EndPoint(0);
                var curve1EndPoint = curve1.get_EndPoint(1);
                foreach (Curve curve2 in curves2)
                {
                    var curve2StartPoint = curve2.get_EndPoint(0);
                    var curve2EndPoint = curve2.get_EndPoint(1);

                    if ((curve1StartPoint.IsAlmostEqualTo(curve2StartPoint, 0.0001) &&
                         curve1EndPoint.IsAlmostEqualTo(curve2EndPoint, 0.0001)) ||
                        (curve1StartPoint.IsAlmostEqualTo(curve2EndPoint, 0.0001) &&
                         curve1EndPoint.IsAlmostEqualTo(curve2StartPoint, 0.0001)))
                    {
                        // Breaking after the first match keeps each floor1 curve from being added
                        // more than once.
                        centerLineList.Add(curve1);
                        break;
                    }
                }
            }

            // Returns true even when no edges are shared; the empty centre line is then rejected
            // by SerializeCurves.
            return true;
        }

        /// <summary>
        /// 通过两块斜坡板的宽度和标高计算结果
        /// </summary>
        private List<SegmentData> GetSegmentDataByPairFloor(List<Curve> serializeCurves,
            List<KeyValuePair<XYZ, double>> elevationMap, List<double> floor1WidthList, List<double> floor2WidthList)
        {
            List<SegmentData> segmentDataList = new List<SegmentData>();
            // The chain is assumed ordered and oriented by SerializeCurves, so its first start
            // point and last end point are the ramp's two ends.
            if (serializeCurves.Count < 1)
            {
                return segmentDataList;
            }

            // 此时斜坡板的排序是有序的
            var firstCurve = serializeCurves[0];
            var lastCurve = serializeCurves[serializeCurves.Count - 1];
            XYZ startNodePoint = firstCurve.get_EndPoint(0);
            XYZ endNodePoint = lastCurve.get_EndPoint(1);

            double firstElevation = 0;
            double lastElevation = 0;

            // Ends are found by XY only, since the projected points have Z = 0 while the map keeps
            // the real height as its value.
            int index = elevationMap.FindIndex(s1 => IsEqualWidth2dPoint(s1.Key, startNodePoint));
            if (index != -1)
            {
                KeyValuePair<XYZ, double> keyValuePair = elevationMap[index];
                firstElevation = global::Assist.AssistFunc.feetToMM(keyValuePair.Value);
            }

            // If either end has no recorded elevation the result is an empty list rather than a
            // partial one.
            if (index == -1)
            {
                return segmentDataList;
            }

            index = elevationMap.FindIndex(s2 => IsEqualWidth2dPoint(s2.Key, endNodePoint));
            if (index != -1)
            {
                KeyValuePair<XYZ, double> keyValuePair = elevationMap[index];
                lastElevation = global::Assist.AssistFunc.feetToMM(keyValuePair.Value);
            }

            if (index == -1)
            {
                return segmentDataList;
            }

            // Each serialized curve becomes one segment, and curves whose endpoints lack
            // elevations are skipped, so the result can be shorter than the input.
            for (int i = 0; i < serializeCurves.Count; i++)
            {
                var curve = serializeCurves[i];
                var startPoint = curve.get_EndPoint(0);
                var endPoint = curve.get_EndPoint(1);
                double bulge = 0;
                // Only an exact Arc gets a bulge; lines keep 0.
                if (curve.GetType() == typeof(Arc))
                {
                    var arc = curve as Arc;
                    // The last argument tells Geometry.GetBulge whether the arc's normal points
                    // along +Z, i.e. which way the arc turns.
                    bulge = Geometry.GetBulge(startPoint, endPoint, arc.Center,
                        arc.Normal.IsAlmostEqualTo(XYZ.BasisZ));
                }

                double startPointElevation = 0;
                double endPointElevation = 0;

                // Elevations are stored in feet and converted with feetToMM, so segment elevations
                // are in millimetres.
                index = elevationMap.FindIndex(s1 => IsEqualWidth2dPoint(s1.Key, startPoint));
                if (index != -1)
                {
                    KeyValuePair<XYZ, double> keyValuePair = elevationMap[index];
                    startPointElevation = global::Assist.AssistFunc.feetToMM(keyValuePair.Value);

                    index = elevationMap.FindIndex(s2 => IsEqualWidth2dPoint(s2.Key, endPoint));
                    if (index != -1)
                    {
                        endPointElevation = global::Assist.AssistFunc.feetToMM(elevationMap[index].Value);
                        double startWidth = 0;
                        double endWidth = 0;
                        // For a rising chain width i is read from the front of each list;
                        // otherwise from the back, e.g. with three widths segment 0 takes index 2.
                        if (Geometry.LessThan(firstElevation, lastElevation))
                        {
                            startWidth = floor2WidthList[i];
                            endWidth = floor1WidthList[i];
                        }
                        else
                        {
                            // floor2 always supplies the start width and floor1 the end width;
                            // lists shorter than the segment count would throw here.
                            startWidth = floor2WidthList[floor2WidthList.Count - i - 1];
                            endWidth = floor1WidthList[floor1WidthList.Count - i - 1];
                        }

                        SegmentData segmentData = new SegmentData(startPoint, endPoint, bulge, startPointElevation,
                            endPointElevation, startWidth, endWidth);
                        segmentDataList.Add(segmentData);
                    }
                }
            }

            return segmentDataList;
        }

        /// <summary>
        /// 获取斜坡板的投影
        /// </summary>
        private List<Curve> GetRampProjectionEdgeList(Floor floor, ref List<KeyValuePair<XYZ, double>> elevationMap)
        {
            // Gathers projections of all vertical faces of the floor's solids, adding their point
            // heights to elevationMap as a side effect.
            List<Curve> retList = new List<Curve>();
            // ComputeReferences is set on the options and Medium detail level is requested before
            // reading the floor's geometry.
            Options op = m_Revit.Application.Application.Create.NewGeometryOptions();
            op.ComputeReferences = true;
            op.DetailLevel = ViewDetailLevel.Medium;
            GeometryElement geometry = floor.get_Geometry(op);
            // Non-solid geometry objects are ignored.
            var geometryObjectArray = global::Assist.RevitVersionFuncs.GetGeometryObjectArray(geometry);
            foreach (GeometryObject geometryObject in geometryObjectArray)
            {
                var solid = geometryObject as Solid;
                if (solid != null)
                {
                    var faceArray = solid.Faces;
                    foreach (Face face in faceArray)
                    {
                        // Exact type checks are used, so a face is handled only if it is exactly a
                        // PlanarFace or CylindricalFace.
                        if (face.GetType() == typeof(PlanarFace))
                        {
                            var planerFace = face as PlanarFace;
                            var normal = planerFace.Normal;
                            // A planar face whose normal has zero Z is vertical; horizontal and
                            // sloped planar faces are skipped.
                            if (Geometry.IsEqual(normal.Z, 0))
                            {
                                var retLine = GetProjectionLineWithVerticalPlanarFace(planerFace, ref elevationMap);
                                if (retLine != null)
                                {
                                    retList.AddRange(retLine);
                                }
                            }
                        }
                        else if (face.GetType() == typeof(CylindricalFace))
                        {
                            // Cylindrical faces are taken without checking their axis direction.
                            var cylindricalFace = face as CylindricalFace;
                            var retArc = GetProjectionArcWithVerticalCylindricalFace(cylindricalFace, ref elevationMap);
                            if (retArc != null)
                            {
                                retList.AddRange(retArc);
                            }
                        }
                    }
                }
            }

            return retList;
        }


        /// <summary>
        /// Compares only X and Y with a 1e-9 tolerance, much tighter than the 0.0001 used for
        /// endpoint matching elsewhere.
        /// </summary>
        private bool IsEqualWidth2dPoint(XYZ pt1, XYZ pt2)
        {
            XYZ ptTest1 = new XYZ(pt1.X, pt1.Y, 0);
            XYZ ptTest2 = new XYZ(pt2.X, pt2.Y, 0);

            if (ptTest1.IsAlmostEqualTo(ptTest2, 0.000000001))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取投影线
        /// </summary>
        private List<Line> GetProjectionLineWithVerticalPlanarFace(PlanarFace verticalface,
            ref List<KeyValuePair<XYZ, double>> elevationMap)
        {
            // Collects one point per distinct XY position on the face, keeping the highest Z,
            // which for a sloped slab side is the top edge.
            List<XYZ> ptList = new List<XYZ>();
            var edgeLoops = verticalface.EdgeLoops;
            foreach (EdgeArray edgeArray in edgeLoops)
            {
                foreach (Edge edge in edgeArray)
                {
                    var curve = edge.AsCurve();
                    // Non-line edges are ignored, and only each line's start point is taken.
                    if (curve.GetType() != typeof(Line))
                    {
                        continue;
                    }

                    var line = curve as Line;
                    var pt = line.get_EndPoint(0);
                    // Example: start points (0,0,0) and (0,0,1) share an XY position, so only
                    // (0,0,1) is kept.
                    var index = ptList.FindIndex(s => IsEqualWidth2dPoint(pt, s));
                    if (index < 0)
                    {
                        ptList.Add(pt);
                    }
                    else
                    {
                        // 采用Z值最高的点
                        if (Geometry.LessThan(ptList[index].Z, pt.Z))
                        {
                            ptList[index] = pt;
                        }
                    }
                }
            }

            // 端点直接投影可以获取投影线
            if (ptList.Count < 2)
            {
                // Fewer than two distinct XY positions cannot form a projected line.
                return null;
            }

            List<Line> lines = new List<Line>();
            // Consecutive points in collection order are joined, so n points give n - 1 lines.
            for (int i = 0; i < ptList.Count - 1; i++)
            {
                int startIndex = i;
                int endIndex = i + 1;


                // Lines are built flat at Z = 0 so curves from both floors can be compared by
                // endpoints.
                XYZ startPoint = new XYZ(ptList[startIndex].X, ptList[startIndex].Y, 0.0);
                XYZ endPoint = new XYZ(ptList[endIndex].X, ptList[endIndex].Y, 0.0);

                Line line = Line.get_Bound(startPoint, endPoint);
                lines.Add(line);

                // A point's height is added only if no entry with the same XY exists, so the first
                // recorded height for a position is kept.
                int indexStartPoint = elevationMap.FindIndex(s => IsEqualWidth2dPoint(s.Key, ptList[startIndex]));
                if (indexStartPoint == -1)
                {
                    elevationMap.Add(new KeyValuePair<XYZ, double>(startPoint, ptList[startIndex].Z));
                }

                int indexEndPoint = elevationMap.FindIndex(s => IsEqualWidth2dPoint(s.Key, ptList[endIndex]));
                if (indexEndPoint == -1)
                {
                    elevationMap.Add(new KeyValuePair<XYZ, double>(endPoint, ptList[endIndex].Z));
                }
            }

            return lines;
        }

        /// <summary>
        /// 获取投影弧
        /// </summary>
        private List<Arc> GetProjectionArcWithVerticalCylindricalFace(CylindricalFace verticalface,
            ref List<KeyValuePair<XYZ, double>> elevationMap)
        {
            // Despite its name, centerPoint holds the middle tessellation point of an edge and is
            // passed to NewArc as a point on the arc.
            XYZ centerPoint = null;
            List<XYZ> ptList = new List<XYZ>();
            var edge_loops = verticalface.EdgeLoops;
            foreach (EdgeArray edgeArray in edge_loops)
            {
                foreach (Edge edge in edgeArray)
                {
                    var curve = edge.AsCurve();
                    // Straight edges of the cylinder are skipped; only its curved edges give arc
                    // endpoints.
                    if (curve.GetType() == typeof(Line))
                    {
                        continue;
                    }

                    // Tessellation supplies the point used on the arc; with 9 points, index 9 / 2
                    // = 4 is the middle one.
                    var pts = curve.Tessellate();

                    // Both ends of each curved edge are collected, deduplicated by XY and kept at
                    // their highest Z, as for planar faces.
                    var ptS = curve.get_EndPoint(0);
                    var index = ptList.FindIndex(s => IsEqualWidth2dPoint(ptS, s));
                    if (index < 0)
                    {
                        ptList.Add(ptS);
                        // centerPoint is refreshed whenever a point is added or raised, so it
                        // comes from the last edge that changed ptList.
                        centerPoint = pts[pts.Count / 2];
                    }
                    else
                    {
                        // 采用Z值最高的点
                        if (Geometry.LessThan(ptList[index].Z, ptS.Z))
                        {
                            ptList[index] = ptS;
                            centerPoint = pts[pts.Count / 2];
                        }
                    }

                    var ptE = curve.get_EndPoint(1);
                    index = ptList.FindIndex(s => IsEqualWidth2dPoint(ptE, s));
                    if (index < 0)
                    {
                        ptList.Add(ptE);
                        centerPoint = pts[pts.Count / 2];
                    }
                    else
                    {
                        // 采用Z值最高的点
                        if (Geometry.LessThan(ptList[index].Z, ptE.Z))
                        {
                            ptList[index] = ptE;
                            centerPoint = pts[pts.Count / 2];
                        }
                    }
                }
            }

            // Fewer than two distinct XY ends cannot form an arc.
            if (ptList.Count < 2)
            {
                return null;
            }

            List<Arc> arcs = new List<Arc>();
            for (int i = 0; i < ptList.Count - 1; i++)
            {
                int startIndex = i;
                int endIndex = i + 1;
                XYZ startPoint = new XYZ(ptList[startIndex].X, ptList[startIndex].Y, 0.0);
                XYZ endPoint = new XYZ(ptList[endIndex].X, ptList[endIndex].Y, 0.0);
                // One centerPoint, flattened to Z = 0, serves every arc built from this face.
                centerPoint = new XYZ(centerPoint.X, centerPoint.Y, 0.0);
                // NewArc is given the two flattened ends and the flattened middle point as the
                // point the arc passes through.
                Arc arc = m_Revit.Application.Application.Create.NewArc(startPoint, endPoint, centerPoint);
                arcs.Add(arc);

                // Heights are added to the shared map only for XY positions not yet present,
                // matching the line helper.
                int indexStartPoint = elevationMap.FindIndex(s => IsEqualWidth2dPoint(s.Key, ptList[startIndex]));
                if (indexStartPoint == -1)
                {
                    elevationMap.Add(new KeyValuePair<XYZ, double>(startPoint, ptList[startIndex].Z));
                }

                int indexEndPoint = elevationMap.FindIndex(s => IsEqualWidth2dPoint(s.Key, ptList[endIndex]));
                if (indexEndPoint == -1)
                {
                    elevationMap.Add(new KeyValuePair<XYZ, double>(endPoint, ptList[endIndex].Z));
                }
            }

            return arcs;
        }

        /// <summary>
        /// 序列化曲线（保证相连曲线首尾相连）
        /// </summary>
        private Curve SerializeCurve(Curve curve, XYZ ptStart)
        {
            // Returns the curve as is when it already starts at ptStart within 0.0001, otherwise a
            // reversed copy.
            var ptS = curve.get_EndPoint(0);
            var ptE = curve.get_EndPoint(1);

            if (ptS.IsAlmostEqualTo(ptStart, 0.0001))
            {
                return curve;
            }

            // A reversed line is bounded from the old end to the old start.
            if (curve as Line != null)
            {
                return Line.get_Bound(ptE, ptS);
            }

            // A reversed arc is rebuilt from the swapped ends, with the point from
            // Geometry.CalculatMidPoint as the point on the arc.
            if (curve as Arc != null)
            {
                var arc = curve as Arc;
                var centerPoint = Geometry.CalculatMidPoint(arc);
                return m_Revit.Application.Application.Create.NewArc(ptE, ptS, centerPoint);
            }

            // Curves that are neither lines nor arcs give null.
            return null;
        }

        /// <summary>
        /// 获取曲线的另一个点
        /// </summary>
        private XYZ GetOtherPoint(Curve curve, XYZ ptCurrent)
        {
            // Returns the endpoint opposite ptCurrent, matching within 0.0001.
            var ptA = curve.get_EndPoint(0);
            var ptB = curve.get_EndPoint(1);
            if (ptCurrent.IsAlmostEqualTo(ptA, 0.0001))
            {
                return ptB;
            }

            if (ptCurrent.IsAlmostEqualTo(ptB, 0.0001))
            {
                return ptA;
            }

            // Null means ptCurrent is at neither end of the curve.
            return null;
        }

        /// <summary>
        /// 搜索到达点
        /// </summary>
        private XYZ GetNextPoint(XYZ nodeKey, List<Curve> nodeValue, XYZ ptPrior, ref Curve currentCurve)
        {
            // A node with one curve is either where the walk starts or where it ends.
            if (nodeValue.Count == 1)
            {
                // Arriving at the far open end: the single curve is the last one to output and the
                // null return stops the walk.
                if (ptPrior != null)
                {
                    currentCurve = nodeValue[0];
                    return null;
                }

                // At the start node nothing is output yet; the walk moves to the curve's other
                // end.
                currentCurve = null;
                return GetOtherPoint(nodeValue[0], nodeKey);
            }

            // At a two-curve node ptPrior is already set, since the walk always begins at a
            // degree-one node.
            var ptA = GetOtherPoint(nodeValue[0], nodeKey);
            var ptB = GetOtherPoint(nodeValue[1], nodeKey);
            // The curve leading back to ptPrior is the one just travelled and is output; the other
            // curve's far end is the next node.
            if (ptPrior.IsAlmostEqualTo(ptA, 0.0001))
            {
                currentCurve = nodeValue[0];
                return ptB;
            }

            if (ptPrior.IsAlmostEqualTo(ptB, 0.0001))
            {
                currentCurve = nodeValue[1];
                return ptA;
            }

            // Null when neither curve leads back to ptPrior, which stops the walk early.
            return null;
        }
    }
}
