/*
 * Static entry points for material-table programs. Each one makes a new MaterialTableDesigner from
 * the command data and passes the call on to it. Adding makes a new GUID string as the program id;
 * editing, removing, reading the statistics, drawing and exporting all work on an existing id.
 * Listing filters by subject type and by whether the program is an Excel template. Results and
 * messages come back from the designer as it sets them.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using SolneRio.DataManager;
using TableTools.DataDefine;
using TableTools.Designer;

namespace TableTools
{
    /// <summary>
    /// 材料表对各专业的接口：方案的增、改、删与列出，方案统计的属性与过滤条件，按方案绘制或导出材料表
    /// </summary>
    public class TableInterface
    {
        /// <summary>
        /// 新建方案（新编号），在方案设置窗口中设置
        /// </summary>
        public static Result AddMaterialTableProgram(ExternalCommandData cmdData, SubjectType subjectType, MaterialProgramInfos._Tag_TemplateType templateType, ref string message)
        {
            // Guid.NewGuid gives each new program a fresh id, so Setting works on a program that
            // is not stored yet.
            return new MaterialTableDesigner(cmdData).Setting(ref message, subjectType, templateType, Guid.NewGuid().ToString());
        }

        public static Result EditMaterialTableProgram(ExternalCommandData cmdData, string programName, string programId, SubjectType subjectType, MaterialProgramInfos._Tag_TemplateType templateType, ref string message)
        {
            // The same Setting call as adding; the only difference between add and edit is which
            // id reaches it.
            return new MaterialTableDesigner(cmdData).Setting(ref message, subjectType, templateType, programId);
        }

        public static void RemoveProgram(SubjectType subjectType, string programName, string programId, ExternalCommandData cmdData)
        {
            new MaterialTableDesigner(cmdData).RemoveProgram(subjectType, programId);
        }

        public static List<MaterialProgramInfos.BasicInfo> GetProgramInfoList(SubjectType subjectType, bool isExcelTemplate, ExternalCommandData cmdData)
        {
            return new MaterialTableDesigner(cmdData).GetProgramInfoList(subjectType, isExcelTemplate);
        }

        /// <summary>
        /// Returns a bool rather than a Result. The lists and the message are passed by ref, so
        /// whatever the designer assigns to them reaches the caller.
        /// </summary>
        public static bool GetStatisticsDetailsWithMaterialTable(SubjectType subjectType, ExternalCommandData cmdData, string programName, string programId,
            ref List<CombinationOfAttributes> combinationOfAttributesList, ref List<MaterialProgramInfos.FilterType> filterTypeList, ref string message)
        {
            return new MaterialTableDesigner(cmdData).GetStatisticsDetailsWithMaterialTable(subjectType, cmdData, programId, ref combinationOfAttributesList, ref filterTypeList, ref message);
        }

        public static Result DrawMaterialTable(ExternalCommandData cmdData, string programName, string programId, ImportMaterialTableInfos importTableInfos, ref string message)
        {
            // The same program id and imported values go to Drawing here and to Export below.
            return new MaterialTableDesigner(cmdData).Drawing(programId, importTableInfos, ref message);
        }

        public static Result ExportMaterialTable(ExternalCommandData cmdData, string programName, string programId, ImportMaterialTableInfos importTableInfos, ref string message)
        {
            return new MaterialTableDesigner(cmdData).Export(programId, importTableInfos, ref message);
        }
    }
}
