// Stand-in for the CAD program's API: the ribbon tabs and panels an application makes at start-up.
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public partial class UIControlledApplication
    {
        internal static readonly Dictionary<string, List<RibbonPanel>> m_tabs = new Dictionary<string, List<RibbonPanel>>();

        public void CreateRibbonTab(string tabName)
        {
            if (m_tabs.ContainsKey(tabName))
                throw new Autodesk.Revit.Exceptions.ArgumentException("A tab named " + tabName + " already exists.");
            m_tabs.Add(tabName, new List<RibbonPanel>());
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (!m_tabs.ContainsKey(tabName))
                throw new Autodesk.Revit.Exceptions.ArgumentException("No tab named " + tabName + ".");
            // A duplicate panel name is accepted here, unlike Revit, which throws an
            // ArgumentException.
            RibbonPanel panel = new RibbonPanel(panelName);
            m_tabs[tabName].Add(panel);
            return panel;
        }
    }
}
