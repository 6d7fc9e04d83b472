// Stand-in for the CAD program's API: a new family document from a family template (a model file
// of the stand-in holding the template's views, levels, reference planes and type).
using System.IO;
// of the stand-in).
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        public Document NewFamilyDocument(string templateFileName)
        {
            if (!File.Exists(templateFileName)) return null;
            Document doc = ModelFile.Load(templateFileName);
            doc.Application = this;
            doc.IsFamilyDocument = true;
            doc.Title = "族1";
            return doc;
            Document document = ModelFile.Load(templateFileName);
            document.IsFamilyDocument = true;
            document.Application = this;
            return document;
        }
    }
}
