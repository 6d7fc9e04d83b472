// Stand-in for the CAD program's API: a project's family opened for editing (a family document
// holding copies of its types), changed through its family manager and loaded back into the project.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        /// <summary>The project family that this family document edits.</summary>
        private Family m_editedFamily;

        public bool LoadFamily(string filename)
        {
            Family family;
            return LoadFamily(filename, out family);
        }

        public Document EditFamily(Family family)
        {
            Document familyDocument = new Document { IsFamilyDocument = true, Title = family.Name, Application = Application, m_editedFamily = family };
            foreach (FamilySymbol symbol in family.Symbols)
            {
                familyDocument.AddElement(symbol.Duplicate());
            }
            foreach (Element drawn in family.Drawing)
            {
                familyDocument.AddElement(drawn.Duplicate());
            }
            return familyDocument;
        }

        /// <summary>Loads the edited family's types back into the project: new types are added, existing ones take the new values when the options say so.</summary>
        public Family LoadFamily(Document targetDocument, IFamilyLoadOptions familyLoadOptions)
        {
            bool overwriteParameterValues;
            if (!familyLoadOptions.OnFamilyFound(true, out overwriteParameterValues)) return null;
            foreach (FamilySymbol symbol in Elements.OfType<FamilySymbol>())
            {
                FamilySymbol loaded = m_editedFamily.Symbols.Cast<FamilySymbol>().FirstOrDefault(s => s.Name == symbol.Name);
                if (loaded == null)
                {
                    FamilySymbol copy = (FamilySymbol)symbol.Duplicate();
                    copy.Family = m_editedFamily;
                    targetDocument.Add(copy);
                }
                else if (overwriteParameterValues)
                {
                    foreach (Parameter p in symbol.Parameters.Cast<Parameter>().Where(p => p.StorageType == StorageType.Double))
                    {
                        loaded.get_Parameter(p.Definition.Name)?.Set(p.AsDouble());
                    }
                }
            }
            return m_editedFamily;
        }
    }
}
