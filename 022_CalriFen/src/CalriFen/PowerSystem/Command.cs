/*
 * Static helpers for a Revit document: one makes an element's category visible in the active view,
 * and the other two collect the electrical equipment or the electrical systems found by a
 * collector scoped to a given view.
 */
using System.Collections.Generic;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using SolneRio;
using Autodesk.Revit.Attributes;
using WelviVio.Revit;
using WelviVio.Revit.Electric;

namespace CalriFen.PowerSystem
{
    class Command
    {
        /// <summary>
        /// 元件是否隐藏，
        /// </summary>
        /// <param name="ele"></param>
        /// <param name="doc"></param>
        public static void SetElementVisibility(Element ele, Document doc)
        {
            Autodesk.Revit.DB.Categories categories = doc.Settings.Categories;
            // The category id's integer is cast to a BuiltInCategory so the document's category
            // table can be indexed by it.
            Category category = categories[(BuiltInCategory)(ele.Category.Id.IntegerValue)];
            // Visibility is written only when the category is currently hidden.
            if (!doc.ActiveView.getVisibility(category))
            {
                doc.ActiveView.setVisibility(category, true);
            }
        }
        /// <summary>
        /// 获取所有的配电箱
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public static ICollection<Element> GetAllPanel(Document doc, ElementId viewId)
        {
            // A view-scoped collector returns only elements that the given view can show.
            FilteredElementCollector collector = new FilteredElementCollector(doc, viewId);
            return collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_ElectricalEquipment).ToElements();
        }
        /// <summary>
        /// 获取所有的电力系统"OST_ElectricalCircuit"
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="viewId"></param>
        /// <returns></returns>
        public static ICollection<Element> GetAllElectricalSystem(Document doc, ElementId viewId)
        {
            FilteredElementCollector collector = new FilteredElementCollector(doc, viewId);
            // Keeps only ElectricalSystem objects that belong to the electrical circuit category.
            return collector.OfClass(typeof(ElectricalSystem)).OfCategory(BuiltInCategory.OST_ElectricalCircuit).ToElements();
        }
    }
}
