/*
 * Orders a set of boundary edges into one closed head-to-tail chain, and tells whether a vertex
 * loop runs clockwise or anticlockwise in the XY plane. SerializeEdgesToLoop indexes every edge
 * under both of its end points and rejects the set unless each point joins exactly two edges. It
 * then walks from node to node with GetNextPoint and turns each edge with SerializeEdge so that
 * consecutive edges meet end to start. The index compares points through XYZComparer, while
 * GetOtherPoint, SerializeEdge and GetNextPoint use a 0.0001 tolerance. JudgeRightHandwise works
 * on its own vertex list and shares no state with the chaining code.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CydaRio.BalAndStepModule.CreateFootstep.Utils.Generics;
using CydaRio.BalAndStepModule.CreateFootstep.Utils;
using Geometry = CydaRio.Ramp.Utils.Geometry;

namespace CydaRio.BalAndStepModule.CreateFootstep
{
    public class EdgeLoopAnalyser
    {
        public enum RightHandwise
        {
            _Clockwise,
            _AntiClockwise
        }

        public EdgeLoopAnalyser()
        { }

        /// <summary>
        /// Returns false with message set when the edges do not form one simple closed loop. On
        /// success it appends the chained, re-oriented edges to serializedEdges and keeps the items
        /// already in that list. A failure found during the walk itself returns false without
        /// touching message.
        /// </summary>
        public static bool SerializeEdgesToLoop(List<LoopEdge> edges, ref List<LoopEdge> serializedEdges, ref string message)
        {
            // A lone edge is reported as not closed before any indexing is done.
            if (edges.Count == 1)
            {
                message = "所选参照线不闭合";
                return false;
            }

            #region 将边缘线集合串联起来

            // Each end point maps to the edges touching it, so in a valid loop every key ends with
            // exactly two edges. How near two points must be to share a key is decided by
            // XYZComparer.
            var ptsDic = new Dictionary<XYZ, List<LoopEdge>>(new XYZComparer());
            foreach (LoopEdge edge in edges)
            {
                XYZ ptStart = edge.StartPoint;
                XYZ ptEnd = edge.EndPoint;

                // 起点字典
                if (!ptsDic.ContainsKey(ptStart))
                {
                    var olist = new List<LoopEdge>();
                    olist.Add(edge);
                    ptsDic.Add(ptStart, olist);
                }
                else
                {
                    var olist = ptsDic[ptStart];
                    olist.Add(edge);
                }

                // 终点字典
                if (!ptsDic.ContainsKey(ptEnd))
                {
                    var olist = new List<LoopEdge>();
                    olist.Add(edge);
                    ptsDic.Add(ptEnd, olist);
                }
                else
                {
                    var olist = ptsDic[ptEnd];
                    olist.Add(edge);
                }
            }

            var startPoint = default(XYZ);

            //遍历所有的线， 找到分支点
            foreach (var item in ptsDic)
            {
                XYZ ptMagic = item.Key;
                // The walk starts from whichever key the enumeration yields first.
                if (startPoint == null)
                {
                    startPoint = ptMagic;
                }

                List<LoopEdge> linkedEdges = item.Value;
                // Three or more edges at a point mean a branch, and a single edge means an open
                // end; both stop the call with message set.
                if (linkedEdges.Count > 2)
                {
                    message = "所选参照线存在多个分支，无法形成封闭区域";
                    return false;
                }

                if (linkedEdges.Count == 1)
                {
                    message = "所选参照线不闭合";
                    return false;
                }
            }

            var edgeline = new List<LoopEdge>();
            //点集合串联
            var traveler = startPoint;

            var previousNodePos = default(XYZ);

            //前一节点突度(非法数据，无突度)
            var previousEdgeBugle = 0.0;

            // Every traveler is a key of ptsDic, so the loop ends only through the break on
            // returning to startPoint or the early return when no next point is found.
            while (ptsDic.ContainsKey(traveler) == true)
            {
                //当前节点链接的所有边
                var linkedEdges = ptsDic[traveler];

                // 计算下一个边的起始点
                if (previousNodePos == null)
                {
                    // On the first pass there is no previous node yet, so the far end of
                    // linkedEdges[0] stands in as one, with that edge's bulge as seen from
                    // traveler.
                    previousNodePos = GetOtherPoint(linkedEdges[0], traveler);
                    previousEdgeBugle = SerializeEdge(linkedEdges[0], traveler).Bulge;
                }

                //下一个边缘线的起点
                LoopEdge nextEdge = null;
                // Normally nextEdge comes back as the edge joining traveler to previousNodePos,
                // and the result is the far end of the other edge, which becomes the next
                // traveler.
                XYZ ptNext = GetNextPoint(traveler, linkedEdges, previousNodePos, previousEdgeBugle, ref nextEdge);

                if (nextEdge != null)
                {
                    //构建逆序新边缘线
                    var serializeEdge = SerializeEdge(nextEdge, previousNodePos);
                    // The edge is turned to run from previousNodePos to traveler. For a triangle
                    // A, B, C starting at A with edges[0] = AB, the walk visits A, C, B and adds
                    // B→A, A→C, C→B. Because B→A was added on the first step, reaching A again
                    // needs no extra edge.
                    edgeline.Add(serializeEdge);
                }

                // No edge at traveler leads back to previousNodePos, so the call fails without
                // setting message and serializedEdges stays unchanged.
                if (ptNext == null)
                {
                    return false;
                }

                //如果已經到達起點，則退出
                if (ptNext.IsAlmostEqualTo(startPoint))
                {
                    break;
                }

                //迭代，查找下一对点
                previousNodePos = traveler;
                traveler = ptNext;
                // This bulge is what GetNextPoint compares at the next node when both of its edges
                // share the same two end points.
                previousEdgeBugle = SerializeEdge(nextEdge, traveler).Bulge;
            }

            #endregion

            //执行到此，没有发生任何错误， 将之前最回参数
            serializedEdges.AddRange(edgeline);

            return true;
        }

        /// <summary>
        /// 判断loopEdge顶点集合按照顺时针方向排列
        /// </summary>
        /// <param name="loopEdgeVertex">集合顶点</param>
        /// <param name="direction">顺时针或者逆时针方向</param>
        /// <returns>如果集合顶点集合数目少于3个，则返回false，否则true</returns>
        public static bool JudgeRightHandwise(List<XYZ> loopEdgeVertex, ref RightHandwise direction)
        {
            // Uses the sign of the loop's signed area in the XY plane. direction is
            // written only when true is returned.
            int cnt = loopEdgeVertex.Count;
            if(cnt < 3)
            {
                return false;
            }

            // Each of these ends at 0 or 1, set only from the sign of signedArea.
            int clockBase = 0;      // 统计基数 - 顺时针
            int anticlockBase = 0;  // 统计基数 - 逆时针
            double signedArea = 0.0;

            XYZ point0 = null;
            XYZ point1 = null;
            XYZ point2 = null;

            // Each step adds the cross term of one vertex and the next one, wrapping from the last
            // vertex back to the first.
            for(int i=0;i<cnt;++i)
            {
                point0 = null;
                point1 = loopEdgeVertex[i];
                point2 = null;

                if(i == 0)
                {
                    point0 = loopEdgeVertex[cnt - 1];
                    point2 = loopEdgeVertex[i + 1];
                }
                else if(i == (cnt - 1))
                {
                    point0 = loopEdgeVertex[i - 1];
                    point2 = loopEdgeVertex[0];
                }
                else
                {
                    point0 = loopEdgeVertex[i - 1];
                    point2 = loopEdgeVertex[i + 1];
                }

                // For the square (0,0), (1,0), (1,1), (0,1) the signed area is positive, which
                // counts toward clockBase and yields _AntiClockwise. A zero area counts for
                // neither side.
                signedArea += point1.X * point2.Y - point2.X * point1.Y;
            }

            if (signedArea > 0)
            {
                clockBase++;
            }
            else if (signedArea < 0)
            {
                anticlockBase++;
            }

            // 缺省情况为凹凸角各一个
            // 使用递归继续往下比较
            if (clockBase == anticlockBase)
            {
                // With a zero area, every second vertex (indices 0, 2, 4, ...) is kept and the
                // test repeats. Four collinear points reduce to two, and the call then returns
                // false with direction unchanged.
                List<XYZ> loopEdgeVert = new List<XYZ>();
                for (int i = 0; i < loopEdgeVertex.Count; i += 2)
                {
                    loopEdgeVert.Add(loopEdgeVertex[i]);
                }

                return JudgeRightHandwise(loopEdgeVert, ref direction);
            }
            else if(clockBase > anticlockBase)
            {
                direction = RightHandwise._AntiClockwise;
            }
            else
            {
                direction = RightHandwise._Clockwise;
            }

            return true;
        }

        #region 工具函数

        /// <summary>
        /// 调整edge的方向， 让边缘的顶点符合ptStart.
        /// </summary>
        /// <param name="edge"></param>
        /// <param name="ptStart"></param>
        /// <returns></returns>
        static LoopEdge SerializeEdge(LoopEdge edge, XYZ ptStart)
        {
            // Returns edge itself when it already starts at ptStart. Otherwise it returns a new
            // edge with the ends swapped, keeping CurveId and TheEdgeType. An arc's bulge is
            // negated so that the same arc is described from the other end, and a non-arc gets
            // bulge 0. Any ptStart other than the start point also gets the reversed edge.
            XYZ ptThis = edge.StartPoint;
            XYZ ptOther = edge.EndPoint;

            if (ptThis.IsAlmostEqualTo(ptStart, 0.0001))
            {
                return edge;
            }

            //@note 注意徆度绘制时的方向
            if (edge.IsArc)
            {
                return new LoopEdge(ptOther, ptThis, -edge.Bulge, edge.CurveId, edge.TheEdgeType);
            }

            return new LoopEdge(ptOther, ptThis, 0.0, edge.CurveId, edge.TheEdgeType);
        }

        /// <summary>
        /// 返回值： 如果传入点是原始线段的起点， 则返回原始终点， 反之亦然。
        /// </summary>
        /// <param name="edge"></param>
        /// <param name="ptCurrent"></param>
        /// <returns></returns>
        static XYZ GetOtherPoint(LoopEdge edge, XYZ ptCurrent)
        {
            // Returns null when ptCurrent is neither end within 0.0001.
            XYZ ptThis = edge.StartPoint;
            XYZ ptOther = edge.EndPoint;

            if (ptCurrent.IsAlmostEqualTo(ptThis, 0.0001))
            {
                return ptOther;
            }
            else if (ptCurrent.IsAlmostEqualTo(ptOther, 0.0001))
            {
                return ptThis;
            }

            return null;
        }

        /// <summary>
        /// forloop节点，计算下一个边缘线的起点
        /// </summary>
        /// <param name="currentNodePos"></param>
        /// <param name="nodeLinkedEdges"></param>
        /// <param name="previousNodePos"></param>
        /// <returns></returns>
        static XYZ GetNextPoint(XYZ currentNodePos, List<LoopEdge> nodeLinkedEdges, XYZ previousNodePos, double previousEdgeBugle, ref LoopEdge nextEdge)
        {
            // Reads the first two linked edges. SerializeEdgesToLoop's branch check guarantees
            // exactly two. previousNodePos picks which edge is returned in nextEdge, and the
            // result is the far end of the other edge.
            XYZ pt1 = GetOtherPoint(nodeLinkedEdges[0], currentNodePos);
            XYZ pt2 = GetOtherPoint(nodeLinkedEdges[1], currentNodePos);

            //@note 根据回路闭合边界的规则， 绘制回路的当前节点在上个节点中数据只出现一次。

            //但存在一种特殊情况， 节点闭合线全部都是弧線， 所以仅比較節點的一端點无法找出链点。
            //此时， 需要加入比較前一個邊的徆度是否相等， 匹配正确的鏈點， 缺一不可。
            if (previousNodePos.IsAlmostEqualTo(pt1, 0.0001) && previousNodePos.IsAlmostEqualTo(pt2, 0.0001))
            {
                //徆度相同，  判定为真链点
                if (Geometry.IsEqual(previousEdgeBugle, SerializeEdge(nodeLinkedEdges[0], currentNodePos).Bulge))
                {
                    // Both edges run between the same two points, so the bulge decides: edges[0]
                    // is passed over when its bulge, taken from currentNodePos, equals the previous edge's. If both bulges
                    // match that value, edges[1] is always taken.
                    nextEdge = nodeLinkedEdges[1];
                    return pt1;
                }

                nextEdge = nodeLinkedEdges[0];
                return pt2;
            }
            else if (previousNodePos.IsAlmostEqualTo(pt1, 0.0001))
            {
                nextEdge = nodeLinkedEdges[0];
                return pt2;
            }
            else if (previousNodePos.IsAlmostEqualTo(pt2, 0.0001))
            {
                nextEdge = nodeLinkedEdges[1];
                return pt1;
            }

            // Neither edge reaches previousNodePos, and nextEdge keeps its incoming value.
            return null;
        }

        #endregion
    }
}
