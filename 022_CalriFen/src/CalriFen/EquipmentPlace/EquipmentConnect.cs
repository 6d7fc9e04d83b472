using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio.Revit.MEP.Command;
using WelviVio.Revit.MEP.Modeling;

namespace CalriFen.EquipmentPlace
{
    /// <summary>
    /// Joins two placed pieces of equipment with a wire in the active view, between their nearest
    /// End connectors.
    /// </summary>
    public class EquipmentConnect
    {
        /// <summary>
        /// True while the first equipment of a pass is being picked: Esc there ends 设备连线, Esc on
        /// the second only starts the pass again.
        /// </summary>
        public static bool isFirstEquipment = true;

        /// <summary>
        /// One pass of 设备连线: picks equipment one after another and joins each to the one picked
        /// before it with a wire of the dialog's type, turn style (倒角/弧线), wire counts and
        /// sections, until a pick is cancelled (the exception ends the pass; the caller commits).
        /// </summary>
        public static void CreateWireBySelection(UIDocument uiDoc, WireParamForm form)
        {
            Selection sel = uiDoc.Selection;
            isFirstEquipment = true;
            Reference previous = sel.PickObject(ObjectType.Element, new ElectricalConnectorFilter(), "请选择第一个设备");
            isFirstEquipment = false;
            while (true)
            {
                Reference next = sel.PickObject(ObjectType.Element, new ElectricalConnectorFilter(), "请选择下一个设备");
                WiringType wiringType = form.cbxWire.SelectedIndex == 1 ? WiringType.Arc : WiringType.Chamfer;
                Wire wire = CreateWire(uiDoc, previous.ElementId, next.ElementId, wiringType);
                SetWireParameters(wire, form);
                previous = next;
            }
        }

        private static void SetWireParameters(Wire wire, WireParamForm form)
        {
            WireParameters wireParameters = form.wireParameters;
            foreach (Element type in form.GetWireType())
            {
                if (type.Name == wireParameters.WireType)
                {
                    wire.ChangeTypeId(type.Id);
                    break;
                }
            }
            wire.get_Parameter(BuiltInParameter.RBS_ELEC_WIRE_HOT_ADJUSTMENT).Set(wireParameters.WireHot);
            wire.get_Parameter(BuiltInParameter.RBS_ELEC_WIRE_NEUTRAL_ADJUSTMENT).Set(wireParameters.WireNeutral);
            wire.get_Parameter(BuiltInParameter.RBS_ELEC_WIRE_GROUND_ADJUSTMENT).Set(wireParameters.WireGround);
            // 火线截面、PE/N截面、敷设方式: the project's shared parameters of wires, where bound.
            SetText(wire, "火线截面", wireParameters.HotWireCrossSection.ToString());
            SetText(wire, "PE/N截面", wireParameters.WireCrossSection.ToString());
            SetText(wire, "敷设方式", wireParameters.LayMode);
        }

        private static void SetText(Element element, string name, string value)
        {
            Parameter parameter = element.get_Parameter(name);
            if (parameter != null)
            {
                parameter.Set(value);
            }
        }

        /// <summary>Only family instances with an electrical connector can be picked.</summary>
        private class ElectricalConnectorFilter : ISelectionFilter
        {
            public bool AllowElement(Element elem)
            {
                FamilyInstance instance = elem as FamilyInstance;
                if (instance == null || instance.MEPModel == null) return false;
                foreach (Connector connector in instance.MEPModel.ConnectorManager.Connectors)
                {
                    if (connector.Domain == Domain.DomainElectrical) return true;
                }
                return false;
            }

            public bool AllowReference(Reference reference, XYZ position)
            {
                return false;
            }
        }

        public static Wire CreateWire(UIDocument uiDoc, ElementId startId, ElementId endId, WiringType wiringType)
        {
            Document doc = uiDoc.Document;
            FamilyInstance start = doc.GetElement(startId) as FamilyInstance;
            FamilyInstance end = doc.GetElement(endId) as FamilyInstance;
            Connector startConnector = null;
            Connector endConnector = null;
            double distance = double.MaxValue;
            foreach (Connector connector1 in start.MEPModel.ConnectorManager.Connectors)
            {
                if (connector1.ConnectorType != ConnectorType.End) continue;
                foreach (Connector connector2 in end.MEPModel.ConnectorManager.Connectors)
                {
                    if (connector2.ConnectorType != ConnectorType.End) continue;
                    if (connector1.Origin.DistanceTo(connector2.Origin) < distance)
                    {
                        distance = connector1.Origin.DistanceTo(connector2.Origin);
                        startConnector = connector1;
                        endConnector = connector2;
                    }
                }
            }
            Line line = Line.get_Bound(startConnector.Origin, endConnector.Origin);
            return doc.Create.NewWire(line, uiDoc.ActiveView, startConnector, endConnector, null, wiringType);
        }
    }
}
