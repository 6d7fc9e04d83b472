using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace WelviVio.Tests
{
    /// <summary>Runs a command on a stand-in document as the host does, with the picks given.</summary>
    public static class TestHost
    {
        public static UIApplication Open(Document doc)
        {
            Application app = new Application();
            doc.Application = app;
            return new UIApplication(app) { ActiveUIDocument = new UIDocument(doc) };
        }

        public static Result Run(IExternalCommand command, Document doc, out string message, params object[] picks)
        {
            message = "";
            return RevitHost.RunCommand(command, Open(doc), ref message, picks);
        }
    }
}
