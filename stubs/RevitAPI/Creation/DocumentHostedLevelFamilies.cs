// Stand-in for the CAD program's API: an instance of a type at a point, in a host, on a level.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, Level level, StructuralType structuralType)
        {
            FamilyInstance instance = NewFamilyInstance(location, symbol, host, structuralType);
            instance.LevelId = level.Id;
            return instance;
        }
    }
}
