/*
 * The user picks the far end of a branch's first duct, and the branch is traced from the picked
 * element and turned into calculation objects. Run must succeed before DumpIntoDuctSystem is
 * called. Run enters the element by its connector nearest the picked point, traces with
 * SearchBranch, and keeps the root node and the element's system name. DumpIntoDuctSystem then
 * walks the node tree recursively through the CreateObject extension methods. Each node's
 * HYMEPObject is added to one HYDuctSystem, chained to its next object and, for tees and crosses,
 * given its side branches. RevitDuctDataExchange reads each element's connectors and parameters
 * into metric sizes, lengths, flows and pressures.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio.Controls;
using WelviVio.Revit;

namespace WelviVio.Temp
{
    /// <summary>
    /// 搜索风系统分支: the user picks the far end of a branch's first duct; the branch is traced
    /// from there (WelviVio.Revit.SearchBranch) and turned into the calculation objects of a
    /// HYDuctSystem.
    /// </summary>
    class Search
    {
        /// <summary>
        /// Root of the traced node tree. It stays null until a Run succeeds, and DumpIntoDuctSystem
        /// throws while it is null.
        /// </summary>
        ElementNode m_ndRoot;

        /// <summary>
        /// Read from the picked element's system name parameter in Run, then copied into
        /// HYDuctSystem.Name.
        /// </summary>
        public string m_SystemName;

        /// <summary>
        /// 提示选择风系统物体: asks again until the pick is a duct, duct fitting, accessory or
        /// terminal; null when the user ends the pick.
        /// </summary>
        public static Reference PickHvacElement(string message, UIDocument uiDoc)
        {
            try
            {
                // Each wrong pick replaces the prompt with a retry message and asks again; the
                // loop exits only by returning or by cancellation.
                while (true)
                {
                    Reference pickResult = uiDoc.Selection.PickObject(ObjectType.Element, message);
                    Element elem = uiDoc.Document.GetElement(pickResult);
                    // A pick with no element is returned unchanged; PickFirst resolves it again
                    // and treats the null element as no pick.
                    if (elem == null || IsDuctSystemObject(elem))
                    {
                        return pickResult;
                    }
                    message = @"所选实体不是风系统实体，请重新选择";
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // Pressing Escape during PickObject throws OperationCanceledException, which
                // becomes a null result meaning the user ended the pick.
                return null;
            }
        }

        public static bool IsDuctSystemObject(Element elem)
        {
            return DbUtils.IsDuct(elem) || DbUtils.IsDuctFitting(elem) || DbUtils.IsDuctAccessory(elem) || DbUtils.IsDuctTerminal(elem);
        }

        /// <summary>The trace enters the picked element by its connector nearest the picked point.</summary>
        ElementNode PickFirst(UIDocument uiDoc)
        {
            Reference pickResult = PickHvacElement(@"请选择要计算分支的第一段风管远端：", uiDoc);
            if (pickResult == null)
                return null;

            Element elem = uiDoc.Document.GetElement(pickResult);
            if (elem == null)
                return null;

            ElementNode node = new ElementNode(elem);
            // Starts from ConnectorIn and switches to ConnectorOut only when the picked point is
            // strictly nearer to it. For example, a point 0.5 ft from the out connector and 3 ft
            // from the in connector selects the out connector. Without a picked point, the in
            // connector is kept.
            Connector conSel = node.ConnectorIn;
            if (pickResult.GlobalPoint != null && node.ConnectorOut != null
                && pickResult.GlobalPoint.DistanceTo(node.ConnectorOut.Origin) < pickResult.GlobalPoint.DistanceTo(conSel.Origin))
            {
                conSel = node.ConnectorOut;
            }
            // The first node was built only to read the element's connectors; this one enters by
            // the chosen connector, which fixes the trace direction.
            return new ElementNode(elem, conSel);
        }

        /// <summary>
        /// 搜索风管分支
        /// </summary>
        public bool Run(UIDocument uiDoc)
        {
            if (uiDoc == null)
                return false;

            ElementNode node = PickFirst(uiDoc);
            if (node == null)
                return false;

            Parameter systemName = node.Element.get_Parameter(BuiltInParameter.RBS_SYSTEM_NAME_PARAM);
            // Falls back to "风系统" when the element has no system name parameter.
            m_SystemName = systemName == null ? "风系统" : systemName.AsString();

            SearchBranch searchBranch = new SearchBranch(node);
            // A false result from DoSearch is reported as an unconnected or looped branch, and no
            // root is kept.
            if (!searchBranch.DoSearch())
            {
                HYMessageBox.Show("搜索失败,可能分支没有连上或者成环，请检查分支连接情况！");
                return false;
            }
            m_ndRoot = searchBranch.GetListRoot();
            // Run reports success only when the search produced a root node.
            return null != m_ndRoot;
        }

        public bool DumpIntoDuctSystem(out HYDuctSystem system)
        {
            if (m_ndRoot == null)
                throw new Exception("Has no root object，cannot DumpIntoDuctSystem");

            try
            {
                system = new HYDuctSystem();
                system.Name = m_SystemName;
                // The recursion adds every object of the tree to this one system through the ref
                // argument and returns the root's object.
                HYMEPObject objRoot = m_ndRoot.CreateObject(ref system);
                system.SetRootObject(objRoot);
                // Branches and the index are built only after the recursion has added all objects.
                system.BuildBranches();
                system.BuildIndex();
                return true;
            }
            catch (Exception ex)
            {
                // Any exception while building shows its message, leaves the out system null and
                // returns false.
                HYMessageBox.Show("分支搜索失败，请检查系统连接情况，保证风管连接完整！\n" + ex.Message);
                system = null;
                return false;
            }
        }
    }

    /// <summary>
    /// Extension methods that turn a traced ElementNode tree into HYMEPObject calculation objects.
    /// </summary>
    static class HYDuctElementNodeExtern
    {
        /// <summary>
        /// Objects are added in pre-order; the chain ends at an element that gives no object.
        /// </summary>
        public static HYMEPObject CreateObject(this ElementNode en, ref HYDuctSystem system)
        {
            HYMEPObject objThis = en.CreateObject();
            // An element of none of the four duct kinds gives null, so its Next and sub-nodes are
            // not visited and the caller's SetNext receives null.
            if (objThis == null)
                return null;

            system.Add(objThis);
            if (en.Next != null)
            {
                // The whole main chain after this node is added before this node's side branches,
                // which gives a pre-order over next-then-sub.
                objThis.SetNext(en.Next.CreateObject(ref system));
            }

            if (en.SubElementNode != null)
            {
                foreach (ElementNode ndSub in en.SubElementNode)
                {
                    HYMEPObject objSub = ndSub.CreateObject(ref system);
                    // Side branches whose first element gives no object are dropped.
                    if (objSub == null)
                        continue;
                    // A tee takes the branch joined to its side connector, a cross the one joined
                    // to its second side connector as its second side.
                    HYDuctCross cross = objThis as HYDuctCross;
                    // SubConnectors[1] is the second side connector. Any other branch is attached
                    // with SetSideObject, and only when the object is a HYDuctTee.
                    if (cross != null && DbUtils.IsLink(en.SubConnectors[1], ndSub.ConnectorIn))
                    {
                        cross.SetSide2Object(objSub);
                    }
                    else if (objThis is HYDuctTee)
                    {
                        ((HYDuctTee)objThis).SetSideObject(objSub);
                    }
                }
            }
            return objThis;
        }

        /// <summary>
        /// Tries the element kinds in a fixed order: duct, fitting, accessory, terminal. Any other
        /// element, or a node without an element, gives null.
        /// </summary>
        public static HYMEPObject CreateObject(this ElementNode en)
        {
            Element elem = en.Element;
            if (elem == null)
                return null;
            if (DbUtils.IsDuct(elem))
            {
                return RevitDuctDataExchange.CreateStraight((Duct)elem);
            }
            // This is null for elements that are not family instances; it is only used in the
            // fitting, accessory and terminal branches.
            FamilyInstance familyInstance = elem as FamilyInstance;
            if (DbUtils.IsDuctFitting(elem))
            {
                return RevitDuctDataExchange.CreateFitting(familyInstance, en.ConnectorIn, en.ConnectorOut,
                    en.SubConnectors.ElementAtOrDefault(0), en.SubConnectors.ElementAtOrDefault(1));
            }
            if (DbUtils.IsDuctAccessory(elem))
            {
                return RevitDuctDataExchange.CreateAccessory(familyInstance, en.ConnectorIn);
            }
            if (DbUtils.IsDuctTerminal(elem))
            {
                return RevitDuctDataExchange.CreateTerminal(familyInstance, en.ConnectorIn);
            }
            return null;
        }
    }

    /// <summary>
    /// Duct-network elements to calculation objects: sizes in mm, lengths in m, flows in m³/s,
    /// pressures in Pa.
    /// </summary>
    static class RevitDuctDataExchange
    {
        public static HYDuctSpecification ToDuctSpecification(Connector conn)
        {
            // A null connector yields this default rectangular 800 × 320 specification.
            HYDuctSpecification ds = new HYDuctSpecification(HYShapeProfile.Rectangular, 800, 320);
            if (conn == null)
                return ds;
            if (DbUtils.IsRound(conn))
            {
                ds.Shape = HYShapeProfile.Round;
                // The radius is in feet and doubled to a diameter. A 0.5 ft radius becomes 1 ft,
                // which converts to 305 mm.
                ds.Diameter = ToMillimetres(2 * conn.Radius);
            }
            else
            {
                ds.Width = ToMillimetres(conn.Width);
                ds.Height = ToMillimetres(conn.Height);
            }
            // Tag keeps the source connector for later use by the calculation objects.
            ds.Tag = conn;
            return ds;
        }

        static int ToMillimetres(double feet)
        {
            // The metric length is multiplied by 1000 and rounded to whole millimetres; 1 ft gives
            // 0.3048 m, then 304.8, stored as 305.
            return (int)Math.Round(feet.DistanceToMetric() * 1000);
        }

        static double FlowToInternal(double flow)
        {
            // Converts a flow from Revit's internal units into cubic metres per second.
            return UnitUtils.ConvertFromInternalUnits(flow, DisplayUnitType.DUT_CUBIC_METERS_PER_SECOND);
        }

        public static HYDuctStraight CreateStraight(Duct duct)
        {
            HYDuctStraight s = new HYDuctStraight();
            s.Id = duct.Id.IntegerValue;
            // Connector 0 supplies the specification's Tag. Shape and size are then overwritten
            // from the duct's own size parameters.
            HYDuctSpecification spec = ToDuctSpecification(duct.ConnectorManager.Lookup(0));
            Parameter diameter = duct.get_Parameter(BuiltInParameter.RBS_CURVE_DIAMETER_PARAM);
            // A diameter parameter marks a round duct; otherwise width and height are read as a
            // rectangular section.
            if (diameter != null)
            {
                spec.Shape = HYShapeProfile.Round;
                spec.Diameter = ToMillimetres(diameter.AsDouble());
            }
            else
            {
                spec.Shape = HYShapeProfile.Rectangular;
                spec.Width = ToMillimetres(duct.get_Parameter(BuiltInParameter.RBS_CURVE_WIDTH_PARAM).AsDouble());
                spec.Height = ToMillimetres(duct.get_Parameter(BuiltInParameter.RBS_CURVE_HEIGHT_PARAM).AsDouble());
            }
            s.Section = spec;
            // The length comes from the duct's location curve and is converted to metres.
            s.Length = ((LocationCurve)duct.Location).Curve.Length.DistanceToMetric();
            Parameter flow = duct.get_Parameter(BuiltInParameter.RBS_DUCT_FLOW_PARAM);
            // A duct without a flow parameter gets flow 0.
            s.Flow = flow == null ? 0 : FlowToInternal(flow.AsDouble());
            return s;
        }

        public static HYDuctFitting CreateFitting(FamilyInstance fi, Connector connIn, Connector connOut, Connector connSub1, Connector connSub2)
        {
            MechanicalFitting mf = fi.MEPModel as MechanicalFitting;
            // Fittings without a MechanicalFitting model give null, which ends the chain at this
            // element in CreateObject.
            if (mf == null)
                return null;
            HYDuctFitting dm;
            switch (mf.PartType)
            {
                case PartType.Elbow:
                    HYDuctElbow elbow = new HYDuctElbow();
                    // The localized parameter name is tried before the English one. Without
                    // either, the elbow is taken as 90° (π/2).
                    Parameter angle = fi.get_Parameter("角度") ?? fi.get_Parameter("Angle");
                    elbow.Angle = angle == null ? Math.PI / 2 : angle.AsDouble();
                    // With the operator precedence, the elbow is horizontal if the in connector is
                    // missing, or if its axis and the out connector's axis (when present) both
                    // have Z exactly 0.
                    elbow.IsHorizontal = connIn == null || connIn.CoordinateSystem.BasisZ.Z == 0 && (connOut == null || connOut.CoordinateSystem.BasisZ.Z == 0);
                    dm = elbow;
                    break;
                case PartType.Tee:
                    dm = new HYDuctTee();
                    break;
                case PartType.Cross:
                    dm = new HYDuctCross();
                    break;
                case PartType.Transition:
                    dm = new HYDuctTransition();
                    break;
                default:
                    dm = new HYDuctFitting();
                    break;
            }
            dm.Id = fi.Id.IntegerValue;
            dm.Name = fi.Symbol == null ? fi.Name : fi.Symbol.Family.Name + "/" + fi.Name;
            dm.InPort = ToDuctSpecification(connIn);
            dm.OutPort = ToDuctSpecification(connOut);
            HYDuctTee tee = dm as HYDuctTee;
            // Side-port data and angles are filled only when the in, out and first side connectors
            // all exist.
            if (tee != null && connIn != null && connOut != null && connSub1 != null)
            {
                tee.SidePort = ToDuctSpecification(connSub1);
                // The run's deflection: 0 for connectors facing opposite ways; the side's angle to
                // the outlet.
                tee.Angle = Math.PI - connIn.CoordinateSystem.BasisZ.AngleTo(connOut.CoordinateSystem.BasisZ);
                // Example: the side's axis at right angles to the outlet's gives a SideAngle of
                // π/2.
                tee.SideAngle = connOut.CoordinateSystem.BasisZ.AngleTo(connSub1.CoordinateSystem.BasisZ);
                HYDuctCross cross = dm as HYDuctCross;
                // A cross gets its second side only when a second side connector was passed.
                if (cross != null && connSub2 != null)
                {
                    cross.Side2Port = ToDuctSpecification(connSub2);
                    cross.Side2Angle = connOut.CoordinateSystem.BasisZ.AngleTo(connSub2.CoordinateSystem.BasisZ);
                }
            }
            return dm;
        }

        public static HYDuctAccessory CreateAccessory(FamilyInstance fi, Connector connIn)
        {
            HYDuctAccessory ha = new HYDuctAccessory();
            ha.Id = fi.Id.IntegerValue;
            ha.Name = fi.Name;
            Parameter coefficient = fi.get_Parameter(BuiltInParameter.RBS_LOSS_COEFFICIENT);
            // The accessory's loss-coefficient parameter wins; otherwise the in connector's
            // coefficient is used, or 0 when there is no connector.
            ha.Coefficient = coefficient == null ? (connIn == null ? 0 : connIn.Coefficient) : coefficient.AsDouble();
            return ha;
        }

        public static HYDuctTerminal CreateTerminal(FamilyInstance fi, Connector conn)
        {
            HYDuctTerminal dt = new HYDuctTerminal();
            dt.Id = fi.Id.IntegerValue;
            dt.Name = fi.Name;
            // Without a connector, only Id and Name are set on the terminal.
            if (conn == null)
                return dt;
            dt.Port = ToDuctSpecification(conn);
            dt.Flow = FlowToInternal(conn.Flow);
            // The pressure drop is converted to pascals, and the resistance is set to the same
            // value.
            dt.PressureDrop = UnitUtils.ConvertFromInternalUnits(conn.PressureDrop, DisplayUnitType.DUT_PASCALS);
            dt.Resistance = dt.PressureDrop;
            return dt;
        }
    }
}
