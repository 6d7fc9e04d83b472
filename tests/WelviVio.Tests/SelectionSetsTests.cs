/*
 * Drives the HVAC plug-in's selection-set commands against a model file loaded for each test and
 * against the shared SelSets.xml and SelSet.xml data files. A ribbon combo box, built once from
 * the sets that hyGetSelList returns, chooses the set each command acts on. XmlInfo keeps the
 * loaded sets, the per-project toolbar sets and the counts as static state. Each test gets a new
 * instance: its constructor reloads the XML, and its Dispose writes back the file text read when
 * it was created, so edits made by commands do not carry to the next test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.HVAC;
using Xunit;
using ComboBox = Autodesk.Revit.UI.ComboBox;
using Application = System.Windows.Forms.Application;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 035: named selection sets (Data/SelSets.xml) applied through the ribbon's selList box,
    /// the per-project toolbar's sets, selecting all, and the pipe count.
    /// </summary>
    [Collection("SelectionSets")]
    public class SelectionSetsTests : IDisposable
    {
        /// <summary>
        /// Both paths are in the product's data location; the instance fields below keep their text
        /// from before each test.
        /// </summary>
        private static readonly string selSets = Path.Combine(WelviVio.LIB.Product.DataLocation, "SelSets.xml");
        private static readonly string selSet = Path.Combine(WelviVio.LIB.Product.DataLocation, "SelSet.xml");
        /// <summary>
        /// Static, so the ribbon box is built once per run and shared by every instance; Current
        /// changes its chosen item.
        /// </summary>
        private static ComboBox selList;
        /// <summary>
        /// Instance initializers run for each test, so each test restores the files as they were
        /// just before it started.
        /// </summary>
        private readonly string m_selSets = File.ReadAllText(selSets);
        private readonly string m_selSet = File.ReadAllText(selSet);

        /// <summary>
        /// xUnit creates the class anew for each test; the null check keeps the panel, its items
        /// and the HVAC tab name from being added more than once.
        /// </summary>
        public SelectionSetsTests()
        {
            if (selList == null)
            {
                // The ribbon as 034's Ribbon builds it from Ribbon.xml (its images need WPF, so by hand here).
                RibbonPanel panel = new UIControlledApplication(new ControlledApplication()).CreateRibbonPanel(CreateTab("HVAC"), "035 Selection sets");
                selList = (ComboBox)panel.AddItem(new ComboBoxData("selList"));
                foreach (XmlNode node in SelList())
                {
                    // Each set's Text attribute serves as both the member's name and its shown
                    // text, which is what Current matches on.
                    selList.AddItem(new ComboBoxMemberData(node.Attributes["Text"].Value, node.Attributes["Text"].Value));
                }
                ((System.Collections.Generic.List<string>)Internal("CmdTools").GetField("listTabName").GetValue(null)).Add("HVAC");
            }
            // Reloads the set data on every test, so a test starts from the files' text and not
            // from what an earlier test left in memory.
            XmlInfo.hyLoadXml();
        }

        /// <summary>
        /// Writes the saved text back whatever the test did, including after a failed assertion.
        /// </summary>
        public void Dispose()
        {
            File.WriteAllText(selSets, m_selSets);
            File.WriteAllText(selSet, m_selSet);
        }

        private static string CreateTab(string name)
        {
            // Registers the tab and returns its name, so the call can sit inside
            // CreateRibbonPanel.
            new UIControlledApplication(new ControlledApplication()).CreateRibbonTab(name);
            return name;
        }

        private static Document Model()
        {
            // Loaded anew for each test, so hidden, pinned or selected states do not carry over;
            // the 3D view family type lets cmdSel3D create a view.
            Document doc = ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(SelectionSetsTests).Assembly.Location), "Models", "SelSets.model.xml"));
            doc.AddElement(new ViewFamilyType { Name = "3D", ViewFamily = ViewFamily.ThreeDimensional });
            return doc;
        }

        private static void Current(string text)
        {
            // First throws if no visible member has the text, so a set missing from the box fails
            // the test at once.
            selList.Current = selList.GetItems().First(m => m.Visible && m.ItemText == text);
        }

        private static int[] Selected(Document doc, UIApplication app)
        {
            // Integer ids in sorted order, so assertions compare the selection whatever order it
            // was made in.
            return app.ActiveUIDocument.Selection.GetElementIds().Select(id => id.IntegerValue).OrderBy(i => i).ToArray();
        }

        private static Result Run(IExternalCommand cmd, Document doc, UIApplication app)
        {
            string message = "";
            // Runs the command through the host with an empty message and no element arguments,
            // and returns the command's Result.
            return RevitHost.RunCommand(cmd, app, ref message, new object[0]);
        }

        [Fact]
        public void RibbonListsTheShippedSets()
        {
            // The shipped file holds these two sets in this order.
            Assert.Equal(new[] { "风管", "一层水管" }, SelList().Cast<XmlNode>().Select(n => n.Attributes["Text"].Value));
            Current("一层水管");
            // hyGetCurrentSel reads the ribbon box's current item, so even an empty document gives
            // the set chosen just above.
            Assert.Equal("一层水管", RevitTools.hyGetCurrentSel(new ExternalCommandData(TestHost.Open(new Document()))));
        }

        [Fact]
        public void HighlightSelectsTheSetsElementsThroughItsFilters()
        {
            Document doc = Model();
            UIApplication app = TestHost.Open(doc);
            Current("风管");
            Assert.Equal(Result.Succeeded, Run(new cmdSelHighlight(), doc, app));
            // The filters of the 风管 set pick elements 10 and 11 of the model.
            Assert.Equal(new[] { 10, 11 }, Selected(doc, app));

            // Clearing the selection first limits the second check to what the second set selects.
            app.ActiveUIDocument.Selection.SetElementIds(new ElementId[0]);
            Current("一层水管");
            Run(new cmdSelHighlight(), doc, app);
            Assert.Equal(new[] { 20 }, Selected(doc, app));
        }

        [Fact]
        public void HideAndShowTheSetInTheActiveViewAndSaveIt()
        {
            Document doc = Model();
            UIApplication app = TestHost.Open(doc);
            Current("风管");
            Assert.Equal(Result.Succeeded, Run(new cmdSelHide(), doc, app));
            Assert.True(doc.GetElement(new ElementId(10)).IsHidden(doc.ActiveView));
            Assert.False(doc.GetElement(new ElementId(20)).IsHidden(doc.ActiveView));
            // The set's entry is saved to SelSets.xml with its Hide attribute as shown.
            Assert.Contains("Text=\"风管\" Des=\"所有风管\" Hide=\"false\"", File.ReadAllText(selSets));

            Run(new cmdSelShow(), doc, app);
            Assert.False(doc.GetElement(new ElementId(10)).IsHidden(doc.ActiveView));
        }

        [Fact]
        public void HideAndShowTheOthers()
        {
            Document doc = Model();
            UIApplication app = TestHost.Open(doc);
            Current("风管");
            Run(new cmdSelHideOther(), doc, app);
            // Hiding the others hides every model element outside the set: 20, 21 and 30 of the
            // five.
            Assert.Equal(new[] { 20, 21, 30 }, new[] { 10, 11, 20, 21, 30 }.Where(i => doc.GetElement(new ElementId(i)).IsHidden(doc.ActiveView)));
            Run(new cmdSelShowOther(), doc, app);
            Assert.False(doc.GetElement(new ElementId(30)).IsHidden(doc.ActiveView));
        }

        [Fact]
        public void LockAndUnlockTheSetAndTheOthers()
        {
            Document doc = Model();
            UIApplication app = TestHost.Open(doc);
            Current("一层水管");
            Run(new cmdSelLock(), doc, app);
            // Lock pins only the set's element 20; lock-other then pins the other four.
            Assert.Equal(new[] { 20 }, new[] { 10, 11, 20, 21, 30 }.Where(i => doc.GetElement(new ElementId(i)).Pinned));
            Run(new cmdSelUnLock(), doc, app);
            Assert.False(doc.GetElement(new ElementId(20)).Pinned);

            Run(new cmdSelLockOther(), doc, app);
            Assert.Equal(new[] { 10, 11, 21, 30 }, new[] { 10, 11, 20, 21, 30 }.Where(i => doc.GetElement(new ElementId(i)).Pinned));
            Run(new cmdSelUnLockOther(), doc, app);
            Assert.False(doc.GetElement(new ElementId(30)).Pinned);
        }

        [Fact]
        public void Sel3DShowsOnlyTheSetInANew3DView()
        {
            Document doc = Model();
            UIApplication app = TestHost.Open(doc);
            Current("风管");
            Assert.Equal(Result.Succeeded, Run(new cmdSel3D(), doc, app));
            // The command switches to a new 3D view in which the set's element 11 stays visible
            // and element 30, outside the set, is hidden.
            View3D view = Assert.IsType<View3D>(doc.ActiveView);
            Assert.False(doc.GetElement(new ElementId(11)).IsHidden(view));
            Assert.True(doc.GetElement(new ElementId(30)).IsHidden(view));
        }

        [Fact]
        public void SelectAllSelectsEveryModelElement()
        {
            Document doc = Model();
            UIApplication app = TestHost.Open(doc);
            Assert.Equal(Result.Succeeded, Run(new SelectAll(), doc, app));
            // All five model elements, in id order.
            Assert.Equal(new[] { 10, 11, 20, 21, 30 }, Selected(doc, app));
        }

        [Fact]
        public void HelloSucceeds()
        {
            // The model file is loaded twice: once for the document passed in and once for the UI
            // application.
            Assert.Equal(Result.Succeeded, Run(new Hello(), Model(), TestHost.Open(Model())));
        }

        [Fact]
        public void ManageOpensTheManagerWhoseAddAndEditWindowsChangeTheSets()
        {
            Document doc = Model();
            UIApplication app = TestHost.Open(doc);
            Current("风管");
            Assert.Equal(Result.Succeeded, Run(new cmdSelManage(), doc, app));
            // The manager window is kept in a static field that holds it while it is open and is
            // null once it closes.
            FieldInfo manager = Internal("WinFormTools").GetField("frmSelectSet");
            Assert.NotNull(manager.GetValue(null));
            // The manager takes its current item from the ribbon and lists both model levels.
            Assert.Equal("风管", XmlInfo.currItem);
            Assert.Contains("<LevelVal>1F</LevelVal><LevelVal>2F</LevelVal>", XmlInfo.xmlAttrVal);
            ((Form)manager.GetValue(null)).Close();
            Assert.Null(manager.GetValue(null));

            // What hyFrmAdd's OK runs: a new set of walls.
            hyFrmAdd add = new hyFrmAdd();
            // Show raises the form's Load before the handlers run, so the controls are filled as
            // when a user opens the window.
            add.Show();
            ((CheckedListBox)Field(add, "checkedListBox2")).SetItemChecked(0, true);
            // Ticking the first category (walls) and running OK adds a set named 选择集1 with that
            // category.
            Ok(add);
            Assert.Equal(DialogResult.OK, add.DialogResult);
            Assert.Equal("墙", XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/SelSet[@Text='选择集1']/Cates/Cate").InnerText);

            // What hyFrmEdit's OK runs, on the set the manager marked.
            hyFrmManage.MarkSelect("选择集1");
            // MarkSelect marks the set that the edit window works on; its OK renames the set,
            // which stays marked with Select='true'.
            hyFrmEdit edit = new hyFrmEdit();
            edit.Show();
            ((System.Windows.Forms.TextBox)Field(edit, "txtText")).Text = "墙体";
            Ok(edit);
            Assert.NotNull(XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/SelSet[@Text='墙体'][@Select='true']"));
            add.Close();
            edit.Close();
        }

        [Fact]
        public void SelectWindowOpensTheProjectToolbarOverItsLevels()
        {
            Document doc = Model();
            UIApplication app = TestHost.Open(doc);
            Assert.Equal(Result.Succeeded, Run(new SelectWindow(), doc, app));
            // While it is open, the toolbar is registered under the document's title and path;
            // closing every FormSel removes the registration.
            Assert.True(XmlInfo.FormIsExist(doc.Title, doc.PathName));
            // Both model levels appear in the level list text.
            Assert.Equal(2, new[] { "Name=\"1F\"", "Name=\"2F\"" }.Count(s => XmlInfo.xmlLevelStr.Contains(s)));
            foreach (Form form in Application.OpenForms.OfType<FormSel>().ToList())
            {
                form.Close();
            }
            Assert.False(XmlInfo.FormIsExist(doc.Title, doc.PathName));

            // With an empty path, the command returns Cancelled.
            doc.PathName = "";
            Assert.Equal(Result.Cancelled, Run(new SelectWindow(), doc, app));
        }

        [Fact]
        public void ToolbarSetsAreMadeFromTheSelectionAndCounted()
        {
            Document doc = Model();
            UIApplication app = TestHost.Open(doc);
            ExternalCommandData data = new ExternalCommandData(app);
            app.ActiveUIDocument.Selection.SetElementIds(new[] { new ElementId(20), new ElementId(21) });

            // What FormSelCreate's OK runs.
            FormSelCreate create = new FormSelCreate(data, "", new ElementSet(), RevitTools.GetAllLevel(data), "");
            create.SelName = "水管";
            create.Show();
            Ok(create, "btnOk_Click");
            XmlNode set = XmlInfo.GetSelectSetByName("水管", doc.PathName, doc.Title);
            // The stored set lists element ids as child nodes, 21 before 20.
            Assert.Equal(new[] { "21", "20" }, set.ChildNodes.Cast<XmlNode>().Select(n => n.InnerText));

            // Replacing Check="false" ticks every stored set of this project, so CountGetResult
            // counts them.
            XmlInfo.AddSelSet(doc.PathName, doc.Title, XmlInfo.GetSelSet(doc.PathName, doc.Title).Replace("Check=\"false\"", "Check=\"true\""));
            app.ActiveUIDocument.Selection.SetElementIds(new ElementId[0]);
            // Loads the model's pipe materials and sizes into XmlInfo before counting.
            XmlInfo.SetCountMater(RevitTools.CountGetPipeMater(data));
            XmlInfo.SetCountSpec(RevitTools.CountGetPipeSpec(data));
            Internal("CmdTools").GetMethod("CountGetResult").Invoke(null, new object[] { data });
            XmlDocument result = new XmlDocument();
            result.LoadXml(XmlInfo.xmlCountResult);
            XmlNode mater = result.SelectSingleNode("Elements/Select[@Name='水管']/Mater[@Name='铜']");
            // Both pipes in the set are copper, counted as 2, with size DN50.
            Assert.Equal("2", mater.Attributes["Num"].Value);
            Assert.Equal("DN50", mater.SelectSingleNode("Spec").Attributes["Name"].Value);

            // Unticked in the count window's material list (copper is its first row), copper is no longer counted.
            new FrmCountMater().ChangeMater(0, false);
            Internal("CmdTools").GetMethod("CountGetResult").Invoke(null, new object[] { data });
            Assert.DoesNotContain("Mater", XmlInfo.xmlCountResult);
            // ChangeMater acts on state shared beyond one form instance, so a second new form is
            // needed to tick copper again before later tests count.
            new FrmCountMater().ChangeMater(0, true);
            // Removes this project's stored sets so the next test starts with none.
            XmlInfo.DeleteSelSet(doc.PathName, doc.Title);
        }

        [Fact]
        public void DropDownListsTickLevelsAndSets()
        {
            Document doc = Model();
            UIApplication app = TestHost.Open(doc);
            ExternalCommandData data = new ExternalCommandData(app);
            // The level list is set directly, with both levels unticked.
            XmlInfo.xmlLevelStr = "<Elements><Level Check=\"false\" Name=\"1F\" /><Level Check=\"false\" Name=\"2F\" /></Elements>";
            bool first = false;
            FrmListLevel levels = new FrmListLevel(data, "", new ElementSet(), RevitTools.GetAllLevel(data), "0");
            levels.classSel += () => first = true;
            levels.Show();
            // A click in column 1 of row 0 ticks 1F and raises classSel.
            CellClick(levels, 1, 0);
            Assert.True(first);
            Assert.Contains("Check=\"true\" Name=\"1F\"", XmlInfo.xmlLevelStr);
            levels.Close();

            XmlInfo.AddSelSet(doc.PathName, doc.Title, "<Elements><Select Name=\"a\" Show=\"true\" Lock=\"false\" Check=\"false\"><ElementID>30</ElementID></Select></Elements>");
            FrmCountSel sets = new FrmCountSel(data, "", new ElementSet());
            sets.Show();
            // In the row of set a, column 3 pins its element 30 and column 0 selects it; after
            // these clicks a is the one ticked set.
            CellClick(sets, 3, 0);
            Assert.True(doc.GetElement(new ElementId(30)).Pinned);
            CellClick(sets, 0, 0);
            Assert.Equal(new[] { 30 }, Selected(doc, app));
            Assert.Equal(1, XmlInfo.GetCheckSelectSet(doc.PathName, doc.Title).Count);

            // The set's name edited and left as it was: no "选择集名称已经存在！".
            int boxes = 0;
            // Every 100 ms the timer closes and counts any message box of the MessageBoxForm type.
            // A modal box runs its own message loop, so the ticks reach it and the test does not
            // hang.
            using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                closer.Tick += (o, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList()) { boxes++; box.Close(); } };
                closer.Start();
                CellClick(sets, 1, 0);
                // The end-edit handler runs with the name unchanged, the case in which no
                // duplicate-name box is expected.
                sets.GetType().GetMethod("dataGridView1_CellEndEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sets, new object[] { null, new DataGridViewCellEventArgs(1, 0) });
            }
            Assert.Equal(0, boxes);
            sets.Close();
            XmlInfo.DeleteSelSet(doc.PathName, doc.Title);
        }

        [Fact]
        public void CountOpensTheCountWindow()
        {
            Document doc = Model();
            UIApplication app = TestHost.Open(doc);
            Assert.Equal(Result.Succeeded, Run(new cmdCount(), doc, app));
            // Last picks the newest count window, the one this run opened.
            FrmCount form = Application.OpenForms.OfType<FrmCount>().Last();
            Assert.True(XmlInfo.FormIsExist(doc.Title, doc.PathName));
            // No set is stored for the model yet: the material and size lists are loaded all the same.
            Assert.True(((CheckBox)Field(form, "chkFirstMater")).Checked);
            Assert.True(((CheckBox)Field(form, "chkFirstSpec")).Checked);
            // The window is hidden and then logged out by title and path, which clears the
            // registration that FormIsExist checked.
            form.Hide();
            XmlInfo.FormLogout(doc.Title, doc.PathName);
        }

        [Fact]
        public void ATickedStoredSetIsSelectedWhenTheToolbarOrTheCountWindowOpens()
        {
            Document doc = Model();
            UIApplication app = TestHost.Open(doc);
            ExternalCommandData data = new ExternalCommandData(app);
            // On the toolbar: a set made from the selection, ticked, and kept in SelSet.xml as the toolbar closes.
            Assert.Equal(Result.Succeeded, Run(new SelectWindow(), doc, app));
            FormSel toolbar = Application.OpenForms.OfType<FormSel>().Last();
            app.ActiveUIDocument.Selection.SetElementIds(new[] { new ElementId(20), new ElementId(21) });
            FormSelCreate create = new FormSelCreate(data, "", new ElementSet(), RevitTools.GetAllLevel(data), "");
            create.SelName = "水管";
            create.Show();
            Ok(create, "btnOk_Click");
            // LoadFirst fills the toolbar with the new set so that its tick box can be set;
            // closing the toolbar stores the tick.
            toolbar.LoadFirst();
            ((CheckBox)Field(toolbar, "chkFirst")).Checked = true;
            toolbar.Close();

            app.ActiveUIDocument.Selection.SetElementIds(new ElementId[0]);
            Run(new SelectWindow(), doc, app);
            // Reopening the toolbar selects the ticked set's 20 and 21; the count window does the
            // same below.
            Assert.Equal(new[] { 20, 21 }, Selected(doc, app));
            Application.OpenForms.OfType<FormSel>().Last().Close();

            app.ActiveUIDocument.Selection.SetElementIds(new ElementId[0]);
            Run(new cmdCount(), doc, app);
            Assert.Equal(new[] { 20, 21 }, Selected(doc, app));
            Application.OpenForms.OfType<FrmCount>().Last().Hide();
            XmlInfo.FormLogout(doc.Title, doc.PathName);
            XmlInfo.DeleteSelSet(doc.PathName, doc.Title);
        }

        [Fact]
        public void TimberingFactorsComeFromTheAccessDatabase()
        {
            int count = Timbering.GetCount();
            // The row is added for this test and removed in finally, even when an assertion fails.
            DataAccess.ExecuteSQL("insert into Timbering (Name, DrXs) values ('松木板', '0.14')");
            try
            {
                // A lookup by 松木 finds the factor of the inserted 松木板 row, and 钢板 is expected to
                // give 1.00.
                Assert.Equal("0.14", Timbering.GetDrXs("松木"));
                Assert.Equal("1.00", Timbering.GetDrXs("钢板"));
                Assert.Equal(count + 1, Timbering.GetCount());
            }
            finally
            {
                DataAccess.ExecuteSQL("delete from Timbering where Name = '松木板'");
            }
        }

        [Fact]
        public void SetsKeptPerProjectRoundTripEncrypted()
        {
            XmlInfo.AddSelSet("C:\\a.rvt", "a", "<Elements><Select Name=\"x\" Check=\"true\" /></Elements>");
            // After storing, the kept text no longer contains the set's markup in plain form, yet
            // reading back by path and title still returns the one ticked set.
            Assert.DoesNotContain("Select Name", XmlInfo.xmlSelSets);
            Assert.Equal(1, XmlInfo.GetCheckSelectSet("C:\\a.rvt", "a").Count);
            XmlInfo.DeleteSelSet("C:\\a.rvt", "a");
            // After deletion, the project has no sets.
            Assert.True(XmlInfo.SelIsNull("C:\\a.rvt", "a"));
        }

        /// <summary>CmdTools and WinFormTools are internal to the plug-in.</summary>
        private static Type Internal(string name)
        {
            // GetType returns null for a name it cannot find, and the test then fails at the first
            // member lookup.
            return typeof(XmlInfo).Assembly.GetType("WelviVio.HVAC." + name);
        }

        private static XmlNodeList SelList()
        {
            // The method is static and takes no parameters, so it is invoked with a null target
            // and null arguments.
            return (XmlNodeList)Internal("CmdTools").GetMethod("hyGetSelList").Invoke(null, null);
        }

        private static object Field(Form form, string name)
        {
            // Reaches private instance fields only, such as the designer's controls.
            return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void CellClick(Form form, int column, int row)
        {
            // Invokes the grid's click handler directly with a null sender, as a click at that
            // column and row would.
            form.GetType().GetMethod("dataGridView1_CellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, new DataGridViewCellEventArgs(column, row) });
        }

        private static void Ok(Form form, string handler = "btnOk_Click")
        {
            // OK handlers are named btnOk_Click unless another name is given; each is invoked with
            // a null sender and empty arguments, as a click would invoke it.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }
    }
}
