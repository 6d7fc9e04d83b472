/*
 * For every element of the given category, each listed parameter that the element lacks by name is
 * added, with a zero or empty default chosen by storage type. Integer and YesNo become integers,
 * Text becomes a string, and every other type becomes a double. The group name and instance flag
 * are not read, and the method always returns true.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Assist
{
    /// <summary>
    /// 共享参数：给一个类别的图元加上参数（按名称和类型），已有的不再加。
    /// </summary>
    public static class SharedParameter
    {
        public static bool InsertSharedParameter(Document doc, BuiltInCategory category, string groupName, Dictionary<string, ParameterType> parameters, bool isInstance)
        {
            foreach (Element element in new FilteredElementCollector(doc).OfCategory(category).ToElements())
            {
                foreach (KeyValuePair<string, ParameterType> parameter in parameters)
                {
                    // Parameters the element already has are skipped, so running this again on the
                    // same elements adds nothing.
                    if (element.get_Parameter(parameter.Key) != null)
                    {
                        continue;
                    }
                    switch (parameter.Value)
                    {
                        case ParameterType.Integer:
                        case ParameterType.YesNo:
                            element.AddParameter(parameter.Key, StorageType.Integer, 0);
                            break;
                        case ParameterType.Text:
                            element.AddParameter(parameter.Key, StorageType.String, "");
                            break;
                        default:
                            element.AddParameter(parameter.Key, StorageType.Double, 0.0);
                            break;
                    }
                }
            }
            return true;
        }
    }
}
