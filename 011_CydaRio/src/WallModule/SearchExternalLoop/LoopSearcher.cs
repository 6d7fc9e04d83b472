using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CydaRio.WallModule.SearchExternalLoop
{
    /// <summary>
    /// 外轮廓搜索: the curves meet at their ends; the outer boundary of each connected group is
    /// walked counter-clockwise (inside on the left), keeping the outside on the right at every
    /// turn. An edge walked once lies on the outer boundary; every other curve is an inner edge.
    /// </summary>
    public class LoopSearcher
    {
        private const double Tolerance = 1e-6;
        private ExternalCommandData m_Revit;

        public LoopSearcher(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        /// <summary>
        /// Returns the outer boundaries' curves, each turned to run counter-clockwise; the other
        /// curves are added to edgeCurves.
        /// </summary>
        public List<Curve> GetEdgeLoopsByEdgeList(List<Curve> curves, ref List<Curve> edgeCurves)
        {
            List<bool> forward = new List<bool>();
            List<int> outerEdges = GetOuterEdges(curves, forward);
            List<Curve> loops = new List<Curve>();
            for (int i = 0; i < curves.Count; i++)
            {
                int index = outerEdges.IndexOf(i);
                if (index < 0)
                {
                    edgeCurves.Add(curves[i]);
                }
                else
                {
                    loops.Add(forward[index] ? curves[i] : Reverse(curves[i]));
                }
            }
            return loops;
        }

        /// <summary>
        /// The indices of the curves on an outer boundary, and for each whether it is walked from
        /// its start to its end.
        /// </summary>
        public List<int> GetOuterEdges(List<Curve> curves, List<bool> forward)
        {
            List<XYZ> vertices = new List<XYZ>();
            List<int[]> ends = new List<int[]>();
            foreach (Curve curve in curves)
            {
                ends.Add(new[] { VertexIndex(vertices, curve.get_EndPoint(0)), VertexIndex(vertices, curve.get_EndPoint(1)) });
            }

            List<int> outerEdges = new List<int>();
            bool[] visited = new bool[vertices.Count];
            while (true)
            {
                // The lowest of the leftmost vertices not yet reached lies on its group's outer boundary.
                int start = -1;
                for (int v = 0; v < vertices.Count; v++)
                {
                    if (!visited[v] && (start < 0 || vertices[v].X < vertices[start].X - Tolerance ||
                        (Math.Abs(vertices[v].X - vertices[start].X) <= Tolerance && vertices[v].Y < vertices[start].Y)))
                    {
                        start = v;
                    }
                }
                if (start < 0)
                {
                    break;
                }
                MarkGroup(start, ends, visited);

                Dictionary<int, int> walked = new Dictionary<int, int>();
                Dictionary<int, bool> walkedForward = new Dictionary<int, bool>();
                int vertex = start;
                double backAngle = Math.PI;
                int firstEdge = -1;
                bool firstForward = true;
                for (int step = 0; step <= 2 * curves.Count; step++)
                {
                    int next = NextEdge(curves, ends, vertex, backAngle);
                    if (next < 0 || (next == firstEdge && Leaves(ends[next], vertex) == firstForward))
                    {
                        break;
                    }
                    if (firstEdge < 0)
                    {
                        firstEdge = next;
                        firstForward = Leaves(ends[next], vertex);
                    }
                    bool isForward = Leaves(ends[next], vertex);
                    walked[next] = walked.ContainsKey(next) ? walked[next] + 1 : 1;
                    walkedForward[next] = isForward;
                    int other = isForward ? ends[next][1] : ends[next][0];
                    backAngle = Angle(curves[next], !isForward);
                    vertex = other;
                }
                foreach (KeyValuePair<int, int> edge in walked)
                {
                    if (edge.Value == 1)
                    {
                        outerEdges.Add(edge.Key);
                        forward.Add(walkedForward[edge.Key]);
                    }
                }
            }
            return outerEdges;
        }

        private static bool Leaves(int[] ends, int vertex)
        {
            return ends[0] == vertex;
        }

        /// <summary>
        /// Of the edges at the vertex, the first counter-clockwise from the way back.
        /// </summary>
        private static int NextEdge(List<Curve> curves, List<int[]> ends, int vertex, double backAngle)
        {
            int best = -1;
            double bestTurn = double.MaxValue;
            for (int i = 0; i < curves.Count; i++)
            {
                if (ends[i][0] == ends[i][1] || (ends[i][0] != vertex && ends[i][1] != vertex))
                {
                    continue;
                }
                double turn = Angle(curves[i], ends[i][0] == vertex) - backAngle;
                while (turn <= Tolerance)
                {
                    turn += 2 * Math.PI;
                }
                if (turn < bestTurn)
                {
                    bestTurn = turn;
                    best = i;
                }
            }
            return best;
        }

        /// <summary>
        /// The plan angle of the curve's tangent leaving its start (or leaving its end).
        /// </summary>
        private static double Angle(Curve curve, bool fromStart)
        {
            XYZ end = curve.get_EndPoint(fromStart ? 0 : 1);
            XYZ near = curve.Evaluate(fromStart ? 1e-4 : 1 - 1e-4, true);
            return Math.Atan2(near.Y - end.Y, near.X - end.X);
        }

        private static void MarkGroup(int start, List<int[]> ends, bool[] visited)
        {
            Stack<int> stack = new Stack<int>();
            stack.Push(start);
            visited[start] = true;
            while (stack.Count > 0)
            {
                int vertex = stack.Pop();
                foreach (int[] edge in ends)
                {
                    int other = edge[0] == vertex ? edge[1] : (edge[1] == vertex ? edge[0] : -1);
                    if (other >= 0 && !visited[other])
                    {
                        visited[other] = true;
                        stack.Push(other);
                    }
                }
            }
        }

        private static int VertexIndex(List<XYZ> vertices, XYZ point)
        {
            XYZ plan = new XYZ(point.X, point.Y, 0);
            int index = vertices.FindIndex(v => v.IsAlmostEqualTo(plan, Tolerance));
            if (index < 0)
            {
                vertices.Add(plan);
                index = vertices.Count - 1;
            }
            return index;
        }

        private static Curve Reverse(Curve curve)
        {
            Arc arc = curve as Arc;
            if (arc != null)
            {
                return Arc.Create(arc.get_EndPoint(1), arc.get_EndPoint(0), arc.Evaluate(0.5, true));
            }
            return Line.CreateBound(curve.get_EndPoint(1), curve.get_EndPoint(0));
        }
    }
}
