// Stand-in for the CAD program's API: the session a document's view belongs to.
// Stand-in for the CAD program's API: the UI session a document is shown in.
namespace Autodesk.Revit.UI
{
    public partial class UIDocument
    {
        /// <summary>The session of the document's application, with this document active.</summary>
        public UIApplication Application
        {
            get { return new UIApplication(Document.Application) { ActiveUIDocument = this }; }
        }
    }
}
