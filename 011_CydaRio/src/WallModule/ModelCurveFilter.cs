/*
 * Selection filter for Revit picking that accepts only model and detail lines and arcs, optionally
 * restricted to a set of line style names. AllowElement checks the element's exact class and, when
 * names were supplied, matches its line style name through CompareName. AllowReference rejects
 * every reference.
 */
namespace CydaRio.WallModule
{
    #region namespace

    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// 指定概括，预留类。简要说明类的功能
    /// </summary>
    public class ModelCurveFilter : Autodesk.Revit.UI.Selection.ISelectionFilter
    {
        /// <summary>
        /// 语句块
        /// </summary>
        private List<string> m_LineTypeName = new List<string>();

        #region 构造方法

        /// <summary>
        /// 预留类构造
        /// </summary>
        public ModelCurveFilter()
        {
        }

        /// <summary>
        /// 类构造
        /// </summary>
        /// <param name="lineTypeName">语句块</param>
        public ModelCurveFilter(List<string> lineTypeName)
        {
            // The list is stored as given, not copied, so later changes made by the caller affect
            // the filter.
            m_LineTypeName = lineTypeName;
        }

        #endregion

        /// <summary>
        /// 接口方法
        /// </summary>
        /// <param name="elem">语句块</param>
        /// <returns>是否一个属性域</returns>
        public bool AllowElement(Autodesk.Revit.DB.Element elem)
        {
            // Comparing with GetType() requires the exact class, so subclasses of these four types
            // are rejected. Each branch accepts any element of its class when no names were given,
            // which is also the state left by the parameterless constructor.
            if (elem.GetType() == typeof(Autodesk.Revit.DB.ModelLine))
            {
                if (m_LineTypeName.Count == 0)
                {
                    return true;
                }

                Autodesk.Revit.DB.ModelLine line = elem as Autodesk.Revit.DB.ModelLine;
                if (CompareName(line.LineStyle.Name))
                {
                    return true;
                }
            }
            else if (elem.GetType() == typeof(Autodesk.Revit.DB.ModelArc))
            {
                if (m_LineTypeName.Count == 0)
                {
                    return true;
                }

                Autodesk.Revit.DB.ModelArc line = elem as Autodesk.Revit.DB.ModelArc;
                if (CompareName(line.LineStyle.Name))
                {
                    return true;
                }
            }
            else if (elem.GetType() == typeof(Autodesk.Revit.DB.DetailLine))
            {
                if (m_LineTypeName.Count == 0)
                {
                    return true;
                }

                Autodesk.Revit.DB.DetailLine line = elem as Autodesk.Revit.DB.DetailLine;
                if (CompareName(line.LineStyle.Name))
                {
                    return true;
                }
            }
            else if (elem.GetType() == typeof(Autodesk.Revit.DB.DetailArc))
            {
                if (m_LineTypeName.Count == 0)
                {
                    return true;
                }

                Autodesk.Revit.DB.DetailArc line = elem as Autodesk.Revit.DB.DetailArc;
                if (CompareName(line.LineStyle.Name))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 字符输出方法
        /// </summary>
        /// <param name="name">字符串</param>
        /// <returns>布尔</returns>
        private bool CompareName(string name)
        {
            foreach (string lineTypeName in m_LineTypeName)
            {
                // CompareTo compares under the current culture, and 0 means equal; the first
                // matching name returns true, and an empty list yields false, though AllowElement
                // handles the empty case before calling this.
                if (name.CompareTo(lineTypeName) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 选择前方法
        /// </summary>
        /// <param name="reference">引用类型</param>
        /// <param name="pos">xyz位置类型</param>
        /// <returns>是否为引用</returns>
        public bool AllowReference(Autodesk.Revit.DB.Reference reference, Autodesk.Revit.DB.XYZ pos)
        {
            // Every reference is rejected whatever its position; pos is not used.
            return false;
        }
    }
}
