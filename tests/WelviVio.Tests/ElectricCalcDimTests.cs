/*
 * Tests the lighting calculation, its dialogs and database, and the electrical tagging commands.
 * Plan() and AddSpace build a level, a plan and rectangular spaces walled in feet from metre
 * sizes. Command() fills the command base's private fields and hands it an unshown main dialog.
 * PickSpace queues one id in the static Selection.Picks, runs SelectRoom and AddSpaceToDlg, and
 * reads the dialog's active row. Each pick clears the queue first, because the queue is shared by
 * every command. The tagging tests either load a model file and run a command through TestHost.Run
 * with queued ids and points, or call private steps by reflection inside transactions.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Electrical;
using CalriFen.Calculate;
using CalriFen.Dimension;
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
    public class ElectricCalcDimTests
    {
        /// <summary>
        /// Metre holds feet per metre (1000 / 304.8 ≈ 3.2808), because the document's lengths are
        /// in feet: 4 m becomes about 13.12 ft.
        /// </summary>
        private const double Metre = 1000 / 304.8;

        private static Document Plan()
        {
            Document doc = new Document();
            Level level = (Level)doc.AddElement(new Level { Name = "1F" });
            // The level's HOST_ID_PARAM holds its own id.
            level.AddParameter("HOST_ID_PARAM", StorageType.ElementId, level.Id, BuiltInParameter.HOST_ID_PARAM);
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "1F", GenLevel = level });
            return doc;
        }

        /// <summary>A room of walls 200 mm thick, width by depth metres, 3 m high, as a space with its parameters.</summary>
        private static Space AddSpace(Document doc, double width, double depth, string number, bool bounded = true)
        {
            Level level = doc.Elements.OfType<Level>().First();
            WallType wallType = (WallType)doc.AddElement(new WallType { Name = "200" });
            // The wall width is 200 mm in feet, 200 / 304.8 ≈ 0.656 ft.
            wallType.AddParameter("WALL_ATTR_WIDTH_PARAM", StorageType.Double, 200 / 304.8, BuiltInParameter.WALL_ATTR_WIDTH_PARAM);
            // The corners run anticlockwise from the origin, so the first edge lies along +X.
            // AddWindow and the column test both rely on this.
            XYZ[] corners = { XYZ.Zero, new XYZ(width * Metre, 0, 0), new XYZ(width * Metre, depth * Metre, 0), new XYZ(0, depth * Metre, 0) };
            // The area is stored in square feet. For 4 by 5 m that is 20 × 10.7639 ≈ 215.28, which
            // the picked row reads back as 20 m².
            Space space = new Space { Name = "办公室 " + number, Number = number, Area = width * depth * Metre * Metre, LevelId = level.Id };
            space.Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_MEPSpaces);
            space.Location = new LocationPoint(new XYZ(width * Metre / 2, depth * Metre / 2, 0));
            space.AddParameter("ROOM_NUMBER", StorageType.String, number, BuiltInParameter.ROOM_NUMBER);
            space.AddParameter("ROOM_NAME", StorageType.String, "办公室", BuiltInParameter.ROOM_NAME);
            // The reflectances are fractions. A picked row holds them as percentages: ceiling 0.7
            // becomes dDPFSXS 70, wall 0.5 becomes dSBFSXS 50, and floor 0.2 becomes dDMFSXS 20.
            space.AddParameter("ROOM_LIGHTING_CALC_WORKPLANE", StorageType.Double, 0.0, BuiltInParameter.ROOM_LIGHTING_CALC_WORKPLANE);
            space.AddParameter("ROOM_LIGHT_WALL_OUTLET_REFLECTANCE", StorageType.Double, 0.5, BuiltInParameter.ROOM_LIGHT_WALL_OUTLET_REFLECTANCE);
            space.AddParameter("ROOM_LIGHT_CEILING_REFLECTANCE", StorageType.Double, 0.7, BuiltInParameter.ROOM_LIGHT_CEILING_REFLECTANCE);
            space.AddParameter("ROOM_LIGHT_FLOOR_REFLECTANCE", StorageType.Double, 0.2, BuiltInParameter.ROOM_LIGHT_FLOOR_REFLECTANCE);
            space.AddParameter("ROOM_UPPER_LEVEL", StorageType.ElementId, level.Id, BuiltInParameter.ROOM_UPPER_LEVEL);
            // A 3 m upper offset from the space's own level gives the row's dFJGD and dAZGD of
            // 3.0.
            space.AddParameter("ROOM_UPPER_OFFSET", StorageType.Double, 3 * Metre, BuiltInParameter.ROOM_UPPER_OFFSET);
            space.AddParameter("ROOM_LOWER_LEVEL", StorageType.Double, 0.0, BuiltInParameter.ROOM_LOWER_LEVEL);
            space.AddParameter("照度", StorageType.Double, 300.0);
            doc.AddElement(space);
            // Unbounded spaces get no boundary loop, and the "all spaces" selection is expected to
            // skip them.
            if (bounded)
            {
                BoundarySegment[] loop = new BoundarySegment[4];
                for (int i = 0; i < 4; i++)
                {
                    // The modulo closes the loop: the fourth wall runs from the last corner back
                    // to the origin.
                    Wall wall = new Wall { Location = new LocationCurve(Line.CreateBound(corners[i], corners[(i + 1) % 4])), LevelId = level.Id };
                    wall.TypeId = wallType.Id;
                    doc.AddElement(wall);
                    // HOST_ID_PARAM is added after the wall is in the document, and it holds the
                    // wall's own id.
                    wall.AddParameter("HOST_ID_PARAM", StorageType.ElementId, wall.Id, BuiltInParameter.HOST_ID_PARAM);
                    loop[i] = new BoundarySegment(wall, Line.CreateBound(corners[i], corners[(i + 1) % 4]));
                }
                // One loop of four wall segments, so the perimeter of a 4 by 5 m space is 2 × (4 +
                // 5) = 18 m.
                space.BoundaryLoops.Add(loop);
            }
            return space;
        }

        /// <summary>A 1.5 m by 1.8 m window in the middle of the space's first wall.</summary>
        private static void AddWindow(Document doc, Space space)
        {
            // The first segment's wall is the edge along +X from the origin.
            Wall wall = (Wall)space.BoundaryLoops[0][0].Element;
            FamilySymbol type = (FamilySymbol)doc.AddElement(new FamilySymbol { Name = "C1518" });
            type.AddParameter("WINDOW_WIDTH", StorageType.Double, 1.5 * Metre, BuiltInParameter.WINDOW_WIDTH);
            type.AddParameter("WINDOW_HEIGHT", StorageType.Double, 1.8 * Metre, BuiltInParameter.WINDOW_HEIGHT);
            Curve line = ((LocationCurve)wall.Location).Curve;
            // Evaluate with a normalised parameter of 0.5 puts the window at the wall's midpoint.
            // Its 1.5 × 1.8 m opening gives the row's dCMJ of 2.7 m².
            FamilyInstance window = new FamilyInstance { HostId = wall.Id, Location = new LocationPoint(line.Evaluate(0.5, true)) };
            window.TypeId = type.Id;
            window.Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Windows);
            window.AddParameter("FAMILY_LEVEL_PARAM", StorageType.ElementId, space.LevelId, BuiltInParameter.FAMILY_LEVEL_PARAM);
            doc.AddElement(window);
        }

        private static object Call(object target, string method, params object[] args)
        {
            // Lookup is by name alone, so this fails on overloaded methods. Unlike the other test
            // class's Call, it accepts null arguments.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>The command as HYCommandManual sets it up, with its main dialog made and not shown.</summary>
        private static CmdIllCalculate Command(Document doc, out DlgIllCalMain dlg)
        {
            UIApplication uiApp = TestHost.Open(doc);
            CmdIllCalculate cmd = new CmdIllCalculate();
            Type manual = typeof(Assist.HYCommandManual);
            // These are the fields the base class fills when the command runs. The pick methods
            // are called directly, so they are set here.
            manual.GetField("m_uiApp", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cmd, uiApp);
            manual.GetField("m_uiDoc", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cmd, uiApp.ActiveUIDocument);
            manual.GetField("m_doc", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cmd, doc);
            dlg = new DlgIllCalMain(uiApp);
            // The dialog is given to the command before any pick, because AddSpaceToDlg writes its
            // row into this dialog's data.
            typeof(CmdIllCalculate).GetField("m_dlgIllCal", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cmd, dlg);
            return cmd;
        }

        /// <summary>Picks one space as the "单个选取" button's round does and adds it as a row.</summary>
        private static DGVRowData PickSpace(CmdIllCalculate cmd, DlgIllCalMain dlg, Space space)
        {
            // The queue is static, so it is cleared to keep ids left by an earlier call from being
            // taken by this pick.
            Selection.Picks.Clear();
            Selection.Picks.Enqueue(space.Id);
            Space picked = (Space)Call(cmd, "SelectRoom");
            Call(cmd, "AddSpaceToDlg", picked);
            // AddSpaceToDlg leaves the new row as the active one, which is what is returned.
            return dlg.m_illCalData.activeDGVRowData;
        }

        private static double UseFactor(DGVRowData row)
        {
            // FindUseFactor is not public, so it is found by name in the calculation assembly and
            // built around the row.
            object find = Activator.CreateInstance(typeof(DGVRowData).Assembly.GetType("CalriFen.Calculate.FindUseFactor"), row);
            return (double)Call(find, "GetUseFactor");
        }

        private static SqliteElectricDatabase Database()
        {
            // This is the shipped database. The test that writes to a database works on a copy
            // instead.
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
            // Both perimeters are 18 m, because every boundary segment is a wall.
            Assert.Equal(18.0, row.dPerimeter, 3);
            Assert.Equal(18.0, row.dWallPerimeter, 3);
            Assert.Equal(2.7, row.dCMJ, 2);
            Assert.Equal(70, row.dDPFSXS.dValue, 6);
            Assert.Equal(50, row.dSBFSXS.dValue, 6);
            Assert.Equal(20, row.dDMFSXS.dValue, 6);
            Assert.Equal(300, row.dPJZD);
            // One pick adds exactly one row.
            Assert.Single(dlg.m_illCalData.arDGVData);
        }

        [Fact]
        public void CmdIllCalculate_AWallBrokenByAColumnAddsAllItsSegmentsToTheWallPerimeter()
        {
            Document doc = Plan();
            Space space = AddSpace(doc, 4, 5, "101");
            // A 400 mm column stands against the middle of the first wall, inside the space.
            XYZ[] p = { XYZ.Zero, new XYZ(1.8 * Metre, 0, 0), new XYZ(1.8 * Metre, 0.4 * Metre, 0), new XYZ(2.2 * Metre, 0.4 * Metre, 0), new XYZ(2.2 * Metre, 0, 0), new XYZ(4 * Metre, 0, 0) };
            Element wall = space.BoundaryLoops[0][0].Element, column = doc.AddElement(new FamilyInstance());
            // Segments 0 and 4 (i % 4 == 0) stay on the wall and 1 to 3 go to the column. They
            // replace the first edge and keep the other three.
            space.BoundaryLoops[0] = Enumerable.Range(0, 5).Select(i => new BoundarySegment(i % 4 == 0 ? wall : column, Line.CreateBound(p[i], p[i + 1]))).Concat(space.BoundaryLoops[0].Skip(1)).ToList();
            CmdIllCalculate cmd = Command(doc, out DlgIllCalMain dlg);

            // Only wall segments count: 1.8 + 1.8 + 5 + 4 + 5 = 17.6 m. The column's 1.2 m of
            // boundary is left out.
            Assert.Equal(17.6, PickSpace(cmd, dlg, space).dWallPerimeter, 3);
        }

        [Fact]
        public void CmdIllCalculate_AllSpacesTakesOnlyBoundedSpaces_AndACancelledPickAddsNothing()
        {
            Document doc = Plan();
            Space bounded = AddSpace(doc, 4, 5, "101");
            AddSpace(doc, 3, 3, "102", bounded: false);
            CmdIllCalculate cmd = Command(doc, out DlgIllCalMain dlg);

            var all = (System.Collections.Generic.List<Space>)Call(cmd, "SelectAllSpaces");
            // With the queue empty, the following picks find nothing and behave as cancelled,
            // returning null.
            Selection.Picks.Clear();

            Assert.Equal(new[] { bounded }, all);
            Assert.Null(Call(cmd, "SelectRoom"));
            Assert.Null(Call(cmd, "SelectSpaces"));
        }

        /// <summary>选取全部 on a model file whose spaces are bounded by their corners, inside 200 mm walls.</summary>
        [Fact]
        public void CmdIllCalculate_AllSpacesOfAModelFileComeWithTheirWallsAndWindows()
        {
            Document doc = ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(ElectricCalcDimTests).Assembly.Location), "Models", "Plan.model.xml"));
            CmdIllCalculate cmd = Command(doc, out DlgIllCalMain dlg);

            // Each space is added in turn, and the active row is collected after each addition.
            DGVRowData[] rows = ((System.Collections.Generic.List<Space>)Call(cmd, "SelectAllSpaces")).Select(space =>
            {
                Call(cmd, "AddSpaceToDlg", space);
                return dlg.m_illCalData.activeDGVRowData;
            }).ToArray();
            Assert.Equal(new[] { 101, 102 }, rows.Select(r => r.nFJBH));
            // Four sides of 19.34 ft, 23.58 m, all along walls; the 1.5 m by 1.8 m window opens into 101 only.
            Assert.All(rows, r => Assert.Equal(new[] { 23.584, 23.584 }, new[] { r.dPerimeter, r.dWallPerimeter }.Select(v => Math.Round(v, 3))));
            Assert.Equal(new[] { 2.7, 0 }, rows.Select(r => r.dCMJ));
        }

        [Fact]
        public void Calculation_CountsLampsForTheRequiredIlluminanceAndChecksLayoutAndPower()
        {
            Document doc = Plan();
            Space space = AddSpace(doc, 10, 10, "201");
            CmdIllCalculate cmd = Command(doc, out DlgIllCalMain dlg);
            PickSpace(cmd, dlg, space);

            // The window shown again after the pick: its row chosen, the lamp set and 计算 pressed.
            dlg.Show();
            var buttons = dlg.Controls.OfType<System.Windows.Forms.FlowLayoutPanel>().Single();
            // Choosing the lamp and then pressing "设置灯具" applies it to the chosen row before "计算"
            // runs the calculation.
            buttons.Controls.OfType<System.Windows.Forms.ComboBox>().Single().SelectedItem = "FAC-228";
            buttons.Controls.OfType<System.Windows.Forms.Button>().Single(b => b.Text == "设置灯具").PerformClick();
            buttons.Controls.OfType<System.Windows.Forms.Button>().Single(b => b.Text == "计算").PerformClick();
            // The exit button has to fit inside the button panel, which checks that the panel's
            // layout does not clip it.
            Assert.True(buttons.Controls.OfType<System.Windows.Forms.Button>().Single(b => b.Text == "退出").Bottom <= buttons.Height);
            // The dialog is closed before the row data is read.
            dlg.Close();
            DGVRowData row = dlg.m_illCalData.arDGVData.Single();

            // RCR = 2.5 × 40 m × 3 m / 100 m² = 3 with reflectances 70/50/20: the table's 0.67.
            Assert.Equal(0.67, row.djcsData.dLYXS, 6);
            // N = 300 × 100 / (2 × 2600 × 0.67 × 0.8) = 10.8, so 11 lamps, 3 columns of 4 rows.
            Assert.Equal(11, row.layoutData.nDJNum);
            Assert.Equal(3, row.layoutData.nColNum);
            Assert.Equal(4, row.layoutData.nRowNum);
            // Calculated illuminance is 11 × 5200 × 0.67 × 0.8 / 100 ≈ 306.6 lx, above the
            // required 300.
            Assert.Equal(11 * 5200 * 0.67 * 0.8 / 100, row.calResultData.dZDZ, 6);
            // Power density is 11 × 36 W / 100 m² = 3.96 W/m².
            Assert.Equal(11 * (2 * 4.0 + 28) / 100, row.calResultData.dGLMD, 6);
            // The density is scaled to the required illuminance: 3.96 × 300 / 306.6 ≈ 3.87.
            Assert.Equal(row.calResultData.dGLMD * 300 / row.calResultData.dZDZ, row.calResultData.dHSGLMD, 6);
            // Spacing over mounting height: 10 m / 4 rows / 3 m and 10 m / 3 columns / 3 m.
            Assert.Equal(10.0 / 4 / 3, row.calResultData.dAA, 6);
            Assert.Equal(10.0 / 3 / 3, row.calResultData.dBB, 6);
        }

        [Fact]
        public void UseFactor_InterpolatesBetweenTableRows_AndIsZeroForAnUnknownLamp()
        {
            // The work plane is at 0, so the height is 3.5 m, and RCR = 2.5 × 40 × 3.5 / 100 =
            // 3.5.
            DGVRowData row = new DGVRowData { dFJMJ = 100, dPerimeter = 40, dWallPerimeter = 40, dFJGD = 3.5, dAZGD = 3.5, dGZMGD = 0 };
            row.dDPFSXS.dValue = 70;
            row.dSBFSXS.dValue = 50;
            row.dXBFSXS.dValue = 50;
            row.dDMFSXS.dValue = 20;
            row.djcsData.sDJXH = "FAC-228";

            // RCR 3.5 lies half way between the table's 0.67 (RCR 3) and 0.62 (RCR 4).
            Assert.Equal(0.645, UseFactor(row), 6);

            row.djcsData.sDJXH = "none";
            // A lamp the table does not hold gives a use factor of 0 rather than an error.
            Assert.Equal(0, UseFactor(row));
        }

        [Fact]
        public void Calculation_FailsWithoutALampOrARoomArea()
        {
            Document doc = Plan();
            CmdIllCalculate cmd = Command(doc, out DlgIllCalMain dlg);
            // A newly inserted row has neither area nor lamp, so the first Calculate fails.
            dlg.InsertNewRow();
            Assert.False(dlg.Calculate());
            // An unknown lamp name is refused. A known one is accepted, yet the calculation still
            // fails for want of area.
            Assert.False(dlg.SetLamp(dlg.m_illCalData.activeDGVRowData, "none"));
            Assert.True(dlg.SetLamp(dlg.m_illCalData.activeDGVRowData, "DL-118"));
            Assert.False(dlg.Calculate());
        }

        [Fact]
        public void WordReport_WritesEachRoomsSectionsIntoADocument()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ElectricCalcDimWord" + Guid.NewGuid().ToString("N"));
            // The variable names a fresh folder, and the report's .docx is then looked for there.
            Environment.SetEnvironmentVariable("WORD_STANDIN_FOLDER", folder);
            try
            {
                Document doc = Plan();
                CmdIllCalculate cmd = Command(doc, out DlgIllCalMain dlg);
                DGVRowData row = PickSpace(cmd, dlg, AddSpace(doc, 10, 10, "201"));
                dlg.SetLamp(row, "FAC-228");
                // Every row is calculated before the report, so the report holds the lamp count
                // and the three checks.
                dlg.CalculateAll();

                Call(dlg, "WriteReport");

                string file = Directory.GetFiles(folder, "*.docx").Single();
                using (WordprocessingDocument word = WordprocessingDocument.Open(file, false))
                {
                    string text = word.MainDocumentPart.Document.Body.InnerText;
                    Assert.Contains("1.1 房间信息:", text);
                    Assert.Contains("房间编号:201", text);
                    Assert.Contains("灯具型号:FAC-228", text);
                    // The 11 lamps match the count worked out for the same 10 by 10 m room in the
                    // calculation test.
                    Assert.Contains("= 11套", text);
                    Assert.Contains("计算照度达到平均照度要求", text);
                    Assert.Contains("灯具布置合理", text);
                    Assert.Contains("满足功率密度要求", text);
                }
            }
            finally
            {
                // The variable is cleared in finally, so no later test writes its report into this
                // folder.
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
                // The OK handler is called directly with a null sender, which the handler must
                // tolerate.
                Call(modify, "btnOk_Click", null, EventArgs.Empty);
                Assert.Equal(System.Windows.Forms.DialogResult.OK, modify.DialogResult);

                DGVRowData row = new DGVRowData { dFJMJ = 20, sFJMC = "会议室" };
                // ApplyModify copies the dialog's work plane, illuminance, power density and
                // reflectances onto the row, and keeps the row's own area and name.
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
                // Selecting an existing standard row copies its room type, illuminance and power
                // density into m_IllAndPowerData. An index past the table returns false.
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
            // The test edits a copy, so the saved cells never reach the shipped database.
            string copy = Path.Combine(Path.GetTempPath(), "ElectricCalcDim" + Guid.NewGuid().ToString("N") + ".db3");
            File.Copy(Path.Combine(Product.DataLocation, "IlluminanceCal.db3"), copy);
            SqliteElectricDatabase db = new SqliteElectricDatabase(copy);
            Document doc = Plan();
            // The main dialog is needed only to map lamp names to ids.
            Command(doc, out DlgIllCalMain main);
            using (DlgLYXS dlg = new DlgLYXS(db, main.GetLampId("FAC-228")))
            {
                Call(dlg, "DlgLYXS_Load", null, EventArgs.Empty);
                // Five reflectance groups become columns and eleven RCR values become rows.
                // Columns are named by ceiling, wall and floor reflectance joined with newlines.
                Assert.Equal(5, dlg.fgList.Count);
                Assert.Equal(11, dlg.rCR_RIList.Count);
                // Row 3 is RCR 3, which holds the 0.67 used by the calculation test.
                Assert.Equal("0.67", dlg.dataGridView.Rows[3].Cells["70\n50\n20"].Value);

                dlg.dataGridView.Rows[3].Cells["70\n50\n20"].Value = "0.66";
                Assert.True(new DlgAddRef(dlg).AddGroup(80, 50, 20));
                // Adding RCR 12 puts a twelfth row at index 11, which the next line fills in under
                // the newly added 80/50/20 column.
                Assert.True(new DlgAddRI_RCR(dlg).AddRCR_RI(12));
                dlg.dataGridView.Rows[11].Cells["80\n50\n20"].Value = "0.30";
                // button1_Click writes both the edited cell and the added cell to the database, as
                // the queries below read.
                Call(dlg, "button1_Click", null, EventArgs.Empty);
            }

            Assert.Equal(0.66, Convert.ToDouble(db.ExecQuery("select [UtilizationFactor] from [LYXS] where [LuminaireID]='1' and [CeiRef]=70 and [WallRef]=50 and [GroundRef]=20 and [RCR_RI]=3").Rows[0][0]));
            Assert.Equal(0.30, Convert.ToDouble(db.ExecQuery("select [UtilizationFactor] from [LYXS] where [LuminaireID]='1' and [CeiRef]=80 and [RCR_RI]=12").Rows[0][0]));
            // An unknown lamp name maps to -1.
            Assert.Equal(-1, main.GetLampId("none"));
        }

        /// <summary>The electrical plan the dimension jobs run on: two lamps, switches and sockets, a tray and a wire.</summary>
        private static Document ElectricModel()
        {
            return ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(ElectricCalcDimTests).Assembly.Location), "Models", "Electric.model.xml"));
        }

        private static FamilyInstance AddFixture(Document doc, BuiltInCategory category, XYZ point)
        {
            FamilyInstance fixture = new FamilyInstance { Location = new LocationPoint(point), Category = doc.Settings.Categories.get_Item(category) };
            doc.AddElement(fixture);
            return fixture;
        }

        private static Wire AddWire(Document doc, XYZ start, XYZ end)
        {
            Wire wire = new Wire { Location = new LocationCurve(Line.CreateBound(start, end)), Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Wire) };
            doc.AddElement(wire);
            return wire;
        }

        [Theory]
        [InlineData("CmdLampDim", 3, "灯具标记")]
        [InlineData("CmdSwitchDim", 5, "开关标记")]
        [InlineData("CmdSocketDim", 7, "插座标记")]
        [InlineData("CmdFixturesSwitchDim", 7, "开关标记")]
        public void EquipmentDimCommands_TagEachPickedDeviceWithTheirTagFamilyAtThePickedPoint(string command, int firstDevice, string tagFamily)
        {
            Document doc = ElectricModel();
            // Device ids come from the model file, and each command picks the device and the one
            // with the next id.
            Element device = doc.GetElement(new ElementId(firstDevice));
            Element other = doc.GetElement(new ElementId(firstDevice + 1));
            // The command is built from its name in the Dimension namespace, so one theory covers
            // all four commands.
            IExternalCommand cmd = (IExternalCommand)Activator.CreateInstance(typeof(CmdEquipmentDim).Assembly.GetType("CalriFen.Dimension." + command));

            // The queued picks alternate between a device id and a tag point, and there is one
            // pair per device.
            Result result = TestHost.Run(cmd, doc, out string message, device.Id, new XYZ(12, 11, 0), other.Id, new XYZ(22, 11, 0));

            Assert.Equal(Result.Succeeded, result);
            IndependentTag[] tags = doc.Elements.OfType<IndependentTag>().ToArray();
            // Tags come out in pick order, each on its device, with the head at the picked point.
            Assert.Equal(new[] { device.Id, other.Id }, tags.Select(t => t.TaggedLocalElementId));
            Assert.True(new XYZ(12, 11, 0).IsAlmostEqualTo(tags[0].TagHeadPosition));
            FamilySymbol type = (FamilySymbol)doc.GetElement(tags[0].GetTypeId());
            Assert.EndsWith(tagFamily, type.Family.Name);
            // The tag type's "标记类别" text equals the expected tag kind, and its family name ends
            // with it.
            Assert.Equal(tagFamily, type.get_Parameter("标记类别").AsString());
        }

        [Fact]
        public void CmdEquipmentDim_OnItsOwnHasNoTagTypeAndFails_AndAnUnfitPickEndsTagging()
        {
            Document doc = Plan();
            FamilyInstance lamp = AddFixture(doc, BuiltInCategory.OST_LightingFixtures, XYZ.Zero);
            // The base command has no tag type of its own, so it fails even with a lamp picked.
            Assert.Equal(Result.Failed, TestHost.Run(new CmdEquipmentDim(), doc, out string message, lamp.Id, XYZ.Zero));

            FamilyInstance socket = AddFixture(doc, BuiltInCategory.OST_ElectricalFixtures, XYZ.Zero);
            // A socket picked by the lamp command ends the round without a tag and without failing
            // it.
            Assert.Equal(Result.Succeeded, TestHost.Run(new CmdLampDim(), doc, out message, socket.Id, XYZ.Zero));
            Assert.Empty(doc.Elements.OfType<IndependentTag>());
        }

        [Fact]
        public void ElementTags_FindsAnElementsTagsOfTheGivenKindsInTheActiveView()
        {
            Document doc = Plan();
            FamilyInstance lamp = AddFixture(doc, BuiltInCategory.OST_LightingFixtures, XYZ.Zero);
            FamilySymbol lampTag = (FamilySymbol)doc.AddElement(new FamilySymbol { Name = "灯具" });
            lampTag.AddParameter("标记类别", StorageType.String, "灯具标记");
            FamilySymbol otherTag = (FamilySymbol)doc.AddElement(new FamilySymbol { Name = "其他" });
            otherTag.AddParameter("标记类别", StorageType.String, "其他标记");
            IndependentTag[] tags = new IndependentTag[2];
            using (Transaction t = new Transaction(doc, "tags"))
            {
                t.Start();
                tags[0] = doc.Create.NewTag(doc.ActiveView, lamp, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, XYZ.Zero);
                tags[0].ChangeTypeId(lampTag.Id);
                tags[1] = doc.Create.NewTag(doc.ActiveView, lamp, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, XYZ.Zero);
                tags[1].ChangeTypeId(otherTag.Id);
                foreach (IndependentTag tag in tags)
                {
                    // Both tags get the lighting-fixture tag category, so only the "标记类别" text
                    // tells them apart.
                    tag.Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_LightingFixtureTags);
                }
                t.Commit();
            }

            // A non-empty list keeps only tags whose type's "标记类别" is in it. An empty list keeps
            // every tag of the category, and another category finds none.
            Assert.Equal(new Element[] { tags[0] }, DimensionUtil.ElementTags(doc, lamp, BuiltInCategory.OST_LightingFixtureTags, new System.Collections.Generic.List<string> { "灯具标记" }));
            Assert.Equal(tags, DimensionUtil.ElementTags(doc, lamp, BuiltInCategory.OST_LightingFixtureTags, new System.Collections.Generic.List<string>()));
            Assert.Empty(DimensionUtil.ElementTags(doc, lamp, BuiltInCategory.OST_WireTags, new System.Collections.Generic.List<string>()));
        }

        [Fact]
        public void CmdSpaceTagInsert_TagsTheSelectedSpacesOnce()
        {
            Document doc = Plan();
            Space first = AddSpace(doc, 4, 5, "101");
            Space second = AddSpace(doc, 3, 3, "102");
            UIApplication uiApp = TestHost.Open(doc);
            using (DlgSpaceTagInsert dlg = new DlgSpaceTagInsert(uiApp))
            {
                CmdSpaceTagInsert cmd = new CmdSpaceTagInsert();
                typeof(Assist.HYCommandManual).GetField("m_uiDoc", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cmd, uiApp.ActiveUIDocument);
                typeof(Assist.HYCommandManual).GetField("m_doc", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cmd, doc);
                // The family comes from the dialog's chosen entry, and its first symbol is the one
                // the command is given.
                Family family = ((SolneRio.DataManager.DbFamily)dlg.cbxSymbol.SelectedItem).Load(doc);
                FamilySymbol symbol = family.Symbols.Cast<FamilySymbol>().First();
                ExternalCommandData data = new ExternalCommandData(uiApp);

                // Both spaces are selected twice, and the second round must add no further tags.
                for (int round = 0; round < 2; round++)
                {
                    Selection.Picks.Clear();
                    Selection.Picks.Enqueue(new[] { first.Id, second.Id });
                    Call(cmd, "SelectionTagInsert", data, dlg.tbxTag.Text.Trim(), symbol);
                }

                SpaceTag[] tags = doc.Elements.OfType<SpaceTag>().ToArray();
                Assert.Equal(new[] { first.Id, second.Id }, tags.Select(t => t.Space.Id));
                Assert.All(tags, t => Assert.Equal(symbol.Id, t.GetTypeId()));
                // The tag's head is at the space's location point, with its U equal to the space's
                // X.
                Assert.Equal(((LocationPoint)first.Location).Point.X, tags[0].TagHeadPosition.U, 6);
            }
        }

        [Fact]
        public void CmdWireAmountDimensions_CountTagReplacesTheWiresFormerOne()
        {
            Document doc = Plan();
            Wire wire = AddWire(doc, XYZ.Zero, new XYZ(10, 0, 0));
            UIApplication uiApp = TestHost.Open(doc);
            using (DlgWireAmountDimensions dlg = new DlgWireAmountDimensions(uiApp))
            {
                CmdWireAmountDimensions cmd = new CmdWireAmountDimensions();
                // GetSymbol is private and static, so it is invoked with a null target.
                FamilySymbol symbol = (FamilySymbol)typeof(CmdWireAmountDimensions).GetMethod("GetSymbol", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { uiApp.ActiveUIDocument, dlg });
                Assert.Equal("导线根数标记", symbol.get_Parameter("标记类别").AsString());
                for (int round = 0; round < 2; round++)
                {
                    using (Transaction t = new Transaction(doc, "HYWD"))
                    {
                        t.Start();
                        // IsContainTag runs before each new tag, and the single tag left after two
                        // rounds shows that it removes the wire's earlier one.
                        Call(cmd, "IsContainTag", uiApp.ActiveUIDocument, wire.Id);
                        IndependentTag tag = (IndependentTag)Call(cmd, "CreateIndependentTag", doc, wire, new XYZ(5, 1, 0));
                        tag.ChangeTypeId(symbol.Id);
                        tag.Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_WireTags);
                        t.Commit();
                    }
                }
                IndependentTag only = doc.Elements.OfType<IndependentTag>().Single();
                Assert.Equal(wire.Id, only.TaggedLocalElementId);
                Assert.True(new XYZ(5, 1, 0).IsAlmostEqualTo(only.TagHeadPosition));
            }
        }

        [Fact]
        public void CmdWireDim_WritesTheWiresSpecification_AndItsLeaderIsOneGroupOfDetailLines()
        {
            Document doc = Plan();
            Wire wire = AddWire(doc, XYZ.Zero, new XYZ(10, 0, 0));
            wire.AddParameter("火线截面", StorageType.String, "2.5");
            wire.AddParameter("PE/N截面", StorageType.String, "1.5");
            // The spec is read as 3 hot conductors at 2.5 and ground 1 plus neutral 1 at 1.5,
            // giving "3×2.5＋(1+1)×1.5".
            wire.AddParameter("RBS_ELEC_WIRE_HOT_ADJUSTMENT", StorageType.Integer, 3, BuiltInParameter.RBS_ELEC_WIRE_HOT_ADJUSTMENT);
            wire.AddParameter("RBS_ELEC_WIRE_GROUND_ADJUSTMENT", StorageType.Integer, 1, BuiltInParameter.RBS_ELEC_WIRE_GROUND_ADJUSTMENT);
            wire.AddParameter("RBS_ELEC_WIRE_NEUTRAL_ADJUSTMENT", StorageType.Integer, 1, BuiltInParameter.RBS_ELEC_WIRE_NEUTRAL_ADJUSTMENT);
            UIApplication uiApp = TestHost.Open(doc);
            CmdWireDim cmd = new CmdWireDim();
            using (Transaction t = new Transaction(doc, "LeadTag"))
            {
                t.Start();
                // The shared parameters are added first, so that SetStandardParamValue has a "规格"
                // parameter to write.
                Call(cmd, "AddWireShareParam", doc, wire);
                Assert.True((bool)Call(cmd, "SetStandardParamValue", "导线标记", wire));
                // The leader is built as a group whose id is returned, and the group holds three
                // detail lines.
                ElementId leader = WireDimension.CreatLeadLine(uiApp.ActiveUIDocument, wire, new XYZ(5, 0, 0), new XYZ(7, 3, 0), XYZ.BasisX, 2, true);
                t.Commit();

                Assert.Equal("3×2.5＋(1+1)×1.5", wire.get_Parameter("规格").AsString());
                Group group = (Group)doc.GetElement(leader);
                Assert.Equal(3, group.GetMemberIds().Count);
                Assert.All(group.GetMemberIds(), id => Assert.IsType<DetailLine>(doc.GetElement(id)));
            }
        }

        [Fact]
        public void CmdCableTrayDim_TagsTheTrayWithALeaderGroupRecordedOnTheTray()
        {
            Document doc = ElectricModel();
            Element tray = doc.GetElement(new ElementId(9));

            // The tray is picked through a Reference whose GlobalPoint (5, 0, 0) gives the
            // leader's start, and (8, 3, 0) is where the leader bends.
            Result result = TestHost.Run((IExternalCommand)Activator.CreateInstance(typeof(CmdEquipmentDim).Assembly.GetType("CalriFen.Dimension.CmdCableTrayDim")), doc, out string message, new Reference(tray) { GlobalPoint = new XYZ(5, 0, 0) }, new XYZ(8, 3, 0));

            Assert.Equal(Result.Succeeded, result);
            IndependentTag tag = doc.Elements.OfType<IndependentTag>().Single();
            Assert.Equal(tray.Id, tag.TaggedLocalElementId);
            // The leader's head is the tag family's line (0.02) at the view's scale (100): the tag
            // moves half of it along +X.
            Assert.True(new XYZ(9, 3, 0).IsAlmostEqualTo(tag.TagHeadPosition));
            Group leader = doc.Elements.OfType<Group>().Single();
            // The tray records the leader group's id in "桥架标记引线ID".
            Assert.Equal(leader.Id.ToString(), tray.get_Parameter("桥架标记引线ID").AsString());
            // Member 1 is the leader's level head. It ends at 8 + 2 = 10 ft, the full 0.02 × 100
            // length past the bend.
            Curve head = ((LocationCurve)doc.GetElement(leader.GetMemberIds()[1]).Location).Curve;
            Assert.True(new XYZ(10, 3, 0).IsAlmostEqualTo(head.GetEndPoint(1)));
        }

        [Fact]
        public void CmdWireDim_TagsThePickedWireWithItsSpecificationAndAnArrowedLeader_ReplacingItsOldTag()
        {
            Document doc = ElectricModel();
            Element wire = doc.GetElement(new ElementId(10));

            // Picked by its id alone: at the middle of its curve, (5, 0, 0); tagged twice, the second
            // tag and leader replace the first.
            Result result = TestHost.Run(new CmdWireDim(), doc, out string message, wire.Id, new XYZ(4, 3, 0), wire.Id, new XYZ(7, 3, 0));

            Assert.Equal(Result.Succeeded, result);
            // The wire's specification comes from the model file's own parameters.
            Assert.Equal("3×4", wire.get_Parameter("规格").AsString());
            IndependentTag tag = doc.Elements.OfType<IndependentTag>().Single();
            Assert.Equal(wire.Id, tag.TaggedLocalElementId);
            // The tag (2 ft wide at 1:100) sits centred on the leader's level part, right of the pick.
            Assert.True(new XYZ(8, 3, 0).IsAlmostEqualTo(tag.TagHeadPosition));
            Group leader = doc.Elements.OfType<Group>().Single();
            // The wire records the surviving leader's id, and that leader is the only group left.
            Assert.Equal(leader.Id.ToString(), wire.get_Parameter("导线标记引线ID").AsString());
            Assert.Equal(3, leader.GetMemberIds().Count);
        }
    }
}
