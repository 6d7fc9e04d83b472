/*
 * Runs the table tools against an in-memory Revit document, with one test per path. The paths are
 * material tables drawn into a drafting view or exported to Excel pages, and the statistics
 * details and program lists read from the shipped electrical program file. The rest are program
 * files written and pruned by the material table window, door/window and sheet directory tables
 * built, drawn and saved, view selection, and Excel head import. Project, Row and Rows build the
 * document and the statistics rows. Drawn and Draw replay a settings window's OK and the drawing
 * that follows it. Window tests answer dialogs from WinForms timers, and file tests work on temp
 * copies they delete afterwards.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using ClosedXML.Excel;
using Microsoft.Office.Interop.Excel.StandIn;
using SolneRio.DataManager;
using TableTools;
using TableTools.Analyser;
using TableTools.Creator;
using TableTools.DataDefine;
using TableTools.Forms;
using TableTools.Kits;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// 038's table tools. The material table is drawn and exported by 022's and 024's statistics
    /// (their program window's OK) through TableInterface, which the tests call with the program
    /// that ships in Data/ElectricalData and rows as the electrical statistics give them.
    /// </summary>
    public class TableToolsTests
    {
        /// <summary>
        /// Revit keeps lengths in feet, so the 3.5 mm text size is stored as 3.5 / 304.8 ≈ 0.01148.
        /// The plan view starts active so that the material table has a view to switch away from.
        /// </summary>
        private static Document Project()
        {
            Document doc = new Document();
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "Level 1" });
            TextNoteType text = new TextNoteType { Name = "3.5mm" };
            text.AddParameter("Text Size", StorageType.Double, 3.5 / 304.8, BuiltInParameter.TEXT_SIZE);
            text.AddParameter("Width Factor", StorageType.Double, 0.7, BuiltInParameter.TEXT_WIDTH_SCALE);
            doc.AddElement(text);
            return doc;
        }

        /// <summary>
        /// Takes the arguments in pairs as column name then value, so the count must be even.
        /// Row("导线", "序号", "1", "截面", "1mm") gives two string cells.
        /// </summary>
        private static ImportTableRow Row(string category, params string[] namesAndValues)
        {
            List<ImportTableCell> cells = new List<ImportTableCell>();
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                cells.Add(new ImportTableCell(_Tag_ImportCellValueType.CVT_STRING, namesAndValues[i], namesAndValues[i + 1]));
            }
            return new ImportTableRow(category, cells);
        }

        /// <summary>Rows of wires and cable trays, as the electrical statistics hand them on.</summary>
        private static ImportMaterialTableInfos Rows(int count)
        {
            ImportMaterialTableInfos infos = new ImportMaterialTableInfos(SubjectType.Electric);
            for (int i = 1; i <= count; i++)
            {
                // Odd numbers give wire rows and even numbers give tray rows. Rows(2) holds wire 1
                // (截面 1mm, 数量长度 10) and tray 2 (宽度 200, 高度 100, 数量长度 20, 备注 镀锌).
                infos.AddTableRecord(i % 2 == 1
                    ? Row("导线", "序号", i.ToString(), "截面", i + "mm", "数量长度", (i * 10).ToString(), "单位", "米")
                    : Row("桥架", "序号", i.ToString(), "宽度", "200", "高度", "100", "数量长度", (i * 10).ToString(), "单位", "个", "备注", "镀锌"));
            }
            return infos;
        }

        [Fact]
        public void MaterialTable_DrawsHeadAndRowsInTheMaterialTableDraftingView()
        {
            Document doc = Project();
            ExternalCommandData cmdData = new ExternalCommandData(TestHost.Open(doc));
            // Clearing the queue first keeps points left by another test from being used. The one
            // point queued answers the placement pick the drawing makes.
            Selection.Picks.Clear();
            Selection.Picks.Enqueue(new XYZ(0, 0, 0));
            string message = "";

            // Program "电气材料表" with id "1" is the one shipped in the electrical data.
            Result result = TableInterface.DrawMaterialTable(cmdData, "电气材料表", "1", Rows(2), ref message);

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal("材料表", doc.ActiveView.Name);
            Assert.IsType<ViewDrafting>(doc.ActiveView);
            List<string> texts = doc.Elements.OfType<TextNote>().Select(t => t.Text).ToList();
            // The five head texts come first. The 规格 column takes 截面 for wires and joins 宽度 and 高度
            // with an x for trays, which is why 200x100 appears.
            Assert.Equal(new[] { "序号", "规格", "数量", "单位", "备注" }, texts.Take(5));
            Assert.Contains("1mm", texts);
            Assert.Contains("200x100", texts);
            Assert.Contains("镀锌", texts);
            Assert.True(doc.Elements.OfType<TextNote>().All(t => t.OwnerViewId.Equals(doc.ActiveView.Id)));
            Group group = doc.Elements.OfType<Group>().Single();
            // The group holds more members than there are text notes, so elements besides the
            // texts, such as the table's lines, are grouped with them.
            Assert.True(group.GetMemberIds().Count > texts.Count);
        }

        [Fact]
        public void MaterialTable_WithoutTheSubjectsProgramFileIsCancelledWithItsMessage()
        {
            Document doc = Project();
            ExternalCommandData cmdData = new ExternalCommandData(TestHost.Open(doc));
            Selection.Picks.Clear();
            string message = "";

            // With an empty program name and the plumbing subject, the head is not set up. The
            // call cancels with the message and draws nothing.
            Result result = TableInterface.DrawMaterialTable(cmdData, "", "1", new ImportMaterialTableInfos(SubjectType.Plumbing), ref message);

            Assert.Equal(Result.Cancelled, result);
            Assert.Equal("给排水专业未进行材料表表头设置，请先完成相应设置。", message);
            Assert.Empty(doc.Elements.OfType<TextNote>());
        }

        [Fact]
        public void ExportMaterialTable_WritesTheHeadOnEachPageAndNineRowsAPage()
        {
            Document doc = Project();
            ExternalCommandData cmdData = new ExternalCommandData(TestHost.Open(doc));
            string message = "";

            // Rows(10) across nine body rows a page gives two sheets. Page 1 holds rows 1–9 in
            // sheet rows 2–10, and page 2 holds row 10 in sheet row 2 and leaves row 3 empty. Row
            // 1 of each page repeats the head.
            Result result = TableInterface.ExportMaterialTable(cmdData, "电气材料表", "1", Rows(10), ref message);

            Assert.Equal(Result.Succeeded, result);
            // The last running Excel instance is the one the export opened and left visible. Quit
            // at the end closes it.
            ExcelApplication excel = ExcelApplication.Running.Last();
            Assert.True(excel.Visible);
            List<Microsoft.Office.Interop.Excel.Worksheet> sheets = excel.Worksheets.Cast<Microsoft.Office.Interop.Excel.Worksheet>().ToList();
            Assert.Equal(new[] { "第1页", "第2页" }, sheets.Select(s => s.Name));
            Assert.Equal("规格", (string)sheets[1].Cells[1, 2].Text);
            Assert.Equal("1mm", (string)sheets[0].Cells[2, 2].Text);
            Assert.Equal("200x100", (string)sheets[0].Cells[3, 2].Text);
            Assert.Equal("9", (string)sheets[0].Cells[10, 1].Text);
            Assert.Equal("10", (string)sheets[1].Cells[2, 1].Text);
            Assert.Equal("", (string)sheets[1].Cells[3, 1].Text);
            excel.Quit();
        }

        [Fact]
        public void StatisticsDetails_GiveTheAttributesOfTheCheckedCategoriesOfTheComposedColumns()
        {
            ExternalCommandData cmdData = new ExternalCommandData(TestHost.Open(Project()));
            List<CombinationOfAttributes> attributes = new List<CombinationOfAttributes>();
            List<MaterialProgramInfos.FilterType> filters = null;
            string message = "";

            // filters goes in as null and must come back as an empty list. attributes is filled
            // from the program's composed columns.
            Assert.True(TableInterface.GetStatisticsDetailsWithMaterialTable(SubjectType.Electric, cmdData, "电气材料表", "1", ref attributes, ref filters, ref message));

            // Both categories of the program's composed columns come back in program order. For
            // 桥架, the attributes are the two that form 200x100.
            Assert.Equal(new[] { "导线", "桥架" }, attributes.Select(a => a.CategoryName));
            Assert.Equal(new[] { "宽度", "高度" }, attributes[1].AttributesName);
            Assert.Empty(filters);
            // The false flag lists the Revit programs and the true flag lists the Excel ones. The
            // shipped file holds exactly one of each.
            Assert.Equal("电气材料表", TableInterface.GetProgramInfoList(SubjectType.Electric, false, cmdData).Single().m_Name);
            Assert.Equal("电气材料表(Excel)", TableInterface.GetProgramInfoList(SubjectType.Electric, true, cmdData).Single().m_Name);
        }

        [Fact]
        public void ProgramWindow_OkWritesTheProgramUnderItsIdAndRemoveTakesItOut()
        {
            // Works on a temp copy so the shipped program file is left as it is.
            string file = Path.Combine(Path.GetTempPath(), "TableTools_" + Path.GetRandomFileName() + ".xml");
            File.Copy(Path.Combine(WelviVio.LIB.Product.InstallLocation, "Data", "ElectricalData", "ElectricMaterialTableSetting.xml"), file);
            ExternalCommandData cmdData = new ExternalCommandData(TestHost.Open(Project()));

            // Saving under id "1" replaces the shipped program's name with 照明材料表. Saving under id
            // "3" adds a second program after it.
            using (MaterialTableForm form = new MaterialTableForm(cmdData, file, MaterialProgramInfos._Tag_TemplateType._Tag_Revit, SubjectType.Electric, "1"))
            {
                form.SaveProgram("照明材料表", "灯具");
            }
            using (MaterialTableForm form = new MaterialTableForm(cmdData, file, MaterialProgramInfos._Tag_TemplateType._Tag_Revit, SubjectType.Electric, "3"))
            {
                form.SaveProgram("新方案", "");
            }

            List<MaterialProgramInfos.BasicInfo> programs = new TableCreator().GetProgramInfoList(file, false);
            Assert.Equal(new[] { "1", "3" }, programs.Select(p => p.m_Id));
            Assert.Equal(new[] { "照明材料表", "新方案" }, programs.Select(p => p.m_Name));
            // The program file is read back as GB2312 text. The head column 规格 must be written out
            // as a Value element.
            Assert.Contains("<Value>规格</Value>", File.ReadAllText(file, System.Text.Encoding.GetEncoding("GB2312")));
            // Removal goes by id, leaving only program 3.
            new TableCreator().RemoveProgram(file, "1");
            Assert.Equal(new[] { "3" }, new TableCreator().GetProgramInfoList(file, false).Select(p => p.m_Id));
            File.Delete(file);
        }

        [Fact]
        public void TechnicalParameters_ADoubleClickedRowOfTheSortedGridSetsItsOwnCategory()
        {
            // The list order is 桥架 then 导线. After the ascending sort, grid row 0 shows 导线, so row
            // 0 no longer matches index 0 of the list.
            List<CombinationOfAttributes> all = new List<CombinationOfAttributes>
            {
                new CombinationOfAttributes("桥架", new List<string> { "宽度", "高度" }, new List<string> { "x" }),
                new CombinationOfAttributes("导线", new List<string> { "截面" }, new List<string>())
            };
            List<CombinationOfAttributes> current = new List<CombinationOfAttributes>();
            using (MaterialTechnicalParametersSettingForm form = new MaterialTechnicalParametersSettingForm(all, current, "规格"))
            using (System.Windows.Forms.Timer chooser = new System.Windows.Forms.Timer { Interval = 100 })
            {
                form.Show();
                System.Windows.Forms.DataGridView grid = form.Controls.OfType<System.Windows.Forms.DataGridView>().Single();
                grid.Sort(grid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
                grid.CurrentCell = grid.Rows[0].Cells[0];
                // The attribute window: every attribute it lists is checked, then 确定.
                chooser.Tick += (o, e) =>
                {
                    foreach (CombinationOfAttributesForm box in System.Windows.Forms.Application.OpenForms.OfType<CombinationOfAttributesForm>().ToList())
                    {
                        System.Windows.Forms.CheckedListBox list = box.Controls.OfType<System.Windows.Forms.CheckedListBox>().Single();
                        for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, true);
                        ((System.Windows.Forms.Button)box.AcceptButton).PerformClick();
                    }
                };
                chooser.Start();
                // The double-click handler is private, so it is called through reflection. The
                // attribute window it opens is answered by the timer, whose ticks run while that
                // window is open.
                form.GetType().GetMethod("dbg_CellDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(form, new object[] { grid, new System.Windows.Forms.DataGridViewCellEventArgs(0, 0) });

                // Cell 1 reads 截面 only if the handler took the category from the row shown, 导线,
                // rather than from index 0 of the list.
                Assert.Equal("导线", (string)grid.Rows[0].Cells[0].Value);
                Assert.Equal("截面", (string)grid.Rows[0].Cells[1].Value);
            }
            // The choice is written into current, the list handed to the window, and it stays
            // there after the window is disposed.
            Assert.Equal(new[] { "导线" }, current.Select(c => c.CategoryName));
            Assert.Equal(new[] { "截面" }, current[0].AttributesName);
        }

        /// <summary>The table a window hands on when 绘制 is pressed: its head as the shipped table settings give it.</summary>
        private static TableInfos Drawn(System.Windows.Forms.Form form)
        {
            // TheTableInfos is read before the click, and that same object is returned after the
            // using block disposes the form. The button btDrawing is a private field, hence the
            // non-public lookup.
            using (form)
            {
                form.Show();
                TableInfos tableInfos = (TableInfos)form.GetType().GetProperty("TheTableInfos").GetValue(form);
                Assert.False(tableInfos.IsNull());
                ((System.Windows.Forms.Button)form.GetType().GetField("btDrawing", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form)).PerformClick();
                Assert.Equal(System.Windows.Forms.DialogResult.OK, form.DialogResult);
                return tableInfos;
            }
        }

        /// <summary>What the designers' drawing runs after the window's OK: the table's drafting view, the pick, the drawing.</summary>
        private static void Draw(ExternalCommandData cmdData, TableInfos tableInfos, ViewControler.TableViewType viewType)
        {
            // Creating the drafting view first makes it active, so the drawn notes land in it. The
            // drawing then runs inside a started transaction, because Revit accepts changes only
            // there.
            Assert.True(new ViewControler(cmdData, viewType).CreateDraftingView());
            Document doc = cmdData.Application.ActiveUIDocument.Document;
            Transaction t = new Transaction(doc);
            t.Start("Drawing table");
            new TableDrawingToRevitKit(cmdData, tableInfos, new XYZ(0, 0, 0)).Drawing();
            t.Commit();
        }

        [Fact]
        public void DoorWindowStatement_OneRowATypeAndLevelDoorsFirstDrawnInItsView()
        {
            // Two levels, one window and three M1021 doors are placed: two on 1F and one on 2F.
            // The window is added before any door.
            Document doc = Project();
            Level level1 = (Level)doc.AddElement(new Level { Name = "1F", Elevation = 0 });
            Level level2 = (Level)doc.AddElement(new Level { Name = "2F", Elevation = 10 });
            Family door = (Family)doc.AddElement(new Family { Name = "单扇平开门" });
            FamilySymbol m1021 = (FamilySymbol)doc.AddElement(new FamilySymbol { Name = "M1021", Family = door });
            m1021.AddParameter("宽度", StorageType.Double, 1000 / 304.8);
            m1021.AddParameter("类型标记", StorageType.String, "M1");
            Family window = (Family)doc.AddElement(new Family { Name = "推拉窗" });
            FamilySymbol c1515 = (FamilySymbol)doc.AddElement(new FamilySymbol { Name = "C1515", Family = window });
            Category doors = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Doors);
            Category windows = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Windows);
            doc.AddElement(new FamilyInstance { Category = windows, TypeId = c1515.Id, LevelId = level1.Id });
            doc.AddElement(new FamilyInstance { Category = doors, TypeId = m1021.Id, LevelId = level2.Id });
            doc.AddElement(new FamilyInstance { Category = doors, TypeId = m1021.Id, LevelId = level1.Id });
            doc.AddElement(new FamilyInstance { Category = doors, TypeId = m1021.Id, LevelId = level1.Id });
            ExternalCommandData cmdData = new ExternalCommandData(TestHost.Open(doc));
            TableInfos tableInfos = Drawn(new DoorWindowDetailedStatementForm(cmdData));

            // The body is built from the effective columns of the head that the window handed on.
            tableInfos.Body = new DoorWindowDetailedStatementCreator(cmdData).CreateTableBody(tableInfos.EffectiveColumnParameterList());
            Draw(cmdData, tableInfos, ViewControler.TableViewType.TVT_DOORWINDOWDETAILEDSTATEMENT);

            List<string> rows = tableInfos.Body.BodyData.Select(r => string.Join("|", r.RowData.Select(c => c.DataValue))).ToList();
            // There is one row per type and level, with counts 2 and 1 for the doors on 1F and 2F.
            // Doors come before the window even though the window was added first. The door width
            // of 1000 / 304.8 ft prints as 1000.00. The window has no 类型标记 or 宽度, so those cells
            // are empty. The first cell numbers the types, 1 and 2.
            Assert.Equal(new[] { "1|M1|单扇平开门|M1021|1000.00||1F|2|樘", "1|M1|单扇平开门|M1021|1000.00||2F|1|樘", "2||推拉窗|C1515|||1F|1|樘" }, rows);
            Assert.Equal("门窗详表", doc.ActiveView.Name);
            List<string> texts = doc.Elements.OfType<TextNote>().Select(n => n.Text).ToList();
            Assert.Contains("推拉窗", texts);
            // M1 appears as a note once for each door row.
            Assert.Equal(2, texts.Count(x => x == "M1"));
        }

        [Fact]
        public void GraphPaperDirectory_OneNumberedRowASheetWithItsParametersDrawnInItsView()
        {
            Document doc = Project();
            foreach (string[] sheet in new[] { new[] { "建施-01", "首层平面图" }, new[] { "建施-02", "二层平面图" } })
            {
                // Each sheet carries its number and name as string parameters.
                ViewSheet viewSheet = (ViewSheet)doc.AddElement(new ViewSheet { Name = sheet[1] });
                viewSheet.AddParameter("图纸编号", StorageType.String, sheet[0]);
                viewSheet.AddParameter("图纸名称", StorageType.String, sheet[1]);
            }
            ExternalCommandData cmdData = new ExternalCommandData(TestHost.Open(doc));
            TableInfos tableInfos = Drawn(new GraphPaperDirectoryForm(cmdData));

            List<ViewSheet> sheets = GraphPaperDirectoryCreator.GetViewSheetList(cmdData);
            tableInfos.Body = new GraphPaperDirectoryCreator(cmdData).CreateTableBody(tableInfos.EffectiveColumnParameterList(), sheets);
            Draw(cmdData, tableInfos, ViewControler.TableViewType.TVT_GRAPHPAPERDIRECTORY);

            List<string> rows = tableInfos.Body.BodyData.Select(r => string.Join("|", r.RowData.Select(c => c.DataValue))).ToList();
            // Sheets are numbered from 1 in the order the list gives them. The two last columns
            // have no value on these sheets and stay empty.
            Assert.Equal(new[] { "1|建施-01|首层平面图||", "2|建施-02|二层平面图||" }, rows);
            Assert.Equal("图纸目录", doc.ActiveView.Name);
            Assert.Contains("二层平面图", doc.Elements.OfType<TextNote>().Select(n => n.Text));
        }

        [Fact]
        public void TableSettings_ManualCellSizesOpenAsSetAndKeepTheirWidthsRoundedToTheMillimetre()
        {
            string file = Path.Combine(Path.GetTempPath(), "TableTools_" + Path.GetRandomFileName() + ".xml");
            ExternalCommandData cmdData = new ExternalCommandData(TestHost.Open(Project()));
            // The shipped door and window table, with manual cell sizes, its first column 12.6 mm wide.
            GraphPaperDirectoryCreator creator = new GraphPaperDirectoryCreator(cmdData);
            // The shipped door and window table sets cell sizes by hand, not automatically.
            TableInfos shipped = creator.ReadTableSetting(Path.Combine(WelviVio.LIB.Product.InstallLocation, "Data", "DoorWindowDetailedStatementTableSetting.xml"));
            Assert.False(shipped.AutoCellsSize);
            List<double> widths = shipped.EffectiveColumnWidthList();
            // 12.6 mm is converted to feet because widths are kept in feet.
            widths[0] = Assist.AssistFunc.mmToFeet(12.6);
            shipped.SetEffectiveColumnWidthList(widths);
            creator.WriteTableSetting(shipped, file);
            List<string> names = new List<string> { "序号", "编号", "族名", "规格", "宽度", "高度", "楼层", "数量", "单位" };
            string message = "";

            // The names map to themselves. The form loads the temp file and SaveData writes it
            // back.
            using (TableCommonForm form = new TableCommonForm(cmdData, file, "", "门窗详表框", "门窗详表", names, names.ToDictionary(n => n)))
            {
                Assert.True(form.SaveData(ref message));
            }

            TableInfos saved = creator.ReadTableSetting(file);
            Assert.False(saved.AutoCellsSize);
            // After the round trip through the form, 12.6 mm reads back as 13. The 6 is the number
            // of decimal places compared.
            Assert.Equal(13, Assist.AssistFunc.feetToMM(saved.EffectiveColumnWidthList()[0]), 6);
            File.Delete(file);
        }

        [Fact]
        public void ViewSelection_TheExistingViewOfTheDefaultNameIsChosen_AndWithNoViewANewOneIsMade()
        {
            // The window's data file in the temp folder is deleted before and after, so each run
            // starts without it.
            string saved = Path.Combine(Path.GetTempPath(), "ViewSelectionForm.dat");
            File.Delete(saved);
            Document doc = Project();
            // doc already has a drafting view named 表格, and other has none. In other, 已有视图 is
            // disabled and a new view with that name is made.
            View table = (View)doc.AddElement(new ViewDrafting { Name = "表格" });
            Document other = Project();
            string message;
            using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 })
            using (System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // A message box is closed; in the window the user chooses 已有视图 where it can, then 确定, and
                // cancels a window that stays open after that.
                closer.Tick += (o, e) => { foreach (System.Windows.Forms.Form box in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList()) box.Close(); };
                user.Tick += (o, e) =>
                {
                    foreach (ViewSelectionForm f in System.Windows.Forms.Application.OpenForms.OfType<ViewSelectionForm>().ToList())
                    {
                        System.Windows.Forms.RadioButton existing = f.Controls.OfType<System.Windows.Forms.RadioButton>().Single(r => r.Text == "已有视图");
                        // The first tick checks 已有视图 where it is enabled and skips the window. A
                        // later tick clicks 确定, recording it in Tag. A window still open on a tick
                        // after that is cancelled.
                        if (existing.Enabled && !existing.Checked) { existing.Checked = true; continue; }
                        f.Tag = f.Tag == null ? "确定" : "取消";
                        f.Controls.OfType<System.Windows.Forms.Button>().Single(b => b.Text == (string)f.Tag).PerformClick();
                    }
                };
                closer.Start();
                user.Start();

                // In doc, the existing 表格 view becomes active. In other, the new one does.
                Assert.Equal(Result.Succeeded, TestHost.Run(new TableTools.Command.CmdViewSelection(), doc, out message));
                Assert.Equal(table.Id, doc.ActiveView.Id);
                Assert.Equal(Result.Succeeded, TestHost.Run(new TableTools.Command.CmdViewSelection(), other, out message));
                Assert.Equal("表格", other.ActiveView.Name);
            }
            File.Delete(saved);
        }

        [Fact]
        public void ExcelHead_RowsAboveTheFirstBlankRowMakeTheHeadWithMergedCellsAndCommentKeys()
        {
            // Sets up the head. 编号 is merged down A1:A2 and 洞口尺寸 across B1:C1, with 宽 and 高 below
            // it. Row 3 is blank and the body starts at row 4. The print area ends at row 30.
            string file = Path.Combine(Path.GetTempPath(), "TableTools_" + Path.GetRandomFileName() + ".xlsx");
            using (XLWorkbook book = new XLWorkbook())
            {
                IXLWorksheet sheet = book.Worksheets.Add("门窗表");
                sheet.Cell(1, 1).Value = "编号";
                sheet.Range(1, 1, 2, 1).Merge();
                sheet.Cell(1, 2).Value = "洞口尺寸";
                sheet.Range(1, 2, 1, 3).Merge();
                sheet.Cell(2, 2).Value = "宽";
                // The comment on 宽 becomes that cell's key.
                sheet.Cell(2, 2).CreateComment().AddText("宽度");
                sheet.Cell(2, 3).Value = "高";
                sheet.Cell(4, 1).Value = "M1021";
                sheet.PageSetup.PrintAreas.Add("A1:C30");
                book.SaveAs(file);
            }
            ExcelTableAnalyser analyser = new ExcelTableAnalyser();
            TableHead head = null;

            Assert.True(analyser.Init(file));
            analyser.ReadDoc(file, 0, ref head);

            Assert.Equal(TableHead._Tag_HeadType.HT_EXCEL, head.HeadType);
            // Rows 1 and 2 lie above the first blank row, giving a two-row head. The print area
            // gives three columns.
            Assert.Equal(2, head.RowSize);
            Assert.Equal(3, head.ColumnSize);
            Assert.Equal(new[] { "编号", "洞口尺寸", "宽", "高" }, head.TableHeadInfos.Select(c => c.Value));
            // Indices are zero-based: 洞口尺寸 spans columns 1 and 2, and 编号 spans rows 0 and 1.
            Assert.Equal(new[] { 1, 2 }, head.TableHeadInfos[1].ColIndex);
            Assert.Equal(new[] { 0, 1 }, head.TableHeadInfos[0].RowIndex);
            // The effective row keeps the lowest cell of each column. 编号 spans both rows, and 洞口尺寸
            // gives way to 宽 and 高.
            Assert.Equal(new[] { "编号", "宽", "高" }, head.GetEffectiveRow().Select(c => c.Value));
            Assert.Equal("宽度", head.TableHeadInfos[2].Key.KeyName);
            // The body's end row, 30, is the last row of the print area A1:C30.
            Assert.Equal(3, head.TableSourceInfo.BadyStartRowNumber);
            Assert.Equal(30, head.TableSourceInfo.BadyEndRowNumber);
            analyser.Close();
            File.Delete(file);
        }

        [Fact]
        public void ExcelHeadImport_AFileThatIsNoBookOrASheetThatCannotBeReadCanOnlyBeCancelled()
        {
            // The text file is not a workbook. The book's print area names whole columns and so
            // gives no last row.
            string text = Path.Combine(Path.GetTempPath(), "TableTools_" + Path.GetRandomFileName() + ".txt");
            File.WriteAllText(text, "序号,编号");
            // A print area of whole columns names no last row.
            string book = Path.Combine(Path.GetTempPath(), "TableTools_" + Path.GetRandomFileName() + ".xlsx");
            using (XLWorkbook workbook = new XLWorkbook())
            {
                IXLWorksheet sheet = workbook.Worksheets.Add("门窗表");
                sheet.Cell(1, 1).Value = "编号";
                sheet.Cell(3, 1).Value = "M1021";
                sheet.PageSetup.PrintAreas.Add("A:C");
                workbook.SaveAs(book);
            }

            foreach (string file in new[] { text, book })
            {
                // In both cases pressing 确定 must leave the dialog result short of OK.
                using (ImportExcelTableHeadForm form = new ImportExcelTableHeadForm(file, new List<string> { "序号", "编号" }, "宋体", 3.5, 0.7))
                {
                    form.Show();
                    form.Controls.OfType<System.Windows.Forms.Button>().Single(b => b.Text == "确定").PerformClick();
                    Assert.NotEqual(System.Windows.Forms.DialogResult.OK, form.DialogResult);
                    form.Close();
                }
                File.Delete(file);
            }
        }
    }
}
