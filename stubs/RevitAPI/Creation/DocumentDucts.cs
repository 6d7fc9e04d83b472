// Stand-in for the CAD program's API: creating ducts.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>A duct of the type, on the line from the first point to the second, on the view's level.</summary>
        public Duct NewDuct(XYZ point1, XYZ point2, DuctType ductType)
        {
            Duct duct = new Duct
            {
                TypeId = ductType.Id,
                Location = new LocationCurve(Line.CreateBound(point1, point2)),
                Category = Doc.Settings.Categories.get_Item(BuiltInCategory.OST_DuctCurves),
                LevelId = Doc.ActiveView?.GenLevel?.Id ?? ElementId.InvalidElementId
            };
            return Doc.Add(duct);
        }

        /// <summary>A duct from the connector to the point, sized as the connector and joined to it.</summary>
        public Duct NewDuct(XYZ point, Connector connector, DuctType ductType)
        {
            Duct duct = NewDuct(connector.Origin, point, ductType);
            duct.Width = connector.Width;
            duct.Height = connector.Height;
            duct.ConnectorManager.Lookup(0).ConnectTo(connector);
            return duct;
        }
    }
}
