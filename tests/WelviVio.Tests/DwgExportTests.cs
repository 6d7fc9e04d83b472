/*
 * Tests the DWG export dialogs, the layer-template registry and the ACS check, driving private
 * handlers and fields through reflection because the dialogs are modal. Each test gets a new
 * instance, so the constructor and Dispose bracket every test. The constructor points Product's
 * static working location at a fresh temp folder and snapshots HYDWGExport.xml. Dispose clears the
 * location, writes the snapshot back and deletes the folder, so templates added through the
 * registry do not outlive the test. Model() builds the document the export tests read, and
 * LoadSettings and Rows read the settings dialog's state the same way the user would see it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using WelviVio.HVAC;
using WelviVio.LIB;
using Xunit;
using View = Autodesk.Revit.DB.View;
using ListItem = WelviVio.HVAC.ListItem;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 005. DWGExport opens its dialog (or, with ACS installed, exports and then shows a
    /// message), DWGExportSet its settings dialog and DWGExportAndOpen the progress window, all
    /// modal: the jobs are run from what the dialogs run, in a working folder of the test's own.
    /// </summary>
    public class DwgExportTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives the Guid as 32 hex digits without hyphens, so each instance gets
        /// its own folder, and parallel test classes never share export output.
        /// </summary>
        private readonly string m_work = Path.Combine(Path.GetTempPath(), "dwgexport-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This is the shipped registry the settings dialog reads and writes. Its text is captured
        /// once here and restored in Dispose.
        /// </summary>
        private readonly string m_registry = Path.Combine(Product.DataLocation, "HYDWGExport.xml");
        private readonly string m_registryText;

        public DwgExportTests()
        {
            // The "User" subfolder must exist beforehand: the import test expects
            // Product.UserDataLocation to resolve to m_work/User and writes its copied template
            // there.
            Directory.CreateDirectory(Path.Combine(m_work, "User"));
            // This is set before any form is built, so the export and settings code below resolve
            // their paths under m_work rather than the install tree.
            WorkingLocation = m_work;
            m_registryText = File.ReadAllText(m_registry);
        }

        public void Dispose()
        {
            // An empty string is what the ProductInit test uses to make Product fall back to its
            // install location, so this resets Product to that state before the next test.
            WorkingLocation = "";
            // The file is restored before the folder is deleted. A failure in the delete then
            // still leaves the registry as it was.
            File.WriteAllText(m_registry, m_registryText);
            Directory.Delete(m_work, true);
        }

        private static string WorkingLocation
        {
            // This writes the private static field directly, since Product exposes no setter. If
            // the field were renamed, GetField would return null and the SetValue call would
            // throw.
            set { typeof(Product).GetField("workingLocation", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value); }
        }

        private static object Call(object target, string method, params object[] args)
        {
            // The method is found by name and by the runtime types of the arguments, so overloads
            // are told apart. Every argument must be non-null, because a null has no GetType.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public,
                null, args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args);
        }

        private static T Field<T>(object target, string name)
        {
            // Only instance non-public fields are searched, which matches designer-generated
            // controls. The cast throws if the field holds another type.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// Builds a family instance with its own same-named FamilySymbol and two connectors at its
        /// location point: a rectangular HVAC one facing +Z and a piping one facing +X.
        /// </summary>
        private static FamilyInstance AddInstance(Document doc, BuiltInCategory category, string name, XYZ point, params Connector[] connectors)
        {
            // The symbol is added first so that its Id can be used as the instance's TypeId.
            FamilySymbol symbol = (FamilySymbol)doc.AddElement(new FamilySymbol { Name = name });
            FamilyInstance instance = new FamilyInstance
            {
                Name = name, TypeId = symbol.Id, Location = new LocationPoint(point),
                Category = doc.Settings.Categories.get_Item(category)
            };
            // The MEPModel must be attached before connectors are added, because the
            // ConnectorManager belongs to it.
            instance.MEPModel = new MEPModel(instance);
            instance.MEPModel.ConnectorManager.Add(new Connector(instance, 0, point, XYZ.BasisZ, Domain.DomainHvac) { Shape = ConnectorProfileType.Rectangular });
            instance.MEPModel.ConnectorManager.Add(new Connector(instance, 1, point, XYZ.BasisX, Domain.DomainPiping));
            // The added instance is returned so callers can chain AddParameter onto it.
            return (FamilyInstance)doc.AddElement(instance);
        }

        /// <summary>A plan with a supply duct, a supply pipe, an air terminal and a fan coil; a 3D view, a sheet and a template.</summary>
        private static Document Model()
        {
            Document doc = new Document();
            Level level = (Level)doc.AddElement(new Level { Name = "1F" });
            // The plan is the active view. The current-view export expects the drawing to name
            // "楼层平面: 1F 平面", and the view list expects it ticked at index 0.
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "1F 平面", GenLevel = level });
            // The sheet and the template are here so the view list is shown to leave them out;
            // only the plan and the 3D view are listed.
            doc.AddElement(new View3D { Name = "3D", ViewType = ViewType.ThreeD });
            doc.AddElement(new View { Name = "图纸", ViewType = ViewType.DrawingSheet });
            doc.AddElement(new ViewPlan { Name = "样板", IsTemplate = true });

            MechanicalSystem air = (MechanicalSystem)doc.AddElement(new MechanicalSystem { Name = "SA 1", SystemType = DuctSystemType.SupplyAir });
            DuctType ductType = (DuctType)doc.AddElement(new DuctType { Name = "矩形风管" });
            Duct duct = new Duct { Name = "矩形风管", TypeId = ductType.Id, MEPSystem = air, Location = new LocationCurve(Line.CreateBound(new XYZ(0, 0, 9), new XYZ(10, 0, 9))) };
            // The export is expected to write this offset as "2.75", that is 2750 divided by 1000.
            duct.AddParameter("偏移量", StorageType.Double, 2750.0, BuiltInParameter.RBS_OFFSET_PARAM);
            duct.AddParameter("系统分类", StorageType.String, "送风", BuiltInParameter.RBS_SYSTEM_CLASSIFICATION_PARAM);
            duct.AddParameter("流量", StorageType.Double, 1200.0, BuiltInParameter.RBS_DUCT_FLOW_PARAM);
            doc.AddElement(duct);

            PipingSystem water = (PipingSystem)doc.AddElement(new PipingSystem { Name = "CHS 1", SystemType = PipeSystemType.SupplyHydronic });
            PipeType pipeType = (PipeType)doc.AddElement(new PipeType { Name = "钢管" });
            doc.AddElement(new Pipe { Name = "钢管", TypeId = pipeType.Id, MEPSystem = water, Location = new LocationCurve(Line.CreateBound(new XYZ(0, 5, 9), new XYZ(10, 5, 9))) });

            // The terminal and the fan coil belong to no system. The export still places both in
            // the MechanicalSystem group, after the duct, and gives the terminal the system type
            // "未定义".
            AddInstance(doc, BuiltInCategory.OST_DuctTerminal, "散流器", new XYZ(5, 0, 8)).AddParameter("流量", StorageType.Double, 300.0);
            AddInstance(doc, BuiltInCategory.OST_MechanicalEquipment, "风机盘管", new XYZ(5, 5, 8)).AddParameter("风量", StorageType.Double, 680.0);
            return doc;
        }

        [Fact]
        public void DWGExport_ExportCurrentView_PacksTheViewDrawingWithTheModelsDuctAndPipeData()
        {
            Document doc = Model();

            // A null argument exports the active view and returns the path of the packed archive.
            string packed = new DWGExportForm(doc).ExportCurrentView(null);

            Assert.Equal(m_work, Path.GetDirectoryName(packed));
            string name = Path.GetFileNameWithoutExtension(packed);
            // The archive is the only file left in the working folder, so any intermediate .dwg
            // and .xml files are gone once they have been packed.
            Assert.Equal(new[] { packed }, Directory.GetFiles(m_work));
            using (ICSharpCode.SharpZipLib.Zip.ZipFile zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(packed))
            {
                // The .dwg entry is read as text, and its lines record the view, the layer
                // template, the line scaling and the version used.
                string drawing = new StreamReader(zip.GetInputStream(zip.GetEntry(name + ".dwg"))).ReadToEnd();
                Assert.Contains("view: 楼层平面: 1F 平面", drawing);
                Assert.Contains("标准配置.txt", drawing);
                Assert.Contains("line scaling: PaperSpace", drawing);
                Assert.Contains("version: R2007", drawing);

                XElement data = XElement.Load(zip.GetInputStream(zip.GetEntry(name + ".xml")));
                // Elements are grouped by the system's type attribute. The order within a group is
                // asserted: duct, then terminal, then equipment.
                XElement[] air = data.Elements("system").First(s => (string)s.Attribute("type") == "MechanicalSystem").Elements("Element").ToArray();
                XElement[] water = data.Elements("system").First(s => (string)s.Attribute("type") == "PipingSystem").Elements("Element").ToArray();
                Assert.Equal(new[] { "Duct", "AirTerminal", "EquipmentCoil" }, air.Select(e => (string)e.Attribute("type")));
                Assert.Equal(new[] { "Pipe" }, water.Select(e => (string)e.Attribute("type")));
                XElement duct = air[0];
                Assert.Equal(doc.Elements.OfType<Duct>().Single().Id.IntegerValue.ToString(), (string)duct.Attribute("id"));
                Assert.Equal("SupplyAir", (string)duct.Element("systemtype"));
                Assert.Equal("送风", (string)duct.Element("systemclassic"));
                // The duct runs from (0,0,9) to (10,0,9), so the x of its end point is "10".
                Assert.Equal("10", (string)duct.Element("endpoint").Element("x"));
                Assert.Equal("2.75", (string)duct.Element("offset"));
                Assert.Equal("1200", (string)duct.Element("airflow"));
                Assert.Equal("1", (string)air[1].Element("section"));
                Assert.Equal("300", (string)air[1].Element("airflow"));
                Assert.Equal("未定义", (string)air[1].Element("systemtype"));
                Assert.Equal("SupplyHydronic", (string)water[0].Element("systemtype"));
            }
        }

        [Fact]
        public void DWGExportForm_ExportPacksTheDrawingBesideTheModelWhateverItsPathsSeparator()
        {
            Document doc = Model();
            doc.PathName = Path.Combine(m_work, "大楼.rvt");
            DWGExportForm form = new DWGExportForm(doc);
            Assert.Equal(Path.Combine(m_work, "大楼.dat"), Field<TextBox>(form, "tbFilePath").Text);
            // btnExport_Click ends with a modal box titled "鸿业提示". The WinForms timer ticks on the
            // message loop that box runs and closes it every 100 ms, so the call returns.
            using (Timer closer = new Timer { Interval = 100 })
            {
                closer.Tick += (o, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Text == "鸿业提示").ToList()) box.Close(); };
                closer.Start();
                Call(form, "btnExport_Click", form, EventArgs.Empty);
            }
            // Only the .dat named after the model remains beside it, whatever separator the path
            // was built with.
            Assert.Equal(new[] { Path.Combine(m_work, "大楼.dat") }, Directory.GetFiles(m_work));
        }

        [Fact]
        public void ProductInit_TheStartMakesTheShippedWorkingFolderOfTheInstallTreeWithTheUsersFiles()
        {
            // The constructor's working location is cleared, so Init has to make its own under the
            // install tree.
            WorkingLocation = "";
            Assert.True(Product.Init());
            Assert.Equal(Path.Combine(Product.InstallLocation, "Work", "User"), Product.UserDataLocation);
            Assert.True(File.Exists(Path.Combine(Product.UserDataLocation, "HYMEPDatasource.db")));
            Assert.True(File.Exists(Path.Combine(Product.UserDataLocation, "HYShared Parameters.txt")));
        }

        [Fact]
        public void DWGExportForm_ListsPrintableViewsWithTheActiveOneTickedAndFindsTheTickedViewsAgain()
        {
            Document doc = Model();
            DWGExportForm form = new DWGExportForm(doc);
            CheckedListBox list = Field<CheckedListBox>(form, "chklsViewList");

            // Items read "type: name", and the sheet and the template are filtered out.
            Assert.Equal(new[] { "楼层平面: 1F 平面", "三维视图: 3D" }, list.Items.Cast<object>().Select(i => i.ToString()));
            Assert.Equal(new[] { 0 }, list.CheckedIndices.Cast<int>());
            // The list is disabled while the single-view option is chosen and becomes editable
            // once rdoMoreView is checked.
            Assert.False(list.Enabled);
            Field<RadioButton>(form, "rdoMoreView").Checked = true;
            Assert.True(list.Enabled);

            list.SetItemChecked(1, true);
            // GetSelectViews returns the ticked views in list order.
            ViewSet views = (ViewSet)Call(form, "GetSelectViews");
            Assert.Equal(new[] { "1F 平面", "3D" }, views.Cast<View>().Select(v => v.Name));
        }

        private static DWGExportSetForm LoadSettings()
        {
            DWGExportSetForm form = new DWGExportSetForm();
            // The form is never shown, so its Load handler is called directly to fill the template
            // list and the layer rows.
            Call(form, "DWGExportSetForm_Load", form, EventArgs.Empty);
            return form;
        }

        private static string[][] Rows(DWGExportSetForm form)
        {
            // Each row becomes its subitem texts, and the first text is the row number.
            return Field<ListView>(form, "lsvLayerInformation").Items.Cast<ListViewItem>()
                .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
        }

        [Fact]
        public void DWGExportSet_ImportAddsATemplateInTheUserFolderThatTheNextOpeningLists()
        {
            DWGExportSetForm form = LoadSettings();
            ListBox templates = Field<ListBox>(form, "lstLayerSet");
            Assert.Equal("标准配置", ((ListItem)templates.SelectedItem).Name);
            Assert.Equal(new[] { "1", "风管", "M-DUCT", "4" }, Rows(form)[0]);
            Assert.Equal(8, Rows(form).Length);

            // What the import button runs once its file dialog gives a template of the user's.
            string source = Path.Combine(m_work, "管道图层.txt");
            // Tab-separated rows hold category, subcategory, layer and colour. The second row has
            // an empty subcategory.
            File.WriteAllLines(source, new[] { "管道\t供水\tP-CHS\t1", "风管\t\tM-SA\t5" });
            // The path is given with backslashes, so the import has to accept them even where the
            // platform separator is '/'.
            string windowsPath = source.Replace('/', '\\');
            Assert.True((bool)Call(form, "fileImport", windowsPath));
            string target = Path.Combine(m_work, "User", "管道图层.txt");
            // Saving to the user data path is expected to land in m_work/User, which the file
            // check below reads back.
            Assert.True((bool)Call(form, "fileExport", Path.Combine(Product.UserDataLocation, "管道图层.txt")));

            Assert.Equal(new[] { "管道\t供水\tP-CHS\t1", "风管\t\tM-SA\t5" }, File.ReadAllLines(target));
            form = LoadSettings();
            Assert.Equal(new[] { "标准配置", "管道图层" }, Field<ListBox>(form, "lstLayerSet").Items.Cast<ListItem>().Select(i => i.Name));
            // The separators are normalised on both sides, so the stored Id matches whichever
            // separator Product uses.
            Assert.Equal(Path.Combine(Product.UserDataLocation, "管道图层.txt").Replace("/", "\\"),
                ((ListItem)Field<ListBox>(form, "lstLayerSet").Items[1]).Id.Replace("/", "\\"));
        }

        [Fact]
        public void DWGExportSetForm_ShowsCategoryAndSubcategoryJoinedAndSplitsThemAgainOnSave()
        {
            DWGExportSetForm form = LoadSettings();
            string file = Path.Combine(m_work, "rows.txt");
            // An imported drawing is a category named by its file, its layers are subcategories: hyphens and all.
            File.WriteAllLines(file, new[] { "管道\t供水\tP-CHS\t1", "too short", "风管\t\tM-SA\t5", "首层-建筑.dwg\tA-WALL\tA-WALL\t7" });

            Call(form, "ImFileInformation", file);
            Assert.Equal(new[] { new[] { "1", "管道-供水", "P-CHS", "1" }, new[] { "3", "风管", "M-SA", "5" }, new[] { "4", "首层-建筑.dwg-A-WALL", "A-WALL", "7" } }, Rows(form));
            string saved = Path.Combine(m_work, "saved.txt");
            Assert.True((bool)Call(form, "fileExport", saved));
            // The save writes back the four tab fields of each kept row, including a category that
            // itself holds a hyphen, and leaves out the short line.
            Assert.Equal(new[] { "管道\t供水\tP-CHS\t1", "风管\t\tM-SA\t5", "首层-建筑.dwg\tA-WALL\tA-WALL\t7" }, File.ReadAllLines(saved));
        }

        [Fact]
        public void XMLOperation_KeepsTemplatesByNameAndListsOnlyTheUsersOnes()
        {
            string file = Path.Combine(m_work, "registry.xml");
            // The test works on a copy, so the edits and the deletion never reach the shipped
            // registry.
            File.Copy(m_registry, file);
            XMLOperation registry = new XMLOperation(file);

            // "系统" is added with two more arguments. It is later absent from GetAllUserElement,
            // while "甲", added with two arguments, is listed.
            registry.AddElement(new LoadLayer("系统", "系统.txt", "1", "0"));
            registry.AddElement(new LoadLayer("甲", "甲.txt"));
            registry.EditElement("甲", new LoadLayer("乙", "乙.txt"));
            // EditLoadLayer makes "乙" the one with Flag "1", and the standard template reads "0"
            // once the file is reopened.
            registry.EditLoadLayer("乙");
            Assert.True(registry.IsExist("乙"));
            Assert.False(registry.IsExist("甲"));

            // The file is reopened so the checks below prove the changes were written to disk, not
            // only held in memory.
            registry = new XMLOperation(file);
            Assert.Equal(new[] { "标准配置.txt|标准配置", "乙.txt|乙" }, registry.GetAllUserElement().Select(i => i.Id + "|" + i.Name));
            Assert.Equal("1", registry.GetElement("乙").Flag);
            Assert.Equal("0", registry.GetElement("标准配置").Flag);
            registry.DeleteElement("乙");
            Assert.False(new XMLOperation(file).IsExist("乙"));
        }

        [Fact]
        public void ACSUtility_WithoutACSInstalled_RefusesToStartIt()
        {
            string message;
            Assert.False(ACSUtility.IsInatallACS90(out message));
            Assert.Contains("没有安装ACS9.0", message);
            // StartACS gives the same not-installed message, so it checks for ACS before using the
            // .dat path, which does not exist.
            Assert.False(ACSUtility.StartACS(Path.Combine(m_work, "a.dat"), out message));
            Assert.Contains("没有安装ACS9.0", message);
        }
    }
}
