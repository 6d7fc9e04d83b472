// Stand-in for the CAD program's API: the session a document's view belongs to.
namespace Autodesk.Revit.UI
{
    public partial class UIDocument
    {
        public UIApplication Application
        {
            get { return new UIApplication(Document.Application) { ActiveUIDocument = this }; }
        }
    }
}
