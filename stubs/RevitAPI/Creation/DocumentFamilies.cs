// Stand-in for the CAD program's API: family instances placed by point.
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
            return Doc.Add(instance);
        }
    }
}
