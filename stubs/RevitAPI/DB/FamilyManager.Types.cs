// Stand-in for the CAD program's API: a family document's types made and set through its manager;
// the current type is the one made last (else the first).
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class FamilyManager
    {
        public FamilySymbol CurrentType { get; set; }

        public FamilySymbol NewType(string typeName)
        {
            FamilySymbol first = m_doc.Elements.OfType<FamilySymbol>().First();
            FamilySymbol type = (FamilySymbol)first.Duplicate();
            type.Name = typeName;
            CurrentType = m_doc.Add(type);
            return CurrentType;
        }

        public FamilyParameter get_Parameter(string name)
        {
            return Parameters.Cast<FamilyParameter>().FirstOrDefault(p => p.Definition.Name == name);
        }

        public void Set(FamilyParameter familyParameter, double value)
        {
            (CurrentType ?? m_doc.Elements.OfType<FamilySymbol>().First()).get_Parameter(familyParameter.Definition.Name).Set(value);
        }
    }
}
