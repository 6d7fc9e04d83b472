/*
 * Builds the absolute paths of the two XML data files used by the legend feature, both in a Data
 * folder under the root returned by AssistFunc.GetAppRootPath.
 */
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Electrical;
using Assist;

namespace SystemDiagram.SystemDiagramLegend.DataDefine
{
    /// <summary>
    /// 定义存储图例文件路径的类
    /// </summary>
    public class LegendInfoFilePathKit
    {
        /// <summary>
        /// 系统图符号保存信息文件路径
        /// </summary>
        /// <returns></returns>
        public static string LegendDataFilePath()
        {
            // Plain string concatenation with a backslash separator: a root R gives
            // R\Data\exportSystemDiagramLegendInfo.xml.
            return AssistFunc.GetAppRootPath() + "\\Data\\exportSystemDiagramLegendInfo.xml";
        }

        /// <summary>
        /// 系统图符号与丰富的图集映射文件
        /// </summary>
        /// <returns></returns>
        public static string LegendMappingInfoFilePath()
        {
            // Uses the same folder as LegendDataFilePath, so both files move together if the root
            // changes.
            return AssistFunc.GetAppRootPath() + "\\Data\\mappingWithFamily2ndLegend.xml";
        }
    }
}
