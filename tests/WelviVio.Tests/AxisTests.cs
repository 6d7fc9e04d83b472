/*
 * Small in-memory plan documents are built, grids and walls are added, and the axis, dictionary
 * and tool commands are run against them. Results are checked by grid names and curve end points.
 * Commands either run whole through TestHost.Run with their picks passed in, or their worker
 * classes are called inside InTransaction, which first fills the static Selection.Picks queue that
 * the picks are taken from in order. Non-public workers are reached by reflection with their exact
 * names and argument lists, so renaming or changing their signatures breaks these tests at run
 * time rather than at compile time. Plan coordinates are in feet while offsets and spacings are
 * passed in millimetres: 3048 mm is 10 ft.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CydaRio.AxisModule;
using CydaRio.DictModule;
using CydaRio.ToolsModule;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 011, axes and grids, the dictionary and the tools. Commands without a dialog run from
    /// their ribbon class on a stand-in plan; the others from what their dialog's OK runs.
    /// </summary>
    public class AxisTests
    {
        /// <summary>
        /// Every test that adds grids relies on this single grid type: AddGrid takes the first one,
        /// and several tests call Single() on the grid types and would throw if there were more.
        /// </summary>
        private static Document Plan()
        {
            Document doc = new Document();
            Level level = (Level)doc.AddElement(new Level { Name = "1F" });
            // The view's level is what AddWall reads, so walls land on 1F, the level the room and
            // wall commands see through the active view.
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "1F", GenLevel = level, SketchPlane = new SketchPlane() });
            doc.AddElement(new GridType { Name = "6.5mm 编号" });
            return doc;
        }

        private static Grid AddGrid(Document doc, string name, Curve curve)
        {
            // Each grid gets the document's first grid type, so a grid made from a seed can be
            // compared by type id with the seed.
            return (Grid)doc.AddElement(new Grid { Name = name, Location = new LocationCurve(curve), TypeId = doc.Elements.OfType<GridType>().First().Id });
        }

        private static Grid AddGrid(Document doc, string name, double x0, double y0, double x1, double y1)
        {
            // Coordinates are in feet and z is always 0, so every grid lies flat in the plan.
            return AddGrid(doc, name, Line.CreateBound(new XYZ(x0, y0, 0), new XYZ(x1, y1, 0)));
        }

        private static Wall AddWall(Document doc, double x0, double y0, double x1, double y1)
        {
            // The wall category is set explicitly; without it the wall is not in the walls
            // category that the document's walls are read from.
            return (Wall)doc.AddElement(new Wall { LevelId = doc.ActiveView.GenLevel.Id, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls), Location = new LocationCurve(Line.CreateBound(new XYZ(x0, y0, 0), new XYZ(x1, y1, 0))) });
        }

        /// <summary>Grids by name, with their curves' ends.</summary>
        private static Dictionary<string, Curve> Grids(Document doc)
        {
            // ToDictionary throws on two grids with the same name, so use this only where names
            // are unique; segments of a multi-segment grid share a name and are read by id
            // instead.
            return doc.Elements.OfType<Grid>().ToDictionary(g => g.Name, g => g.Curve);
        }

        /// <summary>The command class as the ribbon names it.</summary>
        private static IExternalCommand Command(string className)
        {
            // GetType with throwOnError true fails loudly on a misspelt class name, and the true
            // passed to CreateInstance accepts a non-public parameterless constructor.
            return (IExternalCommand)Activator.CreateInstance(typeof(CmdAddAxis).Assembly.GetType(className, true), true);
        }

        private static ExternalCommandData CommandData(Document doc)
        {
            return new ExternalCommandData(TestHost.Open(doc));
        }

        /// <summary>Runs the work in a transaction with the picks queued, as the command does after its dialog.</summary>
        private static void InTransaction(Document doc, Action work, params object[] picks)
        {
            // The pick queue is static and outlives each test, so leftover picks from an earlier
            // test would otherwise be consumed here first.
            Selection.Picks.Clear();
            foreach (object pick in picks) Selection.Picks.Enqueue(pick);
            // If the work throws, Commit is skipped and the exception reaches the test; the
            // transaction is still disposed by the using block.
            using (Transaction tran = new Transaction(doc, "test"))
            {
                tran.Start();
                work();
                tran.Commit();
            }
        }

        private static void AssertLine(Curve curve, double x0, double y0, double x1, double y1)
        {
            // The failure message carries the actual point, so a wrong end shows where it went; a
            // curve drawn the other way round fails here even if it covers the same segment.
            Assert.True(curve.get_EndPoint(0).IsAlmostEqualTo(new XYZ(x0, y0, 0), 1e-6), "start " + curve.get_EndPoint(0));
            Assert.True(curve.get_EndPoint(1).IsAlmostEqualTo(new XYZ(x1, y1, 0), 1e-6), "end " + curve.get_EndPoint(1));
        }

        private static string[] NamesByX(Document doc)
        {
            // Ordering is by start X, which reads left to right only for the vertical grids these
            // tests use.
            return doc.Elements.OfType<Grid>().OrderBy(g => g.Curve.get_EndPoint(0).X).Select(g => g.Name).ToArray();
        }

        // ---- the jobs ----

        [Fact]
        public void CmdAddAxis_OffsetCreateAxis_AddsAParallelGridTheOffsetAwayOnThePickedSide()
        {
            Document doc = Plan();
            // A vertical seed on x = 0 from y = 0 to 10.
            Grid seed = AddGrid(doc, "1", 0, 0, 0, 10);
            AixsCreator creator = new AixsCreator(CommandData(doc));

            // The pick (5,5) lies on the +X side, so the 3048 mm offset, which is 10 ft, puts the
            // new grid on x = 10.
            InTransaction(doc, () => Assert.Equal(Result.Succeeded, creator.OffsetCreateAxis(seed, "2", 3048)), new XYZ(5, 5, 0));

            AssertLine(Grids(doc)["2"], 10, 0, 10, 10);
            // The new grid takes the seed's grid type.
            Assert.Equal(seed.GridType.Id, doc.Elements.OfType<Grid>().Single(g => g.Name == "2").GridType.Id);
        }

        [Fact]
        public void CmdCreateGridByWall_GridsAlongTheWalls_NumbersAcrossAndLettersAlong()
        {
            Document doc = Plan();
            // A 20 by 30 rectangle of walls, listed out of order: the vertical wall on x = 0 still
            // becomes "1", so the numbers follow X and not the list order.
            Wall[] walls = { AddWall(doc, 20, 0, 20, 30), AddWall(doc, 0, 0, 0, 30), AddWall(doc, 0, 0, 20, 0), AddWall(doc, 0, 30, 20, 30) };
            GridType type = doc.Elements.OfType<GridType>().First();

            // The last argument is the extension in feet: with 1 each grid reaches 1 ft past its
            // wall's ends, so the wall from y = 0 to 30 gives a grid from −1 to 31.
            GridCreatorByCurve creator = new GridCreatorByCurve(CommandData(doc), type, 1);
            InTransaction(doc, () => creator.CreateGridByCurves(walls.Select(w => ((LocationCurve)w.Location).Curve).ToList()));

            Dictionary<string, Curve> grids = Grids(doc);
            Assert.Equal(new[] { "1", "2", "A", "B" }, grids.Keys.OrderBy(n => n));
            AssertLine(grids["1"], 0, -1, 0, 31);
            AssertLine(grids["2"], 20, -1, 20, 31);
            AssertLine(grids["A"], -1, 0, 21, 0);
            AssertLine(grids["B"], -1, 30, 21, 30);
        }

        [Fact]
        public void CmdCreateGridByWall_AfterGridsAAThenB_LettersGoOnFromAA()
        {
            Document doc = Plan();
            // Existing letter grids AA and B are far above the walls; the new letters continue
            // after AA, the label that sorts highest, giving AB and AC, and B is left as it is.
            AddGrid(doc, "AA", -5, 100, 25, 100);
            AddGrid(doc, "B", -5, 110, 25, 110);
            Wall[] walls = { AddWall(doc, 0, 0, 20, 0), AddWall(doc, 0, 30, 20, 30) };

            // Extension 0 leaves each new grid exactly on its wall's line.
            GridCreatorByCurve creator = new GridCreatorByCurve(CommandData(doc), doc.Elements.OfType<GridType>().First(), 0);
            InTransaction(doc, () => creator.CreateGridByCurves(walls.Select(w => ((LocationCurve)w.Location).Curve).ToList()));

            Dictionary<string, Curve> grids = Grids(doc);
            Assert.Equal(new[] { "AA", "AB", "AC", "B" }, grids.Keys.OrderBy(n => n));
            AssertLine(grids["AB"], 0, 0, 20, 0);
            AssertLine(grids["AC"], 0, 30, 20, 30);
        }

        [Fact]
        public void CmdGreateGridByCurve_OverlappingLinesMergeAndArcsWithAnExtensionBecomeMultiSegmentGrids()
        {
            Document doc = Plan();
            // The two lines overlap on y = 5 to 10 and merge into one grid; the arc has radius 10
            // about (50,0) and runs from (60,0) to (50,10).
            List<Curve> curves = new List<Curve>
            {
                Line.CreateBound(new XYZ(0, 0, 0), new XYZ(0, 10, 0)),
                Line.CreateBound(new XYZ(0, 5, 0), new XYZ(0, 20, 0)),
                Arc.Create(new XYZ(50, 0, 0), 10, 0, Math.PI / 2, XYZ.BasisX, XYZ.BasisY)
            };
            // Extension 2: the merged line becomes (0,−2) to (0,22), and the arc gets straight
            // extensions at both ends.
            GridCreatorByCurve creator = new GridCreatorByCurve(CommandData(doc), doc.Elements.OfType<GridType>().First(), 2);
            InTransaction(doc, () => creator.CreateGridByCurves(curves));

            MultiSegmentGrid arcGrid = doc.Elements.OfType<MultiSegmentGrid>().Single();
            Assert.Equal("A", arcGrid.Name);
            Curve[] segments = arcGrid.GetGridIds().Select(id => ((Grid)doc.GetElement(id)).Curve).ToArray();
            // A straight piece, the arc, then another straight piece: the first piece runs from
            // (60,−2) to the arc's start (60,0), along the arc's tangent there.
            Assert.Equal(new[] { typeof(Line), typeof(Arc), typeof(Line) }, segments.Select(s => s.GetType()));
            AssertLine(segments[0], 60, -2, 60, 0);
            Grid line = doc.Elements.OfType<Grid>().Single(g => g.Name == "1");
            AssertLine(line.Curve, 0, -2, 0, 22);
        }

        [Fact]
        public void CmdGridsAlignment_MovesEachGridsNearEndToThePickedPointsProjection()
        {
            Document doc = Plan();
            Grid a = AddGrid(doc, "1", 0, 0, 0, 10);
            Grid b = AddGrid(doc, "2", 5, 0, 5, 10);
            Grid c = AddGrid(doc, "3", 9, 0, 9, 10);

            // Grids 1 and 2 are selected and (2,15) picked; each selected grid's end nearer the
            // pick, here y = 10, moves to the pick's projection on its line, y = 15, while grid 3,
            // not selected, keeps its ends.
            Result result = TestHost.Run(Command("CydaRio.AxisModule.CmdGridsAlignment"), doc, out string message, new List<ElementId> { a.Id, b.Id }, new XYZ(2, 15, 0));

            Assert.Equal(Result.Succeeded, result);
            Dictionary<string, Curve> grids = Grids(doc);
            AssertLine(grids["1"], 0, 0, 0, 15);
            AssertLine(grids["2"], 5, 0, 5, 15);
            AssertLine(grids["3"], 9, 0, 9, 10);
            // The old element is no longer valid: the aligned grid is a new element that replaces
            // it.
            Assert.False(a.IsValidObject);
        }

        [Fact]
        public void CmdMain_AuxiliaryConversion_MakesThePickedMainGridAnAuxiliaryOfThePreviousOne()
        {
            Document doc = Plan();
            AddGrid(doc, "1", 0, 0, 0, 10);
            Grid second = AddGrid(doc, "2", 10, 0, 10, 10);
            AddGrid(doc, "3", 20, 0, 20, 10);

            // Picking grid 2 makes it an auxiliary of 1, labelled "1/1", and grid 3 moves down to
            // "2".
            Result result = TestHost.Run(new CmdMain_AuxiliaryConversion(), doc, out string message, second.Id);

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(new[] { "1", "1/1", "2" }, NamesByX(doc));
        }

        [Fact]
        public void CmdRenameAxis_RenameOne_ToATakenLabel_SwapsTheTwoLabels()
        {
            Document doc = Plan();
            Grid first = AddGrid(doc, "1", 0, 0, 0, 10);
            AddGrid(doc, "2", 10, 0, 10, 10);
            AddGrid(doc, "3", 20, 0, 20, 10);

            // Grid "1" takes the label "3", held by the grid on x = 20, which takes "1" in turn;
            // the grid in between keeps "2".
            InTransaction(doc, () => new RenameAxis(CommandData(doc)).RenameOne(first, "3"));

            Assert.Equal(new[] { "3", "2", "1" }, NamesByX(doc));
        }

        [Fact]
        public void CmdRenameMoreAxis_RenumbersTheParallelGridsFromTheStartGridToTheEndGrid()
        {
            Document doc = Plan();
            Grid start = AddGrid(doc, "5", 0, 0, 0, 10);
            AddGrid(doc, "7", 10, 0, 10, 10);
            Grid end = AddGrid(doc, "6", 20, 0, 20, 10);
            AddGrid(doc, "8", 30, 0, 30, 10);
            // SortAxisBy2Pt is looked up by its full name, constructed with the command data, and
            // its non-public SortLineAxis invoked with the first member of its nested ReNameTag
            // enum.
            Type sortType = typeof(CmdRenameMoreAxis).Assembly.GetType("CydaRio.AxisModule.SortAxisBy2Pt");
            object sort = Activator.CreateInstance(sortType, CommandData(doc));
            object autoSort = Enum.ToObject(sortType.GetNestedType("ReNameTag"), 0);
            MethodInfo sortLineAxis = sortType.GetMethod("SortLineAxis", BindingFlags.Instance | BindingFlags.NonPublic);

            // What Sort runs once the dialog gave "1" and the start and end grids are picked.
            object result = null;
            // The start grid "5" at x = 0 and the end grid "6" at x = 20 bound the range, so the
            // grids at 0, 10 and 20 become 1, 2 and 3, while "8" at x = 30, outside the range,
            // keeps its name.
            InTransaction(doc, () => result = sortLineAxis.Invoke(sort, new object[] { "1", start, end, autoSort, "" }));

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(new[] { "1", "2", "3", "8" }, NamesByX(doc));
        }

        [Fact]
        public void CmdWallToAxis_OnTheAxesModel_JoinsCollinearWallsIntoOneGridEach()
        {
            // The model file is read from the Models folder next to the test assembly.
            Document doc = ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(AxisTests).Assembly.Location), "Models", "Axes.model.xml"));
            // New grids are found by skipping this many, which holds as long as added elements
            // come after the loaded ones in doc.Elements.
            int before = doc.Elements.OfType<Grid>().Count();

            // Walls 10, 12 and 14 of the loaded model are selected; they give two grids, so two of
            // them are joined into one.
            Result result = TestHost.Run(Command("CydaRio.AxisModule.CmdWallToAxis"), doc, out string message, new List<ElementId> { new ElementId(10), new ElementId(12), new ElementId(14) });

            Assert.Equal(Result.Succeeded, result);
            Curve[] grids = doc.Elements.OfType<Grid>().Skip(before).Select(g => g.Curve).OrderBy(c => c.get_EndPoint(0).Y).ToArray();
            Assert.Equal(2, grids.Length);
            AssertLine(grids[0], 0, 0, 30, 0);
            AssertLine(grids[1], 20, 10, 0, 10);
        }

        [Fact]
        public void CmdWallToAxis_OnACurvedWall_AddsAnArcGridAlongIt()
        {
            Document doc = Plan();
            // A quarter-circle wall of radius 10 about the origin, from (10,0) to (0,10).
            Wall curved = (Wall)doc.AddElement(new Wall { LevelId = doc.ActiveView.GenLevel.Id, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls), Location = new LocationCurve(Arc.Create(XYZ.Zero, 10, 0, Math.PI / 2, XYZ.BasisX, XYZ.BasisY)) });

            Result result = TestHost.Run(Command("CydaRio.AxisModule.CmdWallToAxis"), doc, out string message, new List<ElementId> { curved.Id });

            Assert.Equal(Result.Succeeded, result);
            Arc grid = Assert.IsType<Arc>(doc.Elements.OfType<Grid>().Single().Curve);
            Assert.Equal(10, grid.Radius, 6);
            Assert.True(grid.Center.IsAlmostEqualTo(XYZ.Zero, 1e-6));
            // The point at 45°, (7.071, 7.071), lies on the grid, so the arc follows the wall and
            // not the opposite quarter of the circle.
            Assert.Equal(0, grid.Distance(new XYZ(10 / Math.Sqrt(2), 10 / Math.Sqrt(2), 0)), 6);
        }

        [Fact]
        public void CmdHYTestRoom_PlacesANumberedRoomInEachClosedRegionOfTheLevel()
        {
            Document doc = Plan();
            // The plan gets a named phase before the room command runs.
            doc.AddElement(new Phase { Name = "新构造" });
            // A 20 by 10 rectangle, then a 10 by 10 one sharing the wall on x = 20: two closed
            // regions of 200 and 100 square feet.
            AddWall(doc, 0, 0, 20, 0);
            AddWall(doc, 20, 0, 20, 10);
            AddWall(doc, 20, 10, 0, 10);
            AddWall(doc, 0, 10, 0, 0);
            AddWall(doc, 20, 0, 30, 0);
            AddWall(doc, 30, 0, 30, 10);
            AddWall(doc, 30, 10, 20, 10);

            Result result = TestHost.Run(new CmdHYTestRoom(), doc, out string message);

            Assert.Equal(Result.Succeeded, result);
            Room[] rooms = doc.Elements.OfType<Room>().OrderBy(r => r.Number).ToArray();
            // The rooms are sorted by number before comparing, so which region gets 101 is not
            // checked, only that the numbers run 101 and 102 and the names follow them.
            Assert.Equal(new[] { "101", "102" }, rooms.Select(r => r.Number));
            Assert.Equal(new[] { "Room 101", "Room 102" }, rooms.Select(r => r.Name));
            // Areas are sorted too, since the rooms' order by number need not match their order by
            // size.
            Assert.Equal(new[] { 100.0, 200.0 }, rooms.Select(r => r.Area).OrderBy(a => a));
        }

        [Fact]
        public void CmdHYTest_Succeeds()
        {
            Assert.Equal(Result.Succeeded, TestHost.Run(new CmdHYTest(), Plan(), out string message));
        }

        // ---- rules the jobs rest on ----

        private static object CallPrivate(object target, string method, params object[] args)
        {
            // GetMethod finds non-public instance methods only, by name, and throws if the name
            // has overloads.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        [Fact]
        public void CmdAddAxis_Rotation_TurnsTheGridAboutThePickedCentreTowardsThePickedSide()
        {
            Document doc = Plan();
            Grid seed = AddGrid(doc, "1", 0, 0, 0, 10);
            AixsCreator creator = new AixsCreator(CommandData(doc));

            // What the dialog's OK runs with rotation chosen: the centre is picked, then the side.
            InTransaction(doc, () => CallPrivate(creator, "RotateCreateAxis", seed, "A", 90.0), XYZ.Zero, new XYZ(-5, 5, 0));

            // The grid's direction (0,1) turned 90° about the origin towards the picked side
            // becomes (−1,0), so the 10 ft grid now runs from (0,0) to (−10,0).
            AssertLine(Grids(doc)["A"], 0, 0, -10, 0);
        }

        [Fact]
        public void CmdAddAxis_OffsetOfAMultiSegmentGrid_OffsetsEverySegmentAndJoinsThemAgain()
        {
            Document doc = Plan();
            MultiSegmentGrid seed = null;
            InTransaction(doc, () =>
            {
                // An L of two segments meeting at (10,0): along X from the origin, then up to
                // (10,10).
                CurveLoop loop = CurveLoop.Create(new List<Curve> { Line.CreateBound(XYZ.Zero, new XYZ(10, 0, 0)), Line.CreateBound(new XYZ(10, 0, 0), new XYZ(10, 10, 0)) });
                seed = (MultiSegmentGrid)doc.GetElement(MultiSegmentGrid.Create(doc, doc.Elements.OfType<GridType>().First().Id, loop, ElementId.InvalidElementId));
                seed.Text = "A";
            });
            AixsCreator creator = new AixsCreator(CommandData(doc));

            // The 3048 mm offset, 10 ft, goes to the side of the pick (5,−5), outside the L: the
            // first segment moves to y = −10 and the second to x = 20, each extended to meet at
            // (20,−10).
            InTransaction(doc, () => CallPrivate(creator, "OffsetCreateMultiSegmentAxis", seed, "B", 3048.0), new XYZ(5, -5, 0));

            MultiSegmentGrid offset = doc.Elements.OfType<MultiSegmentGrid>().Single(g => g.Text == "B");
            Grid[] segments = offset.GetGridIds().Select(id => (Grid)doc.GetElement(id)).ToArray();
            AssertLine(segments[0].Curve, 0, -10, 20, -10);
            AssertLine(segments[1].Curve, 20, -10, 20, 10);
            // Every segment of the new multi-segment grid carries the new label as its name.
            Assert.All(segments, g => Assert.Equal("B", g.Name));
        }

        [Fact]
        public void AddNewName_OfATakenLabel_MovesTheLabelsFromItUpByOne()
        {
            Document doc = Plan();
            Grid seed = AddGrid(doc, "1", 0, 0, 0, 10);
            AddGrid(doc, "2", 10, 0, 10, 10);
            AddGrid(doc, "3", 20, 0, 20, 10);
            AixsCreator creator = new AixsCreator(CommandData(doc));

            // An offset of 1524 mm, 5 ft, from grid 1 towards (1,5) gives a new grid on x = 5
            // labelled "2"; the old 2 and 3 move up to 3 and 4, so the labels stay in X order.
            InTransaction(doc, () => creator.OffsetCreateAxis(seed, "2", 1524), new XYZ(1, 5, 0));

            Assert.Equal(new[] { "1", "2", "3", "4" }, NamesByX(doc));
        }

        [Fact]
        public void MainAuxiliaryConversion_OfAnAuxiliary_MakesItMainAndRaisesTheLaterLabels()
        {
            Document doc = Plan();
            AddGrid(doc, "1", 0, 0, 0, 10);
            AddGrid(doc, "1/1", 5, 0, 5, 10);
            AddGrid(doc, "2", 10, 0, 10, 10);
            string message = "";

            // Converting the auxiliary "1/1" makes it main "2", and the old "2" becomes "3".
            InTransaction(doc, () => Assert.True(new AxisNameManager(CommandData(doc)).MainAuxiliaryConversion("1/1", ref message)));

            Assert.Equal(new[] { "1", "2", "3" }, NamesByX(doc));
        }

        [Fact]
        public void MainAuxiliaryConversion_OfTheFirstMainLabel_MakesItAReverseAuxiliary()
        {
            Document doc = Plan();
            AddGrid(doc, "1", 0, 0, 0, 10);
            AddGrid(doc, "2", 10, 0, 10, 10);
            string message = "";

            // The first main label has no main grid before it, so "1" becomes "1/01", before the
            // next main grid, and the old "2" becomes "1".
            InTransaction(doc, () => new AxisNameManager(CommandData(doc)).MainAuxiliaryConversion("1", ref message));

            Assert.Equal(new[] { "1/01", "1" }, NamesByX(doc));
        }

        [Fact]
        public void CalculatSortedName_LettersSkipIAndO_AndAuxiliariesCountUp()
        {
            AxisNameManager names = new AxisNameManager(CommandData(Plan()));

            // After H comes J, skipping I.
            Assert.Equal(new[] { "H", "J", "K" }, names.CalculatSortedName("H", 3));
            // After N comes P, skipping O.
            Assert.Equal(new[] { "N", "P" }, names.CalculatSortedName("N", 2));
            // After Y comes AA.
            Assert.Equal(new[] { "Y", "AA" }, names.CalculatSortedName("Y", 2));
            // An auxiliary label counts up its first part and keeps the part after the slash.
            Assert.Equal(new[] { "1/2", "2/2" }, names.CalculatSortedName("1/2", 2));
            // A label mixing a number and a letter gives no names at all.
            Assert.Empty(names.CalculatSortedName("1A", 2));
        }

        [Fact]
        public void IsValidatingOfName_RefusesMixedLettersAndNumbers()
        {
            string message = "";
            // "1/A" is accepted while "A1" is refused, and the refusal's message includes "1/A".
            Assert.True(AxisNameManager.IsValidatingOfName("1/A", ref message));
            Assert.False(AxisNameManager.IsValidatingOfName("A1", ref message));
            Assert.Contains("1/A", message);
        }

        [Fact]
        public void CmdGridsAlignment_OnAnArcGrid_MovesTheNearEndAlongTheCircle()
        {
            Document doc = Plan();
            // A quarter circle of radius 10 about the origin, from (10,0) at 0° to (0,10) at 90°.
            Grid arc = AddGrid(doc, "A", Arc.Create(XYZ.Zero, 10, 0, Math.PI / 2, XYZ.BasisX, XYZ.BasisY));

            // The pick (−5,5) lies at 135°, so the new end is (−7.071, 7.071) and the moved arc
            // spans 0° to 135°.
            Result result = TestHost.Run(Command("CydaRio.AxisModule.CmdGridsAlignment"), doc, out string message, new List<ElementId> { arc.Id }, new XYZ(-5, 5, 0));

            Assert.Equal(Result.Succeeded, result);
            // The end nearer the circle's crossing, on the pick's side, with the line from the centre
            // through the pick moves there; the other end stays, and the arc still runs through its
            // old middle.
            Arc moved = (Arc)Grids(doc)["A"];
            Assert.Equal(10, moved.Radius, 6);
            Assert.True(moved.Center.IsAlmostEqualTo(XYZ.Zero, 1e-6));
            XYZ[] ends = { moved.get_EndPoint(0), moved.get_EndPoint(1) };
            Assert.Contains(ends, p => p.IsAlmostEqualTo(new XYZ(10, 0, 0), 1e-6));
            Assert.Contains(ends, p => p.IsAlmostEqualTo(new XYZ(-10 / Math.Sqrt(2), 10 / Math.Sqrt(2), 0), 1e-6));
            Assert.Equal(0, moved.Distance(new XYZ(10 / Math.Sqrt(2), 10 / Math.Sqrt(2), 0)), 6);
        }

        [Fact]
        public void ArcAxis_RunTwiceWithTheSameBubbles_ReusesTheGridTypeItMadeTheFirstTime()
        {
            Document doc = Plan();
            // The plan's grid type as the program holds it: in the grids' category, with its bubble switches.
            GridType type = doc.Elements.OfType<GridType>().Single();
            // The grid type is put in the grids category and given both end bubble switches, each
            // 0.
            type.Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Grids);
            type.AddParameter("Plan View Symbols End 1 (Default)", StorageType.Integer, 0, BuiltInParameter.GRID_BUBBLE_END_1);
            type.AddParameter("Plan View Symbols End 2 (Default)", StorageType.Integer, 0, BuiltInParameter.GRID_BUBBLE_END_2);
            // What the arc grid dialog's OK hands on: three radial grids 45° apart with the bubble at
            // their start, two arcs without bubbles.
            ArcAxisDataFromDlg data = new ArcAxisDataFromDlg { GridType = type.Name, Left = true, ExtendA = 0 };
            // One spacing of 45° counted twice gives three radial grids; one spacing of 3000 mm
            // gives two arcs.
            data.AngleData.Add(new AxisListItem(2, 45));
            data.DistData.Add(new AxisListItem(1, 3000));
            string message = "";

            InTransaction(doc, () => Assert.True(new ArcAxisCreator(TestHost.Open(doc), data).CreateByNormal(ref message, doc) == Result.Succeeded, message), XYZ.Zero);
            // Again elsewhere, numbered on from the first.
            data.XStart = "D";
            data.YStart = "3";
            InTransaction(doc, () => Assert.True(new ArcAxisCreator(TestHost.Open(doc), data).CreateByNormal(ref message, doc) == Result.Succeeded, message), new XYZ(100, 0, 0));

            GridType start = doc.Elements.OfType<GridType>().Single(t => t.Name == type.Name + "_Start");
            GridType none = doc.Elements.OfType<GridType>().Single(t => t.Name == type.Name + "_None");
            // Three types: the original and one each of _Start and _None, so the second run made
            // no new types; a second pair would give five.
            Assert.Equal(3, doc.Elements.OfType<GridType>().Count());
            // Six radial grids with the bubble at their start, three from each run, and four arcs
            // with no bubble, two from each run.
            Assert.Equal(6, doc.Elements.OfType<Grid>().Count(g => g.GridType.Id == start.Id));
            Assert.Equal(4, doc.Elements.OfType<Grid>().Count(g => g.GridType.Id == none.Id));
        }

        [Fact]
        public void ArcAxis_OnAPublicGrid_ReplacesTheCrossingMultiSegmentGridToo()
        {
            Document doc = Plan();
            GridType type = doc.Elements.OfType<GridType>().Single();
            // The base grid on x = 0 from y = −5 to 25, crossed by A at y = 0, by B's first
            // segment at y = 10 and by C at y = 20.
            Grid baseGrid = AddGrid(doc, "1", 0, -5, 0, 25);
            AddGrid(doc, "A", -10, 0, 10, 0);
            // B is a multi-segment grid whose first segment crosses the base grid, named as the
            // program names it and its segments.
            InTransaction(doc, () =>
            {
                CurveLoop loop = CurveLoop.Create(new List<Curve> { Line.CreateBound(new XYZ(-10, 10, 0), new XYZ(10, 10, 0)), Line.CreateBound(new XYZ(10, 10, 0), new XYZ(10, 20, 0)) });
                MultiSegmentGrid crossing = (MultiSegmentGrid)doc.GetElement(MultiSegmentGrid.Create(doc, type.Id, loop, ElementId.InvalidElementId));
                crossing.Text = "B";
                foreach (ElementId id in crossing.GetGridIds()) doc.GetElement(id).Name = "B";
            });
            AddGrid(doc, "C", -10, 20, 10, 20);
            // What the arc grid dialog's OK hands on when the arcs are attached to a grid picked first.
            ArcAxisDataFromDlg data = new ArcAxisDataFromDlg { GridType = type.Name, ExtendA = 0, XStart = "D" };
            data.AngleData.Add(new AxisListItem(1, 30));
            string message = "";

            // The picks are the base grid's id first and then the point (5,5).
            InTransaction(doc, () => Assert.True(new ArcAxisCreator(TestHost.Open(doc), data).CreateByPublic(ref message) == Result.Succeeded, message), baseGrid.Id, new XYZ(5, 5, 0));

            // A, B and C each continue as an arc grid of their own name; the old B is gone.
            Assert.Equal(new[] { "A", "B", "C" }, doc.Elements.OfType<MultiSegmentGrid>().Select(g => g.Text).OrderBy(t => t));
        }

        [Fact]
        public void ArcAxis_OnAPublicGrid_FailsWhenTwoCrossingGridsMeetItAtOnePoint()
        {
            Document doc = Plan();
            GridType type = doc.Elements.OfType<GridType>().Single();
            Grid baseGrid = AddGrid(doc, "1", 0, -5, 0, 25);
            AddGrid(doc, "A", -10, 0, 10, 0);
            // B runs diagonally through the origin, crossing the base grid at (0,0), the same
            // point as A.
            AddGrid(doc, "B", -10, -10, 10, 10);
            AddGrid(doc, "C", -10, 20, 10, 20);
            ArcAxisDataFromDlg data = new ArcAxisDataFromDlg { GridType = type.Name, ExtendA = 0, XStart = "D" };
            data.AngleData.Add(new AxisListItem(1, 30));
            string message = "";

            // Three grids give two crossing points and so two arcs: no arc grid is built for them, so
            // it fails, and the host then rolls back the grids it deleted.
            InTransaction(doc, () => Assert.Equal(Result.Failed, new ArcAxisCreator(TestHost.Open(doc), data).CreateByPublic(ref message)), baseGrid.Id, new XYZ(5, 5, 0));
        }

        [Fact]
        public void CmdWallToAxis_CancelledPick_IsCancelledAndAddsNothing()
        {
            Document doc = Plan();

            // No picks are queued, so the pick is cancelled: the result is Cancelled and no grid
            // is made.
            Result result = TestHost.Run(Command("CydaRio.AxisModule.CmdWallToAxis"), doc, out string message);

            Assert.Equal(Result.Cancelled, result);
            Assert.Empty(doc.Elements.OfType<Grid>());
        }

        [Fact]
        public void CmdMain_AuxiliaryConversion_OfAnOddLabel_LeavesTheGridsAsTheyAre()
        {
            Document doc = Plan();
            Grid odd = AddGrid(doc, "A1", 0, 0, 0, 10);
            string message = "";

            // Called with no transaction open; the label "A1" is refused and the exact message
            // text is compared.
            Assert.False(new AxisNameManager(CommandData(doc)).MainAuxiliaryConversion(odd.Name, ref message));
            Assert.Equal("特殊符号轴线无法进行主附转换", message);
        }

        [Fact]
        public void Dictionary_ShipsWithTheCode_AndListsItsDirectoriesAndEntries()
        {
            XmlDocument xdoc = new XmlDocument();
            // The dictionary file shipped with the code is read in place here, only for reading.
            xdoc.Load(DlgDict.DictFileName);
            XmlNode root = xdoc.SelectSingleNode("鸿业词库");

            Assert.Contains("最近使用的词", DictOperation.GetAllDirectory(root));
            // A directory node is found by its name attribute.
            XmlNode building = root.ChildNodes.Cast<XmlNode>().First(n => n.Attributes["name"].Value == "建筑");
            Assert.Contains("女儿墙", DictOperation.GetAllEntry(building));
        }

        [Fact]
        public void AddStringEntry_RefusesANameTheDirectoryHolds_AndSavesTheFile()
        {
            // Entries are written to a temporary copy, so the shipped dictionary stays as it was.
            string file = Path.GetTempFileName();
            File.Copy(DlgDict.DictFileName, file, true);
            XmlDocument xdoc = new XmlDocument();
            xdoc.Load(file);
            XmlNode building = xdoc.SelectSingleNode("鸿业词库").ChildNodes.Cast<XmlNode>().First(n => n.Attributes["name"].Value == "建筑");

            // A name the directory already holds is refused, and only the second, new entry is
            // added and saved to the given path.
            Assert.False(DictOperation.AddStringEntry(building, new StringEntry { Name = "女儿墙", Text = "x" }, file));
            Assert.True(DictOperation.AddStringEntry(building, new StringEntry { Name = "散水", Text = "600宽散水" }, file));

            Assert.Contains("600宽散水", File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void ReadTextMaxLenth_GivesTheLineWithTheMostBytes()
        {
            System.Windows.Forms.RichTextBox box = new System.Windows.Forms.RichTextBox { Text = "ab\nabcd\nabc" };
            // Of the three lines of 2, 4 and 3 bytes, "abcd" has the most.
            Assert.Equal("abcd", CmdDict.ReadTextMaxLenth(box));
        }

        [Fact]
        public void CmdArchHelp_TheHelpFileIsUnderTheInstallRoot()
        {
            // Backslashes are turned into the platform's separator so the path compares equal on
            // any platform.
            Assert.Equal(Path.Combine(WelviVio.LIB.Product.InstallLocation, "Help", "CydaRio.chm"),
                new cmdArchHelp().hyGetPath().Replace('\\', Path.DirectorySeparatorChar));
        }
    }
}
