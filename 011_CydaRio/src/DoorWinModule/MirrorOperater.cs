/*
 * Mirrors a Revit element or hosted family instance across a plane and finds the results by
 * counting: GetElementCount records how many non-type elements exist, the mirror runs, and
 * GetElementsAfter returns whatever the collector yields past that count. Writable shared
 * parameter values are then copied from the source onto the results through CopyParameters. When
 * isCopy is false the source element is deleted. MirrorParasiticElement also saves the sill
 * height, zeroes it for the mirror and writes the saved value back to both instances. Both entry
 * points modify the document, so they must run inside an open transaction.
 */
namespace CydaRio.DoorWinModule
{
    #region namespace

    using Autodesk.Revit.DB;
    using System.Collections.Generic;

    #endregion
    /// <summary>
    /// MirrorOperater:镜像操作类
    /// </summary>
    internal class MirrorOperater
    {
        /// <summary>
        /// 镜像元素
        /// </summary>
        /// <param name="document">需要镜像的模型文档</param>
        /// <param name="element">需要镜像的构件</param>
        /// <param name="plane">平面坐标轴</param>
        /// <param name="isCopy">是否拷贝</param>
        /// <returns>构件列表</returns>
        public static List<Element> MirrorElement(Document document, Element element, Plane plane, bool isCopy)
        {
            // The count is taken before the mirror so that GetElementsAfter can treat every
            // element enumerated past position n as created by it; this relies on the collector
            // listing new elements after existing ones.
            int n = GetElementCount(document);

            ElementTransformUtils.MirrorElement(document, element.Id, plane);

            // 获取新值
            List<Element> newElements = GetElementsAfter(n, document);
            // When nothing appears past the count the method returns null before the delete step,
            // so the source element is kept even if isCopy is false.
            if (newElements.Count < 1)
            {
                return null;
            }

            for (int i = 0; i < newElements.Count; i++)
            {
                Element elem = newElements[i];
                // Only results that share the source's type id get parameters copied; any other
                // element found past the count is returned untouched.
                if (elem.GetTypeId() != element.GetTypeId())
                {
                    continue;
                }

                CopyParameters(element, ref elem);
            }

            // 判断是否是拷贝
            if (isCopy == false)
            {
                // Deletion comes last, after every parameter has been read from the source,
                // because a deleted element can no longer be read.
                document.Delete(element);
            }

            return newElements;
        }

        /// <summary>
        /// 镜像附属构件
        /// </summary>
        /// <param name="document">模型文档</param>
        /// <param name="instance">构件实例</param>
        /// <param name="plane">平面坐标</param>
        /// <param name="isCopy">镜像翻转</param>
        /// <returns>构件实例</returns>
        public static FamilyInstance MirrorParasiticElement(Document document, FamilyInstance instance, Plane plane, bool isCopy)
        {
            double height = 0;
            // compareValue is false when the instance has no sill height parameter; height then
            // stays 0 and the zero and restore steps are skipped.
            bool compareValue = GetSillHeightParam(instance, ref height);
            if (compareValue)
            {
                SetSillHeightParam(ref instance, 0);
            }

            int n = GetElementCount(document);
            ElementTransformUtils.MirrorElement(document, instance.Id, plane);

            // 获取新值
            List<Element> newElements = GetElementsAfter(n, document);
            if (newElements.Count < 1)
            {
                return null;
            }

            // The first element past the earlier count is taken as the new instance; the as cast
            // yields null if that element is not a FamilyInstance.
            FamilyInstance newInstance = newElements[0] as FamilyInstance;
            if (compareValue)
            {
                // The saved height goes to both instances because the source was zeroed above and
                // is kept when isCopy is true.
                SetSillHeightParam(ref newInstance, height);
                SetSillHeightParam(ref instance, height);
            }

            CopyParameters(instance, ref newInstance);

            // 判断是否是拷贝
            if (isCopy == false)
            {
                document.Delete(instance);
            }

            return newInstance;
        }

