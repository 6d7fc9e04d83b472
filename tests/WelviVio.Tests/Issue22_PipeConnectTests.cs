using System;
using System.Collections.Generic;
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
    /// round-beam commands. The commands loop until the picks run out, which the host reports as
    /// Esc (Cancelled), keeping what was joined.
    /// </summary>
    public class Issue22_PipeConnectTests
    {
        private readonly Document doc = new Document();
        private readonly PipeType type;
        private readonly Level level;

        public Issue22_PipeConnectTests()
        {
            type = (PipeType)doc.AddElement(new PipeType { Name = "Steel" });
            level = (Level)doc.AddElement(new Level { Name = "Level 1" });
        }

        private Pipe AddPipe(double x0, double y0, double z0, double x1, double y1, double z1, double diameter = 0.1)
        {
            Pipe pipe = new Pipe
            {
                TypeId = type.Id, LevelId = level.Id,
                Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_PipeCurves),
                Location = new LocationCurve(Line.CreateBound(new XYZ(x0, y0, z0), new XYZ(x1, y1, z1)))
            };
            pipe.AddParameter("Diameter", StorageType.Double, diameter, BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
            pipe.AddParameter("System Type", StorageType.ElementId, ElementId.InvalidElementId, BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM);
            pipe.AddParameter("Reference Level", StorageType.ElementId, level.Id, BuiltInParameter.RBS_START_LEVEL_PARAM);
            return (Pipe)doc.AddElement(pipe);
        }

        /// <summary>A family instance of the category with one round piping connector at the point, facing the direction.</summary>
        private FamilyInstance AddInstance(BuiltInCategory category, XYZ point, XYZ direction, PipeSystemType systemType = PipeSystemType.UndefinedSystemType)
        {
            FamilyInstance fi = new FamilyInstance { Category = doc.Settings.Categories.get_Item(category), Location = new LocationPoint(point), LevelId = level.Id };
            fi.MEPModel = new MEPModel(fi);
            fi.MEPModel.ConnectorManager.Add(new Connector(fi, 0, point, direction, Domain.DomainPiping) { Radius = 0.04, PipeSystemType = systemType, Direction = FlowDirectionType.In });
            return (FamilyInstance)doc.AddElement(fi);
        }

        /// <summary>A sprinkler hanging at the point, its connector facing up.</summary>
        private FamilyInstance AddSprinkler(double x, double y, double z)
        {
            return AddInstance(BuiltInCategory.OST_Sprinklers, new XYZ(x, y, z), XYZ.BasisZ);
        }

        private List<FamilyInstance> Fittings()
        {
            return doc.Elements.OfType<FamilyInstance>().Where(f => f.Category.Id.IntegerValue == (int)BuiltInCategory.OST_PipeFitting).ToList();
        }

        private List<Pipe> Pipes()
        {
            return doc.Elements.OfType<Pipe>().ToList();
        }

        private static XYZ End(Pipe pipe, int index) { return ((LocationCurve)pipe.Location).Curve.get_EndPoint(index); }

        private static void AssertAt(double x, double y, double z, XYZ point) { Assert.True(point.IsAlmostEqualTo(new XYZ(x, y, z), 1e-6), point.ToString()); }

        /// <summary>Each fitting has the connectors given, every one joined.</summary>
        private void AssertFittings(params int[] connectors)
        {
            Assert.Equal(connectors.OrderBy(c => c), Fittings().Select(f => f.MEPModel.ConnectorManager.Connectors.Size).OrderBy(c => c));
            Assert.All(Fittings().SelectMany(f => f.MEPModel.ConnectorManager.Connectors.Cast<Connector>()), c => Assert.True(c.IsConnected));
        }

        private void RunUntilEsc(IExternalCommand command, params object[] picks)
        {
            string message;
            Result result = TestHost.Run(command, doc, out message, picks);
            Assert.True(result == Result.Cancelled, result + " " + message);
        }

        private void InTransaction(Action action)
        {
            Transaction t = new Transaction(doc, "test");
            t.Start();
            action();
            t.Commit();
        }

        [Fact]
        public void SprinklerElbowRunsTheBranchUpToThePipesLineAndTurnsIt()
        {
            Pipe pipe = AddPipe(0, 0, 10, 10, 0, 10);
            FamilyInstance sprinkler = AddSprinkler(12, 0, 8);
            RunUntilEsc(new HYPipeConnectSprinklersElbow(), pipe.Id, sprinkler.Id);
            AssertFittings(2);
            AssertAt(12, 0, 10, End(pipe, 1));
            Pipe branch = Pipes().Single(p => p.Id != pipe.Id);
            AssertAt(12, 0, 8, End(branch, 1));
            Assert.Equal(0.08, branch.Diameter, 6);
            Assert.True(sprinkler.MEPModel.ConnectorManager.Lookup(0).IsConnected);
        }

        [Fact]
        public void SprinklerTeeSplitsThePipeAboveTheSprinkler()
        {
            Pipe pipe = AddPipe(0, 0, 10, 10, 0, 10);
            FamilyInstance sprinkler = AddSprinkler(4, 0, 8);
            RunUntilEsc(new HYPipeConnectHSprinklersTee(), pipe.Id, sprinkler.Id);
            AssertFittings(3);
            Assert.Equal(3, Pipes().Count);
            AssertAt(4, 0, 10, End(pipe, 1));
            Assert.Contains(Pipes(), p => End(p, 0).IsAlmostEqualTo(new XYZ(4, 0, 10)) && End(p, 1).IsAlmostEqualTo(new XYZ(10, 0, 10)));
        }

        [Fact]
        public void SprinklerTakeOffTapsTheBranchIntoThePipeSide()
        {
            Pipe pipe = AddPipe(0, 0, 10, 10, 0, 10);
            FamilyInstance sprinkler = AddSprinkler(4, 0, 8);
            RunUntilEsc(new HYPipeConnectHSprinklersTakeOff(), pipe.Id, sprinkler.Id);
            AssertFittings(2);
            Assert.Equal(2, Pipes().Count);
            AssertAt(10, 0, 10, End(pipe, 1));
            Assert.Contains(pipe.ConnectorManager.Connectors.Cast<Connector>(), c => c.ConnectorType == ConnectorType.Curve && c.IsConnected);
        }

        [Fact]
        public void SprinklerCrossJoinsTwoSprinklersOnEachSideOfThePipe()
        {
            Pipe pipe = AddPipe(0, 0, 10, 10, 0, 10);
            FamilyInstance below = AddSprinkler(4, 0, 8);
            FamilyInstance above = AddInstance(BuiltInCategory.OST_Sprinklers, new XYZ(4, 0, 12), XYZ.BasisZ.Negate());
            RunUntilEsc(new HYPipeConnectHSprinklersCross(), pipe.Id, below.Id, above.Id);
            Assert.Contains(Fittings(), f => f.MEPModel.ConnectorManager.Connectors.Size == 4);
            Assert.True(below.MEPModel.ConnectorManager.Lookup(0).IsConnected);
            Assert.True(above.MEPModel.ConnectorManager.Lookup(0).IsConnected);
        }
    }
}
