/*
 * Tests the shipped door and window, about box, structure import and ramp code, mostly by
 * reflection on its non-public types, fields and methods. Plan builds the document each test
 * starts from, LibraryType presses the insert window's OK to get a library door or window type and
 * its tag symbol, and AddInstance places hosted instances directly. Where code reads picked points
 * or ids, Selection.Picks is cleared and filled before that code is invoked, because it takes its
 * picks from that queue in order. Results are checked on the elements found in the document
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CydaRio.DoorWinModule;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 011's architecture jobs on the shipped libraries and resources: the about box, door and
    /// window insertion and numbering, the structure import's transaction, the ramp's slope. Their
    /// windows are modal, so each is opened on its own and its buttons pressed as the user would.
    /// </summary>
    public class ArchitectureTests
    {
        /// <summary>A plan of level 1F with a 240 mm wall along X.</summary>
        private static Document Plan(out Wall wall)
        {
            Document doc = new Document();
            Level level = (Level)doc.AddElement(new Level { Name = "1F" });
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "1F", GenLevel = level });
            // Lengths are in feet, so 240 / 304.8 turns the 240 mm width into about 0.787 ft.
            WallType type = (WallType)doc.AddElement(new WallType { Name = "240", Width = 240 / 304.8 });
            // The wall runs 30 ft along X from the origin. Its category is set so that code
            // filtering by the walls category finds it.
            wall = (Wall)doc.AddElement(new Wall { LevelId = level.Id, TypeId = type.Id, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls), Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(30, 0, 0))) });
            return doc;
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // Searching nested controls, Single fails the test when a control's name is missing or
            // used twice.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static FamilySymbol LibraryType(Document doc, bool door)
        {
            // For tests that need only the type, the tag symbol is discarded.
            return LibraryType(doc, door, out _);
        }

        /// <summary>The library's type that the insert window's 确定 hands on, created in the document as its command creates it, and the first type of the tag family it names, loaded as its command loads it.</summary>
        private static FamilySymbol LibraryType(Document doc, bool door, out FamilySymbol tag)
        {
            // Passing true makes a renamed or missing dialog type throw here instead of giving
            // null.
            Type dialog = typeof(CmdDoorInsert).Assembly.GetType("CydaRio.DoorWinModule.DlgDoorWinInsert", true);
            // Activator picks the constructor taking the UIApplication and the door flag.
            // Disposing the form closes it.
            using (Form dlg = (Form)Activator.CreateInstance(dialog, TestHost.Open(doc), door))
            {
                // Show, not ShowDialog, so the test can press its buttons without blocking.
                dlg.Show();
                Find<Button>(dlg, "btnOK").PerformClick();
                // m_datum is read only after the click, which is what fills it.
                object datum = dialog.GetField("m_datum").GetValue(dlg);
                // The datum's m_symbol is created as a type in the document, so later instances
                // can use it.
                FamilySymbol type = ((SolneRio.DataManager.DbFamilySymbol)datum.GetType().GetField("m_symbol").GetValue(datum)).Create(doc);
                // The tag family is loaded into the document and its first symbol is used.
                tag = ((SolneRio.DataManager.DbFamily)dialog.GetProperty("TagDbFamily").GetValue(dlg)).Load(doc).Symbols.Cast<FamilySymbol>().First();
                return type;
            }
        }

        private static FamilyInstance AddInstance(Document doc, Wall wall, FamilySymbol symbol, double x)
        {
            // The instance sits on the wall's line at (x, 0, 0), hosted by that wall and on its
            // level.
            FamilyInstance instance = (FamilyInstance)doc.AddElement(new FamilyInstance { TypeId = symbol.Id, Category = symbol.Category, LevelId = wall.LevelId, HostId = wall.Id, Location = new LocationPoint(new XYZ(x, 0, 0), 0) });
            // An empty Mark is added because the numbering code writes ALL_MODEL_MARK and the
            // tests read it back.
            instance.AddParameter("Mark", StorageType.String, "", BuiltInParameter.ALL_MODEL_MARK);
            return instance;
        }

        [Fact]
        public void CmdAbout_TheBoxOpensOnItsIconAndUpdateLogAndUnfoldsTheLog()
        {
            using (WelviVio.Controls.AboutBox box = new WelviVio.Controls.AboutBox())
            {
                box.Show();
                Button update = Find<Button>(box, "buttonShowUpdate");
                // The folded height is kept to compare after the log unfolds.
                int folded = box.Height;
                update.PerformClick();
                Assert.Equal("隐藏更新", update.Text);
                Assert.True(box.Height > folded);
            }
        }

        [Fact]
        public void DoorAndWinInsert_OkGivesTheLibrarysTypeWithTheDoorSizesItIsNamedBy()
        {
            Document doc = Plan(out _);

            FamilySymbol door = LibraryType(doc, true), window = LibraryType(doc, false);

            // Feet back to whole millimetres: a stored 6.8898 ft gives 6.8898 × 304.8 ≈ 2100.
            Func<FamilySymbol, BuiltInParameter, double> mm = (s, p) => Math.Round(s.get_Parameter(p).AsDouble() * 304.8);
            Assert.Equal(new[] { 900.0, 2100.0 }, new[] { mm(door, BuiltInParameter.DOOR_WIDTH), mm(door, BuiltInParameter.DOOR_HEIGHT) });
            Assert.Equal(BuiltInCategory.OST_Windows, (BuiltInCategory)window.Category.Id.IntegerValue);
            // Windows are checked through the DOOR_WIDTH and DOOR_HEIGHT parameters too.
            Assert.Equal(new[] { 1500.0, 1500.0 }, new[] { mm(window, BuiltInParameter.DOOR_WIDTH), mm(window, BuiltInParameter.DOOR_HEIGHT) });
        }

        /// <summary>What CmdDoorInsert runs after 确定 placing by points, its threshold at 100 mm, each door numbered and tagged.</summary>
        [Fact]
        public void DoorInsert_ByPointsPutsTheDoorsIntoThePickedWallTaggedAwayFromTheirSwing_AndDropsOneOverlapping()
        {
            Document doc = Plan(out Wall wall);
            FamilySymbol door = LibraryType(doc, true, out FamilySymbol tag);
            Type insert = typeof(CmdDoorInsert).Assembly.GetType("CydaRio.DoorWinModule.ImpDoorWinInsert", true);
            // The datum is made with nonPublic true, so its non-public parameterless constructor
            // may be used.
            object imp = Activator.CreateInstance(insert, TestHost.Open(doc), Activator.CreateInstance(insert.Assembly.GetType("CydaRio.DoorWinModule.DoorWinDatum"), true));
            insert.GetProperty("AddTag").SetValue(imp, true);
            insert.GetProperty("TagFamilysymbol").SetValue(imp, tag);
            insert.GetProperty("FirstTagString").SetValue(imp, "M");
            insert.GetProperty("SecondTagString").SetValue(imp, "<默认编号>");
            // Picked: x = 8 on the wall, a point beside it, x = 20 just off its line, x = 9 overlapping the first.
            Selection.Picks.Clear();
            foreach (XYZ pick in new[] { new XYZ(8, 0, 0), new XYZ(14, 3, 0), new XYZ(20, 0.3, 0), new XYZ(9, 0, 0) }) Selection.Picks.Enqueue(pick);
            // The threshold goes in as the string "100", as the window's text box gives it.
            insert.GetMethod("PickPtInsert").Invoke(imp, new object[] { BuiltInCategory.OST_Doors, door, "100" });

            // Filtering by the door symbol leaves out the tags and anything else placed.
            FamilyInstance[] doors = doc.Elements.OfType<FamilyInstance>().Where(d => d.Symbol == door).ToArray();
            // Only two doors remain, in this order. The one at x = 20 lies at y = 0, so the pick
            // 0.3 ft off the line was moved onto the wall.
            Assert.Equal(new[] { 20.0, 9.0 }, doors.Select(d => ((LocationPoint)d.Location).Point.X));
            // Each door must be hosted by the wall, have a sill of 100 mm after rounding, and
            // carry the mark built from the tag strings.
            Assert.All(doors, d => Assert.Equal(new object[] { wall.Id, 0.0, 100.0, "M0921" }, new object[] { d.HostId, ((LocationPoint)d.Location).Point.Y, Math.Round(d.get_Parameter(BuiltInParameter.INSTANCE_SILL_HEIGHT_PARAM).AsDouble() * 304.8), d.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString() }));
            // Each tag stands 3 ft out of the wall's face, on the side the door does not open to.
            IndependentTag[] tags = doc.Elements.OfType<IndependentTag>().ToArray();
            // One tag per door, in the doors' order.
            Assert.Equal(doors.Select(d => d.Id), tags.Select(t => t.TaggedLocalElementId));
            // The offset is half the 240 mm wall (120 / 304.8 ≈ 0.394 ft) plus 3 ft toward −Y. A
            // door at (20, 0, 0) gives a head at about (20, −3.394, 0).
            Assert.All(tags, t => Assert.True(t.TagHeadPosition.IsAlmostEqualTo(((LocationPoint)doc.GetElement(t.TaggedLocalElementId).Location).Point - new XYZ(0, 120 / 304.8 + 3, 0))));
        }

        [Fact]
        public void CmdDoorWinTagInsert_OkNumbersAndTagsThePickedWindowsOfTheFirstOnesType()
        {
            Document doc = Plan(out Wall wall);
            // c1515 and door come from the window and door libraries.
            FamilySymbol c1515 = LibraryType(doc, false), door = LibraryType(doc, true);
            FamilySymbol c1815 = null;
            using (Transaction t = new Transaction(doc, "type"))
            {
                t.Start();
                // Duplicating needs an open transaction. C1815 is a second type of the same window
                // family.
                c1815 = (FamilySymbol)c1515.Duplicate("C1815");
                t.Commit();
            }
            // Two C1515 windows at x = 4 and 16, one C1815 at 10 and a door at 22, all on the
            // wall.
            FamilyInstance first = AddInstance(doc, wall, c1515, 4), other = AddInstance(doc, wall, c1815, 10), second = AddInstance(doc, wall, c1515, 16), doorHere = AddInstance(doc, wall, door, 22);
            UIApplication uiApp = TestHost.Open(doc);
            Type dialog = typeof(CmdDoorWinTagInsert).Assembly.GetType("CydaRio.DoorWinModule.DlgDoorWinTagInsert", true);
            using (Form dlg = (Form)Activator.CreateInstance(dialog, uiApp))
            {
                dlg.Show();
                // The options chosen are windows, the current selection, and by type.
                Find<RadioButton>(dlg, "rbtWin").Checked = true;
                Find<RadioButton>(dlg, "rbSelection").Checked = true;
                Find<CheckBox>(dlg, "cbByType").Checked = true;
                // The tag family shown by default is checked before OK.
                Assert.Equal("窗标记", Find<System.Windows.Forms.ComboBox>(dlg, "cbxSymbol").Text);
                Find<Button>(dlg, "btnOk").PerformClick();

                // The user selects the four; only the windows of the first one's type are numbered.
                Selection.Picks.Clear();
                Selection.Picks.Enqueue(new List<ElementId> { first.Id, other.Id, second.Id, doorHere.Id });
                // TagPicked is static and non-public. It takes the dialog for its settings and
                // reads the id list queued above.
                typeof(CmdDoorWinTagInsert).GetMethod("TagPicked", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { uiApp, dlg });
            }

            // The other type's window and the door keep their empty marks.
            Assert.Equal(new[] { "C1515", "", "C1515", "" }, new[] { first, other, second, doorHere }.Select(i => i.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString()));
            IndependentTag[] tags = doc.Elements.OfType<IndependentTag>().ToArray();
            Assert.Equal(new[] { first.Id, second.Id }, tags.Select(t => t.TaggedLocalElementId));
            Assert.All(tags, t => Assert.Equal("HY_窗标记", ((FamilySymbol)doc.GetElement(t.GetTypeId())).Family.Name));
            // Each tag is over its window in the plan.
            Assert.All(tags, t => Assert.True(new XYZ(t.TagHeadPosition.X, t.TagHeadPosition.Y, 0).IsAlmostEqualTo(((LocationPoint)doc.GetElement(t.TaggedLocalElementId).Location).Point)));
        }

        [Fact]
        public void StructureImportCommands_LeaveTheTransactionToTheImporterWhichOpensItsOwn()
        {
            foreach (Type command in new[] { typeof(CydaRio.ImportStructureProject.StructureImport), typeof(CydaRio.ImportStructureProject.ImportCommand), typeof(CydaRio.ImportStructureProject.ImportFromXMLFileCommand) })
            {
                // A command without the attribute gives null here, so the cast's Mode access fails
                // the test.
                Assert.Equal(TransactionMode.Manual, ((TransactionAttribute)Attribute.GetCustomAttribute(command, typeof(TransactionAttribute))).Mode);
            }
        }

        [Fact]
        public void CreateRampForm_ShowsEachSegmentsSlopeAsTheAngleOfItsRiseOverItsLength()
        {
            Document doc = Plan(out _);
            // 2000 mm up over 20 ft (6096 mm): atan(2000 / 6096).
            List<CydaRio.Ramp.SegmentData> segments = new List<CydaRio.Ramp.SegmentData>
            {
                new CydaRio.Ramp.SegmentData(new XYZ(0, 0, 0), new XYZ(20, 0, 0), 0, 0, 2000, 1500, 1500)
            };
            // The lists are the floor type names, the level names and their elevations, then the
            // segments.
            using (CydaRio.Ramp.CreateRampForm form = new CydaRio.Ramp.CreateRampForm(new ExternalCommandData(TestHost.Open(doc)), new List<string> { "楼板" }, new List<string> { "1F" }, new List<double> { 0 }, segments))
            {
                DataGridViewRow row = Find<DataGridView>(form, "dgvSegmentSInfo").Rows[0];
                // Cells are compared as strings, so the formatting is checked too: the length in
                // whole millimetres (20 × 304.8 = 6096) and the angle in degrees to two decimals.
                Assert.Equal("6096", row.Cells[5].Value);
                Assert.Equal("18.16", row.Cells[6].Value);
            }
        }
    }
}
