using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CydaRio.AxisModule;
using Edge = CydaRio.ColumnModule.DataDefine.Edge;

namespace CydaRio.ColumnModule.Utils
{
    /// <summary>
    /// 结构环路搜索: builds the nodes where poles meet, trims the poles' side lines against their
    /// neighbours at each node, and chains curves into a closed loop.
    /// </summary>
    public class StructureLoopSearcher
    {
        protected ExternalCommandData m_Revit;
        protected bool m_IsSearchEdgeLoops;

        public StructureLoopSearcher(ExternalCommandData commandData, bool isSearchEdgeLoops)
        {
            m_Revit = commandData;
            m_IsSearchEdgeLoops = isSearchEdgeLoops;
        }

        /// <summary>
        /// The curves joined end to end into one closed loop, each line turned to run on from the
        /// one before; empty when they do not close or some are left over.
        /// </summary>
        public List<Curve> GetEdgeLoopsByEdgeList(List<Curve> curves)
        {
            List<Curve> loop = new List<Curve>();
            if (curves.Count == 0)
                return loop;
            List<Curve> rest = new List<Curve>(curves);
            loop.Add(rest[0]);
            rest.RemoveAt(0);
            XYZ first = loop[0].get_EndPoint(0);
            XYZ current = loop[0].get_EndPoint(1);
            while (rest.Count > 0)
            {
                int index = rest.FindIndex(c => c.get_EndPoint(0).IsAlmostEqualTo(current) || c.get_EndPoint(1).IsAlmostEqualTo(current));
                if (index < 0)
                    return new List<Curve>();
                Curve next = rest[index];
                rest.RemoveAt(index);
                if (!next.get_EndPoint(0).IsAlmostEqualTo(current))
                    next = Reversed(next);
                loop.Add(next);
                current = next.get_EndPoint(1);
            }
            if (!current.IsAlmostEqualTo(first))
                return new List<Curve>();
            return loop;
        }

        /// <summary>
        /// One node per pole end position, holding the poles that end there, sorted by direction.
        /// </summary>
        protected void InitData(List<Structure2DPole> poles, ref List<Structure2DNode> nodes)
        {
            foreach (Structure2DPole pole in poles)
            {
                foreach (XYZ position in new[] { pole.StartPoint, pole.EndPoint })
                {
                    Structure2DNode node = FindNodeByPos(nodes, position);
                    if (node == null)
                    {
                        node = new Structure2DNode(position, new List<Structure2DPole>());
                        nodes.Add(node);
                    }
                    node.PoleList.Add(pole);
                }
            }
            foreach (Structure2DNode node in nodes)
                SortPoles(node);
        }

        protected Structure2DNode FindNodeByPos(List<Structure2DNode> nodes, XYZ position)
        {
            return nodes.FirstOrDefault(n => n.Position.IsAlmostEqualTo(position));
        }

        /// <summary>
        /// At each node of two or more poles, the side lines between neighbouring poles are cut
        /// where they meet; poles running on in line with different widths keep the step between
        /// their sides.
        /// </summary>
        protected void TrimAllNode(ref List<Structure2DNode> nodes)
        {
            foreach (Structure2DNode node in nodes)
            {
                if (node.PoleList.Count < 2)
                    continue;
                SortPoles(node);
                XYZ position = node.Position;
                int count = node.PoleList.Count;
                for (int i = 0; i < count; i++)
                {
                    // With two poles the second pair is the first one seen from the other side.
                    if (count == 2 && i == 1)
                        break;
                    Structure2DPole right = node.PoleList[i];
                    Structure2DPole left = node.PoleList[(i + 1) % count];
                    bool rightSide = LeftSideIsPositive(right, position);
                    bool leftSide = !LeftSideIsPositive(left, position);
                    TrimPair(position, right, rightSide, left, leftSide);
                    if (count == 2)
                        TrimPair(position, left, LeftSideIsPositive(left, position), right, !LeftSideIsPositive(right, position));
                }
            }
        }

        /// <summary>
        /// Cuts the first pole's side and the second pole's side at the node where they meet.
        /// </summary>
        private void TrimPair(XYZ position, Structure2DPole first, bool firstPositive, Structure2DPole second, bool secondPositive)
        {
            XYZ firstPoint = firstPositive ? first.CurPositiveStartPoint(position) : first.CurNegativeStartPoint(position);
            XYZ secondPoint = secondPositive ? second.CurPositiveStartPoint(position) : second.CurNegativeStartPoint(position);
            XYZ cross = SideCrossing(position, first, firstPoint, second, secondPoint);
            if (cross != null)
            {
                first.SetSidePoint(position, firstPositive, cross);
                second.SetSidePoint(position, secondPositive, cross);
            }
            else if (!firstPoint.IsAlmostEqualTo(secondPoint))
            {
                first.SetVariableCrossSection(position, firstPositive, new Edge(firstPoint, secondPoint, 0));
            }
        }

