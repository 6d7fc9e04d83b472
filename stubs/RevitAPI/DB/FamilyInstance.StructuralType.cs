// Stand-in for the CAD program's API: the structural use an instance was placed with.
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
    public partial class FamilyInstance
    {
        public StructuralType StructuralType { get; set; } = StructuralType.NonStructural;
    }
}
