/*
 * Exercises the SQLite family libraries: reading categories, families, types and parameters;
 * turning library rows into Revit family types; adding a family with its file; and upgrading a
 * version's libraries for a newer host. Arch opens the 2014 architecture library, and Project
 * makes an empty document with one level. Tests that write to disk work on a temporary copy, or on
 * a version folder that their finally block deletes, so the 2014 libraries the other tests read
 * stay as they were.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using SolneRio.DataManager;
using SolneRio.FamilyLibModule;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// 016's family library. Both commands open a modal window first (CmdFamilyManager the library
    /// browser, CmdUpdate a yes/no question), so their jobs are run from what the window's OK runs.
    /// </summary>
    public class FamilyLibraryTests
    {
        private static FamilyLibDatabase Arch()
        {
            // The architecture library for version 2014, which the door tests read.
            return FamilyLibDatabase.GetSqliteDB(SubjectType.Architecture, "2014");
        }

        private static Document Project()
        {
            // The document has one level and no view, which is enough for loading and placing
            // families.
            Document doc = new Document();
            doc.AddElement(new Level { Name = "Level 1" });
            return doc;
        }

        [Fact]
        public void FamilyManager_OkLoadsTheChosenTypeAndPlacesItWhereClicked()
        {
            Document doc = Project();
            UIApplication uiApp = TestHost.Open(doc);
            // GetInstance builds the library browser for this host without showing it.
            DlgMain dlg = DlgMain.GetInstance(uiApp);
            DbFamily door = Arch().FamilyTable["单扇平开门"];
            // Selecting the door's M1021 row sets the browser's DbFamilySymbo, which Create then
            // loads.
            dlg.SelectSymbol(door, "M1021");

            FamilySymbol symbol = dlg.DbFamilySymbo.Create(doc);
            // The wall type's 200 mm width is stored in feet, as the document keeps lengths.
            WallType wallType = (WallType)doc.AddElement(new WallType { Name = "200", Width = 200 / 304.8 });
            Wall wall = (Wall)doc.AddElement(new Wall { TypeId = wallType.Id, Location = new LocationCurve(Line.CreateBound(new XYZ(0, 5, 0), new XYZ(20, 5, 0))) });
            Selection.Picks.Clear();
            // The pick is 0.2 ft off the wall's line but within half its 200 mm (about 0.33 ft)
            // thickness, so it falls on the wall.
            Selection.Picks.Enqueue(new XYZ(10, 5.2, 0));
            uiApp.ActiveUIDocument.PromptForFamilyInstancePlacement(symbol);

            // The door goes into the wall clicked, on its line.
            FamilyInstance placed = doc.Elements.OfType<FamilyInstance>().Single();
            Assert.Equal("M1021", placed.Symbol.Name);
            Assert.Equal(wall.Id, placed.HostId);
            Assert.True(((LocationPoint)placed.Location).Point.IsAlmostEqualTo(new XYZ(10, 5, 0)));
            // The library's 1000 mm width comes back in feet.
            Assert.Equal(1000 / 304.8, symbol.get_Parameter("宽度").AsDouble(), 6);
            Assert.Equal("HY_单扇平开门", symbol.Family.Name);
            // A second Create returns the type already loaded rather than adding another family.
            Assert.Equal(symbol.Id, dlg.DbFamilySymbo.Create(doc).Id);
            Assert.Single(doc.Elements.OfType<Family>());
        }

        [Fact]
        public void FamilyManager_TreeListsEachLibraryOnce()
        {
            DlgMain dlg = DlgMain.GetInstance(TestHost.Open(Project()));
            // The browser holds a single tree, whose top nodes are the libraries.
            System.Windows.Forms.TreeView tree = dlg.Controls.OfType<System.Windows.Forms.TreeView>().Single();
            // Several subjects share a library file (the architecture library serves seven).
            Assert.Equal(new[] { "建筑", "暖通", "电气", "给排水", "系统" }, tree.Nodes.Cast<System.Windows.Forms.TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void FamilySymbol_TypeOnlyInTheLibraryIsCopiedFromTheFirstTypeAndGivenItsValues()
        {
            Document doc = Project();
            // M1221 is made from the library row: the family's first type is copied and given the
            // row's width and height.
            FamilySymbol symbol = Arch().TypeTable.CreateFamilySymbol(Arch().FamilyTable["单扇平开门"], "M1221", doc);

            Assert.Equal("M1221", symbol.Name);
            // The family now has three types, the new one included.
            Assert.Equal(3, symbol.Family.Symbols.Size);
            Assert.Equal(1200 / 304.8, symbol.get_Parameter("宽度").AsDouble(), 6);
            Assert.Equal(2100 / 304.8, symbol.get_Parameter("高度").AsDouble(), 6);
        }

        [Fact]
        public void FamilySymbol_HostTellsAFaceBasedFamily()
        {
            FamilyLibDatabase hvac = FamilyLibDatabase.GetSqliteDB(SubjectType.HVAC, "2014");
            int host = 0;
            // host is passed by ref, and for this diffuser it comes back as 5.
            hvac.TypeTable.CreateFamilySymbol(hvac.FamilyTable["方形散流器"], "300x300", Project(), ref host);
            Assert.Equal(5, host);
        }

        [Fact]
        public void Library_CategoriesFamiliesAndTypesAsOtherPartsReadThem()
        {
            FamilyLibDatabase db = Arch();
            Assert.Equal(SubjectType.Architecture, db.SubjectTable.SubjectType);
            DbCategory doors = db.CategoryTable["门"];
            // The door category holds one family.
            DbFamily door = doors.GetAllFamilies(false).Single();
            Assert.Equal("单扇平开门", door.Name);
            Assert.Equal(new[] { "M0921", "M1021", "M1221" }, door.Symbols);
            DbParameter width = db.TypeTable[door, "M0921"].Params.First();
            Assert.Equal("宽度", width.ParamDefinition.Name);
            Assert.Equal("900", width.Value.ToString());
            // For a version with no library file, GetSqliteDB returns null.
            Assert.Null(FamilyLibDatabase.GetSqliteDB(SubjectType.Architecture, "2000"));
        }

        [Fact]
        public void AddFamily_StoresTheFamilyItsFileAndAnEmptyTypeTable()
        {
            // A GUID in the copy's name keeps runs apart and leaves the 2014 library untouched.
            string copy = Path.Combine(Path.GetTempPath(), "familylibrary-" + System.Guid.NewGuid() + ".db");
            File.Copy(FamilyLibDatabase.GetSqliteFileName(SubjectType.Architecture, "2014"), copy);
            string rfa = Path.Combine(Path.GetTempPath(), "familylibrary-door.rfa");
            // A minimal model file stands as the family's .rfa file.
            File.WriteAllText(rfa, "<Model>\n  <Element Id=\"1\" Class=\"Family\" Name=\"D\" />\n</Model>\n");
            try
            {
                SqliteDatabase db = new SqliteDatabase(copy);
                // A 4 x 4 bitmap serves as the family's image.
                DbFamily family = new DbFamily("双扇门", new System.Drawing.Bitmap(4, 4));
                Assert.True(db.CategoryTable["门"].AddFamily(family, new FileInfo(rfa)));

                DbFamily stored = db.FamilyTable["双扇门"];
                Assert.Equal(family.Guid, stored.Guid);
                Assert.Equal("门", stored.KeyName);
                Assert.Empty(stored.Symbols);
                // FamilyFileTable gives the stored file back as a FileInfo; its text must equal
                // what was added. The file is deleted once it has been compared.
                FileInfo file = db.FamilyFileTable[stored];
                Assert.Equal(File.ReadAllText(rfa), File.ReadAllText(file.FullName));
                file.Delete();
                // The connection is closed so that the copy is no longer held open when the
                // finally block deletes it.
                db.dbCon.Close();
            }
            finally
            {
                File.Delete(copy);
                File.Delete(rfa);
            }
        }

        [Fact]
        public void Update_CopiesThePreviousVersionsLibrariesAndResavesEveryFamily()
        {
            Document doc = Project();
            UIApplication uiApp = TestHost.Open(doc);
            // Setting the host version to 2015 makes 2015 the target of the upgrade.
            uiApp.Application.VersionNumber = "2015";
            List<FamilyLibDatabase> previous = new List<FamilyLibDatabase>();
            // The previous version's library for each of the five subjects is handed to the
            // upgrade.
            foreach (SubjectType type in new[] { SubjectType.Architecture, SubjectType.Electric, SubjectType.HVAC, SubjectType.Plumbing, SubjectType.System })
            {
                previous.Add(FamilyLibDatabase.GetSqliteDB(type, "2014"));
            }
            // This is the folder the 2015 libraries are written to; the finally block deletes it
            // with everything in it.
            string dir = Path.GetDirectoryName(FamilyLibDatabase.GetSqliteFileName(SubjectType.Architecture, "2015"));
            try
            {
                // Upgrade copies each 2014 library to 2015 and resaves every family, stamping the
                // new version.
                new DlgProgress(previous, uiApp).Upgrade();

                FamilyLibDatabase upgraded = FamilyLibDatabase.GetSqliteDB(SubjectType.HVAC, "2015");
                Assert.Equal("2015", upgraded.SubjectTable.GetVersion());
                DbFamily family = upgraded.FamilyTable["方形散流器"];
                Assert.Equal("2015", family.Version);
                Assert.Equal("240x240", upgraded.TypeTable.CreateFamilySymbol(family, "240x240", doc).Name);
                // The 2014 architecture library keeps its version after the upgrade.
                Assert.Equal("2014", Arch().SubjectTable.GetVersion());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Update_WithoutAPreviousLibraryFails()
        {
            List<FamilyLibDatabase> previous = new List<FamilyLibDatabase> { FamilyLibDatabase.GetSqliteDB(SubjectType.Architecture, "2013") };
            // A library that is not there for 2013 makes the constructor throw
            // NullReferenceException.
            Assert.Throws<System.NullReferenceException>(() => new DlgProgress(previous, TestHost.Open(Project())));
        }
    }
}
