// Stand-in for the CAD program's API: what an application is handed at start-up.
namespace Autodesk.Revit.UI
{
    public partial class UIControlledApplication
    {
        /// <summary>Stand-in only: the host makes one at start-up.</summary>
        public UIControlledApplication(Autodesk.Revit.ApplicationServices.ControlledApplication application) { ControlledApplication = application; }
        public Autodesk.Revit.ApplicationServices.ControlledApplication ControlledApplication { get; }
    }
}
