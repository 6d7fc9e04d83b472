using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.Assist
{
    /// <summary>
    /// 文字选择过滤器: text notes only.
    /// </summary>
    public class TextFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is TextNote;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
