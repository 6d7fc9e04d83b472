/*
 * Rebuilds a Revit model's beams, columns, walls and floors from structural data read either from
 * an XML file or from the project's database record, then deletes the elements that data replaces.
 * Both entry points fill the shared m_*StructureData and m_Old*Id lists, after which Import asks
 * the user which kinds to import and with which default types, lets them map the size parameters
 * of beam and column families, optionally saves a copy, and collects the levels. Inside one
 * transaction the selected kinds are created in the fixed order beams, columns, walls, floors,
 * each with a family symbol, wall type or floor type whose size matches the data, either found or
 * duplicated, and each placed on the nearest level with an offset. Only after all creation
 * succeeds are the recorded old elements deleted and the transaction committed; a stop on the
 * progress bar or an exception rolls everything back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

using System.Windows;
using System.Windows.Forms;

using System.Xml.XPath;

using CydaRio.ImportStructureProject.ImportObjects;

using Assist;
using CydaRio.AxisModule;

namespace CydaRio.ImportStructureProject
{
    /// <summary>
    /// Holds the whole state of an import run. GetLevelList and SetSectionSizePropertiesMapping
    /// append to their lists without clearing them, so a second import on the same instance would
    /// add to what the first one left.
    /// </summary>
    class Importer
    {
        /// <summary>
        /// Command data from which the active document and the application are reached for every
        /// lookup, creation and deletion in this class.
        /// </summary>
        Autodesk.Revit.UI.ExternalCommandData m_Revit;

        /// <summary>
        /// Filled by GetLevelList inside Import and searched by GetNearestLevel; it stays empty
        /// until Import reaches that call, so no element can be placed before it.
        /// </summary>
        List<Autodesk.Revit.DB.Level> m_AllLevels = new List<Level>();
        /// <summary>
        /// Assigned only when SetImportOption returns true; its flags decide which kinds are
        /// imported and deleted, and its default ids are the fallback types whenever a data item
        /// has no usable old element.
        /// </summary>
        private ImportOptions m_ImportOption;

        /// <summary>
        /// Old element ids per kind. They are passed by ref to the readers, so they may arrive
        /// already filled, and NoteDownElement adds each data item's OldElementId;
        /// EreaseOldElements deletes them and IsDeletedOldComponent checks whether they still
        /// exist.
        /// </summary>
        private List<ElementId> m_OldColumnsId = new List<ElementId>();
        private List<ElementId> m_OldBeamsId = new List<ElementId>();
        private List<ElementId> m_OldWallsId = new List<ElementId>();
        private List<ElementId> m_OldFloorsId = new List<ElementId>();

        /// <summary>
        /// Structure data filled by ReadStructureXMLFile or ReadStructureInfoFromDbService; each
        /// entry becomes one new element, created in list order.
        /// </summary>
        private List<BeamInfos> m_BeamStructureData = new List<BeamInfos>();
        private List<ColumnInfos> m_ColumnStructureData = new List<ColumnInfos>();
        private List<WallInfos> m_WallStructureData = new List<WallInfos>();
        private List<FloorInfos> m_FloorStructureData = new List<FloorInfos>();

        /// <summary>
        /// Size parameter mappings keyed by family name, built by SetSectionSizePropertiesMapping,
        /// possibly replaced by the user's edits in SectionPropertyMappingForm, and read when a
        /// matching symbol is searched or a new one is sized.
        /// </summary>
        private List<RectSectionMapping> m_RBeamMapping = new List<RectSectionMapping>();
        private List<RectSectionMapping> m_RColumnMapping = new List<RectSectionMapping>();
        private List<CircleSectionMapping> m_CColumnMapping = new List<CircleSectionMapping>();
        /// <summary>
        /// Only stores the command data; nothing is read from the document until one of the
        /// ImportFrom methods runs.
        /// </summary>
        public Importer(Autodesk.Revit.UI.ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        /// <summary>
        /// Reads the XML file into the shared lists and, when that succeeds, runs the common
        /// Import; a read failure returns Failed with the message the reader set.
        /// </summary>
        public Result ImportFromXMLFile(string fileName, ref string message)
        {
            string OrignPath = this.m_Revit.Application.ActiveUIDocument.Document.PathName;
            if (OrignPath.CompareTo("") != 0)
            {
                int OrignPathNum = OrignPath.LastIndexOfAny(new[] { '\\', '/' });
                OrignPath = OrignPath.Substring(0, OrignPathNum);
            }
            //读取文件结构数据
            if (!ReadStructureInfo(fileName, ref message))
            {
                return Result.Failed;
            }
            return Import(ref message);
        }

        /// <summary>
        /// Same flow as ImportFromXMLFile but with the data taken from the database record tied to
        /// the active document.
        /// </summary>
        public Result ImportFromDatabase(ref string message)
        {
            if (!ReadStructureInfoFromDbService(ref message))
            {
                return Result.Failed;
            }
            return Import(ref message);
        }

        /// <summary>
        /// Runs the interactive steps first (type choice, section mapping, optional save-as),
        /// collects levels, then creates and deletes inside one transaction. Returns Cancelled when
        /// a dialog is cancelled or ImportData fails, Failed when an exception escapes, and
        /// Succeeded only after a commit.
        /// </summary>
        private Result Import(ref string message)
        {
            // These ids start null and receive the user's default choices through the ref
            // arguments of SetImportOption before SetSectionMapping uses them.
            ElementId defaultRectangeBeamFamilyId = null, defaultRectangeColumnFamilyId = null, defaultCircleColumnFamilyId = null, defaultWallTypeId = null, defaultFloorTypeId = null;

            // 设置导入结构构件风格
            if (!SetImportOption(ref defaultRectangeBeamFamilyId, ref defaultRectangeColumnFamilyId, ref defaultCircleColumnFamilyId, ref defaultWallTypeId, ref defaultFloorTypeId))
            {
                return Result.Cancelled;
            }

            // 设置截面属性与族类型内置属性对应关系
            if (SetSectionMapping(defaultRectangeBeamFamilyId, defaultRectangeColumnFamilyId, defaultCircleColumnFamilyId) != Result.Succeeded)
            {
                return Result.Cancelled;
            }

            // The prompt comes after both option dialogs and before the transaction is started, so
            // the save-as writes the document as it was before any import change.
            DialogResult ret = System.Windows.Forms.MessageBox.Show("导入结构数据后原图中部分建筑数据将会被替换，是否另存？", "提示", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
            if (DialogResult.Yes == ret)
            {
                // Answering No, or closing the file dialog without OK, skips the save and still
                // goes on with the import.
                SaveFileDialog sfile = new SaveFileDialog();
                sfile.Filter = "Revit文件|*.rvt";
                sfile.RestoreDirectory = true;
                sfile.FilterIndex = 1;
                if (sfile.ShowDialog() == DialogResult.OK)
                {
                    string localSaveFile = sfile.FileName;
                    SaveAsOptions so = new SaveAsOptions();
                    // Overwriting lets the user pick an existing .rvt file in the dialog without
                    // the save being refused.
                    so.OverwriteExistingFile = true;
                    RevitVersionFuncs.SaveAs(m_Revit.Application.ActiveUIDocument.Document, localSaveFile, so);
                }
            }

            // Levels are collected once here; every placement below measures against this list.
            GetLevelList();

            Transaction newT = null;
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            newT = new Transaction(doc);
            // One transaction covers all creation and all deletion, so a rollback removes new
            // elements, duplicated types and deletions together.
            newT.Start("import structure prject");
            try
            {
                //导入数据
                if (ImportData(ref message) != Result.Succeeded)
                {
                    // ImportData fails when the user stops the progress bar or an element throws;
                    // the rollback discards everything created so far, including any symbols or
                    // types duplicated for new sizes.
                    if (newT != null && newT.HasStarted() && !newT.HasEnded())
                    {
                        newT.RollBack();
                    }
                    return Result.Cancelled;
                }

                //删除原来的结构构件
                EreaseOldElements();

                newT.Commit();
            }
            catch (System.Exception e)
            {
                message = e.Message;
                if (newT != null && newT.HasStarted() && !newT.HasEnded())
                {
                    newT.RollBack();
                }
                return Result.Failed;
            }
            return Result.Succeeded;
        }
        /// <summary>
        /// Creates the elements of every kind chosen in m_ImportOption and drives a progress bar
        /// with one step per data item. Returns Failed on a user stop or an exception, Succeeded
        /// otherwise.
        /// </summary>
        private Result ImportData(ref string message)
        {
            // Each entry pairs an item count with the label shown for that kind, added in the same
            // order the kinds are imported below, so the bar's stages line up with the work.
            List<KeyValuePair<int, string>> vProgress = new List<KeyValuePair<int, string>>();
            int nTotalSteps = 0;
            // A kind is listed only when its flag is set; with beams and floors chosen and 12
            // beams and 3 floors, the bar gets the two entries (12, beam label) and (3, floor
            // label).
            if ((m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_BEAM) != 0)
            {
                KeyValuePair<int, string> importNumBeam = new KeyValuePair<int, string>(m_BeamStructureData.Count, "梁");
                vProgress.Add(importNumBeam);
                nTotalSteps = nTotalSteps + importNumBeam.Key;
            }
            if ((m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_COLUMN) != 0)
            {
                KeyValuePair<int, string> importNumColumn = new KeyValuePair<int, string>(m_ColumnStructureData.Count, "柱");
                vProgress.Add(importNumColumn);
                nTotalSteps = nTotalSteps + importNumColumn.Key;
            }
            if ((m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_WALL) != 0)
            {
                KeyValuePair<int, string> importNumWall = new KeyValuePair<int, string>(m_WallStructureData.Count, "墙");
                vProgress.Add(importNumWall);
                nTotalSteps = nTotalSteps + importNumWall.Key;
            }
            if ((m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_FLOOR) != 0)
            {
                KeyValuePair<int, string> importNumFloor = new KeyValuePair<int, string>(m_FloorStructureData.Count, "楼板");
                vProgress.Add(importNumFloor);
                nTotalSteps = nTotalSteps + importNumFloor.Key;
            }
            MyProgressBar myProgress = new MyProgressBar(vProgress, "导入结构数据", true);
            try
            {
                // Each import helper returns false only when the user stops the progress bar; that
                // ends the run here so Import rolls back.
                if ((m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_BEAM) != 0)
                {
                    if (!ImportBeam(ref myProgress))
                    {
                        myProgress.Dispose();
                        return Result.Failed;
                    }
                }

                if ((m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_COLUMN) != 0)
                {
                    if (!ImportColumn(ref myProgress))
                    {
                        myProgress.Dispose();
                        return Result.Failed;
                    }
                }

                if ((m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_WALL) != 0)
                {
                    if (!ImportWall(ref myProgress))
                    {
                        myProgress.Dispose();
                        return Result.Failed;
                    }
                }

                if ((m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_FLOOR) != 0)
                {
                    if (!ImportFloor(ref myProgress))
                    {
                        myProgress.Dispose();
                        return Result.Failed;
                    }
                }
            }
            catch (System.Exception e)
            {
                // The exception text becomes the command message; elements created before the
                // throw are left in the open transaction for Import to roll back.
                message = e.Message;
                if (myProgress != null)
                {
                    myProgress.Dispose();
                }
                return Result.Failed;
            }
            myProgress.Dispose();
            return Result.Succeeded;
        }

        /// <summary>
        /// Shows the option dialog and records the chosen kinds and default types. Returns false
        /// when everything is already imported, when the dialog is cancelled, or when no kind ends
        /// up chosen; Import turns false into Cancelled.
        /// </summary>
        private bool SetImportOption(ref ElementId defaultRectangeBeamFamilyId, ref ElementId defaultRectangeColumnFamilyId, ref ElementId defaultCircleColumnFamilyId, ref ElementId defaultWallTypeId, ref ElementId defaultFloorTypeId)
        {
            List<Element> wallTypeList = new List<Element>();
            List<Element> floorTypeList = new List<Element>();
            List<Element> rectColumnFamilyList = new List<Element>();
            List<Element> circleColumnFamilyList = new List<Element>();
            List<Element> rectBeamFamilyList = new List<Element>();
            // Candidate default types shown in the dialog, filled from the whole document rather
            // than from the import data.
            GetDefaultComponentTypeList(ref wallTypeList, ref floorTypeList, ref rectColumnFamilyList, ref circleColumnFamilyList, ref rectBeamFamilyList);

            // A kind counts as imported when none of its data items still points to an existing
            // old element and all of its recorded old ids are gone; see IsDeletedOldComponent.
            bool bHaveImportBeam = IsImportedWithBeam();
            bool bHaveImportColumn = IsImportedWithColumn();
            bool bHaveImportWall = IsImportedWithWall();
            bool bHaveImportFloor = IsImportedWithFloor();
            // With all four kinds already imported the dialog is not shown at all.
            if (bHaveImportBeam && bHaveImportColumn && bHaveImportWall && bHaveImportFloor)
            {
                System.Windows.Forms.MessageBox.Show("当前工程已经完成过导入，不能重复导入！");
                return false;
            }
            // Counts stay zero for kinds already imported, so the dialog receives zero items for
            // them; columns are counted separately for rectangle and circle sections.
            int importRectBeamNum = 0;
            int importRectColumnNum = 0;
            int importCircleColumnNum = 0;
            int importWallNum = 0;
            int importFloorNum = 0;
            if (!bHaveImportBeam)
            {
                importRectBeamNum = GetImportRectangleBeamCount();
            }
            if (!bHaveImportColumn)
            {
                importRectColumnNum = GetImportRectangleColumnCount();
                importCircleColumnNum = GetImportCircleColumnCount();
            }
            if (!bHaveImportWall)
            {
                importWallNum = GetImportWallCount();
            }
            if (!bHaveImportFloor)
            {
                importFloorNum = GetImportFloorCount();
            }
            ImportOptionForm optionForm = new ImportOptionForm(importWallNum, wallTypeList, importFloorNum, floorTypeList, importRectColumnNum, rectColumnFamilyList, importCircleColumnNum, circleColumnFamilyList, importRectBeamNum, rectBeamFamilyList);
            if (optionForm.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            // A kind checked in the dialog is still dropped when it was imported before, so
            // m_ImportOption never asks to import a kind twice.
            ImportComponentStyleOption ics = ImportComponentStyleOption.ICS_NULL;
            if (optionForm.ImportBeam && !bHaveImportBeam)
            {
                ics = ics | ImportComponentStyleOption.ICS_BEAM;
            }
            if (optionForm.ImportColumn && !bHaveImportColumn)
            {
                ics = ics | ImportComponentStyleOption.ICS_COLUMN;
            }
            if (optionForm.ImportWall && !bHaveImportWall)
            {
                ics = ics | ImportComponentStyleOption.ICS_WALL;
            }
            if (optionForm.ImportFloor && !bHaveImportFloor)
            {
                ics = ics | ImportComponentStyleOption.ICS_FLOOR;
            }
            // For example, checking only beams when beams were already imported leaves ICS_NULL
            // and the import stops here.
            if (ics == ImportComponentStyleOption.ICS_NULL)
            {
                return false;
            }
            // Defaults are handed back through the ref arguments for SetSectionMapping and stored
            // in m_ImportOption for the type lookups during creation.
            defaultRectangeBeamFamilyId = optionForm.DefaultRectangeBeamFamilyId;
            defaultRectangeColumnFamilyId = optionForm.DefaultRectangeColumnFamilyId;
            defaultCircleColumnFamilyId = optionForm.DefaultCircleColumnFamilyId;
            defaultWallTypeId = optionForm.DefaultWallTypeId;
            defaultFloorTypeId = optionForm.DefaultFloorTypeId;
            m_ImportOption = new ImportOptions(ics, defaultRectangeBeamFamilyId, defaultRectangeColumnFamilyId, defaultCircleColumnFamilyId, defaultWallTypeId, defaultFloorTypeId);
            return true;
        }

        /// <summary>
        /// Gathers every rectangle beam, rectangle column and circle column family the import will
        /// draw symbols from, then has SetSectionSizePropertiesMapping decide which parameters
        /// carry the section sizes. Skips all of it when neither beams nor columns are chosen.
        /// </summary>
        private Result SetSectionMapping(ElementId defaultRectangeBeamFamilyId, ElementId defaultRectangeColumnFamilyId, ElementId defaultCircleColumnFamilyId)
        {
            if ((m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_BEAM) == 0 && (m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_COLUMN) == 0)
            {
                return Result.Succeeded;
            }
            List<Element> importArchitectureRectBeamFamilyList = new List<Element>();
            List<Element> importArchitectureRectColumnFamilyList = new List<Element>();
            List<Element> importArchitectureCircleColumnFamilyList = new List<Element>();

            if ((m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_BEAM) != 0)
            {
                // Families of the old beam instances come first; the default family is added only
                // when some beam is rectangular, and only when it is not already in the list.
                GetImportArchitectureBeamTypeList(ref importArchitectureRectBeamFamilyList);
                if (GetImportRectangleBeamCount() > 0)
                {
                    Element defaultRectangeBeamFamily = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, defaultRectangeBeamFamilyId);
                    // Comparing by Id keeps a family that is both an old element's family and the
                    // default from getting two mappings.
                    int searchVal = importArchitectureRectBeamFamilyList.FindIndex(s => s.Id == defaultRectangeBeamFamily.Id);
                    if (searchVal < 0)
                    {
                        importArchitectureRectBeamFamilyList.Add(defaultRectangeBeamFamily);
                    }
                }
            }
            if ((m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_COLUMN) != 0)
            {
                // Columns follow the same pattern, with the rectangle and circle defaults checked
                // separately against their own counts.
                GetImportArchitectureColumnTypeList(ref importArchitectureRectColumnFamilyList, ref importArchitectureCircleColumnFamilyList);
                if (GetImportRectangleColumnCount() > 0)
                {
                    Element defaultRectangeColumnFamily = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, defaultRectangeColumnFamilyId);
                    int searchVal = importArchitectureRectColumnFamilyList.FindIndex(s => s.Id == defaultRectangeColumnFamily.Id);
                    if (searchVal < 0)
                    {
                        importArchitectureRectColumnFamilyList.Add(defaultRectangeColumnFamily);
                    }
                }
                if (GetImportCircleColumnCount() > 0)
                {
                    Element defaultCircleColumnFamily = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, defaultCircleColumnFamilyId);
                    int searchVal = importArchitectureCircleColumnFamilyList.FindIndex(s => s.Id == defaultCircleColumnFamily.Id);
                    if (searchVal < 0)
                    {
                        importArchitectureCircleColumnFamilyList.Add(defaultCircleColumnFamily);
                    }
                }

            }

            // A cancelled mapping dialog returns Cancelled, which makes Import stop before the
            // save prompt.
            if (!SetSectionSizePropertiesMapping(importArchitectureRectBeamFamilyList, importArchitectureRectColumnFamilyList, importArchitectureCircleColumnFamilyList))
            {
                return Result.Cancelled;
            }
            return Result.Succeeded;
        }
        /// <summary>
        /// 获取导入到建筑的截面列表，若族类型已经存在则不会重复添加
        /// </summary>
        /// <param name="importArchitectureRectBeamFamilyList">引入到建筑的截面列表</param>
        private void GetImportArchitectureBeamTypeList(ref List<Element> importArchitectureRectBeamFamilyList)
        {
            ElementId elementId;
            FamilyInstance ele;
            FamilySymbol symbol;
            Family family;

            int searchVal;
            foreach (BeamInfos structureBeam in m_BeamStructureData)
            {
                elementId = structureBeam.OldElementId;
                if (null != elementId)
                {
                    ele = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, elementId) as FamilyInstance;
                    if (null != ele)
                    {
                        symbol = ele.Symbol;
                        family = symbol.Family;
                        if (structureBeam.SectionStyle == PoleSectionStyle.CSS_RECTANG)
                        {
                            searchVal = importArchitectureRectBeamFamilyList.FindIndex(s => s.Id == family.Id);
                            if (searchVal < 0)
                            {
                                importArchitectureRectBeamFamilyList.Add(family);
                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// 获取导入到建筑的截面列表，若族类型已经存在则不会重复添加
        /// </summary>
        private void GetImportArchitectureColumnTypeList(ref List<Element> importArchitectureRectColumnFamilyList, ref List<Element> importArchitectureCircleColumnFamilyList)
        {
            ElementId elementId;
            FamilyInstance ele;
            FamilySymbol symbol;
            Family family;

            int searchVal;
            foreach (ColumnInfos structureBeam in m_ColumnStructureData)
            {
                elementId = structureBeam.OldElementId;
                if (null != elementId)
                {
                    ele = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, elementId) as FamilyInstance;
                    if (null != ele)
                    {
                        symbol = ele.Symbol;
                        family = symbol.Family;
                        if (structureBeam.SectionStyle == PoleSectionStyle.CSS_RECTANG)
                        {
                            searchVal = importArchitectureRectColumnFamilyList.FindIndex(s => s.Id == family.Id);
                            if (searchVal < 0)
                            {
                                importArchitectureRectColumnFamilyList.Add(family);
                            }
                        }
                        else if (structureBeam.SectionStyle == PoleSectionStyle.CSS_CIRCLE)
                        {
                            searchVal = importArchitectureCircleColumnFamilyList.FindIndex(s => s.Id == family.Id);
                            if (searchVal < 0)
                            {
                                importArchitectureCircleColumnFamilyList.Add(family);
                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// 获取导入构件总数
        /// </summary>
        /// <returns>导入总数</returns>
        private int GetImportWallCount()
        {
            return m_WallStructureData.Count;
        }
        /// <summary>
        /// 获取导入构件总数
        /// </summary>
        /// <returns>导入总数</returns>
        private int GetImportFloorCount()
        {
            return m_FloorStructureData.Count;
        }
        /// <summary>
        /// 获取导入构件总数
        /// </summary>
        /// <returns>导入总数</returns>
        private int GetImportRectangleBeamCount()
        {
            int RectampleNum = 0;
            foreach (BeamInfos structureBeam in m_BeamStructureData)
            {
                if (structureBeam.SectionStyle == PoleSectionStyle.CSS_RECTANG)
                {
                    RectampleNum++;
                }
            }
            return RectampleNum;
        }
        /// <summary>
        /// 获取导入构件总数
        /// </summary>
        /// <returns>导入总数</returns>
        private int GetImportRectangleColumnCount()
        {
            int RectampleNum = 0;
            foreach (ColumnInfos structureColumn in m_ColumnStructureData)
            {
                if (structureColumn.SectionStyle == PoleSectionStyle.CSS_RECTANG)
                {
                    RectampleNum++;
                }
            }
            return RectampleNum;
        }
        /// <summary>
        /// 获取导入构件总数
        /// </summary>
        /// <returns>导入总数</returns>
        private int GetImportCircleColumnCount()
        {
            int RectampleNum = 0;
            foreach (ColumnInfos structureColumn in m_ColumnStructureData)
            {
                if (structureColumn.SectionStyle == PoleSectionStyle.CSS_CIRCLE)
                {
                    RectampleNum++;
                }
            }
            return RectampleNum;
        }
        /// <summary>
        /// 获取可选的默认构件类型列表
        /// </summary>
        private void GetDefaultComponentTypeList(ref List<Element> wallTypeList, ref List<Element> floorTypeList, ref List<Element> rectColumnFamilyList, ref List<Element> circleColumnFamilyList, ref List<Element> rectBeamFamilyList)
        {
            #region 柱族列表
            FilteredElementCollector Collector = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);
            System.Collections.Generic.IList<Element> CollList = Collector.OfClass(typeof(Family)).ToElements();

            foreach (Element elem in CollList)
            {
                Family pType = elem as Family;
                if (null != pType)
                {
                    Category category = pType.FamilyCategory;

                    // 确保对当前循环进行处理的族属于结构柱类别
                    if (null != category && ((int)BuiltInCategory.OST_StructuralColumns == category.Id.IntegerValue))
                    {
                        // 从族对象检索类型    
                        FamilySymbolSet Symbols = pType.Symbols;
                        // Only the first symbol of a family is inspected, so the test below
                        // reflects that one type's values.
                        if (Symbols.Size >= 1)
                        {
                            FamilySymbolSetIterator Iter = Symbols.ForwardIterator();
                            Iter.MoveNext();
                            FamilySymbol symbolType = Iter.Current as FamilySymbol;

                            ParameterSet parameters = symbolType.Parameters;
                            int paraNum = 0;
                            // Counts the double-valued parameters with a positive value; for
                            // example a symbol with two positive size values and one zero value
                            // gives a count of 2.
                            foreach (Parameter param in parameters)
                            {
                                if (param.StorageType == StorageType.Double)
                                {
                                    double val = param.AsDouble();
                                    if (val > 0)
                                    {
                                        paraNum++;
                                    }
                                }
                            }
                            // More than one positive length qualifies the family; the same family
                            // is offered both as a rectangle and as a circle column default.
                            if (paraNum > 1)
                            {
                                rectColumnFamilyList.Add(pType);
                                circleColumnFamilyList.Add(pType);
                            }
                        }
                    }
                }
            }
            #endregion
            #region 梁族列表
            Collector = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);
            CollList = Collector.OfClass(typeof(Family)).ToElements();

            foreach (Element elem in CollList)
            {
                Family pType = elem as Family;
                if (null != pType)
                {
                    Category category = pType.FamilyCategory;

                    // 确保对当前循环进行处理的族属于结构构件类别
                    if (null != category && ((int)BuiltInCategory.OST_StructuralFraming == category.Id.IntegerValue))
                    {
                        // 从族对象检索类型    
                        FamilySymbolSet Symbols = pType.Symbols;
                        if (Symbols.Size >= 1)
                        {
                            FamilySymbolSetIterator Iter = Symbols.ForwardIterator();
                            Iter.MoveNext();
                            FamilySymbol symbolType = Iter.Current as FamilySymbol;

                            ParameterSet parameters = symbolType.Parameters;
                            int paraNum = 0;
                            foreach (Parameter param in parameters)
                            {
                                if (param.StorageType == StorageType.Double)
                                {
                                    double val = param.AsDouble();
                                    if (val > 0)
                                    {
                                        paraNum++;
                                    }
                                }
                            }
                            if (paraNum > 1)
                            {
                                rectBeamFamilyList.Add(pType);
                            }
                        }
                    }
                }
            }
            #endregion

            #region 墙类型
            Collector = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);
            CollList = Collector.OfClass(typeof(WallType)).ToElements();
            foreach (Element elem in CollList)
            {
                WallType wType = elem as WallType;
                if (null != wType)
                {
                    // A wall type qualifies when its compound structure has at least one
                    // structural layer; types without a compound structure are skipped, and the
                    // break adds each type once.
                    CompoundStructure cs = wType.GetCompoundStructure();
                    if (null != cs)
                    {
                        IList<CompoundStructureLayer> layers = cs.GetLayers();

                        foreach (CompoundStructureLayer layer in layers)
                        {
                            //是结构
                            if (layer.Function == MaterialFunctionAssignment.Structure)
                            {
                                wallTypeList.Add(wType);
                                break;
                            }
                        }
                    }
                }
            }
            #endregion

            #region 楼板类型
            Collector = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);
            CollList = Collector.OfClass(typeof(FloorType)).ToElements();
            foreach (Element elem in CollList)
            {
                // 确保对当前循环进行处理的族属于楼板类别
                Category category = elem.Category;
                // Floor types are filtered by the floors category before the same structural layer
                // test used for walls.
                if (null != category && ((int)BuiltInCategory.OST_Floors == category.Id.IntegerValue))
                {
                    FloorType floorType = elem as FloorType;
                    if (null != floorType)
                    {
                        CompoundStructure cs = floorType.GetCompoundStructure();
                        if (null != cs)
                        {
                            IList<CompoundStructureLayer> layers = cs.GetLayers();

                            foreach (CompoundStructureLayer layer in layers)
                            {
                                //是结构
                                if (layer.Function == MaterialFunctionAssignment.Structure)
                                {
                                    floorTypeList.Add(floorType);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Appends every Level in the document to m_AllLevels in collector order; that order
        /// decides ties in GetNearestLevel.
        /// </summary>
        private void GetLevelList()
        {
            FilteredElementCollector collector = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);
            ICollection<Element> collection = collector.OfClass(typeof(Level)).ToElements();
            foreach (Element elem in collection)
            {
                Level pType = elem as Level;
                if (null != pType)
                {
                    m_AllLevels.Add(pType);
                }
            }
        }
        #region 从文件或者数据库读取结构数据
        /// <summary>
        /// The reader receives all eight shared lists by ref and fills them; its bool result and
        /// error message pass straight through.
        /// </summary>
        private bool ReadStructureInfo(string structureInfoFilePath, ref string errMessage)
        {
            ReadStructureXMLFile readXMLFile = new ReadStructureXMLFile(ref m_OldColumnsId, ref m_OldBeamsId, ref m_OldWallsId, ref m_OldFloorsId, ref m_BeamStructureData, ref m_ColumnStructureData, ref m_WallStructureData, ref m_FloorStructureData);
            return readXMLFile.ReadStructureInfo(structureInfoFilePath, ref errMessage);
        }
        private bool ReadStructureInfoFromDbService(ref string errMessage)
        {
            // The project record is looked up from the active document; without one the import
            // stops with a message and no list is touched.
            DBService.DbProject dbPro = DBService.DbProject.GetProjectByCurrentDoc(m_Revit.Application.ActiveUIDocument.Document);
            if (null == dbPro)
            {
                errMessage = "未找到当前工程的结构数据。";
                return false;
            }

            ReadStructureInfoFromDbService dbStruct = new ReadStructureInfoFromDbService(dbPro, ref m_OldColumnsId, ref m_OldBeamsId, ref m_OldWallsId, ref m_OldFloorsId, ref m_BeamStructureData, ref m_ColumnStructureData, ref m_WallStructureData, ref m_FloorStructureData);
            return dbStruct.ReadStructureInfo(ref errMessage);
        }
        #endregion

        /// <summary>
        /// Creates one beam per data item: picks its symbol, records the old id for later deletion,
        /// then places the beam. Returns false only when the progress bar reports a user stop.
        /// </summary>
        private bool ImportBeam(ref MyProgressBar myProgress)
        {
            ElementId btId;
            FamilySymbol bt;
            foreach (BeamInfos beamInfo in m_BeamStructureData)
            {
                btId = beamInfo.OldElementId;
                bt = GetBeamType(beamInfo);
                // The old id is recorded before creation and only deleted after the transaction's
                // whole creation phase succeeds.
                NoteDownElement(btId, ref m_OldBeamsId);
                CreateBeamFromStructureInfo(beamInfo, bt);
                // A false step that is not a stop is ignored and the loop goes on.
                if (!myProgress.ProgressStep(1))
                {
                    if (myProgress.IsStoped)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Chooses the family from the old beam instance when its id resolves to a FamilyInstance,
        /// otherwise from the default rectangle beam family, then finds or makes a symbol with the
        /// data's width and height. Only rectangle sections get a symbol here.
        /// </summary>
        private FamilySymbol GetBeamType(BeamInfos beamInfo)
        {
            ElementId elementId = beamInfo.OldElementId;
            FamilySymbol symbol = null;
            if (beamInfo.SectionStyle == PoleSectionStyle.CSS_RECTANG)
            {
                Family Family = null;
                if (null == elementId)
                {
                    Family = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, m_ImportOption.DefaultRectangeBeamFamilyId) as Family;
                }
                else
                {
                    FamilyInstance ele = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, elementId) as FamilyInstance;
                    if (null == ele)
                    {
                        Family = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, m_ImportOption.DefaultRectangeBeamFamilyId) as Family;
                    }
                    else
                    {
                        FamilySymbol fs = ele.Symbol;
                        Family = fs.Family;
                    }
                }
                symbol = GetRectangleBeamTypeBySize(Family, beamInfo.Width, beamInfo.Height);
            }
            return symbol;
        }

        /// <summary>
        /// Returns the first symbol whose mapped width and height equal the requested values within
        /// Geometry.IsEqual; when none matches, duplicates the family's last symbol and sets the
        /// two sizes on the copy.
        /// </summary>
        private FamilySymbol GetRectangleBeamTypeBySize(Family family, double width, double height)
        {
            FamilySymbolSet Symbols = family.Symbols;
            string strWName = "";
            string strHName = "";
            // The parameter names come from the mapping for this family's name.
            GetRectBeamSectionPropertyName(family, ref strWName, ref strHName);
            foreach (FamilySymbol symbol in Symbols)
            {
                double w = symbol.get_Parameter(strWName).AsDouble();
                double h = symbol.get_Parameter(strHName).AsDouble();
                if (true == Geometry.IsEqual(w, width) && true == Geometry.IsEqual(h, height))
                {
                    return symbol;
                }
            }
            // The reverse iterator's first item is the last symbol of the set, which serves as the
            // template for the new size.
            FamilySymbolSetIterator Iter = Symbols.ReverseIterator();
            Iter.MoveNext();
            FamilySymbol srcSymbol = Iter.Current as FamilySymbol;
            // The new name is "HY_", the family name, and the two sizes converted by
            // Common.IntchtoMM and formatted with "f"; converted values of 300 and 600 give
            // "HY_<family> 300.00 x 600.00 mm" under a culture with two decimal digits.
            string strName = "HY_" + family.Name + " " + Common.IntchtoMM(width).ToString("f") + " x " + Common.IntchtoMM(height).ToString("f") + " mm";
            FamilySymbol nSymbol = srcSymbol.Duplicate(strName) as FamilySymbol;
            nSymbol.get_Parameter(strWName).Set(width);
            nSymbol.get_Parameter(strHName).Set(height);
            return nSymbol;
        }
        /// <summary>
        /// Uses the first mapping whose family name matches exactly and reads the width and height
        /// parameter names at the user-chosen indexes; with no match both names stay as passed in.
        /// </summary>
        private void GetRectBeamSectionPropertyName(Family family, ref string strWName, ref string strHName)
        {
            string strFamilyName = family.Name;
            foreach (RectSectionMapping mapping in m_RBeamMapping)
            {
                if (strFamilyName.CompareTo(mapping.FamilyName) == 0)
                {
                    strWName = mapping.SizeProperties[mapping.WidthNameIndex];
                    strHName = mapping.SizeProperties[mapping.HeightNameIndex];
                    return;
                }
            }
        }
        /// <summary>
        /// Builds a line, or an arc when the data marks it as one, from the start and end points,
        /// and places a structural beam on the level nearest the start point's elevation.
        /// </summary>
        private void CreateBeamFromStructureInfo(BeamInfos beamInfo, FamilySymbol symbol)
        {
            XYZ start = beamInfo.StartPoint;
            XYZ end = beamInfo.EndPoint;
            double bulge = beamInfo.Bulge;
            Curve curve = null;
            if (true == beamInfo.IsArc)
            {
                XYZ center = null;
                // The bulge gives the arc centre; from it the midpoint between start and end is
                // computed around the Z axis so NewArc can be called with three points on the arc.
                Geometry.GetCenterWithBulge(start, end, bulge, ref center);
                XYZ midPos = Geometry.CalculatMidPoint(start, end, center, XYZ.BasisZ);
                curve = m_Revit.Application.Application.Create.NewArc(start, end, midPos);
            }
            else
            {
                curve = Line.get_Bound(start, end);
            }
            double actElevation = 0.0;
            Level level = GetNearestLevel(start.Z, ref actElevation);
            StructuralType strucType = StructuralType.Beam;
            FamilyInstance ret = m_Revit.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(curve, symbol, level, strucType);
        }

        /// <summary>
        /// Same loop as ImportBeam for columns: choose the symbol, record the old id, create the
        /// column, advance the bar, and stop only on a user stop.
        /// </summary>
        private bool ImportColumn(ref MyProgressBar myProgress)
        {
            ElementId btId;
            FamilySymbol bt;
            foreach (ColumnInfos columnInfo in m_ColumnStructureData)
            {
                btId = columnInfo.OldElementId;
                bt = GetColumnType(columnInfo);
                NoteDownElement(btId, ref m_OldColumnsId);
                CreateColumnFromStructureInfo(columnInfo, bt);
                if (!myProgress.ProgressStep(1))
                {
                    if (myProgress.IsStoped)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Resolves the family from the old column instance or from the default for its section
        /// style, then finds or makes a symbol of the data's size. Rectangle sections pass H and B;
        /// circle sections use H as the diameter.
        /// </summary>
        private FamilySymbol GetColumnType(ColumnInfos columnInfo)
        {
            ElementId elementId = columnInfo.OldElementId;
            FamilySymbol symbol = null;
            if (columnInfo.SectionStyle == PoleSectionStyle.CSS_RECTANG)
            {
                Family Family = null;
                if (null == elementId)
                {
                    Family = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, m_ImportOption.DefaultRectangeColumnFamilyId) as Family;
                }
                else
                {
                    FamilyInstance ele = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, elementId) as FamilyInstance;
                    if (null == ele)
                    {
                        Family = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, m_ImportOption.DefaultRectangeColumnFamilyId) as Family;
                    }
                    else
                    {
                        FamilySymbol fs = ele.Symbol;
                        Family = fs.Family;
                    }
                }
                // H and B are passed in this order and meet the H and B names of
                // GetRectColumnSectionPropertyName.
                symbol = GetRectangleColumnTypeBySize(Family, columnInfo.H, columnInfo.B);
            }
            else if (columnInfo.SectionStyle == PoleSectionStyle.CSS_CIRCLE)
            {
                Family Family = null;
                if (null == elementId)
                {
                    Family = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, m_ImportOption.DefaultCircleColumnFamilyId) as Family;
                }
                else
                {
                    FamilyInstance ele = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, elementId) as FamilyInstance;
                    if (null == ele)
                    {
                        Family = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, m_ImportOption.DefaultCircleColumnFamilyId) as Family;
                    }
                    else
                    {
                        FamilySymbol fs = ele.Symbol;
                        Family = fs.Family;
                    }
                }
                // The diameter sent to the circle lookup is the column's H value.
                symbol = GetCircleColumnTypeBySize(Family, columnInfo.H);
            }

            return symbol;
        }

        /// <summary>
        /// Same search-then-duplicate scheme as for beams, comparing the H and B parameters; the
        /// new name lists H before B.
        /// </summary>
        private FamilySymbol GetRectangleColumnTypeBySize(Family family, double h, double b)
        {
            FamilySymbolSet Symbols = family.Symbols;
            string strHName = "";
            string strBName = "";
            GetRectColumnSectionPropertyName(family, ref strHName, ref strBName);
            foreach (FamilySymbol symbol in Symbols)
            {
                double th = symbol.get_Parameter(strHName).AsDouble();
                double tb = symbol.get_Parameter(strBName).AsDouble();
                if (true == Geometry.IsEqual(th, h) && true == Geometry.IsEqual(tb, b))
                {
                    return symbol;
                }
            }
            FamilySymbolSetIterator Iter = Symbols.ReverseIterator();
            Iter.MoveNext();
            FamilySymbol srcSymbol = Iter.Current as FamilySymbol;
            string strName = "HY_" + family.Name + " " + Common.IntchtoMM(h).ToString("f") + " x " + Common.IntchtoMM(b).ToString("f") + " mm";
            FamilySymbol nSymbol = srcSymbol.Duplicate(strName) as FamilySymbol;
            nSymbol.get_Parameter(strHName).Set(h);
            nSymbol.get_Parameter(strBName).Set(b);
            return nSymbol;
        }
        /// <summary>
        /// The mapping's width index supplies the B name and its height index the H name; note the
        /// ref arguments arrive in H, B order.
        /// </summary>
        private void GetRectColumnSectionPropertyName(Family family, ref string strHName, ref string strBName)
        {
            string strFamilyName = family.Name;
            foreach (RectSectionMapping mapping in m_RColumnMapping)
            {
                if (strFamilyName.CompareTo(mapping.FamilyName) == 0)
                {
                    strBName = mapping.SizeProperties[mapping.WidthNameIndex];
                    strHName = mapping.SizeProperties[mapping.HeightNameIndex];
                    return;
                }
            }
        }

        /// <summary>
        /// Matches a symbol on one diameter parameter; otherwise duplicates the last symbol, names
        /// it "HY_&lt;family&gt; &lt;diameter&gt; mm" and sets the diameter.
        /// </summary>
        private FamilySymbol GetCircleColumnTypeBySize(Family family, double diameter)
        {
            FamilySymbolSet Symbols = family.Symbols;
            string strDName = "";
            GetCircleColumnSectionPropertyName(family, ref strDName);
            foreach (FamilySymbol symbol in Symbols)
            {
                double th = symbol.get_Parameter(strDName).AsDouble();
                if (true == Geometry.IsEqual(th, diameter))
                {
                    return symbol;
                }
            }
            FamilySymbolSetIterator Iter = Symbols.ReverseIterator();
            Iter.MoveNext();
            FamilySymbol srcSymbol = Iter.Current as FamilySymbol;
            string strName = "HY_" + family.Name + " " + Common.IntchtoMM(diameter).ToString("f") + " mm";
            FamilySymbol nSymbol = srcSymbol.Duplicate(strName) as FamilySymbol;
            nSymbol.get_Parameter(strDName).Set(diameter);
            return nSymbol;
        }

        /// <summary>
        /// Reads the diameter parameter name at the user-chosen index from the first mapping with
        /// this family name, leaving the name unchanged when none matches.
        /// </summary>
        private void GetCircleColumnSectionPropertyName(Family family, ref string strDName)
        {
            string strFamilyName = family.Name;
            foreach (CircleSectionMapping mapping in m_CColumnMapping)
            {
                if (strFamilyName.CompareTo(mapping.FamilyName) == 0)
                {
                    strDName = mapping.SizeProperties[mapping.DiameterNameIndex];
                    return;
                }
            }
        }

        /// <summary>
        /// Places the column at its location point on the level nearest its base, then sets base
        /// and top levels and offsets. For levels at 0 and 10, Z 0.5 and height 9: base level 0
        /// with offset 0.5, top 9.5 nearest level 10 with offset -0.5.
        /// </summary>
        private void CreateColumnFromStructureInfo(ColumnInfos columnInfo, FamilySymbol symbol)
        {
            XYZ location = columnInfo.LocationPoint;
            StructuralType strucType = StructuralType.Column;
            double actBElevation = 0.0;
            Level bLevel = GetNearestLevel(location.Z, ref actBElevation);
            FamilyInstance ret = m_Revit.Application.ActiveUIDocument.Document.Create.NewFamilyInstance(location, symbol, bLevel, strucType);

            double actTElevation = 0.0;
            Level tLevel = GetNearestLevel(location.Z + columnInfo.Height, ref actTElevation);

            // Parameters are looked up by their Chinese display names; any name not found returns
            // null and that setting is skipped.
            Parameter pBL = ret.get_Parameter("底部标高");
            if (null != pBL)
            {
                pBL.Set(bLevel.Id);
            }
            Parameter pBO = ret.get_Parameter("底部偏移");
            if (null != pBO)
            {
                pBO.Set(actBElevation);
            }
            Parameter pTL = ret.get_Parameter("顶部标高");
            if (null != pTL)
            {
                pTL.Set(tLevel.Id);
            }
            Parameter pTO = ret.get_Parameter("顶部偏移");
            if (null != pTO)
            {
                pTO.Set(actTElevation);
            }
            // Rotation runs last, about the data's location point, with the angle given by the
            // data.
            RotateOneColumn(ret, columnInfo.LocationPoint, columnInfo.Rotation);
        }

        /// <summary>
        /// Rotates a column about a vertical axis through the X and Y of rotatePos; its Z is
        /// ignored because the axis is built from two points that differ only in Z. RotateElement
        /// takes the angle in radians.
        /// </summary>
        protected void RotateOneColumn(FamilyInstance column, XYZ rotatePos, double angle)
        {
            if (null == column)
            {
                return;
            }
            XYZ lineSp = new XYZ(rotatePos.X, rotatePos.Y, 0);
            XYZ lineEp = new XYZ(rotatePos.X, rotatePos.Y, 10);
            Line rotateLine = m_Revit.Application.Application.Create.NewLine(lineSp, lineEp, true);

            ElementTransformUtils.RotateElement(m_Revit.Application.ActiveUIDocument.Document, column.Id, rotateLine, angle);
        }

        /// <summary>
        /// Wall counterpart of ImportBeam: choose the type, record the old id, create the wall with
        /// its openings, advance the bar.
        /// </summary>
        private bool ImportWall(ref MyProgressBar myProgress)
        {
            ElementId btId;
            WallType bt;
            foreach (WallInfos wallInfo in m_WallStructureData)
            {
                btId = wallInfo.OldElementId;
                bt = GetWallType(wallInfo);
                NoteDownElement(btId, ref m_OldWallsId);
                CreateWallFromStructureInfo(wallInfo, bt);
                if (!myProgress.ProgressStep(1))
                {
                    if (myProgress.IsStoped)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Starts from the old wall's type or the default wall type, and returns it as is when its
        /// structural layer already has the data's thickness; otherwise reuses or creates a type
        /// whose structural layer has that thickness.
        /// </summary>
        private WallType GetWallType(WallInfos wallInfo)
        {
            ElementId elementId = wallInfo.OldElementId;
            WallType wallType = null;
            if (null == elementId)
            {
                wallType = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, m_ImportOption.DefaultWallTypeId) as WallType;
            }
            else
            {
                Wall wall = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, elementId) as Wall;
                if (null == wall)
                {
                    wallType = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, m_ImportOption.DefaultWallTypeId) as WallType;
                }
                else
                {
                    wallType = wall.WallType;
                }
            }
            // Width is the type's total thickness, while GetWallStructureThickness reads only the
            // first structural layer.
            double oldThickness = wallType.Width;
            double structureThickness = GetWallStructureThickness(wallType);
            if (Geometry.IsEqual(structureThickness, wallInfo.Thickness))
            {
                return wallType;
            }
            // Only the structural layer changes; the other layers keep their widths. A type with
            // total 0.9 and structure 0.6 and data thickness 0.8 gives a new total of 0.9 + (0.8 -
            // 0.6) = 1.1.
            double newThickness = oldThickness + (wallInfo.Thickness - structureThickness);
            // The name carries the new total thickness, formatted with two decimals. An existing
            // wall type with this name is reused instead of being duplicated again when its
            // structural layer has the imported thickness; when another type holds the name, the
            // structural thickness is added to it.
            string strWallTypeName = "HY_" + Common.IntchtoMM(newThickness).ToString("f") + "mm";
            // A second name that also carries the structural thickness, used when a type already
            // holds the shorter name with a different structural layer.
            string strStructureTypeName = strWallTypeName + " " + Common.IntchtoMM(wallInfo.Thickness).ToString("f") + "mm";
            FilteredElementCollector Collector = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);
            System.Collections.Generic.IList<Element> CollList = Collector.OfClass(typeof(WallType)).ToElements();
            foreach (Element elem in CollList)
            {
                WallType wType = elem as WallType;
                if (null != wType && (wType.Name.CompareTo(strWallTypeName) == 0 || wType.Name.CompareTo(strStructureTypeName) == 0))
                {
                    if (Geometry.IsEqual(GetWallStructureThickness(wType), wallInfo.Thickness))
                    {
                        return wType;
                    }
                    strWallTypeName = strStructureTypeName;
                }
            }

            // The copy is made from the chosen type, so its non-structural layers are kept; every
            // layer marked Structure gets the data's thickness.
            WallType newWtype = wallType.Duplicate(strWallTypeName) as WallType;
            CompoundStructure nCs = newWtype.GetCompoundStructure();
            IList<CompoundStructureLayer> nLayers = nCs.GetLayers();
            foreach (CompoundStructureLayer layer in nLayers)
            {
                //是结构
                if (layer.Function == MaterialFunctionAssignment.Structure)
                {
                    layer.Width = wallInfo.Thickness;
                }
            }
            // The edited layers are set back on the structure, and the structure set back on the
            // new type.
            nCs.SetLayers(nLayers);
            newWtype.SetCompoundStructure(nCs);
            return newWtype;
        }

        /// <summary>
        /// Returns the width of the first structural layer, or 0 when the type has none, so a type
        /// without a structural layer matches only a zero thickness.
        /// </summary>
        private double GetWallStructureThickness(WallType wallType)
        {
            double thickness = 0.0;
            CompoundStructure cs = wallType.GetCompoundStructure();
            IList<CompoundStructureLayer> layers = cs.GetLayers();
            foreach (CompoundStructureLayer layer in layers)
            {
                //是结构
                if (layer.Function == MaterialFunctionAssignment.Structure)
                {
                    thickness = layer.Width;
                    return thickness;
                }
            }
            return thickness;
        }
        /// <summary>
        /// Builds the wall's line or arc like a beam's, creates the wall on the level nearest the
        /// start point with the data's height, then sets the level constraints and cuts the holes.
        /// </summary>
        private void CreateWallFromStructureInfo(WallInfos wallInfo, WallType wallType)
        {
            XYZ start = wallInfo.StartPoint;
            XYZ end = wallInfo.EndPoint;
            double bulge = wallInfo.Bulge;
            Curve curve = null;
            if (true == wallInfo.IsArc)
            {
                XYZ center = null;
                Geometry.GetCenterWithBulge(start, end, bulge, ref center);
                XYZ midPos = Geometry.CalculatMidPoint(start, end, center, XYZ.BasisZ);
                curve = m_Revit.Application.Application.Create.NewArc(start, end, midPos);
            }
            else
            {
                curve = Line.get_Bound(start, end);
            }
            double Height = wallInfo.Height;
            double actBElevation = 0.0;
            Level bLevel = GetNearestLevel(start.Z, ref actBElevation);
            // The wall is created with a zero offset first; its base and top constraints are
            // replaced right after through parameters.
            Wall wall = RevitVersionFuncs.NewWall(m_Revit.Application.ActiveUIDocument.Document, curve, wallType, bLevel, Height, 0.0, false, true);
            if (null != wall)
            {
                double actTElevation = 0.0;
                // The top level is the one nearest start Z plus height, and the offset keeps the
                // wall top at that exact elevation even when no level sits there.
                Level tLevel = GetNearestLevel(start.Z + Height, ref actTElevation);

                // As for columns, the parameters are found by their Chinese display names and
                // skipped when the name is not found.
                Parameter pBL = wall.get_Parameter("底部限制条件");
                if (null != pBL)
                {
                    pBL.Set(bLevel.Id);
                }
                Parameter pBO = wall.get_Parameter("底部偏移");
                if (null != pBO)
                {
                    pBO.Set(actBElevation);
                }
                Parameter pTL = wall.get_Parameter("顶部约束");
                if (null != pTL)
                {
                    pTL.Set(tLevel.Id);
                }
                Parameter pTO = wall.get_Parameter("顶部偏移");
                if (null != pTO)
                {
                    pTO.Set(actTElevation);
                }
                // Holes are cut only when the wall was created, since each opening needs the host
                // wall.
                List<WallHoleInfos> holeInfos = wallInfo.Holes;
                CreateWallHolesFromStructureInfo(holeInfos, wall);
            }
        }
        /// <summary>
        /// Each hole gives one rectangular wall opening between its two corner points.
        /// </summary>
        private void CreateWallHolesFromStructureInfo(List<WallHoleInfos> wallHolesInfo, Wall wall)
        {
            foreach (WallHoleInfos holeInfo in wallHolesInfo)
            {
                m_Revit.Application.ActiveUIDocument.Document.Create.NewOpening(wall, holeInfo.Point1, holeInfo.Point2);
            }
        }

        /// <summary>
        /// Floor counterpart of ImportBeam: choose the type, record the old id, create the floor
        /// with its holes, advance the bar.
        /// </summary>
        private bool ImportFloor(ref MyProgressBar myProgress)
        {
            ElementId btId;
            FloorType bt;
            foreach (FloorInfos floorInfo in m_FloorStructureData)
            {
                btId = floorInfo.OldElementId;
                bt = GetFloorType(floorInfo);
                NoteDownElement(btId, ref m_OldFloorsId);
                CreateFloorFromStructureInfo(floorInfo, bt);
                if (!myProgress.ProgressStep(1))
                {
                    if (myProgress.IsStoped)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Mirrors GetWallType for floors: start from the old floor's type or the default, and
        /// return it when its structural layer already has the data's thickness; otherwise reuse a
        /// type with a matching name and structural thickness, or duplicate one.
        /// </summary>
        private FloorType GetFloorType(FloorInfos floorInfo)
        {
            ElementId elementId = floorInfo.OldElementId;
            FloorType floorType = null;
            if (null == elementId)
            {
                floorType = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, m_ImportOption.DefaultFloorTypeId) as FloorType;
            }
            else
            {
                Floor floor = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, elementId) as Floor;
                if (null == floor)
                {
                    floorType = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, m_ImportOption.DefaultFloorTypeId) as FloorType;
                }
                else
                {
                    floorType = floor.FloorType;
                }
            }
            // Must start at 0 because GetFloorStructureThickness adds the layer widths into it
            // rather than assigning.
            double oldThickness = 0.0;
            double structureThickness = GetFloorStructureThickness(floorType, ref oldThickness);
            if (Geometry.IsEqual(structureThickness, floorInfo.Thickness))
            {
                return floorType;
            }
            // Same rule as for walls: the structural change is added to the type's total, and the
            // total in the name decides which existing type can be reused.
            double newThickness = oldThickness + (floorInfo.Thickness - structureThickness);
            string strFloorTypeName = "HY_" + Common.IntchtoMM(newThickness).ToString("f") + "mm";
            string strStructureTypeName = strFloorTypeName + " " + Common.IntchtoMM(floorInfo.Thickness).ToString("f") + "mm";
            FilteredElementCollector Collector = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);
            System.Collections.Generic.IList<Element> CollList = Collector.OfClass(typeof(FloorType)).ToElements();
            foreach (Element elem in CollList)
            {
                FloorType fType = elem as FloorType;
                if (null != fType && (fType.Name.CompareTo(strFloorTypeName) == 0 || fType.Name.CompareTo(strStructureTypeName) == 0))
                {
                    // A fresh zero total for each candidate, since GetFloorStructureThickness
                    // accumulates into it.
                    double fTotal = 0.0;
                    if (Geometry.IsEqual(GetFloorStructureThickness(fType, ref fTotal), floorInfo.Thickness))
                    {
                        return fType;
                    }
                    strFloorTypeName = strStructureTypeName;
                }
            }

            // Every Structure layer of the copy takes the data's thickness; the layers are then
            // written back as for walls.
            FloorType newFtype = floorType.Duplicate(strFloorTypeName) as FloorType;
            CompoundStructure nCs = newFtype.GetCompoundStructure();
            IList<CompoundStructureLayer> nLayers = nCs.GetLayers();
            foreach (CompoundStructureLayer layer in nLayers)
            {
                //是结构
                if (layer.Function == MaterialFunctionAssignment.Structure)
                {
                    layer.Width = floorInfo.Thickness;
                }
            }
            nCs.SetLayers(nLayers);
            newFtype.SetCompoundStructure(nCs);
            return newFtype;
        }
        /// <summary>
        /// Returns the width of the last structural layer and adds every layer's width to
        /// thickness. Layers 0.02, 0.12 (structure) and 0.01 return 0.12 and add 0.15.
        /// </summary>
        private double GetFloorStructureThickness(FloorType floorType, ref double thickness)
        {
            double structureThickness = 0.0;
            CompoundStructure cs = floorType.GetCompoundStructure();
            IList<CompoundStructureLayer> layers = cs.GetLayers();
            foreach (CompoundStructureLayer layer in layers)
            {
                //是结构
                if (layer.Function == MaterialFunctionAssignment.Structure)
                {
                    structureThickness = layer.Width;
                }
                thickness += layer.Width;
            }
            return structureThickness;
        }
        /// <summary>
        /// Joins the edges, each a line or a bulge arc, into one loop in data order and places a
        /// structural floor on the level nearest the first edge's start point.
        /// </summary>
        private void CreateFloorFromStructureInfo(FloorInfos floorInfo, FloorType floorType)
        {
            CurveArray loopCurves = new CurveArray();
            XYZ StartPoint = null;
            foreach (EdgeInfos edgePoints in floorInfo.LoopEdges)
            {
                XYZ start = edgePoints.StartPoint;
                if (null == StartPoint)
                {
                    StartPoint = start;
                }
                XYZ end = edgePoints.EndPoint;
                double bulge = edgePoints.Bulge;
                Curve curve = null;
                if (true == edgePoints.IsArc)
                {
                    XYZ center = null;
                    Geometry.GetCenterWithBulge(start, end, bulge, ref center);
                    XYZ midPos = Geometry.CalculatMidPoint(start, end, center, XYZ.BasisZ);
                    curve = m_Revit.Application.Application.Create.NewArc(start, end, midPos);
                }
                else
                {
                    curve = Line.get_Bound(start, end);
                }
                loopCurves.Append(curve);
            }

            XYZ norm = XYZ.BasisZ;
            double elevation = 0.0;
            Level level = GetNearestLevel(StartPoint.Z, ref elevation);

            // The true argument creates the floor as structural, with the Z axis as its normal.
            Floor floor = m_Revit.Application.ActiveUIDocument.Document.Create.NewFloor(loopCurves, floorType, level, true, norm);
            if (null != floor)
            {
                // Level and height offset are set by their Chinese display names; a name not found
                // skips that setting.
                Parameter p = floor.get_Parameter("标高");
                if (null != p)
                {
                    p.Set(level.Id);
                }
                Parameter m = floor.get_Parameter("自标高的高度偏移");
                if (null != m)
                {
                    m.Set(elevation);
                }
                // The model is updated after the level settings and before the holes are cut.
                Common.UpdateModel(m_Revit.Application.ActiveUIDocument, false);
                List<FloorHoleInfos> holeInfos = floorInfo.Holes;
                CreateFloorHolesFromStructureInfo(holeInfos, floor);
            }
        }
        /// <summary>
        /// Each hole's edges form their own loop, line or bulge arc as for the outline, and each
        /// loop becomes one floor opening.
        /// </summary>
        private void CreateFloorHolesFromStructureInfo(List<FloorHoleInfos> floorHolesInfo, Floor floor)
        {
            CurveArray loopCurves;
            XYZ StartPoint;
            foreach (FloorHoleInfos holeInfo in floorHolesInfo)
            {
                loopCurves = new CurveArray();
                StartPoint = null;
                foreach (EdgeInfos edgePoints in holeInfo.LoopEdges)
                {
                    XYZ start = edgePoints.StartPoint;
                    if (null == StartPoint)
                    {
                        StartPoint = start;
                    }
                    XYZ end = edgePoints.EndPoint;
                    double bulge = edgePoints.Bulge;
                    Curve curve = null;
                    if (true == edgePoints.IsArc)
                    {
                        XYZ center = null;
                        Geometry.GetCenterWithBulge(start, end, bulge, ref center);
                        XYZ midPos = Geometry.CalculatMidPoint(start, end, center, XYZ.BasisZ);
                        curve = m_Revit.Application.Application.Create.NewArc(start, end, midPos);
                    }
                    else
                    {
                        curve = Line.get_Bound(start, end);
                    }
                    loopCurves.Append(curve);
                }
                m_Revit.Application.ActiveUIDocument.Document.Create.NewOpening(floor, loopCurves, true);

            }
        }
        /// <summary>
        /// For each family, takes the double parameters with positive values on its first symbol as
        /// candidate size names, preselects them when the count fits, and lets the user confirm or
        /// change them in SectionPropertyMappingForm.
        /// </summary>
        private bool SetSectionSizePropertiesMapping(List<Element> rectBeamSymbolList, List<Element> rectColumnSymbolList, List<Element> circleColumnSymbolList)
        {
            if ((m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_BEAM) == 0 && (m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_COLUMN) == 0)
            {
                return true;
            }
            List<string> propertyList;
            foreach (Element beamRect in rectBeamSymbolList)
            {
                propertyList = new List<string>();
                Family Family = beamRect as Family;
                FamilySymbolSet Symbols = Family.Symbols;
                if (Symbols.Size >= 1)
                {
                    FamilySymbolSetIterator Iter = Symbols.ForwardIterator();
                    Iter.MoveNext();
                    FamilySymbol symbolType = Iter.Current as FamilySymbol;
                    ParameterSet parameters = symbolType.Parameters;
                    foreach (Parameter param in parameters)
                    {
                        if (param.StorageType == StorageType.Double)
                        {
                            double val = param.AsDouble();
                            if (val > 0)
                            {
                                propertyList.Add(param.Definition.Name);
                            }
                        }
                    }
                    int wId = -1;
                    int hId = -1;
                    // Exactly two candidates are taken as width then height in parameter order;
                    // any other count leaves both indexes at -1 for the user to choose in the
                    // form.
                    if (propertyList.Count == 2)
                    {
                        wId = 0;
                        hId = 1;
                    }
                    // Families with no symbols get no mapping, so GetRectBeamSectionPropertyName
                    // later finds nothing for them.
                    RectSectionMapping mapping = new RectSectionMapping(Family.Name, propertyList, wId, hId);
                    m_RBeamMapping.Add(mapping);
                }
            }

            foreach (Element columnRect in rectColumnSymbolList)
            {
                propertyList = new List<string>();
                Family Family = columnRect as Family;
                FamilySymbolSet Symbols = Family.Symbols;
                if (Symbols.Size >= 1)
                {
                    FamilySymbolSetIterator Iter = Symbols.ForwardIterator();
                    Iter.MoveNext();
                    FamilySymbol symbolType = Iter.Current as FamilySymbol;
                    ParameterSet parameters = symbolType.Parameters;
                    foreach (Parameter param in parameters)
                    {
                        if (param.StorageType == StorageType.Double)
                        {
                            double val = param.AsDouble();
                            if (val > 0)
                            {
                                propertyList.Add(param.Definition.Name);
                            }
                        }
                    }
                    int wId = -1;
                    int hId = -1;
                    if (propertyList.Count == 2)
                    {
                        wId = 0;
                        hId = 1;
                    }
                    RectSectionMapping mapping = new RectSectionMapping(Family.Name, propertyList, wId, hId);
                    m_RColumnMapping.Add(mapping);
                }
            }
            foreach (Element columnCircle in circleColumnSymbolList)
            {
                propertyList = new List<string>();
                Family Family = columnCircle as Family;
                FamilySymbolSet Symbols = Family.Symbols;
                if (Symbols.Size >= 1)
                {
                    FamilySymbolSetIterator Iter = Symbols.ForwardIterator();
                    Iter.MoveNext();
                    FamilySymbol symbolType = Iter.Current as FamilySymbol;
                    ParameterSet parameters = symbolType.Parameters;
                    foreach (Parameter param in parameters)
                    {
                        if (param.StorageType == StorageType.Double)
                        {
                            double val = param.AsDouble();
                            if (val > 0)
                            {
                                propertyList.Add(param.Definition.Name);
                            }
                        }
                    }
                    int dId = -1;
                    // A circle family needs exactly one positive length to be preselected as its
                    // diameter; otherwise the index stays -1.
                    if (propertyList.Count == 1)
                    {
                        dId = 0;
                    }
                    CircleSectionMapping mapping = new CircleSectionMapping(Family.Name, propertyList, dId);
                    m_CColumnMapping.Add(mapping);
                }
            }
            // With no mappings at all the form is skipped and the import goes on.
            if (m_RBeamMapping.Count == 0 && m_RColumnMapping.Count == 0 && m_CColumnMapping.Count == 0)
            {
                return true;
            }
            SectionPropertyMappingForm mappingForm = new SectionPropertyMappingForm(m_RBeamMapping, m_RColumnMapping, m_CColumnMapping);
            // A cancelled form makes SetSectionMapping return Cancelled, and Import stops.
            if (mappingForm.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            // The lists the form returns replace the built ones, so any index the user changed is
            // what the symbol lookups use.
            m_RBeamMapping = mappingForm.RBeamMapping;
            m_RColumnMapping = mappingForm.RColumnMapping;
            m_CColumnMapping = mappingForm.CColumnMapping;
            return true;
        }
        /// <summary>
        /// Returns the level whose elevation is closest and sets offset to elevation minus that
        /// level's. For 12 and levels 0, 10, 15 the distances are 12, 2 and 3, so level 10 with
        /// offset 2. Ties keep the earlier level; an empty list returns null and leaves offset
        /// unchanged.
        /// </summary>
        private Level GetNearestLevel(double elevation, ref double offset)
        {
            Level nLevel = null;
            double minZ = Double.MaxValue;
            foreach (Level level in m_AllLevels)
            {
                double dis = Math.Abs(elevation - level.Elevation);
                if (dis < minZ)
                {
                    nLevel = level;
                    minZ = dis;
                    offset = elevation - level.Elevation;
                }
            }
            return nLevel;
        }


        /// <summary>
        /// Adds an old id once per kind; null ids are skipped, and a repeated id is not added
        /// again, so each old element is deleted once.
        /// </summary>
        private void NoteDownElement(ElementId oldId, ref List<ElementId> oldElementsId)
        {
            if (null == oldId)
            {
                return;
            }
            int rid = oldElementsId.FindIndex(s => s == oldId);
            if (rid >= 0)
            {
                return;
            }
            oldElementsId.Add(oldId);
        }

        /// <summary>
        /// Deletes the recorded old elements of each chosen kind only; lists of kinds not imported
        /// this run stay in the document. Called inside the transaction after all creation.
        /// </summary>
        private void EreaseOldElements()
        {
            if ((m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_BEAM) != 0)
            {
                foreach (ElementId eleId in m_OldBeamsId)
                {
                    m_Revit.Application.ActiveUIDocument.Document.Delete(eleId);
                }
            }
            if ((m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_COLUMN) != 0)
            {
                foreach (ElementId eleId in m_OldColumnsId)
                {
                    m_Revit.Application.ActiveUIDocument.Document.Delete(eleId);
                }
            }
            if ((m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_WALL) != 0)
            {
                foreach (ElementId eleId in m_OldWallsId)
                {
                    m_Revit.Application.ActiveUIDocument.Document.Delete(eleId);
                }
            }
            if ((m_ImportOption.ImportComponentStyle & ImportComponentStyleOption.ICS_FLOOR) != 0)
            {
                foreach (ElementId eleId in m_OldFloorsId)
                {
                    m_Revit.Application.ActiveUIDocument.Document.Delete(eleId);
                }
            }
        }

        /// <summary>
        /// True only when no beam data item points to an existing FamilyInstance and
        /// IsDeletedOldComponent confirms the recorded old beam ids are gone.
        /// </summary>
        private bool IsImportedWithBeam()
        {
            ElementId elementId;
            FamilyInstance ele;
            foreach (BeamInfos structureBeam in m_BeamStructureData)
            {
                elementId = structureBeam.OldElementId;
                if (null != elementId)
                {
                    ele = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, elementId) as FamilyInstance;
                    if (null != ele)
                    {
                        return false;
                    }
                }

            }
            return IsDeletedOldComponent(m_OldBeamsId);
        }
        /// <summary>
        /// Column version of IsImportedWithBeam: any data item whose old id still resolves to a
        /// FamilyInstance means not imported.
        /// </summary>
        private bool IsImportedWithColumn()
        {
            ElementId elementId;
            FamilyInstance ele;
            foreach (ColumnInfos structureColumn in m_ColumnStructureData)
            {
                elementId = structureColumn.OldElementId;
                if (null != elementId)
                {
                    ele = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, elementId) as FamilyInstance;
                    if (null != ele)
                    {
                        return false;
                    }
                }

            }
            return IsDeletedOldComponent(m_OldColumnsId);
        }
        /// <summary>
        /// Wall version: any data item whose old id still resolves to a Wall means not imported.
        /// </summary>
        private bool IsImportedWithWall()
        {
            ElementId elementId;
            Wall ele;
            foreach (WallInfos wallInfo in m_WallStructureData)
            {
                elementId = wallInfo.OldElementId;
                if (null != elementId)
                {
                    ele = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, elementId) as Wall;
                    if (null != ele)
                    {
                        return false;
                    }
                }

            }
            return IsDeletedOldComponent(m_OldWallsId);
        }
        /// <summary>
        /// Floor version: any data item whose old id still resolves to a Floor means not imported.
        /// </summary>
        private bool IsImportedWithFloor()
        {
            ElementId elementId;
            Floor ele;
            foreach (FloorInfos floorInfo in m_FloorStructureData)
            {
                elementId = floorInfo.OldElementId;
                if (null != elementId)
                {
                    ele = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, elementId) as Floor;
                    if (null != ele)
                    {
                        return false;
                    }
                }

            }
            return IsDeletedOldComponent(m_OldFloorsId);
        }

        /// <summary>
        /// An empty list counts as not deleted, so a kind without recorded old ids is never treated
        /// as already imported. Otherwise true only when every listed id no longer resolves to an
        /// element.
        /// </summary>
        private bool IsDeletedOldComponent(List<ElementId> oldElementsId)
        {
            if (oldElementsId.Count == 0)
            {
                return false;
            }
            Element ele;
            foreach (ElementId elementId in oldElementsId)
            {
                ele = RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document, elementId);
                if (null != ele)
                {
                    return false;
                }
            }
            return true;
        }
    }

}
