// Stand-in for the CAD program's API: a new family document from a family template (a model file
// of the stand-in).
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        public Document NewFamilyDocument(string templateFileName)
        {
            Document document = ModelFile.Load(templateFileName);
            document.IsFamilyDocument = true;
            document.Application = this;
            return document;
        }
    }
}
