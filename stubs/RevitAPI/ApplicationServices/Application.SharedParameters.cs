// Stand-in for the CAD program's API: the shared parameter file that the application opens. The
// program keeps its name in its settings, from one run to the next: here the plain settings file
// RevitSettings.xml beside this assembly (beside RevitProducts.xml).
using System.IO;
using System.Xml.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        private static readonly string SettingsFile = Path.Combine(Path.GetDirectoryName(typeof(Application).Assembly.Location), "RevitSettings.xml");

        public string SharedParametersFilename
        {
            get { return File.Exists(SettingsFile) ? (string)XElement.Load(SettingsFile).Attribute("SharedParametersFilename") ?? "" : ""; }
            set
            {
                XElement settings = File.Exists(SettingsFile) ? XElement.Load(SettingsFile) : new XElement("Settings");
                settings.SetAttributeValue("SharedParametersFilename", value);
                settings.Save(SettingsFile);
            }
        }

        /// <summary>The file named by SharedParametersFilename; null when there is none.</summary>
        public DefinitionFile OpenSharedParameterFile()
        {
            return System.IO.File.Exists(SharedParametersFilename) ? new DefinitionFile(SharedParametersFilename) : null;
        }
    }
}
