// Stand-in for the CAD program's API: a type of a family document, which the stand-in holds as
// the document's FamilySymbol element (see FamilyManager.NewType and CurrentType).
namespace Autodesk.Revit.DB
{
    public class FamilyType
    {
        private readonly FamilySymbol m_symbol;
        private FamilyType(FamilySymbol symbol) { m_symbol = symbol; }

        public string Name { get { return m_symbol.Name; } }

        public static implicit operator FamilyType(FamilySymbol symbol) { return symbol == null ? null : new FamilyType(symbol); }
        public static implicit operator FamilySymbol(FamilyType type) { return type == null ? null : type.m_symbol; }
    }
}
