using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// Hides and shows a set of elements in a view (022's conduit commands, 035's selection sets).
    /// </summary>
    public static class RevitViewExtension
    {
        public static void HideHYElements(this View view, ElementSet elements)
        {
            view.HideElements(ToIds(elements));
        }

        public static void UnHideHYElements(this View view, ElementSet elements)
        {
            view.UnhideElements(ToIds(elements));
        }

        private static ICollection<ElementId> ToIds(ElementSet elements)
        {
            List<ElementId> ids = new List<ElementId>();
            foreach (Element element in elements)
            {
                ids.Add(element.Id);
            }
            return ids;
        }
    }
}
