/*
 * Joins ducts to each other, and to air terminals and equipment, by creating fittings and link
 * ducts in the Revit document. Public entry points decide which ducts and which connector ends
 * meet, using centre lines built from each duct's two end connectors, and pass creation to private
 * helpers. Each join is wrapped in InSubTransaction, so when a check fails or the API throws, the
 * join returns false or null and leaves nothing behind. Terminal joins first find where the branch
 * meets the duct axis with GetBranchPoint and build it with NewBranch; tees and crosses then split
 * the duct with BreakDuct. Callers must already hold an open Transaction, because sub-transactions
 * nest inside one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using WelviVio.Revit;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 风管连接：用管件（弯头、变径、来回弯、三通、四通、侧连接）连接风管，风管连接风口和设备。
    /// Each join runs in a sub-transaction: what a failed join made is rolled back, and false (or
    /// null) is returned.
    /// </summary>
    public class HYDuctConnect
    {
        /// <summary>
        /// One tolerance in Revit internal length units, shared by point equality, the end margin
        /// in IsInside and the positive-length tests in GetBranchPoint.
        /// </summary>
        private const double Tolerance = 0.0001;

        public HYDuctConnect()
        { }

        #region 风管与风管
        /// <summary>
        /// 弯头连接：两根风管中心线的交点处接弯头
        /// </summary>
        public bool NewElbowFitting(IList<Duct> ducts)
        {
            // The count check short-circuits before ducts[0] is read, so a list of zero or one
            // duct returns false without opening a sub-transaction. Only the first two ducts are
            // used.
            return ducts.Count >= 2 && InSubTransaction(ducts[0].Document, () => ElbowFitting(ducts[0], ducts[1]) != null);
        }

        /// <summary>
        /// 变径连接：同一直线上的两根风管，相对的两端接变径
        /// </summary>
        public bool NewTransitionFitting(IList<Duct> ducts)
        {
            // Collinearity is tested before any sub-transaction opens. GetFacingConnectors then
            // picks the closest pair of ends, one from each duct, for the transition.
            if (ducts.Count < 2 || !IsCollinear(ducts[0], ducts[1]))
            {
                return false;
            }
            return InSubTransaction(ducts[0].Document, () =>
            {
                Connector[] pair = GetFacingConnectors(ducts[0], ducts[1]);
                ducts[0].Document.Create.NewTransitionFitting(pair[0], pair[1]);
                return true;
            });
        }

        /// <summary>
        /// 来回弯：两根平行不共线的风管，相近两端之间接一段风管和两个弯头
        /// </summary>
        public bool NewLHWFitting(IList<Duct> ducts)
        {
            return LHWFitting(ducts) != null;
        }

        /// <summary>
        /// 来回弯，返回两个弯头并设为所选的弯头类型
        /// </summary>
        /// <param name="resultFlag">返回弯头集合（区别于返回 bool 的重载）</param>
        public IList<FamilyInstance> NewLHWFitting(IList<Duct> ducts, bool resultFlag, FamilySymbol familySymbol)
        {
            // The type change runs after LHWFitting's sub-transaction has committed, so it is not
            // rolled back with it. A null from LHWFitting is passed straight through.
            IList<FamilyInstance> elbows = LHWFitting(ducts);
            if (elbows != null)
            {
                foreach (FamilyInstance elbow in elbows)
                {
                    elbow.Symbol = familySymbol;
                }
            }
            return elbows;
        }

        /// <summary>
        /// 三通连接：两根同一直线上的主管和一根支管
        /// </summary>
        public bool NewTeeFitting(IList<Duct> ducts)
        {
            return TeeFitting(ducts) != null;
        }

        /// <summary>
        /// 斜三通连接（入口、出口、支管），管件设为所选类型
        /// </summary>
        /// <param name="xyzs">各风管上的点取点；所接端头按交点取最近的一端</param>
        public FamilyInstance NewTeeFittingY(IList<Duct> ducts, IList<XYZ> xyzs, FamilySymbol fs)
        {
            // The type is set only on a created tee; a null from TeeFitting is returned unchanged.
            FamilyInstance tee = TeeFitting(ducts);
            if (tee != null)
            {
                tee.Symbol = fs;
            }
            return tee;
        }

        /// <summary>
        /// 四通连接：两对同一直线上的风管
        /// </summary>
        public bool NewCrossFitting(IList<Duct> ducts)
        {
            return CrossFitting(ducts) != null;
        }

        /// <summary>
        /// 四通连接，管件设为所选类型
        /// </summary>
        /// <param name="xyzs">各风管上的点取点；所接端头按交点取最近的一端</param>
        public FamilyInstance NewCrossFitting(IList<Duct> ducts, IList<XYZ> xyzs, FamilySymbol fs)
        {
            FamilyInstance cross = CrossFitting(ducts);
            if (cross != null)
            {
                cross.Symbol = fs;
            }
            return cross;
        }

        /// <summary>
        /// 侧连接：支管端头接在主管中部（主管中心线穿过交点的那根为主管）
        /// </summary>
        /// <param name="xyzs">各风管上的点取点；所接端头按交点取最近的一端</param>
        public FamilyInstance NewTakeOffFitting(IList<Duct> ducts, IList<XYZ> xyzs, FamilySymbol fs)
        {
            if (ducts.Count < 2)
            {
                return null;
            }
            // Of the two ducts, the one whose interior holds the meet point becomes the main. If
            // neither holds it, ducts[1] is taken as main, the inside check in the sub-transaction
            // fails, and null is returned.
            XYZ point = GetMeetPoint(ducts[0], ducts[1]);
            if (point == null)
            {
                return null;
            }
            Duct main = IsInside(ducts[0], point) ? ducts[0] : ducts[1];
            Duct branch = main == ducts[0] ? ducts[1] : ducts[0];
            FamilyInstance takeOff = null;
            InSubTransaction(main.Document, () =>
            {
                Connector branchEnd = GetNearestEnd(branch, point);
                // An end that is already connected makes the join return false, which rolls the
                // sub-transaction back.
                if (!IsInside(main, point) || branchEnd.IsConnected)
                {
                    return false;
                }
                takeOff = main.Document.Create.NewTakeoffFitting(branchEnd, main);
                takeOff.Symbol = fs;
                return true;
            });
            return takeOff;
        }

        /// <summary>
        /// 批量连接：中心线交于一点、且都够得着该点的风管为一组，两根接弯头、三根接三通、四根接四通；
        /// 没有交点的两根风管接变径或来回弯
        /// </summary>
        public bool NewBeatchFitting(IList<Duct> ducts)
        {
            // Groups of ducts, keyed by their shared meet point. Example: three ducts whose axes
            // all cross at P form pairs (0,1), (0,2) and (1,2), and each pair adds to the single P
            // group. That group ends with three ducts and gets a tee.
            List<KeyValuePair<XYZ, List<Duct>>> groups = new List<KeyValuePair<XYZ, List<Duct>>>();
            for (int i = 0; i < ducts.Count; i++)
            {
                for (int j = i + 1; j < ducts.Count; j++)
                {
                    XYZ point = GetMeetPoint(ducts[i], ducts[j]);
                    // Reaches drops pairs whose axes cross far from the nearer end of either duct.
                    // Ducts that merely pass each other are therefore not grouped.
                    if (point == null || !Reaches(ducts[i], point) || !Reaches(ducts[j], point))
                    {
                        continue;
                    }
                    // A linear search is used because keys match within Tolerance, not by exact
                    // equality.
                    List<Duct> group = groups.Where(g => g.Key.IsAlmostEqualTo(point, Tolerance)).Select(g => g.Value).FirstOrDefault();
                    if (group == null)
                    {
                        group = new List<Duct>();
                        groups.Add(new KeyValuePair<XYZ, List<Duct>>(point, group));
                    }
                    foreach (Duct duct in new[] { ducts[i], ducts[j] }.Where(d => !group.Contains(d)))
                    {
                        group.Add(duct);
                    }
                }
            }
            if (groups.Count == 0)
            {
                // With no meet point, only a pair is handled: a transition is tried first, and the
                // two-elbow offset only if that fails. Three or more ducts without a meet point
                // return false.
                return ducts.Count == 2 && (NewTransitionFitting(ducts) || NewLHWFitting(ducts));
            }
            bool result = true;
            foreach (List<Duct> group in groups.Select(g => g.Value))
            {
                // A group of five or more ducts gets no fitting and makes the result false. Every
                // group is still attempted, because joined is computed before it is combined with
                // result.
                bool joined = group.Count == 2 ? NewElbowFitting(group)
                    : group.Count == 3 ? NewTeeFitting(group)
                    : group.Count == 4 && NewCrossFitting(group);
                result = result && joined;
            }
            return result;
        }
        #endregion

        #region 风管与设备、风口
        /// <summary>
        /// 批量连接设备：每根风管离设备最近的一端，与设备最近的空闲连接件之间接一段风管和弯头（共线时接变径）
        /// </summary>
        public bool NewBeatchDuctEquipment(FamilyInstance equipment, List<Duct> ducts)
        {
            bool result = true;
            foreach (Duct duct in ducts)
            {
                bool joined = InSubTransaction(duct.Document, () =>
                {
                    // Free HVAC connectors are read again on each pass, so a connector used for an
                    // earlier duct is no longer offered.
                    List<Connector> free = equipment.MEPModel.ConnectorManager.Connectors.Cast<Connector>()
                        .Where(c => c.Domain == Domain.DomainHvac && !c.IsConnected).ToList();
                    List<Connector> ends = new ConnectHelper().GetDuctConnector(duct).Where(c => !c.IsConnected).ToList();
                    if (free.Count == 0 || ends.Count == 0)
                    {
                        return false;
                    }
                    // The duct end nearest to any free equipment connector is chosen first, then
                    // the equipment connector nearest to that end. Example: ends lying 2 and 8
                    // units from their nearest free connectors pick the 2-unit end.
                    Connector end = ends.OrderBy(e => free.Min(c => c.Origin.DistanceTo(e.Origin))).First();
                    Connector equipmentConnector = free.OrderBy(c => c.Origin.DistanceTo(end.Origin)).First();
                    // When the two points coincide, no link duct is needed and the end is
                    // connected directly.
                    if (end.Origin.IsAlmostEqualTo(equipmentConnector.Origin, Tolerance))
                    {
                        end.ConnectTo(equipmentConnector);
                        return true;
                    }
                    // The link runs from the duct end to the equipment connector. Its duct-side
                    // end then takes a transition if the link lines up with the duct, otherwise an
                    // elbow.
                    Duct link = duct.Document.Create.NewDuct(end.Origin, equipmentConnector, duct.DuctType);
                    Connector linkEnd = GetNearestEnd(link, end.Origin);
                    if (IsCollinear(link, duct))
                    {
                        duct.Document.Create.NewTransitionFitting(linkEnd, end);
                    }
                    else
                    {
                        duct.Document.Create.NewElbowFitting(linkEnd, end);
                    }
                    return true;
                });
                result = result && joined;
            }
            return result;
        }

        /// <summary>
        /// 风管连接风口（侧连接）：风口支管接在风管中部
        /// </summary>
        public bool DuctConnectAirTerminalTakeOff(Duct duct, FamilyInstance terminal)
        {
            return InSubTransaction(duct.Document, () =>
            {
                Connector terminalConnector = new ConnectHelper().GetHYElementConnector(terminal);
                XYZ bend;
                // bend is set only when the branch must turn once before meeting the axis;
                // NewBranch then builds two legs and an elbow.
                XYZ point = GetBranchPoint(duct, terminalConnector, out bend);
                // A takeoff needs the branch to land strictly between the duct's two ends.
                if (point == null || !IsInside(duct, point))
                {
                    return false;
                }
                duct.Document.Create.NewTakeoffFitting(NewBranch(duct, terminalConnector, point, bend), duct);
                return true;
            });
        }

        /// <summary>
        /// 风管连接风口（三通）：风管在支管处打断，接三通
        /// </summary>
        public bool DuctConnectAirTerminalTee(Duct duct, FamilyInstance terminal)
        {
            return InSubTransaction(duct.Document, () =>
            {
                Connector terminalConnector = new ConnectHelper().GetHYElementConnector(terminal);
                XYZ bend;
                XYZ point = GetBranchPoint(duct, terminalConnector, out bend);
                if (point == null || !IsInside(duct, point))
                {
                    return false;
                }
                // The branch is built before the split. After BreakDuct, the original duct ends at
                // point and the new duct starts there, so the nearest end of each meets the branch
                // at the tee.
                Connector branchEnd = NewBranch(duct, terminalConnector, point, bend);
                Duct other = BreakDuct(duct, point);
                duct.Document.Create.NewTeeFitting(GetNearestEnd(duct, point), GetNearestEnd(other, point), branchEnd);
                return true;
            });
        }

        /// <summary>
        /// 风管连接上下双向风口（四通）：两风口的支管须交于风管中心线同一点
        /// </summary>
        public bool DuctConnectAirTerminalCross(Duct duct, FamilyInstance terminal1, FamilyInstance terminal2)
        {
            return InSubTransaction(duct.Document, () =>
            {
                ConnectHelper helper = new ConnectHelper();
                Connector terminalConnector1 = helper.GetHYElementConnector(terminal1);
                Connector terminalConnector2 = helper.GetHYElementConnector(terminal2);
                XYZ bend1, bend2;
                XYZ point1 = GetBranchPoint(duct, terminalConnector1, out bend1);
                XYZ point2 = GetBranchPoint(duct, terminalConnector2, out bend2);
                // Both terminals must land on the same axis point within Tolerance, strictly
                // inside the duct, so a single cross can take both branches.
                if (point1 == null || point2 == null || !point1.IsAlmostEqualTo(point2, Tolerance) || !IsInside(duct, point1))
                {
                    return false;
                }
                Connector branchEnd1 = NewBranch(duct, terminalConnector1, point1, bend1);
                Connector branchEnd2 = NewBranch(duct, terminalConnector2, point1, bend2);
                Duct other = BreakDuct(duct, point1);
                duct.Document.Create.NewCrossFitting(GetNearestEnd(duct, point1), GetNearestEnd(other, point1), branchEnd1, branchEnd2);
                return true;
            });
        }

        /// <summary>
        /// 风管连接风口（弯头）：风管离支管最近的一端与支管接弯头
        /// </summary>
        /// <param name="connectType">风管的连接方式，0法兰，1插入；两种都接弯头</param>
        public bool DuctConnectAirTerminalElbow(Duct duct, FamilyInstance terminal, int connectType)
        {
            return InSubTransaction(duct.Document, () =>
            {
                Connector terminalConnector = new ConnectHelper().GetHYElementConnector(terminal);
                XYZ bend;
                XYZ point = GetBranchPoint(duct, terminalConnector, out bend);
                // The elbow joins whichever duct end is nearest the branch point. Here the point
                // may lie beyond the duct, which the takeoff and tee joins do not allow.
                Connector end = point == null ? null : GetNearestEnd(duct, point);
                if (end == null || end.IsConnected)
                {
                    return false;
                }
                duct.Document.Create.NewElbowFitting(end, NewBranch(duct, terminalConnector, point, bend));
                return true;
            });
        }

        /// <summary>
        /// 框选连接风口：connectionType 为 0 时侧连接，否则接三通。
        /// 三通按离风管起端由远到近连接，风管在起端一侧保留，其余风口仍落在 duct 上
        /// </summary>
        /// <param name="ductConnectType">风管的连接方式，0法兰，1插入；两种接法相同</param>
        public bool DuctConnectAirTerminalByRectangle(ref Duct duct, List<Element> terminals, int ductConnectType, int connectionType)
        {
            // The first end connector is the reference start for ordering the terminals, and
            // BreakDuct keeps that end on the original duct.
            XYZ start = new ConnectHelper().GetDuctConnector(duct)[0].Origin;
            // A ref parameter cannot be captured in a lambda, so the ordering key uses this local
            // copy.
            Duct main = duct;
            bool result = true;
            // The farthest terminals are joined first. Each tee split then cuts off only the far
            // part, and the terminals still to come keep landing on the shortened duct. A terminal
            // with no branch point scores 0 and comes last.
            foreach (FamilyInstance terminal in terminals.OfType<FamilyInstance>().OrderByDescending(t => DistanceAlong(main, start, t)))
            {
                bool joined = connectionType == 0 ? DuctConnectAirTerminalTakeOff(duct, terminal) : DuctConnectAirTerminalTee(duct, terminal);
                result = result && joined;
            }
            return result;
        }
        #endregion

        #region 管件
        /// <summary>
        /// Runs inside the caller's sub-transaction (see NewElbowFitting); a null result makes that
        /// sub-transaction roll back.
        /// </summary>
        private FamilyInstance ElbowFitting(Duct duct1, Duct duct2)
        {
            XYZ point = GetMeetPoint(duct1, duct2);
            if (point == null)
            {
                return null;
            }
            Connector connector1 = GetNearestEnd(duct1, point);
            Connector connector2 = GetNearestEnd(duct2, point);
            if (connector1.IsConnected || connector2.IsConnected)
            {
                return null;
            }
            return duct1.Document.Create.NewElbowFitting(connector1, connector2);
        }

        private IList<FamilyInstance> LHWFitting(IList<Duct> ducts)
        {
            // Only parallel ducts on different lines qualify; a collinear pair belongs to a
            // transition instead.
            if (ducts.Count < 2 || !GetAxis(ducts[0]).IsParallel(GetAxis(ducts[1]).Line) || IsCollinear(ducts[0], ducts[1]))
            {
                return null;
            }
            IList<FamilyInstance> elbows = null;
            InSubTransaction(ducts[0].Document, () =>
            {
                Connector[] pair = GetFacingConnectors(ducts[0], ducts[1]);
                if (pair[0].IsConnected || pair[1].IsConnected)
                {
                    return false;
                }
                // The link spans the two facing ends and takes the first duct's width and height.
                // Each facing end then meets the link end at the same point through an elbow.
                Duct link = ducts[0].Document.Create.NewDuct(pair[0].Origin, pair[1].Origin, ducts[0].DuctType);
                CopySize(ducts[0], link);
                elbows = new List<FamilyInstance>
                {
                    ducts[0].Document.Create.NewElbowFitting(pair[0], GetNearestEnd(link, pair[0].Origin)),
                    ducts[0].Document.Create.NewElbowFitting(pair[1], GetNearestEnd(link, pair[1].Origin))
                };
                return true;
            });
            // Stays null if the sub-transaction returned false or threw before the list was built.
            return elbows;
        }

        private FamilyInstance TeeFitting(IList<Duct> ducts)
        {
            // Only the first three ducts are considered, even if the list holds more.
            if (ducts.Count < 3)
            {
                return null;
            }
            // 同一直线上的两根为主管，另一根为支管
            List<Duct> mains = ducts.Take(3).Where(d => ducts.Take(3).Any(o => o != d && IsCollinear(d, o))).ToList();
            // Example: ducts A and B on one line and C across them give mains {A, B} and branch C.
            // Three collinear ducts give three mains and no branch, so null is returned.
            Duct branch = ducts.Take(3).FirstOrDefault(d => !mains.Contains(d));
            XYZ point = mains.Count == 2 && branch != null ? GetMeetPoint(mains[0], branch) : null;
            if (point == null)
            {
                return null;
            }
            FamilyInstance tee = null;
            InSubTransaction(branch.Document, () =>
            {
                Connector[] connectors = { GetNearestEnd(mains[0], point), GetNearestEnd(mains[1], point), GetNearestEnd(branch, point) };
                if (connectors.Any(c => c.IsConnected))
                {
                    return false;
                }
                tee = branch.Document.Create.NewTeeFitting(connectors[0], connectors[1], connectors[2]);
                return true;
            });
            return tee;
        }

        private FamilyInstance CrossFitting(IList<Duct> ducts)
        {
            // Only ducts[0] to ducts[3] are considered.
            if (ducts.Count < 4)
            {
                return null;
            }
            // 与第一根同一直线的为一对，其余两根须在另一直线上
            Duct partner = ducts.Skip(1).Take(3).FirstOrDefault(d => IsCollinear(ducts[0], d));
            List<Duct> others = ducts.Skip(1).Take(3).Where(d => d != partner).ToList();
            // If no duct is collinear with the first, the && stops before others is indexed, so
            // the three-element others is never read.
            XYZ point = partner != null && IsCollinear(others[0], others[1]) ? GetMeetPoint(ducts[0], others[0]) : null;
            if (point == null)
            {
                return null;
            }
            FamilyInstance cross = null;
            InSubTransaction(ducts[0].Document, () =>
            {
                Connector[] connectors = { GetNearestEnd(ducts[0], point), GetNearestEnd(partner, point), GetNearestEnd(others[0], point), GetNearestEnd(others[1], point) };
                if (connectors.Any(c => c.IsConnected))
                {
                    return false;
                }
                cross = ducts[0].Document.Create.NewCrossFitting(connectors[0], connectors[1], connectors[2], connectors[3]);
                return true;
            });
            return cross;
        }
        #endregion

        #region 几何与辅助
        /// <summary>
        /// 在子事务中连接：成功则提交，失败或异常则回滚
        /// </summary>
        private static bool InSubTransaction(Document doc, Func<bool> join)
        {
            SubTransaction subTran = new SubTransaction(doc);
            subTran.Start();
            try
            {
                // Commit happens only on a true result. A false result, or a caught exception,
                // leaves the sub-transaction started.
                if (join())
                {
                    subTran.Commit();
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                // The exception is not rethrown, so callers see only false.
                return false;
            }
            finally
            {
                // Any sub-transaction still started here has failed and is rolled back, undoing
                // everything the join created.
                if (subTran.GetStatus() == TransactionStatus.Started)
                {
                    subTran.RollBack();
                }
            }
        }

        private static HYLine GetAxis(Duct duct)
        {
            // The axis runs between the two End connectors in the order the connector manager
            // lists them, so both must be present.
            IList<Connector> ends = new ConnectHelper().GetDuctConnector(duct);
            return new HYLine(ends[0].Origin, ends[1].Origin);
        }

        /// <summary>
        /// 两风管中心线（视为无限长）的交点，平行或异面时为null
        /// </summary>
        private static XYZ GetMeetPoint(Duct duct1, Duct duct2)
        {
            return GetAxis(duct1).IntersectionPoint(GetAxis(duct2).Line, true);
        }

        private static Connector GetNearestEnd(Duct duct, XYZ point)
        {
            // Of the duct's two ends, the one closer to point; OrderBy is stable, so a tie goes to
            // the first listed.
            return new ConnectHelper().GetDuctConnector(duct).OrderBy(c => c.Origin.DistanceTo(point)).First();
        }

        /// <summary>
        /// 两风管相距最近的一对端头（第一根的、第二根的）
        /// </summary>
        private static Connector[] GetFacingConnectors(Duct duct1, Duct duct2)
        {
            IList<Connector> ends2 = new ConnectHelper().GetDuctConnector(duct2);
            // All four end pairings (2 × 2) are tried and the shortest is kept. The result holds
            // duct1's end first, then duct2's.
            return new ConnectHelper().GetDuctConnector(duct1)
                .SelectMany(c1 => ends2.Select(c2 => new[] { c1, c2 }))
                .OrderBy(pair => pair[0].Origin.DistanceTo(pair[1].Origin)).First();
        }

        private static bool IsCollinear(Duct duct1, Duct duct2)
        {
            return GetAxis(duct1).IsLineOnLine(GetAxis(duct2).Line);
        }

        /// <summary>
        /// 点在风管中心线上且不在端头
        /// </summary>
        private static bool IsInside(Duct duct, XYZ point)
        {
            HYLine axis = GetAxis(duct);
            // Example: for a 10-unit duct, a point 0.00005 from the start fails, because the point
            // must be more than Tolerance from both ends.
            return axis.IsPointOnLine(point) && point.DistanceTo(axis.StartPoint) > Tolerance && point.DistanceTo(axis.EndPoint) > Tolerance;
        }

        /// <summary>
        /// 风管从较近的一端够得着交点：交点到该端不超过风管长度的一半（更远的交点是与别的风管交叉，不是接头）
        /// </summary>
        private static bool Reaches(Duct duct, XYZ point)
        {
            HYLine axis = GetAxis(duct);
            // Example: a 10-unit duct reaches a point 3 units past its end (3 ≤ 5) or its midpoint
            // (5 ≤ 5). It does not reach a point 7 units beyond its end.
            return point.DistanceTo(GetNearestEnd(duct, point).Origin) <= axis.StartPoint.DistanceTo(axis.EndPoint) / 2;
        }

        private static double DistanceAlong(Duct duct, XYZ start, FamilyInstance terminal)
        {
            XYZ bend;
            XYZ point = GetBranchPoint(duct, new ConnectHelper().GetHYElementConnector(terminal), out bend);
            // A terminal with no branch point maps to 0, the same as one at start.
            return point == null ? 0 : point.DistanceTo(start);
        }

        private static void CopySize(Duct source, Duct target)
        {
            // Only width and height are copied from the source.
            target.Width = source.Width;
            target.Height = source.Height;
        }

        /// <summary>
        /// 风口支管落在风管中心线上的点。风口连接件的方向线与中心线相交时取交点；
        /// 否则支管沿连接件方向到风管高度（bend），再垂直走到中心线上
        /// </summary>
        private static XYZ GetBranchPoint(Duct duct, Connector terminalConnector, out XYZ bend)
        {
            bend = null;
            XYZ origin = terminalConnector.Origin;
            XYZ direction = terminalConnector.CoordinateSystem.BasisZ;
            HYLine axis = GetAxis(duct);
            // First case: the connector's facing line meets the axis. The dot product keeps only
            // hits ahead of the connector. Example: origin Z 3 facing (0,0,-1) with the axis at Z
            // 2.5 gives 0.5 > 0 and is accepted; with the axis at Z 3.5 it gives -0.5 and is
            // rejected.
            XYZ point = new HYLine(origin, origin + direction).IntersectionPoint(axis.Line, true);
            if (point != null)
            {
                return (point - origin).DotProduct(direction) > Tolerance ? point : null;
            }
            // Otherwise the branch first runs along the facing direction to the height of the axis
            // start point. A horizontal facing can never reach that height.
            if (Math.Abs(direction.Z) < Tolerance)
            {
                return null;
            }
            // Example: origin Z 3, axis start Z 2.5 and direction Z -1 give length 0.5, so bend
            // lies 0.5 below the connector. A length at or below Tolerance means the duct is
            // behind the connector.
            double length = (axis.StartPoint.Z - origin.Z) / direction.Z;
            if (length <= Tolerance)
            {
                return null;
            }
            bend = origin + direction * length;
            // The bend is projected onto the unbounded axis, so the point may fall past the duct's
            // ends. The takeoff, tee and cross joins check this with IsInside. A bend already on
            // the axis gives null.
            HYLine unbound = new HYLine(axis.StartPoint, axis.EndPoint);
            unbound.MakeUnBound();
            point = unbound.GetProject(bend);
            return point.IsAlmostEqualTo(bend, Tolerance) ? null : point;
        }

        /// <summary>
        /// 按 GetBranchPoint 的点建风口支管（有 bend 时两段加弯头），返回支管在中心线上的连接件
        /// </summary>
        private static Connector NewBranch(Duct duct, Connector terminalConnector, XYZ point, XYZ bend)
        {
            Document doc = duct.Document;
            if (bend == null)
            {
                // Without a bend, the branch is one straight duct from point to the terminal
                // connector, and its end at point is returned for the fitting.
                return GetNearestEnd(doc.Create.NewDuct(point, terminalConnector, duct.DuctType), point);
            }
            Duct rise = doc.Create.NewDuct(bend, terminalConnector, duct.DuctType);
            Duct across = doc.Create.NewDuct(bend, point, duct.DuctType);
            // The across leg takes the rise leg's width and height, so both legs match at the
            // elbow.
            CopySize(rise, across);
            doc.Create.NewElbowFitting(GetNearestEnd(rise, bend), GetNearestEnd(across, bend));
            return GetNearestEnd(across, point);
        }

        /// <summary>
        /// 在点处打断风管：原风管保留起端到点，新风管从点到末端并接上末端原来连接的构件
        /// </summary>
        private static Duct BreakDuct(Duct duct, XYZ point)
        {
            IList<Connector> ends = new ConnectHelper().GetDuctConnector(duct);
            XYZ start = ends[0].Origin;
            XYZ end = ends[1].Origin;
            // Finds the far end's link to another element, so that it can be moved to the new
            // duct.
            Connector joined = ends[1].AllRefs.Cast<Connector>().FirstOrDefault(c => c.Owner.Id != duct.Id);
            if (joined != null)
            {
                // The link is released before the curve changes, and is later attached to the new
                // duct's end at the same old far-end point.
                ends[1].DisconnectFrom(joined);
            }
            (duct.Location as LocationCurve).Curve = Line.get_Bound(start, point);
            Duct other = duct.Document.Create.NewDuct(point, end, duct.DuctType);
            CopySize(duct, other);
            if (joined != null)
            {
                GetNearestEnd(other, end).ConnectTo(joined);
            }
            return other;
        }
        #endregion
    }
}
