/*
 * Exercises the duct and pipe system type dialog, its classification helpers and the HVAC material
 * count. The dialog tests use a model from SystemTypes.model.xml, while the count test builds its
 * document in code. Each test gets its own copy of the settings XML: the constructor copies it and
 * points the static SystemTypeManageForm.path at it, and Dispose deletes it. A test may therefore
 * rewrite the file without touching the copied original. Open builds and shows the dialog, and
 * AddType fills and confirms the new-type window against that dialog's grid and list. Transactions
 * are started before the dialog opens and committed after its OK, then the types and the saved
 * file are read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using TableTools;
using TableTools.DataDefine;
using WelviVio.HVAC;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>Part 010: duct and pipe system type management (the dialog that ClassDuctSystemTypeManage opens).</summary>
    public class SystemTypesTests : IDisposable
    {
        /// <summary>
        /// The GUID gives each instance its own file, since xUnit creates a new class instance for
        /// every test.
        /// </summary>
        private readonly string m_settings = Path.Combine(Path.GetTempPath(), "systemtypes-" + Guid.NewGuid() + ".xml");

        public SystemTypesTests()
        {
            // File.Copy without overwrite throws if the target exists; the GUID name keeps that
            // from happening.
            File.Copy(Path.Combine(WelviVio.LIB.Product.DataLocation, "User", "HYPipingSystemTypeSetInfo.xml"), m_settings);
            // path is static, so every dialog created until the next constructor runs reads and
            // writes this test's copy.
            SystemTypeManageForm.path = m_settings;
        }

        /// <summary>
        /// Runs after every test, including those that rewrote the file.
        /// </summary>
        public void Dispose() { File.Delete(m_settings); }

        /// <summary>The model made for the job: the cold water pipe type, the supply air duct type and one line pattern.</summary>
        private static Document Model()
        {
            return ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(SystemTypesTests).Assembly.Location), "Models", "SystemTypes.model.xml"));
        }

        /// <summary>Opens the dialog on the document's types as the command does, inside the command's open transaction.</summary>
        private static SystemTypeManageForm Open(Document doc)
        {
            ClassDuctSystemTypeManage cmd = new ClassDuctSystemTypeManage();
            // The pipe and duct type lists come from the command's own getters. The final 风系统
            // argument is why the first test finds the pipe row hidden.
            SystemTypeManageForm form = new SystemTypeManageForm(cmd.Get_PipingSystemType(doc), cmd.Get_MechanicalSystemType(doc), doc, TestHost.Open(doc), "风系统");
            // Show returns at once, unlike ShowDialog, so the test can drive the controls while
            // the form stays open; the form is not disposed here.
            form.Show();
            return form;
        }

        /// <summary>What the new-type window's OK runs, for the management dialog's grid.</summary>
        private static void AddType(Document doc, SystemTypeManageForm form, string name, string abbreviation, string classification, System.Drawing.Color color, string linePattern, string lineWeight)
        {
            ClassDuctSystemTypeManage cmd = new ClassDuctSystemTypeManage();
            // The new-type window is given the management dialog's grid and listBoxSystemManage to
            // write into. It offers only the Dash pattern and is opened for 空调风系统.
            SystemSetUpdateForm add = new SystemSetUpdateForm(doc, new List<LinePatternElement> { LinePatternElement.GetLinePatternElementByName(doc, "Dash") }, Grid(form),
                cmd.Get_PipingSystemType(doc), cmd.Get_MechanicalSystemType(doc), (ListBox)form.Controls["listBoxSystemManage"], "空调风系统");
            add.Show();
            add.Controls["textBoxName"].Text = name;
            add.Controls["textBoxAbb"].Text = abbreviation;
            ((ComboBox)add.Controls["comboBoxClassification"]).SelectedItem = classification;
            // The colour is given by setting the button's BackColor directly rather than through a
            // colour dialog.
            add.Controls["buttonColor"].BackColor = color;
            ((ComboBox)add.Controls["comboBoxLinePattern"]).SelectedItem = linePattern;
            ((ComboBox)add.Controls["comboBoxLineWeight"]).SelectedItem = lineWeight;
            // The second test counts the rows this adds before the management dialog's OK and
            // checks the resulting types after it.
            Click(add, "buttonOK");
        }

        /// <summary>
        /// Controls[name] searches only the form's direct children, so these controls must sit on
        /// the form itself. A missing one gives null and fails at the cast or the call.
        /// </summary>
        private static DataGridView Grid(Form form) { return (DataGridView)form.Controls["dataGridView1"]; }

        private static void Click(Form form, string button) { ((Button)form.Controls[button]).PerformClick(); }

        [Fact]
        public void SystemTypeManage_OkWritesTheGridToTheTypesAndTheSettings()
        {
            Document doc = Model();
            PipingSystemType pipe = doc.Elements.OfType<PipingSystemType>().Single();
            // Single also asserts the model holds exactly one type of each kind.
            MechanicalSystemType duct = doc.Elements.OfType<MechanicalSystemType>().Single();
            using (Transaction t = new Transaction(doc, "系统类型管理"))
            {
                t.Start();
                SystemTypeManageForm form = Open(doc);
                DataGridView grid = Grid(form);
                // Empty abbreviations are filled on load; the duct filter hides the pipe row.
                Assert.Equal("JYLS", grid.Rows[0].Cells[1].Value);
                Assert.Equal("SF", grid.Rows[1].Cells[1].Value);
                Assert.False(grid.Rows[0].Visible);
                Assert.True(grid.Rows[1].Visible);
                // Column 3 holds the line pattern and column 4 the line weight, both as strings.
                grid.Rows[1].Cells[3].Value = "Dash";
                grid.Rows[1].Cells[4].Value = "3";
                // OK writes both rows: the hidden pipe row as well as the edited duct row.
                Click(form, "buttonOK");
                t.Commit();
            }
            // The grid's string 3 becomes the integer weight, and Dash is resolved to its
            // LinePatternElement id.
            Assert.Equal(3, duct.LineWeight);
            Assert.Equal(LinePatternElement.GetLinePatternElementByName(doc, "Dash").Id, duct.LinePatternId);
            Assert.Equal(5, pipe.LineWeight);
            // The abbreviation filled in on load reaches the pipe type even though its row was
            // hidden.
            Assert.Equal("JYLS", pipe.get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM).AsString());
            string saved = File.ReadAllText(m_settings);
            // Contains matches text exactly, so the attributes must be written in this order:
            // name, abbreviation, classification, colour as three numbers, pattern and weight.
            Assert.Contains("pipingSystemType=\"送风\" PipingSystemTypeAbb=\"SF\" PipeSystemType=\"SupplyAir\" color=\"0 0 0\" linePattern=\"Dash\" lineWeight=\"3\"", saved);
            Assert.Contains("pipingSystemType=\"家用冷水\" PipingSystemTypeAbb=\"JYLS\"", saved);
        }

        [Fact]
        public void SystemTypeManage_NewRowsBecomeDuctOrPipeTypesByTheirClassification()
        {
            Document doc = Model();
            using (Transaction t = new Transaction(doc, "系统类型管理"))
            {
                t.Start();
                SystemTypeManageForm form = Open(doc);
                AddType(doc, form, "送风2", "SF2", "送风", System.Drawing.Color.Red, "无", "无");
                // One row with a duct classification and one with a pipe classification; each must
                // become the matching kind of type.
                AddType(doc, form, "热水2", "RS2", "家用热水", System.Drawing.Color.Blue, "Dash", "2");
                // The two rows from the model plus the two added give four, all present before OK.
                Assert.Equal(4, Grid(form).Rows.Count);
                Click(form, "buttonOK");
                t.Commit();
            }
            MechanicalSystemType duct = doc.Elements.OfType<MechanicalSystemType>().Single(m => m.Name == "送风2");
            Assert.Equal(MEPSystemClassification.SupplyAir, duct.SystemClassification);
            Assert.Equal("SF2", duct.get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM).AsString());
            // The red 255 comes from Color.Red passed to AddType.
            Assert.Equal(255, duct.LineColor.Red);
            PipingSystemType pipe = doc.Elements.OfType<PipingSystemType>().Single(p => p.Name == "热水2");
            // 家用热水 maps to DomesticHotWater.
            Assert.Equal(MEPSystemClassification.DomesticHotWater, pipe.SystemClassification);
            Assert.Equal(2, pipe.LineWeight);
        }

        [Fact]
        public void SystemTypeManage_DeleteRemovesTheSelectedTypeFromDocumentAndGrid()
        {
            // Inserts a style 样式1 before the root's closing tag. It has an entry for 送风 under
            // 空调风系统 and empty entries for the other four groups.
            File.WriteAllText(m_settings, File.ReadAllText(m_settings).Replace("</systemTypeManage>",
                "<styleNode name=\"样式1\"><System name=\"空调风系统\"><add pipingSystemType=\"送风\" PipingSystemTypeAbb=\"SF1\" PipeSystemType=\"SupplyAir\" color=\"0 255 0\" linePattern=\"Dash\" lineWeight=\"7\" /></System>"
                + "<System name=\"空调水系统\" /><System name=\"消防系统\" /><System name=\"给排水系统\" /><System name=\"采暖系统\" /></styleNode></systemTypeManage>"));
            Document doc = Model();
            using (Transaction t = new Transaction(doc, "系统类型管理"))
            {
                t.Start();
                SystemTypeManageForm form = Open(doc);
                DataGridView grid = Grid(form);
                // The user leaves the cell that the grid opened for editing, and picks the pipe row.
                grid.CancelEdit();
                ((ListBox)form.Controls["listBoxSystemManage"]).SelectedItem = "所有专业分类";
                grid.ClearSelection();
                grid.Rows[0].Selected = true;
                Click(form, "buttonDelete");
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal("送风", grid.Rows[0].Cells[0].Value);
                // Choosing a style afterwards does not bring the deleted type back.
                ((ListBox)form.Controls["listBox1"]).SelectedItem = "样式1";
                // The style's entries change existing rows only; the deleted type gets no row
                // back.
                Assert.Equal(new object[] { "送风" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                Click(form, "buttonOK");
                t.Commit();
            }
            // After commit the document holds no pipe type, and the duct type is left.
            Assert.Empty(doc.Elements.OfType<PipingSystemType>());
            MechanicalSystemType duct = doc.Elements.OfType<MechanicalSystemType>().Single();
            Assert.Equal("送风", duct.Name);
            // SF1 comes from the style chosen before OK.
            Assert.Equal("SF1", duct.get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM).AsString());
        }

        [Fact]
        public void Styles_ChoosingAStyleOverlaysItsEntriesAndOkKeepsEveryStyle()
        {
            // Same 样式1 as in the delete test.
            File.WriteAllText(m_settings, File.ReadAllText(m_settings).Replace("</systemTypeManage>",
                "<styleNode name=\"样式1\"><System name=\"空调风系统\"><add pipingSystemType=\"送风\" PipingSystemTypeAbb=\"SF1\" PipeSystemType=\"SupplyAir\" color=\"0 255 0\" linePattern=\"Dash\" lineWeight=\"7\" /></System>"
                + "<System name=\"空调水系统\" /><System name=\"消防系统\" /><System name=\"给排水系统\" /><System name=\"采暖系统\" /></styleNode></systemTypeManage>"));
            Document doc = Model();
            MechanicalSystemType duct = doc.Elements.OfType<MechanicalSystemType>().Single();
            using (Transaction t = new Transaction(doc, "系统类型管理"))
            {
                t.Start();
                SystemTypeManageForm form = Open(doc);
                ((ListBox)form.Controls["listBox1"]).SelectedItem = "样式1";
                // Row 1 is the duct row; choosing 样式1 replaced its abbreviation and weight with
                // the style's SF1 and 7.
                Assert.Equal("SF1", Grid(form).Rows[1].Cells[1].Value);
                Assert.Equal("7", Grid(form).Rows[1].Cells[4].Value);
                Click(form, "buttonOK");
                t.Commit();
            }
            Assert.Equal(7, duct.LineWeight);
            // The style's colour "0 255 0" gives green 255.
            Assert.Equal(255, duct.LineColor.Green);
            Assert.Equal("SF1", duct.get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM).AsString());
            // OK rewrites the settings file but keeps the style node.
            Assert.Contains("<styleNode name=\"样式1\">", File.ReadAllText(m_settings));
        }

        [Fact]
        public void Classification_NamesTranslateBothWaysAndGroupByDiscipline()
        {
            Assert.Equal("循环供水", AssistSystemType.GetPipeSystemTypeCH("SupplyHydronic"));
            // The two lookups are inverses for this pair.
            Assert.Equal("SupplyHydronic", AssistSystemType.GetPipeSystemTypeUS("循环供水"));
            // 自定义 passed in comes back as is.
            Assert.Equal("自定义", AssistSystemType.GetDuctSystemTypeCH("自定义"));
            // ExhaustAir's Chinese name counts as a duct or pipe system; 循环供水 does not.
            Assert.True(AssistSystemType.IsDuctOrPipeSystem(AssistSystemType.GetDuctSystemTypeCH("ExhaustAir")));
            Assert.False(AssistSystemType.IsDuctOrPipeSystem("循环供水"));
            // An unknown name gives UndefinedSystemClassification rather than throwing.
            Assert.Equal(MEPSystemClassification.UndefinedSystemClassification, AssistSystemType.GetMEPSystemClassificationByName("Nothing"));
            Assert.Equal("空调水系统", AssistSystemType.accordPiingSystemTypeNameGetSystemClass(new PipingSystemType { SystemClassification = MEPSystemClassification.Vent }));
            // OtherAir matches no group and yields the empty string.
            Assert.Equal("", AssistSystemType.accordMechanicalSystemTypeNameGetSystemClass(new MechanicalSystemType { SystemClassification = MEPSystemClassification.OtherAir }));
        }

        /// <summary>
        /// 024's HVAC statistics: what its window's OK runs (the shipped HVAC program), then the count
        /// behind it: the duct and the pipe of the levels, each in metres under its size, and the fan coil by the piece.
        /// </summary>
        [Fact]
        public void HVACMaterialsStatistics_CountsTheDuctAndThePipeInMetresBySizeAndTheFanCoilByThePiece()
        {
            // One level at 0, a duct 10 ft long and a pipe 20 ft long, built in code.
            Document doc = new Document();
            Level level = (Level)doc.AddElement(new Level { Name = "1F", Elevation = 0 });
            MEPCurve duct = new Duct { Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_DuctCurves), Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(10, 0, 0))) };
            MEPCurve pipe = new Pipe { Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_PipeCurves), Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(20, 0, 0))) };
            foreach (var curve in new[] { Tuple.Create(duct, "630x320"), Tuple.Create(pipe, "DN50") })
            {
                doc.AddElement(curve.Item1);
                curve.Item1.AddParameter("RBS_START_LEVEL_PARAM", StorageType.ElementId, level.Id, BuiltInParameter.RBS_START_LEVEL_PARAM);
                // Each curve gets the start level and the calculated size parameters, the size
                // being 630x320 for the duct and DN50 for the pipe.
                curve.Item1.AddParameter("RBS_CALCULATED_SIZE", StorageType.String, curve.Item2, BuiltInParameter.RBS_CALCULATED_SIZE);
            }
            Autodesk.Revit.UI.ExternalCommandData cmdData = new Autodesk.Revit.UI.ExternalCommandData(TestHost.Open(doc));
            // The library's fan coil: two air and two water connectors, none electrical.
            WelviVio.DataModel.HVACDataReader reader = new WelviVio.DataModel.HVACDataReader(doc);
            // Loads FP-68 from the single 风机盘管 family the reader lists; Single throws if there are
            // none or several.
            FamilySymbol fanCoil = reader.FamilyLoad(reader.GetFamilyAllInfoList("风机盘管").Single(), "FP-68", doc);
            using (Transaction t = new Transaction(doc, "fan coil"))
            {
                t.Start();
                doc.Create.NewFamilyInstance(new XYZ(5, 5, 9), fanCoil, level, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                t.Commit();
            }
            string programName, programId;
            // The window is never shown. btnOK_Click is invoked with null sender and arguments,
            // and the chosen program is read from selectName and ProgramIdIndex.
            using (CalriFen.MaterialStatistics.MaterialsStatisticsForm form = new CalriFen.MaterialStatistics.MaterialsStatisticsForm(cmdData, MaterialProgramInfos._Tag_TemplateType._Tag_Revit, false))
            {
                form.GetType().GetMethod("btnOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, null });
                programName = form.selectName;
                programId = form.ProgramIdIndex;
            }

            List<CombinationOfAttributes> attributes = new List<CombinationOfAttributes>();
            List<MaterialProgramInfos.FilterType> filters = null;
            string message = "";
            // Fills attributes and filters for the chosen program; filters starts null and message
            // empty, all passed by ref.
            TableInterface.GetStatisticsDetailsWithMaterialTable(SolneRio.DataManager.SubjectType.HVAC, cmdData, programName, programId, ref attributes, ref filters, ref message);
            StatisticsItems statistics = new StatisticsItems(cmdData);
            List<CalriFen.MaterialStatistics.ElementDate> found = new List<CalriFen.MaterialStatistics.ElementDate>();
            foreach (CombinationOfAttributes combination in attributes)
            {
                // Every category named by the program adds its elements to the one list found.
                statistics.StatisticsItemsMethod(doc, combination.CategoryName, ref found);
            }
            // MaterialTableStatistics is private and turns the collected elements into table rows
            // under the program's filters.
            ImportMaterialTableInfos table = (ImportMaterialTableInfos)typeof(StatisticsItems).GetMethod("MaterialTableStatistics", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(statistics, new object[] { attributes, found, filters });
            CalriFen.MaterialStatistics.StatisticsRange.Min = double.MinValue;
            CalriFen.MaterialStatistics.StatisticsRange.Max = double.MaxValue;

            Assert.Equal("暖通材料表", programName);
            // 10 ft is 3.048 m, shown as 3.05, and 20 ft is 6.096 m, shown as 6.1. Each row is
            // checked as category, size, quantity and unit joined by spaces.
            Assert.Equal(new[] { "风管 630x320 3.05 米", "水管 DN50 6.1 米" },
                table.TableData.Take(2).Select(row => string.Join(" ", new[] { row.Category }.Concat(new[] { "尺寸", StatisticsItems._EQUIPMENTNUM, StatisticsItems.UINTATTRIBUTE }.Select(cell => row.Row[row.FindCellByCellName(cell)].CellValue)))));
            ImportTableRow coil = table.TableData.Last();
            // The fan coil is the last row, checked as one piece without a size.
            Assert.Equal("风机盘管 1 个", string.Join(" ", new[] { coil.Category }.Concat(new[] { StatisticsItems._EQUIPMENTNUM, StatisticsItems.UINTATTRIBUTE }.Select(cell => coil.Row[coil.FindCellByCellName(cell)].CellValue))));
        }
    }
}
