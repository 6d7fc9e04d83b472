// Stand-in for the CAD program's API: an event that a modeless window raises so that its work
// runs in the program's own context. A raised event waits until the host runs the pending ones.
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);

        string GetName();
    }

    public enum ExternalEventRequest
    {
        Accepted,
        Pending,
        Denied,
        TimedOut
    }

    public class ExternalEvent
    {
        private static readonly List<ExternalEvent> s_raised = new List<ExternalEvent>();
        private readonly IExternalEventHandler m_handler;

        private ExternalEvent(IExternalEventHandler handler)
        {
            m_handler = handler;
        }

        public static ExternalEvent Create(IExternalEventHandler handler)
        {
            return new ExternalEvent(handler);
        }

        public ExternalEventRequest Raise()
        {
            if (s_raised.Contains(this)) return ExternalEventRequest.Pending;
            s_raised.Add(this);
            return ExternalEventRequest.Accepted;
        }

        /// <summary>Stand-in only: the host runs the raised events, in the order raised.</summary>
        public static void RunPending(UIApplication app)
        {
            List<ExternalEvent> raised = new List<ExternalEvent>(s_raised);
            s_raised.Clear();
            foreach (ExternalEvent e in raised) e.m_handler.Execute(app);
        }
    }
}
