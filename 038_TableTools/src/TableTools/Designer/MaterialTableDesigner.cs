/*
 * Runs material table work per discipline: electric, HVAC, and any other subject treated as
 * plumbing, each with its own XML settings file under the application's Data folder. Setting opens
 * the header-setting form on that file. Drawing and Export first store the imported data and check
 * that the settings file exists and can be opened. They then read the chosen program's table
 * layout, build the body rows from the imported data, and either draw the table at a picked point
 * in a new drafting view or write it to Excel. The stored imported data also decides which folder
 * GetDefaultTemplatePath returns, so that step must come first.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

using TableTools.Forms;
using TableTools.Kits;
using TableTools.DataDefine;
using TableTools.Creator;
using System.Windows.Forms;
using Assist;
using SolneRio.DataManager;

using System.Runtime.InteropServices;

namespace TableTools.Designer
{
    internal class MaterialTableDesigner
    {
        /// <summary>
        /// Flags for _lopen that request read-write access with no share denial, so the probe fails
        /// when the file cannot be opened for writing, such as when another process holds it
        /// locked.
        /// </summary>
        public const int OF_READWRITE = 2;   
        public const int OF_SHARE_DENY_NONE = 0x40;
        /// <summary>
        /// _lopen returns -1 as an IntPtr on failure, and ValidatingTableFile compares its result
        /// with this value.
        /// </summary>
        public readonly IntPtr HFILE_ERROR = new IntPtr(-1);   
        [DllImport("kernel32.dll")]
        public static extern IntPtr _lopen(string lpPathName, int iReadWrite);
        [DllImport("kernel32.dll")]
        public static extern bool CloseHandle(IntPtr hObject); 

        private ExternalCommandData m_Revit;
        /// <summary>
        /// Imported data from the latest Drawing or Export call, which supplies the subject type
        /// and the rows for the table body; it stays null until one of those runs.
        /// </summary>
        private ImportMaterialTableInfos m_ImportTableInfos;

        public MaterialTableDesigner(ExternalCommandData cmdData)
        {
            this.m_Revit = cmdData;
        }

        /// <summary>
        /// The subject picks the settings file handed to the form, and only an OK result counts as
        /// Succeeded.
        /// </summary>
        public Result Setting(ref string message, SubjectType subjectType, MaterialProgramInfos._Tag_TemplateType templateType, string programId)
        {
            string fileName = this.GetDefaultSettingFileName(subjectType);

            using (MaterialTableForm form = new MaterialTableForm(this.m_Revit, fileName, templateType, subjectType, programId))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return Result.Cancelled;
                }
            }
            return Result.Succeeded;
        }

        public Result Drawing(string programId, ImportMaterialTableInfos importTableInfos, ref string message)
        {
            this.m_ImportTableInfos = importTableInfos;

            // 创建空视图
            ViewControler viewControler = new ViewControler(this.m_Revit, ViewControler.TableViewType.TVT_MATERIALTABLE);
            // The view is created before the settings file is checked, so a failed check returns
            // Cancelled after the view step has already run.
            if (!viewControler.CreateDraftingView())
            {
                return Result.Failed;
            }

            // Returns Cancelled rather than Failed when the settings file is absent or cannot be
            // opened, with a message asking for the header setting to be done first.
            if (!this.FindedDefaultSettingFile(m_ImportTableInfos.ImportSubjectType, ref message))
            {
                return Result.Cancelled;
            }
            // 获取表信息
            TableInfos tableInfos = this.CreateTableInfos(m_ImportTableInfos.ImportSubjectType, programId);

            // 图素放置定位
            XYZ pickPoint = null;
            try
            {
                // Any exception from point picking, including the user aborting it, ends the
                // command as Cancelled.
                pickPoint = this.m_Revit.Application.ActiveUIDocument.Selection.PickPoint("点选表格放置的左上角点");
            }
            catch (System.Exception)
            {
                return Result.Cancelled;
            }
            // 生成表
            Document doc = this.m_Revit.Application.ActiveUIDocument.Document;
            TableDrawingToRevitKit drawingKit = new TableDrawingToRevitKit(this.m_Revit, tableInfos, pickPoint);
            // 添加事务
            Transaction t = new Transaction(doc);
            t.Start("Drawing table");
            try
            {
                // Drawing and commit share one transaction, and an exception rolls it back and
                // returns Failed.
                drawingKit.Drawing();
                t.Commit();
            }
            catch
            {
                if (t != null)
                    t.RollBack();

                return Result.Failed;
            }
            return Result.Succeeded;
        }

        public Result Export(string programId, ImportMaterialTableInfos importTableInfos, ref string message)
        {
            this.m_ImportTableInfos = importTableInfos;

            if (!this.FindedDefaultSettingFile(this.m_ImportTableInfos.ImportSubjectType, ref message))
            {
                return Result.Cancelled;
            }

            // 创建  TableInfos
            TableInfos tableInfos = this.CreateTableInfos(m_ImportTableInfos.ImportSubjectType, programId);
            #region 调整导出模板 路径
            // The template path stored in the settings may point to a missing location. In that
            // case only its file name is kept and reattached to the subject's data folder. For
            // example, with HVAC data a stored path ending in \Old\Tpl.xls becomes the app root
            // plus \Data\HVACData\Tpl.xls. A name with no backslash gives i = -1, so the whole
            // name is kept.
            string tableName = tableInfos.Head.TableSourceInfo.Name;
            if (!File.Exists(tableName))
            {

                int i = tableName.LastIndexOf("\\");
                string templateName = tableName.Substring(i + 1, tableName.Length - i - 1);
                tableInfos.Head.TableSourceInfo.Name = this.GetDefaultTemplatePath() + templateName;
            }
            #endregion
            // 生成 TableExportKit
            TableExportKit exportKit = new TableExportKit(tableInfos, true, new TableExportKit.FontSetting());

            Transaction t = new Transaction(this.m_Revit.Application.ActiveUIDocument.Document);
            t.Start("Export table");
            try
            {
                exportKit.ExportToExcel();
                t.Commit();
            }
            catch
            {
                if (t != null)
                    t.RollBack();

                return Result.Failed;
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// 模板文件的默认存放路径
        /// </summary>
        /// <returns></returns>
        private string GetDefaultTemplatePath()
        {
            // Depends on m_ImportTableInfos already being set by Drawing or Export. Returns a
            // folder with a trailing backslash, so a bare file name can be appended directly;
            // subjects other than Electric and HVAC fall to the plumbing folder.
            string filePathName;
            if (m_ImportTableInfos.ImportSubjectType == SubjectType.Electric)
            {
                filePathName = AssistFunc.GetAppRootPath() + @"\Data\ElectricalData\";
            }
            else if (m_ImportTableInfos.ImportSubjectType == SubjectType.HVAC)
            {
                filePathName = AssistFunc.GetAppRootPath() + @"\Data\HVACData\";
            }
            else
            {
                filePathName = AssistFunc.GetAppRootPath() + @"\Data\PlumbingData\";
            }
            return filePathName;
        }

        /// <summary>
        /// 根据统计表设置时各专业高亮显示选择过滤器的过滤条件，关联图元
        /// </summary>
        /// <returns>是否成功</returns>
        public bool GetStatisticsDetailsWithMaterialTable(SubjectType subjectType, ExternalCommandData cmdData, string programId, ref List<CombinationOfAttributes> combinationOfAttributesList, ref List<MaterialProgramInfos.FilterType> filterTypeList, ref string message)
        {
            // Delegates to MaterialTableCreater with the subject's settings file, filling the two
            // ref lists with the program's attribute combinations and filter types; the returned
            // flag and message come straight from that call.
            string fileName = this.GetDefaultSettingFileName(subjectType);
            bool success = false;

            MaterialTableCreater materialTableCreater = new MaterialTableCreater(cmdData);
            success = materialTableCreater.GetStatisticsDetailsWithMaterialTable(fileName, programId, ref combinationOfAttributesList, ref filterTypeList, ref message);
            return success;
        }

        public List<MaterialProgramInfos.BasicInfo> GetProgramInfoList(SubjectType subjectType,bool isExcelTemplate)
        {
            // Reads the programs stored in the subject's settings file, passing isExcelTemplate
            // through to TableCreator.
            string fileName = this.GetDefaultSettingFileName(subjectType);
            TableCreator tableCreator = new TableCreator();
            return tableCreator.GetProgramInfoList(fileName, isExcelTemplate);
        }

        public void RemoveProgram(SubjectType subjectType, string programId)
        {
            // Removes the program with this id from the subject's settings file through
            // TableCreator.
            string fileName = this.GetDefaultSettingFileName(subjectType);
            TableCreator tableCreator = new TableCreator();
            tableCreator.RemoveProgram(fileName, programId);
        }

        private TableInfos CreateTableInfos(SubjectType subjectType, string programId)
        {
            // Reads the chosen program's layout from the subject's settings file and keeps its
            // TableInfos. It then replaces the Body with rows built from the effective column
            // parameters and the stored imported data, which must be set beforehand.
            string fileName = this.GetDefaultSettingFileName(subjectType);

            MaterialTableCreater materialTableCreater = new MaterialTableCreater(this.m_Revit);

            MaterialProgramInfos materialProgramInfos = new MaterialProgramInfos();
            materialTableCreater.ReadTableSetting(fileName, programId, ref materialProgramInfos);

            TableInfos tableInfos = materialProgramInfos.TableInfos;
            tableInfos.Body = materialTableCreater.CreateTableBody(tableInfos.EffectiveColumnParameterList(), this.m_ImportTableInfos);

            return tableInfos;
        }

        /// <summary>
        /// Checks existence first, then opens the file with _lopen and closes the handle at once,
        /// since the open only probes whether the file is usable. Both messages set here are
        /// replaced by FindedDefaultSettingFile.
        /// </summary>
        private bool ValidatingTableFile(string vFileName, ref string message)
        {
            if (!System.IO.File.Exists(vFileName))
            {
                message = "文件都不存在";
                return false;
            }
            IntPtr vHandle = _lopen(vFileName, OF_READWRITE | OF_SHARE_DENY_NONE);

            if (vHandle == HFILE_ERROR)
            {
                message = "文件被占用！";
                return false;
            }
            MaterialTableDesigner.CloseHandle(vHandle);
            return true;
        }

        private string GetDefaultSettingFileName(SubjectType subjectType)
        {
            string fileName = "";

            if (subjectType == SubjectType.Electric)
            {
                fileName = AssistFunc.GetAppRootPath() + @"\Data\ElectricalData\ElectricMaterialTableSetting.xml";
            }
            else if (subjectType == SubjectType.HVAC)
            {
                fileName = AssistFunc.GetAppRootPath() + @"\Data\HVACData\HVACMaterialTableSetting.xml";
            }
            else
            {
                fileName = AssistFunc.GetAppRootPath() + @"\Data\PlumbingData\PlumbingMaterialTableSetting.xml";
            }

            return fileName;
        }

        private string GetSubjectName(SubjectType subjectType)
        {
            string subject = "";

            if (subjectType == SubjectType.Electric)
            {
                // Discipline name used only to build the missing-settings message.
                subject = "电气";
            }
            else if (subjectType == SubjectType.HVAC)
            {
                subject = "暖通";
            }
            else
            {
                subject = "给排水";
            }

            return subject;
        }

        /// <summary>
        /// Combines the path lookup and the open probe. On failure the subject name goes into a
        /// message telling the user to finish the material table header setting first.
        /// </summary>
        private bool FindedDefaultSettingFile(SubjectType subjectType, ref string message)
        {
            string fileName = this.GetDefaultSettingFileName(subjectType);
            string subject = this.GetSubjectName(subjectType);
            if (!this.ValidatingTableFile(fileName, ref message))
            {
                message = subject + "专业未进行材料表表头设置，请先完成相应设置。";
                return false;
            }
            return true;
        }
    }
}
