using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Transfer.Utils
{
    /// <summary>
    /// MirrorOperater: finds the elements that an operation made by counting the document's
    /// non-type elements before it and taking those enumerated past that count afterwards.
    /// </summary>
    public class MirrorOperater
    {
        /// <summary>
        /// 获得当前模型元素数量
        /// </summary>
        public static int GetElementCount(Document document)
        {
            return new FilteredElementCollector(document).WhereElementIsNotElementType().ToElements().Count;
        }

        /// <summary>
        /// 获取前n个之后的元素Id
        /// </summary>
        public static List<ElementId> GetElementsIdAfter(int n, Document document)
        {
            List<ElementId> elementIds = new List<ElementId>();
            int count = 0;
            foreach (Element element in new FilteredElementCollector(document).WhereElementIsNotElementType())
            {
                count++;
                if (n < count)
                {
                    elementIds.Add(element.Id);
                }
            }
            return elementIds;
        }
    }
}
