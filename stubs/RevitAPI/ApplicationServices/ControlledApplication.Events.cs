// Stand-in for the CAD program's API: the application events that add-ins subscribe to at start-up.
using System;

namespace Autodesk.Revit.ApplicationServices
{
    public partial class ControlledApplication
    {
        public event EventHandler<Autodesk.Revit.DB.Events.DocumentSavedEventArgs> DocumentSaved;
    }
}
