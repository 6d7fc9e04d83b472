/*
 * Exercises the model browser and the partial 3D view on Building.model.xml. Each test instance
 * loads the file afresh together with its host, and deletes the form's stored choices before and
 * after. Checking or unchecking in the browser only queues hide and show requests, which reach the
 * model when the test raises Idling. The partial 3D tests open the form through Form3D, then run
 * its closing check and the command's view creation through Ok, reading the section box in
 * millimetres via Mm.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BraleZa;
using Xunit;
using ComboBox = System.Windows.Forms.ComboBox;
using Form = System.Windows.Forms.Form;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 030 on a three-storey model (Models/Building.model.xml, active view the 2F plan):
    /// the model browser opened by CmdModelView beside a window standing in for the host's (a
    /// process here has no main window), its visibility requests carried out when the host idles;
    /// the partial 3D view from what Partial3DViewForm's OK runs.
    /// </summary>
    public class ModelViewTests : IDisposable
    {
        /// <summary>
        /// Feet per millimetre: dividing an internal length in feet by Mm gives millimetres, so
        /// 3600 mm is stored as 11.811 ft.
        /// </summary>
        private const double Mm = 1 / 304.8;
        /// <summary>
        /// The form saves its choices here on OK and reads them on load; the file is cleared so
        /// each test starts from the form's defaults.
        /// </summary>
        private static readonly string StoredForm = Path.Combine(Path.GetTempPath(), "Partial3DViewForm.dat");
        private readonly Document doc = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(
            Path.Combine(Path.GetDirectoryName(typeof(TestHost).Assembly.Location), "Models", "Building.model.xml"));
        private readonly UIApplication uiApp;

        public ModelViewTests()
        {
            uiApp = TestHost.Open(doc);
            File.Delete(StoredForm);
        }

        public void Dispose()
        {
            File.Delete(StoredForm);
        }

        /// <summary>
        /// Reports whether an element is hidden in the active view, the 2F plan.
        /// </summary>
        private bool Hidden(int id)
        {
            return doc.GetElement(new ElementId(id)).IsHidden(doc.ActiveView);
        }

        /// <summary>
        /// Single throws when no child, or more than one, has the text, so a wrong tree shape fails
        /// the test at this point.
        /// </summary>
        private static TreeNode Node(TreeNode parent, string text)
        {
            return parent.Nodes.Cast<TreeNode>().Single(n => n.Text == text);
        }

        /// <summary>A check by the user: the tree raises AfterCheck with the mouse as the action.</summary>
        private static void UserCheck(TreeView tree, TreeNode node, bool state)
        {
            // Setting Checked raises AfterCheck with an unknown action. Raising it again with
            // ByMouse lets the tree's handler treat the change as the user's click.
            node.Checked = state;
            typeof(TreeView).GetMethod("OnAfterCheck", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(tree, new object[] { new TreeViewEventArgs(node, TreeViewAction.ByMouse) });
        }

        [Fact]
        public void ModelView_OpensBesideTheHostAndHidesAndShowsWhatTheUserChecksWhenTheHostIdles()
        {
            // The application type is internal and created through its non-public constructor;
            // OnStartup runs as the host would run it at load.
            Type type = typeof(CmdModelView).Assembly.GetType("SolsaTo.ShowDlgApp");
            IExternalApplication app = (IExternalApplication)Activator.CreateInstance(type, true);
            app.OnStartup(null);
            FieldInfo hostWindow = type.GetField("_hWndRevit");
            using (Form host = new Form())
            {
                // The static window handle is set to a real form so the dialog opens owned by it,
                // and it is reset in finally so later tests see none.
                hostWindow.SetValue(null, new HYTools.WindowHandle(host.Handle));
                DlgModelView dialog = null;
                try
                {
                    string message = "";
                    Assert.Equal(Result.Succeeded, RevitHost.RunCommand(new CmdModelView(), uiApp, ref message));
                    dialog = (DlgModelView)type.GetField("mDmv").GetValue(app);
                    Assert.True(dialog.Visible);
                    Assert.Same(host, dialog.Owner);

                    TreeNode walls = Node(dialog.tvByCategory.Nodes[0], "Walls");
                    // Unchecking only queues the request: element 10 stays visible until Idling is
                    // raised.
                    UserCheck(dialog.tvByCategory, walls, false);
                    Assert.False(Hidden(10));
                    uiApp.RaiseIdling();
                    // The idle hides walls 10 to 12, leaves element 13 visible and empties the
                    // queue es.
                    Assert.Equal(new[] { true, true, true, false }, new[] { 10, 11, 12, 13 }.Select(Hidden));
                    Assert.Empty(dialog.es);

                    // Rechecking the one wall node under 1F shows just that wall after the next
                    // idle.
                    UserCheck(dialog.tvByCategory, Node(Node(walls, "1F"), "外墙(id:10)"), true);
                    uiApp.RaiseIdling();
                    Assert.Equal(new[] { false, true, true }, new[] { 10, 11, 12 }.Select(Hidden));
                }
                finally
                {
                    // Closing the dialog, clearing the handle and shutting down restore the static
                    // state even when an assertion fails.
                    dialog?.Close();
                    hostWindow.SetValue(null, null);
                    app.OnShutdown(new UIControlledApplication(null));
                }
            }
        }

        [Fact]
        public void ModelView_TreesGroupByCategoryAndByLevelUncheckHiddenElementsAndAPickSelects()
        {
            // Element 13 is hidden in the active view before the trees are built, so its state
            // shows in the check marks.
            using (Transaction t = new Transaction(doc, "hide"))
            {
                t.Start();
                doc.ActiveView.HideElements(new[] { new ElementId(13) });
                t.Commit();
            }
            DlgModelView dialog = DlgModelView.GetInstance(uiApp);
            try
            {
                dialog.ShowByCategory();
                TreeNode root = dialog.tvByCategory.Nodes[0];
                Assert.Equal(doc.Title, root.Text);
                // The category names are sorted before comparing, so their order in the tree does
                // not matter here.
                Assert.Equal(new[] { "DuctCurves", "MechanicalEquipment", "Walls" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(s => s));
                // A wall without a level stands under the level of its base constraint; an element with neither under 其他; one without a category nowhere.
                Assert.Equal(new[] { "1F", "2F", "3F" }, Node(root, "Walls").Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("风机(id:14)", Node(Node(root, "MechanicalEquipment"), "其他").Nodes[0].Text);
                TreeNode duct = Node(Node(root, "DuctCurves"), "2F").Nodes[0];
                // With 13 hidden, the 2F duct node and the root are unchecked, while the first 1F
                // wall stays checked.
                Assert.Equal(new[] { false, false }, new[] { duct.Checked, root.Checked });
                Assert.True(Node(Node(root, "Walls"), "1F").Nodes[0].Checked);

                dialog.ShowByLevel();
                TreeNode byLevel = dialog.tvByLevel.Nodes[0];
                // The level tree lists 其他 first, then the levels from the top down.
                Assert.Equal(new[] { "其他", "3F", "2F", "1F" }, byLevel.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Walls", "DuctCurves" }, Node(byLevel, "2F").Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Picking an element in the level tree selects it in the host.
                dialog.tvByLevel.SelectedNode = Node(Node(byLevel, "2F"), "Walls").Nodes[0];
                // Setting SelectedNode alone makes the host select element 11.
                Assert.Equal(new[] { new ElementId(11) }, uiApp.ActiveUIDocument.Selection.GetElementIds());
            }
            finally
            {
                dialog.Dispose();
            }
        }

        /// <summary>Opens the form (its Load reads the levels and the stored choices) and sets its mode.</summary>
        private Partial3DViewForm Form3D(string mode = null, string topOffset = null, string bottomOffset = null)
        {
            // Show runs the form's Load, which reads the levels and any stored choices before the
            // mode and offsets are set. Controls.Find with true also searches nested containers.
            Partial3DViewForm form = new Partial3DViewForm(new ExternalCommandData(uiApp));
            form.Show();
            if (mode != null) ((RadioButton)form.Controls.Find(mode, true)[0]).Checked = true;
            if (topOffset != null) form.Controls.Find("tbTopOffset", true)[0].Text = topOffset;
            if (bottomOffset != null) form.Controls.Find("tbBottomOffset", true)[0].Text = bottomOffset;
            return form;
        }

        /// <summary>What OK runs: the form's closing check (which stores the choices), then the command's view.</summary>
        private View3D Ok(Partial3DViewForm form)
        {
            // DialogResult is set before the closing handler runs, as it is when OK closes the
            // form; Cancel staying false means the input passed the check.
            form.DialogResult = DialogResult.OK;
            FormClosingEventArgs closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
            typeof(Partial3DViewForm).GetMethod("Partial3DViewForm_FormClosing", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, closing });
            Assert.False(closing.Cancel);
            // The view is made straight from the form's values, and then the form is disposed.
            View3D view = CmdPartial3DView.CreatePartial3DView(doc, form);
            form.Dispose();
            return view;
        }

        [Fact]
        public void Partial3DView_CurrentFloorIsCutFromItsLevelToTheLevelAbove()
        {
            // With no mode set, the default current floor of the 2F plan is cut from 2F at 3600 mm
            // to 3F at 7200 mm.
            View3D view = Ok(Form3D());
            BoundingBoxXYZ box = view.GetSectionBox();
            Assert.True(view.IsSectionBoxActive);
            Assert.Equal("局部三维", view.Name);
            Assert.Equal(new[] { 3600.0, 7200.0 }, new[] { box.Min.Z / Mm, box.Max.Z / Mm }.Select(z => Math.Round(z, 6)));
            // The plan extent is the model's.
            Assert.Equal(new[] { 0.0, 0.0, 40.0, 40.0 }, new[] { box.Min.X, box.Min.Y, box.Max.X, box.Max.Y });
        }

        [Fact]
        public void Partial3DView_MultiFloorsSpanTheBuildingWithOffsetsAndTheModeIsKeptForNextTime()
        {
            // In multi-floor mode the bottom is 0 - 200 = -200 mm. The top is the top level's 7200
            // plus 3000 above it plus the 500 offset, 10700 mm.
            View3D first = Ok(Form3D("rbSelectMultiFloors", "500", "-200"));
            Assert.Equal(new[] { -200.0, 7200 + 3000 + 500.0 }, new[] { first.GetSectionBox().Min.Z / Mm, first.GetSectionBox().Max.Z / Mm }.Select(z => Math.Round(z, 6)));

            // A new form reads the stored file: the multi-floor mode is checked and its elevations
            // are again 10700 and -200 mm.
            Partial3DViewForm again = Form3D();
            Assert.True(((RadioButton)again.Controls.Find("rbSelectMultiFloors", true)[0]).Checked);
            Assert.Equal(new[] { 10200.0 + 500, -200.0 }, new[] { again.TopElevation() / Mm, again.BottomElevation() / Mm }.Select(z => Math.Round(z, 6)));
            again.Dispose();
        }

        [Fact]
        public void Partial3DView_OneFloorAtTheTopAddsThreeMetresAndTheLastViewIsReplacedOrKept()
        {
            Partial3DViewForm top = Form3D("rbSelectOneFloor");
            ((ComboBox)top.Controls.Find("cmbBoxSelFloor1", true)[0]).SelectedIndex = 2;
            // Index 2 is the top level at 7200 mm, which has no level above, so the top is 7200 +
            // 3000 = 10200 mm.
            View3D first = Ok(top);
            Assert.Equal(7200 + 3000.0, Math.Round(first.GetSectionBox().Max.Z / Mm, 6));

            // With the default naming, the next OK deletes the last view and reuses its name.
            View3D replacing = Ok(Form3D());
            Assert.False(first.IsValidObject);
            Assert.Equal("局部三维", replacing.Name);

            Partial3DViewForm keeping = Form3D();
            ((CheckBox)keeping.Controls.Find("chbTemp3dViewNameSetting", true)[0]).Checked = false;
            Assert.Equal("局部三维1", Ok(keeping).Name);
            Assert.True(replacing.IsValidObject);
        }

        [Fact]
        public void Partial3DView_OneFloorAtTheTopWithABottomOffsetKeepsItsTopThreeMetresAboveTheLevel()
        {
            Partial3DViewForm top = Form3D("rbSelectOneFloor", bottomOffset: "500");
            ((ComboBox)top.Controls.Find("cmbBoxSelFloor1", true)[0]).SelectedIndex = 2;
            // The 500 bottom offset raises only the bottom, to 7700 mm; the top stays 3000 mm
            // above the level, at 10200 mm.
            BoundingBoxXYZ box = Ok(top).GetSectionBox();
            Assert.Equal(new[] { 7200 + 500.0, 7200 + 3000.0 }, new[] { box.Min.Z / Mm, box.Max.Z / Mm }.Select(z => Math.Round(z, 6)));
        }
    }
}
