/*
 * Runs the material-statistics export path on an empty plan. The statistics window lists the Excel
 * programs, and its OK yields a program id. The table interface turns that id into attribute
 * combinations. The template that the program names in the settings XML is then read with the
 * Excel analyser to check its head. The id "2" links all three steps, and the window is disposed
 * before the later steps, which use only the returned values and the shipped files.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CalriFen.MaterialStatistics;
using TableTools.Analyser;
using TableTools.DataDefine;
using SolneRio.DataManager;
using WelviVio.LIB;
using Xunit;
using Forms = System.Windows.Forms;

namespace WelviVio.Tests
{
    /// <summary>
    /// 022's CmdExportExcel: its window lists the Excel programs; the export of the chosen one fills
    /// a copy of the template that the program names (the copy's name is asked in a save dialog).
    /// </summary>
    public class ExcelExportTests
    {
        [Fact]
        public void ExportExcel_WindowTakesTheShippedExcelProgramWhoseTemplateIsItsHead()
        {
            Document doc = new Document();
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "1F", GenLevel = (Level)doc.AddElement(new Level { Name = "1F" }) });
            ExternalCommandData cmdData = new ExternalCommandData(TestHost.Open(doc));

            // The window is built for the automatic-export template type; its list holds the one
            // Excel program.
            using (MaterialsStatisticsForm form = new MaterialsStatisticsForm(cmdData, MaterialProgramInfos._Tag_TemplateType.AutoExport, true))
            {
                Assert.Equal(new[] { "电气材料表(Excel)" }, form.lbProgramList.Items.Cast<string>());
                // Showing the form makes its buttons selectable, which Button.PerformClick needs
                // before it raises Click.
                form.Show();
                form.Controls.OfType<Forms.Button>().Single(b => b.Text == "确定").PerformClick();
                // OK stores the chosen program's id as a string.
                Assert.Equal("2", form.ProgramIdIndex);
            }

            System.Collections.Generic.List<CombinationOfAttributes> attributes = new System.Collections.Generic.List<CombinationOfAttributes>();
            // The attribute list and the filters go in by ref; the call fills the attribute list
            // with the program's categories.
            System.Collections.Generic.List<MaterialProgramInfos.FilterType> filters = null;
            string message = "";
            Assert.True(TableTools.TableInterface.GetStatisticsDetailsWithMaterialTable(SubjectType.Electric, cmdData, "电气材料表(Excel)", "2", ref attributes, ref filters, ref message));
            // The program yields two categories, in this order: wires, then cable trays.
            Assert.Equal(new[] { "导线", "桥架" }, attributes.Select(a => a.CategoryName));

            // The template that the program names ships beside it, with the program's head and body rows.
            XElement source = XElement.Load(Path.Combine(Product.DataLocation, "ElectricalData", "ElectricMaterialTableSetting.xml")).Elements("Program")
                .Single(p => (string)p.Element("BasicInfos").Attribute("Id") == "2").Descendants("SourceInfo").Single();
            // The Name attribute is a file name within the ElectricalData folder, so it is joined
            // to that folder.
            string template = Path.Combine(Product.DataLocation, "ElectricalData", (string)source.Attribute("Name"));
            ExcelTableAnalyser analyser = new ExcelTableAnalyser();
            TableHead head = null;
            // Init must succeed before ReadDoc. Sheet 0 is read into head, and Close then releases
            // the file.
            Assert.True(analyser.Init(template));
            analyser.ReadDoc(template, 0, ref head);
            analyser.Close();
            Assert.Equal(TableHead._Tag_HeadType.HT_EXCEL, head.HeadType);
            Assert.Equal(new[] { "序号", "规格", "数量", "单位", "备注" }, head.GetEffectiveRow().Select(c => c.Value));
            // The XML's body end row, an attribute spelled as it stands, must equal what the
            // analyser records for the template.
            Assert.Equal((int)source.Attribute("BadyEndRowNumber"), head.TableSourceInfo.BadyEndRowNumber);
        }
    }
}
