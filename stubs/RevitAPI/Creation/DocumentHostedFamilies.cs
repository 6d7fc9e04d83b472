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
            return instance;
        }

        public FamilyInstance NewFamilyInstance(Reference reference, XYZ location, XYZ referenceDirection, FamilySymbol symbol)
        {
            XYZ point = location;
            ReferencePlane plane = Doc.GetElement(reference.ElementId) as ReferencePlane;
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
