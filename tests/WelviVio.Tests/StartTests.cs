/*
 * Tests the plug-in's start-up side: which installed host product the launcher starts, the add-in
 * manifests it writes, saved start-up settings, the licence checker, the host's transaction
 * handling, auto-save, folder upgrade and the ribbon's command list. Each test gets a fresh
 * temporary folder. Install writes a product list there and points the add-in utility's static
 * SettingsFile at it. Launcher points the launcher helper's static install folder and ini path at
 * the same folder before calling the helper by reflection. Dispose restores SettingsFile and
 * deletes the folder, so products written by one test are not seen by the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.RevitAddIns;
using HYTools;
using WelviVio.LIB;
using Xunit;

namespace WelviVio.Tests
{
    public class StartTests : IDisposable
    {
        /// <summary>
        /// A new folder per test, since xUnit creates one instance of the class for each test and
        /// disposes it afterwards.
        /// </summary>
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before any Install changes this static setting, so Dispose can put it back.
        /// </summary>
        private readonly string m_ProductsFile = RevitProductUtility.SettingsFile;

        public StartTests()
        {
            Directory.CreateDirectory(m_Dir);
        }

        public void Dispose()
        {
            RevitProductUtility.SettingsFile = m_ProductsFile;
            // The delete is recursive because Install creates product folders and files inside.
            Directory.Delete(m_Dir, true);
        }

        /// <summary>Calls the launcher's helper (internal to the plug-in) with its settings in m_Dir.</summary>
        private object Launcher(string method, params object[] args)
        {
            // The helper type is internal, so it is found by name in the assembly that holds
            // MainForm.
            Type helper = typeof(WelviVio.BIM.MainForm).Assembly.GetType("WelviVio.BIM.Helper");
            // The fields are static, so every call resets them to this test's folder before
            // invoking.
            helper.GetField("m_InstallDir", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, m_Dir);
            helper.GetField("ConfigFile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Path.Combine(m_Dir, "HYRME.ini"));
            // GetMethod with no flags finds only a public method, and Invoke with a null target
            // calls it as static.
            return helper.GetMethod(method).Invoke(null, args);
        }

        /// <summary>Installs products as the add-in utility lists them: name, version, program file or none.</summary>
        private void Install(params string[] products)
        {
            XElement list = new XElement("Products");
            foreach (string product in products)
            {
                // A product is "name|version|program"; "NoProgram|Revit2014|" splits into three
                // parts with an empty third, so no program file is written for it.
                string[] p = product.Split('|');
                Directory.CreateDirectory(Path.Combine(m_Dir, p[0]));
                if (p[2] != "") File.WriteAllText(Path.Combine(m_Dir, p[0], p[2]), "");
                // The install location and add-in folder are relative to the product name, e.g.
                // "A" and "A/AddIns".
                list.Add(new XElement("Product", new XAttribute("Name", p[0]), new XAttribute("Version", p[1]), new XAttribute("Product", "MEP"),
                    new XAttribute("Architecture", "X64"), new XAttribute("InstallLocation", p[0]), new XAttribute("AllUsersAddInFolder", p[0] + "/AddIns")));
            }
            // Points the add-in utility at this list, which Dispose undoes.
            RevitProductUtility.SettingsFile = Path.Combine(m_Dir, "RevitProducts.xml");
            list.Save(RevitProductUtility.SettingsFile);
        }

        [Fact]
        public void LauncherStartsTheSavedProductElseTheLastOneItCanStart()
        {
            // Old is 2011, A is 2013, and B and NoProgram are 2014, but NoProgram has no program
            // file.
            Install("Old|Revit2011|Revit.exe", "A|Revit2013|Revit.exe", "B|Revit2014|RevitHost.exe", "NoProgram|Revit2014|");
            File.WriteAllText(Path.Combine(m_Dir, "HYRME.ini"), "[StartUp]\nPlatformName=A\n");
            Assert.Equal("A", ((RevitProduct)Launcher("GetStartInfo")).Name);

            File.WriteAllText(Path.Combine(m_Dir, "HYRME.ini"), "[StartUp]\nPlatformName=Gone\n");
            // Gone is not installed, and NoProgram comes last but has nothing to start, so B, the
            // last product that can be started, is taken.
            Assert.Equal("B", ((RevitProduct)Launcher("GetStartInfo")).Name);
        }

        [Fact]
        public void LauncherWritesEachManifestIntoTheAddInFolderPointingAtTheBinaries()
        {
            Install("Host|Revit2014|RevitHost.exe");
            Directory.CreateDirectory(Path.Combine(m_Dir, "Data"));
            // Copies the product's .addin manifests into Data and its config into HYRME.ini, both
            // under the test folder, so the launcher reads them from there.
            foreach (string manifest in Directory.GetFiles(Path.Combine(Product.DataLocation), "*.addin"))
                File.Copy(manifest, Path.Combine(m_Dir, "Data", Path.GetFileName(manifest)));
            File.WriteAllText(Path.Combine(m_Dir, "HYRME.ini"), File.ReadAllText(Product.ConfigFileName));

            // Single confirms the list holds only the one product written by Install.
            RevitProduct host = RevitProductUtility.GetAllInstalledRevitProducts().Single();
            Assert.True((bool)Launcher("CreateAddInFile", host));

            // Each written manifest's AddIn entry is keyed by its class; ToDictionary throws if a
            // class is written twice.
            Dictionary<string, string> written = Directory.GetFiles(host.AllUsersAddInFolder, "*.addin").Select(f => XElement.Load(f).Element("AddIn"))
                .ToDictionary(a => (string)a.Element("FullClassName"), a => (string)a.Element("Assembly"));
            // The 2014 product gets the binaries under Bin2014 of the install folder, and all
            // three add-ins load from that one dll.
            string plugIn = Path.Combine(m_Dir, "Bin2014", "WelviVio.dll");
            Assert.Equal(new Dictionary<string, string> { { "WelviVio.Public.WelviVioApp", plugIn }, { "SolsaTo.ShowDlgApp", plugIn }, { "HYTools.AutoSaveApp", plugIn } }, written);
        }

        [Fact]
        public void StartUpSettingsSaveTheProductAndLicenceTypeForTheLauncher()
        {
            // What the start-up settings window's OK runs, after its Load.
            Install("B|Revit2014|RevitHost.exe", "A|Revit2013|Revit.exe");
            string ini = Path.Combine(m_Dir, "HYRME.ini");
            // The ini starts with a product type and no saved platform name.
            File.WriteAllText(ini, "[Product]\nType=3\n");
            Type helper = typeof(WelviVio.Public.StartUpSetForm).Assembly.GetType("WelviVio.Public.Helper");
            // This Helper is a separate type from the launcher's, and it is pointed at the same
            // ini path that Launcher uses.
            helper.GetField("ConfigFile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, ini);
            WelviVio.Public.StartUpSetForm form = new WelviVio.Public.StartUpSetForm();
            // The handlers are private, so they are invoked by reflection with the form as sender,
            // Load before OK as the window runs them.
            foreach (string handler in new[] { "MainForm_Load", "buttonOK_Click" })
                form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });

            // No product saved yet: the 2014 one is taken and saved, and the launcher (which
            // would otherwise take the last one) starts it.
            Assert.Equal("B", ((RevitProduct)Launcher("GetStartInfo")).Name);
        }

        [Fact]
        public void MainApplicationsLicenceCheckIsRefusedByTheLicenceLibrary()
        {
            // The periodic check behind the start's licence dialog: the stand-in refuses every
            // check, and the fifth refusal in a row ends the checking.
            Type checkerType = typeof(WelviVio.Public.WelviVioApp).Assembly.GetType("WelviVio.Public.Encrypt.TrialLicenseChecker");
            // The second argument, 5, matches the number of refusals after which the error appears
            // below.
            object checker = Activator.CreateInstance(checkerType, 300, 5);
            Func<bool> check = () => (bool)checkerType.GetMethod("CheckLicense").Invoke(checker, null);
            Func<string> error = () => (string)checkerType.GetProperty("ErrorMessage").GetValue(checker);

            // The first four refusals leave the error empty.
            for (int i = 0; i < 4; i++) Assert.False(check());
            Assert.Equal("", error());
            Assert.False(check());
            // The fifth refusal sets the error text and marks the licence invalid.
            Assert.Equal("授权检查失败！", error());
            Assert.False((bool)checkerType.GetProperty("LicenseValid").GetValue(checker));
        }

        /// <summary>
        /// Automatic mode asks the host to open a transaction around Execute and close it by the
        /// result.
        /// </summary>
        [Transaction(TransactionMode.Automatic)]
        private class RenameLevel : IExternalCommand
        {
            /// <summary>
            /// The value Execute returns, set per case to drive the host's commit or rollback.
            /// </summary>
            public Result Outcome = Result.Succeeded;

            public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
                // Element 1 is the level that each test adds first to its empty document.
                commandData.Application.ActiveUIDocument.Document.GetElement(new ElementId(1)).Name = "Renamed";
                return Outcome;
            }
        }

        [Transaction(TransactionMode.Manual)]
        private class RenameLevelManually : RenameLevel { }

        [Fact]
        public void HostCommitsAnAutomaticCommandThatSucceedsAndRollsBackOtherwise()
        {
            string message;
            foreach (Result outcome in new[] { Result.Succeeded, Result.Failed, Result.Cancelled })
            {
                Document doc = new Document();
                doc.AddElement(new Level { Name = "Level 1" });
                Assert.Equal(outcome, TestHost.Run(new RenameLevel { Outcome = outcome }, doc, out message));
                // Only Succeeded keeps the rename; Failed and Cancelled both leave the name as
                // "Level 1".
                Assert.Equal(outcome == Result.Succeeded ? "Renamed" : "Level 1", doc.GetElement(new ElementId(1)).Name);
                Assert.False(doc.IsModifiable);
            }

            Document manual = new Document();
            manual.AddElement(new Level { Name = "Level 1" });
            Assert.Throws<Autodesk.Revit.Exceptions.InvalidOperationException>(() => TestHost.Run(new RenameLevelManually(), manual, out message));
        }

        [Fact]
        public void AutoSaveFailsWhenItsApplicationIsNotLoaded()
        {
            // A snapshot of every element's line lets the test show that nothing changed.
            Document doc = ModelFile.Load(Path.Combine(Product.BinLocation, "Example.model.xml"));
            string before = string.Join("\n", doc.Elements.Select(ModelFile.Line));
            string message;

            // The command fails with a message instead of saving when its application is not
            // loaded.
            Assert.Equal(Result.Failed, TestHost.Run(new CmdAutoSave(), doc, out message));
            Assert.Equal("未加载TestBIMApp", message);
            Assert.Equal(before, string.Join("\n", doc.Elements.Select(ModelFile.Line)));
        }

        [Fact]
        public void AutoSaveSettingsAreReadAsWrittenAndAMissingFileKeepsTheDefaults()
        {
            // What the auto-save dialog's OK writes and the auto-save application reads at start.
            string path = Path.Combine(m_Dir, "AutoSaveSettingFile.xml");
            bool autoSave = false;
            double interval = 30;
            int fileCount = 5;
            // A missing file returns false and leaves the ref values as they came in.
            Assert.False(AutoSaveSettingFileReadWriteKit.ReadMappingFile(path, ref autoSave, ref interval, ref fileCount));
            Assert.Equal(Tuple.Create(false, 30.0, 5), Tuple.Create(autoSave, interval, fileCount));

            // The values written are read back exactly, including the fractional interval 12.5.
            AutoSaveSettingFileReadWriteKit.WriteMappingFile(path, true, 12.5, 3);
            Assert.True(AutoSaveSettingFileReadWriteKit.ReadMappingFile(path, ref autoSave, ref interval, ref fileCount));
            Assert.Equal(Tuple.Create(true, 12.5, 3), Tuple.Create(autoSave, interval, fileCount));
        }

        [Fact]
        public void UpgradeFileSavesEveryProjectAndFamilyFileOfTheFolder_WithTheLinesItOpenedWith()
        {
            // What the upgrade dialog's button runs, on two of the tests' models and a file that is none.
            string models = Path.Combine(Path.GetDirectoryName(typeof(StartTests).Assembly.Location), "Models");
            // The models are given project and family extensions; the .txt has neither and is
            // expected to be skipped.
            File.Copy(Path.Combine(models, "Plan.model.xml"), Path.Combine(m_Dir, "a.rvt"));
            File.Copy(Path.Combine(models, "DoorWin.model.xml"), Path.Combine(m_Dir, "b.rfa"));
            File.WriteAllText(Path.Combine(m_Dir, "c.txt"), "not a model");
            // Builds the lines a saved model should have: "<Model>", each element indented two
            // spaces, then "</Model>".
            Func<string, string[]> opened = name => new[] { "<Model>" }.Concat(ModelFile.Load(Path.Combine(m_Dir, name)).Elements.Select(e => "  " + ModelFile.Line(e))).Concat(new[] { "</Model>" }).ToArray();
            // Taken before upgrading, so the comparison is against the files as they were opened.
            string[] a = opened("a.rvt"), b = opened("b.rfa");
            UpgradeFileForm form = new UpgradeFileForm(new ExternalCommandData(TestHost.Open(new Document())));

            // Returns the count saved: the .rvt and the .rfa, but not the .txt.
            Assert.Equal(2, form.UpgradeFolder(m_Dir));
            Assert.Equal(a, File.ReadAllLines(Path.Combine(m_Dir, "a.rvt")));
            Assert.Equal(b, File.ReadAllLines(Path.Combine(m_Dir, "b.rfa")));
            // b[3] is the third element, since b[0] is "<Model>"; the view plan's GenLevel still
            // refers to element 2.
            Assert.Equal("  <Element Id=\"3\" Class=\"ViewPlan\" Name=\"1F\" GenLevel=\"2\" />", b[3]);
            Assert.Equal("not a model", File.ReadAllText(Path.Combine(m_Dir, "c.txt")));
        }

        [Fact]
        public void EveryRibbonButtonIsACommandAndEveryCommandHasAButton()
        {
            // A command the host can start (a default constructor); the layouts that the layout window's OK creates have none.
            Func<Type, bool> isCommand = t => t.IsClass && !t.IsAbstract && typeof(IExternalCommand).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
            XElement ribbon = XElement.Load(Path.Combine(Product.DataLocation, "Ribbon.xml"));
            // Every element with a ClassName is a button, and its DllName names the assembly in
            // the bin folder.
            List<Tuple<string, string>> buttons = ribbon.Descendants().Where(e => e.Attribute("ClassName") != null)
                .Select(e => Tuple.Create((string)e.Attribute("DllName"), (string)e.Attribute("ClassName"))).ToList();

            // A button fails if its dll is missing, its class is not found, or the class is not a
            // command the host can start.
            List<string> notCommands = buttons.Where(b => !File.Exists(Path.Combine(Product.BinLocation, b.Item1))
                || !(Assembly.LoadFrom(Path.Combine(Product.BinLocation, b.Item1)).GetType(b.Item2) is Type t && isCommand(t)))
                .Select(b => b.Item1 + " " + b.Item2).ToList();
            Assert.Empty(notCommands);

            List<string> withoutButton = new List<string>();
            // Also scans the two main dlls even if no button names them; Distinct keeps each dll
            // to one scan.
            foreach (string dll in buttons.Select(b => b.Item1).Concat(new[] { "WelviVio.dll", "WelviVioTemp.dll" }).Distinct())
            {
                string file = Path.Combine(Product.BinLocation, dll);
                // A dll that is not deployed is skipped here, because the first check already
                // reports any button naming it.
                if (!File.Exists(file)) continue;
                Type[] types;
                try { types = Assembly.LoadFrom(file).GetTypes(); }
                catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
                // A base of other commands (CmdEquipmentDim, the tags') is started through them.
                withoutButton.AddRange(types.Where(isCommand).Where(t => !types.Any(d => d.BaseType == t)).Where(t => !buttons.Contains(Tuple.Create(dll, t.FullName))).Select(t => dll + " " + t.FullName));
            }
            // 011's CmdSetNewThick is run by the insulation window of ChangeThick, which sets its wall.
            Assert.Empty(withoutButton.Except(new[] { "WelviVio.dll CydaRio.WallModule.CmdSetNewThick" }));
        }
    }
}
