/*
 * Builds Revit element collectors filtered by built-in category, by element class, or by both,
 * over the whole document or one view. Each call returns a new collector that the caller can
 * narrow further or enumerate.
 */
using System;
using Autodesk.Revit.DB;

namespace WelviVio.Revit.Electric.Common
{
    /// <summary>
    /// 图元过滤：the document's (or a view's) elements of a category, of a class.
    /// </summary>
    public static class RevitFilter
    {
        public static FilteredElementCollector GetElementByCategory(Document doc, BuiltInCategory category)
        {
            return new FilteredElementCollector(doc).OfCategory(category);
        }

        public static FilteredElementCollector GetElementByCategory(Document doc, ElementId viewId, BuiltInCategory category)
        {
            // Scoped to viewId, so only elements in that view are collected.
            return new FilteredElementCollector(doc, viewId).OfCategory(category);
        }

        public static FilteredElementCollector GetElementsOfType(Document doc, Type type)
        {
            return new FilteredElementCollector(doc).OfClass(type);
        }

        public static FilteredElementCollector GetElementsOfType(Document doc, Type type, BuiltInCategory category)
        {
            return new FilteredElementCollector(doc).OfClass(type).OfCategory(category);
        }
    }
}
