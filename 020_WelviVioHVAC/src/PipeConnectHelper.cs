/*
 * Helps connect point-located elements to a pipe in one batch, and looks up connectors on pipes
 * and fittings. InitHYElement builds the per-element parameters. OrderByDistanceOfEnd then sets
 * the group and in-group indexes that PositionAssign reads, so it must run first. Positions along
 * the pipe are measured in plan from startPoint along the flattened start-to-end direction, and
 * the alignment methods move elements only in plan. Extension methods build pipes and follow
 * connector links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using WelviVio.HVAC;

namespace WelviVio.Revit
{
    /// <summary>
    /// 连接辅助（水管）：构件的连接件，管件的近端连接件，批量连接时构件相对于水管的位置、排序和对齐
    /// </summary>
    public partial class ConnectHelper
    {
        private const double PipeTolerance = 0.0001;

        /// <summary>
        /// 构件在该专业上的全部连接件
        /// </summary>
        public IList<Connector> GetHYElementConnector(Element element, Domain domain)
        {
            return HYRevitTools.GetElementConnector(element as FamilyInstance, domain);
        }

        /// <summary>
        /// 水管两端的连接件
        /// </summary>
        public IList<Connector> GetPipeConnectorEnd(Pipe pipe)
        {
            return pipe.ConnectorManager.Connectors.Cast<Connector>().Where(c => c.ConnectorType == ConnectorType.End).ToList();
        }

        /// <summary>
        /// 管件上离连接件最近的连接件
        /// </summary>
        public Connector GetNearConnector(FamilyInstance fitting, Connector connector)
        {
            // Ranked by origin distance; null when the fitting has no connectors.
            return fitting.MEPModel.ConnectorManager.Connectors.Cast<Connector>().OrderBy(c => c.Origin.DistanceTo(connector.Origin)).FirstOrDefault();
        }

        /// <summary>
        /// 三通的主管出口连接件（第二个连接件；第一、二个为主管，第三个为支管）
        /// </summary>
        public Connector GetTeeMainConnector(FamilyInstance tee)
        {
            return tee.MEPModel.ConnectorManager.Lookup(1);
        }

        /// <summary>
        /// 构件位置在水管（两端之间）上的投影，不在两端之间为 null
        /// </summary>
        public XYZ GetProjectOnPipe(Pipe pipe, Element element, double tolerance)
        {
            HYPiping<Pipe> hyPipe = new HYPiping<Pipe>(pipe);
            // The unbounded foot is accepted only if its clamped projection stays within
            // tolerance, that is, only if the foot lies between the pipe's ends.
            XYZ point = hyPipe.GetProject(HYRevitTools.GetLoctaionPoint(element), true);
            return hyPipe.GetProject(point).DistanceTo(point) < tolerance ? point : null;
        }

        /// <summary>
        /// 构件的批量连接参数：位置点、平面上指向水管的向量
        /// </summary>
        public IList<AutoConnectParameter> InitHYElement(Pipe pipe, IList<Element> elements)
        {
            HYPiping<Pipe> hyPipe = new HYPiping<Pipe>(pipe);
            IList<AutoConnectParameter> parameters = new List<AutoConnectParameter>();
            foreach (Element element in elements)
            {
                // Each element must have a LocationPoint. The stored vector runs in plan from the
                // element to its foot on the pipe's line, and is zero when the element sits
                // directly over the line.
                LocationPoint location = element.Location as LocationPoint;
                XYZ vector = hyPipe.GetProject(location.Point, true) - location.Point;
                parameters.Add(new AutoConnectParameter
                {
                    ElementId = element.Id,
                    LocationPoint = location,
                    VectorToDuct = new XYZ(vector.X, vector.Y, 0)
                });
            }
            return parameters;
        }

        /// <summary>
        /// 按投影点离起点的距离排序并分组：投影点相同的为一组（组号从 1 开始），组内序号从 1 开始
        /// </summary>
        public IList<AutoConnectParameter> OrderByDistanceOfEnd(XYZ startPoint, XYZ endPoint, IList<AutoConnectParameter> parameters)
        {
            XYZ direction = Flat(endPoint - startPoint).Normalize();
            // OrderBy is stable, so elements at equal stations keep their input order.
            List<AutoConnectParameter> ordered = parameters.OrderBy(p => Station(p, startPoint, direction)).ToList();
            for (int i = 0; i < ordered.Count; i++)
            {
                // An element starts a new group unless its station is within 0.01 of the previous
                // element's. For example, stations 2.000, 2.005 and 5.0 give groups 1, 1, 2 and
                // in-group indexes 1, 2, 1.
                bool sameGroup = i > 0 && Math.Abs(Station(ordered[i], startPoint, direction) - Station(ordered[i - 1], startPoint, direction)) < 0.01;
                ordered[i].IndexOfDuct = i == 0 ? 1 : ordered[i - 1].IndexOfDuct + (sameGroup ? 0 : 1);
                ordered[i].IndexOfElement = sameGroup ? ordered[i - 1].IndexOfElement + 1 : 1;
            }
            return ordered;
        }

        /// <summary>
        /// 位置：投影在两端以外为 2，同组构件在水管两侧为 3，其它为 1
        /// </summary>
        public IList<AutoConnectParameter> PositionAssign(IList<AutoConnectParameter> parameters, XYZ startPoint, XYZ endPoint)
        {
            XYZ direction = Flat(endPoint - startPoint).Normalize();
            double length = Flat(endPoint - startPoint).GetLength();
            foreach (AutoConnectParameter parameter in parameters)
            {
                double station = Station(parameter, startPoint, direction);
                // A group counts as both-sided when its members give more than one Side value; an
                // element on the line (Side 0) counts as a separate value.
                bool bothSides = parameters.Where(p => p.IndexOfDuct == parameter.IndexOfDuct).Select(p => Side(p, direction)).Distinct().Count() > 1;
                // Beyond the ends takes precedence: with a plan length of 10, a station of −1
                // gives 2 even when the group is both-sided.
                parameter.PositionFlag = station < -PipeTolerance || station > length + PipeTolerance ? 2 : (bothSides ? 3 : 1);
            }
            return parameters;
        }

        /// <summary>
        /// 同一组的构件已在一条垂直于水管的线上（到水管的向量相互平行）
        /// </summary>
        public bool IsElementAlign(IList<AutoConnectParameter> parameters)
        {
            // Every vector is compared with the first one, and a zero vector counts as aligned. An
            // empty list gives true, because the lambda never runs.
            return parameters.All(p => p.VectorToDuct.IsZeroLength() || parameters[0].VectorToDuct.IsZeroLength()
                || p.VectorToDuct.Normalize().CrossProduct(parameters[0].VectorToDuct.Normalize()).GetLength() < PipeTolerance);
        }

        /// <summary>
        /// 按所在的一侧排序：向量朝水管左侧的在前
        /// </summary>
        public IList<AutoConnectParameter> OrderByOfVector(IList<AutoConnectParameter> parameters)
        {
            XYZ reference = parameters[0].VectorToDuct;
            // Vectors pointing the same way as the first (dot product ≥ 0) come first and opposite
            // ones follow; the stable sort keeps the input order within each side. The list must
            // not be empty.
            return parameters.OrderBy(p => p.VectorToDuct.DotProduct(reference) >= 0 ? 0 : 1).ToList();
        }

        /// <summary>
        /// 平面上沿水管方向移动各构件，使其与第一个构件的投影点相同
        /// </summary>
        public void AlignElement(XYZ startPoint, XYZ endPoint, List<Element> elements)
        {
            XYZ direction = Flat(endPoint - startPoint).Normalize();
            XYZ first = HYRevitTools.GetLoctaionPoint(elements[0]);
            foreach (Element element in elements.Skip(1))
            {
                // The signed distance along the pipe from this element to the first; for the first
                // at station 3 and this element at 5, it moves by −2.
                double offset = (first - HYRevitTools.GetLoctaionPoint(element)).DotProduct(direction);
                ElementTransformUtils.MoveElement(element.Document, element.Id, direction * offset);
            }
        }

        /// <summary>
        /// 平面上垂直于水管移动构件，使其位于水管（或其延长线）的正上（下）方
        /// </summary>
        public void AlignElement(XYZ startPoint, XYZ endPoint, Element element)
        {
            XYZ direction = Flat(endPoint - startPoint).Normalize();
            XYZ point = HYRevitTools.GetLoctaionPoint(element);
            XYZ offset = Flat(startPoint - point);
            // Removing the along-pipe part leaves only the perpendicular plan offset, so the move
            // puts the element over the pipe's line without changing its height or its station.
            offset = offset - direction * offset.DotProduct(direction);
            ElementTransformUtils.MoveElement(element.Document, element.Id, offset);
        }

        private static double Station(AutoConnectParameter parameter, XYZ startPoint, XYZ direction)
        {
            return Flat(parameter.LocationPoint.Point - startPoint).DotProduct(direction);
        }

        private static int Side(AutoConnectParameter parameter, XYZ direction)
        {
            double cross = direction.CrossProduct(parameter.VectorToDuct).Z;
            // +1 on one side of the pipe, −1 on the other, and 0 for a vector within tolerance of
            // the pipe direction.
            return Math.Abs(cross) < PipeTolerance ? 0 : Math.Sign(cross);
        }

        private static XYZ Flat(XYZ vector)
        {
            return new XYZ(vector.X, vector.Y, 0);
        }
    }

    /// <summary>
    /// 水管、连接件的扩展方法
    /// </summary>
    public static class HYPipeExtension
    {
        /// <summary>
        /// 同类型、同管径的新水管
        /// </summary>
        public static Pipe NewPipe(this Pipe pipe, XYZ startPoint, XYZ endPoint)
        {
            return HYRevitTools.NewPipe(pipe, startPoint, endPoint);
        }

        /// <summary>
        /// 元素中心线的端点（0 起点，1 终点）
        /// </summary>
        public static XYZ GetElementCurve(this Element element, int index)
        {
            return (element.Location as LocationCurve).Curve.get_EndPoint(index);
        }

        /// <summary>
        /// 与连接件相连的其它构件的连接件，未连接为 null
        /// </summary>
        public static Connector GetConnectConnector(this Connector connector)
        {
            // Skips references back to the connector's own element, returning the first connector
            // that belongs to another element.
            return connector.AllRefs.Cast<Connector>().FirstOrDefault(c => c.Owner.Id != connector.Owner.Id);
        }
    }
}
