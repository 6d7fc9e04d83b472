using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Assist
{
    /// <summary>
    /// 通用辅助函数 of the architecture commands: types by name, the current view's phase, and
    /// lists without repeats.
    /// </summary>
    public partial class AssistFunc
    {
        /// <summary>
        /// 按名称取轴网类型; null when the document has none of that name.
        /// </summary>
        public static GridType GetGridTypeByName(Document doc, string name)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(GridType)).Cast<GridType>().FirstOrDefault(t => t.Name == name);
        }

        /// <summary>
        /// 按名称取尺寸标注类型; null when the document has none of that name.
        /// </summary>
        public static DimensionType GetDimTypeByName(Document doc, string name)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(DimensionType)).Cast<DimensionType>().FirstOrDefault(t => t.Name == name);
        }

        /// <summary>
        /// 当前视图的阶段: the view's phase parameter, else the document's last phase.
        /// </summary>
        public static Phase GetCurrentViewPhase(Document doc)
        {
            Parameter phase = doc.ActiveView.get_Parameter(BuiltInParameter.VIEW_PHASE);
            if (phase != null)
            {
                return doc.GetElement(phase.AsElementId()) as Phase;
            }
            return new FilteredElementCollector(doc).OfClass(typeof(Phase)).Cast<Phase>().LastOrDefault();
        }

        /// <summary>
        /// 去掉重复点: keeps the first of points that coincide.
        /// </summary>
        public static void CompressArray(List<XYZ> arPts)
        {
            for (int i = arPts.Count - 1; i > 0; i--)
            {
                if (arPts.Take(i).Any(p => GeoUtil.IsPointEqual(p, arPts[i])))
                {
                    arPts.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 去掉重复图元: keeps the first of each element.
        /// </summary>
        public static void CompressArray(List<Element> arElems)
        {
            List<Element> distinct = arElems.Distinct().ToList();
            arElems.Clear();
            arElems.AddRange(distinct);
        }
    }
}
