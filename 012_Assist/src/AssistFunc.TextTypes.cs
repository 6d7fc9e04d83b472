using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Assist
{
    public partial class AssistFunc
    {
        /// <summary>
        /// 文字类型名称: the names of the document's text note types, in the document's order.
        /// </summary>
        public static List<string> GetSystemFontTypeStringArray(Document doc)
        {
            List<string> names = new List<string>();
            foreach (Element type in new FilteredElementCollector(doc).OfClass(typeof(TextNoteType)))
            {
                names.Add(type.Name);
            }
            return names;
        }
    }
}
