// Stand-in for the CAD program's API: family instances placed by point; a placed instance takes its
// family's instance parameters and connectors (those its family file gives the Family element).
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>An instance of the type at the point, on the active view's level, of the type's category.</summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, StructuralType structuralType)
        {
            FamilyInstance instance = new FamilyInstance
            {
                TypeId = symbol.Id,
                Category = symbol.Category,
                Location = new LocationPoint(location, 0),
                LevelId = Doc.ActiveView?.GenLevel?.Id ?? ElementId.InvalidElementId
            };
            instance.Name = symbol.Name;
            return Doc.Add(WithFamilyParameters(instance, symbol));
        }

        private static T WithFamilyParameters<T>(T instance, FamilySymbol symbol) where T : FamilyInstance
        {
            foreach (Parameter p in symbol.Family?.Parameters.Cast<Parameter>() ?? Enumerable.Empty<Parameter>())
                instance.AddParameter(p.Definition.Name, p.StorageType, p.StorageType == StorageType.Double ? p.AsDouble() : p.StorageType == StorageType.Integer ? p.AsInteger() : p.StorageType == StorageType.ElementId ? p.AsElementId() : p.AsString());
            foreach (Connector c in symbol.Family?.Connectors ?? Enumerable.Empty<Connector>())
                (instance.MEPModel ?? (instance.MEPModel = MEPModel.For(instance))).ConnectorManager.Add(c.PlaceOn(instance));
            return instance;
        }
    }
}
