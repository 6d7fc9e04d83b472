/*
 * Static helpers make pipes from a sample pipe, read and reorder the end points of line-based
 * elements, and re-slope a pipe through a point. All plan measuring goes through DistanceXY and
 * GetXYIntersectRatios, which ignore Z. getIntersectLine and IsElementIntersectsElement both solve
 * the plan crossing of two segments and then use its two ratios: the first to lift a line to the
 * other's height, the second to test that the crossing lies within both segments. The one instance
 * method, ConnectPipeToEquipment, joins a family instance's free piping connectors to a pipe's
 * axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;

namespace WelviVio.Revit
{
    /// <summary>
    /// Revit工具：水管的新建、端点、坡度，元素的连接件、位置和平面相交
    /// </summary>
    public partial class HYRevitTools
    {
        /// <summary>
        /// 新建水管：类型、管径、系统类型和标高同样板水管
        /// </summary>
        public static Pipe NewPipe(Pipe pipe, XYZ startPoint, XYZ endPoint)
        {
            // The creation call takes only the pipe type, so diameter, system type and level are
            // copied from the sample afterwards.
            Pipe newPipe = pipe.Document.Create.NewPipe(startPoint, endPoint, pipe.PipeType);
            newPipe.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM).Set(pipe.Diameter);
            Parameter systemType = pipe.get_Parameter(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM);
            // A sample without the system type parameter leaves the new pipe with the system it
            // got at creation.
            if (systemType != null)
            {
                newPipe.get_Parameter(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM).Set(systemType.AsElementId());
            }
            newPipe.LevelId = pipe.LevelId;
            return newPipe;
        }

        /// <summary>
        /// 新建水管连接两个连接件：类型、管径、系统类型和标高同样板水管
        /// </summary>
        public static Pipe NewPipe(Pipe pipe, Connector connector, Connector otherConnector)
        {
            // Connector 0 of the new pipe is joined to connector, and connector 1 to
            // otherConnector.
            Pipe newPipe = NewPipe(pipe, connector.Origin, otherConnector.Origin);
            newPipe.ConnectorManager.Lookup(0).ConnectTo(connector);
            newPipe.ConnectorManager.Lookup(1).ConnectTo(otherConnector);
            return newPipe;
        }

        /// <summary>
        /// 风管或水管的中心线
        /// </summary>
        public static Line getDuctOrPipeLine(MEPCurve curve)
        {
            return (curve.Location as LocationCurve).Curve as Line;
        }

        /// <summary>
        /// 第二条线竖向移到与第一条线平面交点处同高，与第一条线相交
        /// </summary>
        public static Line getIntersectLine(Line line, Line otherLine)
        {
            // Example: line (0,0,0)-(10,0,10) and otherLine (5,-5,0)-(5,5,0) give ratios 0.5 and
            // 0.5, so z is 5, otherZ is 0, and otherLine is raised by 5.
            XYZ start = otherLine.get_EndPoint(0), end = otherLine.get_EndPoint(1);
            double[] ratios = GetXYIntersectRatios(line.get_EndPoint(0), line.get_EndPoint(1), start, end);
            if (ratios == null)
            {
                // Lines that are parallel in plan have no crossing, so the second line comes back
                // unmoved.
                return otherLine;
            }
            // The ratios may fall outside 0 to 1, so a height can be read on a line's extension
            // rather than on the segment itself.
            double z = line.get_EndPoint(0).Z + (line.get_EndPoint(1).Z - line.get_EndPoint(0).Z) * ratios[0];
            double otherZ = start.Z + (end.Z - start.Z) * ratios[1];
            XYZ move = new XYZ(0, 0, z - otherZ);
            return Line.CreateBound(start + move, end + move);
        }

        /// <summary>
        /// 两个元素的中心线在平面上相交（交点在两条线的两端之间）
        /// </summary>
        public static bool IsElementIntersectsElement(Element element, Element otherElement)
        {
            // An element without a location curve never counts as intersecting. For arcs only the
            // end points are used, so the chord is tested.
            Curve curve = (element.Location as LocationCurve)?.Curve;
            Curve otherCurve = (otherElement.Location as LocationCurve)?.Curve;
            if (curve == null || otherCurve == null)
            {
                return false;
            }
            double[] ratios = GetXYIntersectRatios(curve.get_EndPoint(0), curve.get_EndPoint(1), otherCurve.get_EndPoint(0), otherCurve.get_EndPoint(1));
            // Both ratios must lie in 0..1 inclusive, so segments that only touch at an end count.
            // Plan-parallel ones never do.
            return ratios != null && ratios.All(r => r >= 0 && r <= 1);
        }

        /// <summary>
        /// 元素（水管、风管）的起点和终点
        /// </summary>
        public static IList<XYZ> GetElementEndPoint(Element element)
        {
            Curve curve = (element.Location as LocationCurve).Curve;
            return new List<XYZ> { curve.get_EndPoint(0), curve.get_EndPoint(1) };
        }

        /// <summary>
        /// 水管两端按离点的远近排列：远端在前
        /// </summary>
        public static IList<XYZ> OrderPipePoint(Pipe pipe, XYZ point)
        {
            // Distances are in plan only. Ends at equal distance keep the order of
            // GetElementEndPoint, because OrderByDescending is stable.
            return GetElementEndPoint(pipe).OrderByDescending(p => DistanceXY(p, point)).ToList();
        }

        /// <summary>
        /// 从远端按远端到近端的坡度走到点处的高差
        /// </summary>
        public static double GetSlopValue(XYZ farPoint, XYZ nearPoint, XYZ point)
        {
            double run = DistanceXY(farPoint, nearPoint);
            // Example: far Z 0, near Z 1, run 100, point 50 from far in plan gives 0.5. A zero
            // plan run gives 0.
            return run < 1e-9 ? 0 : (nearPoint.Z - farPoint.Z) / run * DistanceXY(farPoint, point);
        }

        /// <summary>
        /// 水管的远端，和水管改坡经过点后的近端：从远端经过点的直线上，平面位置同原近端
        /// </summary>
        public static IList<XYZ> GetSlopPoint(Pipe pipe, XYZ point)
        {
            IList<XYZ> points = OrderPipePoint(pipe, point);
            double run = DistanceXY(points[0], point);
            // The far-to-point vector is scaled to the far-to-near plan run. Example: far (0,0,0),
            // near (10,0,0), point (5,0,1) give scale 2 and a near end of (10,0,2). A point over
            // the far end keeps the old near end.
            return new List<XYZ> { points[0], run < 1e-9 ? points[1] : points[0] + (point - points[0]) * (DistanceXY(points[0], points[1]) / run) };
        }

        /// <summary>
        /// 水管改为从起点到终点（改变坡度）
        /// </summary>
        public static void ChangePipeSlop(ref Pipe pipe, XYZ startPoint, XYZ endPoint)
        {
            (pipe.Location as LocationCurve).Curve = Line.CreateBound(startPoint, endPoint);
        }

        /// <summary>
        /// 族实例在该专业上的连接件
        /// </summary>
        public static List<Connector> GetElementConnector(FamilyInstance familyInstance, Domain domain)
        {
            if (familyInstance == null || familyInstance.MEPModel == null)
            {
                return new List<Connector>();
            }
            // A null instance or MEP model gives an empty list rather than an exception.
            return familyInstance.MEPModel.ConnectorManager.Connectors.Cast<Connector>().Where(c => c.Domain == domain).ToList();
        }

        /// <summary>
        /// 向量与两点连线垂直
        /// </summary>
        public static bool IsPlumbVector(XYZ vector, XYZ startPoint, XYZ endPoint)
        {
            // The tolerance is |cos| below 0.0001, about 0.006 degrees off square.
            return Math.Abs(vector.Normalize().DotProduct((endPoint - startPoint).Normalize())) < 0.0001;
        }

        /// <summary>
        /// 元素的位置点（线位置取中点）
        /// </summary>
        public static XYZ GetLoctaionPoint(Element element)
        {
            LocationPoint point = element.Location as LocationPoint;
            if (point != null)
            {
                return point.Point;
            }
            Curve curve = (element.Location as LocationCurve).Curve;
            // For a curve this is the mean of its two end points, which lies off the curve for an
            // arc.
            return (curve.get_EndPoint(0) + curve.get_EndPoint(1)) / 2;
        }

        public static double DistanceTwoXYZ(XYZ point, XYZ otherPoint)
        {
            return point.DistanceTo(otherPoint);
        }

        /// <summary>
        /// 设备的水管连接件各接一段水管到水管上：连接件与水管系统相同时，从连接件沿其方向接到水管上的垂足
        /// </summary>
        public void ConnectPipeToEquipment(FamilyInstance equipment, Pipe pipe)
        {
            if (equipment == null)
            {
                return;
            }
            Line axis = getDuctOrPipeLine(pipe);
            foreach (Connector connector in GetElementConnector(equipment, Domain.DomainPiping).Where(c => !c.IsConnected))
            {
                // A connector is skipped unless its system type equals that of the pipe's
                // connector 0.
                if (pipe.ConnectorManager.Lookup(0).PipeSystemType != connector.PipeSystemType)
                {
                    continue;
                }
                XYZ direction = axis.Direction;
                // This is the foot of the perpendicular from the connector onto the unbounded
                // axis, so it may lie beyond the pipe's ends.
                XYZ foot = axis.get_EndPoint(0) + direction * (connector.Origin - axis.get_EndPoint(0)).DotProduct(direction);
                // A connector already on the axis gets no pipe.
                if (foot.DistanceTo(connector.Origin) > 0.0001)
                {
                    pipe.Document.Create.NewPipe(foot, connector, pipe.PipeType);
                }
            }
        }

        private static double DistanceXY(XYZ point, XYZ otherPoint)
        {
            // Z is dropped, so points stacked vertically are at distance 0.
            return new XYZ(point.X - otherPoint.X, point.Y - otherPoint.Y, 0).GetLength();
        }

        /// <summary>
        /// 两条线段平面交点在各自线段上的比例（0 为起点，1 为终点），平面平行为 null
        /// </summary>
        private static double[] GetXYIntersectRatios(XYZ start, XYZ end, XYZ otherStart, XYZ otherEnd)
        {
            double dx = end.X - start.X, dy = end.Y - start.Y;
            double ex = otherEnd.X - otherStart.X, ey = otherEnd.Y - otherStart.Y;
            double denominator = dx * ey - dy * ex;
            // A near-zero plan cross product means parallel directions or a zero-length segment.
            if (Math.Abs(denominator) < 1e-12)
            {
                return null;
            }
            double fx = otherStart.X - start.X, fy = otherStart.Y - start.Y;
            // With f = otherStart − start, the code solves start + t·d = otherStart + s·e.
            // Crossing both sides with e gives t, and crossing with d gives s.
            return new[] { (fx * ey - fy * ex) / denominator, (fx * dy - fy * dx) / denominator };
        }
    }
}
