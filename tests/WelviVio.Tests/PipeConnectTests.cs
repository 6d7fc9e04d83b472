/*
 * Builds small piping layouts in an in-memory Document, then either drives the connection commands
 * through TestHost.Run with queued picks or calls the HYPipeConnect, HYPiping and HYDuctAlignment
 * methods directly inside a transaction. The results are read back from the document: how many
 * connectors each fitting has and whether they are joined, where pipe ends now lie, and how many
 * elements exist. Every pipe built here uses the pipe type and level made in the constructor. A
 * few tests load shipped model files instead. When a command blocks on a dialog, a WinForms timer
 * finds the open form and closes it, cancels it or clicks its buttons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using WelviVio.HVAC;
using WelviVio.Revit;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Parts 020 and 032: pipe connections (HYPipeConnect) and the sprinkler, hydrant, slope and
    /// round-beam commands. The commands loop until the picks run out, as the user's Esc ends them:
    /// a success, so the program keeps what was joined.
    /// </summary>
    public class PipeConnectTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test starts from a
        /// document holding only the type and level added in the constructor.
        /// </summary>
        private readonly Document doc = new Document();
        private readonly PipeType type;
        private readonly Level level;

        public PipeConnectTests()
        {
            // AddPipe and AddInstance reference these two elements by id, so they must be in the
            // document before any pipe or instance is built.
            type = (PipeType)doc.AddElement(new PipeType { Name = "Steel" });
            level = (Level)doc.AddElement(new Level { Name = "Level 1" });
        }

        /// <summary>
        /// Creates a straight pipe from (x0, y0, z0) to (x1, y1, z1). End 0 is the first point and
        /// end 1 the second, which End(pipe, index) and every position assertion rely on. The
        /// default diameter is 0.1, in document units.
        /// </summary>
        private Pipe AddPipe(double x0, double y0, double z0, double x1, double y1, double z1, double diameter = 0.1)
        {
            Pipe pipe = new Pipe
            {
                TypeId = type.Id, LevelId = level.Id,
                Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_PipeCurves),
                Location = new LocationCurve(Line.CreateBound(new XYZ(x0, y0, z0), new XYZ(x1, y1, z1)))
            };
            // The diameter, system type and reference level are added as parameters so that code
            // reading them through their built-in parameters finds a value.
            pipe.AddParameter("Diameter", StorageType.Double, diameter, BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
            // An invalid id means the pipe belongs to no system type until a test sets one, as the
            // failing slope test does.
            pipe.AddParameter("System Type", StorageType.ElementId, ElementId.InvalidElementId, BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM);
            pipe.AddParameter("Reference Level", StorageType.ElementId, level.Id, BuiltInParameter.RBS_START_LEVEL_PARAM);
            return (Pipe)doc.AddElement(pipe);
        }

        /// <summary>A family instance of the category with one round piping connector at the point, facing the direction.</summary>
        private FamilyInstance AddInstance(BuiltInCategory category, XYZ point, XYZ direction, PipeSystemType systemType = PipeSystemType.UndefinedSystemType)
        {
            // The instance is given an MEP model so that it has a connector manager to hold its
            // single connector.
            FamilyInstance fi = new FamilyInstance { Category = doc.Settings.Categories.get_Item(category), Location = new LocationPoint(point), LevelId = level.Id };
            fi.MEPModel = new MEPModel(fi);
            // A radius of 0.04 gives a connector diameter of 0.08, and that is the branch diameter
            // the sprinkler elbow test expects. The connector has index 0, which is what the tests
            // pass to Lookup.
            fi.MEPModel.ConnectorManager.Add(new Connector(fi, 0, point, direction, Domain.DomainPiping) { Radius = 0.04, PipeSystemType = systemType, Direction = FlowDirectionType.In });
            return (FamilyInstance)doc.AddElement(fi);
        }

        /// <summary>A sprinkler hanging at the point, its connector facing up.</summary>
        private FamilyInstance AddSprinkler(double x, double y, double z)
        {
            // Its connector faces +Z, toward a pipe above it.
            return AddInstance(BuiltInCategory.OST_Sprinklers, new XYZ(x, y, z), XYZ.BasisZ);
        }

        private List<FamilyInstance> Fittings()
        {
            // Sprinklers, valves and equipment are family instances too, so only the pipe fitting
            // category is counted.
            return doc.Elements.OfType<FamilyInstance>().Where(f => f.Category.Id.IntegerValue == (int)BuiltInCategory.OST_PipeFitting).ToList();
        }

        private List<Pipe> Pipes()
        {
            return doc.Elements.OfType<Pipe>().ToList();
        }

        /// <summary>
        /// Index 0 is the curve's start and index 1 its end.
        /// </summary>
        private static XYZ End(Pipe pipe, int index) { return ((LocationCurve)pipe.Location).Curve.get_EndPoint(index); }

        /// <summary>
        /// The tolerance is 1e-6, and the failure message shows the actual point.
        /// </summary>
        private static void AssertAt(double x, double y, double z, XYZ point) { Assert.True(point.IsAlmostEqualTo(new XYZ(x, y, z), 1e-6), point.ToString()); }

        /// <summary>Each fitting has the connectors given, every one joined.</summary>
        private void AssertFittings(params int[] connectors)
        {
            // Compares the two counts as sorted multisets, so the order of the fittings does not
            // matter. For example, AssertFittings(2, 2, 2, 2) means exactly four fittings with two
            // connectors each, and (3, 4) means one fitting with three connectors and one with
            // four.
            Assert.Equal(connectors.OrderBy(c => c), Fittings().Select(f => f.MEPModel.ConnectorManager.Connectors.Size).OrderBy(c => c));
            // No fitting may be left with a loose connector.
            Assert.All(Fittings().SelectMany(f => f.MEPModel.ConnectorManager.Connectors.Cast<Connector>()), c => Assert.True(c.IsConnected));
        }

        private void RunUntilEsc(IExternalCommand command, params object[] picks)
        {
            string message;
            // The picks are queued to the host. The command keeps consuming them, and running out
            // ends its loop the way Esc would.
            Result result = TestHost.Run(command, doc, out message, picks);
            // The message carries both the result and the command's own message, so a failure can
            // be diagnosed.
            Assert.True(result == Result.Succeeded, result + " " + message);
        }

        private void InTransaction(Action action)
        {
            // The direct calls below change the document, so they run between Start and Commit.
            Transaction t = new Transaction(doc, "test");
            t.Start();
            action();
            t.Commit();
        }

        [Fact]
        public void SprinklerElbowRunsTheBranchUpToThePipesLineAndTurnsIt()
        {
            // The pipe runs along X at z = 10 from x = 0 to 10. The sprinkler sits at x = 12, past
            // the pipe's end and 2 below it.
            Pipe pipe = AddPipe(0, 0, 10, 10, 0, 10);
            FamilyInstance sprinkler = AddSprinkler(12, 0, 8);
            // The picks are the pipe first, then the sprinkler.
            RunUntilEsc(new HYPipeConnectSprinklersElbow(), pipe.Id, sprinkler.Id);
            AssertFittings(2);
            // The pipe's end is carried on from x = 10 to x = 12, directly above the sprinkler.
            AssertAt(12, 0, 10, End(pipe, 1));
            Pipe branch = Pipes().Single(p => p.Id != pipe.Id);
            AssertAt(12, 0, 8, End(branch, 1));
            // The branch takes the sprinkler connector's diameter (2 × 0.04 = 0.08), not the
            // pipe's 0.1.
            Assert.Equal(0.08, branch.Diameter, 6);
            Assert.True(sprinkler.MEPModel.ConnectorManager.Lookup(0).IsConnected);
        }

        [Fact]
        public void SprinklerElbowAtAnAlreadyJoinedPipeEndLeavesNoBranch()
        {
            // What the command runs before its 连接失败 message: the pipe's end has a valve on it.
            Pipe pipe = AddPipe(0, 0, 10, 10, 0, 10);
            // The valve's connector sits on the pipe's end at (10, 0, 10), facing back along the
            // pipe.
            FamilyInstance valve = AddInstance(BuiltInCategory.OST_PipeAccessory, new XYZ(10, 0, 10), XYZ.BasisX.Negate());
            FamilyInstance sprinkler = AddSprinkler(12, 0, 8);
            InTransaction(() =>
            {
                // This occupies the end connector that the elbow would otherwise use.
                pipe.ConnectorManager.Lookup(1).ConnectTo(valve.MEPModel.ConnectorManager.Lookup(0));
                // The pipe is passed by ref, and a result of false means no elbow was made.
                Assert.False(new HYPipeConnect().PipeConnectHSprinklersElbow(ref pipe, sprinkler));
            });
            // No branch pipe was added.
            Assert.Single(Pipes());
            Assert.False(sprinkler.MEPModel.ConnectorManager.Lookup(0).IsConnected);
        }

        [Fact]
        public void SprinklerTeeSplitsThePipeAboveTheSprinkler()
        {
            Pipe pipe = AddPipe(0, 0, 10, 10, 0, 10);
            // The sprinkler is at x = 4, so this time it lies under the pipe's span.
            FamilyInstance sprinkler = AddSprinkler(4, 0, 8);
            RunUntilEsc(new HYPipeConnectHSprinklersTee(), pipe.Id, sprinkler.Id);
            // One tee with three connectors joins both halves of the pipe and the branch.
            AssertFittings(3);
            Assert.Equal(3, Pipes().Count);
            // The original pipe keeps its start and now ends at x = 4. The second half, from 4 to
            // 10, is a new pipe, and the branch is the third.
            AssertAt(4, 0, 10, End(pipe, 1));
            Assert.Contains(Pipes(), p => End(p, 0).IsAlmostEqualTo(new XYZ(4, 0, 10)) && End(p, 1).IsAlmostEqualTo(new XYZ(10, 0, 10)));
        }

        [Fact]
        public void SprinklerTakeOffTapsTheBranchIntoThePipeSide()
        {
            Pipe pipe = AddPipe(0, 0, 10, 10, 0, 10);
            FamilyInstance sprinkler = AddSprinkler(4, 0, 8);
            // Unlike the tee, the take-off leaves the pipe whole.
            RunUntilEsc(new HYPipeConnectHSprinklersTakeOff(), pipe.Id, sprinkler.Id);
            // The take-off fitting has two connectors: one on the pipe's side and one on the
            // branch.
            AssertFittings(2);
            Assert.Equal(2, Pipes().Count);
            AssertAt(10, 0, 10, End(pipe, 1));
            // A Curve connector is one placed along the pipe rather than at an end. Finding one
            // joined shows the branch was tapped into the pipe's side.
            Assert.Contains(pipe.ConnectorManager.Connectors.Cast<Connector>(), c => c.ConnectorType == ConnectorType.Curve && c.IsConnected);
        }

        [Fact]
        public void SprinklerTakeOffBeyondThePipesEndLeavesNoBranch()
        {
            // What the command runs before its 连接失败 message, and the batch's take-off: the sprinkler's axis meets the pipe's past its end.
            Pipe pipe = AddPipe(0, 0, 10, 10, 0, 10);
            FamilyInstance sprinkler = AddSprinkler(12, 0, 8);
            // The two-argument overload reports failure as false.
            InTransaction(() => Assert.False(new HYPipeConnect().PipeConnectHSprinklersTakeOff(pipe, sprinkler)));
            // The overload with true as its third argument reports the same failure as null.
            InTransaction(() => Assert.Null(new HYPipeConnect().PipeConnectHSprinklersTakeOff(pipe, sprinkler, true)));
            Assert.Single(Pipes());
            Assert.False(sprinkler.MEPModel.ConnectorManager.Lookup(0).IsConnected);
        }

        [Fact]
        public void SprinklerCrossJoinsTwoSprinklersOnEachSideOfThePipe()
        {
            Pipe pipe = AddPipe(0, 0, 10, 10, 0, 10);
            FamilyInstance below = AddSprinkler(4, 0, 8);
            // The second sprinkler sits 2 above the pipe and faces down toward it.
            FamilyInstance above = AddInstance(BuiltInCategory.OST_Sprinklers, new XYZ(4, 0, 12), XYZ.BasisZ.Negate());
            RunUntilEsc(new HYPipeConnectHSprinklersCross(), pipe.Id, below.Id, above.Id);
            // The four-connector fitting joins both pipe halves and both sprinkler branches.
            Assert.Contains(Fittings(), f => f.MEPModel.ConnectorManager.Connectors.Size == 4);
            Assert.True(below.MEPModel.ConnectorManager.Lookup(0).IsConnected);
            Assert.True(above.MEPModel.ConnectorManager.Lookup(0).IsConnected);
        }

        [Fact]
        public void SomeConnectMergesTwoInlinePipesOfOneSize()
        {
            Document model = ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(PipeConnectTests).Assembly.Location), "Models", "Pipes.model.xml"));
            string message;
            // Ids 10 and 11 are the two pipes in the model file, handed over as a single pick of a
            // list.
            Result result = TestHost.Run(new HYPipeSomeConnect(), model, out message, new List<ElementId> { new ElementId(10), new ElementId(11) });
            Assert.True(result == Result.Succeeded, message);
            Pipe merged = model.Elements.OfType<Pipe>().Single();
            // The pipe with id 10 is the one kept, and it spans both inputs.
            Assert.Equal(10, merged.Id.IntegerValue);
            AssertAt(0, 0, 10, End(merged, 0));
            AssertAt(10, 0, 10, End(merged, 1));
        }

        [Fact]
        public void SlopeConnectionReslopesBothPipesToMeetAtAnElbow()
        {
            // They cross in plan at (5, 0), the first at 9.95 there, the second at 9.85: both meet
            // the lower one.
            Pipe first = AddPipe(0, 0, 10, 4, 0, 9.96);
            // The second pipe runs along −Y at x = 5. Both pipes are extended to the plan crossing
            // at (5, 0), so end 1 of each moves there.
            Pipe second = AddPipe(5, 5, 9.9, 5, 1, 9.86);
            // A single pick holding both ids.
            RunUntilEsc(new HYConnectSlop(), new List<ElementId> { first.Id, second.Id });
            AssertFittings(2);
            // The first pipe's end drops from the 9.95 it would reach there to 9.85.
            AssertAt(5, 0, 9.85, End(first, 1));
            AssertAt(5, 0, 9.85, End(second, 1));
        }

        [Fact]
        public void SlopeConnectionTeesABranchAndCrossesTwoPipesAtTheLowerOnesHeight()
        {
            // The branch stops short of the main (a tee at 9.85); the through pipe crosses the
            // other 0.05 above it (a cross at 9.9), re-sloped over its whole length.
            Pipe main = AddPipe(20, -5, 9.9, 20, 5, 9.8);
            // The branch stops at x = 19, 1 short of the main at x = 20. The main falls from 9.9
            // to 9.8 over its length, so at y = 0 it is at (9.9 + 9.8) / 2 = 9.85.
            Pipe branch = AddPipe(10, 0, 10, 19, 0, 9.91);
            Pipe through = AddPipe(30, -5, 10, 30, 5, 9.9);
            // This pipe falls 0.01 per unit of length, so it is at 9.9 where it passes x = 30.
            Pipe other = AddPipe(25, 0, 9.95, 35, 0, 9.85);
            // Two picks of a pair each, which the command handles one after the other.
            RunUntilEsc(new HYConnectSlop(), new List<ElementId> { main.Id, branch.Id }, new List<ElementId> { through.Id, other.Id });
            // One tee (three connectors) for the branch and one cross (four connectors) for the
            // crossing pair.
            AssertFittings(3, 4);
            AssertAt(20, 0, 9.85, End(branch, 1));
            // The part of the through pipe beyond the cross runs from (30, 0, 9.9) down to (30, 5,
            // 9.8).
            Assert.Contains(Pipes(), p => End(p, 0).IsAlmostEqualTo(new XYZ(30, 0, 9.9)) && End(p, 1).IsAlmostEqualTo(new XYZ(30, 5, 9.8)));
        }

        [Fact]
        public void SlopeConnectionThatFailsLeavesBothPipesAsTheyWere()
        {
            // Too far apart in height for an elbow, so a riser is tried; its second elbow would
            // join pipes of two systems, so 连接失败 shows (closed, as the user would).
            PipingSystemType supply = (PipingSystemType)doc.AddElement(new PipingSystemType { Name = "冷水供水" });
            // Two system types with different names. They are assigned to the two pipes below, so
            // the pipes belong to different systems.
            PipingSystemType back = (PipingSystemType)doc.AddElement(new PipingSystemType { Name = "冷水回水" });
            Pipe first = AddPipe(0, 0, 10, 4, 0, 10);
            // This pipe is level at z = 8, 2 below the first.
            Pipe second = AddPipe(5, 5, 8, 5, 1, 8);
            InTransaction(() =>
            {
                // Parameters are set inside a transaction, as any change to the document needs.
                first.get_Parameter(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM).Set(supply.Id);
                second.get_Parameter(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM).Set(back.Id);
            });
            // The element count taken here is compared after the run to show that nothing added is
            // left behind.
            int elements = doc.Elements.Count();
            using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // The timer ticks on the UI message loop while the command's message box is modal.
                // Every 100 ms it closes any open form with that title.
                closer.Tick += (o, e) => { foreach (System.Windows.Forms.Form box in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Text == "鸿业提示").ToList()) box.Close(); };
                closer.Start();
                RunUntilEsc(new HYConnectSlop(), new List<ElementId> { first.Id, second.Id });
            }
            // The element count and both pipe ends match their state before the run, so every
            // change was rolled back.
            Assert.Equal(elements, doc.Elements.Count());
            AssertAt(4, 0, 10, End(first, 1));
            AssertAt(5, 1, 8, End(second, 1));
        }

        [Fact]
        public void FireHydrantIsJoinedByARiserTurnedTowardsThePipe()
        {
            // Behind FireHydrantTypeForm's OK (the default "1": the riser turns toward the pipe).
            Pipe pipe = AddPipe(0, 0, 2.5, 10, 0, 2.5);
            // The hydrant is 3 to the side of the pipe and 0.5 above it, with its connector facing
            // down, and it is turned by π/2 about Z.
            FamilyInstance hydrant = AddInstance(BuiltInCategory.OST_MechanicalEquipment, new XYZ(5, 3, 3), XYZ.BasisZ.Negate());
            ((LocationPoint)hydrant.Location).Rotation = Math.PI / 2;
            IList<Pipe> pipes = new List<Pipe> { pipe };
            // The pipe list is passed by ref, together with the strings the dialog supplies.
            InTransaction(() => Assert.True(new HYPipeConnect().NewBeatchPipeEquipment(hydrant, ref pipes, "消火栓", "1")));
            Assert.True(hydrant.MEPModel.ConnectorManager.Lookup(0).IsConnected);
            Assert.Contains(Fittings(), f => f.MEPModel.ConnectorManager.Connectors.Size == 3);
            // The pipe is split where the hydrant projects onto it, at (5, 0, 2.5), so one of the
            // pieces ends there.
            Assert.Contains(Pipes(), p => End(p, 1).IsAlmostEqualTo(new XYZ(5, 0, 2.5)) || End(p, 0).IsAlmostEqualTo(new XYZ(5, 0, 2.5)));
        }

        [Fact]
        public void BatchEquipmentConnectionJoinsASingleUnitToThePipe()
        {
            Pipe pipe = AddPipe(0, 0, 3, 10, 0, 3);
            // The unit is at the pipe's height, with its connector facing −Y toward the pipe 3
            // away.
            FamilyInstance unit = AddInstance(BuiltInCategory.OST_MechanicalEquipment, new XYZ(5, 3, 3), XYZ.BasisY.Negate());
            InTransaction(() => Assert.True(new HYPipeConnect().NewBeatchPipeEquipment(new List<FamilyInstance> { unit }, new List<Pipe> { pipe })));
            Assert.True(unit.MEPModel.ConnectorManager.Lookup(0).IsConnected);
            // A three-connector tee joins the unit's pipe into the main.
            Assert.Contains(Fittings(), f => f.MEPModel.ConnectorManager.Connectors.Size == 3);
        }

        [Fact]
        public void ValvedEquipmentJoinsEachValveToAMainOfItsConnectorsSystem()
        {
            // One fan coil's supply and return, each through a valve, to two supply mains and a return main.
            Document model = ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(PipeConnectTests).Assembly.Location), "Models", "Valves.model.xml"));
            // The transaction is on the loaded model, not on the document field.
            Transaction t = new Transaction(model, "test");
            t.Start();
            // The element ids and the family symbol come from the model file, and the other
            // arguments are passed as they stand.
            Assert.True(new HYPipeConnect().ValveEquipmentConn(new List<FamilyInstance> { (FamilyInstance)model.GetElement(new ElementId(6)) }, model, new List<Pipe> { (Pipe)model.GetElement(new ElementId(10)), (Pipe)model.GetElement(new ElementId(11)), (Pipe)model.GetElement(new ElementId(12)) }, 300, (FamilySymbol)model.GetElement(new ElementId(5))));
            t.Commit();
            // After the connection, pipe 11 has no joined connector, and pipe 12's end has moved
            // to (6, −6, 3).
            Assert.DoesNotContain(((Pipe)model.GetElement(new ElementId(11))).ConnectorManager.Connectors.Cast<Connector>(), c => c.IsConnected);
            AssertAt(6, -6, 3, End((Pipe)model.GetElement(new ElementId(12)), 1));
        }

        [Fact]
        public void PipeRoundBeamRaisesTheRunBetweenThePickedPoints()
        {
            // Behind PipeRoundBeamForm's OK: 1 ft up at 45 degrees between x = 5 and x = 15.
            Pipe pipe = AddPipe(0, 0, 10, 20, 0, 10);
            // The pipe is listed once for each picked point. It rises 1 at π/4, so each slope
            // covers 1 horizontally: up from x = 5 to 6, level at z = 11 from 6 to 14, and down
            // from 14 to 15.
            InTransaction(() => Assert.True(new HYPipeConnect().PipeRoundBeam(new List<Pipe> { pipe, pipe }, new List<XYZ> { new XYZ(5, 0, 10), new XYZ(15, 0, 10) }, 1, Math.PI / 4, new List<ElementId>())));
            // Four elbows, two at each end of the raised run.
            AssertFittings(2, 2, 2, 2);
            // Five pipes: 0–5, the riser 5–6, the raised run 6–14, the drop 14–15, and 15–20.
            Assert.Equal(5, Pipes().Count);
            Assert.Contains(Pipes(), p => End(p, 0).IsAlmostEqualTo(new XYZ(6, 0, 11)) && End(p, 1).IsAlmostEqualTo(new XYZ(14, 0, 11)));
        }

        [Fact]
        public void PipeRoundBeamRaisesAModelPipeWithoutAReferenceLevel()
        {
            // The shipped model's pipe carries no reference level, which each new pipe has.
            Document model = ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(PipeConnectTests).Assembly.Location), "Models", "Pipes.model.xml"));
            Pipe pipe = (Pipe)model.GetElement(new ElementId(10));
            // The transaction is on the loaded model, not on the document field.
            Transaction t = new Transaction(model, "test");
            t.Start();
            // A rise of 0.5 at π/4 between x = 1 and x = 3 gives a raised run from 1.5 to 2.5 at z
            // = 10.5.
            Assert.True(new HYPipeConnect().PipeRoundBeam(new List<Pipe> { pipe, pipe }, new List<XYZ> { new XYZ(1, 0, 10), new XYZ(3, 0, 10) }, 0.5, Math.PI / 4, new List<ElementId>()));
            t.Commit();
            Assert.Contains(model.Elements.OfType<Pipe>(), p => End(p, 0).IsAlmostEqualTo(new XYZ(1.5, 0, 10.5)) && End(p, 1).IsAlmostEqualTo(new XYZ(2.5, 0, 10.5)));
        }

        [Fact]
        public void RoundBeamAlongYKeepsTheLowPieceAwayFromTheRaisedRun()
        {
            // One pick past the pipe's end, the other on the pipe at y = 10, in either order, by the
            // command's PipeRoundBeam and as AutoPipeRoundBeam hands on a crossing near the end: the
            // run rises toward that end, so the piece 0–10 stays low and the piece under it goes.
            foreach (bool auto in new[] { false, true })
                foreach (bool offPipeFirst in new[] { true, false })
                {
                    // x takes the values 0, 5, 10 and 15 across the four passes, so the pipes of
                    // different passes never overlap.
                    double x = (auto ? 10 : 0) + (offPipeFirst ? 0 : 5);
                    Pipe pipe = AddPipe(x, 0, 10, x, 20, 10);
                    // y = 25 lies past the pipe's end at 20, and y = 10 lies on the pipe.
                    List<XYZ> picks = new List<XYZ> { new XYZ(x, 25, 10), new XYZ(x, 10, 10) };
                    if (!offPipeFirst) picks.Reverse();
                    List<Pipe> pipes = new List<Pipe> { pipe, pipe };
                    // The auto case uses the four-argument overload, and the command case the
                    // five-argument one with an empty id list.
                    InTransaction(() => Assert.True(auto ? new HYPipeConnect().PipeRoundBeam(pipes, picks, 1, Math.PI / 4) : new HYPipeConnect().PipeRoundBeam(pipes, picks, 1, Math.PI / 4, new List<ElementId>())));
                    // The original pipe object is still the element under its id.
                    Assert.Same(pipe, doc.GetElement(pipe.Id));
                    // The original pipe keeps the low piece, 0–10.
                    AssertAt(x, 10, 10, End(pipe, 1));
                    // No piece is left along 10–20 at the original height.
                    Assert.DoesNotContain(Pipes(), p => End(p, 0).IsAlmostEqualTo(new XYZ(x, 10, 10)) && End(p, 1).IsAlmostEqualTo(new XYZ(x, 20, 10)));
                }
        }

        [Fact]
        public void PipeRoundBeamCancelledAtItsDialogLeavesTheValveAndPipesAsTheyWere()
        {
            // A valve between two pipes, found past the picked pipe; then the offset dialog's 取消.
            Pipe pipe = AddPipe(0, 0, 10, 10, 0, 10);
            Pipe beyond = AddPipe(11, 0, 10, 20, 0, 10);
            // The valve bridges the gap between x = 10 and x = 11. Its connector 0 faces +X into
            // the pipe beyond, and connector 1 is added at (10, 0, 10) facing −X.
            FamilyInstance valve = AddInstance(BuiltInCategory.OST_PipeAccessory, new XYZ(11, 0, 10), XYZ.BasisX);
            valve.MEPModel.ConnectorManager.Add(new Connector(valve, 1, new XYZ(10, 0, 10), XYZ.BasisX.Negate(), Domain.DomainPiping) { Radius = 0.04 });
            InTransaction(() =>
            {
                pipe.ConnectorManager.Lookup(1).ConnectTo(valve.MEPModel.ConnectorManager.Lookup(1));
                beyond.ConnectorManager.Lookup(0).ConnectTo(valve.MEPModel.ConnectorManager.Lookup(0));
            });
            // Counted after the valve is wired in, so the comparison below covers only what the
            // command does.
            int elements = doc.Elements.Count();
            using (System.Windows.Forms.Timer cancel = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // Setting DialogResult on a modal form closes it with that result, just as
                // pressing the form's cancel button would.
                cancel.Tick += (s, e) => { foreach (PipeRoundBeamForm form in System.Windows.Forms.Application.OpenForms.OfType<PipeRoundBeamForm>().ToList()) form.DialogResult = System.Windows.Forms.DialogResult.Cancel; };
                cancel.Start();
                string message;
                // The picks are the pipe, then two points. The second point, at x = 15, lies past
                // the valve on the pipe beyond.
                Assert.Equal(Result.Succeeded, TestHost.Run(new PipeRoundBeam(), doc, out message, pipe.Id, new XYZ(5, 0, 10), new XYZ(15, 0, 10)));
            }
            // The same valve object remains, the element count is unchanged, and the pipe's end is
            // still at x = 10.
            Assert.Same(valve, doc.GetElement(valve.Id));
            Assert.Equal(elements, doc.Elements.Count());
            AssertAt(10, 0, 10, End(pipe, 1));
        }

        [Fact]
        public void AutoRoundBeamTakesThePipeUnderTheCrossingDuct()
        {
            // Behind FormAutoRoungBeam's OK, as AutoPipeRoundBeam computes it: the crossing point on
            // the pipe, the points depth either side of it, and the pipe's reroute.
            Pipe pipe = AddPipe(0, 0, 10, 20, 0, 10);
            // The duct's centre is at z = 10.2 and its height is 1, so it covers z from 9.7 to
            // 10.7, which includes the pipe at z = 10. It runs along Y across x = 10.
            Duct duct = (Duct)doc.AddElement(new Duct { Width = 2, Height = 1, Location = new LocationCurve(Line.CreateBound(new XYZ(10, -10, 10.2), new XYZ(10, 10, 10.2))) });
            Assert.True(HYRevitTools.IsElementIntersectsElement(pipe, duct));
            HYLine line = new HYLine(HYRevitTools.getDuctOrPipeLine(pipe));
            // The line joining the two centrelines is computed, and then its point on the pipe's
            // line, which is (10, 0, 10).
            XYZ center = line.IntersectionPoint(HYRevitTools.getIntersectLine(HYRevitTools.getDuctOrPipeLine(pipe), HYRevitTools.getDuctOrPipeLine(duct)));
            AssertAt(10, 0, 10, center);
            IList<XYZ> points = line.GetLineXYZList(center, 3);
            // A negative rise takes the pipe down. The points are 3 either side of the centre, at
            // x = 7 and 13, and a drop of 1 at π/4 covers 1 horizontally, so the low run lies from
            // 8 to 12 at z = 9.
            InTransaction(() => Assert.True(new HYPipeConnect().PipeRoundBeam(new List<Pipe> { pipe, pipe }, points, -1, Math.PI / 4)));
            AssertFittings(2, 2, 2, 2);
            Assert.Contains(Pipes(), p => End(p, 0).IsAlmostEqualTo(new XYZ(8, 0, 9)) && End(p, 1).IsAlmostEqualTo(new XYZ(12, 0, 9)));
        }

        [Fact]
        public void AutoRoundBeamRaisesTheSmallerPipeOverTheWholeLargerOne()
        {
            // 自动避让 on a 0.1 ft pipe crossing a 1 ft one, picked in either order, with the dialog
            // set to 角度 (its 45° and its rise of the larger pipe's diameter): the raised run spans
            // the larger pipe and the smaller one's diameter on each side.
            foreach (bool smallFirst in new[] { true, false })
            {
                // The second pass is built at y = 30, clear of the first pass's pipes.
                double y = smallFirst ? 0 : 30;
                Pipe small = AddPipe(0, y, 10, 20, y, 10);
                // The larger pipe has diameter 1 and crosses the smaller one at (10, y).
                Pipe large = AddPipe(10, y - 10, 10, 10, y + 10, 10, 1);
                using (System.Windows.Forms.Timer ok = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    ok.Tick += (s, e) =>
                    {
                        foreach (FormAutoRoungBeam form in System.Windows.Forms.Application.OpenForms.OfType<FormAutoRoungBeam>().ToList())
                        {
                            // The controls are found by their text, then set and clicked as a user
                            // would.
                            form.Controls.OfType<System.Windows.Forms.RadioButton>().Single(r => r.Text == "角度(°)").Checked = true;
                            form.Controls.OfType<System.Windows.Forms.Button>().Single(b => b.Text == "确定").PerformClick();
                        }
                    };
                    ok.Start();
                    // The pick order decides which pipe comes first, and both orders must give the
                    // same result.
                    RunUntilEsc(new AutoRoundBeam(), smallFirst ? new List<ElementId> { small.Id, large.Id } : new List<ElementId> { large.Id, small.Id });
                }
                // The raised piece is the one on this pass's y with both ends above z = 11.
                Pipe raised = Pipes().Single(p => End(p, 0).Y == y && End(p, 0).Z > 11 && End(p, 1).Z > 11);
                // 9.4 = 10 − 0.5 (the larger pipe's radius) − 0.1 (the smaller pipe's diameter),
                // and 10.6 is the same on the other side. Only X is checked, because Z is taken
                // from the piece itself.
                AssertAt(9.4, y, End(raised, 0).Z, End(raised, 0));
                AssertAt(10.6, y, End(raised, 1).Z, End(raised, 1));
            }
        }

        [Fact]
        public void AutoRoundBeamTakesTheLowerDuctRoundTheOther()
        {
            // The duct-and-duct branch of AutoPipeRoundBeam, behind its dialog.
            DuctType ductType = (DuctType)doc.AddElement(new DuctType { Name = "Rectangular" });
            Duct duct = (Duct)doc.AddElement(new Duct { TypeId = ductType.Id, Width = 1, Height = 0.5, Location = new LocationCurve(Line.CreateBound(new XYZ(0, 0, 10), new XYZ(20, 0, 10))) });
            // The points are given high x first (15, then 5). The duct rises 1 at π/4, so the
            // raised run starts at x = 6.
            InTransaction(() => Assert.True(new HYDuctAlignment().DuctRoundBeam(new List<Duct> { duct, duct }, new List<XYZ> { new XYZ(15, 0, 10), new XYZ(5, 0, 10) }, 1, Math.PI / 4)));
            // Four duct fittings, two for each slope.
            Assert.Equal(4, doc.Elements.OfType<FamilyInstance>().Count(f => f.Category.Id.IntegerValue == (int)BuiltInCategory.OST_DuctFitting));
            Assert.Contains(doc.Elements.OfType<Duct>(), d => ((LocationCurve)d.Location).Curve.get_EndPoint(0).IsAlmostEqualTo(new XYZ(6, 0, 11)));
            // The original duct now ends at x = 5, where the rise begins.
            AssertAt(5, 0, 10, ((LocationCurve)duct.Location).Curve.get_EndPoint(1));
        }

        [Fact]
        public void PipePositionsAreSortedByHowThePairMeets()
        {
            Pipe main = AddPipe(0, 0, 10, 10, 0, 10);
            // Each call classifies one pipe against the same main, which runs along X from (0, 0,
            // 10) to (10, 0, 10).
            Func<Pipe, int> position = other => new HYPiping<Pipe>(main).CheckPipingsPosition(other);
            // This pipe lies on the main's line but past its end.
            Assert.Equal(10, position(AddPipe(12, 0, 10, 20, 0, 10)));
            // Parallel to the main and 3 to the side.
            Assert.Equal(11, position(AddPipe(0, 3, 10, 10, 3, 10)));
            // Perpendicular in plan. Its line would meet the main's line at the main's end, x =
            // 10, but it starts 2 away at y = 2.
            Assert.Equal(12, position(AddPipe(10, 2, 10, 10, 8, 10)));
            // Perpendicular in plan over the main's interior at x = 5, and it starts 2 short of
            // the main.
            Assert.Equal(13, position(AddPipe(5, 2, 10, 5, 8, 10)));
            // Perpendicular in plan and crossing the main at (5, 0).
            Assert.Equal(14, position(AddPipe(5, -2, 10, 5, 8, 10)));
            // Crosses the main's plan position at x = 5, but 2 above it.
            Assert.Equal(20, position(AddPipe(5, 0, 12, 5, 8, 12)));
            // A vertical pipe standing past the main's end.
            Assert.Equal(21, position(AddPipe(12, 5, 0, 12, 5, 8)));
            // 2 above, and at x = 15, which is past the main's end.
            Assert.Equal(22, position(AddPipe(15, -2, 12, 15, 8, 12)));
        }

        [Fact]
        public void SeparateKeepsTheStartSideAndHandsTheFarJoinToTheNewPiece()
        {
            Pipe pipe = AddPipe(0, 0, 10, 10, 0, 10);
            FamilyInstance sprinkler = AddInstance(BuiltInCategory.OST_Sprinklers, new XYZ(10, 0, 10), XYZ.BasisX.Negate());
            IList<Pipe> pieces = null;
            InTransaction(() =>
            {
                pipe.ConnectorManager.Lookup(1).ConnectTo(sprinkler.MEPModel.ConnectorManager.Lookup(0));
                // Separate returns the pieces with the original first and the new piece second.
                pieces = new HYPiping<Pipe>(pipe).Separate(new XYZ(4, 0, 10));
            });
            Assert.Same(pipe, pieces[0]);
            // The original pipe keeps its start side, is shortened to x = 4, and gives up its end
            // connection.
            AssertAt(4, 0, 10, End(pipe, 1));
            Assert.False(pipe.ConnectorManager.Lookup(1).IsConnected);
            AssertAt(4, 0, 10, End(pieces[1], 0));
            // The new piece, 4–10, takes over the sprinkler's connection and keeps the pipe's 0.1
            // diameter.
            Assert.True(pieces[1].ConnectorManager.Lookup(1).IsConnectedTo(sprinkler.MEPModel.ConnectorManager.Lookup(0)));
            Assert.Equal(0.1, pieces[1].Diameter, 6);
        }
    }
}
