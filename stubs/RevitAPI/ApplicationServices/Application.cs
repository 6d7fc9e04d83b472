// Stand-in for the CAD program's API: the application's services.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        public string VersionNumber { get; set; } = "2014";
        public string VersionName { get; set; } = "Stand-in 2014";
        public string VersionBuild { get; set; } = "0";
        public string Username { get; set; } = System.Environment.UserName;
        public Autodesk.Revit.Creation.Application Create { get; } = new Autodesk.Revit.Creation.Application();

        /// <summary>Opens a model file of the stand-in (plain XML): see <see cref="ModelFile"/>.</summary>
        public Document OpenDocumentFile(string fileName)
        {
            Document doc = ModelFile.Load(fileName);
            doc.Application = this;
            return doc;
        }
    }

    public partial class ControlledApplication
    {
        public string VersionNumber { get; set; } = "2014";
        public string VersionName { get; set; } = "Stand-in 2014";
    }
}
