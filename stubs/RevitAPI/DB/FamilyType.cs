// Stand-in for the CAD program's API: a type of the family being edited. A family document of the
// stand-in holds its types as FamilySymbols, and a type made through the manager is one of them.
namespace Autodesk.Revit.DB
{
    public class FamilyType : FamilySymbol
    {
    }
}
