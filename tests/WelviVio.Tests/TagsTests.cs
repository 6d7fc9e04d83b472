/*
 * Runs the tag, auxiliary-line, pipe-sizing and duct operations directly, either on plans built in
 * code or on a model loaded from the Models folder. Each test queues picks into the static
 * Selection.Picks queue in the order the pick calls consume them. It then calls an operation or a
 * dialog handler found by reflection and checks the tags, detail curves and parameters left in the
 * document. Dialog tests rewrite XML setting files under Product.DataLocation, so each first
 * copies the file's bytes and writes them back in finally, whatever the outcome. Positions are in
 * feet and settings in millimetres, converted at 304.8 mm per foot.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio.DataModel;
using WelviVio.HVAC;
using WelviVio.LIB;
using Xunit;
using View = Autodesk.Revit.DB.View;
using TextBox = System.Windows.Forms.TextBox;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 028. Its commands open a modal dialog first, so each job is run from what the
    /// dialog's button runs: the tag operations on a stand-in plan, the dialogs' code behind.
    /// </summary>
    public class TagsTests
    {
        private static Document Plan()
        {
            // A document with one level, 1F, and a plan view on that level.
            Document doc = new Document();
            Level level = (Level)doc.AddElement(new Level { Name = "1F" });
            // Made active because tags and detail curves go into the active view; the tag tests
            // check OwnerViewId against it.
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "1F", GenLevel = level });
            return doc;
        }

        private static Pipe AddPipe(Document doc, XYZ start, XYZ end)
        {
            // A straight pipe whose location line the tag passes use to place their tags.
            Pipe pipe = new Pipe
            {
                Location = new LocationCurve(Line.CreateBound(start, end)),
                Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_PipeCurves)
            };
            doc.AddElement(pipe);
            return pipe;
        }

        private static FamilySymbol AddTagType(Document doc, string name)
        {
            // Tag types are told apart only by name. A pass looks up the symbol by name, and a
            // name that matches nothing leaves the tag's type id invalid, as the auto pass test
            // shows.
            return (FamilySymbol)doc.AddElement(new FamilySymbol { Name = name });
        }

        /// <summary>Runs a tagging pass as the command's Yes branch does: picks queued, in a transaction.</summary>
        private static IndependentTag[] Tag(Document doc, Action<HYTagOperate> pass, params object[] picks)
        {
            HYTagOperate tagOperate = new HYTagOperate(new ExternalCommandData(TestHost.Open(doc)));
            // Clears picks left by an earlier test before queueing these.
            Selection.Picks.Clear();
            foreach (object pick in picks) Selection.Picks.Enqueue(pick);
            // If the pass throws, Commit is never reached, and disposing the started transaction
            // rolls back anything it made.
            using (Transaction tran = new Transaction(doc, "标注"))
            {
                tran.Start();
                pass(tagOperate);
                tran.Commit();
            }
            // Returns every tag in the document, which here means only those the pass created,
            // since Plan starts with none.
            return doc.Elements.OfType<IndependentTag>().ToArray();
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        private static T Field<T>(object target, string name)
        {
            // Unlike the system diagram tests, this searches public fields as well as non-public
            // ones.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        private static string TagSettingFile { get { return Path.Combine(Product.DataLocation, "HYTagSetting.xml"); } }

        [Fact]
        public void CreatDuctTerminalTag_TagsThePickedTerminalWithTheFlowTagType()
        {
            Document doc = Plan();
            // With two terminal tag types present, the test shows that MarkTerminalTag(true)
            // chooses the flow type by name rather than taking the only one.
            FamilySymbol flowTag = AddTagType(doc, "风口风量标注");
            AddTagType(doc, "风口标注");
            FamilyInstance terminal = (FamilyInstance)doc.AddElement(new FamilyInstance
            {
                Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_DuctTerminal),
                Location = new LocationPoint(new XYZ(3, 4, 9))
            });

            IndependentTag tag = Tag(doc, op => op.MarkTerminalTag(true), terminal.Id).Single();

            Assert.Equal(terminal.Id, tag.TaggedLocalElementId);
            // The tag head sits exactly on the terminal's location point, height included.
            Assert.True(tag.TagHeadPosition.IsAlmostEqualTo(new XYZ(3, 4, 9)));
            Assert.Equal(flowTag.Id, tag.GetTypeId());
            Assert.Equal(doc.ActiveView.Id, tag.OwnerViewId);
        }

        [Fact]
        public void CreatPipeTags_PipeMarkDialogChoosesTheStyleAndTheCommandItsTagType()
        {
            byte[] saved = File.ReadAllBytes(TagSettingFile);
            try
            {
                FrmPipeMark frm = new FrmPipeMark();
                Call(frm, "FrmPipeMark_Load", frm, EventArgs.Empty);
                // Ticking type, diameter and offset together with a slash; the click stores the
                // choice both on the form and in the setting file.
                Field<RadioButton>(frm, "rbtnMultiply").Checked = true;
                Field<CheckBox>(frm, "ckbType").Checked = true;
                Field<CheckBox>(frm, "ckbDiameter").Checked = true;
                Field<CheckBox>(frm, "ckbOffSet").Checked = true;
                Field<CheckBox>(frm, "ckbDrawSlash").Checked = true;
                Call(frm, "btnMark_Click", frm, EventArgs.Empty);

                Assert.Equal(DialogResult.Yes, frm.DialogResult);
                Assert.Equal("multiply", frm.markStyle);
                // Type, diameter and offset ticked together give the content code style4.
                Assert.Equal("style4", frm.markContent);
                Assert.True(frm.isHaveSlash);
                // A new HYTagOperate reads the setting file again, which shows the click wrote the
                // file rather than only setting fields.
                HYTagOperate reread = new HYTagOperate();
                Assert.Equal("multiply", reread.GetNodeValue("PipeTag", "style"));
                Assert.Equal("style4", reread.GetNodeValue("PipeTag", "markContent"));
                Assert.Equal("Yes", reread.GetNodeValue("PipeTag", "isSlash"));
                // GetTagName turns the content code into a tag type name; an empty code gives an
                // empty name.
                Assert.Equal("水管类型管径标高标注", Call(new CreatPipeTags(), "GetTagName", frm.markContent));
                Assert.Equal("", Call(new CreatPipeTags(), "GetTagName", ""));
            }
            finally
            {
                File.WriteAllBytes(TagSettingFile, saved);
            }
        }

        [Fact]
        public void CreatPipeTags_SingleTagsThePipeMiddleOffsetToItsLeft()
        {
            Document doc = Plan();
            FamilySymbol tagType = AddTagType(doc, "水管管径标注");
            Pipe pipe = AddPipe(doc, new XYZ(0, 0, 0), new XYZ(10, 0, 0));

            IndependentTag tag = Tag(doc, op => op.MarkSinglePipe("水管管径标注", 500), pipe.Id).Single();

            Assert.Equal(pipe.Id, tag.TaggedLocalElementId);
            // The pipe's middle is (5, 0). For a pipe running along +X its left is +Y, so 500 mm
            // becomes 500 / 304.8 ≈ 1.640 feet.
            Assert.True(tag.TagHeadPosition.IsAlmostEqualTo(new XYZ(5, 500 / 304.8, 0)));
            Assert.Equal(tagType.Id, tag.GetTypeId());
        }

        [Fact]
        public void CreatPipeTags_AutoTagsEachPipeOncePerSpacingAndAShortPipeOnce()
        {
            Document doc = Plan();
            Pipe longPipe = AddPipe(doc, new XYZ(0, 0, 0), new XYZ(10, 0, 0));
            Pipe shortPipe = AddPipe(doc, new XYZ(0, 5, 0), new XYZ(0, 6, 0));

            // The id array is cast to object so both pipes form a single pick. The spacing is 1000
            // mm.
            IndependentTag[] tags = Tag(doc, op => op.MarkAutoPipe("", 0, 1000), (object)new[] { longPipe.Id, shortPipe.Id });

            double[] alongLong = tags.Where(t => t.TaggedLocalElementId == longPipe.Id).Select(t => t.TagHeadPosition.X).ToArray();
            // The 10-foot pipe is 3048 mm, room for three 1000 mm spacings, so it is cut into
            // three stretches of 10/3 feet, each tagged at its middle: 10/6, 5 and 50/6.
            Assert.Equal(new[] { 10 / 6.0, 5, 50 / 6.0 }, alongLong, new ToleranceComparer());
            IndependentTag onShort = tags.Single(t => t.TaggedLocalElementId == shortPipe.Id);
            // The 1-foot pipe, 304.8 mm, is shorter than one spacing and gets a single tag at its
            // middle.
            Assert.True(onShort.TagHeadPosition.IsAlmostEqualTo(new XYZ(0, 5.5, 0)));
            // The empty tag name matches no symbol, so the tag has no type.
            Assert.Equal(ElementId.InvalidElementId, onShort.GetTypeId());
        }

        [Fact]
        public void CreatPipeTags_MultiplyStacksTagsNearestFirstAndSlashesEachPipe()
        {
            Document doc = Plan();
            Pipe far = AddPipe(doc, new XYZ(0, 0, 0), new XYZ(10, 0, 0));
            Pipe near = AddPipe(doc, new XYZ(0, 2, 0), new XYZ(10, 2, 0));
            XYZ basePoint = new XYZ(5, 3, 0);

            // Two picks: the pipes first, then the point where the stack of tags begins.
            IndependentTag[] tags = Tag(doc, op => op.MarkMultiplyPipe("", 550, true), new[] { far.Id, near.Id }, basePoint);

            // The pipe nearest the base point, at y = 2, gets its tag on the point itself.
            Assert.True(tags.Single(t => t.TaggedLocalElementId == near.Id).TagHeadPosition.IsAlmostEqualTo(basePoint));
            // The farther pipe's tag stacks 550 mm, about 1.804 feet, further along +Y.
            Assert.True(tags.Single(t => t.TaggedLocalElementId == far.Id).TagHeadPosition.IsAlmostEqualTo(basePoint + XYZ.BasisY * (550 / 304.8)));
            XYZ[] slashMiddles = doc.Elements.OfType<DetailLine>().Select(d => ((LocationCurve)d.Location).Curve.Evaluate(0.5, true)).ToArray();
            Assert.Equal(2, slashMiddles.Length);
            // Each slash crosses its pipe at the base point's x = 5, so the slashes are centred at
            // (5, 0, 0) and (5, 2, 0).
            Assert.Contains(slashMiddles, p => p.IsAlmostEqualTo(new XYZ(5, 0, 0)));
            Assert.Contains(slashMiddles, p => p.IsAlmostEqualTo(new XYZ(5, 2, 0)));
        }

        [Fact]
        public void CreatPipeTags_MultiplyWithoutSlashDrawsNoLine()
        {
            Document doc = Plan();
            Pipe pipe = AddPipe(doc, new XYZ(0, 0, 0), new XYZ(10, 0, 0));
            Tag(doc, op => op.MarkMultiplyPipe("", 550, false), new[] { pipe.Id }, new XYZ(5, 3, 0));
            Assert.Empty(doc.Elements.OfType<DetailLine>());
        }

        [Fact]
        public void TagPass_CancelledPickLeavesTheDocumentUntouched()
        {
            Document doc = Plan();
            AddPipe(doc, new XYZ(0, 0, 0), new XYZ(10, 0, 0));
            // With no picks queued, the first pick throws OperationCanceledException. It passes
            // out of the pass before Commit, so the rollback leaves no tag behind.
            Assert.Throws<Autodesk.Revit.Exceptions.OperationCanceledException>(() => Tag(doc, op => op.MarkSinglePipe("", 500)));
            Assert.Empty(doc.Elements.OfType<IndependentTag>());
        }

        [Fact]
        public void TestBoostLine_DrawsTheGridOverThePickedBaseLineWithArcsAcrossIt()
        {
            Document doc = ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(TagsTests).Assembly.Location), "Models", "EmptyPlan.model.xml"));
            string message;
            // The base line runs from (0, 0) to (20, 0), and the third point lies 10 above its
            // end.
            Result result = TestHost.Run(new TestBoostLine(), doc, out message, new XYZ(0, 0, 0), new XYZ(20, 0, 0), new XYZ(20, 10, 0));

            Assert.Equal(Result.Succeeded, result);
            // 3000 mm = 9.843 feet.
            double step = 3000 / 304.8;
            Line[] lines = doc.Elements.OfType<DetailLine>().Select(d => (Line)((LocationCurve)d.Location).Curve).ToArray();
            // Exactly two lines are drawn, starting at x = 0 and x = step. Each is 10 long, the
            // distance from the base line to the third point.
            Assert.Equal(new[] { 0, step }, lines.Select(l => l.get_EndPoint(0).X).OrderBy(x => x), new ToleranceComparer());
            Assert.All(lines, l => Assert.Equal(10, l.Length, 9));
            Arc[] arcs = doc.Elements.OfType<DetailArc>().Select(d => (Arc)((LocationCurve)d.Location).Curve).ToArray();
            Assert.Equal(new[] { 0, step }, arcs.Select(a => a.get_EndPoint(0).Y).OrderBy(y => y), new ToleranceComparer());
            // The two arcs start at y = 0 and y = step, and each has radius 40.
            Assert.All(arcs, a => Assert.Equal(40, a.Radius, 9));
            Assert.Equal(4, doc.Elements.OfType<DetailCurve>().Count());
        }

        [Fact]
        public void TestBoostLine_CancelledPickDrawsNothing()
        {
            Document doc = Plan();
            string message;
            // Only one point is queued, so the second pick cancels. The command still returns
            // Succeeded but draws nothing.
            Assert.Equal(Result.Succeeded, TestHost.Run(new TestBoostLine(), doc, out message, new XYZ(0, 0, 0)));
            Assert.Empty(doc.Elements.OfType<DetailCurve>());
        }

        [Fact]
        public void CmdDrawBoostLine_WindowsRectangularLinesAreDrawnInThePickedBoxAndKeptInMillimetres()
        {
            string file = Path.Combine(Product.DataLocation, "HYMarkCheck.xml");
            byte[] saved = File.ReadAllBytes(file);
            try
            {
                FrmDrawBoostLine frm = new FrmDrawBoostLine();
                Call(frm, "FrmDrawBoostLine_Load", frm, EventArgs.Empty);
                // The dialog loads with a 3000 mm spacing.
                Assert.Equal("3000", Field<TextBox>(frm, "txtXDis").Text);
                Field<RadioButton>(frm, "rdoNAngle").Checked = true;
                Field<RadioButton>(frm, "rdoLine").Checked = true;
                Field<TextBox>(frm, "txtXSide").Text = "1000";
                Call(frm, "btnDraw_Click", frm, EventArgs.Empty);
                Assert.Equal(DialogResult.Yes, frm.DialogResult);
                // GetBoostSetting reads the saved file back, showing that the 1000 mm side inset
                // was written.
                Assert.Equal(1000, new AuxiliaryLineOperate().GetBoostSetting()["xSide"]);

                Document doc = Plan();
                Selection.Picks.Clear();
                Selection.Picks.Enqueue(new XYZ(0, 0, 0));
                // The box runs from (0, 0) to (30, 20) feet, that is 9144 by 6096 mm.
                Selection.Picks.Enqueue(new XYZ(30, 20, 0));
                string message = "";
                Assert.Equal(Result.Succeeded, new CmdDrawBoostLine().Draw(new ExternalCommandData(TestHost.Open(doc)), frm, ref message));

                // 1000 mm in from the box's left and right sides, lines every 3000 mm each way.
                Line[] lines = doc.Elements.OfType<DetailLine>().Select(d => (Line)((LocationCurve)d.Location).Curve).ToArray();
                // The 20-long lines run up the box. Starting 1000 mm in and stepping 3000 mm gives
                // 1000, 4000 and 7000; the next, 10000, lies past 9144 − 1000 = 8144.
                Assert.Equal(new[] { 1000.0, 4000, 7000 }, lines.Where(l => l.Length == 20).Select(l => Math.Round(l.get_EndPoint(0).X * 304.8)));
                // The other lines run across at y = 0, 3000 and 6000 mm, all within the 6096 mm
                // height.
                Assert.Equal(new[] { 0.0, 3000, 6000 }, lines.Where(l => l.Length != 20).Select(l => Math.Round(l.get_EndPoint(0).Y * 304.8)));
                // Line mode draws no arcs.
                Assert.Empty(doc.Elements.OfType<DetailArc>());
            }
            finally
            {
                File.WriteAllBytes(file, saved);
            }
        }

        private static Connector End(Element element, int index)
        {
            // Pipes keep their connectors on the MEPCurve's manager, and fittings and sprinklers
            // on the instance's MEPModel. Any other element throws on the cast.
            return element is MEPCurve curve ? curve.ConnectorManager.Lookup(index) : ((FamilyInstance)element).MEPModel.ConnectorManager.Lookup(index);
        }

        private static FamilyInstance AddFamilyInstance(Document doc, BuiltInCategory category, XYZ at, params XYZ[] directions)
        {
            FamilyInstance instance = new FamilyInstance { Category = doc.Settings.Categories.get_Item(category), Location = new LocationPoint(at) };
            instance.MEPModel = new MEPModel(instance);
            for (int i = 0; i < directions.Length; i++)
                instance.MEPModel.ConnectorManager.Add(new Connector(instance, i, at, directions[i], Domain.DomainPiping));
            return (FamilyInstance)doc.AddElement(instance);
        }

        [Fact]
        public void CmdDefinePipes_PickedMainPipesBranchesTakeTheLevelsDiameterForTheSprinklersTheyFeed()
        {
            string file = Path.Combine(Product.DataLocation, "HYMarking.xml");
            byte[] saved = File.ReadAllBytes(file);
            try
            {
                FrmDefinePipes frm = new FrmDefinePipes();
                Call(frm, "FrmDefinePipes_Load", frm, EventArgs.Empty);
                DataGridView grid = Field<DataGridView>(frm, "dgvFirePtNumInfo");
                Assert.Equal(new[] { 25, 32, 40, 50, 65, 80, 100 }, grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt32(r.Cells["colDiameter"].Value)));
                // Each row pairs a diameter in mm with a sprinkler count. The result below shows
                // that a pipe takes the first row whose count is at least the number of sprinklers
                // it feeds.
                Assert.Equal(new[] { 1, 3, 4, 8, 12, 32, 64 }, grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt32(r.Cells["colPtnum"].Value)));
                Call(frm, "btnModify_Click", frm, EventArgs.Empty);
                Assert.Equal(DialogResult.Yes, frm.DialogResult);

                // The main pipe feeds a tee: straight on a pipe with two sprinklers, to the side a
                // pipe with one.
                Document doc = Plan();
                Pipe main = AddPipe(doc, new XYZ(0, 0, 0), new XYZ(10, 0, 0));
                FamilyInstance tee = AddFamilyInstance(doc, BuiltInCategory.OST_PipeFitting, new XYZ(10, 0, 0), new XYZ(-1, 0, 0), new XYZ(0, 1, 0), new XYZ(1, 0, 0));
                Pipe straight = AddPipe(doc, new XYZ(10, 0, 0), new XYZ(20, 0, 0));
                Pipe side = AddPipe(doc, new XYZ(10, 0, 0), new XYZ(10, 10, 0));
                FamilyInstance end = AddFamilyInstance(doc, BuiltInCategory.OST_PipeFitting, new XYZ(20, 0, 0), new XYZ(-1, 0, 0), new XYZ(0, 1, 0), new XYZ(0, -1, 0));
                // Consecutive entries form pairs: main to tee, tee to the straight pipe, tee side
                // to the side pipe, straight pipe to the end fitting, each outlet of the end
                // fitting to a sprinkler, and the side pipe to the third sprinkler.
                Connector[] joints = { End(main, 1), End(tee, 0), End(tee, 2), End(straight, 0), End(tee, 1), End(side, 0), End(straight, 1), End(end, 0),
                    End(end, 1), End(AddFamilyInstance(doc, BuiltInCategory.OST_Sprinklers, new XYZ(20, 0, 0), new XYZ(0, -1, 0)), 0),
                    End(end, 2), End(AddFamilyInstance(doc, BuiltInCategory.OST_Sprinklers, new XYZ(20, 0, 0), new XYZ(0, 1, 0)), 0),
                    End(side, 1), End(AddFamilyInstance(doc, BuiltInCategory.OST_Sprinklers, new XYZ(10, 10, 0), new XYZ(0, -1, 0)), 0) };
                // All three pipes start at 0.5 feet (152.4 mm), so any other value afterwards was
                // set by the command.
                foreach (Pipe pipe in new[] { main, straight, side })
                    pipe.AddParameter("Diameter", StorageType.Double, 0.5, BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
                using (Transaction t = new Transaction(doc, "connect"))
                {
                    t.Start();
                    // Steps by two, connecting each even-indexed connector to the one after it.
                    for (int i = 0; i < joints.Length; i += 2) joints[i].ConnectTo(joints[i + 1]);
                    t.Commit();
                }
                Selection.Picks.Clear();
                // The main pipe is picked at x = 1.
                Selection.Picks.Enqueue(new Reference(main) { GlobalPoint = new XYZ(1, 0, 0) });
                string message = "";
                Result result;
                using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    // Any form with the message box title that opens while ChangeDiameter runs is
                    // closed within about 100 ms, so a modal box cannot stall the test. ToList
                    // copies the list first because closing a form changes Application.OpenForms.
                    closer.Tick += (o, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Text == WelviVio.LIB.Resources.MessageBoxTitle).ToList()) box.Close(); };
                    closer.Start();
                    result = new CmdDefinePipes().ChangeDiameter(new ExternalCommandData(TestHost.Open(doc)), frm, ref message);
                }

                Assert.Equal(Result.Succeeded, result);
                // Three sprinklers and two take the 3-sprinkler row's 32 mm, one the 25 mm row.
                Assert.Equal(new[] { 32, 32, 25 }, new[] { main, straight, side }.Select(p => (int)Math.Round(p.get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM).AsDouble() * 304.8)));
            }
            finally
            {
                File.WriteAllBytes(file, saved);
            }
        }

        /// <summary>A rectangular duct 320 x 200 at 2.5 m on 1F, with its computed values.</summary>
        private static Duct AddDuct(Document doc, Level level, MechanicalSystemType systemType)
        {
            Duct duct = new Duct { Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(10, 0, 0))), LevelId = level.Id };
            // Rectangular connectors make the dialog show the rectangular section type.
            foreach (Connector con in duct.ConnectorManager.Connectors) con.Shape = ConnectorProfileType.Rectangular;
            duct.AddParameter("System Type", StorageType.ElementId, systemType.Id, (BuiltInParameter)(-1140333));
            // The numeric ids are cast to BuiltInParameter as given, and the dialog and the modify
            // code read and write the values through them.
            duct.AddParameter("Width", StorageType.Double, 320 / 304.8, (BuiltInParameter)(-1114101));
            duct.AddParameter("Height", StorageType.Double, 200 / 304.8, (BuiltInParameter)(-1114102));
            duct.AddParameter("Offset", StorageType.Double, 2500 / 304.8, (BuiltInParameter)(-1114132));
            // Shown by the dialog as 50.97: 0.5 ft³/s × 0.0283168 m³ per ft³ × 3600 s ≈ 50.97
            // m³/h.
            duct.AddParameter("Flow", StorageType.Double, 0.5, (BuiltInParameter)(-1013405));
            duct.AddParameter("Velocity", StorageType.Double, 10, (BuiltInParameter)(-1114107));
            duct.AddParameter("Friction", StorageType.Double, 0.1, (BuiltInParameter)(-1114116));
            duct.AddParameter("Pressure Drop", StorageType.Double, 3, (BuiltInParameter)(-1114108));
            doc.AddElement(duct);
            return duct;
        }

        [Fact]
        public void CmdModifyDuct_DuctDialogShowsTheDuctAndItsModifySetsTheTickedSizes()
        {
            Document doc = Plan();
            Level level = doc.Elements.OfType<Level>().Single();
            MechanicalSystemType supply = (MechanicalSystemType)doc.AddElement(new MechanicalSystemType { Name = "送风" });
            Duct duct = AddDuct(doc, level, supply);

            FrmDuct frm = new FrmDuct(new ExternalCommandData(TestHost.Open(doc)), new System.Collections.Generic.List<Duct> { duct });
            Call(frm, "FrmDuct_Load", frm, EventArgs.Empty);
            Assert.Equal("矩形风管", Field<TextBox>(frm, "txtSectionType").Text);
            Assert.Equal("320", Field<TextBox>(frm, "txtWidthorDiameter").Text);
            Assert.Equal("200", Field<TextBox>(frm, "txtHeight").Text);
            // The 2500 mm offset shows in metres.
            Assert.Equal("2.5", Field<TextBox>(frm, "txtOffsetLevel").Text);
            Assert.Equal("50.97", Field<TextBox>(frm, "txtFlux").Text);

            // Only the width box is ticked. The values go in as text, and the call runs inside a
            // transaction because it writes parameters.
            Field<CheckBox>(frm, "ckbWidthorDiameter").Checked = true;
            bool modified;
            using (Transaction tran = new Transaction(doc, "修改风管"))
            {
                tran.Start();
                modified = (bool)Call(frm, "JudgeModifyParaInfo", new System.Collections.Generic.List<Duct> { duct }, "400", "200", "2.5");
                tran.Commit();
            }
            // true means a parameter was changed: the width is now 400 mm in feet, and the height
            // keeps its 200 mm.
            Assert.True(modified);
            Assert.Equal(400 / 304.8, duct.get_Parameter((BuiltInParameter)(-1114101)).AsDouble(), 9);
            Assert.Equal(200 / 304.8, duct.get_Parameter((BuiltInParameter)(-1114102)).AsDouble(), 9);
        }

        [Fact]
        public void CmdModifyDuct_NothingPickedCancels()
        {
            string message;
            // No picks are queued; the command returns Cancelled instead of throwing.
            Assert.Equal(Result.Cancelled, TestHost.Run(new CmdModifyDuct(), Plan(), out message));
        }

        [Fact]
        public void CmdMarkDuctTag_WindowsAutomaticLeaderTagsOfEachContentEveryDistanceAlongThePickedDuct()
        {
            byte[] saved = File.ReadAllBytes(TagSettingFile);
            try
            {
                FrmMarkDuctTag frm = new FrmMarkDuctTag();
                Call(frm, "FrmMarkDuctTag_Load", frm, EventArgs.Empty);
                ListView list = Field<ListView>(frm, "listView1");
                Assert.Equal("管线上", list.SelectedItems[0].ImageKey);
                // The default style, 管线上, is deselected so that 引线中 becomes the only selected
                // item.
                list.SelectedItems[0].Selected = false;
                list.Items.Cast<ListViewItem>().Single(i => i.ImageKey == "引线中").Selected = true;
                Field<RadioButton>(frm, "rbtnAutomatic").Checked = true;
                Field<CheckBox>(frm, "ckbDiameter").Checked = true;
                Field<CheckBox>(frm, "ckbFlow").Checked = true;
                Field<TextBox>(frm, "txtDistance").Text = "2000";
                Call(frm, "btnMark_Click", frm, EventArgs.Empty);
                Assert.Equal(DialogResult.Yes, frm.DialogResult);
                HYTagOperate reread = new HYTagOperate();
                Assert.Equal("auto", reread.GetNodeValue("DuctTag", "method"));
                // The distance is saved as entered, in millimetres.
                Assert.Equal("2000", reread.GetNodeValue("DuctTag", "distance"));

                Document doc = Plan();
                FamilySymbol sizeTag = AddTagType(doc, "风管尺寸标注");
                FamilySymbol flowTag = AddTagType(doc, "风管流量标注");
                // The duct runs 6000 mm along +X and carries the duct category.
                Duct duct = (Duct)doc.AddElement(new Duct { Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(6000 / 304.8, 0, 0))), Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_DuctCurves) });
                Selection.Picks.Clear();
                // One pick holding the id array.
                Selection.Picks.Enqueue(new[] { duct.Id });
                string message = "";
                Assert.Equal(Result.Succeeded, new CmdMarkDuctTag().Mark(new ExternalCommandData(TestHost.Open(doc)), frm, ref message));

                // 6000 mm every 2000 mm: three stretches, each with the size tag 500 mm off the duct
                // and the flow tag 500 mm further, all with leaders.
                IndependentTag[] tags = doc.Elements.OfType<IndependentTag>().ToArray();
                Assert.All(tags, t => Assert.True(t.HasLeader && t.TaggedLocalElementId == duct.Id));
                // The middles of the three 2000 mm stretches are 1000, 3000 and 5000 mm along x.
                Assert.Equal(new[] { 1000.0, 3000, 5000 }, tags.Where(t => t.GetTypeId() == sizeTag.Id).Select(t => Math.Round(t.TagHeadPosition.X * 304.8)));
                Assert.All(tags.Where(t => t.GetTypeId() == flowTag.Id), t => Assert.Equal(1000, t.TagHeadPosition.Y * 304.8, 6));
                // Three stretches times two contents gives six tags.
                Assert.Equal(6, tags.Length);
            }
            finally
            {
                File.WriteAllBytes(TagSettingFile, saved);
            }
        }

        /// <summary>
        /// Treats values within 1e-9 as equal. GetHashCode returns 0 for all values, so hashing
        /// never separates two values this comparer calls equal.
        /// </summary>
        private class ToleranceComparer : System.Collections.Generic.IEqualityComparer<double>
        {
            public bool Equals(double a, double b) { return Math.Abs(a - b) < 1e-9; }
            public int GetHashCode(double value) { return 0; }
        }
    }
}
