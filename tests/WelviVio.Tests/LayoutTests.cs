/*
 * Drives the HVAC and plumbing layout windows and commands against an in-memory document that has
 * one level at an elevation of 10 ft and a plan view on it. Windows are worked by setting their
 * private controls and invoking their private handlers through reflection. Commands run through
 * Lay, which fills the static pick queue and calls the command's Lay with an ILayForm that holds
 * what the window would hand on. Offsets in metres are added to the level's 10 ft, so 3.048 gives
 * z = 20. Windows that save settings run inside SettingsKept, and a timer closes the prompt boxes
 * that a command raises.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using ComboBox = System.Windows.Forms.ComboBox;
using DialogResult = System.Windows.Forms.DialogResult;
using ListBox = System.Windows.Forms.ListBox;
using RadioButton = System.Windows.Forms.RadioButton;
using TabControl = System.Windows.Forms.TabControl;
using TabPage = System.Windows.Forms.TabPage;
using TextBox = System.Windows.Forms.TextBox;
using WelviVio.DataModel;
using WelviVio.HVAC;
using WelviVio.LIB;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Parts 031 and 033: the layout windows and the commands that place what they choose. Every
    /// layout command opens its window first, so its job is run from what the window's OK hands
    /// on (the ILayForm fields and the chosen type) through the command's Lay.
    /// </summary>
    public class LayoutTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own document, level and
        /// view.
        /// </summary>
        private readonly Document doc = new Document();
        private readonly Level level;
        private readonly UIDocument uiDoc;

        public LayoutTests()
        {
            // The level carries the levels category and the 10 ft elevation that every z checked
            // below includes.
            level = (Level)doc.AddElement(new Level { Name = "Level 1", Elevation = 10, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Levels) });
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "Level 1", GenLevel = level });
            uiDoc = TestHost.Open(doc).ActiveUIDocument;
        }

        private FamilySymbol AddSymbol(BuiltInCategory category, string familyName)
        {
            // Each call adds a new family and a type of the same name, so symbols from separate
            // calls stay distinct.
            Family family = (Family)doc.AddElement(new Family { Name = familyName });
            return (FamilySymbol)doc.AddElement(new FamilySymbol { Name = familyName, Family = family, Category = doc.Settings.Categories.get_Item(category) });
        }

        private List<FamilyInstance> Placed(FamilySymbol symbol)
        {
            // Filtering by symbol keeps instances of other types, such as tags or fittings, out of
            // the count.
            return doc.Elements.OfType<FamilyInstance>().Where(f => f.Symbol == symbol).ToList();
        }

        private static XYZ At(Element element) { return ((LocationPoint)element.Location).Point; }

        /// <summary>
        /// The point is passed as the assertion's message, so a failure shows where it actually
        /// landed.
        /// </summary>
        private static void AssertAt(double x, double y, double z, XYZ point) { Assert.True(point.IsAlmostEqualTo(new XYZ(x, y, z), 1e-6), point.ToString()); }

        /// <summary>Keeps the user settings file and puts it back afterwards.</summary>
        private class SettingsKept : IDisposable
        {
            /// <summary>
            /// The HVAC settings file that windows rewrite on OK; its bytes are read at
            /// construction and written back on Dispose.
            /// </summary>
            private readonly string m_file = Path.Combine(Product.DataLocation, "HYAirSystemSetting.xml");
            private readonly byte[] m_bytes;

            public SettingsKept() { m_bytes = File.ReadAllBytes(m_file); }

            public void Dispose() { File.WriteAllBytes(m_file, m_bytes); }
        }

        private static T Field<T>(object form, string name)
        {
            // Reads a private control or value of a window by its field name.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Runs one of the window's event handlers, as its button or loading would.</summary>
        private static void Handle(object form, string handler)
        {
            // The handler gets a null sender and empty arguments, which the handlers used here
            // accept.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>Runs what a layout command does after its window, with the picks given, until they run out (Esc: a pick
        /// loop ends in the cancel, the placement prompt returns).</summary>
        private void Lay(LayCommand command, FamilySymbol symbol, ILayForm layForm, params object[] picks)
        {
            Selection.Picks.Clear();
            foreach (object pick in picks) Selection.Picks.Enqueue(pick);
            // When a pick is asked of an empty queue, the host throws OperationCanceledException.
            // Catching only that exception treats it as Esc, so anything placed before it stays;
            // other exceptions still fail the test.
            try { command.Lay(uiDoc, symbol, layForm); } catch (Autodesk.Revit.Exceptions.OperationCanceledException) { }
        }

        [Fact]
        public void AirTerminalAreaLayout_PlacesRowsAndColumnsAtTheHeightWithTags()
        {
            FamilySymbol symbol = AddSymbol(BuiltInCategory.OST_DuctTerminal, "方形散流器");
            // Type 3 is an area layout; LimitFlag 1 lays by count, so 2 rows by 3 columns.
            ILayForm layForm = new ILayForm(doc)
            {
                layTerminalType = 3,
                layAreaParas = new LayAreaParameter { LimitFlag = 1, RowCount = 2, ColCount = 3, Ratio = 0.5 },
                airTerminalPara = new AirTerminalParam { OffSet = 3.048, Tag = true }
            };
            // The two box corners are picked top-right first; the layout does not depend on which
            // corner comes first.
            Lay(new CmdLayAirTerminal(), symbol, layForm, new XYZ(30, 20, 0), new XYZ(0, 0, 0));

            List<XYZ> points = Placed(symbol).Select(At).ToList();
            Assert.Equal(6, points.Count);
            // Columns split 30 ft into thirds of 10 ft, so x is 5, 15 or 25; rows split 20 ft into
            // halves, so y is 5 or 15. z is 10 + 10 (3.048 m). The points run row by row, so index
            // 2 ends the first row and index 4 is the middle of the second.
            AssertAt(5, 5, 20, points[0]);
            AssertAt(25, 5, 20, points[2]);
            AssertAt(15, 15, 20, points[4]);
            Assert.All(Placed(symbol), f => Assert.Equal(level.Id, f.LevelId));
            // With Tag on, each of the six terminals gets a tag.
            Assert.Equal(6, doc.Elements.OfType<IndependentTag>().Count());
        }

        [Fact]
        public void EquipmentCoilCentredLayout_CentresTheGroupInThePickedBox()
        {
            // The library's fan coil, loaded as the coil window's OK loads the chosen row (Mono can't build that window).
            WelviVio.DataModel.HVACDataReader reader = new WelviVio.DataModel.HVACDataReader(doc);
            // FamilyLoad brings the library's fan coil family into the document and returns its
            // FP-68 type.
            FamilySymbol symbol = reader.FamilyLoad(reader.GetFamilyAllInfoList("风机盘管").Single(), "FP-68", doc);
            // The library gives FP-68 an air volume of 680.
            Assert.Equal(680, symbol.get_Parameter("风量").AsDouble());
            ILayForm layForm = new ILayForm(doc)
            {
                layTerminalType = 4,
                layMidParas = new LayMidParameter { Type = 1, ColDistance = 3048, RowDistance = 3048, LeftDistance = 304.8, RightDistance = 304.8 },
                equipmentCoilPara = new EquipmentCoilParam { OffSet = 0 }
            };
            Lay(new CmdLayEquipmentCoil(), symbol, layForm, new XYZ(0, 0, 0), new XYZ(27, 5, 0));

            // By spacing the edge distances are not taken off: 27 ft holds three columns 10 ft apart,
            // centred on x = 13.5; 5 ft holds one row, in the middle.
            List<XYZ> points = Placed(symbol).Select(At).ToList();
            Assert.Equal(3, points.Count);
            // The columns run from 13.5 - 10 = 3.5 to 13.5 + 10 = 23.5. z is the level's 10 ft,
            // since the offset is 0.
            AssertAt(3.5, 2.5, 10, points[0]);
            AssertAt(13.5, 2.5, 10, points[1]);
            AssertAt(23.5, 2.5, 10, points[2]);
            // No tag is asked for here, so none is made.
            Assert.Empty(doc.Elements.OfType<IndependentTag>());
        }

        [Fact]
        public void AirTerminalCentredWindowBySpacing_OkAndTheCommandFillTheBoxItsMarginsFollowingTheSpacing()
        {
            using (new SettingsKept())
            {
                LayAirTerminalMidForm form = new LayAirTerminalMidForm(new UserSetting(), "风口");
                // The centred window's load handler bears the area window's name and is invoked as
                // it stands.
                Handle(form, "LayAirTerminalAreaForm_Load");
                // Choosing the distance tab puts the window in by-spacing mode before OK.
                Field<TabControl>(form, "tabControl1").SelectedTab = Field<TabPage>(form, "tpDistance");
                Handle(form, "btnOk_Click");
                FamilySymbol symbol = AddSymbol(BuiltInCategory.OST_DuctTerminal, "方形散流器");
                // Type 4 is the centred layout, fed the window's LayMidParameter.
                ILayForm layForm = new ILayForm(doc) { layTerminalType = 4, layMidParas = form.layMidParameter, airTerminalPara = new AirTerminalParam() };
                Lay(new CmdLayAirTerminal(), symbol, layForm, new XYZ(0, 0, 0), new XYZ(24, 16, 0));

                // The shipped 3000 mm spacing: three columns about x = 12 and two rows about y = 8 in 24 x 16 ft
                // (the count's 1500 mm edge distances would leave room for two by one).
                double spacing = 3000 / 304.8;
                List<XYZ> points = Placed(symbol).Select(At).ToList();
                Assert.Equal(6, points.Count);
                // The spacing is 3000 / 304.8 ≈ 9.84 ft. The first point sits one spacing left of
                // x = 12 and half a spacing below y = 8, the last mirrored; z is 10.
                AssertAt(12 - spacing, 8 - spacing / 2, 10, points[0]);
                AssertAt(12 + spacing, 8 + spacing / 2, 10, points[5]);
            }
        }

        [Fact]
        public void SprinklerLineLayout_SpacesThemFromTheFirstPickedEnd()
        {
            FamilySymbol symbol = AddSymbol(BuiltInCategory.OST_Sprinklers, "喷头");
            ILayForm layForm = new ILayForm(doc)
            {
                layTerminalType = 1,
                layLineParas = new LayLineParameter { LimitFlag = 2, Distance = 3048, DistanceSide = 1524 },
                sprinklersPara = new SprinklersParam { OffSet = 0 }
            };
            Lay(new CmdLaySprinklers(), symbol, layForm, new XYZ(32, 0, 0), new XYZ(0, 0, 0));

            // From the first pick at 32: 32 - 5 = 27, then 17 and 7. A fourth at -3 would pass the
            // far end, so there are three.
            Assert.Equal(new[] { 27.0, 17.0, 7.0 }, Placed(symbol).Select(f => System.Math.Round(At(f).X, 6)));
        }

        [Fact]
        public void PlumbingFixtures_OneAtEachPickedPointOnTheLevel()
        {
            FamilySymbol symbol = AddSymbol(BuiltInCategory.OST_PlumbingFixtures, "洗脸盆");
            // Type 0 places one fixture at each pick; the 0.3048 m offset is 1 ft.
            ILayForm layForm = new ILayForm(doc) { layTerminalType = 0, plumbingFixturesPara = new PlumbingFixturesParam { OffSet = 0.3048 } };
            Lay(new CmdLayPlumbingFixtures(), symbol, layForm, new XYZ(1, 2, 0), new XYZ(4, 5, 0));

            List<XYZ> points = Placed(symbol).Select(At).ToList();
            Assert.Equal(2, points.Count);
            // z = 10 + 1 = 11.
            AssertAt(4, 5, 11, points[1]);
        }

        [Fact]
        public void DuctEquipmentAndFireHydrant_PlaceSinglyAtTheirHeight()
        {
            FamilySymbol fan = AddSymbol(BuiltInCategory.OST_MechanicalEquipment, "风机");
            FamilySymbol hydrant = AddSymbol(BuiltInCategory.OST_MechanicalEquipment, "消火栓");
            // The fan's 3.048 m offset puts it at z = 20 with a single pick.
            Lay(new CmdLayDuctEquipment(), fan, new ILayForm(doc) { layTerminalType = 3, equipmentPara = new EquipmentParam { OffSet = 3.048 } }, new XYZ(1, 1, 0));
            // The hydrant's form sets no layout type; offset 0 leaves it at the level's 10 ft, and
            // Tag asks for a tag.
            Lay(new CmdLayFireHydrant(), hydrant, new ILayForm(doc) { equipmentPara = new EquipmentParam { OffSet = 0, Tag = true } }, new XYZ(2, 2, 0));

            AssertAt(1, 1, 20, At(Placed(fan).Single()));
            AssertAt(2, 2, 10, At(Placed(hydrant).Single()));
            // The one tag is on the hydrant.
            Assert.Equal(Placed(hydrant).Single().Id, doc.Elements.OfType<IndependentTag>().Single().TaggedLocalElementId);
        }

        [Fact]
        public void AccessoriesAndFittings_ArePlacedWhereTheUserClicks()
        {
            FamilySymbol accessory = AddSymbol(BuiltInCategory.OST_DuctAccessory, "防火阀");
            FamilySymbol ductFitting = AddSymbol(BuiltInCategory.OST_DuctFitting, "矩形弯头");
            FamilySymbol pipeFitting = AddSymbol(BuiltInCategory.OST_PipeFitting, "弯头");
            // The accessory command places one at each pick, so two picks give two.
            Lay(new CmdLayDuctAccessory(), accessory, new ILayForm(doc), new XYZ(1, 0, 0), new XYZ(2, 0, 0));
            // Flag 1 places the fitting at the click rather than joining picked curves.
            Lay(new CmdLayDuctFitting(), ductFitting, new ILayForm(doc) { ductFittingFlag = 1 }, new XYZ(3, 0, 0));
            Lay(new CmdLayPipeFitting(), pipeFitting, new ILayForm(doc) { pipeFittingFlag = 1 }, new XYZ(4, 0, 0));

            Assert.Equal(2, Placed(accessory).Count);
            AssertAt(3, 0, 0, At(Placed(ductFitting).Single()));
            AssertAt(4, 0, 0, At(Placed(pipeFitting).Single()));
        }

        private static Document RadiatorModel()
        {
            // The radiator model file sits in the Models folder beside the test assembly.
            Document model = ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(LayoutTests).Assembly.Location), "Models", "Radiators.model.xml"));
            // Opening the model in the host makes it the active document that the commands run
            // against.
            TestHost.Open(model);
            return model;
        }

        [Fact]
        public void RadiatorTag_TagsThePickedRadiatorAtThePointAfterRemovingItsOldTag()
        {
            Document model = RadiatorModel();
            // Element 5 is the radiator that the tag tests pick.
            FamilyInstance radiator = (FamilyInstance)model.GetElement(new ElementId(5));
            IndependentTag oldTag;
            using (Transaction t = new Transaction(model, "tag"))
            {
                t.Start();
                // An older tag is made first so that the command has one to remove.
                oldTag = model.Create.NewTag(model.ActiveView, radiator, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, new XYZ(0, 0, 0));
                t.Commit();
            }

            string message;
            // The command gets the picked radiator as a Reference and then the point for the tag
            // head.
            Result result = TestHost.Run(new RadiatorTag(), model, out message, new Reference(radiator), new XYZ(6, 7, 0));

            Assert.Equal(Result.Succeeded, result);
            IndependentTag tag = model.Elements.OfType<IndependentTag>().Single();
            // The old tag is gone and a new one has taken its place.
            Assert.NotEqual(oldTag.Id, tag.Id);
            Assert.Equal(radiator.Id, tag.TaggedLocalElementId);
            Assert.True(tag.HasLeader);
            AssertAt(6, 7, 0, tag.TagHeadPosition);
        }

        [Fact]
        public void RadiatorTag_LoadsTheTagFamilyFromTheInstallFolderWhenTheModelLacksIt()
        {
            Document model = RadiatorModel();
            using (Transaction t = new Transaction(model, "remove"))
            {
                t.Start();
                // Deleting elements 7 and then 6 leaves the model without the tag family, so the
                // command has to load it.
                model.Delete(new ElementId(7));
                model.Delete(new ElementId(6));
                t.Commit();
            }
            string message;
            // This time the pick comes as an ElementId rather than a Reference.
            Result result = TestHost.Run(new RadiatorTag(), model, out message, new ElementId(5), new XYZ(6, 7, 0));

            Assert.Equal(Result.Succeeded, result);
            // The loaded family's name ends with the radiator-tag name, and its type is in the
            // mechanical equipment tags category.
            Assert.Equal((int)BuiltInCategory.OST_MechanicalEquipmentTags, model.Elements.OfType<FamilySymbol>().Single(f => f.Family.Name.EndsWith("散热器标记")).Category.Id.IntegerValue);
            Assert.Equal(new ElementId(5), model.Elements.OfType<IndependentTag>().Single().TaggedLocalElementId);
        }

        [Fact]
        public void RadiatorTag_RefusesAPickThatIsNotEquipment()
        {
            Document model = RadiatorModel();
            string message;
            // Element 9 is not equipment, so the command makes no tag.
            TestHost.Run(new RadiatorTag(), model, out message, new Reference(model.GetElement(new ElementId(9))));
            Assert.Empty(model.Elements.OfType<IndependentTag>());
        }

        [Fact]
        public void LineLayout_ByCountSpreadsThemWithTheSideRatio()
        {
            HYLine line = new HYLine(new XYZ(0, 0, 0), new XYZ(30, 0, 0));
            // Three on 30 ft with ratio 0.5: spacing 30 / (2 + 1) = 10, the ends 5 from the line's ends,
            // counted from the end nearer the pick.
            Assert.Equal(new[] { 5.0, 15.0, 25.0 }, line.GetLayLineXYZList(new XYZ(1, 0, 0), 3, 0.5, 2).Select(p => System.Math.Round(p.X, 6)));
            Assert.Equal(new[] { 25.0, 15.0, 5.0 }, line.GetLayLineXYZList(new XYZ(29, 0, 0), 3, 0.5, 2).Select(p => System.Math.Round(p.X, 6)));
            // The last argument becomes each point's Z.
            Assert.All(line.GetLayLineXYZList(new XYZ(1, 0, 0), 3, 0.5, 2), p => Assert.Equal(2, p.Z));
            // With no pick point and a count of one, the single point falls at the middle of the
            // line.
            AssertAt(15, 0, 0, line.GetLayLineXYZList(null, 1, 0, 0).Single());
        }

        [Fact]
        public void AreaLayout_BySpacingStopsWhereTheSideDistanceBegins()
        {
            // In feet: columns 10 apart with 5 kept from the sides, rows 20 apart with 10 kept
            // from the sides.
            LayAreaParameter area = new LayAreaParameter { LimitFlag = 2, ColDistance = 3048, ColDistanceSide = 1524, RowDistance = 6096, RowDistanceSide = 3048 };
            List<XYZ> points = LayPointsCalculator.GetAreaPoints(new XYZ(0, 0, 0), new XYZ(26, 20, 0), area, 0);

            // Columns at 5 and 15 (25 would be nearer than 5 to the edge at 26); one row at 10.
            Assert.Equal(2, points.Count);
            AssertAt(5, 10, 0, points[0]);
            AssertAt(15, 10, 0, points[1]);
        }

        [Fact]
        public void CentredLayout_ByCountPutsEachInTheMiddleOfItsCell()
        {
            LayMidParameter mid = new LayMidParameter { Type = 0, RowCount = 1, ColCount = 2, TopDistance = 3048 };
            // The last argument, 1, is given to every point as its z.
            List<XYZ> points = LayPointsCalculator.GetMidPoints(new XYZ(0, 0, 0), new XYZ(20, 30, 0), mid, 1);

            // The 3048 mm (10 ft) top distance comes off the 30 ft height, leaving 20 ft whose
            // middle is y = 10. Two columns in 20 ft put the points at x = 5 and 15.
            AssertAt(5, 10, 1, points[0]);
            AssertAt(15, 10, 1, points[1]);
        }

        [Fact]
        public void RadiatorByWindow_StandsBesideEachWindowOfThePickedSpaces()
        {
            Document model = RadiatorModel();
            MethodInfo windowPoints = typeof(LayRadiator).GetMethod("GetLayWindowXYZList", BindingFlags.NonPublic | BindingFlags.Instance);
            // The private method gets the model, the picked space (element 8), null, a 1.5 height
            // offset and a 304.8 mm distance.
            List<XYZ> points = (List<XYZ>)windowPoints.Invoke(new LayRadiator(), new object[] { model, new List<Element> { model.GetElement(new ElementId(8)) }, null, 1.5, 304.8 });

            // Only the window in the space; moved toward the nearer wall end (20) by half its width
            // plus 304.8 mm: 2 + 1 = 3 ft, at the offset height.
            AssertAt(17, 0, 1.5, points.Single());
        }

        [Fact]
        public void AreaWindow_OkTakesTheSpacingsAndTheNextWindowOpensWithThem()
        {
            using (new SettingsKept())
            {
                LayAirTerminalAreaForm form = new LayAirTerminalAreaForm(new UserSetting(), "风口");
                Handle(form, "LayAirTerminalAreaForm_Load");
                // Before any change, the loaded window shows a row count of 3.
                Assert.Equal(3, form.layAreaParameter.RowCount);
                // The spacing radio button puts the window in by-spacing mode, and a row spacing
                // of 2400 mm is typed.
                Field<RadioButton>(form, "rdoLimitDistance").Checked = true;
                Field<TextBox>(form, "hytbRowDistance").Text = "2400";
                Handle(form, "btnOk_Click");

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(2, form.layAreaParameter.LimitFlag);
                Assert.Equal(2400, form.layAreaParameter.RowDistance);
                // A new window loads the saved row spacing, so OK has written it to the settings
                // file.
                LayAirTerminalAreaForm next = new LayAirTerminalAreaForm(new UserSetting(), "风口");
                Handle(next, "LayAirTerminalAreaForm_Load");
                Assert.Equal(2400, next.layAreaParameter.RowDistance);
                // The window's title is the name passed in, followed by a fixed suffix.
                Assert.Equal("风口区域布置", next.Text);
            }
        }

        [Fact]
        public void CentredAndLineWindows_OkTakeTheChosenModeAndValues()
        {
            using (new SettingsKept())
            {
                LayAirTerminalMidForm mid = new LayAirTerminalMidForm(new UserSetting(), "风盘");
                Handle(mid, "LayAirTerminalAreaForm_Load");
                Field<TabControl>(mid, "tabControl1").SelectedTab = Field<TabPage>(mid, "tpDistance");
                Field<TextBox>(mid, "hytbCol").Text = "2000";
                Handle(mid, "btnOk_Click");
                Assert.Equal(1, mid.layMidParameter.Type);
                Assert.Equal(2000, mid.layMidParameter.ColDistance);
                // The left distance was not touched, so it keeps its loaded 1500.
                Assert.Equal(1500, mid.layMidParameter.LeftDistance);

                LayAirTerminalLineForm line = new LayAirTerminalLineForm(new UserSetting(), "器具");
                Handle(line, "LayAirTerminalLineForm_Load");
                Field<RadioButton>(line, "rdoLimitDistance").Checked = true;
                Field<TextBox>(line, "hytbDistance").Text = "1200";
                Handle(line, "btnOk_Click");
                Assert.Equal(2, line.layLineParameter.LimitFlag);
                Assert.Equal(1200, line.layLineParameter.Distance);
                // The line window saves the typed distance under the PlumbingFixturelayline
                // section of the user settings.
                Assert.Equal("1200", new UserSetting().GetValue("PlumbingFixturelayline", "distance"));
            }
        }

        [Fact]
        public void SprinklerAreaWindow_OkTakesTheSpacingsAndTheHazardPreset()
        {
            using (new SettingsKept())
            {
                LaySprinklersAreaForm form = new LaySprinklersAreaForm(new UserSetting());
                Handle(form, "LayAirTerminalAreaForm_Load");
                Field<RadioButton>(form, "rdoLimitDistance").Checked = true;
                // The second hazard level is chosen from the list; only the row spacing is typed.
                Field<ComboBox>(form, "cmbDanger").SelectedIndex = 1;
                Field<TextBox>(form, "hytbRowDistance").Text = "3000";
                Handle(form, "btnOk_Click");
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(3000, form.layAreaParameter.RowDistance);
                // The column spacing of 3600 comes from the chosen hazard level, not from typing.
                Assert.Equal(3600, form.layAreaParameter.ColDistance);
                Assert.Equal("中危险级I", new HVACUserSetting().GetLaySprinklersArea().Danger);

                // The next window opens on that level, with its radius and the spacings kept.
                LaySprinklersAreaForm next = new LaySprinklersAreaForm(new UserSetting());
                Handle(next, "LayAirTerminalAreaForm_Load");
                Assert.Equal("中危险级I", Field<ComboBox>(next, "cmbDanger").Text);
                Assert.Equal("2500", Field<TextBox>(next, "hytbRadius").Text);
                Assert.Equal("3000", Field<TextBox>(next, "hytbRowDistance").Text);
            }
        }

        [Fact]
        public void RadiatorWindowWindow_OkTakesTheDistanceAndKeepsIt()
        {
            using (new SettingsKept())
            {
                LayRadiatorWindowForms form = new LayRadiatorWindowForms(new UserSetting());
                Handle(form, "LayRadiatorWindowForms_Load");
                // The window loads a distance of 100, which is then changed to 250.
                Assert.Equal("100", Field<TextBox>(form, "hytbDistance").Text);
                Field<TextBox>(form, "hytbDistance").Text = "250";
                Handle(form, "btnOk_Click");
                Assert.Equal(250, form.layWindowParameter.Distance);
                Assert.Equal("250", new HVACUserSetting().GetRadiatorText());
            }
        }

        [Fact]
        public void PlaneWindow_ListsTheLevelCeilingAndPlanesBetweenAndOffersTheVerticalPlane()
        {
            // Level 2 at 20 ft bounds the planes offered for Level 1.
            doc.AddElement(new Level { Name = "Level 2", Elevation = 20, Category = level.Category });
            ReferencePlane plane;
            using (Transaction t = new Transaction(doc, "plane"))
            {
                t.Start();
                // A named plane at 15 ft lies between the levels; the unnamed one at 25 ft lies
                // above Level 2.
                plane = doc.Create.NewReferencePlane2(new XYZ(0, 0, 15), new XYZ(0, 1, 15), new XYZ(1, 0, 15), doc.ActiveView);
                plane.Name = "吊顶";
                doc.Create.NewReferencePlane2(new XYZ(0, 0, 25), new XYZ(0, 1, 25), new XYZ(1, 0, 25), doc.ActiveView);
                t.Commit();
            }
            SelectPlaneForm form = new SelectPlaneForm(0, "2.5", doc);
            Handle(form, "SelectPlaneForm_Load");

            List<ListItemPlane> planes = Field<ListBox>(form, "lsbPlane").Items.Cast<ListItemPlane>().ToList();
            // The plane at 25 ft, above Level 2, is not listed.
            Assert.Equal(new[] { "楼层平面", "天花板平面", "吊顶" }, planes.Select(p => p.PlaneName));
            // The ceiling entry carries 20, Level 2's elevation; the named plane carries 5, its 15
            // ft less the level's 10.
            Assert.Equal(20, planes[1].OffSet);
            Assert.Equal(5, planes[2].OffSet);
            Assert.Equal(plane.Id.IntegerValue, planes[2].PlaneId);
            Handle(form, "btnOk_Click");
            // Pressing OK with the named plane listed sets PlaneType to 4.
            Assert.Equal(4, form.planeParam.PlaneType);
        }

        [Fact]
        public void PlaneWindow_ANewNamedPlaneAtItsHeightHostsTheFixturesTurnedByTheirAngle()
        {
            FamilySymbol symbol = AddSymbol(BuiltInCategory.OST_PlumbingFixtures, "洗脸盆");
            SelectPlaneForm form = new SelectPlaneForm(0, "2.5", doc);
            Handle(form, "SelectPlaneForm_Load");
            // A custom plane is asked for, named in the box, at an offset of 0.9144 m (3 ft).
            Field<RadioButton>(form, "rdoCustom").Checked = true;
            Field<TextBox>(form, "hytbPlaneName").Text = "台面";
            Field<TextBox>(form, "hytbPlaneOffset").Text = "0.9144";
            Handle(form, "btnOk_Click");

            // The plane choice comes from the window; an angle of 90 turns each fixture.
            ILayForm layForm = new ILayForm(doc) { planeParam = form.planeParam, plumbingFixturesPara = new PlumbingFixturesParam { Angle = 90 } };
            Lay(new CmdLayPlumbingFixtures(), symbol, layForm, new XYZ(1, 2, 0), new XYZ(4, 5, 0));

            // On the plane 3 ft above the level at 10 ft, a quarter turn each.
            ReferencePlane plane = doc.Elements.OfType<ReferencePlane>().Single();
            Assert.Equal("台面", plane.Name);
            Assert.All(Placed(symbol), f => Assert.Equal(plane.Id, f.HostId));
            Assert.All(Placed(symbol), f => Assert.Equal(Math.PI / 2, ((LocationPoint)f.Location).Rotation, 6));
            AssertAt(4, 5, 13, At(Placed(symbol)[1]));
        }

        [Fact]
        public void FittingWindowsConnect_JoinsThePickedDuctsOrPipesWithTheChosenFitting()
        {
            FamilySymbol ductTee = AddSymbol(BuiltInCategory.OST_DuctFitting, "矩形三通");
            FamilySymbol pipeElbow = AddSymbol(BuiltInCategory.OST_PipeFitting, "弯头");
            // The three ducts meet at (10, 0), where the tee joins them.
            Duct[] ducts = { AddCurve(new Duct(), 0, 0, 10, 0), AddCurve(new Duct(), 10, 0, 20, 0), AddCurve(new Duct(), 10, 0, 10, 10) };
            Pipe[] pipes = { AddCurve(new Pipe(), 0, 20, 10, 20), AddCurve(new Pipe(), 10, 20, 10, 30) };
            // The tee's pipes picked main first: the branch is found among them.
            Pipe[] teePipes = { AddCurve(new Pipe(), 20, 20, 30, 20), AddCurve(new Pipe(), 30, 20, 40, 20), AddCurve(new Pipe(), 30, 20, 30, 30) };
            // Cast to object, the id array goes in as a single pick; otherwise params would take
            // the ElementId array itself and queue each id on its own.
            Lay(new CmdLayDuctFitting(), ductTee, new ILayForm(doc) { ductFittingFlag = 0 }, (object)ducts.Select(d => d.Id).ToArray());
            // A modal box runs its own message loop, in which this timer keeps ticking, so the
            // timer can close the box while Lay waits.
            using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // A failed join's 连接失败 box is closed, as the user would.
                closer.Tick += (o, e) => { foreach (System.Windows.Forms.Form box in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Text == "鸿业提示").ToList()) box.Close(); };
                closer.Start();
                // Two picks: the elbow's two pipes, then the tee's three.
                Lay(new CmdLayPipeFitting(), pipeElbow, new ILayForm(doc) { pipeFittingFlag = 0 }, pipes.Select(p => p.Id).ToArray(), teePipes.Select(p => p.Id).ToArray());
            }

            Assert.Single(Placed(ductTee));
            Assert.All(ducts, d => Assert.Contains(d.ConnectorManager.Connectors.Cast<Connector>(), c => c.IsConnected));
            // Each of the two picks places one instance of the chosen fitting type.
            Assert.Equal(2, Placed(pipeElbow).Count);
            Assert.All(pipes.Concat(teePipes), p => Assert.Contains(p.ConnectorManager.Connectors.Cast<Connector>(), c => c.IsConnected));
        }

        [Fact]
        public void PipeFittingWindowConnect_AWrongPickShowsConnectFailedAndThePickingGoesOn()
        {
            using (new SettingsKept())
            {
                LayPipeFittingForms form = new LayPipeFittingForms(new WelviVio.DataModel.HVACDataReader(doc).GetFamilyAllInfoTree("管件"), doc, "管件");
                // The connect button loads the library's pipe fitting into fs.
                Handle(form, "btnConnect_Click");
                Pipe[] pipes = { AddCurve(new Pipe(), 0, 0, 10, 0), AddCurve(new Pipe(), 10, 0, 10, 10) };
                int boxes = 0;
                using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    closer.Tick += (o, e) => { foreach (System.Windows.Forms.Form box in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Text == "鸿业提示").ToList()) { boxes++; box.Close(); } };
                    closer.Start();
                    // One pipe picked first: no elbow can be made of it.
                    Lay(new CmdLayPipeFitting(), form.fs, new ILayForm(doc) { pipeFittingFlag = 0 }, new[] { pipes[0].Id }, pipes.Select(p => p.Id).ToArray());
                }

                // Exactly one box appears, for the single-pipe pick; the second pick then joins
                // both pipes.
                Assert.Equal(1, boxes);
                Assert.Single(Placed(form.fs));
                Assert.All(pipes, p => Assert.Contains(p.ConnectorManager.Connectors.Cast<Connector>(), c => c.IsConnected));
            }
        }

        private T AddCurve<T>(T curve, double x1, double y1, double x2, double y2) where T : MEPCurve
        {
            // Every curve lies at z = 0 on the test level.
            curve.Location = new LocationCurve(Line.CreateBound(new XYZ(x1, y1, 0), new XYZ(x2, y2, 0)));
            curve.LevelId = level.Id;
            return (T)doc.AddElement(curve);
        }

        [Fact]
        public void RadiatorWindow_OkLoadsTheFirstTypeOfTheLibrarysRadiatorPlacedByPointAtItsHeight()
        {
            using (new SettingsKept())
            {
                LayRadiatorForms form = new LayRadiatorForms(new WelviVio.DataModel.HVACDataReader(doc).GetFamilyAllInfoTree("散热设施"), doc);
                // OK with nothing chosen takes the library radiator's first type, 600.
                Handle(form, "btnOk_Click");

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("600", form.fs.Name);
                Assert.Equal((int)BuiltInCategory.OST_MechanicalEquipment, form.fs.Category.Id.IntegerValue);
                Assert.Equal(0, form.layType);
                Assert.Equal(0.15, form.radiatorPara.OffSet);
                // OK saves the family and type names, joined by a bar.
                Assert.Equal("散热器|600", new UserSetting().GetValue("laysetting", "radiator"));

                // Then, as the command goes on: one placed where clicked, given the window's height and distance from the wall.
                Selection.Picks.Clear();
                Selection.Picks.Enqueue(new XYZ(3, 4, 0));
                // The placement prompt places one radiator at the queued point.
                uiDoc.PromptForFamilyInstancePlacement(form.fs);
                ElementSet placed = new ElementSet();
                placed.Insert(Placed(form.fs).Single());
                using (Transaction t = new Transaction(doc, "设置单个布置散热器参数"))
                {
                    t.Start();
                    // The private SettingParameter runs inside a transaction, as the command runs
                    // it, with the window's parameters.
                    typeof(LayRadiator).GetMethod("SettingParameter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new LayRadiator(), new object[] { doc, placed, new List<Element>(), form.radiatorPara, true, 2 });
                    t.Commit();
                }
                FamilyInstance radiator = Placed(form.fs).Single();
                // The 0.15 m offset becomes a 150 mm elevation, and the wall distance comes out as
                // 100 mm.
                Assert.Equal(new[] { 150.0, 100.0 }, new[] { radiator.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM), radiator.get_Parameter("离墙距离") }.Select(p => Math.Round(p.AsDouble() * 304.8, 6)));
            }
        }

        [Fact]
        public void DuctFittingWindows_PlaceAnswersOkAndConnectAnswersRetryWithTheLibrarysFittingLoaded()
        {
            using (new SettingsKept())
            {
                WelviVio.DataModel.HVACDataReader reader = new WelviVio.DataModel.HVACDataReader(doc);
                LayDuctFittingForms place = new LayDuctFittingForms(reader.GetFamilyAllInfoTree("风管管件"), doc, "风管管件");
                Handle(place, "btnOk_Click");
                // The place button answers OK, while the connect buttons below answer Retry.
                Assert.Equal(DialogResult.OK, place.DialogResult);
                Assert.Equal("HY_矩形弧形弯头", place.fs.Family.Name);

                // The windows of 004's elbow, tee, cross and take-off connections.
                string[] categories = { "风管弯头", "风管三通", "风管四通", "风管接头" };
                string[] families = { "矩形弧形弯头", "矩形Y形三通", "矩形标准四通", "矩形侧接头" };
                for (int i = 0; i < categories.Length; i++)
                {
                    LayDuctFittingForms connect = new LayDuctFittingForms(reader.GetFamilyAllInfoTree(categories[i]), doc, categories[i]);
                    Handle(connect, "btnConnect_Click");
                    Assert.Equal(DialogResult.Retry, connect.DialogResult);
                    Assert.Equal("HY_" + families[i], connect.fs.Family.Name);
                    Assert.Equal((int)BuiltInCategory.OST_DuctFitting, connect.fs.Category.Id.IntegerValue);
                }
            }
        }

        [Fact]
        public void EquipmentPipeFittingAndAccessoryWindows_OkLoadTheChosenLibraryFamilysType()
        {
            using (new SettingsKept())
            {
                WelviVio.DataModel.HVACDataReader reader = new WelviVio.DataModel.HVACDataReader(doc);
                LayDuctEquipmentForms equipment = new LayDuctEquipmentForms(reader.GetFamilyAllInfoTree("风管设备"), doc);
                // With no offset saved the box opens empty: OK tells so and leaves the window open.
                Field<TextBox>(equipment, "hyTbOffSet").Text = "";
                int boxes = 0;
                using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    // The empty-offset warning carries a different title from the other boxes, and
                    // the timer counts only those.
                    closer.Tick += (o, e) => { foreach (System.Windows.Forms.Form box in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Text == "系统提示").ToList()) { boxes++; box.Close(); } };
                    closer.Start();
                    Handle(equipment, "btnOk_Click");
                }
                Assert.Equal(1, boxes);
                // DialogResult stays None, so the window stays open.
                Assert.Equal(DialogResult.None, equipment.DialogResult);
                Field<TextBox>(equipment, "hyTbOffSet").Text = "0";
                Handle(equipment, "btnOk_Click");
                LayPipeFittingForms pipeFitting = new LayPipeFittingForms(reader.GetFamilyAllInfoTree("管件"), doc, "管件");
                Handle(pipeFitting, "btnOk_Click");
                DuctAccessoryForm accessory = new DuctAccessoryForm(reader.GetFamilyAllInfoTree("风管附件"), doc, "duct", "lay");
                Handle(accessory, "btnOk_Click");

                Assert.Equal("4000", equipment.fs.Name);
                Assert.Equal(0, equipment.equipmentPara.OffSet);
                Assert.Equal("HY_管道弯头", pipeFitting.fs.Family.Name);
                Assert.Equal(DialogResult.OK, pipeFitting.DialogResult);
                Assert.Equal("400x200", accessory.fs.Name);
                Assert.Equal("风管阀件", accessory.Text);
            }
        }

        [Fact]
        public void FireHydrantFixtureAndSprinklerWindows_OkLoadTheChosenPlumbingFamilysType()
        {
            using (new SettingsKept())
            {
                WelviVio.DataModel.PlumbingDataReader reader = new WelviVio.DataModel.PlumbingDataReader(doc);
                LayFireHydrantForms hydrant = new LayFireHydrantForms(reader.GetFamilyAllInfoTree("消火栓"), doc, "消火栓");
                Handle(hydrant, "btnOk_Click");
                LayPlumbingFixturesForms fixture = new LayPlumbingFixturesForms(reader.GetFamilyAllInfoTree("卫浴"), doc);
                Handle(fixture, "btnOk_Click");
                System.Windows.Forms.TreeView tree = reader.GetFamilyAllInfoTree("喷头");
                LaySprinklersForms sprinklers = new LaySprinklersForms(tree, doc);
                // The first type under the first family is selected.
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                // The selection handler is invoked directly with that node, as selecting it in a
                // shown window would do.
                sprinklers.GetType().GetMethod("treeView_AfterSelect", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(sprinklers, new object[] { tree, new System.Windows.Forms.TreeViewEventArgs(tree.SelectedNode) });
                Handle(sprinklers, "btnOk_Click");

                Assert.Equal("SN65", hydrant.fs.Name);
                Assert.Equal(DialogResult.OK, hydrant.DialogResult);
                Assert.Equal("550x450", fixture.fs.Name);
                Assert.Equal(0, fixture.layType);
                Assert.Equal(0, fixture.plumbingFixturesPara.OffSet);
                Assert.Equal("K80", sprinklers.fs.Name);
                // The sprinkler window supplies an offset of 2.8.
                Assert.Equal(2.8, sprinklers.sprinklersPara.OffSet);
                Assert.Equal(0, sprinklers.layType);
            }
        }

        [Fact]
        public void DuctFittingSetWindow_OkLoadsTheChosenFittingFamiliesAndKeepsTheChoice()
        {
            using (new SettingsKept())
            {
                DuctFittingSetForm form = new DuctFittingSetForm(doc);
                Handle(form, "DuctFittingSetForm_Load");
                // Every combo box field whose name starts with hycmb holds a single family, which
                // is chosen.
                foreach (FieldInfo box in typeof(DuctFittingSetForm).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.Name.StartsWith("hycmb")))
                {
                    ComboBox comboBox = (ComboBox)box.GetValue(form);
                    Assert.Single(comboBox.Items);
                    comboBox.SelectedIndex = 0;
                }
                Handle(form, "hybtnOK_Click");

                Assert.Equal(DialogResult.OK, form.DialogResult);
                // OK loads the chosen fitting families into the document, ten in all.
                Assert.Equal(10, doc.Elements.OfType<Family>().Count());
                Assert.Equal("矩形弧形弯头", new HVACUserSetting().GetDuctFittingSetText().RectFitting.Elbow);
            }
        }

        [Fact]
        public void AirTerminalWindow_OkLoadsTheChosenTerminalWithTheSettingsValues()
        {
            using (new SettingsKept())
            {
                // The window is given an empty tree; the terminal node is found in the window's
                // own treeView.
                LayAirTerminalForms form = new LayAirTerminalForms(new System.Windows.Forms.TreeView(), doc);
                // The system type filter is set to show all terminals.
                Field<ComboBox>(form, "cmbSystemType").SelectedItem = "全部";
                System.Windows.Forms.TreeNode terminal = WelviVio.LIB.TreeViewTools.GetSelectedNode(Field<System.Windows.Forms.TreeView>(form, "treeView"), "单层百叶风口");
                // Showing the node's image and parameters fills the values that OK reads.
                form.GetType().GetMethod("DisPlayImgAndParameter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { terminal, null });
                // The selected node is stored where a click on the tree would store it.
                form.GetType().GetField("treeSelectedNode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, terminal);
                Handle(form, "btnOk_Click");

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("400x200", form.fs.Name);
                Assert.Equal(0, form.isOnFace);
                Assert.Equal(0, form.layType);
                Assert.Equal(2.7, form.airTerminalPara.OffSet);
                Assert.Equal(300, form.airTerminalPara.Flow);
                // OK saves the system type, the family and the type, joined by bars.
                Assert.Equal("全部|单层百叶风口|400x200", new UserSetting().GetValue("laysetting", "airterminal"));

                // The command places the library's terminal with the window's values.
                Lay(new CmdLayAirTerminal(), form.fs, new ILayForm(doc) { airTerminalPara = form.airTerminalPara, layTerminalType = form.layType }, new XYZ(1, 2, 0));
                FamilyInstance placed = Placed(form.fs).Single();
                // Flow is stored in internal units and read back in cubic metres per hour; the
                // window's 300 must survive the round trip.
                Assert.Equal(300, UnitUtils.ConvertFromInternalUnits(placed.get_Parameter("风口风量").AsDouble(), DisplayUnitType.DUT_CUBIC_METERS_PER_HOUR), 6);
                Assert.Equal(form.airTerminalPara.Speed, UnitUtils.ConvertFromInternalUnits(placed.get_Parameter("风口风速").AsDouble(), DisplayUnitType.DUT_METERS_PER_SECOND), 6);
                Assert.Equal(form.airTerminalPara.Drop, UnitUtils.ConvertFromInternalUnits(placed.get_Parameter("局部阻力").AsDouble(), DisplayUnitType.DUT_PASCALS), 6);
            }
        }

        [Fact]
        public void ListSortByNumber_OrdersTypesByTheirNumbers()
        {
            List<string> names = new List<string> { "DN100", "DN20", "400x200", "DN25" };
            names.Sort(new ListSortByNumber());
            // The types sort by the first number in each name: 20, 25, 100, then 400 from 400x200.
            Assert.Equal(new[] { "DN20", "DN25", "DN100", "400x200" }, names);
        }
    }
}
