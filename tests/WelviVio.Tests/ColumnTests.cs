/*
 * Runs the column module's commands and helpers against a plan loaded fresh from its model file
 * for each test, so no test sees another's edits. Ribbon commands are built by reflection from the
 * module's assembly and run through TestHost with their picks supplied in order. The insert steps
 * call ColumnCreator methods inside a transaction after Selection.Picks is filled. Private import
 * steps are invoked by reflection, with the controller's private level fields set first. Positions
 * are read back from LocationPoint and compared to six decimals.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CydaRio.ColumnModule;
using CydaRio.ColumnModule.Utils;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 011, columns, on a plan made for them (Models/Columns.model.xml: two levels, four
    /// grids, a 2 x 2 column type, two columns at (10,10) and (20,10), a wall 1 wide along y = 14).
    /// The align commands run from their ribbon class; the insert commands open their dialog first,
    /// so what its OK hands on (ColumnCreator with the dialog's ColumnDatum) runs here.
    /// </summary>
    public class ColumnTests
    {
        private static Document Plan()
        {
            // The path is resolved next to the test assembly, so the model file must be copied to
            // a Models folder in the output directory; each call loads a new document.
            return ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(ColumnTests).Assembly.Location), "Models", "Columns.model.xml"));
        }

        private static IExternalCommand Command(string className)
        {
            // GetType with throwOnError true makes a misspelled class name fail with an exception
            // instead of returning null, and the nonPublic flag lets Activator use a non-public
            // parameterless constructor.
            return (IExternalCommand)Activator.CreateInstance(typeof(ColumnCreator).Assembly.GetType(className, true), true);
        }

        private static XYZ PointOf(Document doc, int id)
        {
            // The cast throws if the element's location is not a point, so only point-placed
            // elements such as columns fit here.
            return ((LocationPoint)doc.GetElement(new ElementId(id)).Location).Point;
        }

        private static List<FamilyInstance> NewColumns(Document doc)
        {
            // Ids above 21 count as created by the test, since the plan's own columns are 20 and
            // 21; the result keeps document enumeration order, which some tests index into.
            return doc.Elements.OfType<FamilyInstance>().Where(c => c.Id.IntegerValue > 21).ToList();
        }

        /// <summary>What the insert dialog's OK hands on: the type, 2F as top level, offsets in mm, angle in degrees.</summary>
        private static ColumnCreator Creator(Document doc, double xOffset, double angle, bool autoRotate)
        {
            ColumnDatum data = new ColumnDatum();
            data.colSym = (FamilySymbol)doc.GetElement(new ElementId(11));
            data.level = global::Assist.AssistFunc.GetCurrentViewLevel(doc);
            data.idTopLevel = new ElementId(2);
            data.xOffset = xOffset;
            data.angle = angle;
            data.autoRotate = autoRotate;
            // ConvertUnit(true) turns the millimetre offsets into feet (304.8 becomes 1) and
            // leaves the angle in degrees, as the last test checks; the creator gets the converted
            // values.
            data.ConvertUnit(true);
            return new ColumnCreator(TestHost.Open(doc), data);
        }

        private static Result InTransaction(Document doc, Func<Result> work, params object[] picks)
        {
            // Picks is static, so it is cleared first to keep picks left by an earlier test from
            // feeding this one.
            Selection.Picks.Clear();
            foreach (object pick in picks) Selection.Picks.Enqueue(pick);
            // The creation methods change the document, so they run inside a transaction that is
            // committed before the result is returned.
            using (Transaction tran = new Transaction(doc, "test"))
            {
                tran.Start();
                Result result = work();
                tran.Commit();
                return result;
            }
        }

        private static void AssertPoint(XYZ p, double x, double y)
        {
            Assert.Equal(x, p.X, 6);
            Assert.Equal(y, p.Y, 6);
        }

        [Fact]
        public void ColAlignWall_moves_the_picked_columns_so_the_picked_edge_lies_on_the_wall_edge()
        {
            Document doc = Plan();
            Result result = TestHost.Run(Command("CydaRio.ColumnModule.CmdColAlignWall"), doc, out string message,
                new[] { new ElementId(20), new ElementId(21) },
                new Reference(doc.GetElement(new ElementId(20))) { GlobalPoint = new XYZ(10, 11, 0) },
                new Reference(doc.GetElement(new ElementId(13))) { GlobalPoint = new XYZ(15, 13.5, 0) });

            Assert.Equal(Result.Succeeded, result);
            // The column's upper edge (y = 11) goes onto the wall's lower side (y = 13.5).
            AssertPoint(PointOf(doc, 20), 10, 12.5);
            // Both columns move by the same 13.5 - 11 = 2.5, so column 21 also ends at y = 12.5
            // and keeps its x.
            AssertPoint(PointOf(doc, 21), 20, 12.5);
        }

        [Fact]
        public void ColumnAlignToWall_moves_the_columns_in_the_rectangle_onto_the_picked_wall_face()
        {
            Document doc = Plan();
            // Here the wall face is picked first, then the rectangle selection, then the column
            // edge, the reverse of the other align command.
            Result result = TestHost.Run(Command("CydaRio.ColumnModule.ColumnAlignToWall"), doc, out string message,
                new Reference(doc.GetElement(new ElementId(13))) { GlobalPoint = new XYZ(5, 13.5, 3) },
                new[] { new ElementId(20), new ElementId(21) },
                new Reference(doc.GetElement(new ElementId(20))) { GlobalPoint = new XYZ(10, 9, 0) });

            Assert.Equal(Result.Succeeded, result);
            // The column's lower edge (y = 9, drawn the way the wall runs) goes onto the face at y = 13.5.
            AssertPoint(PointOf(doc, 20), 10, 14.5);
            // The move is 13.5 - 9 = 4.5, so both centres go from y = 10 to y = 14.5, past the
            // face.
            AssertPoint(PointOf(doc, 21), 20, 14.5);
        }

        [Fact]
        public void ColumnAlignToWall_fails_on_a_column_edge_drawn_against_the_wall_and_moves_nothing()
        {
            Document doc = Plan();
            // Same wall face, but the edge picked at y = 11 lies on the wall's side of the column;
            // the command must fail with the given message and leave column 20 at (10,10).
            Result result = TestHost.Run(Command("CydaRio.ColumnModule.ColumnAlignToWall"), doc, out string message,
                new Reference(doc.GetElement(new ElementId(13))) { GlobalPoint = new XYZ(5, 13.5, 3) },
                new[] { new ElementId(20) },
                new Reference(doc.GetElement(new ElementId(20))) { GlobalPoint = new XYZ(10, 11, 0) });

            Assert.Equal(Result.Failed, result);
            Assert.Equal("所选柱子边与墙边不平行，无法进行对齐墙边操作！", message);
            AssertPoint(PointOf(doc, 20), 10, 10);
        }

        [Fact]
        public void ColumnAlignToWall_cancels_when_the_rectangle_holds_no_column()
        {
            Document doc = Plan();
            // The rectangle selection holds only element 5, which the grid tests use as a grid, so
            // no column is found and the column stays where it was.
            Result result = TestHost.Run(Command("CydaRio.ColumnModule.ColumnAlignToWall"), doc, out string message,
                new Reference(doc.GetElement(new ElementId(13))) { GlobalPoint = new XYZ(5, 13.5, 3) },
                new[] { new ElementId(5) });

            Assert.Equal(Result.Cancelled, result);
            AssertPoint(PointOf(doc, 20), 10, 10);
        }

        [Fact]
        public void ColumnInsert_on_a_grid_places_a_column_at_each_of_its_crossings_up_to_the_top_level()
        {
            Document doc = Plan();
            ColumnCreator creator = Creator(doc, 0, 0, false);

            // Element 5 is the single pick; the expected crossings are (0,0) and (0,10), checked
            // in creation order.
            Assert.Equal(Result.Succeeded, InTransaction(doc, creator.CreateAxisColumn, new ElementId(5)));

            List<FamilyInstance> columns = NewColumns(doc);
            Assert.Equal(2, columns.Count);
            AssertPoint(((LocationPoint)columns[0].Location).Point, 0, 0);
            AssertPoint(((LocationPoint)columns[1].Location).Point, 0, 10);
            // Top level 2 comes from the datum's idTopLevel and symbol 11 from its colSym, so
            // every new column must carry both.
            Assert.All(columns, c => Assert.Equal(2, c.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).AsElementId().IntegerValue));
            Assert.All(columns, c => Assert.Equal(11, c.Symbol.Id.IntegerValue));
        }

        [Fact]
        public void ColumnInsert_in_a_rectangle_places_one_column_on_each_crossing_of_the_grids_in_it()
        {
            Document doc = Plan();
            ColumnCreator creator = Creator(doc, 0, 0, false);

            // The array is cast to object so it is queued as one pick; otherwise params would
            // spread the three ids into three separate picks.
            Assert.Equal(Result.Succeeded, InTransaction(doc, creator.CreateRectColumn, (object)new[] { new ElementId(5), new ElementId(6), new ElementId(7) }));

            // Points are sorted by x so the check does not depend on the order in which the
            // rectangle's crossings were created.
            List<XYZ> points = NewColumns(doc).Select(c => ((LocationPoint)c.Location).Point).OrderBy(p => p.X).ToList();
            Assert.Equal(2, points.Count);
            AssertPoint(points[0], 0, 0);
            AssertPoint(points[1], 10, 0);
        }

        [Fact]
        public void ColumnInsert_at_points_shifts_by_the_offset_in_mm_and_turns_by_the_angle_until_Esc()
        {
            Document doc = Plan();
            // 304.8 mm becomes an x offset of 1 ft after ConvertUnit, and 30 degrees is the turn.
            ColumnCreator creator = Creator(doc, 304.8, 30, false);
            DlgColumnInsert dialog = new DlgColumnInsert(TestHost.Open(doc));

            // Two points are queued and the test expects exactly two columns from them.
            Assert.Equal(Result.Succeeded, InTransaction(doc, () => creator.CreatePointColumn(dialog), new XYZ(5, 5, 0), new XYZ(15, 5, 0)));

            List<FamilyInstance> columns = NewColumns(doc);
            Assert.Equal(2, columns.Count);
            LocationPoint first = (LocationPoint)columns[0].Location;
            // (5,5) shifted by the 1 ft x offset gives (6,5), and 30 degrees is π/6 radians.
            AssertPoint(first.Point, 6, 5);
            Assert.Equal(Math.PI / 6, first.Rotation, 6);
        }

        [Fact]
        public void ColumnInsert_dialog_saved_on_1F_opens_again_on_the_top_level_with_no_top_level_to_choose()
        {
            Document doc = Plan();
            using (DlgColumnInsert saving = new DlgColumnInsert(TestHost.Open(doc)))
            {
                // The first dialog is shown and its OK clicked while the active view is on 1F,
                // which is what saves its settings.
                saving.Show();
                ((System.Windows.Forms.Button)saving.Controls.Find("btnOK", true).Single()).PerformClick();
            }
            // A plan view on level 2 becomes the active view, so the next dialog opens on the top
            // level.
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "2F", GenLevel = (Level)doc.GetElement(new ElementId(2)) });

            using (DlgColumnInsert dialog = new DlgColumnInsert(TestHost.Open(doc)))
            {
                // No level lies above 2F; the saved top level 2F is not offered.
                Assert.Empty(((System.Windows.Forms.ComboBox)dialog.Controls.Find("cmbTopLevel", true).Single()).Items);
            }
        }

        [Fact]
        public void ColumnInsert_dialog_opens_with_no_family_to_place_on_a_program_version_whose_family_library_is_not_installed()
        {
            // The version is set before the dialog is constructed; the test then expects an empty
            // family list and a disabled OK.
            UIApplication uiApp = TestHost.Open(Plan());
            // The family library ships for 2014 only.
            uiApp.Application.VersionNumber = "2016";

            using (DlgColumnInsert dialog = new DlgColumnInsert(uiApp))
            {
                Assert.Empty(((System.Windows.Forms.ComboBox)dialog.Controls.Find("cmbColFamily", true).Single()).Items);
                Assert.False(((System.Windows.Forms.Button)dialog.Controls.Find("btnOK", true).Single()).Enabled);
            }
        }

        [Fact]
        public void ColumnInsert_turning_with_the_grids_takes_the_angle_of_the_slanted_grid_through_the_point()
        {
            Document doc = Plan();
            using (Transaction tran = new Transaction(doc, "grid"))
            {
                tran.Start();
                // The slanted grid runs from (-5,-5) to (15,15), so it passes through (5,5) at 45
                // degrees; it reuses type 4 and the grid category.
                doc.AddElement(new Grid { Name = "S", Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Grids), TypeId = new ElementId(4), Location = new LocationCurve(Line.CreateBound(new XYZ(-5, -5, 0), new XYZ(15, 15, 0))) });
                tran.Commit();
            }
            // autoRotate is true with a 60 degree angle, so the assertion shows which of the two
            // wins.
            ColumnCreator creator = Creator(doc, 0, 60, true);

            // InsertColumn returns a bool, which is mapped to a Result to fit InTransaction.
            InTransaction(doc, () => creator.InsertColumn(new XYZ(5, 5, 0)) ? Result.Succeeded : Result.Failed);

            // The given 60° is ignored: the column follows the 45° grid.
            Assert.Equal(Math.PI / 4, ((LocationPoint)NewColumns(doc)[0].Location).Rotation, 6);
        }

        /// <summary>A wall's profile part, as the import builds it: positive side on the right, 1 thick, 1000 mm to extend.</summary>
        private static ColumnProfilePart Part(int id, XYZ start, XYZ end)
        {
            // The unit direction (x, y) turned to (y, -x) points to the right of the wall, and
            // times 0.5 it is half the thickness; a wall from (0,0) to (10,0) gets right =
            // (0,-0.5).
            XYZ right = new XYZ((end - start).Normalize().Y, -(end - start).Normalize().X, 0) * 0.5;
            // The 1000 mm extension is passed in feet, 1000 / 304.8 ≈ 3.28.
            return new ColumnProfilePart(new ElementId(id), start, end, 0, start + right, end + right, start - right, end - right, false, id, 1000 / 304.8, true);
        }

        [Fact]
        public void Irregular_column_profile_of_two_walls_meeting_in_the_box_is_one_closed_L_cut_1000_mm_past_the_corner()
        {
            Document doc = Plan();
            ExternalCommandData data = new ExternalCommandData(TestHost.Open(doc));
            List<ColumnProfilePart> parts = new List<ColumnProfilePart> { Part(1, XYZ.Zero, new XYZ(10, 0, 0)), Part(2, XYZ.Zero, new XYZ(0, 10, 0)) };
            // The box from (-2,-2) to (3,3) holds only the corner where the walls meet at the
            // origin.
            ColumnLoopSearcher searcher = new ColumnLoopSearcher(data, parts, false, new XYZ(-2, -2, 0), new XYZ(3, 3, 0));

            List<List<Curve>> profiles = new List<List<Curve>>();
            List<KeyValuePair<string, Curve>> shown = new List<KeyValuePair<string, Curve>>(), hidden = new List<KeyValuePair<string, Curve>>();
            searcher.GetEdgeLoopsByEdgeList(ref profiles, ref shown, ref hidden);

            Assert.Single(profiles);
            // StructureLoopSearcher orders the single profile's curves into one loop; an L outline
            // has six edges.
            List<Curve> loop = new StructureLoopSearcher(data, true).GetEdgeLoopsByEdgeList(profiles[0]);
            Assert.Equal(6, loop.Count);
            List<XYZ> corners = loop.Select(c => c.get_EndPoint(0)).ToList();
            Assert.Contains(corners, p => p.IsAlmostEqualTo(new XYZ(-0.5, -0.5, 0)));
            Assert.Contains(corners, p => p.IsAlmostEqualTo(new XYZ(0.5, 0.5, 0)));
            // The wall along y spans x from -0.5 to 0.5, and the cut lies 1000 mm beyond that, so
            // the largest x is 0.5 + 3.28 ≈ 3.78.
            Assert.Equal(0.5 + 1000 / 304.8, corners.Max(p => p.X), 6);
        }

        /// <summary>A private step of the import, as Import runs it after the settings dialog's OK.</summary>
        private static Result Step(ImportColumnControler controler, string name, params object[] args)
        {
            // GetMethod returns null if the method is renamed, so a renamed step fails here with a
            // null reference rather than an assertion.
            Result result = (Result)typeof(ImportColumnControler).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(controler, args);
            // The failure text shows the step name and its last argument, which for these steps is
            // the message string.
            Assert.True(result == Result.Succeeded, name + ": " + args.Last());
            return result;
        }

        [Fact]
        public void ImportIrregularColumn_behind_its_dialog_makes_a_column_family_of_the_walls_outline_and_places_it()
        {
            Document doc = Plan();
            ExternalCommandData data = new ExternalCommandData(TestHost.Open(doc));
            // The walls 14 and 15 meet at (40,0); the box holds their corner only.
            List<ColumnProfilePart> parts = new List<ColumnProfilePart> { Part(14, new XYZ(40, 0, 0), new XYZ(50, 0, 0)), Part(15, new XYZ(40, 0, 0), new XYZ(40, 10, 0)) };
            ImportSettingForm form = new ImportSettingForm(data, parts, new XYZ(38, -2, 0), new XYZ(43, 3, 0));
            List<List<Curve>> profile = form.ProfileCurves;

            ImportColumnControler controler = new ImportColumnControler(data);
            // The private level fields are set by hand because the steps are run without the
            // settings dialog.
            typeof(ImportColumnControler).GetField("m_BottomLevel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controler, doc.GetElement(new ElementId(1)));
            typeof(ImportColumnControler).GetField("m_TopLevel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controler, doc.GetElement(new ElementId(2)));
            List<string> paths = new List<string>();
            // The steps run in the order Import uses: search outlines, build families, load their
            // files, then place the elements.
            Step(controler, "SearchColumnInfos", profile, "异形柱", "");
            // The array is kept in a variable and passed as the params array itself, so any ref or
            // out values Invoke writes back stay readable in it.
            object[] create = { paths, "" };
            Step(controler, "CreateFamiliesAndSymbols", create);
            Step(controler, "LoadFamiliesFile", paths, "");
            Step(controler, "CreateElements", "");

            FamilyInstance column = NewColumns(doc).Single();
            Assert.Equal("异形柱", column.Symbol.Family.Name);
            Assert.Equal("type1", column.Symbol.Name);
            // Top level 2 comes from m_TopLevel; for y the outline spans -0.5 to 0.5 + 3.28, whose
            // middle is 1000 / 304.8 / 2 ≈ 1.64.
            Assert.Equal(2, column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).AsElementId().IntegerValue);
            // Placed at the middle of the outline's box: x from 39.5 to 40.5 + 1000 mm.
            AssertPoint(((LocationPoint)column.Location).Point, 40 + 1000 / 304.8 / 2, 40 + 1000 / 304.8 / 2 - 40);
        }

        [Fact]
        public void Curves_that_do_not_close_give_no_loop()
        {
            // Both lines end at (1,0), but their other ends, (0,0) and (0,1), never meet, so the
            // chain cannot close.
            List<Curve> open = new List<Curve> { Line.CreateBound(XYZ.Zero, new XYZ(1, 0, 0)), Line.CreateBound(new XYZ(0, 1, 0), new XYZ(1, 0, 0)) };
            Assert.Empty(new StructureLoopSearcher(new ExternalCommandData(TestHost.Open(Plan())), true).GetEdgeLoopsByEdgeList(open));
        }

        [Fact]
        public void ColumnDatum_converts_the_offsets_between_mm_and_feet_and_keeps_the_angle_in_degrees()
        {
            // 304.8 mm is 1 ft and -609.6 mm is -2 ft; converting back with false restores 304.8,
            // and the angle stays at 90 both ways.
            ColumnDatum data = new ColumnDatum { xOffset = 304.8, yOffset = -609.6, angle = 90 };
            data.ConvertUnit(true);
            Assert.Equal(1, data.xOffset, 9);
            Assert.Equal(-2, data.yOffset, 9);
            Assert.Equal(90, data.angle);
            data.ConvertUnit(false);
            Assert.Equal(304.8, data.xOffset, 9);
        }
    }
}
