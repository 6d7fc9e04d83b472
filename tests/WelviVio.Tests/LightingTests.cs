/*
 * Drives the lighting calculation through the code its dialogs run. It uses a 40 m² office
 * (Office) and a freshly loaded model of level 1F (Model), so no test sees another's changes.
 * DlgIllCalData.Calculate fills an IllCalData with use factor, lamp count, illuminance, power
 * density and their checks. SelectionTagUtility moves such data between the level page's rows and
 * the model's room tags. The Word report, the project-wide check, tag creation and the room type
 * manager each read or write those results, and some leave them in static members
 * (CaculateCount.Results, BuidingTypeClass) that are read after the call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DocumentFormat.OpenXml.Packaging;
using SolneRio.DataManager;
using WelviVio.Revit.MEP.Calculator;
using WelviVio.Revit.MEP.Electric.Calculator;
using WelviVio.Revit.MEP.Electric.Calculator.Command;
using Xunit;
using Forms = System.Windows.Forms;

namespace WelviVio.Tests
{
    /// <summary>
    /// 015's lighting calculation. CmdIllCalculate, CmdCreateRoomTag, CmdRoomTypeManager and
    /// CmdLightSourceLibrary open a modal window first, so their jobs run from the code behind it: the
    /// level page's calculation (its 计算 button), the tag write-back (on closing), the room tags'
    /// 创建标记, the room type's OK.
    /// CmdCaculateCheck opens a modeless window and runs through its external event.
    /// </summary>
    public class LightingTests
    {
        /// <summary>The ceiling lamp of the electric family library (its use-factor table is by RCR).</summary>
        private static readonly Guid CeilingLamp = new Guid("218eb125-bc54-554f-8d63-f65ee83747e7");

        /// <summary>
        /// Cavity height is 3 - 0.75 = 2.25 m, which with area 40 and perimeter 26 gives the RCR of
        /// 3.66 used below. Each lamp carries two 2600 lm sources of 28 W plus 4 W of ballast, so
        /// one lamp draws 60 W.
        /// </summary>
        private static IllCalData Office()
        {
            IllCalData data = new IllCalData();
            data.roomData.RoomArea = 40;
            data.roomData.RoomPerimeter = 26;
            data.roomData.WallPerimeter = 26;
            data.roomData.RoomHeight = 3;
            data.roomData.InstallHeight = 3;
            data.roomData.WorkHeight = 0.75;
            data.lampData.GUID = CeilingLamp;
            data.lampData.MaintenanceFactor = 0.8;
            data.lampData.BallastPower = 4;
            data.lightSourceData.Number = 2;
            data.lightSourceData.LuminousFlux = 2600;
            data.lightSourceData.Power = 28;
            return data;
        }

        /// <summary>A plan of level 1F with three rooms, two with their lighting tags: 10 calculated, 11 not.</summary>
        private static Document Model()
        {
            // The file is found beside the test assembly, and each call loads a new document, so
            // tag writes in one test do not reach another.
            return ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(LightingTests).Assembly.Location), "Models", "Lighting.model.xml"));
        }

        [Fact]
        public void IllCalculate_LevelPageCalculatesUseFactorLampsIlluminanceAndPowerDensity()
        {
            // The page is built from the host application alone; no main dialog or level tab is
            // created for this calculation.
            DlgIllCalData page = new DlgIllCalData(TestHost.Open(Model()));
            IllCalData data = Office();

            Assert.True(page.Calculate(data));

            // RCR = 2.5 × 26 × 2.25 / 40 = 3.66; ceiling 70, wall 50, floor 22 (table's 20):
            // between RCR 3 (0.65) and 4 (0.58).
            Assert.Equal(0.604, data.lampData.UseFactor, 3);
            // One lamp gives 2 × 2600 × 0.604 × 0.8 / 40 ≈ 62.8 lx, so five lamps give about 314
            // lx.
            Assert.Equal(5, data.calResultData.LampNumber);
            Assert.Equal(5 * 2 * 2600 * data.lampData.UseFactor * 0.8 / 40, data.calResultData.Lux, 6);
            // Ballast power counts per lamp, not per source: 5 × (2 × 28 + 4) / 40 = 7.5 W/m².
            Assert.Equal(5 * (2 * 28 + 4) / 40.0, data.calResultData.Lpd, 6);
            Assert.Equal(CheckedState.eMeet, data.calResultData.LuxChecked);
            Assert.Equal(CheckedState.eMeet, data.calResultData.LpdChecked);
            Assert.Equal(RoomCalState.eCaled, data.roomData.CalState);
        }

        [Fact]
        public void IllCalculate_PickedRoomTagsBecomeRowsOfTheLevelPage()
        {
            Document doc = Model();
            UIApplication uiApp = TestHost.Open(doc);
            DlgIllCalMain dlg = new DlgIllCalMain(uiApp);
            // The dialog is shown before its 1F tab page is looked up by tab key and by the page
            // control's name, and it is closed at the end.
            dlg.Show();
            DlgIllCalData page = (DlgIllCalData)dlg.tabLevels.TabPages["1F"].Controls["DlgIllCalData"];
            SelectionTagUtility utility = new SelectionTagUtility(uiApp);

            // Tag 10 is calculated and tag 11 is not. Each insert appends a row, numbers it from 1
            // and makes it current, so afterwards the current row is 1 and the active data is the
            // second entry.
            utility.InsertNewRow(page, (AnnotationSymbol)doc.GetElement(new ElementId(10)));
            utility.InsertNewRow(page, (AnnotationSymbol)doc.GetElement(new ElementId(11)));

            Assert.Equal(2, page.dgvRoomData.Rows.Count);
            Assert.Equal(1, page.dgvRoomData.CurrentRow.Index);
            Assert.Equal(new[] { 1, 2 }, page.illCalDataSet.listIllCalData.Select(d => d.roomData.RoomIndex));
            Assert.Equal(RoomCalState.eCaled, page.illCalDataSet.listIllCalData[0].roomData.CalState);
            Assert.Same(page.illCalDataSet.listIllCalData[1], page.illCalDataSet.activeIllCalData);
            dlg.Close();
        }

        [Fact]
        public void IllCalculate_LampNotInTheLibraryIsNotCalculated()
        {
            DlgIllCalData page = new DlgIllCalData(TestHost.Open(Model()));
            IllCalData data = Office();
            // A new GUID matches no family in the library, so Calculate fails with exactly one
            // error message and leaves the room's state at eDefault.
            data.lampData.GUID = Guid.NewGuid();

            Assert.False(page.Calculate(data));
            Assert.Equal("未找到选择的灯具族！", data.CalculateErrorInformation.Single());
            Assert.Equal(RoomCalState.eDefault, data.roomData.CalState);
        }

        [Fact]
        public void FindUseFactor_ByTableNameAndUnknownTable()
        {
            double useFactor = 0;
            RoomData room = Office().roomData;
            // The table name and the "2014" argument give the same 0.604 as the page's calculation
            // of this room.
            Assert.True(new FindUseFactor("吸顶灯", room, "2014").GetUseFactor(ref useFactor));
            Assert.Equal(0.604, useFactor, 3);

            // An unknown table name makes GetUseFactor return false and puts the failure into
            // ErrorDescription.
            FindUseFactor unknown = new FindUseFactor("无此表", room, "2014");
            Assert.False(unknown.GetUseFactor(ref useFactor));
            Assert.StartsWith("获取灯具利用系数失败", unknown.ErrorDescription);
        }

        [Fact]
        public void IllCalculate_ChecksAgainstTheStandard()
        {
            // One lamp here lights 2 × 3000 × 0.6 × 0.8 / 20 = 144 lx. Since 300 / 144 ≈ 2.08
            // rounds up to 3 lamps, the room is lit to 432 lx.
            RoomData room = new RoomData { RoomArea = 20, Lux = 300, Lpd = 11 };
            LampData lamp = new LampData { UseFactor = 0.6, MaintenanceFactor = 0.8, BallastPower = 4 };
            LightSourceData source = new LightSourceData { Number = 2, LuminousFlux = 3000, Power = 28 };

            IllCalculate byCount = new IllCalculate(room, lamp, source, IllCalType.eIllCal);
            byCount.Cal();
            Assert.Equal(3, byCount.ResultData.LampNumber);
            Assert.Equal(432, byCount.ResultData.Lux, 6);
            // Three lamps draw 3 × 60 / 20 = 9 W/m²; LpdEx equals that 9 times 300 / 432, which is
            // 6.25.
            Assert.Equal(6.25, byCount.ResultData.LpdEx, 6);

            // A given lamp count is checked as it is: one lamp lights 144 lx, below 300.
            IllCalculate check = new IllCalculate(room, lamp, source, IllCalType.eIllCheck, 1);
            check.Cal();
            Assert.Equal(CheckedState.eNoMeet, check.ResultData.LuxChecked);

            // Without a power-density standard the density always meets it.
            room.Lpd = 0;
            IllCalculate noStandard = new IllCalculate(room, lamp, source, IllCalType.eIllCal, 0);
            noStandard.Cal();
            Assert.Equal(CheckedState.eMeet, noStandard.ResultData.LpdChecked);
        }

        [Fact]
        public void IllCalculate_ClosingWritesTheCalculationToTheRoomTag()
        {
            Document doc = Model();
            AnnotationSymbol tag = (AnnotationSymbol)doc.GetElement(new ElementId(11));
            UIApplication uiApp = TestHost.Open(doc);
            IllCalData data = Office();
            // Tag 11 starts uncalculated, so each asserted parameter comes from this WriteTag and
            // not from the model file.
            new DlgIllCalData(uiApp).Calculate(data);
            data.roomData.RoomTagID = tag.Id;

            new SelectionTagUtility(uiApp).WriteTag(data);

            // The calculated state is stored on the tag as the integer 1, the check as the text
            // 满足, and the lamp GUID as its string form.
            Assert.Equal(1, tag.get_Parameter("房间计算状态").AsInteger());
            Assert.Equal(5, tag.get_Parameter("灯具套数").AsInteger());
            Assert.Equal(data.calResultData.Lux, tag.get_Parameter("照度").AsDouble(), 6);
            Assert.Equal("满足", tag.get_Parameter("照度校核").AsString());
            Assert.Equal(CeilingLamp.ToString(), tag.get_Parameter("灯具GUID").AsString());
        }

        [Fact]
        public void IllCalculate_WordReportHoldsEachCalculatedRoom()
        {
            // A folder unique to this run lets the single-.docx assertion below ignore files from
            // other runs; the environment variable names where the report writes.
            string folder = Path.Combine(Path.GetTempPath(), "LightingWord" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("WORD_STANDIN_FOLDER", folder);
            IllCalData data = Office();
            data.roomData.RoomName = "办公室";
            new DlgIllCalData(TestHost.Open(Model())).Calculate(data);
            IllCalData notCalculated = Office();
            notCalculated.roomData.RoomName = "走廊";

            // The report class is reached by reflection through its full name; its public field
            // takes the rooms, and Run writes the document.
            Type writeWord = typeof(IllCalData).Assembly.GetType("WelviVio.Revit.MEP.Calculator.WriteWord");
            object report = Activator.CreateInstance(writeWord);
            writeWord.GetField("IllCalDataSet").SetValue(report, new List<IllCalData> { data, notCalculated });
            writeWord.GetMethod("Run").Invoke(report, null);

            // Only the calculated office appears in the text; the uncalculated corridor's name is
            // absent.
            string file = Directory.GetFiles(folder, "*.docx").Single();
            using (WordprocessingDocument document = WordprocessingDocument.Open(file, false))
            {
                string text = document.MainDocumentPart.Document.Body.InnerText;
                Assert.Contains("房间名称:办公室", text);
                Assert.DoesNotContain("走廊", text);
                Assert.Contains("采用本灯具:5套", text);
                Assert.Contains("计算照度达到平均照度要求", text);
            }
        }

        [Fact]
        public void CaculateCheck_ListsTheProjectsRoomTagsWithTheirChecks()
        {
            Document doc = Model();
            UIApplication uiApp = TestHost.Open(doc);
            string message;
            // The command only opens its modeless window. The work is then done by
            // RequestHandler.Execute with the CurrentsProject request, as the window's external
            // event would do it.
            Assert.Equal(Result.Succeeded, TestHost.Run(new CmdCaculateCheck(), doc, out message));

            RequestHandler handler = new RequestHandler();
            handler.Request.Make(HYElectricCommon.RequestId.CurrentsProject);
            handler.Execute(uiApp);

            // There is one result per room tag of the model. Room 101's calculated tag meets the
            // standard with 314.00 lx, and the uncalculated tag gets an error log instead.
            Assert.Equal(2, CaculateCount.Results.Count);
            Assert.Equal(CheckedState.eMeet, CaculateCount.Results[0].LuxCaculate);
            Assert.Equal("314.00", CaculateCount.Results[0].ActualIllumi);
            Assert.Equal(101, CaculateCount.Results[0].RoomNum);
            Assert.Equal("房间未进行照度计算", CaculateCount.Results[1].ErrorLog);
        }

        /// <summary>
        /// CmdCreateRoomTag's dialog: the user adds 工作室 to the office keywords and presses 创建标记.
        /// Its OK reports in a message box, which a timer closes.
        /// </summary>
        [Fact]
        public void CreateRoomTag_OkTagsEachMatchedRoomWithItsValuesAndSavesTheKeywords()
        {
            // Deleting the user keyword file before and after means the dialog loads the default
            // keywords and the test leaves none behind; the saved edit is read back at the end.
            string userFile = Path.Combine(Path.Combine(Assist.AssistFunc.GetAppRootPath(), "UserWork"), "RoomKeyword.xml");
            File.Delete(userFile);
            Document doc = Model();
            try
            {
                using (DlgCreateRoomTag dialog = new DlgCreateRoomTag(new ExternalCommandData(TestHost.Open(doc))))
                using (Forms.Timer closer = new Forms.Timer { Interval = 100 })
                {
                    // btnSure_Click shows a modal message box whose message loop still runs this
                    // WinForms timer. Each tick closes any open box with that title, which lets
                    // the click return.
                    closer.Tick += (s, e) => { foreach (Forms.Form box in Forms.Application.OpenForms.Cast<Forms.Form>().Where(f => f.Text == "鸿业提示").ToList()) box.Close(); };
                    closer.Start();
                    // Load and the OK click are private handlers, so they are invoked by
                    // reflection with a null sender.
                    typeof(DlgCreateRoomTag).GetMethod("DlgCreateRoomTag_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
                    ((Forms.DataGridView)dialog.Controls["dgvRoomKeyInfo"]).Rows[0].Cells["KeyName"].Value = "办公室,办公,工作室";
                    typeof(DlgCreateRoomTag).GetMethod("btnSure_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { null, EventArgs.Empty });
                }

                // Rooms 101 and 102 keep their tags (rewritten, not yet calculated); 103 gets a new one.
                List<AnnotationSymbol> tags = doc.Elements.OfType<AnnotationSymbol>().ToList();
                // The two existing tags plus one new tag make three.
                Assert.Equal(3, tags.Count);
                // Rewriting tag 10 resets its calculated state to 0.
                Assert.Equal(0, doc.GetElement(new ElementId(10)).get_Parameter("房间计算状态").AsInteger());
                // Room 101's height is its space's, from its level up to a new space's limit 8 ft above
                // (2.438 m), and the mounting height, under 3 m, follows it.
                Assert.Equal(8 * 0.3048, doc.GetElement(new ElementId(10)).get_Parameter("房间高度").AsDouble(), 6);
                Assert.Equal(8 * 0.3048, doc.GetElement(new ElementId(10)).get_Parameter("安装高度").AsDouble(), 6);
                // The new tag is the one whose room ID is 5, which is room 103's.
                AnnotationSymbol placed = tags.Single(t => t.get_Parameter("房间ID").AsString() == "5");
                Assert.True(new XYZ(70, 20, 0).IsAlmostEqualTo(((LocationPoint)placed.Location).Point));
                Assert.Equal(2, placed.OwnerViewId.IntegerValue);
                // The tag stores its own element id as text.
                Assert.Equal(placed.Id.ToString(), placed.get_Parameter("房间照明标记ID").AsString());
                Assert.Equal("工作室", placed.get_Parameter("房间名称").AsString());
                Assert.Equal("103", placed.get_Parameter("房间编号").AsString());
                Assert.Equal(20, placed.get_Parameter("房间面积").AsDouble(), 6);
                Assert.Equal(300, placed.get_Parameter("标准照度").AsDouble(), 6);
                Assert.Equal(11, placed.get_Parameter("标准功率密度").AsDouble(), 6);
                Assert.Equal(20, placed.get_Parameter("窗反射系数").AsDouble(), 6);
                // The spaces made to read the rooms' heights are gone again.
                Assert.Empty(doc.Elements.OfType<Autodesk.Revit.DB.Mechanical.Space>());
                // The edited keyword row is saved and loads back as the first room type.
                Assert.Equal("办公室,办公,工作室", new XmlInfo().LoadRoomTypeData()[0].KeyName);
            }
            finally
            {
                File.Delete(userFile);
            }
        }

        [Fact]
        public void RoomTypeManager_OkTakesTheStandardsRow()
        {
            // SelectType fills static fields of BuidingTypeClass, which outlast the disposed
            // dialog, so they are asserted after the using block; row "2" holds the high-grade
            // office.
            using (CaculatRoomTypeManage dlg = new CaculatRoomTypeManage(""))
            {
                Assert.True(dlg.SelectType("2"));
            }
            Assert.Equal("办公建筑", BuidingTypeClass.BuidingType);
            Assert.Equal("高档办公室", BuidingTypeClass.DataList1.Place);
            Assert.Equal("500", BuidingTypeClass.DataList1.Illuminancestandard);
            // An unknown row id gives false.
            Assert.False(BuidingTypeClass.GetDataToCreateRoom("99"));
        }
    }
}
