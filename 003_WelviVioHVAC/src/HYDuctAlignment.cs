/*
 * Moves a second duct so it lines up with a first, reference duct, or with a wall. Depending on
 * the method, the match is by centre line, side edge, top or bottom face, or wall face. Each
 * method reads the duct's axis from its location curve and returns whether the move succeeded.
 * DuctRoundBeam instead reroutes one duct between two points into a raised or lowered run joined
 * by elbows, inside a SubTransaction; it needs an open transaction from the caller.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using WelviVio.Revit;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 风管对齐：第一根为基准风管，移动第二根风管与之对齐
    /// </summary>
    public class HYDuctAlignment
    {
        /// <summary>
        /// Distances below this count as zero, in the model's length units.
        /// </summary>
        private const double Tolerance = 0.0001;

        /// <summary>
        /// 中线对齐：平面上垂直于基准风管移动，使两中心线重合
        /// </summary>
        public bool DuctAlignmentCentLine(IList<Duct> ducts)
        {
            // Needs two distinct, non-null ducts; the same duct picked twice returns false.
            if (ducts.Count < 2 || ducts[0] == null || ducts[1] == null || ducts[0].Id == ducts[1].Id)
            {
                return false;
            }
            HYLine baseLine = GetAxis(ducts[0]);
            HYLine line = GetAxis(ducts[1]);
            double distance = line.GetXYDistance(baseLine.Line);
            // A negative distance from GetXYDistance is treated as failure.
            if (distance < 0)
            {
                return false;
            }
            // Already aligned within Tolerance: report success without moving.
            if (distance < Tolerance)
            {
                return true;
            }
            // The move is GetXYVector scaled by -distance, horizontal only, so heights are kept.
            return ducts[1].Location.Move(line.GetXYVector(baseLine.Line) * -distance);
        }

        /// <summary>
        /// 边线对齐：所点的点在中心线哪一侧，就取那一侧的边线（离中心线半个宽度），平面上移动第二根使两边线重合
        /// </summary>
        public bool DuctAlignmentEdge(IList<Duct> ducts, IList<XYZ> points)
        {
            if (ducts.Count < 2 || points.Count < 2 || ducts[0] == null || ducts[1] == null || ducts[0].Id == ducts[1].Id)
            {
                return false;
            }
            HYLine baseLine = GetAxis(ducts[0]);
            HYLine line = GetAxis(ducts[1]);
            // Edge alignment is only defined for ducts parallel in plan.
            if (!line.IsXYParallel(baseLine.Line))
            {
                return false;
            }
            XYZ direction = baseLine.EndPoint - baseLine.StartPoint;
            // Rotates the base direction 90° in plan and drops Z; e.g. direction (1, 0, z) gives
            // normal (0, 1, 0).
            XYZ normal = new XYZ(-direction.Y, direction.X, 0).Normalize();
            // Worked case: base axis at y = 0, width 1, picked at y = 0.3 gives +0.5 → 0.5. Second
            // axis at y = 3, width 2, picked at y = 2.5 gives -0.5 → 2. The move is -1.5 along the
            // normal, so the second's lower edge lands at y = 0.5.
            double baseEdge = GetEdgeOffset(baseLine.StartPoint, points[0], normal, ducts[0].Width);
            double edge = GetEdgeOffset(line.StartPoint, points[1], normal, ducts[1].Width);
            return ducts[1].Location.Move(normal * (baseEdge - edge));
        }

        /// <summary>
        /// 顶部对齐（top 为 true）或底部对齐：竖向移动第二根，使两风管顶面或底面同高
        /// </summary>
        public bool DuctAlignmentHeight(IList<Duct> ducts, bool top)
        {
            if (ducts.Count < 2 || ducts[0] == null || ducts[1] == null || ducts[0].Id == ducts[1].Id)
            {
                return false;
            }
            // Top or bottom face sits half a height above or below the axis. E.g. base axis Z =
            // 10, height 2, top gives 11; second axis Z = 8, height 1 gives 8.5; the move is +2.5.
            double side = top ? 0.5 : -0.5;
            double baseHeight = GetAxis(ducts[0]).StartPoint.Z + side * ducts[0].Height;
            double height = GetAxis(ducts[1]).StartPoint.Z + side * ducts[1].Height;
            return ducts[1].Location.Move(new XYZ(0, 0, baseHeight - height));
        }

        /// <summary>
        /// 参照墙对齐：平面上移动风管，使其靠墙一侧的边线贴在墙面上
        /// </summary>
        public bool DuctAlignmentWall(Wall wall, Duct duct)
        {
            Line wallLine = (wall.Location as LocationCurve).Curve as Line;
            HYLine line = GetAxis(duct);
            // A wall whose location curve is not a line gets distance -1, so it fails the next
            // test.
            double distance = wallLine == null ? -1 : line.GetXYDistance(wallLine);
            // A duct axis lying on the wall line (distance below Tolerance) also returns false, as
            // there is no side to push toward.
            if (distance < Tolerance)
            {
                return false;
            }
            // E.g. wall width 1, duct width 2, distance 4: the move is 0.5 + 1 - 4 = -2.5, leaving
            // the axis 1.5 from the wall line so the duct edge touches the wall face.
            return duct.Location.Move(line.GetXYVector(wallLine) * (wall.Width / 2 + duct.Width / 2 - distance));
        }

        /// <summary>
        /// 风管升降（避让）：两点之间的一段升起 offSet（负值为下降），两端以 angle 的坡度升降，
        /// 弯头连接；两点须都在风管上，放不下两段坡度管时返回 false
        /// </summary>
        public bool DuctRoundBeam(IList<Duct> ducts, IList<XYZ> xyzs, double offSet, double angle)
        {
            if (ducts.Count < 1 || xyzs.Count < 2)
            {
                return false;
            }
            // A zero offset needs no change and counts as success.
            if (offSet == 0)
            {
                return true;
            }
            double tan = Math.Tan(angle);
            // run is the plan length of each slope. E.g. offSet 2 at angle π/4 (radians, as
            // Math.Tan takes) gives run 2. When tan is below Tolerance, run is 0 instead of
            // dividing by a near-zero value.
            double run = tan < Tolerance ? 0 : Math.Abs(offSet / tan);
            HYPiping<Duct> piping = new HYPiping<Duct>(ducts[0]);
            XYZ first = piping.GetProject(xyzs[0], true);
            XYZ second = piping.GetProject(xyzs[1], true);
            // Both projected points must lie on the duct and leave room for two slopes; with run 2
            // the points must be more than 4 apart.
            if (!piping.IsPointOnPipingCurve(first) || !piping.IsPointOnPipingCurve(second) || run * 2 >= first.DistanceTo(second))
            {
                return false;
            }
            // Orders the points so first is nearer the start connector, which the split order
            // below relies on.
            if (piping.StartConnector.Origin.DistanceTo(first) > piping.StartConnector.Origin.DistanceTo(second))
            {
                XYZ swap = first;
                first = second;
                second = swap;
            }
            Document doc = ducts[0].Document;
            SubTransaction subTransaction = new SubTransaction(doc);
            subTransaction.Start();
            try
            {
                XYZ direction = (second - first).Normalize();
                XYZ up = XYZ.BasisZ * offSet;
                // Splits at second first, keeping piece [1] as the part beyond it. A fresh wrapper
                // on ducts[0] then splits at first, and that piece [1], the stretch between the
                // points, is deleted.
                Duct outer = piping.Separate(second)[1];
                Duct middle = new HYPiping<Duct>(ducts[0]).Separate(first)[1];
                doc.Delete(middle.Id);
                // Four points give three ducts: a slope up (or down) over run, the shifted middle,
                // and a slope back to the original line at second.
                XYZ[] points = { first, first + direction * run + up, second - direction * run + up, second };
                List<Duct> run3 = new List<Duct>();
                for (int i = 0; i < 3; i++)
                {
                    // Each new duct copies the type, width and height of ducts[0].
                    Duct duct = doc.Create.NewDuct(points[i], points[i + 1], ducts[0].DuctType);
                    duct.Width = ducts[0].Width;
                    duct.Height = ducts[0].Height;
                    run3.Add(duct);
                }
                HYDuctConnect connect = new HYDuctConnect();
                // Elbows are made in order along the route; && stops at the first failure. The
                // subtransaction still commits, and result reports whether all four were made.
                bool result = connect.NewElbowFitting(new List<Duct> { ducts[0], run3[0] })
                    && connect.NewElbowFitting(new List<Duct> { run3[0], run3[1] })
                    && connect.NewElbowFitting(new List<Duct> { run3[1], run3[2] })
                    && connect.NewElbowFitting(new List<Duct> { run3[2], outer });
                subTransaction.Commit();
                return result;
            }
            catch
            {
                // Any exception undoes the splits and new ducts before being rethrown.
                subTransaction.RollBack();
                throw;
            }
        }

        private static HYLine GetAxis(Duct duct)
        {
            // Assumes a curve-located duct; endpoint 0 becomes the axis start used by every method
            // above.
            Curve curve = (duct.Location as LocationCurve).Curve;
            return new HYLine(curve.get_EndPoint(0), curve.get_EndPoint(1));
        }

        private static double GetEdgeOffset(XYZ axisPoint, XYZ picked, XYZ normal, double width)
        {
            // The sign of the picked point's offset along the normal picks the edge side; a point
            // on the axis counts as positive.
            double side = (picked - axisPoint).DotProduct(normal) >= 0 ? 0.5 : -0.5;
            return axisPoint.DotProduct(normal) + side * width;
        }
    }
}
