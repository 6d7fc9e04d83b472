/*
 * Exercises the system diagram commands and the legend tooling on a model loaded from the Models
 * folder beside the test assembly. Commands run through TestHost with their picks passed in. The
 * legend forms are driven by calling their event handlers and reading their controls through
 * reflection. The tests then check the detail curves, text notes and XML files that result. The
 * legend data file and the mapping file live on disk and are shared, so each instance snapshots
 * both when it is built and writes them back in Dispose, and temp-folder form state is deleted
 * before every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using SystemDiagram;
using SystemDiagram.SystemDiagramLegend;
using SystemDiagram.SystemDiagramLegend.DataDefine;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 037: the system diagram of the pipes picked, the legends (file, mapping to library
    /// families, management) and the pipe diameter and elevation labels.
    /// </summary>
    [Collection("SystemDiagram")]
    public class SystemDiagramTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a fresh instance for every test, so these snapshots hold the files as they
        /// were just before that test. Dispose writes them back, undoing any add, rename, delete or
        /// mapping save the test made.
        /// </summary>
        private readonly string m_LegendFile = File.ReadAllText(LegendInfoFilePathKit.LegendDataFilePath());
        private readonly string m_MappingFile = File.ReadAllText(LegendInfoFilePathKit.LegendMappingInfoFilePath());

        public SystemDiagramTests()
        {
            // Removes form state a previous test may have left in the temp folder, so the
            // elevation and legend manager forms start without it; File.Delete does nothing when
            // the file is absent.
            File.Delete(Path.GetTempPath() + "LabelPipeElevationForm.dat");
            File.Delete(Path.GetTempPath() + "LegendManageForm.dat");
        }

        public void Dispose()
        {
            // Runs after each test, failed ones included, so later tests read the original legends
            // and mappings.
            File.WriteAllText(LegendInfoFilePathKit.LegendDataFilePath(), m_LegendFile);
            File.WriteAllText(LegendInfoFilePathKit.LegendMappingInfoFilePath(), m_MappingFile);
        }

        private static Document Model()
        {
            // Loads a new document on every call, so ids such as 10 to 13 and 20 name the same
            // model elements in each test, and nothing drawn by one test is seen by another.
            return ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(SystemDiagramTests).Assembly.Location), "Models", "SystemDiagram.model.xml"));
        }

        private static ElementId[] Ids(params int[] ids)
        {
            // The resulting array is meant to reach TestHost as one pick, which is why the first
            // test casts it to object: otherwise params would spread the ids into separate picks.
            return ids.Select(i => new ElementId(i)).ToArray();
        }

        private static T[] Created<T>(Document doc) where T : Element
        {
            // Returns every element of the type in the document, so counts taken with it include
            // any such element the loaded model already holds, not only what the command added.
            return doc.Elements.OfType<T>().ToArray();
        }

        private static Line Axis(DetailCurve curve)
        {
            // Throws InvalidCastException for a curve that is not a Line, such as an arc.
            return (Line)((LocationCurve)curve.Location).Curve;
        }

        private static object Call(object target, string method, params object[] args)
        {
            // Reaches private handlers by name. An unknown name makes GetMethod return null and
            // the call throw NullReferenceException, and an exception raised inside the handler
            // arrives wrapped in TargetInvocationException.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        private static T Field<T>(object target, string name)
        {
            // Searches only non-public instance fields, so a public field of that name is not
            // found.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static TreeNode Node(TreeView tree, string text)
        {
            // Searches every level of the tree and takes the first node whose text matches; First
            // throws when nothing matches.
            return tree.Nodes.Cast<TreeNode>().SelectMany(All).First(n => n.Text == text);
        }

        private static IEnumerable<TreeNode> All(TreeNode node)
        {
            // Pre-order: each node comes before its children, which follow in tree order.
            return new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(All));
        }

        [Fact]
        public void SystemDiagramDrawsThePipesAxonometricBrokenBehindAndTheMappedLegend()
        {
            Document doc = Model();
            using (Transaction trans = new Transaction(doc, "elbow"))
            {
                trans.Start();
                // Joins pipe 10's connector 1 to pipe 11's connector 0 with an elbow, so the
                // command receives a fitting between the two pipes along with the pipes
                // themselves.
                doc.Create.NewElbowFitting(((Pipe)doc.GetElement(new ElementId(10))).ConnectorManager.Lookup(1), ((Pipe)doc.GetElement(new ElementId(11))).ConnectorManager.Lookup(0));
                trans.Commit();
            }
            // The elbow's id is not known in advance, so it is taken as the first family instance
            // whose id is not 20.
            int elbow = doc.Elements.OfType<FamilyInstance>().First(f => f.Id.IntegerValue != 20).Id.IntegerValue;

            string msg;
            // The cast to object sends all five ids as a single pick rather than five.
            Assert.Equal(Result.Succeeded, TestHost.Run(new CmdSystemDiagram(), doc, out msg, (object)Ids(10, 11, 12, 20, elbow)));

            // 10 and 11 whole, 12 (lower in the view's depth, behind 10 where they cross) in two pieces
            DetailLine[] lines = Created<DetailLine>(doc);
            Assert.Equal(4, lines.Length);
            // plan X stays across, plan Y is drawn at 45°, each 4 long
            XYZ slant = new XYZ(Math.Sqrt(0.5), Math.Sqrt(0.5), 0);
            Assert.Single(lines, l => Math.Abs(Axis(l).Length - 4) < 1e-9 && Axis(l).Direction.IsAlmostEqualTo(XYZ.BasisX));
            Assert.Single(lines, l => Math.Abs(Axis(l).Length - 4) < 1e-9 && Axis(l).Direction.IsAlmostEqualTo(slant));
            // The lines that are not 4 long are the pieces of pipe 12. Their lengths add up to 4
            // minus MMtoIntch(300), so the break removes a gap of that size, checked to 9 decimal
            // places.
            Assert.Equal(4 - SystemDiagram.Utils.Common.MMtoIntch(300), lines.Where(l => Math.Abs(Axis(l).Length - 4) > 1e-9).Sum(l => Axis(l).Length), 9);
            // the wash basin is mapped to the legend 洗脸盆: its circle and its name
            Assert.Equal(2, Created<DetailArc>(doc).Length);
            // Assert.Single also fails if the command wrote any other text note.
            Assert.Equal("洗脸盆", Assert.Single(Created<TextNote>(doc)).Text);
        }

        [Fact]
        public void LabelPipeDiameterLabelsEachPipePickedBesideItsMiddle()
        {
            Document doc = Model();
            string msg;
            // Each ElementId is queued as its own pick, one per pipe, and the command writes one
            // note per pipe.
            Assert.Equal(Result.Succeeded, TestHost.Run(new CmdLabelPipeDiameter(), doc, out msg, new ElementId(10), new ElementId(13)));

            TextNote[] notes = Created<TextNote>(doc);
            Assert.Equal(new[] { "DN30", "DN30" }, notes.Select(n => n.Text));
            // notes[0] is expected to be pipe 10's, at x = 2 and shifted MMtoIntch(300) in y.
            Assert.True(notes[0].Coord.IsAlmostEqualTo(new XYZ(2, SystemDiagram.Utils.Common.MMtoIntch(300), 0)));
        }

        [Fact]
        public void LabelPipeElevationLabelsTheNearestEndInsideByDefault()
        {
            Document doc = Model();
            string msg;
            // The Reference carries the point picked on pipe 13. Its x = 13.5 decides which end is
            // nearest, and its z = 4 is the height the label reports.
            Result result = TestHost.Run(new CmdLabelPipeElevation(), doc, out msg,
                new Reference(doc.GetElement(new ElementId(13))) { GlobalPoint = new XYZ(13.5, 0, 4) });
            Assert.True(result == Result.Succeeded, msg);

            TextNote note = Assert.Single(Created<TextNote>(doc));
            // 4 × 0.3048 = 1.2192, written to three decimals as 1.219.
            Assert.Equal("1.219", note.Text);
            // The nearest end is at x = 14, and the inside default places the note MMtoIntch(300)
            // back along x toward the pipe.
            Assert.True(note.Coord.IsAlmostEqualTo(new XYZ(14 - SystemDiagram.Utils.Common.MMtoIntch(300), 0, 0)));
        }

        [Fact]
        public void ElevationLabelOutsideTheNearestEndOrAtThePointPicked()
        {
            Pipe pipe = (Pipe)Model().GetElement(new ElementId(13));
            string text;
            // x = 10.5 is nearest the end at x = 10, and LT_NearExternal places the label
            // MMtoIntch(300) beyond that end, away from the pipe. The text comes from z = 6: 6 ×
            // 0.3048 = 1.8288, so 1.829.
            XYZ outside = SystemDiagramManager.ElevationLabel(pipe, new XYZ(10.5, 0, 6), LabelPipeElevationForm.LabelType.LT_NearExternal, null, out text);
            Assert.Equal("1.829", text);
            Assert.True(outside.IsAlmostEqualTo(new XYZ(10 - SystemDiagram.Utils.Common.MMtoIntch(300), 0, 0)));

            // With LT_SelectPoint the extra point becomes the label position unchanged, while the
            // text still comes from the first point's z: 5.5 × 0.3048 = 1.6764, so 1.676.
            XYZ atPoint = SystemDiagramManager.ElevationLabel(pipe, new XYZ(11, 0, 5.5), LabelPipeElevationForm.LabelType.LT_SelectPoint, new XYZ(11, 2, 0), out text);
            Assert.Equal((5.5 * 0.3048).ToString("0.000"), text);
            Assert.True(atPoint.IsAlmostEqualTo(new XYZ(11, 2, 0)));
        }

        [Fact]
        public void LegendMappingMapsTheSelectedFamilyToTheSelectedLegendAndWritesItOnClosing()
        {
            LegendMappingForm form = new LegendMappingForm(new ExternalCommandData(TestHost.Open(Model())));
            Call(form, "LegendMappingForm_Load", form, EventArgs.Empty);
            TreeView families = Field<TreeView>(form, "treeViewFamily");
            TreeView legends = Field<TreeView>(form, "treeViewLegend");
            // The top nodes of the legend tree are the legend kinds, with the legends beneath
            // them.
            Assert.Equal(new[] { "阀件", "卫生器具" }, legends.Nodes.Cast<TreeNode>().Select(n => n.Text));

            families.SelectedNode = Node(families, "洗脸盆");
            legends.SelectedNode = Node(legends, "闸阀");
            Call(form, "btnMapping_Click", form, EventArgs.Empty);
            // After mapping, the family node's ImageIndex becomes 1, which is how the tree marks a
            // mapped family.
            Assert.Equal(1, families.SelectedNode.ImageIndex);
            // The mapping file is read after the closing handler has run, and Dispose restores it
            // later.
            Call(form, "LegendMappingForm_FormClosing", form, new FormClosingEventArgs(CloseReason.UserClosing, false));

            // Assert.Single requires the file to hold exactly this one mapping afterwards.
            MappingData mapping = Assert.Single(XMLKit.ReadMappingFile(LegendInfoFilePathKit.LegendMappingInfoFilePath()));
            Assert.Equal(new[] { "洗脸盆", "5aa63ba5-0f8e-5b1f-a748-f5cce76d5537", "闸阀" }, new[] { mapping.FamilyName, mapping.FamilyGUID, mapping.LegendName });
        }

        [Fact]
        public void LegendManageDrawsTheSelectedLegendTurnedAndScaledAtThePoint()
        {
            Document doc = Model();
            ExternalCommandData cmdData = new ExternalCommandData(TestHost.Open(doc));
            LegendManageForm form = new LegendManageForm(cmdData);
            // LegendManageForm's load handler has the name LegendMappingForm_Load.
            Call(form, "LegendMappingForm_Load", form, EventArgs.Empty);
            TreeView legends = Field<TreeView>(form, "treeViewLegend");
            legends.SelectedNode = Node(legends, "闸阀");
            // With rb90 checked, the drawing click makes the group's TopLink the current legend.
            Field<RadioButton>(form, "rb90").Checked = true;
            // The preview asks the window for the legend's curves by a message, then draws them.
            PictureBox preview = form.Controls.OfType<PictureBox>().Single();
            using (System.Drawing.Bitmap shot = new System.Drawing.Bitmap(preview.Width, preview.Height))
            {
                preview.DrawToBitmap(shot, preview.ClientRectangle);
                // Pixel index i is read at (i % width, i / width), and the check passes if any
                // pixel of the preview has brightness above zero.
                Assert.Contains(Enumerable.Range(0, shot.Width * shot.Height), i => shot.GetPixel(i % shot.Width, i / shot.Width).GetBrightness() > 0);
            }
            Call(form, "btnDrawing_Click", form, EventArgs.Empty);
            Assert.Equal(LegendManageForm.ResultType.RT_OnDrawing, form.theResultType);
            Assert.Same(form.CurrentSelectedLegendGroup.TopLink, form.CurrentSelectedLegend);

            using (Transaction trans = new Transaction(doc, "legend"))
            {
                trans.Start();
                // Scale 2 at (5, 5), inside a transaction because drawing creates detail curves.
                LegendManager.DrawLegend(doc, doc.ActiveView, form.CurrentSelectedLegend, new XYZ(5, 5, 0), 2);
                trans.Commit();
            }
            DetailLine[] lines = Created<DetailLine>(doc);
            Assert.Equal(4, lines.Length);
            // the valve along the pipe is 0.5 long: turned 90° and doubled, 1 long upwards
            Assert.Contains(lines, l => Axis(l).get_EndPoint(0).IsAlmostEqualTo(new XYZ(5.2, 4.5, 0)) && Axis(l).get_EndPoint(1).IsAlmostEqualTo(new XYZ(4.8, 5.5, 0)));
        }

        [Fact]
        public void ALegendDeletedInTheManagerTakesItsEmptiedKindAlongAndItsFamilyShowsUnmapped()
        {
            Document doc = Model();
            LegendManageForm manage = new LegendManageForm(new ExternalCommandData(TestHost.Open(doc)));
            Call(manage, "LegendMappingForm_Load", manage, EventArgs.Empty);
            TreeView legends = Field<TreeView>(manage, "treeViewLegend");
            legends.SelectedNode = Node(legends, "洗脸盆");
            // 洗脸盆 is the only legend of its kind, so deleting it also removes the kind node,
            // leaving 阀件 as the single top node.
            Call(manage, "toolStripMenuItemDelete_Click", manage, EventArgs.Empty);
            Assert.Equal(new[] { "阀件" }, legends.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // The form's own group list loses the deleted group too, keeping it in step with the
            // tree.
            Assert.Equal(new[] { "闸阀" }, Field<List<LegendGroup>>(manage, "m_LegendGroupList").Select(g => g.TheName));

            // The wash basin's mapping still names the deleted legend.
            LegendMappingForm mapping = new LegendMappingForm(new ExternalCommandData(TestHost.Open(doc)));
            Call(mapping, "LegendMappingForm_Load", mapping, EventArgs.Empty);
            TreeView families = Field<TreeView>(mapping, "treeViewFamily");
            families.SelectedNode = Node(families, "洗脸盆");
            // The AfterSelect handler is called directly with the node, so the mapping label is
            // filled for that family.
            Call(mapping, "treeViewFamily_AfterSelect", families, new TreeViewEventArgs(families.SelectedNode));
            // An empty label is what the form shows when the legend named in the mapping no longer
            // exists.
            Assert.Equal("", Field<Label>(mapping, "lbMapping").Text);
        }

        [Fact]
        public void SetLegendGraphTakesTheViewsCurvesAndTextsAboutTheBasePointIntoTheLegendFile()
        {
            Document doc = Model();
            Autodesk.Revit.DB.View view = doc.ActiveView;
            int line, arc, text;
            using (Transaction trans = new Transaction(doc, "graph"))
            {
                trans.Start();
                // A 2-long line, a half-circle from (3, 1) through (2, 2) to (1, 1), and a centred
                // text S below them, all around the base point (2, 1).
                line = doc.Create.NewDetailCurve(view, Line.CreateBound(new XYZ(1, 1, 0), new XYZ(3, 1, 0))).Id.IntegerValue;
                arc = doc.Create.NewDetailCurve(view, Arc.Create(new XYZ(3, 1, 0), new XYZ(1, 1, 0), new XYZ(2, 2, 0))).Id.IntegerValue;
                text = doc.Create.NewTextNote(view, new XYZ(2, 0, 0), XYZ.BasisX, XYZ.BasisY, 1, TextAlignFlags.TEF_ALIGN_CENTER, "S").Id.IntegerValue;
                trans.Commit();
            }
            LegendGroup group = XMLKit.ReadLegendXMLFile(LegendInfoFilePathKit.LegendDataFilePath()).First(g => g.TheName == "洗脸盆");

            Selection().Clear();
            // Picks are consumed in order: first the graph's element ids, then the base point.
            // Clearing first drops any picks left over.
            Selection().Enqueue(Ids(line, arc, text));
            Selection().Enqueue(new XYZ(2, 1, 0));
            new LegendManager(new ExternalCommandData(TestHost.Open(doc))).SetLegendGraph(group, group.RightLink);

            // The saved group is read from the end of the file, where writing a group by name puts
            // it, as the add test below also shows.
            LegendGroup saved = XMLKit.ReadLegendXMLFile(LegendInfoFilePathKit.LegendDataFilePath()).Last();
            Assert.Equal("洗脸盆", saved.TheName);
            Assert.True(saved.RightLink.Position.IsAlmostEqualTo(new XYZ(2, 1, 0)));
            // A half-circle turning counter-clockwise has bulge tan(180° / 4) = 1 and a straight
            // line has 0. Rounding to 9 places absorbs floating error.
            Assert.Equal(new[] { 0.0, 1.0 }, saved.RightLink.CurveInfoList.Select(c => Math.Round(c.CurveObj.Bulge, 9)));
            Assert.Equal("S", Assert.Single(saved.RightLink.TextNoteInfoList).m_Text);
            // TopLink keeps its curve count, so only the link passed in is replaced.
            Assert.Equal(group.TopLink.CurveInfoList.Count, saved.TopLink.CurveInfoList.Count);
        }

        private static Queue<object> Selection()
        {
            // Static, so every test shares it; the pick calls read from it in order.
            return Autodesk.Revit.UI.Selection.Selection.Picks;
        }

        [Fact]
        public void LegendFileAddReplacesByNameRenameAndDelete()
        {
            string file = LegendInfoFilePathKit.LegendDataFilePath();
            LegendGroup valve = XMLKit.ReadLegendXMLFile(file).First();
            Assert.Equal(LegendKind.LK_Valves, valve.TheLegendKind);

            // Adding a group whose name is already in the file replaces that entry and puts it
            // last, so 闸阀 moves behind 洗脸盆.
            XMLKit.AddLegendInfoToLegendFile(file, valve);
            Assert.Equal(new[] { "洗脸盆", "闸阀" }, XMLKit.ReadLegendXMLFile(file).Select(g => g.TheName));

            valve.TheName = "截止阀";
            // The entry is found by its old name, 闸阀, and rewritten in place under the group's new
            // name.
            XMLKit.RenameLegendInfoToLegendFile(file, "闸阀", valve);
            Assert.Equal(new[] { "洗脸盆", "截止阀" }, XMLKit.ReadLegendXMLFile(file).Select(g => g.TheName));
            // The renamed entry keeps the group's drawings: its BottomLink still holds 4 curves.
            Assert.Equal(4, XMLKit.ReadLegendXMLFile(file).Last().BottomLink.CurveInfoList.Count);

            XMLKit.DeleteLegendInfoFromLegendFile(file, valve);
            Assert.Equal(new[] { "洗脸盆" }, XMLKit.ReadLegendXMLFile(file).Select(g => g.TheName));
        }

        [Fact]
        public void AnArcEdgeKeepsItsBulgeBothWays()
        {
            // From (1, 0, 0) through (0, 1, 0) to (-1, 0, 0) is a counter-clockwise half-circle,
            // so the bulge is tan(180° / 4) = 1.
            EdgeInfo edge = EdgeInfo.FromCurve(Arc.Create(new XYZ(1, 0, 0), new XYZ(-1, 0, 0), new XYZ(0, 1, 0)));
            Assert.Equal(1, edge.Bulge, 9);
            // A zero translation rebuilds the arc in place, so its normalized midpoint 0.5 lands
            // back on (0, 1, 0).
            Arc arc = (Arc)edge.ToCurve(Transform.get_Translation(new XYZ(0, 0, 0)));
            Assert.True(arc.Evaluate(0.5, true).IsAlmostEqualTo(new XYZ(0, 1, 0)));
            // With the ends swapped to run left to right, the same positive bulge bends below the
            // chord, so the middle is (0, -1, 0).
            Assert.True(new EdgeInfo(new XYZ(-1, 0, 0), new XYZ(1, 0, 0), 1).MiddlePoint().IsAlmostEqualTo(new XYZ(0, -1, 0)));
        }
    }
}
