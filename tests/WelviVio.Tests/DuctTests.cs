/*
 * Exercises duct alignment and connection in WelviVio.HVAC on a document built for each test,
 * since xUnit creates a new DuctTests instance per test. AddDuct and AddInstance place rectangular
 * ducts and family instances that carry HVAC connectors. Some tests run commands through TestHost
 * with element ids, references or id lists as picks. Others call HYDuctConnect, HYDuctAlignment or
 * ConnectHelper directly inside a transaction that is never committed. Results are checked through
 * duct end points, the duct fittings and their connector counts, and whether connectors are
 * connected.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using WelviVio.HVAC;
using WelviVio.Revit;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>Parts 003 and 004: duct alignment and duct fitting connections.</summary>
    public class DuctTests
    {
        private readonly Document doc = new Document();
        /// <summary>
        /// Every duct AddDuct makes uses this type.
        /// </summary>
        private readonly DuctType type;

        public DuctTests()
        {
            type = (DuctType)doc.AddElement(new DuctType { Name = "Rectangular" });
        }

        /// <summary>
        /// Sizes and coordinates are in feet; the duct follows the straight line between the two
        /// end points, 1 wide and 0.5 high by default.
        /// </summary>
        private Duct AddDuct(double x0, double y0, double z0, double x1, double y1, double z1, double width = 1, double height = 0.5)
        {
            return (Duct)doc.AddElement(new Duct
            {
                TypeId = type.Id, Width = width, Height = height,
                Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_DuctCurves),
                Location = new LocationCurve(Line.CreateBound(new XYZ(x0, y0, z0), new XYZ(x1, y1, z1)))
            });
        }

        /// <summary>A family instance with one HVAC connector per direction given, each at the point.</summary>
        private FamilyInstance AddInstance(BuiltInCategory category, params XYZ[] pointsAndDirections)
        {
            // The location is the first point; arguments alternate point and direction, so their
            // count must be even.
            FamilyInstance fi = new FamilyInstance { Category = doc.Settings.Categories.get_Item(category), Location = new LocationPoint(pointsAndDirections[0]) };
            fi.MEPModel = new MEPModel(fi);
            // i / 2 numbers the connectors 0, 1, …; each one is rectangular, 0.5 × 0.5 ft.
            for (int i = 0; i < pointsAndDirections.Length; i += 2)
                fi.MEPModel.ConnectorManager.Add(new Connector(fi, i / 2, pointsAndDirections[i], pointsAndDirections[i + 1], Domain.DomainHvac) { Shape = ConnectorProfileType.Rectangular, Width = 0.5, Height = 0.5 });
            doc.AddElement(fi);
            return fi;
        }

        private FamilyInstance AddTerminal(double x, double y, double z, double directionZ)
        {
            // One connector at the terminal's point, facing up for directionZ = 1 and down for −1.
            return AddInstance(BuiltInCategory.OST_DuctTerminal, new XYZ(x, y, z), new XYZ(0, 0, directionZ));
        }

        private List<FamilyInstance> Fittings()
        {
            // Duct fittings in document order, which the connector-count arrays in the tests rely
            // on.
            return doc.Elements.OfType<FamilyInstance>().Where(f => f.Category.Id.IntegerValue == (int)BuiltInCategory.OST_DuctFitting).ToList();
        }

        /// <summary>
        /// End 0 is the start of the duct's curve, end 1 its end.
        /// </summary>
        private static XYZ End(Duct duct, int index) { return ((LocationCurve)duct.Location).Curve.get_EndPoint(index); }

        private static void AssertAt(double x, double y, double z, XYZ point) { Assert.True(point.IsAlmostEqualTo(new XYZ(x, y, z), 1e-6), point.ToString()); }

        private static void AssertJoined(FamilyInstance fitting, int connectors)
        {
            List<Connector> own = fitting.MEPModel.ConnectorManager.Connectors.Cast<Connector>().ToList();
            Assert.Equal(connectors, own.Count);
            // Every connector of the fitting must be connected, not only the count must match.
            Assert.All(own, c => Assert.True(c.IsConnected));
        }

        private Result Run(IExternalCommand command, params object[] picks)
        {
            string message;
            Result result = TestHost.Run(command, doc, out message, picks);
            // Any result but Succeeded fails with the command's message.
            Assert.True(result == Result.Succeeded, message);
            return result;
        }

        [Fact]
        public void CenterLineAlignmentMovesTheSecondDuctOntoTheBaseLine()
        {
            Duct baseDuct = AddDuct(0, 0, 10, 20, 0, 10);
            Duct duct = AddDuct(0, 3, 8, 20, 3, 8);
            // The base lies on y = 0 at z = 10; the second duct at y = 3, z = 8 moves sideways to
            // y = 0 and keeps z = 8.
            Run(new DuctAlignmentCenterLine(), baseDuct.Id, duct.Id);
            AssertAt(0, 0, 8, End(duct, 0));
            AssertAt(20, 0, 8, End(duct, 1));
        }

        [Fact]
        public void EdgeAlignmentLinesUpThePickedEdges()
        {
            Duct baseDuct = AddDuct(0, 0, 10, 20, 0, 10, width: 2);
            Duct duct = AddDuct(0, 5, 10, 20, 5, 10, width: 1);
            // The base duct's +Y edge (y = 1) and the second duct's -Y edge (y = 4.5).
            Run(new DuctAlignmentEdge(), new Reference(baseDuct) { GlobalPoint = new XYZ(5, 1, 10) }, new Reference(duct) { GlobalPoint = new XYZ(5, 4.5, 10) });
            // Base width 2 puts its +Y edge at y = 1; the second duct's −Y edge moves from 4.5 to
            // 1, so its centre line goes from 5 to 1.5.
            AssertAt(0, 1.5, 10, End(duct, 0));
        }

        [Fact]
        public void TopAndBottomAlignmentMatchTheBaseDuctsFaces()
        {
            Duct baseDuct = AddDuct(0, 0, 10, 20, 0, 10, height: 1);
            Duct duct = AddDuct(0, 5, 8, 20, 5, 8, height: 2);
            // The base top is 10 + 0.5 = 10.5; the duct of height 2 matches its top at centre 10.5
            // − 1 = 9.5.
            Run(new DuctAlignmentTop(), baseDuct.Id, duct.Id);
            Assert.Equal(9.5, End(duct, 0).Z, 6);
            // The base bottom is 9.5; the duct matches its bottom at centre 9.5 + 1 = 10.5.
            Run(new DuctAlignmentBottom(), baseDuct.Id, duct.Id);
            Assert.Equal(10.5, End(duct, 0).Z, 6);
        }

        [Fact]
        public void WallAlignmentBringsTheDuctsEdgeToTheWallFace()
        {
            WallType wallType = new WallType();
            wallType.Width = 1;
            doc.AddElement(wallType);
            Wall wall = (Wall)doc.AddElement(new Wall { TypeId = wallType.Id, Location = new LocationCurve(Line.CreateBound(new XYZ(0, 0, 0), new XYZ(30, 0, 0))) });
            Duct duct = AddDuct(0, 3, 10, 20, 3, 10, width: 1);
            // The wall of width 1 on y = 0 has its face at y = 0.5; the duct of width 1 puts its
            // −Y edge there, so its centre is at y = 1.
            Run(new DuctAlignmentWall(), wall.Id, duct.Id);
            AssertAt(0, 1, 10, End(duct, 0));
        }

        [Fact]
        public void CenterLineAlignmentRefusesDuctsThatAreNotParallel()
        {
            Duct baseDuct = AddDuct(0, 0, 10, 20, 0, 10);
            // The second duct runs from (0, 3) to (20, 8), so it is not parallel to the base.
            Duct duct = AddDuct(0, 3, 10, 20, 8, 10);
            using (Transaction t = new Transaction(doc, "test"))
            {
                t.Start();
                Assert.False(new HYDuctAlignment().DuctAlignmentCentLine(new List<Duct> { baseDuct, duct }));
            }
            // The refused duct keeps its start point.
            AssertAt(0, 3, 10, End(duct, 0));
        }

        [Fact]
        public void BoxConnectJoinsTwoDuctsMeetingAtACornerWithAnElbow()
        {
            Duct a = AddDuct(0, 0, 10, 9, 0, 10);
            Duct b = AddDuct(10, 1, 10, 10, 9, 10);
            // a ends at x = 9 on y = 0 and b starts at y = 1 on x = 10, so each stops 1 ft short
            // of the corner (10, 0).
            Run(new HYByRectangleFittingConnect(), new List<ElementId> { a.Id, b.Id });
            AssertJoined(Fittings().Single(), 2);
            // Both ducts are extended to the corner where the elbow sits.
            AssertAt(10, 0, 10, End(a, 1));
            AssertAt(10, 0, 10, End(b, 0));
        }

        [Fact]
        public void BoxConnectChoosesTheFittingByTheDuctsItHolds()
        {
            // Two ducts on one line: a transition; two parallel ducts: an offset of a duct and two elbows;
            // three: a tee; four: a cross.
            Duct t1 = AddDuct(0, 0, 10, 9, 0, 10), t2 = AddDuct(11, 0, 10, 20, 0, 10);
            Duct o1 = AddDuct(0, 10, 10, 9, 10, 10), o2 = AddDuct(11, 12, 10, 20, 12, 10);
            Duct m1 = AddDuct(0, 20, 10, 9, 20, 10), m2 = AddDuct(11, 20, 10, 20, 20, 10), br = AddDuct(10, 21, 10, 10, 29, 10);
            Duct c1 = AddDuct(0, 40, 10, 9, 40, 10), c2 = AddDuct(11, 40, 10, 20, 40, 10), c3 = AddDuct(10, 41, 10, 10, 49, 10), c4 = AddDuct(10, 31, 10, 10, 39, 10);
            // Four lists, one per junction.
            Run(new HYByRectangleFittingConnect(), new List<ElementId> { t1.Id, t2.Id }, new List<ElementId> { o1.Id, o2.Id },
                new List<ElementId> { m1.Id, m2.Id, br.Id }, new List<ElementId> { c1.Id, c2.Id, c3.Id, c4.Id });
            // Expected order: the transition, the offset's two elbows, the tee, then the cross,
            // each with that many connectors.
            Assert.Equal(new[] { 2, 2, 2, 3, 4 }, Fittings().Select(f => f.MEPModel.ConnectorManager.Connectors.Size).ToArray());
            // The offset duct is the last duct added; it links the end (9, 10) to the start (11,
            // 12).
            Duct offset = doc.Elements.OfType<Duct>().Last();
            AssertAt(9, 10, 10, End(offset, 0));
            AssertAt(11, 12, 10, End(offset, 1));
            // The tee's branch is brought back to the main line at (10, 20).
            AssertAt(10, 20, 10, End(br, 0));
            // c4 comes from below and is extended up to the crossing at (10, 40).
            AssertAt(10, 40, 10, End(c4, 1));
        }

        [Fact]
        public void BatchConnectJoinsEveryJunctionInTheBox()
        {
            Duct a = AddDuct(0, 0, 10, 9, 0, 10), b = AddDuct(10, 1, 10, 10, 9, 10);
            Duct c = AddDuct(20, 0, 10, 29, 0, 10), d = AddDuct(31, 0, 10, 40, 0, 10), e = AddDuct(30, 1, 10, 30, 9, 10);
            // One list with two junctions: a and b at the corner (10, 0), and c, d and e meeting
            // at (30, 0).
            Run(new HYConnectBatch(), new List<ElementId> { a.Id, b.Id, c.Id, d.Id, e.Id });
            // An elbow for the corner and a tee for the three-way junction.
            Assert.Equal(new[] { 2, 3 }, Fittings().Select(f => f.MEPModel.ConnectorManager.Connectors.Size).ToArray());
            AssertAt(10, 0, 10, End(a, 1));
            AssertAt(30, 0, 10, End(e, 0));
        }

        [Fact]
        public void AnElbowIsNotMadeOnAnEndAlreadyJoinedAndNothingIsLeft()
        {
            // c leaves the same corner (10, 0) toward −Y, so joining it to a needs the end of a
            // that b already uses.
            Duct a = AddDuct(0, 0, 10, 9, 0, 10), b = AddDuct(10, 1, 10, 10, 9, 10), c = AddDuct(10, -1, 10, 10, -9, 10);
            using (Transaction t = new Transaction(doc, "test"))
            {
                t.Start();
                Assert.True(new HYDuctConnect().NewElbowFitting(new List<Duct> { a, b }));
                int count = doc.Elements.Count();
                // The second call must fail without leaving a partial duct or fitting behind.
                Assert.False(new HYDuctConnect().NewElbowFitting(new List<Duct> { a, c }));
                Assert.Equal(count, doc.Elements.Count());
            }
        }

        [Fact]
        public void TakeOffJoinsATerminalBelowTheDuctWithABranchAndATakeOff()
        {
            Duct duct = AddDuct(0, 0, 10, 20, 0, 10);
            // A terminal 2 ft below the duct at x = 5, its connector facing up.
            FamilyInstance terminal = AddTerminal(5, 0, 8, 1);
            Run(new HYDuctConnectAirrTerminalTakeOff(), duct.Id, terminal.Id);
            // The only other duct is the new branch, running straight up from the terminal (5, 0,
            // 8) to the duct axis (5, 0, 10).
            Duct branch = doc.Elements.OfType<Duct>().Single(d => d != duct);
            AssertAt(5, 0, 8, End(branch, 0));
            AssertAt(5, 0, 10, End(branch, 1));
            AssertJoined(Fittings().Single(), 2);
            // The take-off joins the main duct through a curve connector on its side instead of
            // cutting it.
            Assert.Contains(duct.ConnectorManager.Connectors.Cast<Connector>(), c => c.ConnectorType == ConnectorType.Curve && c.IsConnected);
            Assert.True(new ConnectHelper().GetHYElementConnector(terminal).IsConnected);
        }

        [Fact]
        public void TakeOffRoutesAnOffsetTerminalUpAndAcrossAndRefusesOneBeyondTheDuct()
        {
            Duct duct = AddDuct(0, 0, 10, 20, 0, 10);
            // One terminal 4 ft off the duct's axis, and one past its end at x = 20.
            FamilyInstance offset = AddTerminal(5, 4, 8, 1), beyond = AddTerminal(25, 0, 8, 1);
            using (Transaction t = new Transaction(doc, "test"))
            {
                t.Start();
                Assert.True(new HYDuctConnect().DuctConnectAirTerminalTakeOff(duct, offset));
                // Two fittings with two connectors each for the up-and-across route.
                Assert.Equal(new[] { 2, 2 }, Fittings().Select(f => f.MEPModel.ConnectorManager.Connectors.Size).ToArray());
                // The last duct runs at duct height from above the terminal at (5, 4) to the axis
                // at (5, 0).
                Duct across = doc.Elements.OfType<Duct>().Last();
                AssertAt(5, 4, 10, End(across, 0));
                AssertAt(5, 0, 10, End(across, 1));
                int count = doc.Elements.Count();
                // x = 25 lies beyond the duct's end at 20, so the call returns false and adds
                // nothing.
                Assert.False(new HYDuctConnect().DuctConnectAirTerminalTakeOff(duct, beyond));
                Assert.Equal(count, doc.Elements.Count());
            }
        }

        [Fact]
        public void TeeBreaksTheDuctAtTheBranch()
        {
            Duct duct = AddDuct(0, 0, 10, 20, 0, 10);
            FamilyInstance terminal = AddTerminal(5, 0, 8, 1);
            Run(new HYDuctConnectAirrTerminalTee(), duct.Id, terminal.Id);
            // The duct is cut at the branch point x = 5: the original keeps 0–5 and a new duct
            // covers 5–20.
            AssertAt(5, 0, 10, End(duct, 1));
            Assert.Contains(doc.Elements.OfType<Duct>(), d => End(d, 0).IsAlmostEqualTo(new XYZ(5, 0, 10)) && End(d, 1).IsAlmostEqualTo(new XYZ(20, 0, 10)));
            AssertJoined(Fittings().Single(), 3);
        }

        [Fact]
        public void CrossJoinsTerminalsBelowAndAboveAtOnePoint()
        {
            Duct duct = AddDuct(0, 0, 10, 20, 0, 10);
            FamilyInstance below = AddTerminal(5, 0, 8, 1), above = AddTerminal(5, 0, 12, -1);
            // Picks: the duct, the terminal below facing up, then the one above at z = 12 facing
            // down; both lie on x = 5.
            Run(new HYDuctConnectAirrTerminalCross(), duct.Id, below.Id, above.Id);
            AssertAt(5, 0, 10, End(duct, 1));
            AssertJoined(Fittings().Single(), 4);
        }

        [Fact]
        public void ElbowBringsTheDuctsEndToTheTerminalsBranch()
        {
            Duct duct = AddDuct(0, 0, 10, 5, 0, 10);
            FamilyInstance terminal = AddTerminal(8, 0, 8, 1);
            Run(new HYDuctConnectAirrTerminalElbow(), duct.Id, terminal.Id);
            // The duct's free end at x = 5 is extended to x = 8, above the terminal, where the
            // elbow turns down.
            AssertAt(8, 0, 10, End(duct, 1));
            AssertJoined(Fittings().Single(), 2);
        }

        [Fact]
        public void TerminalsInABoxAreJoinedByTeesFromTheFarEndBackOrByTakeOffs()
        {
            // What the box command runs after its connection-type dialog's OK.
            Duct duct = AddDuct(0, 0, 10, 20, 0, 10);
            List<Element> terminals = new List<Element> { AddTerminal(5, 0, 8, 1), AddTerminal(15, 0, 8, 1) };
            using (Transaction t = new Transaction(doc, "test"))
            {
                t.Start();
                // With last argument 1 the test expects tees: two three-connector fittings, and
                // the duct passed by ref ends at the nearer terminal, x = 5, after the cuts from
                // the far end back.
                Assert.True(new HYDuctConnect().DuctConnectAirTerminalByRectangle(ref duct, terminals, 0, 1));
                Assert.Equal(new[] { 3, 3 }, Fittings().Select(f => f.MEPModel.ConnectorManager.Connectors.Size).ToArray());
                AssertAt(5, 0, 10, End(duct, 1));
                Duct other = AddDuct(0, 30, 10, 20, 30, 10);
                List<Element> more = new List<Element> { AddTerminal(5, 30, 8, 1), AddTerminal(15, 30, 8, 1) };
                // With last argument 0 the terminals are taken off the duct's side, which gives it
                // two curve connectors.
                Assert.True(new HYDuctConnect().DuctConnectAirTerminalByRectangle(ref other, more, 0, 0));
                Assert.Equal(2, other.ConnectorManager.Connectors.Cast<Connector>().Count(c => c.ConnectorType == ConnectorType.Curve));
            }
        }

        [Fact]
        public void TerminalPositionDecidesWhetherItMayBeJoined()
        {
            // Connector 0 of a duct running along X at z = 10.
            Connector duct = new ConnectHelper().GetDuctConnector(AddDuct(0, 0, 10, 20, 0, 10))[0];
            ConnectHelper helper = new ConnectHelper();
            // Cases as the test expects them: 0 for below facing up, 1 for above facing up, 2 for
            // below facing down, 3 for beside the duct facing it.
            Assert.Equal(0, ConnectHelper.CheckPositionBetweenElement(helper.GetHYElementConnector(AddTerminal(5, 0, 8, 1)), duct));
            Assert.Equal(1, ConnectHelper.CheckPositionBetweenElement(helper.GetHYElementConnector(AddTerminal(5, 0, 12, 1)), duct));
            Assert.Equal(2, ConnectHelper.CheckPositionBetweenElement(helper.GetHYElementConnector(AddTerminal(5, 0, 8, -1)), duct));
            // A terminal at duct height, 3 ft toward +Y, facing −Y.
            FamilyInstance side = AddInstance(BuiltInCategory.OST_DuctTerminal, new XYZ(5, 3, 10), new XYZ(0, -1, 0));
            Assert.Equal(3, ConnectHelper.CheckPositionBetweenElement(helper.GetHYElementConnector(side), duct));
        }

        [Fact]
        public void EquipmentBatchLinksEachDuctToTheNearestFreeConnector()
        {
            // A fan with two connectors: at (0, 0, 10) facing +X and at (0, 2, 10) facing +Y.
            FamilyInstance fan = AddInstance(BuiltInCategory.OST_MechanicalEquipment, new XYZ(0, 0, 10), XYZ.BasisX, new XYZ(0, 2, 10), XYZ.BasisY);
            // straight runs along +X from x = 5 and turned along +Y at x = 3 from y = 6, so each
            // duct lines up with one fan connector.
            Duct straight = AddDuct(5, 0, 10, 15, 0, 10), turned = AddDuct(3, 6, 10, 3, 16, 10);
            Run(new HYDuctConnectEquimentBatch(), new List<ElementId> { fan.Id, straight.Id, turned.Id });
            Assert.All(fan.MEPModel.ConnectorManager.Connectors.Cast<Connector>(), c => Assert.True(c.IsConnected));
            // One fitting per duct.
            Assert.Equal(2, Fittings().Count);
            Assert.True(new ConnectHelper().GetDuctConnector(straight)[0].IsConnected);
            Assert.True(new ConnectHelper().GetDuctConnector(turned)[0].IsConnected);
        }

        [Fact]
        public void FittingsChosenInTheLayoutDialogTakeTheChosenType()
        {
            // What the take-off, tee, cross and offset commands run after their fitting dialog.
            FamilySymbol symbol = (FamilySymbol)doc.AddElement(new FamilySymbol { Name = "Take-off" });
            Duct main = AddDuct(0, 0, 10, 20, 0, 10), branch = AddDuct(5, 1, 10, 5, 9, 10);
            using (Transaction t = new Transaction(doc, "test"))
            {
                t.Start();
                FamilyInstance takeOff = new HYDuctConnect().NewTakeOffFitting(new List<Duct> { main, branch }, new List<XYZ> { new XYZ(2, 0, 10), new XYZ(5, 5, 10) }, symbol);
                Assert.Equal(symbol.Id, takeOff.Symbol.Id);
                // The branch starts 1 ft off the main duct's axis at (5, 1); the take-off brings
                // its start onto the axis at (5, 0, 10).
                AssertAt(5, 0, 10, End(branch, 0));
            }
        }
    }
}
