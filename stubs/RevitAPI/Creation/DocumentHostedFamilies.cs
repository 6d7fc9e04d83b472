// Stand-in for the CAD program's API: family instances placed on a level, or on the face or plane
// a reference names (at the point brought onto that plane, hosted by it).
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            FamilyInstance instance = NewFamilyInstance(location, symbol, structuralType);
            instance.LevelId = level.Id;
            if (instance.get_Parameter(BuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM) == null)
                instance.AddParameter("Offset", StorageType.Double, 0.0, BuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM);
            if (symbol.Category != null && symbol.Category.Id.IntegerValue == (int)BuiltInCategory.OST_ElectricalEquipment
                && instance.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NAME) == null)
                instance.AddParameter("Panel Name", StorageType.String, "", BuiltInParameter.RBS_ELEC_PANEL_NAME);
            if (symbol.Category != null && (symbol.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Columns || symbol.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralColumns))
            {
                instance.AddParameter("Top Level", StorageType.ElementId, level.Id, BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
                instance.AddParameter("Column Style", StorageType.Integer, 0, BuiltInParameter.SLANTED_COLUMN_TYPE_PARAM);
            }
            return instance;
        }

        public FamilyInstance NewFamilyInstance(Reference reference, XYZ location, XYZ referenceDirection, FamilySymbol symbol)
        {
            XYZ point = location;
            ReferencePlane plane = Doc.GetElement(reference.ElementId) as ReferencePlane;
            // Only a reference plane moves the point onto itself, so a face of any other element
            // leaves the location as given, whereas the program places the instance on that face.
            if (plane != null)
            {
                XYZ normal = plane.Normal;
                point = location - normal * normal.DotProduct(location - plane.BubbleEnd);
            }
            FamilyInstance instance = NewFamilyInstance(point, symbol, StructuralType.NonStructural);
            instance.HostId = reference.ElementId;
            (instance.Location as LocationPoint).Rotation = System.Math.Atan2(referenceDirection.Y, referenceDirection.X);
            return instance;
        }
    }
}
