// Stand-in for the CAD program's API: what the host hands to an Idling handler.
namespace Autodesk.Revit.UI.Events
{
    public class IdlingEventArgs : System.EventArgs
    {
    }
}
