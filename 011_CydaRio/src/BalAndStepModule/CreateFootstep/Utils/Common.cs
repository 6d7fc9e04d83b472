/*
 * Static helpers for the footstep tools. One refreshes a document after edits, one collects the
 * levels whose elevation lies in a range and returns them sorted, and one converts a double to an
 * int rounded away from zero. The methods share no state and can be called in any order.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using CydaRio.BalAndStepModule.CreateFootstep.Utils.Generics;

namespace CydaRio.BalAndStepModule.CreateFootstep.Utils
{
    public class Common
    {
        #region 工具方法

        /// <summary>
        /// 刷新文档
        /// </summary>
        /// <param name="uiDoc"></param>
        /// <param name="autoJoin"></param>
        public static void UpdateModel(UIDocument uiDoc, bool autoJoin)
        {
            // Regeneration runs first so that the optional auto-join and the view refresh work on
            // up-to-date geometry.
            uiDoc.Document.Regenerate();
            if (autoJoin)
            {
                uiDoc.Document.AutoJoinElements();
            }
            uiDoc.RefreshActiveView();
        }

        /// <summary>
        /// 获取排序之后的标高集合
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="bottom"></param>
        /// <param name="top"></param>
        /// <returns></returns>
        public static List<Level> GetSortLevels(Document doc, double bottom, double top)
        {
            List<Level> lstLevel = new List<Level>();

            // 根据标高的标高值查找范围
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            ICollection<Element> levels = collector.OfClass(typeof(Level)).ToElements();
            foreach (Element e in levels)
            {
                Level l = e as Level;
                Double e1 = l.Elevation;
                // Both bounds are inclusive and are compared with Level.Elevation as stored. If
                // bottom is greater than top, nothing matches and the returned list is empty.
                if (e1 >= bottom && e1 <= top)
                {
                    lstLevel.Add(l);
                }
            }
            //排序
            lstLevel.Sort(new BraleZa.LevelComparer());
            return lstLevel;
        }

        /// <summary>
        /// 获取向上一位的数字
        /// 设层高为 3.269	  如果不加 9
        /// 则返回的 int为3 差距很大。
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static int GetInt(double a)
        {
            double AA = 0;
            if (a == 0)
            {
                return 0;
            }
            else if (a > 0)
            {
                // Positive values round up, so 3.269 gives 4 and 3.0 stays 3.
                AA = Math.Ceiling(a);
            }
            else
            {
                // Negative values are pushed almost one unit further down, and the int cast then
                // truncates toward zero. For example, -3.2 becomes -4.199… and then -4, while -3.0
                // becomes -3.999… and then -3.
                AA = a + -0.999999999999999;
            }
            return (int)AA;
        }

        #endregion 工具方法
    }
}
