// Stand-in for the CAD program's API: the session's Idling event (the host raises it while idle).
using System;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    public partial class UIApplication
    {
        public event EventHandler<IdlingEventArgs> Idling;

        /// <summary>Stand-in only: one idle tick of the host, with the session as the sender.</summary>
        public void RaiseIdling() { Idling?.Invoke(this, new IdlingEventArgs()); }
    }

    public partial class UIControlledApplication
    {
        public event EventHandler<IdlingEventArgs> Idling;
    }
}
