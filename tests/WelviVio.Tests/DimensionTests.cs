/*
 * Runs each dimension command of the CydaRio.DimensionModule assembly end to end. A helper builds
 * a plan document or loads the shared model file, then adds walls, grids, doors or arcs. Run then
 * creates the command from its class name through reflection and hands it to TestHost with a queue
 * of picks (points, element ids or id lists), which the command takes in order. Commands with a
 * modeless window first get HostWindow's handle through their static _hWndRevit field. Commands
 * that keep settings in the temp folder are reset with ForgetSettings or given a prepared file.
 * Assertions read the elements added to the document and compare coordinates in feet within Eps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CydaRio.DimensionModule;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 011, the dimensions. Every command runs from its ribbon class on a stand-in plan, its
    /// modeless window (where it has one) opening on its defaults or on the settings it saved
    /// last, and the picks given.
    /// </summary>
    public class DimensionTests
    {
        /// <summary>
        /// Tolerance in feet for point and length comparisons; AssertPoint and ToleranceComparer
        /// both use it.
        /// </summary>
        private const double Eps = 1e-6;

        /// <summary>A plan view of level 1F, a linear dimension type and a 3.5 mm text type.</summary>
        private static Document Plan()
        {
            Document doc = new Document();
            Level level = new Level { Name = "1F", Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Levels) };
            level.AddParameter("Name", StorageType.String, "1F", BuiltInParameter.DATUM_TEXT);
            level.AddParameter("Host Id", StorageType.ElementId, new ElementId(1), BuiltInParameter.HOST_ID_PARAM);
            doc.AddElement(level);
            // The plan view becomes the active view, so commands that need a plan view find one,
            // and AddWall can read ActiveView.GenLevel to get level 1F.
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "一层平面图", GenLevel = level, SketchPlane = new SketchPlane() });
            DimensionType dimensionType = new DimensionType { Name = "线性尺寸标注样式" };
            dimensionType.AddParameter("Text Size", StorageType.Double, 0.01, BuiltInParameter.TEXT_SIZE);
            doc.AddElement(dimensionType);
            // This type name is the one SpecialCharactorDrawingKit is given, and its 3.5 mm size
            // and 0.7 width factor match the derived type name HY_Arial-3.5mm-0.7 that the kit
            // test expects.
            TextNoteType textType = new TextNoteType { Name = "3.5mm 仿宋" };
            // Revit keeps lengths in feet, so 3.5 mm is stored as 3.5 / 304.8 ≈ 0.01148 ft.
            textType.AddParameter("Text Size", StorageType.Double, 3.5 / 304.8, BuiltInParameter.TEXT_SIZE);
            textType.AddParameter("Width Factor", StorageType.Double, 0.7, BuiltInParameter.TEXT_WIDTH_SCALE);
            textType.AddParameter("Text Font", StorageType.String, "仿宋", BuiltInParameter.TEXT_FONT);
            textType.AddParameter("Line Weight", StorageType.Integer, 1, BuiltInParameter.LINE_PEN);
            textType.AddParameter("Leader Arrowhead", StorageType.ElementId, ElementId.InvalidElementId, BuiltInParameter.LEADER_ARROWHEAD);
            textType.AddParameter("Line Feed", StorageType.Double, 0.02, BuiltInParameter.TEXT_LINE_FEED_SPACING);
            doc.AddElement(textType);
            return doc;
        }

        /// <summary>
        /// The host's model: walls 10 (with the 900 mm door 21 in its middle) and 12 in a line along
        /// X, wall 11 parallel 5 ft off; all 240 mm thick.
        /// </summary>
        private static Document Model()
        {
            // The file is read from a Models folder beside the test assembly, so it must be copied
            // to the build output; each call loads it anew.
            return ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(DimensionTests).Assembly.Location), "Models", "Dimensions.model.xml"));
        }

        /// <summary>An arrowhead type, as the leader and coordinate commands list them.</summary>
        private static ElementType AddArrow(Document doc)
        {
            ElementType arrow = new ElementType { Name = "实心箭头 30度", FamilyName = "箭头" };
            arrow.AddParameter("Type Name", StorageType.String, "箭头", BuiltInParameter.SYMBOL_NAME_PARAM);
            return (ElementType)doc.AddElement(arrow);
        }

        /// <summary>A 240 mm wall along the curve, from its level to 1 m high.</summary>
        private static Wall AddWall(Document doc, Curve curve)
        {
            // Reuses the first wall type in the document, so all walls of one document share a
            // type; only when none exists is a 240 mm type (240 / 304.8 ≈ 0.7874 ft wide) added.
            WallType type = doc.Elements.OfType<WallType>().FirstOrDefault();
            if (type == null)
            {
                type = new WallType { Name = "240" };
                type.Width = 240 / 304.8;
                doc.AddElement(type);
            }
            Wall wall = new Wall
            {
                LevelId = doc.ActiveView.GenLevel.Id,
                TypeId = type.Id,
                Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls),
                Location = new LocationCurve(curve)
            };
            // Height 1000 mm, stored in feet.
            wall.AddParameter("Unconnected Height", StorageType.Double, 1000 / 304.8);
            wall.AddParameter("Host Id", StorageType.ElementId, ElementId.InvalidElementId, BuiltInParameter.HOST_ID_PARAM);
            return (Wall)doc.AddElement(wall);
        }

        /// <summary>
        /// Shorthand for a straight wall at elevation 0 between two plan points given in feet.
        /// </summary>
        private static Wall AddWall(Document doc, double x0, double y0, double x1, double y1)
        {
            return AddWall(doc, Line.CreateBound(new XYZ(x0, y0, 0), new XYZ(x1, y1, 0)));
        }

        /// <summary>
        /// Adds a grid whose location is the straight line between the two plan points at elevation
        /// 0.
        /// </summary>
        private static Grid AddGrid(Document doc, double x0, double y0, double x1, double y1)
        {
            return (Grid)doc.AddElement(new Grid { Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Grids), Location = new LocationCurve(Line.CreateBound(new XYZ(x0, y0, 0), new XYZ(x1, y1, 0))) });
        }

        /// <summary>A 900 mm wide door of the level in the wall, at the point.</summary>
        private static FamilyInstance AddDoor(Document doc, Wall wall, XYZ point)
        {
            // Each call adds its own M0921 symbol, so two doors get two symbols.
            FamilySymbol symbol = new FamilySymbol { Name = "M0921" };
            symbol.AddParameter("Width", StorageType.Double, 900 / 304.8, BuiltInParameter.GENERIC_WIDTH);
            doc.AddElement(symbol);
            FamilyInstance door = new FamilyInstance
            {
                TypeId = symbol.Id,
                HostId = wall.Id,
                Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Doors),
                Location = new LocationPoint(point)
            };
            door.AddParameter("Level", StorageType.ElementId, new ElementId(1), BuiltInParameter.FAMILY_LEVEL_PARAM);
            return (FamilyInstance)doc.AddElement(door);
        }

        /// <summary>Removes the settings a dialog saved in an earlier run, so that it opens on its defaults.</summary>
        private static void ForgetSettings(string fileName)
        {
            // File.Delete does nothing when the file is absent, so this also works before any
            // settings were ever saved.
            File.Delete(Path.Combine(Path.GetTempPath(), fileName));
        }

        /// <summary>
        /// The host's main window, over which the commands show their modeless windows. The host
        /// stand-in draws none, and under Mono a window shown over another must be shown over one
        /// of this process, so the handle the commands keep from their first run is this one.
        /// </summary>
        private static readonly System.Windows.Forms.Form HostWindow = new System.Windows.Forms.Form();

        /// <summary>
        /// Reading Handle creates the native window on first use; because the form is static, every
        /// test hands the commands the same handle.
        /// </summary>
        private static HYTools.WindowHandle HostHandle()
        {
            return new HYTools.WindowHandle(HostWindow.Handle);
        }

        private static IExternalCommand Command(string name)
        {
            // Looks the class up by name in the assembly that holds CmdArcDim; throwOnError is
            // true, so a misspelt name throws instead of yielding null. Each call makes a new
            // instance.
            return (IExternalCommand)Activator.CreateInstance(typeof(CmdArcDim).Assembly.GetType("CydaRio.DimensionModule." + name, true));
        }

        private static Result Run(string name, Document doc, params object[] picks)
        {
            string message;
            Result result = TestHost.Run(Command(name), doc, out message, picks);
            // Any result but Succeeded fails the test, with the command name, result and message
            // in the failure text; tests that expect Cancelled or Failed call TestHost.Run
            // directly.
            Assert.True(result == Result.Succeeded, name + ": " + result + " " + message);
            return result;
        }

        private static void AssertPoint(XYZ expected, XYZ actual)
        {
            Assert.True(expected.IsAlmostEqualTo(actual, Eps), "expected " + expected + ", was " + actual);
        }

        private static void AssertLine(Curve curve, XYZ start, XYZ end)
        {
            // Direction matters: endpoint 0 must match start and endpoint 1 end, so a reversed
            // line fails.
            AssertPoint(start, curve.get_EndPoint(0));
            AssertPoint(end, curve.get_EndPoint(1));
        }

        private static double Mm(double mm)
        {
            // Millimetres to feet at 304.8 mm per foot; e.g. Mm(1500) ≈ 4.921 ft.
            return mm / 304.8;
        }

        // ---- the jobs ----

        [Fact]
        public void CmdArcDim_DimensionsTheCrossingsOfThePickedSegmentWithArcWallsAndArcs()
        {
            Document doc = Plan();
            // Upper half circle of radius 10 ft around the origin, from angle 0 to π.
            AddWall(doc, Arc.Create(XYZ.Zero, 10, 0, Math.PI, XYZ.BasisX, XYZ.BasisY));
            // A model arc of radius 15 ft on the same centre, in the Lines category.
            doc.AddElement(new ModelArc { Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines), Location = new LocationCurve(Arc.Create(XYZ.Zero, 15, 0, Math.PI, XYZ.BasisX, XYZ.BasisY)) });

            // The picked segment is the vertical line x = 3 from y = 1 to y = 20.
            Run("CmdArcDim", doc, new XYZ(3, 1, 0), new XYZ(3, 20, 0));

            Dimension dimension = doc.Elements.OfType<Dimension>().Single();
            AssertLine(dimension.Curve, new XYZ(3, Math.Sqrt(91) + 5, 0), new XYZ(3, Math.Sqrt(216) + 5, 0));
            Assert.Equal(2, dimension.References.Size);
            Assert.Single(doc.Elements.OfType<ModelLine>());
        }

        [Fact]
        public void CmdArcDim_ASegmentCrossingNoArcAddsNothing()
        {
            Document doc = Plan();
            AddWall(doc, Arc.Create(XYZ.Zero, 10, 0, Math.PI, XYZ.BasisX, XYZ.BasisY));

            // x = 30 lies outside the radius-10 wall, so this segment meets nothing.
            Run("CmdArcDim", doc, new XYZ(30, 1, 0), new XYZ(30, 20, 0));

            Assert.Empty(doc.Elements.OfType<Dimension>());
            // ModelCurve includes model lines, so no helper line of any kind may be left either.
            Assert.Empty(doc.Elements.OfType<ModelCurve>());
        }

        [Theory]
        [InlineData("CmdArcLengthDim")]
        [InlineData("CmdRoomAreaDim")]
        public void CommandsWithoutWorkOfTheirOwn_SucceedAndChangeNothing(string name)
        {
            Document doc = Plan();
            // Counting all elements catches an added element of any kind.
            int count = doc.Elements.Count();

            Run(name, doc);

            Assert.Equal(count, doc.Elements.Count());
        }

        [Fact]
        public void CmdDoorWinDim_DimensionsTheWallEndsAndTheDoorSides()
        {
            Document doc = Model();

            // Picks wall 10, then an empty list for the pick of further walls.
            Run("CmdDoorWinDim", doc, new ElementId(10), new ElementId[0]);

            Dimension dimension = doc.Elements.OfType<Dimension>().Single();
            // The dimension line runs along the wall from x = 0 to 10 ft, 1500 mm (≈ 4.921 ft) off
            // its line on the −Y side.
            AssertLine(dimension.Curve, new XYZ(0, -Mm(1500), 0), new XYZ(10, -Mm(1500), 0));
            Assert.Equal(4, dimension.References.Size);
            // Start X of each model line in document order: wall end 0, door sides 5 ∓ 450 mm
            // (half of 900 mm, ≈ 3.5236 and 6.4764 ft), wall end 10.
            double[] ticks = doc.Elements.OfType<ModelLine>().Select(l => l.GeometryCurve.get_EndPoint(0).X).ToArray();
            // ToleranceComparer makes Assert.Equal compare the arrays element by element within
            // Eps.
            Assert.Equal(new[] { 0, 5 - Mm(450), 5 + Mm(450), 10 }, ticks, new ToleranceComparer());
        }

        [Fact]
        public void CmdDoorWinDim_AParallelWallPickedNextJoinsTheDimension()
        {
            Document doc = Model();
            // A wall running across wall 10's direction, at x = 20.
            Wall across = AddWall(doc, 20, 0, 20, 10);

            Run("CmdDoorWinDim", doc, new ElementId(10), new[] { new ElementId(12), across.Id });

            Dimension dimension = doc.Elements.OfType<Dimension>().Single();
            // Five references, one more than wall 10 and its door give on their own.
            Assert.Equal(5, dimension.References.Size);
        }

        [Fact]
        public void CmdDoorWinDim_EscAtTheWallPickIsCancelledAndAddsNothing()
        {
            Document doc = Model();
            int count = doc.Elements.Count();

            string message;
            // No picks are queued, so the first pick prompt gets nothing, which stands for Esc
            // here; the command must report Cancelled.
            Assert.Equal(Result.Cancelled, TestHost.Run(Command("CmdDoorWinDim"), doc, out message));
            Assert.Equal(count, doc.Elements.Count());
        }

        [Fact]
        public void CmdLeaderDim_DrawsALeaderNoteOfTheArrowTypeFromTheFirstPickToTheSecond()
        {
            // The modeless window is shown over HostWindow; the field is static, so it stays set
            // for later runs.
            CmdLeaderDim._hWndRevit = HostHandle();
            RevitHost.GiveWindowsFolders();
            Document doc = Plan();
            ElementType arrow = AddArrow(doc);

            // Picks: arrow end (0, 0), elbow (3, 2), then the text position with X = 6.
            Run("CmdLeaderDim", doc, new XYZ(0, 0, 0), new XYZ(3, 2, 0), new XYZ(6, 2, 0));

            TextNote note = doc.Elements.OfType<TextNote>().Single();
            // The command derives a text type named HY_Leader_ plus the arrow type's name, and
            // sets that type's arrowhead to the arrow.
            Assert.Equal("HY_Leader_实心箭头 30度", note.TextNoteType.Name);
            Assert.Equal(arrow.Id, note.TextNoteType.get_Parameter(BuiltInParameter.LEADER_ARROWHEAD).AsElementId());
            AssertPoint(new XYZ(0, 0, 0), note.Leaders[0].End);
            AssertPoint(new XYZ(3, 2, 0), note.Leaders[0].Elbow);
            Assert.Equal(6, note.Coord.X, 6);
        }

        [Fact]
        public void SpecialCharactorDrawingKit_InstallsTheSymbolFontAndDrawsARowInPiecesTheRebarSymbolsInTheSymbolType()
        {
            RevitHost.GiveWindowsFolders();
            string windows = Environment.GetEnvironmentVariable("WINDIR"), font = Path.Combine(windows, "fonts", "HY_ARIALUNI .TTF");
            // Both the font and win.ini are deleted first, so the assertions show the kit wrote
            // them itself.
            File.Delete(font);
            File.Delete(Path.Combine(windows, "win.ini"));
            Document doc = Plan();
            // The kit is used outside a command, so the test opens the document in TestHost and
            // runs its own transaction.
            ExternalCommandData data = new ExternalCommandData(TestHost.Open(doc));
            List<Element> notes = null;
            using (Transaction tran = new Transaction(doc, "test"))
            {
                tran.Start();
                // Named after the text type from Plan, which serves as the base style.
                SpecialCharactorDrawingKit kit = new SpecialCharactorDrawingKit(data, "3.5mm 仿宋");
                // One row anchored at the origin, aligned left and bottom.
                notes = kit.DrawSingleRowCharactors(XYZ.Zero, "8\u00c0200", SpecialCharactorDrawingKit.TextHorizontalAlignment.THA_LEFT, SpecialCharactorDrawingKit.TextVerticalAlignment.TVA_BOTTOM);
                tran.Commit();
            }

            // The shipped font is copied into the Windows fonts folder and registered in win.ini.
            Assert.True(File.Exists(font));
            Assert.Contains("FENVEVEX Arial Unicode MS(TrueType)=HY_ARIALUNI .TTF", File.ReadAllLines(Path.Combine(windows, "win.ini")));
            // The row comes back as three notes: the text before the special character, the
            // character alone, and the text after it.
            Assert.Equal(new[] { "8", "\u00c0", "200" }, notes.Cast<TextNote>().Select(n => n.Text));
            // Only the middle note gets the derived type; the plain pieces keep the base type.
            Assert.Equal(new[] { "3.5mm 仿宋", "HY_Arial-3.5mm-0.7", "3.5mm 仿宋" }, notes.Cast<TextNote>().Select(n => n.TextNoteType.Name));
            Assert.Equal("FENVEVEX Arial Unicode MS", ((TextNote)notes[1]).TextNoteType.get_Parameter(BuiltInParameter.TEXT_FONT).AsString());
            // Pieces are laid out left to right, so the last one starts right of the middle one.
            Assert.True(((TextNote)notes[2]).Coord.X > ((TextNote)notes[1]).Coord.X);
        }

        [Fact]
        public void CmdMapNameDim_PlacesTheViewsTitleItsScaleAndTwoUnderlinesInOneGroup()
        {
            // Starts from the dialog's defaults rather than settings saved by an earlier run.
            ForgetSettings("dmnd.dat");
            CmdMapNameDim._hWndRevit = HostHandle();
            Document doc = Plan();
            Category lines = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
            // Two line styles as subcategories of Lines; the underlines are expected to use the
            // wide one first and the thin one second.
            GraphicsStyle wide = (GraphicsStyle)doc.AddElement(new GraphicsStyle { Name = "宽线", GraphicsStyleCategory = new Category((BuiltInCategory)(-2000044), "宽线") { Parent = lines } });
            GraphicsStyle thin = (GraphicsStyle)doc.AddElement(new GraphicsStyle { Name = "细线", GraphicsStyleCategory = new Category((BuiltInCategory)(-2000042), "细线") { Parent = lines } });

            // The only pick is the title's position.
            Run("CmdMapNameDim", doc, new XYZ(10, 10, 0));

            Assert.Equal(new[] { "一层平面图", "1:100" }, doc.Elements.OfType<TextNote>().Select(n => n.Text));
            DetailCurve[] underlines = doc.Elements.OfType<DetailCurve>().ToArray();
            Assert.Equal(new Element[] { wide, thin }, underlines.Select(l => l.LineStyle));
            Group group = doc.Elements.OfType<Group>().Single();
            // Four members: the two notes and the two underlines.
            Assert.Equal(4, group.GetMemberIds().Count);
        }

        [Fact]
        public void CmdPracticeDim_DrawsTheSavedTextOnALeaderToThePickedSides()
        {
            RevitHost.GiveWindowsFolders();
            // Saved settings for the dialog to open on; its two text lines become the two notes.
            File.WriteAllLines(Path.Combine(Path.GetTempPath(), "PracticeDimForm.dat"), new[] { "2", "C20混凝土", "100厚", "0", "1", "0" });
            CmdPracticeDim._hWndRevit = HostHandle();
            Document doc = Plan();
            // Expects ids to be handed out one above the current maximum: the command's first
            // element gets next, the six +X arrows next + 1 to next + 6, and the +Y arrows next +
            // 7 to next + 12.
            int next = doc.Elements.Max(e => e.Id.IntegerValue) + 1;

            // The leader, then the first of the six arrows offered for each direction (+X, then +Y).
            Run("CmdPracticeDim", doc, new XYZ(0, 0, 0), new XYZ(2, 2, 0), new ElementId(next + 1), new ElementId(next + 7));

            Assert.Equal(new[] { "C20混凝土", "100厚" }, doc.Elements.OfType<TextNote>().Select(n => n.Text));
            Group group = doc.Elements.OfType<Group>().Single();
            // The element with id next, the first one the command adds, must be in the group.
            Assert.Contains(new ElementId(next), group.GetMemberIds());
            // Every note lies right of the second pick, x = 2.
            Assert.All(doc.Elements.OfType<TextNote>(), n => Assert.True(n.Coord.X > 2));
        }

        [Fact]
        public void CmdPtByPtDim_DimensionsThePickedPointsOnTheLineThroughThePositionPoint()
        {
            Document doc = Plan();
            Wall wall = AddWall(doc, 0, -5, 10, -5);

            // Picks in order: two points to dimension, the position point (5, 3), the wall twice,
            // then the point (20, 0, 0).
            Run("CmdPtByPtDim", doc, new XYZ(0, 0, 0), new XYZ(10, 0, 0), new XYZ(5, 3, 0), wall.Id, wall.Id, new XYZ(20, 0, 0));

            Dimension dimension = doc.Elements.OfType<Dimension>().Single();
            // The dimension line passes through the position point, so it lies at y = 3 and spans
            // the picked X values 0 and 10.
            AssertLine(dimension.Curve, new XYZ(0, 3, 0), new XYZ(10, 3, 0));
            Assert.Equal(3, dimension.References.Size);
            Assert.Equal(3, doc.Elements.OfType<ModelLine>().Count());
        }

        [Fact]
        public void CmdQuickDim_DimensionsTheParallelGridsAndAnOverallDimensionBeyond()
        {
            // Default settings, under which both the segment and the overall dimension are drawn,
            // as this test expects.
            ForgetSettings("dqd.dat");
            CmdQuickDim._hWndRevit = HostHandle();
            Document doc = Plan();
            Grid first = AddGrid(doc, 0, 0, 0, 20);
            Grid second = AddGrid(doc, 10, 0, 10, 20);
            Grid third = AddGrid(doc, 25, 0, 25, 20);
            // A horizontal grid at y = 10; it is not parallel to the first grid, so it stays out
            // of both dimensions.
            Grid across = AddGrid(doc, -5, 10, 30, 10);

            // Picks: the reference grid, then the selected grids, then the dimension position (5,
            // 30).
            Run("CmdQuickDim", doc, first.Id, new[] { first.Id, second.Id, third.Id, across.Id }, new XYZ(5, 30, 0));

            Dimension[] dimensions = doc.Elements.OfType<Dimension>().ToArray();
            Assert.Equal(2, dimensions.Length);
            // Segment dimension: three references for the grids at x = 0, 10 and 25, on the picked
            // line y = 30.
            Assert.Equal(3, dimensions[0].References.Size);
            Assert.Equal(30, dimensions[0].Curve.get_EndPoint(0).Y, 6);
            // Overall dimension: two references, the outer grids, drawn 3 ft further out at y =
            // 33.
            Assert.Equal(2, dimensions[1].References.Size);
            Assert.Equal(33, dimensions[1].Curve.get_EndPoint(0).Y, 6);
        }

        [Theory]
        [InlineData("1", 2)]
        [InlineData("2", 3)]
        public void CmdQuickDim_TheSavedModeGivesTheOverallOrTheSegmentDimensionAlone(string mode, int references)
        {
            // The mode is the first line of the saved file: with mode 1 only the two-reference
            // overall dimension is drawn, with mode 2 only the three-reference segment one, both
            // on y = 30.
            File.WriteAllLines(Path.Combine(Path.GetTempPath(), "dqd.dat"), new[] { mode, "0" });
            CmdQuickDim._hWndRevit = HostHandle();
            Document doc = Plan();
            Grid first = AddGrid(doc, 0, 0, 0, 20);
            Grid second = AddGrid(doc, 10, 0, 10, 20);
            Grid third = AddGrid(doc, 25, 0, 25, 20);

            Run("CmdQuickDim", doc, first.Id, new[] { first.Id, second.Id, third.Id }, new XYZ(5, 30, 0));

            Dimension dimension = doc.Elements.OfType<Dimension>().Single();
            Assert.Equal(references, dimension.References.Size);
            Assert.Equal(30, dimension.Curve.get_EndPoint(0).Y, 6);
        }

        [Fact]
        public void CmdRadiusDim_ShowsEveryLevel()
        {
            Document doc = Plan();
            // A second level at elevation 10 ft.
            doc.AddElement(new Level { Name = "2F", Elevation = 10, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Levels) });
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // Captures console output so the printed level names can be checked; the finally block
            // restores it even when Run fails.
            Console.SetOut(output);
            try
            {
                Run("CmdRadiusDim", doc);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("1F", output.ToString());
            Assert.Contains("2F", output.ToString());
        }

        [Fact]
        public void CmdWallCenterDim_DimensionsTheCentreLinesOfTheParallelWallsCrossed()
        {
            Document doc = Plan();
            AddWall(doc, 0, 0, 10, 0);
            AddWall(doc, 0, 5, 10, 5);
            AddWall(doc, 0, 12, 10, 12);
            // A slanted wall between x = 5 and x = 8, so a segment along x = 2 never crosses it.
            AddWall(doc, 5, -2, 8, 15);

            // The segment along x = 2 from y = −1 to 15 crosses the walls at y = 0, 5 and 12.
            Run("CmdWallCenterDim", doc, new XYZ(2, -1, 0), new XYZ(2, 15, 0));

            Dimension dimension = doc.Elements.OfType<Dimension>().Single();
            Assert.Equal(3, dimension.References.Size);
            // The dimension starts on the first wall's centre line and runs toward +Y.
            AssertPoint(new XYZ(2, 0, 0), dimension.Curve.get_EndPoint(0));
            AssertPoint(XYZ.BasisY, (dimension.Curve.get_EndPoint(1) - dimension.Curve.get_EndPoint(0)).Normalize());
        }

        [Fact]
        public void CmdWallThickDim_DimensionsTheThicknessOfEachWallCrossedBetweenItsFaces()
        {
            Document doc = Model();

            // Two segments: x = 2 from y = −1 to 3, crossing wall 10 at y = 0, and x = 4 from y =
            // 3 to 7, crossing wall 11 at y = 5.
            Run("CmdWallThickDim", doc, new XYZ(2, -1, 0), new XYZ(2, 3, 0), new XYZ(4, 3, 0), new XYZ(4, 7, 0));

            Dimension[] dimensions = doc.Elements.OfType<Dimension>().ToArray();
            Assert.Equal(2, dimensions.Length);
            // Each dimension spans the wall's two faces, ±120 mm (half of 240 mm, ≈ 0.3937 ft)
            // about its centre line.
            AssertLine(dimensions[0].Curve, new XYZ(2, -Mm(120), 0), new XYZ(2, Mm(120), 0));
            AssertLine(dimensions[1].Curve, new XYZ(4, 5 - Mm(120), 0), new XYZ(4, 5 + Mm(120), 0));
            Assert.All(dimensions, d => Assert.Equal(2, d.References.Size));
        }

        [Theory]
        [InlineData("CmdWallThickDim")]
        [InlineData("CmdWallCenterDim")]
        public void WallDimensions_OutsideAPlanViewFailWithTheReason(string name)
        {
            Document doc = Model();
            // A 3D view is made active before the command runs.
            doc.ActiveView = (View)doc.AddElement(new View3D { Name = "三维视图", ViewType = ViewType.ThreeD });

            string message;
            Assert.Equal(Result.Failed, TestHost.Run(Command(name), doc, out message, new XYZ(2, -1, 0), new XYZ(2, 7, 0)));
            Assert.Equal("当前激活的View不是平面的View！", message);
            Assert.Empty(doc.Elements.OfType<Dimension>());
        }

        [Fact]
        public void CmdCoordinateDim_LabelsThePickedPointWithItsCoordinatesOnALeader()
        {
            CmdCoordinateDim._hWndRevit = HostHandle();
            Document doc = Plan();
            ElementType arrow = AddArrow(doc);

            // Picks: the point to label (3, 4), then the leader elbow (8, 9).
            Run("CmdCoordinateDim", doc, new XYZ(3, 4, 0), new XYZ(8, 9, 0));

            TextNote[] notes = doc.Elements.OfType<TextNote>().ToArray();
            // Three notes: the leader note with the text '.', then the point's X and Y with four
            // decimals.
            Assert.Equal(new[] { ".", "X=3.0000", "Y=4.0000" }, notes.Select(n => n.Text));
            AssertPoint(new XYZ(3, 4, 0), notes[0].Leaders[0].End);
            AssertPoint(new XYZ(8, 9, 0), notes[0].Leaders[0].Elbow);
            Assert.Equal(arrow.Id, notes[0].TextNoteType.get_Parameter(BuiltInParameter.LEADER_ARROWHEAD).AsElementId());
            // All three notes are grouped.
            Assert.Equal(3, doc.Elements.OfType<Group>().Single().GetMemberIds().Count);
        }

        /// <summary>
        /// Lets Assert.Equal compare sequences of doubles within Eps.
        /// </summary>
        private class ToleranceComparer : IEqualityComparer<double>
        {
            public bool Equals(double x, double y) { return Math.Abs(x - y) < Eps; }
            /// <summary>
            /// A constant hash puts every value in one bucket, so Equals alone decides; a hash of
            /// the value would separate numbers that lie within Eps of each other.
            /// </summary>
            public int GetHashCode(double obj) { return 0; }
        }
    }
}
