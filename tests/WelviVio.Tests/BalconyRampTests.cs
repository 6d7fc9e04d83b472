using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 011, balconies, stair steps, ramps, leaders, map name tags and room numbering: each
    /// command run from its ribbon class on a stand-in plan, its modeless window opening on its
    /// defaults, with the picks given.
    /// </summary>
    public class BalconyRampTests
    {
        private static readonly System.Windows.Forms.Form HostWindow = new System.Windows.Forms.Form();

        /// <summary>
        /// The host's model: a plan view of level 1F (at 0), a 200 mm wall type, a floor type, a
        /// 3.5 mm text type, a linear dimension type and an arrowhead.
        /// </summary>
        private static Document Plan()
        {
            return ModelFile.Load(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(BalconyRampTests).Assembly.Location), "Models", "Balconies.model.xml"));
        }

        private static void Run(IExternalCommand command, Document doc, params object[] picks)
        {
            string message;
            Result result = TestHost.Run(command, doc, out message, picks);
            Assert.True(result == Result.Succeeded, command.GetType().Name + ": " + result + " " + message);
        }

        private static void AssertPoint(XYZ expected, XYZ actual)
        {
            Assert.True(expected.IsAlmostEqualTo(actual, 1e-6), "expected " + expected + ", got " + actual);
        }

        [Fact]
        public void CreateBalcony_ProjectingBalconyGetsThreeRailWallsAndAFloorOutToThePickedSideInOneGroup()
        {
            CydaRio.BalAndStepModule.CreateBalcony._hWndRevit = new HYTools.WindowHandle(HostWindow.Handle);
            Document doc = Plan();

            // The edge from (0,0) to (10,0), the balcony on the +Y side; then Esc.
            Run(new CydaRio.BalAndStepModule.CreateBalcony(), doc, new XYZ(0, 0, 0), new XYZ(10, 0, 0), new XYZ(5, 3, 0));

            Wall[] walls = doc.Elements.OfType<Wall>().ToArray();
            Assert.Equal(3, walls.Length);
            double outDistance = 1500 / 304.8, halfWidth = 100 / 304.8;
            // The front rail's centre line runs 1400 mm out, between the side rails' centre lines.
            Line front = (Line)((LocationCurve)walls[1].Location).Curve;
            AssertPoint(new XYZ(10 - halfWidth, outDistance - halfWidth, 0), front.get_EndPoint(0));
            AssertPoint(new XYZ(halfWidth, outDistance - halfWidth, 0), front.get_EndPoint(1));
            Floor floor = doc.Elements.OfType<Floor>().Single();
            Group group = doc.Elements.OfType<Group>().Single();
            Assert.Equal(walls.Select(w => w.Id).Concat(new[] { floor.Id }).OrderBy(id => id.IntegerValue), group.GetMemberIds().OrderBy(id => id.IntegerValue));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void CreateBalcony_WithTheRailsRaisedFromTheLevel_StandsTheRailsAndLaysTheFloorFlatAtThatBase(int balconyType)
        {
            // The program's window: given the focus by the command, the user chooses the balcony type
            // (凸阳台, 凹阳台) and types a rail base of 300 mm into the balcony window.
            System.Windows.Forms.Form program = new System.Windows.Forms.Form();
            program.GotFocus += delegate
            {
                System.Windows.Forms.Control table = System.Windows.Forms.Application.OpenForms.OfType<CydaRioKernel.CreateBalconyForm>().Single().Controls[0];
                table.Controls.OfType<System.Windows.Forms.ComboBox>().First().SelectedIndex = balconyType;
                table.Controls.OfType<System.Windows.Forms.TextBox>().Last().Text = "300";
            };
            CydaRio.BalAndStepModule.CreateBalcony._hWndRevit = new HYTools.WindowHandle(program.Handle);
            Document doc = Plan();

            Run(new CydaRio.BalAndStepModule.CreateBalcony(), doc, new XYZ(0, 0, 0), new XYZ(10, 0, 0), new XYZ(5, 3, 0));

            Floor floor = doc.Elements.OfType<Floor>().Single();
            Assert.All(floor.Profile.Cast<Curve>().SelectMany(c => new[] { c.get_EndPoint(0), c.get_EndPoint(1) }), p => Assert.Equal(300 / 304.8, p.Z, 6));
            Assert.All(doc.Elements.OfType<Wall>(), w => Assert.Equal(300 / 304.8, w.get_Parameter("Base Offset").AsDouble(), 6));
        }

        [Fact]
        public void LeadToLeader_DrawsALeaderNoteFromTheFirstPickWithItsElbowAtTheSecondAndItsTextAboveTheThird()
        {
            CydaRio.LeadToLeader.LeadToLeader._hWndRevit = new HYTools.WindowHandle(HostWindow.Handle);
            Document doc = Plan();
            ElementType arrow = doc.Elements.OfType<ElementType>().Single(t => t.Name == "实心箭头 30度");

            Run(new CydaRio.LeadToLeader.LeadToLeader(), doc, new XYZ(1, 1, 0), new XYZ(4, 3, 0), new XYZ(7, 3, 0));

            TextNote note = doc.Elements.OfType<TextNote>().Single();
            AssertPoint(new XYZ(1, 1, 0), note.Leaders[0].End);
            AssertPoint(new XYZ(4, 3, 0), note.Leaders[0].Elbow);
            AssertPoint(new XYZ(7, 3.8, 0), note.Coord);
            Assert.Equal(arrow.Id, note.TextNoteType.get_Parameter(BuiltInParameter.LEADER_ARROWHEAD).AsElementId());
            // The model line shown while the third point was picked is gone.
            Assert.Empty(doc.Elements.OfType<ModelCurve>());
        }

        [Fact]
        public void MapNameTag_WithNoTitlePlacesNothingAndEndsOnEsc()
        {
            System.IO.File.Delete(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dmnd.dat"));
            CydaRio.MapNameTag.MapNameTag._hWndRevit = new HYTools.WindowHandle(HostWindow.Handle);
            Document doc = Plan();

            Run(new CydaRio.MapNameTag.MapNameTag(), doc, new XYZ(10, 10, 0));

            Assert.Empty(doc.Elements.OfType<TextNote>());
            Assert.Empty(doc.Elements.OfType<DetailCurve>());
        }

        [Fact]
        public void FootstepDesigner_OneSideRectangleStepIsAnExtrudedFamilyOfOneLayerPerStepPlacedAtTheLoopsFirstPoint()
        {
            Document doc = Plan();
            ExternalCommandData data = new ExternalCommandData(TestHost.Open(doc));
            CydaRio.BalAndStepModule.CreateFootstep.FootstepDesigner designer = new CydaRio.BalAndStepModule.CreateFootstep.FootstepDesigner(data);
            // The reference edge from (2,1) to (12,1), the platform on its +Y side: what the step
            // window's one-side rectangle button runs (1.5 m platform, 3 steps of 300 x 150 mm).
            foreach (XYZ pick in new[] { new XYZ(2, 1, 0), new XYZ(12, 1, 0), new XYZ(7, 4, 0) }) Autodesk.Revit.UI.Selection.Selection.Picks.Enqueue(pick);
            object[] arguments = { 0.0, true, 1500 / 304.8, 3, 300 / 304.8, 150 / 304.8, "" };

            bool created = (bool)typeof(CydaRio.BalAndStepModule.CreateFootstep.FootstepDesigner)
                .GetMethod("CreateRectOneSideFootstep", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(designer, arguments);

            Assert.True(created, (string)arguments[6]);
            FamilyInstance step = doc.Elements.OfType<FamilyInstance>().Single();
            Assert.Equal("type1", step.Symbol.Name);
            Assert.StartsWith("JalvaRio", step.Symbol.Family.Name);
            // The outline is walked from the reference edge's start, so its first edge runs back from the edge's end.
            AssertPoint(new XYZ(12, 1, 0), ((LocationPoint)step.Location).Point);
            Document family = ModelFile.Load(System.IO.Path.Combine(System.IO.Path.GetTempPath(), step.Symbol.Family.Name + ".rfa"));
            Assert.Equal(3, family.Elements.OfType<Extrusion>().Count());
            Assert.Single(family.Elements.OfType<GeomCombination>());
        }

        [Fact]
        public void CmdPickNumberRoom_MakesTheRoomOfEachPickedRegionAndTagsItWithTheNextNumber()
        {
            CydaRio.NumberRoom.CmdPickNumberRoom._hWndRevit = new HYTools.WindowHandle(HostWindow.Handle);
            Document doc = Plan();
            // Two rooms side by side, sharing the wall at x = 10.
            XYZ[] corners = { new XYZ(10, 0, 0), new XYZ(10, 10, 0), new XYZ(0, 10, 0), new XYZ(0, 0, 0), new XYZ(10, 0, 0), new XYZ(20, 0, 0), new XYZ(20, 10, 0), new XYZ(10, 10, 0) };
            for (int i = 0; i < 7; i++)
            {
                doc.AddElement(new Wall { LevelId = doc.ActiveView.GenLevel.Id, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls), Location = new LocationCurve(Line.CreateBound(corners[i], corners[i + 1])) });
            }

            Run(new CydaRio.NumberRoom.CmdPickNumberRoom(), doc, new XYZ(5, 5, 0), new XYZ(15, 5, 0));

            // After each tag the controller's message moves the window's number on.
            Autodesk.Revit.DB.Architecture.Room[] rooms = doc.Elements.OfType<Autodesk.Revit.DB.Architecture.Room>().ToArray();
            Assert.Equal(new[] { "1", "2" }, rooms.Select(r => r.get_Parameter(BuiltInParameter.ROOM_NAME).AsString()));
            Autodesk.Revit.DB.Architecture.RoomTag[] tags = doc.Elements.OfType<Autodesk.Revit.DB.Architecture.RoomTag>().ToArray();
            Assert.Equal(rooms, tags.Select(t => t.Room));
            Assert.Equal(doc.ActiveView.Id, tags[1].OwnerViewId);
        }

        [Fact]
        public void RampCreater_MakesTheRampAsTwoHalvesEachSlopedByItsShapePointsAndKeepingItsWidths_WhichOpenedFromItsFileTheEditMatchesAndTheExpandedViewDraws()
        {
            Document doc = Plan();
            FloorType floorType = doc.Elements.OfType<FloorType>().Single();
            ExternalCommandData data = new ExternalCommandData(TestHost.Open(doc));
            // What the ramp window's OK hands on: one straight segment 20 ft along X, rising from 0
            // to 1000 mm, 1500 mm each side of its centre line.
            List<CydaRio.Ramp.SegmentData> segments = new List<CydaRio.Ramp.SegmentData>
            {
                new CydaRio.Ramp.SegmentData(new XYZ(0, 0, 0), new XYZ(20, 0, 0), 0, 0, 1000, 1500, 1500)
            };
            bool created;
            using (Transaction transaction = new Transaction(doc, "ramp"))
            {
                transaction.Start();
                created = new CydaRio.Ramp.RampCreater(data).CreateFloorBySegementDataList(segments, floorType);
                transaction.Commit();
            }

            Assert.True(created);
            Floor[] halves = doc.Elements.OfType<Floor>().ToArray();
            Assert.Equal(2, halves.Length);
            double width = 1500 / 304.8, top = System.Math.Round(1000 / 304.8, 6);
            BoundingBoxXYZ left = halves[0].get_BoundingBox(null), right = halves[1].get_BoundingBox(null);
            Assert.Equal(width, left.Max.Y, 6);
            Assert.Equal(-width, right.Min.Y, 6);
            // Each half's shape rises from the start edge at 0 to the end edge at 1000 mm.
            Assert.Equal(new[] { 0.0, 0.0, top, top }, halves[0].SlabShapeEditor.Vertices.Select(v => System.Math.Round(v.Position.Z, 6)).OrderBy(z => z));
            // The widths (mm) are kept on each half, for the ramp to be edited later.
            Assert.All(halves, half => Assert.Equal(new[] { 1500.0 }, ReadWidths(half)));

            // Saved and opened again, as the edit and the expanded view find it in the host: first they match the
            // two halves, by their sides, as the ramp made.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Ramp.model.xml");
            ModelFile.Save(doc, file);
            doc = ModelFile.Load(file);
            data = new ExternalCommandData(TestHost.Open(doc));
            halves = doc.Elements.OfType<Floor>().ToArray();
            List<CydaRio.Ramp.SegmentData> found = new List<CydaRio.Ramp.SegmentData>();
            string error = "";
            Assert.True(new CydaRio.Ramp.RampAnalyser(data).AnalyserRamp(halves[0], halves[1], ref found, ref error));
            CydaRio.Ramp.SegmentData matched = Assert.Single(found);
            Assert.Equal(new[] { 0.0, 1000.0, 1500.0, 1500.0 }, new[] { matched.StartElevation, matched.EndElevation, matched.LeftWidth, matched.RightWidth }.Select(v => System.Math.Round(v, 3)));
            // The expanded view of both halves at the picked point, then Esc: its sloped line rises 1000 mm over the 20 ft.
            CydaRio.Ramp.DrawExpandedViewForm._hWndRevit = new HYTools.WindowHandle(HostWindow.Handle);
            Run(new CydaRio.Ramp.CmdDrawRampExpandedView(), doc, halves.Select(h => h.Id).ToArray(), new XYZ(100, 50, 0));
            Assert.Contains(doc.Elements.OfType<DetailCurve>(), c => ((LocationCurve)c.Location).Curve.get_EndPoint(1).IsAlmostEqualTo(new XYZ(120, 50 + 1000 / 304.8, 0), 1e-6));
        }

        [Fact]
        public void RampCreater_ARampThatTurnsIsMadeAsTwoHalvesThatOnlyShareAnEdge_AndOneOverAnotherIsRefused()
        {
            Document doc = Plan();
            FloorType floorType = doc.Elements.OfType<FloorType>().Single();
            ExternalCommandData data = new ExternalCommandData(TestHost.Open(doc));
            // 20 ft along X, then 10 ft along Y: the two halves' boxes overlap at the turn, their outlines don't.
            List<CydaRio.Ramp.SegmentData> segments = new List<CydaRio.Ramp.SegmentData>
            {
                new CydaRio.Ramp.SegmentData(new XYZ(0, 0, 0), new XYZ(20, 0, 0), 0, 0, 1000, 1500, 1500),
                new CydaRio.Ramp.SegmentData(new XYZ(20, 0, 0), new XYZ(20, 10, 0), 0, 1000, 1500, 1500, 1500)
            };
            List<bool> created = new List<bool>();
            using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // The refusal's "插入点已有其他坡道存在！" box is closed, as the user would.
                closer.Tick += (o, e) => { foreach (System.Windows.Forms.Form box in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList()) box.Close(); };
                closer.Start();
                for (int i = 0; i < 2; i++)
                {
                    using (Transaction transaction = new Transaction(doc, "ramp"))
                    {
                        // As the command does: what a refused ramp made is rolled back.
                        transaction.Start();
                        created.Add(new CydaRio.Ramp.RampCreater(data).CreateFloorBySegementDataList(segments, floorType));
                        if (created.Last()) transaction.Commit(); else transaction.RollBack();
                    }
                }
            }

            Assert.Equal(new[] { true, false }, created);
            Assert.Equal(2, doc.Elements.OfType<Floor>().Count());
        }

        private static List<double> ReadWidths(Floor ramp)
        {
            List<double> widths = new List<double>();
            Assert.True(CydaRio.Ramp.ExtensibleStorageManager.ReadRampExtensibleStorage(ramp, ref widths));
            return widths;
        }

        [Fact]
        public void DrawingKit_ExpandedViewUnfoldsTheRampAtThePickedPointWithItsSlopeAndDimensions()
        {
            Document doc = Plan();
            DimensionType dimensionType = doc.Elements.OfType<DimensionType>().Single();
            TextNoteType textType = doc.Elements.OfType<TextNoteType>().Single();
            // Two segments of 20 ft and 10 ft: up 1000 mm, then level.
            List<CydaRio.Ramp.SegmentData> segments = new List<CydaRio.Ramp.SegmentData>
            {
                new CydaRio.Ramp.SegmentData(new XYZ(0, 0, 0), new XYZ(20, 0, 0), 0, 0, 1000, 1500, 1500),
                new CydaRio.Ramp.SegmentData(new XYZ(20, 0, 0), new XYZ(20, 10, 0), 0, 1000, 1000, 1500, 1500)
            };
            List<ElementId> ids;
            using (Transaction transaction = new Transaction(doc, "expanded view"))
            {
                transaction.Start();
                ids = CydaRio.Ramp.DrawingKit.CreateExpandedView(segments, new XYZ(100, 50, 0), dimensionType, textType, 0, doc.Create, doc.ActiveView, true, true);
                transaction.Commit();
            }

            Assert.Equal(ids.OrderBy(id => id.IntegerValue), doc.Elements.Select(e => e.Id).Where(id => ids.Contains(id)).OrderBy(id => id.IntegerValue));
            Curve[] lines = doc.Elements.OfType<DetailCurve>().Select(c => ((LocationCurve)c.Location).Curve).ToArray();
            double top = 1000 / 304.8;
            Assert.Contains(lines, l => l.get_EndPoint(0).IsAlmostEqualTo(new XYZ(100, 50, 0)) && l.get_EndPoint(1).IsAlmostEqualTo(new XYZ(120, 50 + top, 0)));
            Assert.Contains(lines, l => l.get_EndPoint(0).IsAlmostEqualTo(new XYZ(120, 50 + top, 0)) && l.get_EndPoint(1).IsAlmostEqualTo(new XYZ(130, 50 + top, 0)));
            Assert.Equal(new[] { "i=16.4%", "i=0.0%", "0.000" }, doc.Elements.OfType<TextNote>().Select(n => n.Text));
            // The lengths along the top (three ticks) and the height on the left.
            Assert.Equal(new[] { 3, 2 }, doc.Elements.OfType<Dimension>().Select(d => d.References.Size));
        }

        [Fact]
        public void EdgeLoopOffsetEditor_BowStepsUpperLayerIsTheOutlineMovedInByTheStepWidthItsEdgesMeetingOnTheArc()
        {
            // A bow step's outline: the reference edge along X and a half circle of radius 5 on its
            // +Y side (bulge -1: clockwise from the edge's start to its end).
            List<CydaRio.BalAndStepModule.CreateFootstep.LoopEdge> edges = new List<CydaRio.BalAndStepModule.CreateFootstep.LoopEdge>
            {
                new CydaRio.BalAndStepModule.CreateFootstep.LoopEdge(new XYZ(-5, 0, 0), new XYZ(5, 0, 0), 0, null, CydaRio.BalAndStepModule.CreateFootstep.LoopEdge.EdgeType.ET_Fixed),
                new CydaRio.BalAndStepModule.CreateFootstep.LoopEdge(new XYZ(-5, 0, 0), new XYZ(5, 0, 0), -1, null, CydaRio.BalAndStepModule.CreateFootstep.LoopEdge.EdgeType.ET_Extensible)
            };
            List<CydaRio.BalAndStepModule.CreateFootstep.LoopEdge> loop = new List<CydaRio.BalAndStepModule.CreateFootstep.LoopEdge>();
            string message = "";
            Assert.True(CydaRio.BalAndStepModule.CreateFootstep.EdgeLoopAnalyser.SerializeEdgesToLoop(edges, ref loop, ref message), message);

            List<CydaRio.BalAndStepModule.CreateFootstep.LoopEdge> layer = new CydaRio.BalAndStepModule.CreateFootstep.EdgeLoopOffsetEditor(new Autodesk.Revit.ApplicationServices.Application()).OffsetEdgeLoop(loop, 1.0);

            // The arc keeps its centre, its radius 1 less; the reference edge moves 1 in, to y = 1,
            // and both end where it meets the arc (x = ±√15).
            CydaRio.BalAndStepModule.CreateFootstep.LoopEdge arc = layer.Single(e => e.IsArc);
            AssertPoint(XYZ.Zero, arc.Center());
            CydaRio.BalAndStepModule.CreateFootstep.LoopEdge line = layer.Single(e => !e.IsArc);
            double x = System.Math.Sqrt(15);
            AssertPoint(new XYZ(-x, 1, 0), line.StartPoint);
            AssertPoint(new XYZ(x, 1, 0), line.EndPoint);
            AssertPoint(line.EndPoint, arc.StartPoint);
            AssertPoint(line.StartPoint, arc.EndPoint);
            Assert.True(arc.ConvertToCurve(new Autodesk.Revit.Creation.Application()).Evaluate(0.5, true).IsAlmostEqualTo(new XYZ(0, 4, 0), 1e-6));
        }

        [Fact]
        public void CreateFootstepForm_PlatformTakesEveryTreadButTheLastAndTheBottomIsMetresAboveTheViewsLevel()
        {
            Document doc = Plan();
            ExternalCommandData data = new ExternalCommandData(TestHost.Open(doc));
            // The levels as the step designer lists them: names and elevations in metres.
            CydaRio.BalAndStepModule.CreateFootstep.CreateFootstepForm form = new CydaRio.BalAndStepModule.CreateFootstep.CreateFootstepForm(new List<string> { "1F", "2F" }, new List<double> { 0.0, 3.0 }, data);
            Control(form, "tbPlatformWidth").Text = "1500";
            Control(form, "tbStepWidth").Text = "300";
            Control(form, "tbBottomElevation").Text = "0.45";
            ((System.Windows.Forms.NumericUpDown)Control(form, "nudStepCount")).Value = 3;

            Assert.Equal(2100 / 304.8, form.PlatformWidth, 9);
            Assert.Equal(450 / 304.8, form.Offset, 9);
        }

        private static System.Windows.Forms.Control Control(System.Windows.Forms.Form form, string name)
        {
            return (System.Windows.Forms.Control)form.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
        }
    }
}
