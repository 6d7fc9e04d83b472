/*
 * Limits element picking in Revit to cable trays. AllowElement admits an element only when it is a
 * CableTray or a subclass, and AllowReference accepts every reference and point.
 */
using Autodesk.Revit.DB;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Electrical;

namespace WelviVio.Revit.MEP.Opening.Common
{
    class CableTraySelectionFilter : ISelectionFilter
    {
        #region ISelectionFilter 成员
        /// <summary>
        /// 确认该对象是否可以选取
        /// </summary>
        /// <param name="e">需要进行过滤选取的对象</param>
        /// <returns>如果可以选取，返回真；否则返回假</returns>
        public bool AllowElement(Element e)
        {
            if (e is CableTray)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 确认是否选取某一个特殊点
        /// </summary>
        /// <param name="r">对象参考点</param>
        /// <param name="p">三维点坐标</param>
        /// <returns>如果可以选取，返回真；否则返回假</returns>
        public bool AllowReference(Reference r, XYZ p)
        {
            // Sub-element references get no further test, so the element check alone decides what
            // can be picked.
            return true;
        }

        #endregion
    }
}
