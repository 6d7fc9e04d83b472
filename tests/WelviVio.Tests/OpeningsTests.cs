/*
 * Checks the duct and pipe openings job on a document each test builds in memory. It has level 1F
 * at 0 ft and 2F at 10 ft, a 200 mm wall on 1F along y from 0 to 10 ft, and a 20 by 20 ft floor on
 * 2F that is 0.5 ft thick, with the opening tag symbols registered. WallOpening and FloorOpening
 * give the records the detection would make for that wall and floor. These are stored in a
 * per-instance XML file or in the default database, whose file is deleted at construction, and are
 * then tagged, cut or read back. Tools reaches the detection's internal helpers by reflection, and
 * Idling is raised by hand wherever the application acts on requests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using DBService;
using SolsaTo;
using WelviVio.LIB;
using WelviVio.Revit.MEP.Opening;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 025: openings where ducts and pipes cross walls and floors. Every command but
    /// CmdClearOpeningTag asks first, in a modal window, where the openings are kept; the tests call
    /// what follows it: the detection's rules, the detect dialog's save, the application's requests
    /// and what the create and check commands do with each opening.
    /// </summary>
    public class OpeningsTests : IDisposable
    {
        private readonly Document doc = new Document();
        private readonly UIApplication uiApp;
        private readonly Level level, upper;
        private readonly Wall wall;
        private readonly Floor floor;
        /// <summary>
        /// A new GUID per test instance keeps the data files apart; Dispose deletes the file.
        /// </summary>
        private readonly string dataFile = Path.Combine(Path.GetTempPath(), "Openings_" + Guid.NewGuid() + "_Data.xml");

        public OpeningsTests()
        {
            // Removing the database file gives each test an empty database behind
            // SqlServerDb.Default.
            File.Delete(Path.Combine(Product.DataLocation, "bimdbservice.db"));
            uiApp = TestHost.Open(doc);
            level = (Level)doc.AddElement(new Level { Name = "1F", Elevation = 0 });
            upper = (Level)doc.AddElement(new Level { Name = "2F", Elevation = 10 });
            WallType wallType = new WallType { Name = "200" };
            // 200 mm is 0.656 ft, so the wall centred on x = 0 has faces at x = ±0.328 ft, the x
            // used by WallOpening.
            wallType.Width = 200 / 304.8;
            doc.AddElement(wallType);
            FloorType floorType = (FloorType)doc.AddElement(new FloorType { Name = "Slab" });
            // With the floor at elevation 10 and 0.5 ft thick, its underside is at 9.5, where
            // FloorOpening sits and where the pipe is found to cross.
            floorType.AddParameter("Default Thickness", StorageType.Double, 0.5);
            Family tags = (Family)doc.AddElement(new Family { Name = "开洞标记" });
            // Each tag name the tests place or clear gets its own FamilySymbol in the one tag
            // family.
            foreach (string name in new[] { DbOpeningBase.WallTagName, DbOpeningBase.FloorTagName, "墙开洞标记", "楼板开洞标记" })
                doc.AddElement(new FamilySymbol { Name = name, Family = tags });
            using (Transaction t = new Transaction(doc, "model"))
            {
                t.Start();
                wall = Wall.Create(doc, Line.CreateBound(new XYZ(0, 0, 0), new XYZ(0, 10, 0)), wallType.Id, level.Id, 10, 0, false, false);
                CurveArray profile = new CurveArray();
                XYZ[] corners = { new XYZ(-10, -10, 10), new XYZ(10, -10, 10), new XYZ(10, 10, 10), new XYZ(-10, 10, 10) };
                // Indexing with (i + 1) % 4 closes the square back to its first corner.
                for (int i = 0; i < 4; i++) profile.Append(Line.CreateBound(corners[i], corners[(i + 1) % 4]));
                floor = doc.Create.NewFloor(profile, floorType, upper, false);
                t.Commit();
            }
        }

        public void Dispose()
        {
            File.Delete(dataFile);
        }

        private Duct AddRectDuct(XYZ start, XYZ end, double widthMm, double heightMm)
        {
            // Sizes arrive in millimetres and are stored in feet, as parameters carrying their
            // built-in ids.
            Duct duct = (Duct)doc.AddElement(new Duct { Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_DuctCurves), Location = new LocationCurve(Line.CreateBound(start, end)) });
            duct.AddParameter("Width", StorageType.Double, widthMm / 304.8, BuiltInParameter.RBS_CURVE_WIDTH_PARAM);
            duct.AddParameter("Height", StorageType.Double, heightMm / 304.8, BuiltInParameter.RBS_CURVE_HEIGHT_PARAM);
            foreach (Connector c in duct.ConnectorManager.Connectors) c.Shape = ConnectorProfileType.Rectangular;
            return duct;
        }

        private Pipe AddPipe(XYZ start, XYZ end, double diameterMm)
        {
            Pipe pipe = (Pipe)doc.AddElement(new Pipe { Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_PipeCurves), Location = new LocationCurve(Line.CreateBound(start, end)) });
            pipe.AddParameter("Diameter", StorageType.Double, diameterMm / 304.8, BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
            return pipe;
        }

        /// <summary>The wall opening CmdOpeningToDb records for a 400x300 duct crossing the wall at (0, 5, 4).</summary>
        private DbWallToBeOpened WallOpening()
        {
            // The point's x, -100 / 304.8 ft, lies on the wall's outer face. A 300 by 400 section
            // with 50 all round gives an opening 400 by 500 mm, which the tag comment writes as
            // 500x400.
            return new DbWallToBeOpened(0, new XYZ(-0.328084, 5, 4), wall.Id.IntegerValue, new SectionParameter(300, 400),
                new BoxParameter(50, 50, 50, 50), CutType.eDuct, HostType.eArchWall, wall.Level.Name);
        }

        private DbFloorToBeOpened FloorOpening()
        {
            // The section of 50 with a clearance of 25 gives the asserted opening circle of radius
            // 75 mm, centred on the floor's underside at (2, 2, 9.5).
            return new DbFloorToBeOpened(0, new XYZ(2, 2, 9.5), floor.Id.IntegerValue, new SectionParameter(50), new BoxParameter(25),
                CutType.ePipe, HostType.eFloor, floor.Level.Name);
        }

        /// <summary>A call of 025's internal CmdTools, as the detection makes it.</summary>
        private static T Tools<T>(string name, params object[] args)
        {
            // The method is matched on the runtime types of the arguments, so each argument must
            // be non-null and have exactly the type of the overload wanted.
            Type tools = typeof(CmdOpeningToDb).Assembly.GetType("WelviVio.Revit.MEP.Opening.Common.CmdTools");
            return (T)tools.GetMethod(name, args.Select(a => a.GetType()).ToArray()).Invoke(null, args);
        }

        private List<FamilyInstance> Tags()
        {
            // In this document the only family instances are opening tags, so every one is
            // counted.
            return doc.Elements.OfType<FamilyInstance>().ToList();
        }

        [Fact]
        public void ClearOpeningTag_DeletesTheMarksNamedWallAndFloorOpeningMarkOnly()
        {
            // After the command only instances 11 and 12 remain in the marks file's model.
            Document model = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(Path.Combine(Path.GetDirectoryName(typeof(TestHost).Assembly.Location), "Models", "OpeningMarks.model.xml"));
            string message;
            Assert.Equal(Result.Succeeded, TestHost.Run(new CmdClearOpeningTag(), model, out message));
            Assert.Equal(new[] { 11, 12 }, model.Elements.OfType<FamilyInstance>().Select(f => f.Id.IntegerValue).OrderBy(id => id));
        }

        [Fact]
        public void SynergyChoice_IsKeptUnderTheJobsName()
        {
            // The choice is saved under the job name and read back under the same name.
            new Assist.DlgSynergyType { SynergyType = 1, FileName = dataFile }.SaveDlgData("OpeningsTest");
            Assist.DlgSynergyType read = new Assist.DlgSynergyType();
            read.ReadDlgData("OpeningsTest");
            Assert.Equal(new object[] { 1, dataFile }, new object[] { read.SynergyType, read.FileName });
            // An unknown job name leaves the reader's values as they were, so SynergyType stays 1
            // from the previous read.
            read.ReadDlgData("OpeningsUnknown");
            Assert.Equal(1, read.SynergyType);
        }

        [Fact]
        public void Detection_FindsWhereADuctCrossesTheWallsOuterFaceAndAPipeTheFloorsUnderside()
        {
            // The first duct runs along x at y = 5 through the wall, which spans y 0 to 10. The
            // second, at y = 12, passes beyond the wall's end and finds neither a wall nor a face
            // hit.
            Duct duct = AddRectDuct(new XYZ(-5, 5, 4), new XYZ(5, 5, 4), 400, 300);
            Duct beside = AddRectDuct(new XYZ(-5, 12, 4), new XYZ(5, 12, 4), 400, 300);
            // The vertical pipe at (2, 2) rises from 5 to 15 ft through the floor's underside at
            // 9.5.
            Pipe pipe = AddPipe(new XYZ(2, 2, 5), new XYZ(2, 2, 15), 100);

            Assert.Equal(new[] { duct, beside }, Tools<List<Duct>>("FindRectDuct", doc));
            Assert.Equal(new[] { wall.Id }, Tools<List<Wall>>("FindDuctWallLink", duct, doc, XYZ.Zero).Select(w => w.Id));
            // The hit lies on the face at x = -100 mm, the first one the duct meets coming from x
            // = -5.
            XYZ hit = Tools<XYZ>("LineIntersectFace", Tools<Face>("GetWallFace", wall), Tools<Line>("GetDuctLine", duct));
            Assert.True(hit.IsAlmostEqualTo(new XYZ(-100 / 304.8, 5, 4), 1e-9), hit.ToString());
            Assert.Empty(Tools<List<Wall>>("FindDuctWallLink", beside, doc, XYZ.Zero));
            Assert.Null(Tools<XYZ>("LineIntersectFace", Tools<Face>("GetWallFace", wall), Tools<Line>("GetDuctLine", beside)));

            Assert.Equal(new[] { floor.Id }, Tools<List<Floor>>("FindPipeFloorLink", doc, pipe, XYZ.Zero).Select(f => f.Id));
            XYZ under = Tools<XYZ>("LineIntersectFace", Tools<Face>("FindFloorFace", floor), Tools<Line>("FindPipeLine", pipe));
            Assert.True(under.IsAlmostEqualTo(new XYZ(2, 2, 9.5), 1e-9), under.ToString());
            // Pipe size and duct width come back in millimetres.
            Assert.Equal(100, Tools<double>("GetPipeSpec", pipe), 6);
            Assert.Equal(400, Tools<double>("GetDuctWidth", duct), 6);
        }

        [Fact]
        public void Clearances_AreReadPerRunAndHostAndStructuralWallsShareTheWallValues()
        {
            // Clearances are read per run type and host. A tray in an architectural wall has 100
            // on top and 50 elsewhere, a pipe in a structural wall 25, and the other type in a
            // floor none.
            RectOutSize tray = XmlUtils.GetRectOutSize(CutType.eBridge, HostType.eArchWall);
            Assert.Equal(new[] { 50.0, 50, 100, 50 }, new[] { tray.Left, tray.Right, tray.Top, tray.Bottom });
            Assert.Equal(25, XmlUtils.GetCircleOutSize(CutType.ePipe, HostType.eStruWall));
            Assert.Equal(0, XmlUtils.GetCircleOutSize(CutType.eOther, HostType.eFloor));
        }

        [Fact]
        public void DetectDialogSave_WritesTheOpeningsToTheDataFileOrTheDatabase()
        {
            DbWallToBeOpened wallOpening = WallOpening();
            DbFloorToBeOpened floorOpening = FloorOpening();
            XmlUtils.CreateDataFile(dataFile);
            // With the database flag false the openings go to the data file, which must be created
            // first; the same call with the flag true writes to the default database.
            DlgOpeningDetect.GetInstance(new List<DbOpeningBase> { wallOpening, floorOpening }, uiApp, false, false, dataFile).SaveOpenings();

            DbWallToBeOpened read = DbWallToBeOpened.ReadFromXML(wallOpening.Guid, dataFile);
            Assert.Equal(wall.Id.IntegerValue, read.WallId);
            Assert.Equal(new[] { 300.0, 400 }, new[] { read.SectionParameter.Parameter1, read.SectionParameter.Parameter2 });
            Assert.True(read.Location.IsAlmostEqualTo(wallOpening.Location, 1e-6));
            // A single-value section reads back as round.
            Assert.Equal(SectionType.Round, DbFloorToBeOpened.ReadFromXML(floorOpening.Guid, dataFile).SectionParameter.SectionType);

            DlgOpeningDetect.GetInstance(new List<DbOpeningBase> { wallOpening, floorOpening }, uiApp, true, false, "").SaveOpenings();
            Assert.Equal("1F", DbWallToBeOpened.GetFromDB(wallOpening.Guid, SqlServerDb.Default).Level);
            Assert.Equal(floor.Id.IntegerValue, DbFloorToBeOpened.GetFromDB(floorOpening.Guid, SqlServerDb.Default).FloorId);
            // Reading a wall opening's GUID as a floor opening finds nothing.
            Assert.Null(DbFloorToBeOpened.GetFromDB(wallOpening.Guid, SqlServerDb.Default));
        }

        [Fact]
        public void Application_CarriesOutTheDetectDialogsRequestsWhenTheHostIdles()
        {
            // ShowDlgApp is internal: the host creates it by name from the manifest, and so does this test.
            // Showing the dialog beside the host's main window needs that window (Mono's Form.Show
            // with the handle of a process without one fails), so the test hands the application its
            // dialog as ShowDlgOpeningDetect does and raises Idling as the host would.
            Type type = typeof(CmdOpeningToDb).Assembly.GetType("SolsaTo.ShowDlgApp");
            IExternalApplication app = (IExternalApplication)Activator.CreateInstance(type);
            app.OnStartup(null);
            Assert.Same(app, type.GetField("ThisApp", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null));
            DbWallToBeOpened wallOpening = WallOpening();
            DlgOpeningDetect dialog = DlgOpeningDetect.GetInstance(new List<DbOpeningBase> { wallOpening, FloorOpening() }, uiApp, false, false, dataFile);
            type.GetField("mDod").SetValue(app, dialog);
            // IdlingHandler is private, so it is bound to the application instance by name and
            // subscribed as the host would do it.
            uiApp.Idling += (EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<Autodesk.Revit.UI.Events.IdlingEventArgs>), app, "IdlingHandler");
            try
            {
                // An AddTag request tags each listed opening on the next idle. The wall tag's mark
                // carries the opening GUID and its comment the cut size.
                dialog.Request.Make(RequestId.AddTag);
                uiApp.RaiseIdling();
                Assert.Equal(2, Tags().Count);
                Assert.Equal(wallOpening.Guid.ToString(), Tags()[0].get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString());
                Assert.Equal("500x400", Tags()[0].get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString());

                // Deleting an opening takes it from the list and queues the removal of its tag;
                // after the idle only the floor tag is left.
                dialog.DeleteOpening(wallOpening);
                uiApp.RaiseIdling();
                Assert.Equal(new[] { DbOpeningBase.FloorTagName }, Tags().Select(t => t.Symbol.Name));
                Assert.Single(dialog.OpiningList);

                // After ClearTag removes all tags, a further AddTag places none.
                dialog.Request.Make(RequestId.ClearTag);
                uiApp.RaiseIdling();
                Assert.Empty(Tags());
                dialog.Request.Make(RequestId.AddTag);
                uiApp.RaiseIdling();
                Assert.Empty(Tags());
            }
            finally
            {
                app.OnShutdown(new UIControlledApplication(null));
            }
        }

        [Fact]
        public void CreateCommandsWork_CutsTheOpeningsInTheirHostsAndRemovesTheirTags()
        {
            DbWallToBeOpened wallOpening = WallOpening();
            DbFloorToBeOpened floorOpening = FloorOpening();
            // Tags are placed first so the test can check that creation removes them; the tag
            // filter accepts a tag and refuses the wall.
            wallOpening.AddOpeningTag(doc, TagStyle.Position);
            floorOpening.AddOpeningTag(doc, TagStyle.Position);
            Assert.True(new OpeningTagFilter().AllowElement(Tags()[0]));
            Assert.False(new OpeningTagFilter().AllowElement(wall));

            // Create cuts the opening in its host and returns true, and RemoveOpeningTag then
            // deletes its tag.
            Assert.True(wallOpening.Create(doc));
            wallOpening.RemoveOpeningTag(doc);
            Assert.True(floorOpening.Create(doc));
            floorOpening.RemoveOpeningTag(doc);

            List<Autodesk.Revit.DB.Opening> openings = doc.Elements.OfType<Autodesk.Revit.DB.Opening>().ToList();
            Assert.Equal(new[] { wall.Id, floor.Id }, openings.Select(o => o.HostId));
            // 400 wide and 300 high with 50 all round, about the crossing point.
            Assert.True(openings[0].BoundaryRect[0].IsAlmostEqualTo(wallOpening.Location + new XYZ(0, -250, -200) / 304.8, 1e-9));
            // Half of 400 + 100 is 250 along y, and half of 300 + 100 is 200 along z.
            Assert.True(openings[0].BoundaryRect[1].IsAlmostEqualTo(wallOpening.Location + new XYZ(0, 250, 200) / 304.8, 1e-9));
            // The floor opening's boundary length is the circumference of a circle of radius 75
            // mm.
            Assert.Equal(2 * Math.PI * 75 / 304.8, openings[1].BoundaryCurves.Cast<Curve>().Sum(c => c.Length), 9);
            Assert.Empty(Tags());
            Assert.Equal(OpeningStatus.Opened, wallOpening.Status);
            // A record whose host id 999 matches no element is not created.
            Assert.False(new DbWallToBeOpened(0, XYZ.Zero, 999, new SectionParameter(10), new BoxParameter(0), CutType.ePipe, HostType.eArchWall, "").Create(doc));
        }

        [Fact]
        public void CheckDialog_ListsTheStoredOpeningsNotYetOpened()
        {
            DbWallToBeOpened wallOpening = WallOpening();
            XmlUtils.CreateDataFile(dataFile);
            wallOpening.WirteToXML(dataFile);
            FloorOpening().WirteToXML(dataFile);
            // Both stored openings start out unopened.
            Assert.Equal(2, DlgCheckOpening.ReadUnopened(doc, false, dataFile).Count);

            // Once the wall opening is cut and its status written back to the file, only the floor
            // opening is listed.
            wallOpening.Create(doc);
            wallOpening.UpdateToXML(dataFile);
            Assert.Equal(new[] { HostType.eFloor }, DlgCheckOpening.ReadUnopened(doc, false, dataFile).Select(o => o.HostType).ToArray());
        }

        [Fact]
        public void CreateFromDatabase_StoresTheOpenedStatus()
        {
            DbFloorToBeOpened stored = FloorOpening();
            stored.AddToDb(SqlServerDb.Default);
            DbFloorToBeOpened read = DbFloorToBeOpened.GetFromDB(stored.Guid, SqlServerDb.Default);
            // The status set by Create reaches the database only through UpdateToDb.
            read.Create(doc);
            read.UpdateToDb();
            Assert.Equal(OpeningStatus.Opened, DbFloorToBeOpened.GetFromDB(stored.Guid, SqlServerDb.Default).Status);
        }

        [Fact]
        public void LinkFiles_AreTheRevitLinksTheSavedModelRecords()
        {
            string model = Path.Combine(Path.GetTempPath(), "Openings_" + Guid.NewGuid() + ".xml");
            // The saved model file holds one link type whose path is relative.
            File.WriteAllText(model, "<Model>\n  <Element Id=\"1\" Class=\"RevitLinkType\" Name=\"arch\" PathName=\"arch.xml\" />\n</Model>\n");
            try
            {
                List<LinkFile> links = LinkFile.GetLinkFiles(ModelPathUtils.ConvertUserVisiblePathToModelPath(model));
                // The relative path resolves against the current directory, and a model file that
                // does not exist yields an empty list.
                Assert.Equal(Path.GetFullPath("arch.xml"), links.Single().FileName);
                Assert.Empty(LinkFile.GetLinkFiles(ModelPathUtils.ConvertUserVisiblePathToModelPath(model + ".missing")));
            }
            finally
            {
                File.Delete(model);
            }
        }
    }
}
