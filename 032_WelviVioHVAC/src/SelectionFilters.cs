/*
 * Defines three Revit selection filters that limit what a pick prompt accepts: sprinklers only,
 * pipes or fire hydrants, and pipes or ducts. Each one decides in AllowElement by the element's
 * type or category, and AllowReference accepts every reference.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI.Selection;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 只选喷头
    /// </summary>
    internal class PipeSprinklersSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element e)
        {
            // Category is checked for null before its Id is read; the element must also be a
            // FamilyInstance in the sprinkler category.
            return e is FamilyInstance && e.Category != null && e.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Sprinklers;
        }

        public bool AllowReference(Reference r, XYZ p)
        {
            return true;
        }
    }

    /// <summary>
    /// 只选水管和消火栓（机械设备）
    /// </summary>
    internal class PipeAndFireHydrantSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element e)
        {
            // A pipe is accepted at once; otherwise a new EquipmentSelectionFilter is created for
            // each element tested and makes the decision.
            return e is Pipe || new EquipmentSelectionFilter().AllowElement(e);
        }

        public bool AllowReference(Reference r, XYZ p)
        {
            return true;
        }
    }

    /// <summary>
    /// 只选水管和风管
    /// </summary>
    internal class PipeAndDuctSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element e)
        {
            return e is Pipe || e is Duct;
        }

        public bool AllowReference(Reference r, XYZ p)
        {
            return true;
        }
    }
}
