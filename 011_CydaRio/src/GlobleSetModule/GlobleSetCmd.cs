/*
 * Revit external commands for project-wide setup, each running through an HYExcute override and
 * reporting a Result back to Revit. One shows a placeholder message, one opens a project-settings
 * dialog that is given five family-library SQLite databases for the running Revit version and is
 * refused for unsaved projects, and one opens a level dialog. CmdLevelSet2 reads every level's id,
 * name and rounded display-unit elevation into a sorted list, then passes itself to LevelsForm,
 * which can read that list and call back into the editing methods. The commands use manual
 * transaction mode, and the editing methods open no transaction themselves, so a transaction must
 * already be open when they modify the document.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using System.Data.OleDb;
using Autodesk.Revit.UI.Selection;
using DBService;
using Assist;
using SolneRio.DataManager;

namespace CydaRio.GlobleSetModule
{
    //构件处理
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CmdProcessing : HYCommandAuto
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            // Only shows a notice and reports success; the document is not touched.
            MessageBox.Show("功能正在研发中。。。");
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }

    //项目设置
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CmdProSet : HYCommandAuto
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            try
            {
                // The databases are opened before the saved-path check, each keyed by the running
                // Revit version string.
                FamilyLibDatabase rootDB = FamilyLibDatabase.GetSqliteDB(SubjectType.RootDB, cmdData.Application.Application.VersionNumber);
                FamilyLibDatabase familyDB = FamilyLibDatabase.GetSqliteDB(SubjectType.FamilyDB, cmdData.Application.Application.VersionNumber);
                FamilyLibDatabase basicModelDB = FamilyLibDatabase.GetSqliteDB(SubjectType.BasicModel, cmdData.Application.Application.VersionNumber);
                FamilyLibDatabase wallDB = FamilyLibDatabase.GetSqliteDB(SubjectType.WallDB, cmdData.Application.Application.VersionNumber);
                FamilyLibDatabase doorAndWindowDB = FamilyLibDatabase.GetSqliteDB(SubjectType.DoorAndWindow, cmdData.Application.Application.VersionNumber);

                // A new project that has never been saved has an empty PathName; project
                // configuration is refused and the command returns Failed.
                if (cmdData.Application.ActiveUIDocument.Document.PathName == "")
                {
                    MessageBox.Show("请先保存新建项目后再进行项目配置");
                    return Autodesk.Revit.UI.Result.Failed;
                }
               
                using (DlgProSet dlg = new DlgProSet(cmdData.Application.ActiveUIDocument.Document, rootDB, familyDB, basicModelDB, wallDB, doorAndWindowDB))
                {
                    // The dialog's result is ignored, so the command reports Succeeded however the
                    // dialog is closed.
                    dlg.ShowDialog();
                }

            }
            catch (Exception ex)
            {
                // Any exception, including one from opening a database, is passed back to Revit
                // through the ref message with Result.Failed.
                message = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }

    //标高设置
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CmdLevelSet : HYCommandAuto
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            using (DlgLevelSet dlg = new DlgLevelSet(m_uiApp))
            {
                dlg.ShowDialog();
            }
            return Result.Succeeded;
        }
    }

    //标高设置
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CmdLevelSet2 : HYCommandAuto
    {
        /// <summary>
        /// Display unit for length, read again on each run; used to turn internal elevations into
        /// the values the form shows.
        /// </summary>
        public DisplayUnitType UnitType;
        //获取系统全部标高数据集合
        private List<LevelsDataSource> systemLevelsDatum;

        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            m_cmdData = cmdData;
            UnitType = global::Assist.RevitVersionFuncs.GetDisplayUnitType(m_doc, Autodesk.Revit.DB.UnitType.UT_Length);

            try
            {
                systemLevelsDatum = new List<LevelsDataSource>();

                FilteredElementCollector levelCollector = new FilteredElementCollector(m_doc);
                ICollection<Element> collection = levelCollector.OfClass(typeof(Level)).ToElements();
                foreach (Element elem in collection)
                {
                    Level level = elem as Level;

                    LevelsDataSource levelsDatumSource = new LevelsDataSource();
                    levelsDatumSource.LevelIDValue = level.Id.IntegerValue;
                    levelsDatumSource.Name = level.Name;
                    Parameter eleLevel = level.get_Parameter(BuiltInParameter.LEVEL_ELEV);
                    // Converts the internal-unit elevation into the document's display unit before
                    // rounding.
                    double m_eleLevel = WelviVio.Revit.UnitConvert.CovertFromAPI(UnitType, eleLevel.AsDouble());
                    // Rounds to one decimal by formatting and parsing back in the current culture,
                    // e.g. 3.14159 gives "3.1" and 3.1, and 0.04 gives ".0" and 0.
                    double num = double.Parse(m_eleLevel.ToString("#.0"));
                    levelsDatumSource.Elevation = num;

                    systemLevelsDatum.Add(levelsDatumSource);
                }

                //按标高排序
                LevelsDataComparer comparer = new LevelsDataComparer();
                // LevelsDataComparer sets the list order before the form sees the list.
                systemLevelsDatum.Sort(comparer);

                // The form receives this command instance, so it reads SystemLevelsDatum and calls
                // SetLevel, CreateLevel, DeleteLevel and ResetLevelType on it.
                using (LevelsForm dlg = new LevelsForm(this))
                {
                    dlg.ShowDialog();
                };
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }

            return Result.Succeeded;

        }

        //系统标高数据
        public List<LevelsDataSource> SystemLevelsDatum
        {
            // Returns the same list instance, so edits made by the form are visible here.
            get { return systemLevelsDatum; }
            set { systemLevelsDatum = value; }
        }

        //修改标高参数
        public Boolean SetLevel(int levelIDValue, String levelName, double levelElevation)
        {
            // Returns false rather than throwing, e.g. when the id is not a level and level is
            // null.
            try
            {
                ElementId leveId = new ElementId(levelIDValue);
                Level level = global::Assist.RevitVersionFuncs.GetElement(m_doc, leveId) as Level;

                Parameter eleLevel = level.get_Parameter(BuiltInParameter.LEVEL_ELEV);

                // SetValueString reads the text in the document's display units, so levelElevation
                // is expected in the same units as the list values.
                eleLevel.SetValueString(levelElevation.ToString());

                level.Name = levelName;
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        //添加标高及平面视图参数
        public void CreateLevel(String levelName, double levelElevation)
        {
            // The elevation is set again below from display-unit text, and that value decides the
            // final elevation.
            Level newLevel = m_doc.Create.NewLevel(levelElevation);

            Parameter eleLevel = newLevel.get_Parameter(BuiltInParameter.LEVEL_ELEV);
            eleLevel.SetValueString(levelElevation.ToString());
            newLevel.Name = levelName;

            // Adds a floor plan view that has the same name as the new level.
            global::Assist.RevitVersionFuncs.NewViewPlan(m_doc, levelName, newLevel, ViewPlanType.FloorPlan);
        }

        //删除标高参数
        public void DeleteLevel(int IDValueOfLevel)
        {
            ElementId leveId = new ElementId(IDValueOfLevel);
            // Revit also removes elements that depend on the deleted level.
            m_doc.Delete(leveId);
        }

        //重新设置标高属性（标高线独立样式）
        public void ResetLevelType(ElementId firstId, ElementId standardId)
        {
            LevelType firstLevel = global::Assist.RevitVersionFuncs.GetElement(m_doc, firstId) as LevelType;
            LevelType standardLevel = global::Assist.RevitVersionFuncs.GetElement(m_doc, standardId) as LevelType;

            // The first level in collector order, not necessarily the lowest, gets firstLevel;
            // every other level gets standardLevel.
            IList<Element> levelCollector = global::Assist.ElementFiltering.FindSpecialElements(m_doc, typeof(Level), BuiltInCategory.OST_Levels);
            Int32 c = 0;
            foreach (Element elem in levelCollector)
            {
                Level level = elem as Level;
                if (c == 0)
                {
                    level.LevelType = firstLevel;
                }
                else
                {
                    level.LevelType = standardLevel;
                }
                c++;
            }
        }
    }
}
