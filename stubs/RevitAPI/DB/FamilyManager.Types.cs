// Stand-in for the CAD program's API: a family document's types made and set through its manager;
// the current type is the one made last (else the first).
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class FamilyManager
    {
        public FamilySymbol CurrentType { get; set; }

        /// <summary>
        /// Neither this nor Set checks for an open transaction, unlike Revit, which throws when the
        /// family document is changed outside one.
        /// </summary>
        public FamilyType NewType(string typeName)
        {
            FamilySymbol first = m_doc.Elements.OfType<FamilySymbol>().FirstOrDefault();
            FamilyType type = new FamilyType { Name = typeName, Category = first?.Category };
            foreach (Parameter p in first?.Parameters.Cast<Parameter>() ?? Enumerable.Empty<Parameter>())
                type.AddParameter(p.Definition.Name, p.StorageType, p.StorageType == StorageType.Double ? p.AsDouble() : p.StorageType == StorageType.Integer ? p.AsInteger() : p.StorageType == StorageType.ElementId ? p.AsElementId() : p.AsString());
            CurrentType = m_doc.Add(type);
            return type;
        }

        public void RemoveParameter(FamilyParameter familyParameter)
        {
            foreach (FamilySymbol type in m_doc.Elements.OfType<FamilySymbol>())
                type.RemoveParameter(familyParameter.Definition.Name);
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
