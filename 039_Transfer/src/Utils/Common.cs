using Autodesk.Revit.UI;

namespace Transfer.Utils
{
    public class Common
    {
        /// <summary>
        /// 刷新文档: regenerates, joins the geometry when asked, and refreshes the active view.
        /// </summary>
        public static void UpdateModel(UIDocument uiDoc, bool autoJoin)
        {
            uiDoc.Document.Regenerate();
            if (autoJoin)
            {
                uiDoc.Document.AutoJoinElements();
            }
            uiDoc.RefreshActiveView();
        }
    }
}
