/*
 * Limits a Revit pick to elements in the built-in lines category and rejects all sub-element
 * references.
 */
using System.Windows.Forms;
using System.Data.OleDb;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;

namespace CydaRio.DoorWinModule
{
    /// <summary>
    /// 自定义曲线选择过滤器类，只能选中CAD的曲线
    /// </summary>
    public class DetailCurveFilter : ISelectionFilter
    {
        /// <summary>
        /// 接受元素
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        public bool AllowElement(Element elem) {
            // Elements without a category are rejected before the category Id is read.
            if (elem.Category != null && ((int)BuiltInCategory.OST_Lines == elem.Category.Id.IntegerValue
               || (int)BuiltInCategory.OST_Lines == elem.Category.Id.IntegerValue
                )) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 接受元素的参照
        /// </summary>
        /// <param name="reference"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public bool AllowReference(Reference reference, XYZ pos) {
            // Returning false blocks picking references such as edges or faces.
            return false;
        }
    }
}
