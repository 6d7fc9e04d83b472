/*
 * Drives commands and their windows against models loaded from XML files beside the test assembly,
 * then checks what they leave in the model. Private members are reached by reflection: Field reads
 * a field or control, Call invokes a non-public method, and Click presses a button found by its
 * caption. When a later run must see what an earlier one left, the document is saved to a
 * temporary file with ModelFile.Save and loaded again. Each later run then starts from the saved
 * state, and element references are fetched again from the new document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using CalriFen.Dimension;
using CalriFen.WirePlace;
using CydaRio.DimensionModule;
using CydaRio.GlobleSetModule;
using WelviVio.HCLoad.Import;
using WelviVio.HCLoad.Parameters;
using WelviVio.HVAC;
using WelviVio.Temp;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Jobs that rest on what the program gives: a level's elevation parameter moves it,
    /// the shared parameter file set in one run is the program's in the next, a group of detail lines
    /// is a detail group (and goes with its lines), every duct type has its connection type, a pipe's
    /// end connectors have its diameter, a cable tray's bottom elevation sets its height, an arc
    /// wall's sides are cylinders. Modal windows are shown modeless here and their buttons pressed.
    /// </summary>
    public class StandInTests
    {
        private static Document Model(string name)
        {
            // Resolves the name against the Models folder next to the compiled test assembly, so
            // the files are found wherever the assembly runs from, not relative to the working
            // directory.
            return ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(StandInTests).Assembly.Location), "Models", name));
        }

        private static T Field<T>(object target, string name)
        {
            // GetField returns null for a misspelt name, so GetValue then throws and the test
            // fails at the lookup. Private fields declared in a base class are not found on the
            // derived type, which is why the level test reaches m_doc through BaseType.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        private static object Call(object target, string method, params object[] args)
        {
            // Only non-public instance methods are searched. A public method would not be found,
            // and an overloaded name makes GetMethod throw AmbiguousMatchException. Exceptions
            // from the invoked method arrive wrapped in TargetInvocationException.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        private static void Click(Form form, string text)
        {
            // Expects exactly one FlowLayoutPanel directly on the form, holding exactly one button
            // with this caption; Single throws on none or several. PerformClick runs the button's
            // Click handlers as a press would.
            form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();
        }

        /// <summary>What the command lists (the levels, in mm, highest first) and its window's 修改 and 添加.</summary>
        [Fact]
        public void LevelSet2_ModifyMovesTheLevelAndAddPlacesTheNewOneAtItsMillimetres()
        {
            Document doc = Model("Levels.model.xml");
            CmdLevelSet2 command = new CmdLevelSet2();
            // The command's document lives in a private field two classes up its hierarchy, so it
            // is set there instead of running Execute.
            typeof(CmdLevelSet2).BaseType.BaseType.GetField("m_doc", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(command, doc);
            // Elevations are converted from feet to millimetres and rounded to one decimal: a
            // level at 10 ft would be listed as 3048.0.
            command.SystemLevelsDatum = doc.Elements.OfType<Level>().Select(l => new LevelsDataSource { LevelIDValue = l.Id.IntegerValue, Name = l.Name, Elevation = Math.Round(l.Elevation * 304.8, 1) }).ToList();
            command.SystemLevelsDatum.Sort(new LevelsDataComparer());
            using (Transaction t = new Transaction(doc, "CmdLevelSet2"))
            using (LevelsForm form = new LevelsForm(command))
            {
                // Both button presses happen between Start and Commit, so the two edits are
                // committed together.
                t.Start();
                form.Show();
                // Selecting 2F makes it the level that 修改 works on with the elevation typed next.
                Field<ListView>(form, "lvLevels").Items.Cast<ListViewItem>().Single(i => i.Text == "2F").Selected = true;
                Field<System.Windows.Forms.TextBox>(form, "tbElevation").Text = "3300";
                Click(form, "修改");
                Field<System.Windows.Forms.TextBox>(form, "tbName").Text = "3F";
                Field<System.Windows.Forms.TextBox>(form, "tbElevation").Text = "7000";
                // 添加 takes the name and elevation as typed: 3F at 7000 mm.
                Click(form, "添加");
                t.Commit();
            }

            // 3300 mm is 3300 / 304.8 ≈ 10.827 ft, compared to nine places, so any rounding in the
            // update would fail here.
            Assert.Equal(3300 / 304.8, doc.Elements.OfType<Level>().Single(l => l.Name == "2F").Elevation, 9);
            // 7000 / 304.8 = 22.966 ft, which matches 22.97 at two places.
            Assert.Equal(22.97, doc.Elements.OfType<Level>().Single(l => l.Name == "3F").Elevation, 2);
        }

        /// <summary>The import's update in one run; in the next (a new application, on the model as saved: its loads are
        /// shared parameters) the annotation puts back the office's note taken away.</summary>
        [Fact]
        public void HcLoadAnnotate_InTheRunAfterTheImport_NotesTheSpaces()
        {
            Document doc = Model("Loads.model.xml");
            // The second argument false runs the import; the later window passes true for the
            // annotation.
            using (ImportForm import = new ImportForm(TestHost.Open(doc), false))
            {
                import.Show();
                Field<System.Windows.Forms.TextBox>(import, "textBox_FileName").Text = LoadsTests.HclxFile();
                // The update runs synchronously inside the click, and the window is disposed when
                // the using block ends.
                Field<Button>(import, "button_UpdateSpace").PerformClick();
            }
            Space office = (Space)doc.GetElement(new ElementId(70));
            using (Transaction t = new Transaction(doc, "delete"))
            {
                t.Start();
                // The annotate parameter holds the integer id of the space's note, so deleting
                // that id removes the note the next run has to restore.
                doc.Delete(new ElementId(office.get_Parameter(SpaceSharedParameters.AnnotateParamName).AsInteger()));
                t.Commit();
            }
            string saved = Path.GetTempFileName();
            ModelFile.Save(doc, saved);
            // Reloading yields a new document, so the office must be looked up again; the old
            // reference belongs to the discarded one.
            doc = ModelFile.Load(saved);
            office = (Space)doc.GetElement(new ElementId(70));

            // No file name is set here, so the note can come only from what the saved model holds.
            using (ImportForm annotate = new ImportForm(TestHost.Open(doc), true))
            {
                annotate.Show();
                Field<Button>(annotate, "button_UpdateSpace").PerformClick();
            }

            // The note is found through the space's parameter, which checks both that a note
            // exists and that the space points at it. The as cast gives null if the id names
            // another kind of element, and note?.Text then fails the assertion instead of
            // throwing.
            TextNote note = doc.GetElement(new ElementId(office.get_Parameter(SpaceSharedParameters.AnnotateParamName).AsInteger())) as TextNote;
            Assert.Equal("冷负荷:1000\n热负荷:1500", note?.Text);
        }

        [Fact]
        public void CmdCableTrayDim_TaggingATrayAgainReplacesItsTagAndLeader()
        {
            Document doc = Model("Electric.model.xml");
            // The command type is looked up by its full name in the assembly of CmdEquipmentDim
            // and created with Activator.
            Type cmd = typeof(CmdEquipmentDim).Assembly.GetType("CalriFen.Dimension.CmdCableTrayDim");
            // The reference to tray 9 at (5, 0, 0) and the point (8, 3, 0) are the inputs TestHost
            // hands to the command's picks.
            TestHost.Run((IExternalCommand)Activator.CreateInstance(cmd), doc, out string message, new Reference(doc.GetElement(new ElementId(9))) { GlobalPoint = new XYZ(5, 0, 0) }, new XYZ(8, 3, 0));
            // The next run, on the model as the first left it (its tag family, loaded then, with what it draws).
            string file = Path.GetTempFileName();
            ModelFile.Save(doc, file);
            doc = ModelFile.Load(file);
            Element tray = doc.GetElement(new ElementId(9));

            // Same tray and pick on it, but the second point moves to (12, 3, 0), so the first tag
            // and leader must be gone afterwards.
            Result result = TestHost.Run((IExternalCommand)Activator.CreateInstance(cmd), doc, out message, new Reference(tray) { GlobalPoint = new XYZ(5, 0, 0) }, new XYZ(12, 3, 0));

            Assert.Equal(Result.Succeeded, result);
            // Single proves only one tag is left after the second run.
            IndependentTag tag = doc.Elements.OfType<IndependentTag>().Single();
            // The head lands one foot past the point in x: the point (12, 3, 0) gives a head at
            // (13, 3, 0).
            Assert.True(new XYZ(13, 3, 0).IsAlmostEqualTo(tag.TagHeadPosition));
            Group leader = doc.Elements.OfType<Group>().Single();
            // The tray's 桥架标记引线ID parameter stores the current leader group's id as text, and it
            // must name the new group.
            Assert.Equal(leader.Id.ToString(), tray.get_Parameter("桥架标记引线ID").AsString());
            // Only the second leader's two lines are left: from the tray to the pick, and its head.
            Assert.Equal(leader.GetMemberIds(), doc.Elements.OfType<DetailLine>().Select(l => l.Id));
            // The first member line ends at this run's point, not at the earlier (8, 3, 0).
            Assert.True(new XYZ(12, 3, 0).IsAlmostEqualTo(((LocationCurve)doc.GetElement(leader.GetMemberIds()[0]).Location).Curve.GetEndPoint(1)));
        }

        [Fact]
        public void BoxConnection_OnADuctTypeOfANameAloneJoinsTheTerminalsByTees()
        {
            // What the box command runs after its connection-type dialog's OK (三通连接).
            Document doc = Model("DuctsAndPipes.model.xml");
            Duct duct = (Duct)doc.GetElement(new ElementId(10));
            List<Element> terminals = new List<Element> { doc.GetElement(new ElementId(11)), doc.GetElement(new ElementId(12)) };
            HYDuctConnectAirrTerminalByRectangle cmd = new HYDuctConnectAirrTerminalByRectangle();
            using (Transaction t = new Transaction(doc, "风管连接风口"))
            {
                t.Start();
                // GetDuctConnectType is private and is invoked by reflection on the duct. Its int
                // result goes unchanged into DuctConnectAirTerminalByRectangle.
                int ductConnectType = (int)typeof(HYDuctConnectAirrTerminalByRectangle).GetMethod("GetDuctConnectType", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cmd, new object[] { duct });
                // Because duct is passed by ref, the variable may hold another element after the
                // call.
                Assert.True(new HYDuctConnect().DuctConnectAirTerminalByRectangle(ref duct, terminals, ductConnectType, 1));
                t.Commit();
            }

            // Fittings are told apart from other family instances by comparing the category id
            // with OST_DuctFitting cast to int.
            FamilyInstance[] tees = doc.Elements.OfType<FamilyInstance>().Where(f => f.Category.Id.IntegerValue == (int)BuiltInCategory.OST_DuctFitting).ToArray();
            Assert.Equal(2, tees.Length);
            Assert.All(tees, tee => Assert.All(tee.MEPModel.ConnectorManager.Connectors.Cast<Connector>(), c => Assert.True(c.IsConnected)));
            // Connector 0 of each terminal must be connected, and so must every connector of each
            // tee.
            Assert.All(terminals, terminal => Assert.True(((FamilyInstance)terminal).MEPModel.ConnectorManager.Lookup(0).IsConnected));
        }

        [Fact]
        public void CmdPipeSystemCheck_PipesOfAModelGivingTheirDiameterAreCheckedAtIt()
        {
            Document doc = Model("DuctsAndPipes.model.xml");
            string folder = Path.Combine(Path.GetTempPath(), "standin-tables");
            Directory.CreateDirectory(folder);
            // The true argument overwrites a copy left by an earlier run. HYDataAccess is then
            // pointed at the temporary folder, so the check reads its table from there.
            File.Copy(Path.Combine(LIB.Product.DataLocation, "HYPipeSpecifications.xml"), Path.Combine(folder, "HYPipeSpecifications.xml"), true);
            HYDataAccess.DataFolder = folder;
            // The command's start: the far end of the branch's first pipe is picked, the branch searched.
            Autodesk.Revit.UI.Selection.Selection.Picks.Clear();
            Autodesk.Revit.UI.Selection.Selection.Picks.Enqueue(new Reference(doc.GetElement(new ElementId(20))) { GlobalPoint = new XYZ(0, 10, 10) });
            Assembly temp = typeof(HYPipeSystem).Assembly;
            // The true argument lets Activator use a non-public parameterless constructor.
            object search = Activator.CreateInstance(temp.GetType("WelviVio.Temp.Search"), true);
            Assert.True((bool)search.GetType().GetMethod("Run").Invoke(search, new object[] { TestHost.Open(doc).ActiveUIDocument }));
            object[] args = { null };
            // DumpIntoPipeSystem returns the system through a by-ref parameter, which reflection
            // writes back into args[0].
            Assert.True((bool)search.GetType().GetMethod("DumpIntoPipeSystem").Invoke(search, args));
            // Then the main window's 校核计算.
            object document = Activator.CreateInstance(temp.GetType("WelviVio.Temp.HYPipeSystemDocument"), true);
            // The system built by the search becomes the one OnCheck works on.
            document.GetType().GetProperty("PipeSystem").SetValue(document, args[0]);
            Assert.True((bool)document.GetType().GetMethod("OnCheck").Invoke(document, null));

            HYPipeStraight pipe = (HYPipeStraight)((HYPipeSystem)args[0]).Pipelines[0];
            Assert.Equal(50, pipe.Section.Diameter);
            // The expected velocity is 10 / 3600 divided by the area of a 0.05 bore, π × 0.05² / 4
            // ≈ 0.001963, which gives about 1.415.
            Assert.Equal(10.0 / 3600 / (Math.PI * 0.05 * 0.05 / 4), pipe.Velocity, 3);
            // Only the sign of Rm is checked.
            Assert.True(pipe.Rm > 0);
        }

        /// <summary>What the window's OK (200 x 100 at 3000 mm) runs for two panels in a line: the top run, a drop from each.</summary>
        [Fact]
        public void PanelConnection_LaysTheTopRunAtTheTypedElevationAndDropsEachPanelToIt()
        {
            Document doc = Model("PanelConnection.model.xml");
            CmdPanelConnection command = new CmdPanelConnection();
            // The window's results are written straight into the command's private fields: ct gets
            // element 3, the size is 200 × 100, and level is 3000.
            foreach (KeyValuePair<string, object> field in new Dictionary<string, object> { { "uiDoc", TestHost.Open(doc).ActiveUIDocument }, { "m_Level", doc.ActiveView.GenLevel }, { "ct", doc.GetElement(new ElementId(3)) }, { "width", 200.0 }, { "height", 100.0 }, { "level", 3000.0 } })
            {
                typeof(CmdPanelConnection).GetField(field.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(command, field.Value);
            }
            XYZ a = ((FamilyInstance)doc.GetElement(new ElementId(20))).MEPModel.ConnectorManager.Lookup(0).Origin;
            // Connector 0 of panels 20 and 21 gives the two ends of the top run.
            XYZ b = ((FamilyInstance)doc.GetElement(new ElementId(21))).MEPModel.ConnectorManager.Lookup(0).Origin;

            CableTray top;
            using (Transaction t = new Transaction(doc, "panels"))
            {
                t.Start();
                top = (CableTray)Call(command, "CreateCableTray", a, b, "Top");
                Assert.True((bool)Call(command, "CreateCableTrayOneSide", a, top, false, 0));
                // Each drop joins one panel to the top run; the last argument is 0 for the first
                // panel and 1 for the second.
                Assert.True((bool)Call(command, "CreateCableTrayOneSide", b, top, false, 1));
                t.Commit();
            }

            double z = 10 + 3000 / 304.8; // the level is at 10 ft: the bottom elevation is an elevation, the offset the height above the level
            // LevelOffset is 3000 / 304.8 ≈ 9.843 ft, while the run's z adds the level's 10 ft to
            // give ≈ 19.843.
            Assert.Equal(3000 / 304.8, top.LevelOffset, 6);
            Curve run = ((LocationCurve)top.Location).Curve;
            Assert.True(run.get_EndPoint(0).IsAlmostEqualTo(new XYZ(0, 0, z)) && run.get_EndPoint(1).IsAlmostEqualTo(new XYZ(0, 20, z)));
            Curve[] drops = doc.Elements.OfType<CableTray>().Where(c => c != top).Select(c => ((LocationCurve)c.Location).Curve).ToArray();
            // The drops are the trays other than the top run, in document order. Each one's end 1
            // must meet the run above its own panel: y = 0 for the first and y = 20 for the
            // second.
            Assert.True(drops[0].get_EndPoint(1).IsAlmostEqualTo(new XYZ(0, 0, z)) && drops[1].get_EndPoint(1).IsAlmostEqualTo(new XYZ(0, 20, z)));
        }

        [Fact]
        public void WallThickDim_DimensionsAnArcWallsThicknessAlongTheRadiusPicked()
        {
            Document doc = Model("ArcWall.model.xml");

            // Both points lie on the 45° ray from the origin, so the dimension must follow that
            // radius.
            Result result = TestHost.Run(new CmdWallThickDim(), doc, out string message, new XYZ(5, 5, 0), new XYZ(8, 8, 0));

            Assert.Equal("", message); Assert.Equal(Result.Succeeded, result);
            Dimension dimension = doc.Elements.OfType<Dimension>().Single();
            // The expected ends assume a wall centred at radius 10 ft with faces 120 mm either
            // side. Along the 45° ray each coordinate is r × √0.5: the inner face gives (10 −
            // 0.394) × 0.7071 ≈ 6.79, the outer ≈ 7.35.
            double inner = (10 - 120 / 304.8) * System.Math.Sqrt(0.5), outer = (10 + 120 / 304.8) * System.Math.Sqrt(0.5);
            Assert.True(dimension.Curve.get_EndPoint(0).IsAlmostEqualTo(new XYZ(inner, inner, 0), 1e-6) && dimension.Curve.get_EndPoint(1).IsAlmostEqualTo(new XYZ(outer, outer, 0), 1e-6));
            // Two references, one for each cylindrical side.
            Assert.Equal(2, dimension.References.Size);
        }
    }
}
