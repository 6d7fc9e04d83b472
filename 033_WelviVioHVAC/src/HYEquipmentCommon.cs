/*
 * Gathers the elements that the radiator commands compare and update: the ids of every family
 * instance of one category anywhere in the document, and the independent tags of one category
 * owned by the active view. Each call builds a fresh collector, so callers can take snapshots
 * before and after placing instances.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

using WelviVio.Revit;

namespace WelviVio.HVAC
{
    public class HYEquipmentCommon
    {
        public ICollection<ElementId> GetAllFamilyInstance(Document doc, BuiltInCategory builtInCategory)
        {
            FilteredElementCollector col = new FilteredElementCollector(doc);
            ElementOwnerViewFilter viFilter = new ElementOwnerViewFilter(doc.ActiveView.Id);
            return col.OfCategory(builtInCategory).OfClass(typeof(FamilyInstance)).ToElementIds();
        }

        public ICollection<Element> GetAllTag(Document doc, BuiltInCategory builtInCategory)
        {
            FilteredElementCollector col = new FilteredElementCollector(doc);
            ElementOwnerViewFilter viFilter = new ElementOwnerViewFilter(doc.ActiveView.Id);
            ICollection<Element> collectId2 = col.WherePasses(viFilter)
                .OfCategory(builtInCategory).OfClass(typeof(IndependentTag)).ToList();

            return collectId2;
        }
    }
}
