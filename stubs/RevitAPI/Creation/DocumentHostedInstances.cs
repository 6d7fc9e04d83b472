// Stand-in for the CAD program's API: a family instance placed in a host element (a door or window
// in a wall) on a level.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, Level level, StructuralType structuralType)
        {
            FamilyInstance instance = NewFamilyInstance(location, symbol, level, structuralType);
            instance.HostId = host.Id;
            instance.StructuralType = structuralType;
            return instance;
        }
    }
}
