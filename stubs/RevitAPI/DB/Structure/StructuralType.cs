// Stand-in for the CAD program's API: the structural use of a family instance.
namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural, Beam, Column }
}
