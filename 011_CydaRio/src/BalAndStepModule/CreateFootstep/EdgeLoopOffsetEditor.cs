/*
 * Offsets a closed loop of straight and arc edges by a given distance, keeps the offset on the
 * same side of the loop for either winding, and reconnects the moved edges. OffsetEdgeLoop samples
 * points along the loop to find its winding and negates the offset for clockwise loops. It then
 * calls OffsetEdges, which moves each edge on its own, and ResetLoopEdgeVertex, which rejoins
 * neighbouring edges at their intersections. The Revit application kept from the constructor is
 * used to turn edges into curves and intersect them. Where two neighbours do not meet, a fixed
 * edge is inserted to bridge the gap.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using CydaRio.BalAndStepModule.CreateFootstep.Utils;
using Geometry = CydaRio.Ramp.Utils.Geometry;

namespace CydaRio.BalAndStepModule.CreateFootstep
{
    public class EdgeLoopOffsetEditor
    {
        /// <summary>
        /// Used only for its curve factory and passed to the intersection helper when corners are
        /// rejoined.
        /// </summary>
        private Autodesk.Revit.ApplicationServices.Application m_App;
        public EdgeLoopOffsetEditor(Autodesk.Revit.ApplicationServices.Application app)
        {
            m_App = app;
        }

        /// <summary>
        /// An empty list is returned when the loop's winding cannot be judged, so an empty result
        /// means failure rather than a loop with no edges.
        /// </summary>
        public List<LoopEdge> OffsetEdgeLoop(List<LoopEdge> loop, double offset)
        {
            List<XYZ> edgeLoopPoints = new List<XYZ>();
            // Each edge adds its start point and each arc also adds its midpoint, so the bulge of
            // arcs counts in the winding test; end points are skipped because in a closed loop
            // each one is the next edge's start.
            foreach (LoopEdge loopEdge in loop)
            {
                edgeLoopPoints.Add(loopEdge.StartPoint);
                if (loopEdge.IsArc)
                {
                    XYZ midPoint = Geometry.CalculatMidPoint(loopEdge.StartPoint, loopEdge.EndPoint, loopEdge.Center(), loopEdge.Normal());
                    edgeLoopPoints.Add(midPoint);
                }
            }

            List<LoopEdge> sameDirecLoop = new List<LoopEdge>();
            EdgeLoopAnalyser.RightHandwise direc = EdgeLoopAnalyser.RightHandwise._AntiClockwise;
            if (!EdgeLoopAnalyser.JudgeRightHandwise(edgeLoopPoints, ref direc))
            {
                return sameDirecLoop;
            }

            // Straight edges move to their left by a positive offset, and left is inside for an
            // anticlockwise loop but outside for a clockwise one, so negating keeps the same sign
            // moving toward the same side; e.g. 100 on a clockwise loop is applied as -100.
            if (EdgeLoopAnalyser.RightHandwise._Clockwise == direc)
            {
                offset = -offset;
            }

            // Edges are first offset independently, which opens gaps or makes overlaps at the
            // corners; ResetLoopEdgeVertex then repairs each joint.
            sameDirecLoop = OffsetEdges(loop, offset);
            ResetLoopEdgeVertex(ref sameDirecLoop);

            return sameDirecLoop;
        }

        /// <summary>
        /// Returns one edge per input edge in the same order, so indices match the input loop.
        /// </summary>
        private List<LoopEdge> OffsetEdges(List<LoopEdge> loop, double offset)
        {
            List<LoopEdge> offsetLoop = new List<LoopEdge>();
            for (int i = 0; i < loop.Count; i++)
            {
                LoopEdge loopEdge = loop[i];
                // Auxiliary edges are copied unchanged and are not offset.
                if (LoopEdge.EdgeType.ET_AuxEdge == loopEdge.TheEdgeType)
                {
                    LoopEdge loopEdgeTemp = new LoopEdge(loopEdge);
                    offsetLoop.Add(loopEdgeTemp);
                    continue;
                }

                XYZ startPoint = loopEdge.StartPoint;
                XYZ endPoint = loopEdge.EndPoint;
                if (loopEdge.IsArc)
                {
                    //圆弧
                    //坐标轴切换到圆弧下
                    XYZ center = loopEdge.Center();

                    // The arc is scaled about its fixed centre; an arc whose normal is +Z turns
                    // anticlockwise with its centre on the left, the side straight edges move
                    // toward, so the radius shrinks there and grows otherwise; e.g. radius 500,
                    // offset 100 gives 400 for a +Z normal and 600 for any other.
                    double len = (center - startPoint).GetLength();
                    double offsetLen = len + offset;
                    if (loopEdge.Normal().IsAlmostEqualTo(XYZ.BasisZ))
                    {
                        offsetLen = len - offset;
                    }

                    // The end points slide along their radial directions to the new radius; a
                    // negative offsetLen would put them on the far side of the centre.
                    XYZ startPointV = (startPoint - center).Normalize() * offsetLen;
                    XYZ endPointV = (endPoint - center).Normalize() * offsetLen;
                    //等比缩放圆弧，保持圆心不变
                    XYZ newStartPoint = center + startPointV;
                    XYZ newEndPoint = center + endPointV;

                    // Only the end points change; the bulge, curve id and edge type are carried
                    // over.
                    LoopEdge newLoopEdge = new LoopEdge(newStartPoint, newEndPoint,
                        loopEdge.Bulge, loopEdge.CurveId, loopEdge.TheEdgeType);
                    offsetLoop.Add(newLoopEdge);
                    continue;
                }

                //对直线进行偏移
                XYZ vector = (endPoint - startPoint).Normalize();
                //绕Z轴旋转90度,相当于垂直方向上的偏移向量
                XYZ offsetV = Geometry.RotateTo(vector, Math.PI / 2, XYZ.BasisZ) * offset;
                // Both ends move by the same vector, so the line keeps its direction and length;
                // e.g. an edge along +X with offset 2 moves 2 units toward +Y.
                XYZ offsetStartPoint = startPoint + offsetV;
                XYZ offsetEndPoint = endPoint + offsetV;

                LoopEdge newLoopEdgeStraight = new LoopEdge(offsetStartPoint, offsetEndPoint,
                    0, loopEdge.CurveId, loopEdge.TheEdgeType);
                offsetLoop.Add(newLoopEdgeStraight);
            }

            return offsetLoop;
        }

        /// <summary>
        /// Visits each joint between an edge and its successor, wrapping from the last edge to the
        /// first, and either moves both ends to their intersection or inserts a bridging edge.
        /// </summary>
        private void ResetLoopEdgeVertex(ref List<LoopEdge> loop)
        {
            for (int i = 0; i < loop.Count; i++)
            {
                LoopEdge curEdge = loop[i];
                int nextIndex = i + 1;
                if (i == loop.Count - 1)
                {
                    nextIndex = 0;
                }
                LoopEdge nextEdge = loop[nextIndex];

                // The possibly adjusted pair is written back at both indices so later joints see
                // the moved end points.
                if (ResetOneVertex(ref curEdge, ref nextEdge))
                {
                    loop[i] = curEdge;
                    loop[nextIndex] = nextEdge;
                }
                else
                {
                    //如果不相交，则添加辅助线
                    LoopEdge auxEdge = new LoopEdge(curEdge.EndPoint, nextEdge.StartPoint,
                        0, null, LoopEdge.EdgeType.ET_Fixed);
                    // The bridging edge goes between the pair, and ++i with the loop's own
                    // increment skips it, since its ends already meet both neighbours; the list
                    // grows by one, and the bound is read again each pass.
                    loop.Insert(nextIndex, auxEdge);
                    ++i;
                }
            }
        }

        /// <summary>
        /// Returns true when the ends already coincide or an intersection is found; the edges are
        /// changed only in the second case.
        /// </summary>
        private bool ResetOneVertex(ref LoopEdge curEdge, ref LoopEdge nextEdge)
        {
            if (curEdge.EndPoint.IsAlmostEqualTo(nextEdge.StartPoint))
            {
                return true;
            }

            Curve curveCur = curEdge.ConvertToCurve(m_App.Create);
            Curve curveNext = nextEdge.ConvertToCurve(m_App.Create);
            XYZ vectorMidPoint = Geometry.CalculatMidPoint(curEdge.EndPoint, nextEdge.StartPoint);
            XYZ intersectPoint = null;
            if (curEdge.IsArc && nextEdge.IsArc)
            {
                intersectPoint = Geometry.IntersectWithTwoCurves(curveCur, curveNext, vectorMidPoint, false, false, m_App);
            }
            else
            {
                intersectPoint = Geometry.IntersectWithTwoCurves(curveCur, curveNext, vectorMidPoint, true, true, m_App);
            }

            // No intersection leaves both edges untouched, and the caller bridges the gap instead.
            if (null == intersectPoint)
            {
                return false;
            }

            curEdge.EndPoint = intersectPoint;
            nextEdge.StartPoint = intersectPoint;
            return true;
        }
    }
}
