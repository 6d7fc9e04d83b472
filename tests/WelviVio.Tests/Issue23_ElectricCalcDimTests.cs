using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CalriFen.Calculate;
using DocumentFormat.OpenXml.Packaging;
using SolneRio.DataManager;
using WelviVio.LIB;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 022, the lighting calculation and the electrical dimensions. The calculation's command
    /// opens its modal main dialog first, so its jobs run from what the dialog's buttons run: the
    /// command's space picking behind the pick buttons, the dialog's lamp, calculation and report.
    /// </summary>
    public class Issue23_ElectricCalcDimTests
    {
        private const double Metre = 1000 / 304.8;

        private static Document Plan()
        {
            Document doc = new Document();
            Level level = (Level)doc.AddElement(new Level { Name = "1F" });
            level.AddParameter("HOST_ID_PARAM", StorageType.ElementId, level.Id, BuiltInParameter.HOST_ID_PARAM);
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "1F", GenLevel = level });
            return doc;
        }

        /// <summary>A room of walls 200 mm thick, width by depth metres, 3 m high, as a space with its parameters.</summary>
        private static Space AddSpace(Document doc, double width, double depth, string number, bool bounded = true)
        {
            Level level = doc.Elements.OfType<Level>().First();
            WallType wallType = (WallType)doc.AddElement(new WallType { Name = "200" });
            wallType.AddParameter("WALL_ATTR_WIDTH_PARAM", StorageType.Double, 200 / 304.8, BuiltInParameter.WALL_ATTR_WIDTH_PARAM);
            XYZ[] corners = { XYZ.Zero, new XYZ(width * Metre, 0, 0), new XYZ(width * Metre, depth * Metre, 0), new XYZ(0, depth * Metre, 0) };
            Space space = new Space { Name = "办公室 " + number, Number = number, Area = width * depth * Metre * Metre, LevelId = level.Id };
            space.Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_MEPSpaces);
            space.Location = new LocationPoint(new XYZ(width * Metre / 2, depth * Metre / 2, 0));
            space.AddParameter("ROOM_NUMBER", StorageType.String, number, BuiltInParameter.ROOM_NUMBER);
            space.AddParameter("ROOM_NAME", StorageType.String, "办公室", BuiltInParameter.ROOM_NAME);
            space.AddParameter("ROOM_LIGHTING_CALC_WORKPLANE", StorageType.Double, 0.0, BuiltInParameter.ROOM_LIGHTING_CALC_WORKPLANE);
            space.AddParameter("ROOM_LIGHT_WALL_OUTLET_REFLECTANCE", StorageType.Double, 0.5, BuiltInParameter.ROOM_LIGHT_WALL_OUTLET_REFLECTANCE);
            space.AddParameter("ROOM_LIGHT_CEILING_REFLECTANCE", StorageType.Double, 0.7, BuiltInParameter.ROOM_LIGHT_CEILING_REFLECTANCE);
            space.AddParameter("ROOM_LIGHT_FLOOR_REFLECTANCE", StorageType.Double, 0.2, BuiltInParameter.ROOM_LIGHT_FLOOR_REFLECTANCE);
            space.AddParameter("ROOM_UPPER_LEVEL", StorageType.Double, 3 * Metre, BuiltInParameter.ROOM_UPPER_LEVEL);
            space.AddParameter("ROOM_LOWER_LEVEL", StorageType.Double, 0.0, BuiltInParameter.ROOM_LOWER_LEVEL);
            space.AddParameter("照度", StorageType.Double, 300.0);
            doc.AddElement(space);
            if (bounded)
            {
                BoundarySegment[] loop = new BoundarySegment[4];
                for (int i = 0; i < 4; i++)
                {
                    Wall wall = new Wall { Location = new LocationCurve(Line.CreateBound(corners[i], corners[(i + 1) % 4])), LevelId = level.Id };
                    wall.TypeId = wallType.Id;
                    doc.AddElement(wall);
                    wall.AddParameter("HOST_ID_PARAM", StorageType.ElementId, wall.Id, BuiltInParameter.HOST_ID_PARAM);
                    loop[i] = new BoundarySegment(wall, Line.CreateBound(corners[i], corners[(i + 1) % 4]));
                }
                space.BoundaryLoops.Add(loop);
            }
            return space;
        }

        /// <summary>A 1.5 m by 1.8 m window in the middle of the space's first wall.</summary>
        private static void AddWindow(Document doc, Space space)
        {
            Wall wall = (Wall)space.BoundaryLoops[0][0].Element;
            FamilySymbol type = (FamilySymbol)doc.AddElement(new FamilySymbol { Name = "C1518" });
            type.AddParameter("WINDOW_WIDTH", StorageType.Double, 1.5 * Metre, BuiltInParameter.WINDOW_WIDTH);
            type.AddParameter("WINDOW_HEIGHT", StorageType.Double, 1.8 * Metre, BuiltInParameter.WINDOW_HEIGHT);
            Curve line = ((LocationCurve)wall.Location).Curve;
            FamilyInstance window = new FamilyInstance { HostId = wall.Id, Location = new LocationPoint(line.Evaluate(0.5, true)) };
            window.TypeId = type.Id;
            window.Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Windows);
            window.AddParameter("FAMILY_LEVEL_PARAM", StorageType.ElementId, space.LevelId, BuiltInParameter.FAMILY_LEVEL_PARAM);
            doc.AddElement(window);
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>The command as HYCommandManual sets it up, with its main dialog made and not shown.</summary>
        private static CmdIllCalculate Command(Document doc, out DlgIllCalMain dlg)
        {
            UIApplication uiApp = TestHost.Open(doc);
            CmdIllCalculate cmd = new CmdIllCalculate();
            Type manual = typeof(Assist.HYCommandManual);
            manual.GetField("m_uiApp", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cmd, uiApp);
            manual.GetField("m_uiDoc", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cmd, uiApp.ActiveUIDocument);
            manual.GetField("m_doc", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cmd, doc);
            dlg = new DlgIllCalMain(uiApp);
            typeof(CmdIllCalculate).GetField("m_dlgIllCal", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cmd, dlg);
            return cmd;
        }

        /// <summary>Picks one space as the "单个选取" button's round does and adds it as a row.</summary>
        private static DGVRowData PickSpace(CmdIllCalculate cmd, DlgIllCalMain dlg, Space space)
        {
            Selection.Picks.Clear();
            Selection.Picks.Enqueue(space.Id);
            Space picked = (Space)Call(cmd, "SelectRoom");
            Call(cmd, "AddSpaceToDlg", picked);
            return dlg.m_illCalData.activeDGVRowData;
        }

        private static double UseFactor(DGVRowData row)
        {
            object find = Activator.CreateInstance(typeof(DGVRowData).Assembly.GetType("CalriFen.Calculate.FindUseFactor"), row);
            return (double)Call(find, "GetUseFactor");
        }

        private static SqliteElectricDatabase Database()
        {
            return new SqliteElectricDatabase(Path.Combine(Product.DataLocation, "IlluminanceCal.db3"));
        }

        [Fact]
        public void CmdIllCalculate_PickedSpaceBecomesARowWithItsSizeReflectancesAndWindows()
        {
            Document doc = Plan();
            Space space = AddSpace(doc, 4, 5, "101");
            AddWindow(doc, space);
            CmdIllCalculate cmd = Command(doc, out DlgIllCalMain dlg);

            DGVRowData row = PickSpace(cmd, dlg, space);

            Assert.Same(space, row.room);
            Assert.Equal(101, row.nFJBH);
            Assert.Equal(20.0, row.dFJMJ, 2);
            Assert.Equal(3.0, row.dFJGD, 3);
            Assert.Equal(3.0, row.dAZGD, 3);
            Assert.Equal(18.0, row.dPerimeter, 3);
            Assert.Equal(18.0, row.dWallPerimeter, 3);
            Assert.Equal(2.7, row.dCMJ, 2);
            Assert.Equal(70, row.dDPFSXS.dValue, 6);
            Assert.Equal(50, row.dSBFSXS.dValue, 6);
            Assert.Equal(20, row.dDMFSXS.dValue, 6);
            Assert.Equal(300, row.dPJZD);
            Assert.Single(dlg.m_illCalData.arDGVData);
        }

        [Fact]
        public void CmdIllCalculate_AllSpacesTakesOnlyBoundedSpaces_AndACancelledPickAddsNothing()
        {
            Document doc = Plan();
            Space bounded = AddSpace(doc, 4, 5, "101");
            AddSpace(doc, 3, 3, "102", bounded: false);
            CmdIllCalculate cmd = Command(doc, out DlgIllCalMain dlg);

            var all = (System.Collections.Generic.List<Space>)Call(cmd, "SelectAllSpaces");
            Selection.Picks.Clear();

            Assert.Equal(new[] { bounded }, all);
            Assert.Null(Call(cmd, "SelectRoom"));
            Assert.Null(Call(cmd, "SelectSpaces"));
        }

        [Fact]
        public void Calculation_CountsLampsForTheRequiredIlluminanceAndChecksLayoutAndPower()
        {
            Document doc = Plan();
            Space space = AddSpace(doc, 10, 10, "201");
            CmdIllCalculate cmd = Command(doc, out DlgIllCalMain dlg);
            DGVRowData row = PickSpace(cmd, dlg, space);

            Assert.True(dlg.SetLamp(row, "FAC-228"));
            Assert.True(dlg.Calculate());

            // RCR = 2.5 × 40 m × 3 m / 100 m² = 3 with reflectances 70/50/20: the table's 0.67.
            Assert.Equal(0.67, row.djcsData.dLYXS, 6);
            // N = 300 × 100 / (2 × 2600 × 0.67 × 0.8) = 10.8, so 11 lamps, 3 columns of 4 rows.
            Assert.Equal(11, row.layoutData.nDJNum);
            Assert.Equal(3, row.layoutData.nColNum);
            Assert.Equal(4, row.layoutData.nRowNum);
            Assert.Equal(11 * 5200 * 0.67 * 0.8 / 100, row.calResultData.dZDZ, 6);
            Assert.Equal(11 * (2 * 4.0 + 28) / 100, row.calResultData.dGLMD, 6);
            Assert.Equal(row.calResultData.dGLMD * 300 / row.calResultData.dZDZ, row.calResultData.dHSGLMD, 6);
            // Spacing over mounting height: 10 m / 4 rows / 3 m and 10 m / 3 columns / 3 m.
            Assert.Equal(10.0 / 4 / 3, row.calResultData.dAA, 6);
            Assert.Equal(10.0 / 3 / 3, row.calResultData.dBB, 6);
        }

        [Fact]
        public void UseFactor_InterpolatesBetweenTableRows_AndIsZeroForAnUnknownLamp()
        {
            DGVRowData row = new DGVRowData { dFJMJ = 100, dPerimeter = 40, dWallPerimeter = 40, dFJGD = 3.5, dAZGD = 3.5, dGZMGD = 0 };
            row.dDPFSXS.dValue = 70;
            row.dSBFSXS.dValue = 50;
            row.dXBFSXS.dValue = 50;
            row.dDMFSXS.dValue = 20;
            row.djcsData.sDJXH = "FAC-228";

            // RCR 3.5 lies half way between the table's 0.67 (RCR 3) and 0.62 (RCR 4).
            Assert.Equal(0.645, UseFactor(row), 6);

            row.djcsData.sDJXH = "none";
            Assert.Equal(0, UseFactor(row));
        }

        [Fact]
        public void Calculation_FailsWithoutALampOrARoomArea()
        {
            Document doc = Plan();
            CmdIllCalculate cmd = Command(doc, out DlgIllCalMain dlg);
            dlg.InsertNewRow();
            Assert.False(dlg.Calculate());
            Assert.False(dlg.SetLamp(dlg.m_illCalData.activeDGVRowData, "none"));
            Assert.True(dlg.SetLamp(dlg.m_illCalData.activeDGVRowData, "DL-118"));
            Assert.False(dlg.Calculate());
        }

        [Fact]
        public void WordReport_WritesEachRoomsSectionsIntoADocument()
        {
            string folder = Path.Combine(Path.GetTempPath(), "Issue23Word" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("WORD_STANDIN_FOLDER", folder);
            try
            {
                Document doc = Plan();
                CmdIllCalculate cmd = Command(doc, out DlgIllCalMain dlg);
                DGVRowData row = PickSpace(cmd, dlg, AddSpace(doc, 10, 10, "201"));
                dlg.SetLamp(row, "FAC-228");
                dlg.CalculateAll();

                Call(dlg, "WriteReport");

                string file = Directory.GetFiles(folder, "*.docx").Single();
                using (WordprocessingDocument word = WordprocessingDocument.Open(file, false))
                {
                    string text = word.MainDocumentPart.Document.Body.InnerText;
                    Assert.Contains("1.1 房间信息:", text);
                    Assert.Contains("房间编号:201", text);
                    Assert.Contains("灯具型号:FAC-228", text);
                    Assert.Contains("= 11套", text);
                    Assert.Contains("计算照度达到平均照度要求", text);
                    Assert.Contains("灯具布置合理", text);
                    Assert.Contains("满足功率密度要求", text);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("WORD_STANDIN_FOLDER", null);
            }
        }

        [Fact]
        public void ColumnModify_OkKeepsTheTickedValues_AndTheMainDialogAppliesThemToARow()
        {
            using (DlgColumnModify modify = new DlgColumnModify(Database()))
            {
                // The reflectance lists come from the database, their first entries already chosen.
                Assert.Equal(70, modify.m_MultiData.dDPFSXS.dValue);
                Assert.Equal(20, modify.m_MultiData.dDMFSXS.dValue);
                Call(modify, "btnOk_Click", null, EventArgs.Empty);
                Assert.Equal(System.Windows.Forms.DialogResult.OK, modify.DialogResult);

                DGVRowData row = new DGVRowData { dFJMJ = 20, sFJMC = "会议室" };
                DlgIllCalMain.ApplyModify(modify.m_MultiData, row);
                Assert.Equal(2.0, row.dGZMGD);
                Assert.Equal(300, row.dPJZD);
                Assert.Equal(11, row.dYQGLMD);
                Assert.Equal(70, row.dDPFSXS.dValue);
                Assert.Equal(20, row.dFJMJ);
                Assert.Equal("会议室", row.sFJMC);
            }
        }

        [Fact]
        public void SelIllAndPower_TakesTheStandardsIlluminanceAndPowerDensity()
        {
            using (DlgSelIllAndPower dlg = new DlgSelIllAndPower(Database()))
            {
                Assert.True(dlg.SelectRow(1));
                Assert.Equal("高档办公室", dlg.m_IllAndPowerData.sCSLX);
                Assert.Equal(500, dlg.m_IllAndPowerData.dZDBZ);
                Assert.Equal(18, dlg.m_IllAndPowerData.dXXZ);
                Assert.False(dlg.SelectRow(99));
            }
        }

        [Fact]
        public void UseFactorTable_ShowsTheLampsTable_AndOkSavesEditedAndAddedCells()
        {
            string copy = Path.Combine(Path.GetTempPath(), "Issue23" + Guid.NewGuid().ToString("N") + ".db3");
            File.Copy(Path.Combine(Product.DataLocation, "IlluminanceCal.db3"), copy);
            SqliteElectricDatabase db = new SqliteElectricDatabase(copy);
            Document doc = Plan();
            Command(doc, out DlgIllCalMain main);
            using (DlgLYXS dlg = new DlgLYXS(db, main.GetLampId("FAC-228")))
            {
                Call(dlg, "DlgLYXS_Load", null, EventArgs.Empty);
                Assert.Equal(5, dlg.fgList.Count);
                Assert.Equal(11, dlg.rCR_RIList.Count);
                Assert.Equal("0.67", dlg.dataGridView.Rows[3].Cells["70\n50\n20"].Value);

                dlg.dataGridView.Rows[3].Cells["70\n50\n20"].Value = "0.66";
                Assert.True(new DlgAddRef(dlg).AddGroup(80, 50, 20));
                Assert.True(new DlgAddRI_RCR(dlg).AddRCR_RI(12));
                dlg.dataGridView.Rows[11].Cells["80\n50\n20"].Value = "0.30";
                Call(dlg, "button1_Click", null, EventArgs.Empty);
            }

            Assert.Equal(0.66, Convert.ToDouble(db.ExecQuery("select [UtilizationFactor] from [LYXS] where [LuminaireID]='1' and [CeiRef]=70 and [WallRef]=50 and [GroundRef]=20 and [RCR_RI]=3").Rows[0][0]));
            Assert.Equal(0.30, Convert.ToDouble(db.ExecQuery("select [UtilizationFactor] from [LYXS] where [LuminaireID]='1' and [CeiRef]=80 and [RCR_RI]=12").Rows[0][0]));
            Assert.Equal(-1, main.GetLampId("none"));
        }
    }
}
