// Stand-in for the CAD program's API: a ribbon panel keeps the items added to it, in order.
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    /// <summary>
    /// Items are added in call order, stacked ones too; separators and slide-outs are ignored here,
    /// unlike the program's panel.
    /// </summary>
    public class RibbonPanel
    {
        private readonly List<RibbonItem> m_items = new List<RibbonItem>();

        internal RibbonPanel(string name) { Name = name; }
        public string Name { get; }

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            RibbonItem item = itemData.Create();
            m_items.Add(item);
            return item;
        }

        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2)
        {
            return new List<RibbonItem> { AddItem(item1), AddItem(item2) };
        }

        public IList<RibbonItem> AddStackedItems(RibbonItemData item1, RibbonItemData item2, RibbonItemData item3)
        {
            return new List<RibbonItem> { AddItem(item1), AddItem(item2), AddItem(item3) };
        }

        public void AddSeparator() { }
        public void AddSlideOut() { }

        public IList<RibbonItem> GetItems() { return new List<RibbonItem>(m_items); }
    }
}
