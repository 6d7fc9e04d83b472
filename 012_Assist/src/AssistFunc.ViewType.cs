using Autodesk.Revit.DB;

namespace Assist
{
    public partial class AssistFunc
    {
        /// <summary>
        /// The kind of the active view (floor plan, ceiling plan...).
        /// </summary>
        public static ViewType GetCurrentViewType(Document doc)
        {
            return doc.ActiveView.ViewType;
        }
    }
}
