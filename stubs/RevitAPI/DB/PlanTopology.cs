// Stand-in for the CAD program's API: the plan topology of a level: the closed regions that the
// straight walls of the level enclose, found as the faces of the graph of their location lines
// (walls meeting end to end; a wall that ends on another's line splits it there).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class PlanTopology
    {
        internal PlanTopology(Document document, Level level)
        {
            List<XYZ> nodes = new List<XYZ>();
            Func<XYZ, int> node = p =>
            {
                XYZ flat = new XYZ(p.X, p.Y, 0);
                int found = nodes.FindIndex(n => n.IsAlmostEqualTo(flat, 1e-6));
                if (found >= 0) return found;
                nodes.Add(flat);
                return nodes.Count - 1;
            };
            List<Line> lines = document.Elements.OfType<Wall>().Where(w => w.LevelId == level.Id)
                .Select(w => (w.Location as LocationCurve)?.Curve as Line).Where(l => l != null).ToList();
            foreach (Line line in lines)
            {
                node(line.get_EndPoint(0));
                node(line.get_EndPoint(1));
            }
            // Each piece of a wall line between the nodes on it gives an edge both ways.
            List<Tuple<int, int>> edges = new List<Tuple<int, int>>();
            foreach (Line line in lines)
            {
                XYZ start = nodes[node(line.get_EndPoint(0))], along = nodes[node(line.get_EndPoint(1))] - start;
                if (along.IsZeroLength()) continue;
                List<int> onLine = Enumerable.Range(0, nodes.Count)
                    .Where(i => along.CrossProduct(nodes[i] - start).GetLength() / along.GetLength() < 1e-6)
                    .Select(i => Tuple.Create(i, (nodes[i] - start).DotProduct(along) / along.DotProduct(along)))
                    .Where(t => t.Item2 > -1e-9 && t.Item2 < 1 + 1e-9).OrderBy(t => t.Item2).Select(t => t.Item1).ToList();
                for (int k = 1; k < onLine.Count; k++)
                {
                    edges.Add(Tuple.Create(onLine[k - 1], onLine[k]));
                    edges.Add(Tuple.Create(onLine[k], onLine[k - 1]));
                }
            }
            Func<int, int, double> angle = (from, to) => Math.Atan2(nodes[to].Y - nodes[from].Y, nodes[to].X - nodes[from].X);
            HashSet<Tuple<int, int>> used = new HashSet<Tuple<int, int>>();
            List<PlanCircuit> circuits = new List<PlanCircuit>();
            foreach (Tuple<int, int> start in edges)
            {
                if (used.Contains(start)) continue;
                // Walk the face on the left of each edge: at each node take the edge turning most to the right of the way back.
                List<XYZ> corners = new List<XYZ>();
                Tuple<int, int> edge = start;
                while (edge != null && used.Add(edge))
                {
                    corners.Add(nodes[edge.Item1]);
                    int at = edge.Item2;
                    double back = angle(at, edge.Item1);
                    edge = edges.Where(e => e.Item1 == at && (e.Item2 != edge.Item1 || edges.Count(o => o.Item1 == at) == 1))
                        .OrderBy(e => ((back - angle(at, e.Item2)) % (2 * Math.PI) + 2 * Math.PI) % (2 * Math.PI))
                        .FirstOrDefault();
                    if (edge != null && edge.Equals(start)) break;
                }
                PlanCircuit circuit = new PlanCircuit(corners, level);
                if (edge != null && edge.Equals(start) && circuit.Area > 1e-9) circuits.Add(circuit);
            }
            Circuits = new PlanCircuitSet(circuits);
        }

        public PlanCircuitSet Circuits { get; }
    }
}
