// Stand-in for the CAD program's API: loading families from family files (the stand-in's model
// files holding a Family and its FamilySymbols), saving a document under a new name, the family
// manager of a family document.
using System;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document : IDisposable
    {
        /// <summary>
        /// Loads the family of the file (a family file holds one family and its types), named after
        /// the file, with its types; false (and null) when a family of that name is already loaded.
        /// </summary>
        public bool LoadFamily(string fileName, out Family family)
        {
            CheckModifiable();
            family = null;
            string name = Path.GetFileNameWithoutExtension(fileName);
            if (Elements.OfType<Family>().Any(f => f.Name == name)) return false;
            Document source = ModelFile.Load(fileName);
            Family loaded = source.Elements.OfType<Family>().First();
            family = (Family)loaded.Duplicate();
            family.Name = name;
            family.FamilyCategory = family.FamilyCategory ?? loaded.Category;
            Add(family);
            foreach (FamilySymbol symbol in source.Elements.OfType<FamilySymbol>().ToList())
            {
                FamilySymbol copy = (FamilySymbol)symbol.Duplicate();
                copy.Family = family;
                Add(copy);
            }
            family.Drawing.AddRange(source.Elements.OfType<CurveElement>());
            return true;
        }

        public void SaveAs(string fileName)
        {
            ModelFile.Save(this, fileName);
            PathName = fileName;
            Title = Path.GetFileNameWithoutExtension(fileName);
        }

        public FamilyManager FamilyManager
        {
            get { return IsFamilyDocument ? new FamilyManager(this) : null; }
        }

        public void Dispose() { }
    }
}
