/*
 * Selection filters that limit interactive picking in Revit to air terminals, mechanical
 * equipment, or ducts together with one of these. The combined filters accept any Duct or defer to
 * a single-category filter. Every filter admits all references, so filtering happens only at
 * element level.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI.Selection;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 只选风口
    /// </summary>
    internal class DuctTerminalSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element e)
        {
            // Some elements have a null Category, so it is checked before its Id is compared with
            // the built-in category.
            return e is FamilyInstance && e.Category != null && e.Category.Id.IntegerValue == (int)BuiltInCategory.OST_DuctTerminal;
        }

        public bool AllowReference(Reference r, XYZ p)
        {
            return true;
        }
    }

    /// <summary>
    /// 只选风管和风口
    /// </summary>
    internal class DuctAndTerminalSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element e)
        {
            // A fresh terminal filter is created on each call. It holds no state, so this only
            // reuses its category test.
            return e is Duct || new DuctTerminalSelectionFilter().AllowElement(e);
        }

        public bool AllowReference(Reference r, XYZ p)
        {
            return true;
        }
    }

    /// <summary>
    /// 只选机械设备（风机等）
    /// </summary>
    internal class EquipmentSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element e)
        {
            return e is FamilyInstance && e.Category != null && e.Category.Id.IntegerValue == (int)BuiltInCategory.OST_MechanicalEquipment;
        }

        public bool AllowReference(Reference r, XYZ p)
        {
            return true;
        }
    }

    /// <summary>
    /// 只选风管和机械设备
    /// </summary>
    internal class DuctAndEquipmentSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element e)
        {
            // Same pattern as the duct-and-terminal filter, with the equipment test in place of
            // the terminal test.
            return e is Duct || new EquipmentSelectionFilter().AllowElement(e);
        }

        public bool AllowReference(Reference r, XYZ p)
        {
            return true;
        }
    }
}
