/*
 * Connects two electrical panels with cable trays at a height the user enters. The command needs a
 * cable tray type and a non-3D view, then reads width, height and elevation in millimetres from a
 * dialog and has the user pick two panels. Each panel contributes its first cable-tray/conduit
 * connector. A horizontal "Top" run is laid out at the chosen elevation: one straight tray when
 * the panels line up in X or Y, or two trays meeting at a corner otherwise. Vertical "Side" trays
 * join each panel connector to the run, and elbow fittings are added at every joint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Electrical;
using Assist;
using View = Autodesk.Revit.DB.View;

namespace CalriFen.WirePlace
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdPanelConnection : HYCommandAuto
    {
        /// <summary>
        /// Shared state set in HYExcute and read by the helpers; width, height and level hold the
        /// dialog's millimetre values and must be set before CreateCableTray runs.
        /// </summary>
        private UIDocument uiDoc;
        private Selection choices;
        private View v;
        Level m_Level;
        double width, height,level;
        CableTrayType ct;
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            uiDoc = cmdData.Application.ActiveUIDocument;
            choices = uiDoc.Selection;
            v = uiDoc.ActiveView.Document.ActiveView;
            // Top trays are hosted on this level, and their elevation is measured from it.
            m_Level = v.GenLevel;

            // With no usable tray type the command stops before any dialog or picking.
            ct = GetCableTrayType();
            if (ct == null)
            {
                MessageBox.Show("当前项目中未找到箱柜连接时所使用的桥架，请先加载桥架。", "示例提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return Result.Cancelled;
            }
            View3D view3d = v as View3D;
            if (view3d != null)
            {
                MessageBox.Show("箱柜接槽功能无法在三维视图中进行，请切换到平面视图下运行命令！", "示例提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return Result.Cancelled;
            }
            using (DlgPanelConnection frm = new DlgPanelConnection())
            {
                DialogResult drlt = frm.ShowDialog();

                // Only Cancel returns Cancelled; any result other than OK or Cancel falls through
                // to Succeeded without creating anything.
                if (drlt == System.Windows.Forms.DialogResult.Cancel)
                {
                    return Result.Cancelled;
                }

                if (drlt == DialogResult.OK)
                {
                    // Alignment tolerance is twice the tray type's route offset. For example, an
                    // offset of 0.5 ft gives dGap = 1 ft, so panels whose X differs by 0.8 ft
                    // count as aligned.
                    double dGap = ct.get_Parameter(BuiltInParameter.RBS_CABLETRAY_ROUTE_OFFSET_PARAM).AsDouble() * 2;
                    width = Convert.ToDouble(frm.txtWidth.Text.Trim());
                    height = Convert.ToDouble(frm.txtHeight.Text.Trim());
                    level = Convert.ToDouble(frm.txtLevel.Text.Trim());
                    try
                    {
                        Categories categories = uiDoc.Document.Settings.Categories;
                        Category categoryElectricalInstrument = categories[BuiltInCategory.OST_ElectricalInstrumentation];
                        // Makes the electrical instrumentation category visible in the active view
                        // before the picks.
                        uiDoc.Document.ActiveView.setVisibility(categoryElectricalInstrument, true);
                        #region !--select panel A
                        // Pressing Esc here or at the second pick throws
                        // OperationCanceledException, which the outer catch turns into Cancelled.
                        Reference panelA_ref = choices.PickObject(ObjectType.Element, new NewPanelFilter(), "请选择要连接的配电柜");
                        FamilyInstance fi1 = uiDoc.Document.GetElement(panelA_ref) as FamilyInstance;
                        Connector PanelConn1 = GetPanelConn(fi1);
                        XYZ pt = PanelConn1.Origin;
                        #endregion

                        #region !--select panel B
                        Reference panelB_ref = choices.PickObject(ObjectType.Element, new NewPanelFilter(), "请选择要连接的配电柜");
                        FamilyInstance fi1_2 = uiDoc.Document.GetElement(panelB_ref) as FamilyInstance;
                        Connector PanelConn2 = GetPanelConn(fi1_2);
                        XYZ pt2 = PanelConn2.Origin;
                        #endregion

                        #region !--create cable trays
                        // Corner point for the L-shaped route: X from panel A, Y from panel B. Its
                        // Z is not used, because "Top" trays replace Z with the computed
                        // elevation.
                        XYZ pt3 = new XYZ(pt.X, pt2.Y, level);
                        // X is tested first. For example, A=(0,0) and B=(10,0.1) with dGap=0.5
                        // fails this test (|0-10| ≥ 0.5) and takes the Y-aligned branch.
                        if (Math.Abs(pt.X - pt2.X) < dGap)
                        {
                            CableTray ct1 = CreateCableTray(pt, pt2, "Top");
                            // Endpoint index 0 of the top tray lies above pt and index 1 lies
                            // above pt2, so each riser meets the run at its own panel's end.
                            if (!CreateCableTrayOneSide(pt, ct1, false, 0))
                                return Result.Cancelled;
                            CreateCableTrayOneSide(pt2, ct1, false, 1);
                        }
                        else if (Math.Abs(pt.Y - pt2.Y) < dGap)
                        {
                            CableTray ct1 = CreateCableTray(pt, pt2, "Top");
                            // Here the riser is rotated 90° about the vertical before it is
                            // connected, which turns its cross-section to suit a run along X.
                            if (!CreateCableTrayOneSide(pt, ct1, true, 0))
                                return Result.Cancelled;
                            CreateCableTrayOneSide(pt2, ct1, true, 1);
                        }
                        else
                        {
                            try
                            {
                                // The L route runs from panel A to the corner and from panel B to
                                // the corner. Endpoint 0 of each tray lies above its own panel.
                                CableTray ct1 = CreateCableTray(pt, pt3, "Top");
                                if (!CreateCableTrayOneSide(pt, ct1, false, 0))
                                    return Result.Cancelled;
                                CableTray ct2 = CreateCableTray(pt2, pt3, "Top");
                                CreateCableTrayOneSide(pt2, ct2, true, 0);
                                // The final elbow joins the two top trays at the corner.
                                if (!CreateElbow(ct1, ct2, false))
                                    return Result.Cancelled;
                            }
                            catch(Exception ex)
                            {
                                message = ex.Message;
                                return Result.Failed;
                            }
                        }
                        #endregion
                    }
                    catch(Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                        return Result.Cancelled;
                    }
                    catch(Exception ex)
                    {
                        message = ex.Message;
                        return Result.Failed;
                    }
                }
                return Result.Succeeded;
            }
        }
        #region methods

        /// <summary>
        /// Draws a riser from the panel point up to endpoint i of the given top tray, then elbows
        /// it to that tray. The result is false when the elbow fails.
        /// </summary>
        bool CreateCableTrayOneSide(XYZ pt, CableTray cableTray, bool rotate,int i)
        {
            LocationCurve lc = cableTray.Location as LocationCurve;
            CableTray _ct = CreateCableTray(pt, lc.Curve.get_EndPoint(i), "Side");
            if (CreateElbow(_ct, cableTray, rotate))
                return true;
            else
                return false;
        }
        /// <summary>
        /// 创建桥架
        /// </summary>   
        CableTray CreateCableTray(XYZ pStart, XYZ pEnd,string type)
        {
           
            CableTray ct;
            if (type == "Top")
            {
                // The elevation is the level's elevation plus the user's millimetre value
                // converted to feet. The same value is also written to the riser bottom elevation
                // parameter.
                double z = m_Level.Elevation + AssistFunc.mmToFeet(level);
                ct = CableTray.Create(uiDoc.ActiveView.Document, this.ct.Id, new XYZ(pStart.X, pStart.Y, z), new XYZ(pEnd.X, pEnd.Y, z), m_Level.Id);
                ct.get_Parameter(BuiltInParameter.RBS_CABLETRAY_RISER_BOTTOM_ELEVATION_PARAM).Set(m_Level.Elevation + AssistFunc.mmToFeet(level));
            }
            else
            {
                // Side trays keep both given points as they are, so they run from the panel
                // connector to the top tray endpoint.
                ct = CableTray.Create(uiDoc.ActiveView.Document, this.ct.Id, pStart, pEnd, m_Level.Id);
            }
            // Width and height are applied to every tray, whether Top or Side.
            ct.get_Parameter(BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM).Set(AssistFunc.mmToFeet(width));
            ct.get_Parameter(BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM).Set(AssistFunc.mmToFeet(height));
            return ct;
        }
        /// <summary>
        /// 创建桥架配件
        /// </summary>
        Boolean CreateElbow(CableTray ct1, CableTray ct2, bool rotate)
        {
            // Each tray is treated as having exactly two end connectors, read at indices 0 and 1.
            IList<XYZ> ct1XYZs = new List<XYZ>();
            IList<Connector> ct1Cons = new List<Connector>();

            ConnectorSetIterator conCollection1 = ct1.ConnectorManager.Connectors.ForwardIterator();
            while (conCollection1.MoveNext())
            {
                Connector cableTrayCon = conCollection1.Current as Connector;
                ct1XYZs.Add(cableTrayCon.Origin);
                ct1Cons.Add(cableTrayCon);
            }

            IList<XYZ> ct2XYZs = new List<XYZ>();
            IList<Connector> ct2Cons = new List<Connector>();

            ConnectorSetIterator conCollection2 = ct2.ConnectorManager.Connectors.ForwardIterator();
            while (conCollection2.MoveNext())
            {
                Connector cableTrayCon = conCollection2.Current as Connector;
                ct2XYZs.Add(cableTrayCon.Origin);
                ct2Cons.Add(cableTrayCon);
            }

            Curve curve1 = Line.get_Bound(ct1XYZs.ElementAt(0), ct1XYZs.ElementAt(1));
            Curve curve2 = Line.get_Bound(ct2XYZs.ElementAt(0), ct2XYZs.ElementAt(1));
            // Unbounding the lines lets them intersect where the extended axes cross, even when
            // the segments themselves do not reach each other.
            curve1.MakeUnbound();
            curve2.MakeUnbound();

            IntersectionResultArray results = new IntersectionResultArray();
            SetComparisonResult compRes = curve1.Intersect(curve2, out results);

            XYZ p = null;
            if (SetComparisonResult.Disjoint != compRes)
            {
                if (!results.IsEmpty)
                {
                    p = results[0].XYZPoint;
                }
            }

            Connector conn1 = ct1Cons.ElementAt(0);
            // On each tray, the connector nearer to the axis intersection is the one that gets
            // joined.
            if (p.DistanceTo(ct1XYZs.ElementAt(0)) > p.DistanceTo(ct1XYZs.ElementAt(1)))
            {
                conn1 = ct1Cons.ElementAt(1);
            }

            Connector conn2 = ct2Cons.ElementAt(0);
            if (p.DistanceTo(ct2XYZs.ElementAt(0)) > p.DistanceTo(ct2XYZs.ElementAt(1)))
            {
                conn2 = ct2Cons.ElementAt(1);
            }

            if (conn1 != null && conn2 != null)
            {
                try
                {
                    if (rotate)
                    {
                        // The rotation axis is the vertical line through the chosen connector of
                        // ct1, so the tray turns in place about that end.
                        Line lineAxis = uiDoc.Application.Application.Create.NewLineUnbound(conn1.Origin, XYZ.BasisZ);
                        ct1.Location.Rotate(lineAxis, 90.0 * (Math.PI / 180.0));
                    }
                    conn1.ConnectTo(conn2);
                    // The fitting is created only after the connectors are linked. Any failure
                    // shows a message and returns false instead of throwing.
                    uiDoc.ActiveView.Document.Create.NewElbowFitting(conn1, conn2);
                    return true;
                }
                catch
                {
                    MessageBox.Show("桥架之间创建桥架配件失败，请检查项目中是否包含桥架配件族。", "示例提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// 获取配电柜上的连接件
        /// </summary>
        Connector GetPanelConn(FamilyInstance familyInstance)
        {
            Connector conn = null;
            List<Connector> connectors = new List<Connector>();
            // Only connectors in the cable tray/conduit domain are kept, and the first one found
            // is returned. NewPanelFilter ensures the picked panel has at least one.
            ConnectorSetIterator conIt = familyInstance.MEPModel.ConnectorManager.Connectors.ForwardIterator();
            while (conIt.MoveNext())
            {
                Connector con = conIt.Current as Connector;
                if (con.Domain == Domain.DomainCableTrayConduit)
                    connectors.Add(con);
            }
            conn = connectors[0];
            return conn;
        }
        /// <summary>
        /// 获取桥架类型
        /// </summary>
        CableTrayType GetCableTrayType()
        {
            FilteredElementCollector collector = new FilteredElementCollector(uiDoc.ActiveView.Document);
            IList<Element> collection = collector.OfClass(typeof(CableTrayType)).ToElements();
            CableTrayType ct = null;
            // A type with the name given below is preferred. Otherwise the first cable tray type
            // in the document is used, or null if there are none.
            foreach (CableTrayType item in collection)
            {
                if (item.Name.Equals("槽式电缆桥架"))
                {
                    ct = item;
                    break;
                }
            }
            if (ct != null)
            {
                return ct;
            }
            if (collection.Count > 0)
            {
                return collection[0] as CableTrayType;
            }
            else
            { return null; }
        }
        #endregion
    }
}
