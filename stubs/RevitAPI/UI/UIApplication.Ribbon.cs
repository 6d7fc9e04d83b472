// Stand-in for the CAD program's API: the session's ribbon panels of a tab, as the add-ins made
// them at start-up (one ribbon a session).
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public partial class UIApplication
    {
        public List<RibbonPanel> GetRibbonPanels(string tabName)
        {
            List<RibbonPanel> panels;
            if (!UIControlledApplication.m_tabs.TryGetValue(tabName, out panels))
                throw new Autodesk.Revit.Exceptions.ArgumentException("No tab named " + tabName + ".");
            return new List<RibbonPanel>(panels);
        }
    }
}
