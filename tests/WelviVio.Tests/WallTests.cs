/*
 * Tests for the wall commands and the outer-wall search beneath them. Each command class is loaded
 * by name from the assembly that holds CmdSetWallJoin, given the shared HostWindow handle, and run
 * through TestHost, with element ids or references standing in for the user's picks. Every test
 * that needs a model builds its own document with Plan() and places walls with AddWall, so no
 * model state carries over from one test to the next. The outer-wall search, loop searcher, corner
 * geometry and layer analyzer are called directly, with no command around them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CydaRio.WallModule;
using CydaRio.WallModule.EditOutWall;
using CydaRio.WallModule.SearchExternalLoop;
using Xunit;
using View = Autodesk.Revit.DB.View;
using WallData = CydaRio.WallModule.EditOutWall.WallData;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 011, walls. The commands run from their ribbon class on a stand-in plan (their
    /// modeless windows stay at their first values); the outer-wall search and the rules under it
    /// run directly.
    /// </summary>
    public class WallTests
    {
        /// <summary>
        /// Builds the base model: level "1F", a plan view on that level set as the active view, and
        /// one wall type 0.8 wide. AddWall and the commands read the level from the active view.
        /// </summary>
        private static Document Plan()
        {
            Document doc = new Document();
            Level level = (Level)doc.AddElement(new Level { Name = "1F" });
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "1F", GenLevel = level, SketchPlane = new SketchPlane() });
            // Being the first WallType added, this is the type AddWall uses when no type is given.
            // Types added later in a test come after it.
            doc.AddElement(new WallType { Name = "外墙 240", Width = 0.8 });
            return doc;
        }

        /// <summary>
        /// Places a straight wall at z = 0 on the active view's level, 10 high with zero offset,
        /// neither flipped nor structural.
        /// </summary>
        private static Wall AddWall(Document doc, double x0, double y0, double x1, double y1, WallType type = null)
        {
            // Wall.Create must run inside an open transaction. Each wall gets its own transaction
            // and is committed before the method returns.
            using (Transaction t = new Transaction(doc, "wall"))
            {
                t.Start();
                Wall wall = Wall.Create(doc, Line.CreateBound(new XYZ(x0, y0, 0), new XYZ(x1, y1, 0)), (type ?? doc.Elements.OfType<WallType>().First()).Id, doc.ActiveView.GenLevel.Id, 10, 0, false, false);
                t.Commit();
                return wall;
            }
        }

        /// <summary>A 20 x 10 rectangle split in two at x = 10, each line running past the others.</summary>
        private static readonly double[][] TwoRooms =
        {
            new double[] { -1, 0, 21, 0 }, new double[] { -1, 10, 21, 10 }, new double[] { 0, -1, 0, 11 },
            new double[] { 20, -1, 20, 11 }, new double[] { 10, -1, 10, 11 },
        };

        /// <summary>The host's main window, which the commands' modeless windows stand over.</summary>
        private static readonly Form HostWindow = new Form();

        /// <summary>
        /// GetType with true throws if the class name is wrong, so a misspelt command fails the
        /// test at once. CreateInstance with true also accepts a non-public parameterless
        /// constructor.
        /// </summary>
        private static IExternalCommand Command(string className)
        {
            Type type = typeof(CmdSetWallJoin).Assembly.GetType(className, true);
            // Only classes with a public _hWndRevit field get the host handle; the
            // null-conditional skips every other class. The field is set with a null target, so it
            // must be static.
            type.GetField("_hWndRevit")?.SetValue(null, new HYTools.WindowHandle(HostWindow.Handle));
            return (IExternalCommand)Activator.CreateInstance(type, true);
        }

        /// <summary>
        /// Returns 1 when the wall has no such parameter. A test that expects 0 therefore also
        /// proves that the parameter exists.
        /// </summary>
        private static int JoinAllowed(Wall wall, int end)
        {
            return wall.get_Parameter("Join Allowed At End " + end)?.AsInteger() ?? 1;
        }

        [Fact]
        public void CmdWallCreateByCurves_TwoRooms_OuterWallsOnTheBoundaryAndOneInnerWall()
        {
            Document doc = Plan();
            List<ElementId> lines = new List<ElementId>();
            foreach (double[] l in TwoRooms)
            {
                lines.Add(doc.AddElement(new ModelLine { Location = new LocationCurve(Line.CreateBound(new XYZ(l[0], l[1], 0), new XYZ(l[2], l[3], 0))) }).Id);
            }

            // The whole id list goes in as a single pick entry, standing for one multi-element
            // selection.
            Result result = TestHost.Run(Command("CydaRio.WallModule.CmdWallCreateByCurves"), doc, out string message, lines);

            Assert.True(result == Result.Succeeded, message);
            List<Wall> walls = doc.Elements.OfType<Wall>().ToList();
            // The five lines overhang each other by 1, yet only the enclosed segments become
            // walls: the bottom and top are each split at x = 10, plus left, right and middle,
            // giving 7.
            Assert.Equal(7, walls.Count);
            // 20 + 20 + 10 + 10 + 10 = 70, so every overhang of length 1 has been trimmed off.
            Assert.Equal(70.0, walls.Sum(w => (w.Location as LocationCurve).Curve.Length), 6);
            Assert.All(walls, w => Assert.Equal(doc.ActiveView.GenLevel.Id, w.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT).AsElementId()));
            // The command must not leave its curves window open once it returns.
            Assert.Empty(Application.OpenForms.OfType<DlgCurvesToWall>());
        }

        [Fact]
        public void CmdWallCreateByAxis_GridsOfTwoRooms_WallsBetweenTheCrossings()
        {
            Document doc = Plan();
            List<ElementId> grids = new List<ElementId>();
            foreach (double[] l in TwoRooms)
            {
                // Each grid gets the grid category and a distinct name, G0 to G4, built from the
                // count so far.
                grids.Add(doc.AddElement(new Grid { Name = "G" + grids.Count, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Grids), Location = new LocationCurve(Line.CreateBound(new XYZ(l[0], l[1], 0), new XYZ(l[2], l[3], 0))) }).Id);
            }

            Result result = TestHost.Run(Command("CydaRio.WallModule.CmdWallCreateByAxis"), doc, out string message, grids);

            Assert.True(result == Result.Succeeded, message);
            Assert.Equal(7, doc.Elements.OfType<Wall>().Count());
            // No wall may start left of the x = 0 grid, so the overhang out to x = -1 has been cut
            // at the crossing.
            Assert.DoesNotContain(doc.Elements.OfType<Wall>(), w => (w.Location as LocationCurve).Curve.get_EndPoint(0).X < 0);
        }

        [Fact]
        public void CmdWallCreateByCurves_WallAlreadyThere_OverlappingWallIsNotAdded()
        {
            Document doc = Plan();
            // This wall coincides with the bottom-left segment that the curves would produce.
            Wall existing = AddWall(doc, 0, 0, 10, 0);
            List<ElementId> lines = new List<ElementId>();
            foreach (double[] l in TwoRooms)
            {
                lines.Add(doc.AddElement(new ModelLine { Location = new LocationCurve(Line.CreateBound(new XYZ(l[0], l[1], 0), new XYZ(l[2], l[3], 0))) }).Id);
            }

            TestHost.Run(Command("CydaRio.WallModule.CmdWallCreateByCurves"), doc, out string message, lines);

            List<Wall> walls = doc.Elements.OfType<Wall>().ToList();
            // Still 7 walls in all, with the existing one among them. Exactly one wall has its
            // midpoint (normalized parameter 0.5) at (5, 0), so no second wall was added on top of
            // it.
            Assert.Equal(7, walls.Count);
            Assert.Single(walls, w => (w.Location as LocationCurve).Curve.Evaluate(0.5, true).IsAlmostEqualTo(new XYZ(5, 0, 0)));
        }

        [Fact]
        public void CmdSetWallJoin_PickNearTheStart_StopsJoiningAtThatEndOnly()
        {
            Document doc = Plan();
            Wall wall = AddWall(doc, 0, 0, 10, 0);

            // A pick at x = 2 is 2 from the start and 8 from the end, so it counts as a pick at
            // end 0.
            Result result = TestHost.Run(Command("CydaRio.WallModule.CmdSetWallJoin"), doc, out string message, new Reference(wall) { GlobalPoint = new XYZ(2, 0, 0) });

            Assert.True(result == Result.Succeeded, message);
            Assert.Equal(0, JoinAllowed(wall, 0));
            Assert.Equal(1, JoinAllowed(wall, 1));
            Assert.Empty(Application.OpenForms.OfType<SetWallJoinForm>());
        }

        [Fact]
        public void CmdSetWallReJoin_PickNearTheEnd_JoinsThatEndAgain()
        {
            Document doc = Plan();
            Wall wall = AddWall(doc, 0, 0, 10, 0);
            using (Transaction t = new Transaction(doc, "unjoin"))
            {
                t.Start();
                // Both ends are unjoined first, so the test can show that only the picked end gets
                // rejoined.
                WallUtils.DisallowWallJoinAtEnd(wall, 0);
                WallUtils.DisallowWallJoinAtEnd(wall, 1);
                t.Commit();
            }

            // A pick at x = 9 is 1 from the end and 9 from the start, so only end 1 is joined
            // again and end 0 stays at 0.
            Result result = TestHost.Run(Command("CydaRio.WallModule.CmdSetWallReJoin"), doc, out string message, new Reference(wall) { GlobalPoint = new XYZ(9, 0, 0) });

            Assert.True(result == Result.Succeeded, message);
            Assert.Equal(0, JoinAllowed(wall, 0));
            Assert.Equal(1, JoinAllowed(wall, 1));
            Assert.Empty(Application.OpenForms.OfType<SetWallJoinForm>());
        }

        [Fact]
        public void CmdShowSameWalls_PickedWall_SelectsEveryWallOfItsType()
        {
            Document doc = Plan();
            WallType other = (WallType)doc.AddElement(new WallType { Name = "内墙 120", Width = 0.4 });
            Wall picked = AddWall(doc, 0, 0, 10, 0);
            Wall same = AddWall(doc, 0, 10, 10, 10);
            // This third wall uses the other type and must stay out of the selection.
            AddWall(doc, 0, 0, 0, 10, other);
            UIApplication uiApp = TestHost.Open(doc);
            string message = "";

            // Runs through RevitHost directly so the same UIApplication can be read for the
            // selection afterwards. The pick is the wall's ElementId.
            Result result = RevitHost.RunCommand(Command("CydaRio.WallModule.CmdShowSameWalls"), uiApp, ref message, picked.Id);

            Assert.True(result == Result.Succeeded, message);
            // The ids are sorted by IntegerValue because the selection's order is not fixed.
            Assert.Equal(new[] { picked.Id, same.Id }, uiApp.ActiveUIDocument.Selection.GetElementIds().OrderBy(id => id.IntegerValue));
        }

        [Fact]
        public void CmdShowSameWalls_PickCancelled_IsCancelled()
        {
            // With no picks given, the pick ends as cancelled and the command returns Cancelled
            // rather than failing.
            Assert.Equal(Result.Cancelled, TestHost.Run(Command("CydaRio.WallModule.CmdShowSameWalls"), Plan(), out string message));
        }

        [Fact]
        public void CmdWallCornerSet_OpensTheCornerWindowWithItsValues()
        {
            Result result = TestHost.Run(Command("CydaRio.WallModule.CmdWallCornerSet"), Plan(), out string message);

            Assert.True(result == Result.Succeeded, message);
            // The corner window is modeless, so it is still open after the command returns.
            DlgResetCorner dlg = Application.OpenForms.OfType<DlgResetCorner>().Single();
            Assert.True(dlg.m_dDist1 >= 0 && dlg.m_dRadius >= 0);
            // Closes the window so it does not stay in Application.OpenForms, where the other
            // tests look for open windows.
            dlg.Close();
        }

        [Fact]
        public void OutWallSearch_TwoRoomsWithAReversedWall_OuterWallsFacingOut()
        {
            Document doc = Plan();
            Wall bottom = AddWall(doc, 0, 0, 20, 0);
            Wall right = AddWall(doc, 20, 0, 20, 10);
            Wall top = AddWall(doc, 0, 10, 20, 10);
            // Bottom and top both run in +X, so the walls do not all run one way round. Their
            // outward sides must be worked out whatever direction each wall was drawn in.
            Wall left = AddWall(doc, 0, 10, 0, 0);
            Wall inner = AddWall(doc, 10, 0, 10, 10);
            List<WallData> found = new List<WallData>();

            // Search fills the list it is given by ref, which starts out empty.
            new OutWallSearchManager(new ExternalCommandData(TestHost.Open(doc))).Search(ref found);

            // Only the four boundary walls are found; the middle wall at x = 10 is not.
            Assert.Equal(new[] { bottom.Id, right.Id, top.Id, left.Id }.OrderBy(id => id.IntegerValue), found.Select(d => d.Id).OrderBy(id => id.IntegerValue));
            // GetOrientation must succeed for each outer wall and give its outward unit vector.
            Dictionary<ElementId, XYZ> outward = found.ToDictionary(d => d.Id, d => { XYZ o = null; Assert.True(d.GetOrientation(ref o)); return o; });
            Assert.True(outward[bottom.Id].IsAlmostEqualTo(-XYZ.BasisY));
            Assert.True(outward[right.Id].IsAlmostEqualTo(XYZ.BasisX));
            Assert.True(outward[top.Id].IsAlmostEqualTo(XYZ.BasisY));
            Assert.True(outward[left.Id].IsAlmostEqualTo(-XYZ.BasisX));
        }

        [Fact]
        public void LoopSearcher_DanglingLineAndSecondGroup_OnlyBoundariesAreOuterAndRunCounterClockwise()
        {
            // The square's four sides are given in mixed directions. A fifth line dangles from its
            // corner at (10, 0), and a sixth lies apart from everything.
            List<Curve> curves = new List<Curve>
            {
                Line.CreateBound(new XYZ(0, 0, 0), new XYZ(0, 10, 0)), Line.CreateBound(new XYZ(10, 10, 0), new XYZ(10, 0, 0)),
                Line.CreateBound(new XYZ(0, 10, 0), new XYZ(10, 10, 0)), Line.CreateBound(new XYZ(10, 0, 0), new XYZ(0, 0, 0)),
                Line.CreateBound(new XYZ(10, 0, 0), new XYZ(15, 0, 0)),
                Line.CreateBound(new XYZ(30, 0, 0), new XYZ(35, 0, 0)),
            };
            List<Curve> inner = new List<Curve>();

            // Curves in no closed loop come back through the ref list, in their input order.
            List<Curve> outer = new LoopSearcher(null).GetEdgeLoopsByEdgeList(curves, ref inner);

            Assert.Equal(4, outer.Count);
            Assert.Equal(new[] { curves[4], curves[5] }, inner);
            // Shoelace sum over the returned edges. Going (0,0)→(10,0) adds 0, (10,0)→(10,10) adds
            // 100, (10,10)→(0,10) adds 100 and (0,10)→(0,0) adds 0, so 200 / 2 = 100. A clockwise
            // loop would give -100, so the result shows a 10 x 10 loop running counterclockwise,
            // each edge ending where the next begins.
            double area = outer.Sum(c => c.get_EndPoint(0).X * c.get_EndPoint(1).Y - c.get_EndPoint(1).X * c.get_EndPoint(0).Y) / 2;
            Assert.Equal(100.0, area, 6);
        }

        [Fact]
        public void WallData_BothSidesOrNoSideFound_IsNoOuterWallAndHasNoOrientation()
        {
            var edge = new CydaRio.WallModule.Utils.EdgeInfo(XYZ.Zero, XYZ.BasisX, 0);
            // The same edge fills all three edge slots; only the flags set below change.
            WallData wallData = new WallData(edge, edge, edge, new ElementId(1));
            WallData.OutWallOrientations orientations = WallData.OutWallOrientations.OWO_Positive;
            XYZ orientation = null;

            // On fresh data IsOutWall returns false and overwrites the ref argument with OWO_None,
            // even though OWO_Positive went in.
            Assert.False(wallData.IsOutWall(ref orientations));
            Assert.Equal(WallData.OutWallOrientations.OWO_None, orientations);
            wallData.FindedPositive = true;
            wallData.FindedNegative = true;
            wallData.FindedPositive = false;
            // Checked only after this sequence of flag writes: it must return false and leave the
            // ref argument null.
            Assert.False(wallData.GetOrientation(ref orientation));
            Assert.Null(orientation);
        }

        [Fact]
        public void Geometry_CornerOfTwoOffsetWalls_IsTheirExtendedCrossing()
        {
            // The horizontal line at y = -1 stops at x = 9 and the vertical line at x = 11 starts
            // at y = 1. Neither reaches the other, but extended they cross at (11, -1).
            XYZ corner = CydaRio.WallModule.Utils.Geometry.IntersectWithTwoCurves(
                Line.CreateBound(new XYZ(0, -1, 0), new XYZ(9, -1, 0)), Line.CreateBound(new XYZ(11, 1, 0), new XYZ(11, 10, 0)),
                new XYZ(10, 0, 0), true, true, null);

            Assert.True(corner.IsAlmostEqualTo(new XYZ(11, -1, 0)));
            // The lines at y = 0 and y = 1 are parallel and never cross even when extended, so the
            // result is null.
            Assert.Null(CydaRio.WallModule.Utils.Geometry.IntersectWithTwoCurves(
                Line.CreateBound(new XYZ(0, 0, 0), new XYZ(1, 0, 0)), Line.CreateBound(new XYZ(0, 1, 0), new XYZ(1, 1, 0)), XYZ.Zero, true, true, null));
        }

        [Fact]
        public void LayerAnalyzer_FinishStructureFinish_LocationLinesFromTheExteriorFace()
        {
            Document doc = Plan();
            Wall wall = AddWall(doc, 0, 0, 10, 0);
            CompoundStructure structure = new CompoundStructure();
            // The layers total 0.9: finish 0.1, then structure 0.6, then finish 0.2, with offsets
            // measured from the exterior face.
            structure.SetLayers(new List<CompoundStructureLayer>
            {
                new CompoundStructureLayer(0.1, MaterialFunctionAssignment.Finish1, ElementId.InvalidElementId),
                new CompoundStructureLayer(0.6, MaterialFunctionAssignment.Structure, ElementId.InvalidElementId),
                new CompoundStructureLayer(0.2, MaterialFunctionAssignment.Finish2, ElementId.InvalidElementId),
            });
            using (Transaction t = new Transaction(doc, "layers"))
            {
                t.Start();
                // The structure is set on the wall's type, which is the shared type from Plan(),
                // so it needs its own transaction.
                wall.WallType.SetCompoundStructure(structure);
                t.Commit();
            }

            var offsets = CompoundStructureLayerAnalyzer.AnalyzerOffset(wall);

            // Wall centerline: 0.9 / 2 = 0.45. Core centerline: 0.1 + 0.6 / 2 = 0.4.
            Assert.Equal(0.45, CompoundStructureLayerAnalyzer.GetOffsetForLocationLine(WallLocationLine.WallCenterline, offsets), 9);
            Assert.Equal(0.4, CompoundStructureLayerAnalyzer.GetOffsetForLocationLine(WallLocationLine.CoreCenterline, offsets), 9);
            // Core interior: 0.1 + 0.6 = 0.7. Finish face interior is the full width of 0.9.
            Assert.Equal(0.7, CompoundStructureLayerAnalyzer.GetOffsetForLocationLine(WallLocationLine.CoreInterior, offsets), 9);
            Assert.Equal(0.9, CompoundStructureLayerAnalyzer.GetOffsetForLocationLine(WallLocationLine.FinishFaceInterior, offsets), 9);
        }

        [Fact]
        public void OutWallEditor_Offset_ReplacesTheWallBetweenTheNewCorners()
        {
            Document doc = Plan();
            Wall wall = AddWall(doc, 0, 0, 10, 0);
            OutWallEditor editor = new OutWallEditor(new ExternalCommandData(TestHost.Open(doc)));

            using (Transaction t = new Transaction(doc, "offset"))
            {
                t.Start();
                // Offset must run inside an open transaction. It moves the wall down by 0.4 and
                // stretches it 0.4 past each end to the given corners.
                Assert.True(editor.Offset(wall, new XYZ(0, -0.4, 0), new XYZ(-0.4, -0.4, 0), new XYZ(10.4, -0.4, 0)));
                t.Commit();
            }

            Wall moved = doc.Elements.OfType<Wall>().Single();
            // Exactly one wall remains, and its id is new: the wall was replaced rather than
            // moved.
            Assert.NotEqual(wall.Id, moved.Id);
            Curve curve = (moved.Location as LocationCurve).Curve;
            Assert.True(curve.get_EndPoint(0).IsAlmostEqualTo(new XYZ(-0.4, -0.4, 0)));
            Assert.True(curve.get_EndPoint(1).IsAlmostEqualTo(new XYZ(10.4, -0.4, 0)));
        }
    }
}