        /// <summary>
        /// 获取构件信息
        /// </summary>
        /// <param name="document">模型文档</param>
        /// <returns>元素信息</returns>
        private static FilteredElementCollector GetElements(Document document)
        {
            FilteredElementCollector collector = new FilteredElementCollector(document);
            // Element types are excluded, so counts and lists cover only instances; each call
            // builds a fresh collector, so the count before and the list after both reflect the
            // document's state at that moment.
            return collector.WhereElementIsNotElementType();
        }

        /// <summary>
        /// 获得当前模型元素数量
        /// </summary>
        /// <param name="document">文档数据</param>
        /// <returns>元素数量</returns>
        private static int GetElementCount(Document document)
        {
            return GetElements(document).ToElements().Count;
        }

        /// <summary>
        /// 获取后续元素
        /// </summary>
        /// <param name="n">第n个</param>
        /// <param name="document">模型文档</param>
        /// <returns>元素列表</returns>
        private static List<Element> GetElementsAfter(int n, Document document)
        {
            // 获取元素列表
            List<Element> elements = new List<Element>();
            FilteredElementCollector collector = GetElements(document);

            // 产生计数值
            int nCount = 0;

            // 跳过前n个元素
            foreach (Element elem in collector)
            {
                nCount++;
                // Example: with n = 3 and five elements enumerated, nCount reaches 4 and 5 only
                // for the last two, so just those are returned; if n equals or exceeds the total
                // the list is empty.
                if (n < nCount)
                {
                    elements.Add(elem);
                }
            }

            return elements;
        }

        /// <summary>
        /// 获取当前标高信息
        /// </summary>
        /// <param name="instance">构件实例</param>
        /// <param name="value">双精度值</param>
        /// <returns>标高</returns>
        private static bool GetSillHeightParam(FamilyInstance instance, ref double value)
        {
            // Returns false and leaves value unchanged when the instance has no sill height
            // parameter.
            Parameter parameter = instance.get_Parameter(BuiltInParameter.INSTANCE_SILL_HEIGHT_PARAM);
            if (parameter == null)
            {
                return false;
            }

            value = parameter.AsDouble();
            return true;
        }

        /// <summary>
        /// 设置标高
        /// </summary>
        /// <param name="instance">构件实例</param>
        /// <param name="value">双精度值</param>
        private static void SetSillHeightParam(ref FamilyInstance instance, double value)
        {
            Parameter parameter = instance.get_Parameter(BuiltInParameter.INSTANCE_SILL_HEIGHT_PARAM);
            // There is no null check here, so callers must only use it on instances that carry the
            // sill height parameter.
            parameter.Set(value);
        }

        /// <summary>
        /// 拷贝参数
        /// </summary>
        /// <param name="element">源构件</param>
        /// <param name="newElement">目标构件</param>
        public static void CopyParameters(Element element, ref Element newElement)
        {
            // Each qualifying parameter is found on the target by its shared GUID and written with
            // the getter matching its storage type; ElementId and any other storage type fall to
            // the default case and are skipped.
            foreach (Parameter parameter in element.Parameters)
            {
                // 只复制非只读、有值的共享参数
                if (parameter.IsReadOnly == false)
                {
                    if (parameter.HasValue == false)
                    {
                        continue;
                    }

                    if (parameter.IsShared == false)
                    {
                        continue;
                    }

                    switch (parameter.StorageType)
                    {
                        case StorageType.Integer:
                            newElement.get_Parameter(parameter.GUID).Set(parameter.AsInteger());
                            break;
                        case StorageType.Double:
                            newElement.get_Parameter(parameter.GUID).Set(parameter.AsDouble());
                            break;
                        case StorageType.String:
                            newElement.get_Parameter(parameter.GUID).Set(parameter.AsString());
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 参数复制
        /// </summary>
        /// <param name="instance">构件实例</param>
        /// <param name="newInstance">新构建实例</param>
        public static void CopyParameters(FamilyInstance instance, ref FamilyInstance newInstance)
        {
            // ref arguments must be variables of exactly type Element, hence the locals; the
            // Element overload never reassigns its ref target, so newInstance still refers to the
            // same object afterwards.
            Element element1 = instance;
            Element element2 = newInstance;
            CopyParameters(element1, ref element2);
        }
    }
}
