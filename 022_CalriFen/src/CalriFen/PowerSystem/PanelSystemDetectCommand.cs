/*
 * Finds elements in a view that look unconnected to the power system, and maps element categories
 * to icon file names. GetAllInvalidEquipment collects non-panel family instances whose electrical
 * connectors reach no wire or that report no electrical system. GetAllInvalidPanel appends panels
 * with no wire, or with no circuit based on them and no system set, to a caller-supplied id list.
 * Both walk connectors and their AllRefs, counting any referenced connector owned by an element in
 * the wire category as a wire connection.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using System.Windows.Forms;

namespace CalriFen.PowerSystem
{
    class PanelSystemDetectCommand
    {
        /// <summary>
        /// Static slots for the two detection dialogs, shared by all callers of this class.
        /// </summary>
        public static DlgPanelSystemDetectByActiveView dlgViewDetect = null;
        public static DlgPanelSystemDetect dlgDetect = null;

        public static string GetImageByType(Element element)
        {
            // Casting the category id to the enum and taking its name means an id that is not a
            // defined BuiltInCategory value prints as a number and falls to the default; an
            // element with no category throws.
            switch (((BuiltInCategory)element.Category.Id.IntegerValue).ToString())
            {
                case "OST_LightingFixtures":
                    return "Light.png";
                case "OST_LightingDevices":
                    return "Switch.png";
                case "OST_ElectricalFixtures":
                    return "Socket.png";
                case "OST_ElectricalEquipment":
                    return "Panel.png";
                case "OST_MechanicalEquipment":
                    return "Machinery.png";
                // Electrical equipment and every unlisted category share the panel icon.
                default:
                    return "Panel.png";
            }
        }

        /// <summary>
        /// 得到所有无系统的设备
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="viewId"></param>
        /// <returns></returns>
        public static List<ElementId> GetAllInvalidEquipment(Document doc, ElementId viewId)
        {
            List<ElementId> equSet = new List<ElementId>();
            // The collector is limited to elements visible in the given view.
            FilteredElementCollector collector = new FilteredElementCollector(doc, viewId);
            var equipments = collector.OfClass(typeof(FamilyInstance)).ToElements();
            foreach (Element element in equipments)
            {
                // Panels are skipped here; GetAllInvalidPanel judges them by its own rules.
                if (((BuiltInCategory)element.Category.Id.IntegerValue).ToString() != "OST_ElectricalEquipment")
                {
                    FamilyInstance equip = element as FamilyInstance;

                    // 得到所有电气连通器
                    List<Connector> electricConnectors = new List<Connector>();
                    // Any exception while reading connectors skips the element instead of listing
                    // it. Examples are a family instance with no MEP model or connector manager,
                    // or a connector that fails the cast.
                    try
                    {
                        ConnectorSetIterator csi = equip.MEPModel.ConnectorManager.Connectors.ForwardIterator();
                        while (csi.MoveNext())
                        {
                            Connector conn = csi.Current as Connector;
                            if (conn.Domain == Domain.DomainElectrical)
                            {
                                electricConnectors.Add(conn);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        continue;
                    }

                    // Elements without an electrical connector are never reported.
                    if (0 == electricConnectors.Count)
                    {
                        continue;
                    }

                    bool isContainWire = false;

                    foreach (Connector conn in electricConnectors)
                    {
                        ConnectorSet set = conn.AllRefs;
                        if (null != set)
                        {
                            foreach (Connector refConnector in set)
                            {
                                // One wire reference on any electrical connector is enough; the
                                // inner break stops the scan of refs and the outer break stops the
                                // scan of connectors.
                                if (((BuiltInCategory)refConnector.Owner.Category.Id.IntegerValue).ToString() == "OST_Wire")
                                {
                                    isContainWire = true;
                                    break;
                                }
                            }
                            if (isContainWire)
                            {
                                break;
                            }
                        }
                    }

                    ElectricalSystemSet electricalSystemSet = equip.MEPModel.ElectricalSystems;
                    // An element is reported when either test fails. A wired fixture with a null
                    // system set is listed, and so is one with a system set but no wire ref.
                    if (null == electricalSystemSet || !isContainWire)
                    {
                        equSet.Add(equip.Id);
                    }
                }
            }

            return equSet;
        }

        /// <summary>
        /// 配电柜无回路
        /// </summary>
        /// <param name="equSet"></param>
        /// <param name="doc"></param>
        /// <param name="viewId"></param>
        public static void GetAllInvalidPanel(List<ElementId> equSet, Document doc, ElementId viewId)
        {
            // Results are appended to the caller's list, so the same list can first be filled by
            // GetAllInvalidEquipment.
            if (Command.GetAllPanel(doc, viewId).Count > 0)
            {
                foreach (Autodesk.Revit.DB.Element elem in Command.GetAllPanel(doc, viewId))
                {
                    FamilyInstance panel = elem as FamilyInstance;

                    // 判断是否配电系统连接的线连接
                    bool isContainWire = false;
                    // Unlike the equipment check, every connector of the panel is scanned,
                    // whatever its domain.
                    ConnectorSet cs = panel.MEPModel.ConnectorManager.Connectors;
                    foreach (Connector conn in cs)
                    {
                        ConnectorSet set = conn.AllRefs;
                        if (null != set)
                        {
                            foreach (Connector refConnector in set)
                            {
                                if (((BuiltInCategory)refConnector.Owner.Category.Id.IntegerValue).ToString() == "OST_Wire")
                                {
                                    isContainWire = true;
                                    break;
                                }
                            }
                            if (isContainWire)
                            {
                                break;
                            }
                        }
                    }

                    // A panel with no wire is listed at once, without looking at circuits.
                    if (false == isContainWire)
                    {
                        equSet.Add(panel.Id);
                        continue;
                    }

                    // 是否回路有所连接
                    bool isContainSys = false;
                    // Searches all electrical systems in the view for one whose base equipment is
                    // this panel.
                    if (Command.GetAllElectricalSystem(doc, viewId).Count > 0)
                    {
                        foreach (Autodesk.Revit.DB.Element elem1 in Command.GetAllElectricalSystem(doc, viewId))
                        {
                            ElectricalSystem elecsys = elem1 as ElectricalSystem;
                            // A system with no base equipment, or an element that is not an
                            // ElectricalSystem, throws here; the exception is swallowed and the
                            // search moves on.
                            try
                            {
                                FamilyInstance baseInstance = elecsys.BaseEquipment;
                                if (panel.Id == baseInstance.Id)
                                {
                                    isContainSys = true;
                                    break;
                                }
                            }
                            catch (Exception)
                            { }
                        }
                    }
                    // A wired panel is listed only when no system in the view is based on it and
                    // its own system set is null. For example, a panel that is wired, has no
                    // matching system and has a null set is listed.
                    if (false == isContainSys)
                    {
                        ElectricalSystemSet electricalSystemSet = panel.MEPModel.ElectricalSystems;
                        if (null == electricalSystemSet)
                        {
                            equSet.Add(panel.Id);
                        }
                    }
                }
            }
        }
    }
}
