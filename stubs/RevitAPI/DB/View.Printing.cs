// Stand-in for the CAD program's API: a view's name under its 2012 API name, and whether it can
// be printed (and so exported): browsers and internal views cannot.
namespace Autodesk.Revit.DB
{
    public partial class View
    {
        public string ViewName { get { return Name; } }

        public bool CanBePrinted
        {
            get
            {
                return ViewType != ViewType.Undefined && ViewType != ViewType.ProjectBrowser &&
                       ViewType != ViewType.SystemBrowser && ViewType != ViewType.Internal;
            }
        }
    }
}