        /// <summary>
        /// Where the two side lines (lines, or circles of arc poles) meet, nearest the node; null
        /// when they run side by side.
        /// </summary>
        private XYZ SideCrossing(XYZ position, Structure2DPole first, XYZ firstPoint, Structure2DPole second, XYZ secondPoint)
        {
            List<XYZ> points = new List<XYZ>();
            if (!first.IsArcPole && !second.IsArcPole)
            {
                XYZ d1 = first.DirectionFrom(position), d2 = second.DirectionFrom(position);
                double cross = d1.X * d2.Y - d1.Y * d2.X;
                if (Math.Abs(cross) < 1e-9)
                    return null;
                XYZ w = secondPoint - firstPoint;
                double t = (w.X * d2.Y - w.Y * d2.X) / cross;
                return firstPoint + d1 * t;
            }
            if (first.IsArcPole && second.IsArcPole)
                points = CircleCrossings(first.Center, first.Center.DistanceTo(firstPoint), second.Center, second.Center.DistanceTo(secondPoint));
            else if (first.IsArcPole)
                points = LineCircleCrossings(secondPoint, second.DirectionFrom(position), first.Center, first.Center.DistanceTo(firstPoint));
            else
                points = LineCircleCrossings(firstPoint, first.DirectionFrom(position), second.Center, second.Center.DistanceTo(secondPoint));
            return points.OrderBy(p => p.DistanceTo(position)).FirstOrDefault();
        }

        private static List<XYZ> LineCircleCrossings(XYZ point, XYZ direction, XYZ center, double radius)
        {
            List<XYZ> points = new List<XYZ>();
            XYZ foot = point + direction * (center - point).DotProduct(direction);
            double distance = foot.DistanceTo(center);
            if (distance > radius)
                return points;
            double half = Math.Sqrt(radius * radius - distance * distance);
            points.Add(foot + direction * half);
            points.Add(foot - direction * half);
            return points;
        }

        private static List<XYZ> CircleCrossings(XYZ center1, double radius1, XYZ center2, double radius2)
        {
            List<XYZ> points = new List<XYZ>();
            double distance = center1.DistanceTo(center2);
            if (distance < 1e-9 || distance > radius1 + radius2 || distance < Math.Abs(radius1 - radius2))
                return points;
            double along = (radius1 * radius1 - radius2 * radius2 + distance * distance) / (2 * distance);
            double half = Math.Sqrt(Math.Max(0, radius1 * radius1 - along * along));
            XYZ axis = (center2 - center1).Normalize();
            XYZ foot = center1 + axis * along;
            XYZ normal = new XYZ(-axis.Y, axis.X, 0);
            points.Add(foot + normal * half);
            points.Add(foot - normal * half);
            return points;
        }

        /// <summary>
        /// Whether the pole's positive side lies on the left of its direction from the node.
        /// </summary>
        private static bool LeftSideIsPositive(Structure2DPole pole, XYZ position)
        {
            XYZ direction = pole.DirectionFrom(position);
            XYZ side = pole.CurPositiveStartPoint(position) - position;
            return direction.X * side.Y - direction.Y * side.X > 0;
        }

        private static void SortPoles(Structure2DNode node)
        {
            XYZ position = node.Position;
            List<Structure2DPole> sorted = node.PoleList.OrderBy(p => Geometry.getAngle(XYZ.Zero, p.DirectionFrom(position))).ToList();
            node.PoleList.Clear();
            node.PoleList.AddRange(sorted);
        }

        private Curve Reversed(Curve curve)
        {
            Arc arc = curve as Arc;
            if (arc == null)
                return Line.get_Bound(curve.get_EndPoint(1), curve.get_EndPoint(0));
            XYZ middle = Geometry.CalculatMidPoint(arc.get_EndPoint(0), arc.get_EndPoint(1), arc.Center, arc.Normal);
            return m_Revit.Application.Application.Create.NewArc(arc.get_EndPoint(1), arc.get_EndPoint(0), middle);
        }
    }
}
