// Stand-in for the CAD program's API: the applications the host has loaded, in load order.
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public class ExternalApplicationArray
    {
        private readonly List<IExternalApplication> m_items = new List<IExternalApplication>();

        public int Size { get { return m_items.Count; } }
        public IExternalApplication this[int index] { get { return m_items[index]; } }
        public void Append(IExternalApplication application) { m_items.Add(application); }
    }

    public partial class UIApplication
    {
        public ExternalApplicationArray LoadedApplications { get; } = new ExternalApplicationArray();
    }
}
