// Stand-in for the CAD program's API: creating wires between two connectors.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>A wire of the type (none when null) along the curve, in the view, joined to both connectors, with one hot, neutral and ground wire.</summary>
        public Wire NewWire(Curve curve, View view, Connector startConnector, Connector endConnector, WireType wireType, WiringType wiringType)
        {
            Wire wire = new Wire
            {
                TypeId = wireType == null ? ElementId.InvalidElementId : wireType.Id,
                Location = new LocationCurve(curve),
                Category = Doc.Settings.Categories.get_Item(BuiltInCategory.OST_Wire),
                LevelId = view?.GenLevel?.Id ?? ElementId.InvalidElementId
            };
            Doc.Add(wire);
            wire.AddParameter("火线", StorageType.Integer, 1, BuiltInParameter.RBS_ELEC_WIRE_HOT_ADJUSTMENT);
            wire.AddParameter("中性线", StorageType.Integer, 1, BuiltInParameter.RBS_ELEC_WIRE_NEUTRAL_ADJUSTMENT);
            wire.AddParameter("地线", StorageType.Integer, 1, BuiltInParameter.RBS_ELEC_WIRE_GROUND_ADJUSTMENT);
            wire.ConnectorManager.Lookup(0).ConnectTo(startConnector);
            wire.ConnectorManager.Lookup(1).ConnectTo(endConnector);
            return wire;
        }
    }
}
