/*
 * Wraps one MEP curve (a pipe or a duct) to answer geometric questions about it and to edit it.
 * Geometry comes from the connectors looked up by index 0 and 1, treated as start and end.
 * Direction is the unit vector from end 0 to end 1, and most tests compare against one fixed
 * tolerance. Questions about a second curve wrap it in another HYPiping and run the same helpers
 * on both. Separate, Combine, Extend and ChangeFirstTee change the Revit document, so they must
 * run inside an open transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;

namespace WelviVio.Revit
{
    /// <summary>
    /// 管道（水管、风管）：端头连接件、投影、相交、平行的判断，打断、合并、延长
    /// </summary>
    public class HYPiping<T> where T : MEPCurve
    {
        /// <summary>
        /// Used both as a distance in Revit internal units and as the sine of the angle between
        /// unit directions.
        /// </summary>
        private const double Tolerance = 0.0001;

        private T piping;

        /// <summary>
        /// Set only by the two-argument constructor; otherwise it stays null.
        /// </summary>
        private XYZ globalPoint;

        public HYPiping(T piping)
        {
            this.piping = piping;
        }

        /// <param name="globalPoint">在管道上的点取点</param>
        public HYPiping(T piping, XYZ globalPoint)
        {
            this.piping = piping;
            this.globalPoint = globalPoint;
        }

        public T Piping
        {
            get { return this.piping; }
        }

        /// <summary>
        /// 点取点
        /// </summary>
        public XYZ GlobalPoint
        {
            get { return this.globalPoint; }
        }

        /// <summary>
        /// 起点连接件（读取时的位置）
        /// </summary>
        public HYConnector StartConnector
        {
            // A new wrapper of connector 0 on each read, so it reflects the element as it is at
            // that moment.
            get { return new HYConnector(GetEnd(0)); }
        }

        /// <summary>
        /// 终点连接件（读取时的位置）
        /// </summary>
        public HYConnector EndConnector
        {
            get { return new HYConnector(GetEnd(1)); }
        }

        public Curve GetLocationCurve()
        {
            return (this.piping.Location as LocationCurve).Curve;
        }

        public double GetDiameter()
        {
            return this.piping.Diameter;
        }

        /// <summary>
        /// 管道的系统类型
        /// </summary>
        public ElementId GetSystemElementId()
        {
            Parameter parameter = this.piping.get_Parameter(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM);
            return parameter == null ? ElementId.InvalidElementId : parameter.AsElementId();
        }

        /// <summary>
        /// 管道起点连接件的水管系统分类（风管系统分类不填）
        /// </summary>
        public HYPipingSystemType GetConnectorPipingSystemType()
        {
            HYPipingSystemType systemType = new HYPipingSystemType();
            systemType.pipeSystemType = GetEnd(0).PipeSystemType;
            return systemType;
        }

        /// <summary>
        /// 离点最近的端头连接件
        /// </summary>
        public Connector GetCloseConnector(XYZ point)
        {
            // On equal distances, end 0 wins.
            return GetEnd(0).Origin.DistanceTo(point) <= GetEnd(1).Origin.DistanceTo(point) ? GetEnd(0) : GetEnd(1);
        }

        /// <summary>
        /// 离点最远的端头连接件
        /// </summary>
        public Connector GetDistanceConnector(XYZ point)
        {
            // The opposite end from the one GetCloseConnector picks, so on a tie this returns end
            // 1.
            return GetCloseConnector(point) == GetEnd(0) ? GetEnd(1) : GetEnd(0);
        }

        /// <summary>
        /// 接管件用的连接件：离点最近的端头
        /// </summary>
        public Connector GetAppropriateConnector(XYZ point)
        {
            return GetCloseConnector(point);
        }

        /// <summary>
        /// 两根管道相对的一对端头：本管的在前，另一根的在后
        /// </summary>
        public IList<Connector> GetAppropriateConnector(T otherPiping)
        {
            HYPiping<T> other = new HYPiping<T>(otherPiping);
            // Tries all four end pairings and keeps the one with the shortest gap; for ends at
            // x=0,10 and x=12,20 this gives the end at 10 and the end at 12. Ties keep enumeration
            // order, because OrderBy is stable.
            return (from mine in new[] { GetEnd(0), GetEnd(1) }
                    from theirs in new[] { other.GetEnd(0), other.GetEnd(1) }
                    orderby mine.Origin.DistanceTo(theirs.Origin)
                    select new List<Connector> { mine, theirs }).First();
        }

        /// <summary>
        /// 点在管道中心线上的投影；unBound 为 true 时投到中心线的延长线上
        /// </summary>
        public XYZ GetProject(XYZ point, bool unBound = false)
        {
            XYZ start = GetEnd(0).Origin;
            XYZ direction = GetDirection();
            // The signed distance along the axis from end 0. When bounded, it is clamped to [0,
            // curve length], so a point at 13 along a 10-long curve projects onto end 1.
            double parameter = (point - start).DotProduct(direction);
            if (!unBound)
            {
                parameter = Math.Max(0, Math.Min(GetLocationCurve().Length, parameter));
            }
            return start + direction * parameter;
        }

        /// <summary>
        /// 点在中心线所在直线上的投影
        /// </summary>
        public XYZ GetLineProject(XYZ point)
        {
            return GetProject(point, true);
        }

        /// <summary>
        /// 点取点在中心线上的对应点
        /// </summary>
        public XYZ GetGlobalOnCenterLinePoint(XYZ point)
        {
            // Same unbounded projection as GetLineProject; it projects the argument, not the
            // stored GlobalPoint.
            return GetProject(point, true);
        }

        /// <summary>
        /// 点在管道中心线（两端之间）上
        /// </summary>
        public bool IsPointOnPipingCurve(XYZ point)
        {
            // Because the projection is clamped, a point on the line but beyond either end lies
            // farther than tolerance from its projection and fails this test.
            return GetProject(point).DistanceTo(point) < Tolerance;
        }

        /// <summary>
        /// 点在管道中心线所在直线上
        /// </summary>
        public bool IsPointOnPipingLine(XYZ point)
        {
            return GetProject(point, true).DistanceTo(point) < Tolerance;
        }

        /// <summary>
        /// 另一根管道与本管在同一直线上
        /// </summary>
        public bool IsPipingOnLine(T otherPiping)
        {
            HYPiping<T> other = new HYPiping<T>(otherPiping);
            // Both ends of the other curve must lie within tolerance of this curve's infinite
            // line.
            return IsPointOnPipingLine(other.GetEnd(0).Origin) && IsPointOnPipingLine(other.GetEnd(1).Origin);
        }

        public bool IsParallel(T otherPiping)
        {
            return IsParallel(new HYPiping<T>(otherPiping).GetDirection());
        }

        public bool IsParallel(Line line)
        {
            return IsParallel(line.Direction);
        }

        /// <summary>
        /// 平面投影平行
        /// </summary>
        public bool IsXYParallel(T otherPiping)
        {
            XYZ mine = Flat(GetDirection());
            XYZ theirs = Flat(new HYPiping<T>(otherPiping).GetDirection());
            // A vertical curve flattens to zero length and so counts as parallel in plan to
            // anything. The Z of the cross product of the two flattened unit vectors is the sine
            // of their plan angle.
            return mine.IsZeroLength() || theirs.IsZeroLength() || Math.Abs(mine.Normalize().CrossProduct(theirs.Normalize()).Z) < Tolerance;
        }

        /// <summary>
        /// 两根管道中心线所在直线相交（不平行且共面）
        /// </summary>
        public bool IsIntersection(T otherPiping)
        {
            return IntersectionPoint(otherPiping) != null;
        }

        /// <summary>
        /// 两根管道中心线所在直线的交点，不相交为 null
        /// </summary>
        public XYZ IntersectionPoint(T otherPiping)
        {
            return IntersectionPoint(otherPiping, Tolerance);
        }

        /// <param name="tolerance">两直线最近距离小于此值即算相交</param>
        public XYZ IntersectionPoint(T otherPiping, double tolerance)
        {
            HYPiping<T> other = new HYPiping<T>(otherPiping);
            // Parallel lines have no single closest pair of points, so null is returned before the
            // closest-point formula is used.
            if (IsParallel(other.GetDirection()))
            {
                return null;
            }
            // Each curve's closest point to the other line; the lines meet when these two points
            // coincide within tolerance, and the point on this curve is returned.
            XYZ mine = GetDefferentPlaneInstersection(otherPiping);
            XYZ theirs = other.GetDefferentPlaneInstersection(this.piping);
            return mine.DistanceTo(theirs) < tolerance ? mine : null;
        }

        /// <summary>
        /// 本管中心线上离另一根管道中心线最近的点（两直线异面时公垂线的垂足）
        /// </summary>
        public XYZ GetDefferentPlaneInstersection(T otherPiping)
        {
            HYPiping<T> other = new HYPiping<T>(otherPiping);
            XYZ p1 = GetEnd(0).Origin, d1 = GetDirection();
            XYZ p2 = other.GetEnd(0).Origin, d2 = other.GetDirection();
            // Closest point on p1 + t·d1 to p2 + s·d2 with unit directions; b is the cosine
            // between them, and 1 − b² vanishes only for parallel lines. Example: this line along
            // X from the origin, the other along Y through (3,0,5): b = 0, w = (−3,0,−5), t = 3,
            // giving (3,0,0).
            double b = d1.DotProduct(d2);
            double denominator = 1 - b * b;
            if (Math.Abs(denominator) < 1e-12)
            {
                return GetProject(p2, true);
            }
            XYZ w = p1 - p2;
            double t = (b * d2.DotProduct(w) - d1.DotProduct(w)) / denominator;
            return p1 + d1 * t;
        }

        /// <summary>
        /// 平面上从点指向管道中心线的单位向量，点在中心线上时为 null
        /// </summary>
        public XYZ GetXYVectorPointToPiping(XYZ point)
        {
            XYZ vector = Flat(GetProject(point, true) - point);
            // The flattened vector is zero when the point lies straight above or below the line.
            return vector.GetLength() < Tolerance ? null : vector.Normalize();
        }

        /// <summary>
        /// 两根管道的位置关系：
        /// 共面 10 共线，11 平行，12 端头相交（弯头），13 一根端头交在另一根中部（三通），14 中部相交（四通）；
        /// 异面 20 一根的端头在另一根的正上（下）方，21 平面投影平行，22 其它
        /// </summary>
        public int CheckPipingsPosition(T otherPiping)
        {
            HYPiping<T> other = new HYPiping<T>(otherPiping);
            // Collinear curves are also parallel, so 10 must be tested before 11; both are tested
            // before intersection, which is null for parallel lines.
            if (IsPipingOnLine(otherPiping))
            {
                return 10;
            }
            if (IsParallel(otherPiping))
            {
                return 11;
            }
            XYZ point = IntersectionPoint(otherPiping);
            if (point != null)
            {
                bool inMine = IsInside(point);
                bool inTheirs = other.IsInside(point);
                // IsInside excludes the ends, so 12 covers meeting at the ends and also lines that
                // meet only on the extensions of both curves.
                return inMine && inTheirs ? 14 : (inMine || inTheirs ? 13 : 12);
            }
            // For lines that do not meet, each end of either curve is checked against the other
            // curve's span in plan; an end whose plan position matches gives 20.
            foreach (HYPiping<T>[] pair in new[] { new[] { this, other }, new[] { other, this } })
            {
                foreach (Connector end in new[] { pair[0].GetEnd(0), pair[0].GetEnd(1) })
                {
                    XYZ below = pair[1].GetFlatProject(end.Origin);
                    // GetFlatProject returns a 3D point on the other segment, so only the
                    // horizontal offset is compared here and the height difference is ignored.
                    if (below != null && Flat(below - end.Origin).GetLength() < Tolerance)
                    {
                        return 20;
                    }
                }
            }
            return IsXYParallel(otherPiping) ? 21 : 22;
        }

        /// <summary>
        /// 平行的两根管道：一根的端头和它在另一根上的垂足（垂足在另一根两端之间）；
        /// 先找另一根的端头在本管上的垂足，没有时为 null
        /// </summary>
        public IList<XYZ> GetAppAndEndPoint(T otherPiping)
        {
            HYPiping<T> other = new HYPiping<T>(otherPiping);
            foreach (HYPiping<T>[] pair in new[] { new[] { other, this }, new[] { this, other } })
            {
                // Only unconnected ends are tried, the other curve's ends first. The required gap
                // above tolerance rules out an end that already lies on the target line.
                foreach (Connector end in new[] { pair[0].GetEnd(0), pair[0].GetEnd(1) }.Where(c => !c.IsConnected))
                {
                    XYZ foot = pair[1].GetProject(end.Origin, true);
                    if (pair[1].IsInside(foot) && foot.DistanceTo(end.Origin) > Tolerance)
                    {
                        return new List<XYZ> { end.Origin, foot };
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 在点处打断管道：原管道留在起点一侧，新管道在终点一侧（接原终点的连接），返回两段
        /// </summary>
        public IList<T> Separate(XYZ point)
        {
            Document doc = this.piping.Document;
            // The cut lies at the foot on the unbounded line, so a picked point off the pipe still
            // cuts at its perpendicular foot; the zero-offset copy becomes the second segment.
            XYZ cut = GetProject(point, true);
            ElementId copyId = ElementTransformUtils.CopyElement(doc, this.piping.Id, XYZ.Zero).First();
            T newPiping = doc.GetElement(copyId) as T;
            Connector oldEnd = GetEnd(1);
            XYZ end = oldEnd.Origin;
            // The connections on end 1 are recorded and dropped before either curve is reshaped.
            // They are then remade on the copy's connector 1, which now lies at the old end point.
            List<Connector> joined = oldEnd.AllRefs.Cast<Connector>().ToList();
            foreach (Connector c in joined)
            {
                oldEnd.DisconnectFrom(c);
            }
            (newPiping.Location as LocationCurve).Curve = Line.CreateBound(cut, end);
            (this.piping.Location as LocationCurve).Curve = Line.CreateBound(GetEnd(0).Origin, cut);
            foreach (Connector c in joined)
            {
                newPiping.ConnectorManager.Lookup(1).ConnectTo(c);
            }
            return new List<T> { this.piping, newPiping };
        }

        /// <summary>
        /// 合并同一直线上的另一根管道：本管延长到两根管道最远的两端，接上另一根远端的连接，删除另一根
        /// </summary>
        public T Combine(T otherPiping)
        {
            HYPiping<T> other = new HYPiping<T>(otherPiping);
            // Far ends are chosen relative to the other curve's midpoint. For this curve 0–5 and
            // the other 6–10, otherFar is at 10, myFar at 0, and myNear moves from 5 to 10.
            Connector otherFar = other.GetDistanceConnector(GetCenter());
            Connector myFar = GetDistanceConnector(other.GetCenter());
            XYZ farPoint = otherFar.Origin;
            // The far-end connections are recorded first, because every connection of the other
            // curve is cut and the curve is deleted before they are remade on this curve's near
            // end.
            List<Connector> joined = otherFar.AllRefs.Cast<Connector>().ToList();
            foreach (Connector c in otherPiping.ConnectorManager.Connectors.Cast<Connector>().ToList())
            {
                foreach (Connector r in c.AllRefs.Cast<Connector>().ToList())
                {
                    c.DisconnectFrom(r);
                }
            }
            Connector myNear = myFar == GetEnd(0) ? GetEnd(1) : GetEnd(0);
            // The near end is moving away, so its current connections, such as one to a fitting
            // between the two curves, are dropped.
            foreach (Connector r in myNear.AllRefs.Cast<Connector>().ToList())
            {
                myNear.DisconnectFrom(r);
            }
            this.piping.Document.Delete(otherPiping.Id);
            myNear.Origin = farPoint;
            foreach (Connector c in joined)
            {
                myNear.ConnectTo(c);
            }
            return this.piping;
        }

        /// <summary>
        /// 把离连接件最近的端头延长（缩短）到连接件处并接上
        /// </summary>
        public void Extend(Connector connector)
        {
            // The end nearest the target is moved onto it, so the curve lengthens or shortens. A
            // connection is added only if one does not already exist.
            Connector end = GetCloseConnector(connector.Origin);
            end.Origin = connector.Origin;
            if (!end.IsConnectedTo(connector))
            {
                end.ConnectTo(connector);
            }
        }

        /// <summary>
        /// 管道改为从 startPoint 到 endPoint
        /// </summary>
        public T Extend(XYZ startPoint, XYZ endPoint)
        {
            (this.piping.Location as LocationCurve).Curve = Line.CreateBound(startPoint, endPoint);
            return this.piping;
        }

        /// <summary>
        /// 把管道类型的首选三通设为所选族类型
        /// </summary>
        public void ChangeFirstTee(FamilySymbol familySymbol)
        {
            Element type = this.piping.Document.GetElement(this.piping.GetTypeId());
            if (type == null)
            {
                return;
            }
            Parameter tee = type.get_Parameter("Tee") ?? type.AddParameter("Tee", StorageType.ElementId, ElementId.InvalidElementId);
            tee.Set(familySymbol.Id);
        }

        internal Connector GetEnd(int index)
        {
            // Every position, direction and length test in this class starts from these two
            // indexed connectors.
            return this.piping.ConnectorManager.Lookup(index);
        }

        internal XYZ GetDirection()
        {
            return (GetEnd(1).Origin - GetEnd(0).Origin).Normalize();
        }

        private XYZ GetCenter()
        {
            return (GetEnd(0).Origin + GetEnd(1).Origin) / 2;
        }

        private bool IsParallel(XYZ direction)
        {
            // For unit vectors the cross product's length is sin θ, so anti-parallel directions
            // also count as parallel. The argument must be a unit vector for the tolerance to mean
            // an angle.
            return GetDirection().CrossProduct(direction).GetLength() < Tolerance;
        }

        /// <summary>
        /// 点在两端之间（不在端头上）
        /// </summary>
        private bool IsInside(XYZ point)
        {
            // Strictly inside: on the bounded segment and more than tolerance away from each end.
            return IsPointOnPipingCurve(point) && GetEnd(0).Origin.DistanceTo(point) > Tolerance && GetEnd(1).Origin.DistanceTo(point) > Tolerance;
        }

        /// <summary>
        /// 平面上点在管道（两端之间）上的对应点，不在两端之间为 null
        /// </summary>
        private XYZ GetFlatProject(XYZ point)
        {
            XYZ start = GetEnd(0).Origin;
            XYZ flat = Flat(GetEnd(1).Origin - start);
            if (flat.IsZeroLength())
            {
                return null;
            }
            // The ratio is the point's plan position along the flattened curve, 0 at end 0 and 1
            // at end 1. For a plan length of 10 and a point 4 along, the ratio is 0.4, and the
            // returned point is interpolated in 3D, height included.
            double ratio = Flat(point - start).DotProduct(flat) / flat.DotProduct(flat);
            return ratio < 0 || ratio > 1 ? null : start + (GetEnd(1).Origin - start) * ratio;
        }

        private static XYZ Flat(XYZ vector)
        {
            return new XYZ(vector.X, vector.Y, 0);
        }
    }
}
