/*
 * Tests the building-load tooling end to end on small in-memory models. Covered are exporting
 * filtered spaces to an XML load file, the space name and area filter, reading the load project
 * file in plain and zlib-compressed form, importing its results into space parameters with a text
 * note, the wall-insulation commands, time assignments and the stored room parameters. The model
 * builders supply fixed levels, walls and spaces with known element ids that the assertions look
 * up again. Private dialog handlers and fields are reached through the reflection helpers. Tests
 * that write shared data files or static lists undo their changes in finally blocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using CydaRio.WallModule;
using WelviVio.BIM;
using WelviVio.DataModel;
using WelviVio.HCLoad;
using WelviVio.HCLoad.Annotate;
using WelviVio.HCLoad.DataBinding;
using WelviVio.HCLoad.Export;
using WelviVio.HCLoad.Parameters;
using WelviVio.HCLoad.Utils;
using WelviVio.HCLoad.XmlData;
using WelviVio.LorlaRen;
using WelviVio.Revit;
using Xunit;
using Floor = Autodesk.Revit.DB.Floor;
using View = Autodesk.Revit.DB.View;
using Material = Autodesk.Revit.DB.Material;
using Result = Autodesk.Revit.UI.Result;
using TimeAssign = WelviVio.BIM.TimeAssign;
using TextBox = System.Windows.Forms.TextBox;

namespace WelviVio.Tests
{
    /// <summary>
    /// Parts 008, 009 and 027. The export, import, annotation, insulation and room parameter
    /// commands each show a modal window first, so their jobs are run as the window's OK runs them;
    /// ChangeThick shows its window modeless, so it is run from the command and its OK is pressed.
    /// </summary>
    public class LoadsTests
    {
        /// <summary>
        /// Invokes an instance method of any visibility by name, so a dialog's private load or
        /// click handler runs as the window would run it; if no method has that name, GetMethod
        /// returns null and the Invoke throws.
        /// </summary>
        private static object Call(object target, string method, params object[] args)
        {
            // The sender and event args of a handler are passed positionally in args; a name with
            // several overloads makes GetMethod throw an ambiguous-match error.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>
        /// Reads an instance field of any visibility, such as a designer-generated control, and
        /// casts it to T; a wrong name gives null from GetField and the GetValue call throws.
        /// </summary>
        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        private static Space AddSpace(Document doc, Level level, string name, double area, int id, params XYZ[] corners)
        {
            // The location point sits 2 ft inside the first corner, so it lies within the
            // rectangular boundary each caller passes.
            Space space = new Space { Name = name, Area = area, LevelId = level.Id, Boundary = corners, Height = 10, Location = new LocationPoint(corners[0] + new XYZ(2, 2, 0)) };
            space.Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_MEPSpaces);
            // The explicit id lets tests find the space again by a fixed number, as the corridor's
            // 80 is looked up in the import test.
            doc.AddElement(space, id);
            return space;
        }

        /// <summary>A wall from its base level to its top level, or, without one, of its unconnected height.</summary>
        private static Wall AddWall(Document doc, WallType type, Level bottom, Level top, XYZ start, XYZ end, double height = 0)
        {
            // The two-point location line is all the wall's geometry; its height comes from the
            // parameters added next.
            Wall wall = new Wall { TypeId = type.Id, LevelId = bottom.Id, Location = new LocationCurve(Line.CreateBound(start, end)) };
            wall.AddParameter("Base Constraint", StorageType.ElementId, bottom.Id, BuiltInParameter.WALL_BASE_CONSTRAINT);
            // With no top level the constraint is InvalidElementId, so only the unconnected height
            // below gives the wall its height.
            wall.AddParameter("Top Constraint", StorageType.ElementId, top?.Id ?? ElementId.InvalidElementId, BuiltInParameter.WALL_HEIGHT_TYPE);
            wall.AddParameter("Unconnected Height", StorageType.Double, height, BuiltInParameter.WALL_USER_HEIGHT_PARAM);
            wall.AddParameter("Base Offset", StorageType.Double, 0.0, BuiltInParameter.WALL_BASE_OFFSET);
            wall.AddParameter("Top Offset", StorageType.Double, 0.0, BuiltInParameter.WALL_TOP_OFFSET);
            return (Wall)doc.AddElement(wall);
        }

        /// <summary>
        /// An office (20 x 10 ft, 200 sq ft) on level 1 under a roof on level 2, its four walls (the
        /// south one runs on 20 ft east), a window in its south wall, and a corridor north of it
        /// behind the shared wall.
        /// </summary>
        private static Document OfficeModel(out Space office, out Wall south)
        {
            // Level 2 at elevation 10 ft makes each full-height wall 10 ft, which the export reads
            // as 3048 mm.
            Document doc = new Document();
            Level level1 = (Level)doc.AddElement(new Level { Name = "1F", Elevation = 0 });
            Level level2 = (Level)doc.AddElement(new Level { Name = "2F", Elevation = 10 });
            Phase phase = (Phase)doc.AddElement(new Phase { Name = "New Construction" });
            ViewPlan plan = new ViewPlan { Name = "1F", GenLevel = level1 };
            // The plan view carries a phase through VIEW_PHASE, and the view becomes the active
            // one that the import's note is placed in.
            plan.AddParameter("Phase", StorageType.ElementId, phase.Id, BuiltInParameter.VIEW_PHASE);
            doc.ActiveView = (View)doc.AddElement(plan);
            WallType type = (WallType)doc.AddElement(new WallType { Name = "外墙 240" });
            // The south wall runs 40 ft from the origin, past the office's 20 ft, so the meeting
            // room added in the export test shares it.
            south = AddWall(doc, type, level1, level2, new XYZ(0, 0, 0), new XYZ(40, 0, 0));
            AddWall(doc, type, level1, level2, new XYZ(20, 0, 0), new XYZ(20, 10, 0));
            AddWall(doc, type, level1, level2, new XYZ(0, 10, 0), new XYZ(20, 10, 0));
            AddWall(doc, type, level1, level2, new XYZ(0, 10, 0), new XYZ(0, 0, 0));
            doc.AddElement(new Floor { Name = "楼板", LevelId = level1.Id });
            doc.AddElement(new RoofBase { Name = "屋顶", LevelId = level2.Id });
            FamilySymbol windowType = (FamilySymbol)doc.AddElement(new FamilySymbol { Name = "C1518" });
            // The window is hosted by the south wall at x = 10, inside the office's 0–20 ft
            // stretch of that wall.
            doc.AddElement(new FamilyInstance { Name = "窗", TypeId = windowType.Id, HostId = south.Id, LevelId = level1.Id, Location = new LocationPoint(new XYZ(10, 0, 0)) });
            office = AddSpace(doc, level1, "Office 101", 200, 70, new XYZ(0, 0, 0), new XYZ(20, 0, 0), new XYZ(20, 10, 0), new XYZ(0, 10, 0));
            // The corridor spans 0–20 by 10–16 ft, 20 × 6 = 120 sq ft, and lies behind the shared
            // wall at y = 10.
            AddSpace(doc, level1, "Corridor", 120, 80, new XYZ(0, 10, 0), new XYZ(20, 10, 0), new XYZ(20, 16, 0), new XYZ(0, 16, 0));
            return doc;
        }

        private static HcSpaceDataFilter NameAndAreaFilter(Document doc, string name, StringFilterType nameType, double minAreaM2)
        {
            // FilterOptions is a bit mask with one bit per checker, so both the name rule and the
            // area rule apply.
            return new HcSpaceDataFilter
            {
                FilterOptions = (1 << (int)EnumFilterChecker.eName) | (1 << (int)EnumFilterChecker.eArea),
                NameFilterType = nameType,
                Name = name,
                AreaFilterType = RangeFilterType.eGreaterThan,
                AreaRange = new HcValueRange(HcUnit.AreaConverToAPI(doc, minAreaM2), 0, RangeFilterType.eGreaterThan)
            };
        }

        [Fact]
        public void Export_WritesTheFilteredSpacesWithTheirSurfacesAndOpenings()
        {
            Document doc = OfficeModel(out Space office, out Wall south);
            // A meeting room east of the office, on the same side of the south wall, with its own window.
            AddSpace(doc, (Level)doc.GetElement(office.LevelId), "Meeting 102", 200, 90, new XYZ(20, 0, 0), new XYZ(40, 0, 0), new XYZ(40, 10, 0), new XYZ(20, 10, 0));
            // This window is on the same south wall at x = 30, which is outside the office's part,
            // so the office surface keeps exactly one opening.
            doc.AddElement(new FamilyInstance { Name = "窗", TypeId = doc.AddElement(new FamilySymbol { Name = "C0915" }).Id, HostId = south.Id, Location = new LocationPoint(new XYZ(30, 0, 0)) });
            HcDataManager dataManager = new HcDataManager(doc);
            // "Office 101" contains "office" and "Meeting 102" does not, so exactly one space is
            // exported.
            dataManager.SetSpaceFilter(NameAndAreaFilter(doc, "office", StringFilterType.eInclude, 3));
            string file = Path.Combine(Path.GetTempPath(), "loads_export.hcXml");

            Assert.True(dataManager.Export(file));

            XmlDocument xml = new XmlDocument();
            xml.Load(file);
            XmlNodeList spaces = xml.SelectNodes("/hcXML/Space");
            Assert.Single(spaces);
            Assert.Equal("Office 101", spaces[0].SelectSingleNode("Name").InnerText);
            // 200 sq ft × 0.09290304 = 18.5806 m², written as 18.581.
            Assert.Equal("18.581", ((XmlElement)spaces[0]).GetAttribute("area"));
            // One storey is written for each of the model's two levels, 1F and 2F.
            Assert.Equal(2, xml.SelectNodes("/hcXML/BuildingStorey").Count);
            // Four walls, the floor and the roof give the six boundaries.
            Assert.Equal(6, spaces[0].SelectNodes("SpaceBoundary").Count);
            XmlElement southSurface = (XmlElement)xml.SelectSingleNode("/hcXML/Surface[@hostIdRef='" + south.Id + "']");
            Assert.Equal("ExteriorWall", southSurface.GetAttribute("surfaceType"));
            Assert.Equal("0", southSurface.GetAttribute("azimuth"));
            // The office's part of the south wall is 20 ft, which is 20 × 304.8 = 6096 mm, rather
            // than the wall's full 40 ft.
            Assert.Equal("6096", southSurface.GetAttribute("width"));
            Assert.Equal("3048", southSurface.GetAttribute("height"));
            Assert.Equal("C1518", ((XmlElement)southSurface.SelectSingleNode("Opening")).GetAttribute("openingType"));
            Assert.Single(southSurface.SelectNodes("Opening"));
            // The east wall has the meeting room behind it, the north wall the corridor.
            Assert.Equal(new[] { "ExteriorWall", "InteriorWall", "InteriorWall", "ExteriorWall", "Floor", "Roof" },
                xml.SelectNodes("/hcXML/Surface").Cast<XmlElement>().Select(s => s.GetAttribute("surfaceType")).OrderBy(s => s == "Floor" ? 1 : s == "Roof" ? 2 : 0).ToArray());

            // The south wall's base 300 mm above 1F and its top 500 mm below 2F: its height is between the two.
            using (Transaction transaction = new Transaction(doc, "offsets"))
            {
                transaction.Start();
                // Offsets are set in feet: 300 mm / 304.8 ≈ 0.984 ft.
                south.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).Set(300 / 304.8);
                south.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET).Set(-500 / 304.8);
                transaction.Commit();
            }
            // A new manager is built before exporting the changed model again, with the same
            // filter.
            dataManager = new HcDataManager(doc);
            dataManager.SetSpaceFilter(NameAndAreaFilter(doc, "office", StringFilterType.eInclude, 3));
            Assert.True(dataManager.Export(file));
            xml.Load(file);
            // 3048 − 300 − 500 = 2248 mm.
            Assert.Equal("2248", ((XmlElement)xml.SelectSingleNode("/hcXML/Surface[@hostIdRef='" + south.Id + "']")).GetAttribute("height"));

            // An office above, on 2F, with a south wall of its own, 2700 mm high and its top unconnected: its south
            // surface lies on that wall, not on 1F's below.
            Level level2 = doc.Elements.OfType<Level>().Single(l => l.Name == "2F");
            // The wall lies at z = 10 on 2F, with no top level, so its height is 2700 mm / 304.8 ≈
            // 8.86 ft from the unconnected-height parameter.
            Wall south2 = AddWall(doc, doc.Elements.OfType<WallType>().First(), level2, null, new XYZ(0, 0, 10), new XYZ(20, 0, 10), 2700 / 304.8);
            AddSpace(doc, level2, "Office 201", 200, 100, new XYZ(0, 0, 10), new XYZ(20, 0, 10), new XYZ(20, 10, 10), new XYZ(0, 10, 10));
            dataManager = new HcDataManager(doc);
            // Only "Office 201" contains "201", so the surfaces with azimuth 0 that are read below
            // belong to that space alone.
            dataManager.SetSpaceFilter(NameAndAreaFilter(doc, "201", StringFilterType.eInclude, 3));
            Assert.True(dataManager.Export(file));
            xml.Load(file);
            // Azimuth 0 is the south-facing side, as it is for the 1F south wall above; floors and
            // roofs are excluded from the selection.
            XmlElement[] south2Surfaces = xml.SelectNodes("/hcXML/Surface[@azimuth='0' and @surfaceType!='Floor' and @surfaceType!='Roof']").Cast<XmlElement>().ToArray();
            Assert.Equal(new[] { south2.Id.ToString() }, south2Surfaces.Select(s => s.GetAttribute("hostIdRef")).ToArray());
            Assert.Equal("2700", south2Surfaces[0].GetAttribute("height"));
        }

        [Fact]
        public void SpaceFilter_NameAndAreaRules()
        {
            Document doc = OfficeModel(out Space office, out Wall south);
            // The list holds the office and the corridor, the model's two spaces.
            List<Space> spaces = new FilteredElementCollector(doc).OfClass(typeof(Space)).Cast<Space>().ToList();

            // The exclude rule matches "OFFICE" against "Office 101", so the match ignores case
            // and only the corridor is kept.
            Assert.Equal(new[] { "Corridor" }, NameAndAreaFilter(doc, "OFFICE", StringFilterType.eExclude, 3).GetSpaces(spaces).Select(s => s.Name));
            // Neither name equals "office" exactly, so the equality rule keeps nothing.
            Assert.Empty(NameAndAreaFilter(doc, "office", StringFilterType.eEqual, 3).GetSpaces(spaces));
            // 15 m² is more than the corridor's 120 sq ft (11.1 m²) and less than the office's 18.6 m².
            Assert.Equal(new[] { "Office 101" }, NameAndAreaFilter(doc, "", StringFilterType.eInclude, 15).GetSpaces(spaces).Select(s => s.Name));
            // Without the option bits nothing is filtered.
            HcSpaceDataFilter none = NameAndAreaFilter(doc, "nothing", StringFilterType.eEqual, 1000);
            // With FilterOptions cleared, the "nothing" name and the 1000 m² minimum are ignored
            // and both spaces pass.
            none.FilterOptions = 0;
            Assert.Equal(2, none.GetSpaces(spaces).Count);

            // These range checks use the values 1 and 5: eLessThan accepts 0, and eInRange
            // includes its upper bound 5 but rejects 6.
            Assert.True(new HcValueRange(1, 5, RangeFilterType.eLessThan).InRange(0));
            Assert.False(new HcValueRange(1, 5, RangeFilterType.eInRange).InRange(6));
            Assert.True(new HcValueRange(1, 5, RangeFilterType.eInRange).InRange(5));
        }

        /// <summary>The project file zlib-compressed, as the load program saves it (.hclx).</summary>
        internal static string HclxFile()
        {
            // The plain project XML is copied to the output directory next to the test assembly.
            byte[] xml = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LoadProject.xml"));
            string file = Path.Combine(Path.GetTempPath(), "loads_project.hclx");
            using (FileStream target = File.Create(file))
            {
                // These two bytes are the zlib stream header, written before the raw deflate data.
                target.WriteByte(0x78);
                target.WriteByte(0x9C);
                // leaveOpen is true, so disposing the deflater flushes the compressed data without
                // closing the file, and the checksum can still be appended after it.
                using (DeflateStream deflater = new DeflateStream(target, CompressionMode.Compress, true))
                {
                    deflater.Write(xml, 0, xml.Length);
                }
                // This is the Adler-32 checksum of the uncompressed bytes, taken modulo 65521, the
                // largest prime below 65536.
                uint a = 1, b = 0;
                foreach (byte x in xml) { a = (a + x) % 65521; b = (b + a) % 65521; }
                uint adler = (b << 16) | a;
                // The checksum is written big-endian as the zlib trailer.
                target.Write(new[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
            }
            return file;
        }

        [Fact]
        public void Import_SetsTheSpaceParametersFromTheLoadFileAndAnnotatesTheSpace()
        {
            Document doc = OfficeModel(out Space office, out Wall south);
            UIApplication uiApp = TestHost.Open(doc);
            SpaceAttributeFile attributes = new SpaceAttributeFile();
            // The attributes are read from the shipped space-parameters file; only the in-memory
            // copy is changed below.
            attributes.Load(HcUtils.SpaceParametersFile);
            // Checking this attribute adds its line to the note, between the two load lines.
            attributes.Groups.SelectMany(g => g.Attributes).Single(a => a.CnName == "夏季设计温度").Cheked = true;
            DataBase db = new DataBase();

            // What the import window's update runs, in its order.
            Assert.True(HcUtils.LoadHclxFile(HclxFile(), ref db));
            // The shared parameters must be bound to spaces before the database values can be
            // written into them.
            Assert.True(SpaceSharedParameters.Binding(HcUtils.SharedParametersFile, uiApp));
            Assert.True(DatabaseBinding.Binding(uiApp, db, attributes));
            Assert.True(new SpaceAnnotate(uiApp, attributes).AnnotateAllSpace());

            // Cooling: 800 W sensible + 200 W latent at hour 14, the room's peak; heating 1200 + 300 W.
            Assert.Equal(1000 / 0.09290304, office.get_Parameter(new Guid("3239cf8a-9866-5a90-bb8b-6c2281cb10f1")).AsDouble(), 6);
            Assert.Equal(14, office.get_Parameter(new Guid("abbe5958-0161-582e-ab8a-c68fbbafc04f")).AsInteger());
            Assert.Equal(1500 / 0.09290304, office.get_Parameter(new Guid("f3f6144c-8980-5e13-93d1-cbd39bd8c76a")).AsDouble(), 6);
            // The summer design temperature of the room's parameters, 26 °C, in kelvin.
            Assert.Equal(299.15, office.get_Parameter(new Guid("46deebcc-de8d-595b-9d33-fc369ddaa77e")).AsDouble(), 9);
            // The binding leaves DataChanged false after a run that changes no construction.
            Assert.False(DatabaseBinding.DataChanged);
            // The space stores the id of its note in an integer parameter, and that id is used
            // here to fetch the note.
            TextNote note = (TextNote)doc.GetElement(new ElementId(office.get_Parameter(SpaceSharedParameters.AnnotateParamName).AsInteger()));
            Assert.Equal(doc.ActiveView.Id, note.OwnerViewId);
            // The note shows the loads in W and the temperature in °C, as the document's units give them.
            Assert.Equal("冷负荷:1000\n夏季设计温度:26\n热负荷:1500", note.Text);
        }

        [Fact]
        public void Import_FailsForAFileOfAnotherProject_AndRecordsChangedConstructions()
        {
            Document doc = OfficeModel(out Space office, out Wall south);
            Transaction transaction = new Transaction(doc, "delete");
            transaction.Start();
            // Deleting space 70 removes the office, whose element id matches the file room's
            // GuidString "70" (see XmlData_ReadsTheProjectFile).
            doc.Delete(office.Id);
            transaction.Commit();
            UIApplication uiApp = TestHost.Open(doc);
            SpaceAttributeFile attributes = new SpaceAttributeFile();
            attributes.Load(HcUtils.SpaceParametersFile);
            DataBase db = new DataBase();
            // The uncompressed XML is loaded directly here, without going through the .hclx path.
            Assert.True(db.LoadXMLFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LoadProject.xml")));
            SpaceSharedParameters.Binding(HcUtils.SharedParametersFile, uiApp);

            // No space of the document is the file's room: nothing is bound.
            Assert.False(SpaceBinding.Binding(uiApp, FirstRoom(db), attributes));

            // A construction changed in the calculation (SufferId > 0) goes to the change list.
            Space corridor = (Space)doc.GetElement(new ElementId(80));
            // The corridor's current construction is given the same name as the file's wall
            // template, and the name is later written to the change list.
            corridor.SpaceConstruction.CurrentConstruction = new Construction("240砖墙");
            Room room = FirstRoom(db);
            RoomLoad wallLoad = (RoomLoad)room.RoomLoadCollect.Values.Cast<object>().First();
            // The wall load of the file's first room is used as the changed construction.
            wallLoad.WhTempl.SufferId = 1;
            // CheckChange matches the room against the corridor, 80, and records the changed
            // construction for it.
            Assert.True(SpaceBinding.CheckChange(corridor, room));
            string changes = Path.Combine(Path.GetTempPath(), "loads_Changes.xml");
            // The recorded changes are written out, keyed by space id, with one Surface element
            // for each changed construction.
            Assert.True(DatabaseBinding.SaveConstructionChanges(changes));
            XmlDocument xml = new XmlDocument();
            xml.Load(changes);
            XmlElement surface = (XmlElement)xml.SelectSingleNode("/WelviVio.HCLoad.Changes/Space[@id='80']/Surface");
            // The surface id comes from the SufferId set to 1 above.
            Assert.Equal("Surface-1", surface.GetAttribute("id"));
            Assert.Equal("240砖墙", surface.GetAttribute("constructionName"));
        }

        /// <summary>
        /// Takes the first building, then its first floor, then that floor's first room, each from
        /// a keyed collection, so the cast order follows the collection's value order. Any empty
        /// level makes First throw.
        /// </summary>
        private static Room FirstRoom(DataBase db)
        {
            Building building = (Building)db.Project.BuildingCollect.Values.Cast<object>().First();
            HCLoad.XmlData.Floor floor = (HCLoad.XmlData.Floor)building.FloorCollect.Values.Cast<object>().First();
            return (Room)floor.RoomCollect.Values.Cast<object>().First();
        }

        [Fact]
        public void XmlData_ReadsTheProjectFile()
        {
            DataBase db = new DataBase();
            Assert.True(db.LoadXMLFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LoadProject.xml")));

            Assert.Equal("测试项目", db.Project.Name);
            Assert.Equal("北京", db.Project.WeatherData.City);
            Room room = FirstRoom(db);
            // The room id is the element id as text, and it matches the office's 70 in
            // OfficeModel.
            Assert.Equal("70", room.GuidString);
            Assert.Equal(18.58, room.RoomArea);
            RoomResult result = new RoomResult(room);
            // Hour 14 is the peak of the hourly cooling loads, and that hour's value is 1000.
            Assert.Equal(14, result.MaxValueTime);
            Assert.Equal(1000, result.CoolingLoad[14]);
            Assert.Equal(1500, result.HeatingLoad);
            RoomLoad wallLoad = (RoomLoad)room.RoomLoadCollect.Values.Cast<object>().First();
            Assert.Equal(HcObjectType.LO_OutWall, wallLoad.LoadType);
            Assert.Equal("240砖墙", wallLoad.WhTempl.Name);
            // A path that does not exist makes LoadXMLFile return false rather than throw.
            Assert.False(new DataBase().LoadXMLFile(Path.Combine(Path.GetTempPath(), "loads_missing.hcc")));
        }

        [Fact]
        public void SpaceAttributeFile_KeepsTheAnnotationChoices()
        {
            string file = Path.Combine(Path.GetTempPath(), "loads_space_parameters.xml");
            // The shipped file is copied to the temp folder first, since Save writes the choices
            // back to the file that was loaded.
            File.Copy(HcUtils.SpaceParametersFile, file, true);
            SpaceAttributeFile attributes = new SpaceAttributeFile();
            attributes.Load(file);
            Assert.True(attributes.IsAnyItemChecked());
            foreach (SpaceAttribute attribute in attributes.Groups.SelectMany(g => g.Attributes)) attribute.Cheked = false;
            // This is the second attribute of the second group; the reload below finds it by name
            // and by its result id.
            attributes.Groups[1].Attributes[1].Cheked = true;
            attributes.Save();

            SpaceAttributeFile again = new SpaceAttributeFile();
            again.Load(file);
            Assert.Equal(new[] { "热负荷指标" }, again.Groups.SelectMany(g => g.Attributes).Where(a => a.Cheked).Select(a => a.Name));
            // The Save keeps all seven attributes across the groups, not only the checked one.
            Assert.Equal(7, again.Groups.Sum(g => g.Attributes.Count));
            Assert.Equal((int)HcResult.HeatingTotalLoadDensity, again.Groups[1].Attributes[1].PropId);
        }

        [Fact]
        public void Units_AndNumberText()
        {
            Document doc = new Document();
            // 10 ft × 304.8 = 3048 mm.
            Assert.Equal(3048, doc.LengthConverFromAPI(10), 6);
            // One square metre is 1 / 0.09290304 ≈ 10.764 sq ft.
            Assert.Equal(1 / 0.09290304, HcUnit.AreaConverToAPI(doc, 1), 9);
            // 20 °C + 273.15 = 293.15 K.
            Assert.Equal(293.15, HcUnit.CovertToAPI(20, DisplayUnitType.DUT_CELSIUS), 9);
            Assert.Equal(12, "12".ToDouble());
            // The test expects decimal text to convert to 0 with this extension.
            Assert.Equal(0, "12.5".ToDouble());
            // AngleTo gives the unsigned angle between the two vectors, a quarter turn here.
            Assert.Equal(Math.PI / 2, new UV(0, 1).AngleTo(new UV(-1, 0)), 9);
        }

        private static Document WallTypesModel(out WallType outer, out Wall wall)
        {
            Document doc = new Document();
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "Plan" });
            // The 240 mm width is set in feet, and ChangeThick later adds the insulation to it.
            outer = (WallType)doc.AddElement(new WallType { Name = "外墙 240", Width = 240 / 304.8 });
            Category walls = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls);
            wall = (Wall)doc.AddElement(new Wall { TypeId = outer.Id, Category = walls, Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(10, 0, 0))) });
            // A second wall of the same type is added so that the command's selection of the
            // type's walls holds two elements.
            doc.AddElement(new Wall { TypeId = outer.Id, Category = walls, Location = new LocationCurve(Line.CreateBound(new XYZ(0, 5, 0), new XYZ(10, 5, 0))) });
            // This is the document's only material, so the insulation layer made by
            // SetWallLayerThick can only use it.
            doc.AddElement(new Material { Name = "聚苯板保温" });
            return doc;
        }

        private static double Insulation(WallType type)
        {
            // Adds the widths of all insulation layers and converts feet to mm, so a type without
            // such layers gives 0.
            return type.GetCompoundStructure().GetLayers().Where(l => l.Function == MaterialFunctionAssignment.Insulation).Sum(l => l.Width) * 304.8;
        }

        [Fact]
        public void ChangeThick_SetsTheInsulationOfThePickedWallsTypeAndSelectsItsWalls()
        {
            Document doc = WallTypesModel(out WallType outer, out Wall wall);

            // The picked wall id is passed to the command, and the command then leaves its dialog
            // open as a modeless form.
            Assert.Equal(Result.Succeeded, TestHost.Run(new ChangeThick(), doc, out string message, wall.Id));

            // The dialog is found among the open forms; Single fails if the command opened none or
            // more than one.
            DlgChangeWallThick dialog = Application.OpenForms.OfType<DlgChangeWallThick>().Single();
            try
            {
                Field<NumericUpDown>(dialog, "tbNewThick").Value = 60;
                Call(dialog, "btnOK_Click", null, EventArgs.Empty);
                // The OK handler sets the dialog result to Retry.
                Assert.Equal(DialogResult.Retry, dialog.DialogResult);
                Assert.Equal(60, Insulation(outer), 6);
                // The type's total width grows by the 60 mm layer: (240 + 60) / 304.8 ft.
                Assert.Equal((240 + 60) / 304.8, outer.Width, 9);
                Assert.Equal("60", WallInfoOperate.GetWallThickValue());
                ExternalCommandData data = Field<ExternalCommandData>(dialog, "m_cmdData");
                // Both walls of the type are selected, not just the one that was picked.
                Assert.Equal(2, data.Application.ActiveUIDocument.Selection.Elements.Size);
            }
            finally
            {
                // The modeless dialog is closed even when an assertion fails, so it is not left in
                // OpenForms for later tests.
                dialog.Close();
            }
        }

        [Fact]
        public void InsulationLayer_ThicknessRuleAndSetting()
        {
            // Thermal conductivity 0.04, K 1.5 against 0.6: 0.04 × 0.9 / 0.9 m = 40 mm.
            Assert.Equal(40, FrmSetInsulationLayer.GetLayerThick(1.5, 0.6, 0.04));
            // When the K value is already below the standard, 0.5 < 0.6, no layer is needed and
            // the result is 0.
            Assert.Equal(0, FrmSetInsulationLayer.GetLayerThick(0.5, 0.6, 0.04));
            // 0.04 × 0.01 / (0.61 × 0.6) m ≈ 1.1 mm, which is raised to the 5 mm minimum.
            Assert.Equal(5, FrmSetInsulationLayer.GetLayerThick(0.61, 0.6, 0.04));

            // The window's row for the outer wall type (its K the default 1.1), with the insulation
            // conductivity that ships in WallHeatRatio.xml; then what its "设置厚度" runs for the row.
            Document doc = WallTypesModel(out WallType outer, out Wall wall);
            // The Function parameter on the wall type is set to 1 so that the form's load lists
            // this type as a row.
            outer.AddParameter("Function", StorageType.Integer, 1, BuiltInParameter.FUNCTION_PARAM);
            string ratios = Path.Combine(WelviVio.LIB.Product.DataLocation, "WallHeatRatio.xml");
            // The form's load can write WallHeatRatio.xml, so its bytes are kept and written back
            // in the finally block, and later tests see the shipped content.
            byte[] kept = File.ReadAllBytes(ratios);
            HeatRatio row;
            try
            {
                FrmSetInsulationLayer form = new FrmSetInsulationLayer(TestHost.Open(doc).ActiveUIDocument);
                Call(form, "FrmSetInsulationLayer_Load", null, EventArgs.Empty);
                // Exactly one wall type needs insulation, so the list holds a single row.
                row = Field<IList<HeatRatio>>(form, "listNeedHR").Single();
            }
            finally
            {
                File.WriteAllBytes(ratios, kept);
            }
            // 0.04 × (1.1 − 0.55) / (0.55 × 1.1) m = 36 mm (without the conductivity, the 5 mm minimum).
            Assert.Equal(0.55, row.StandardValue, 6);
            // 0.04 × 0.55 / 0.605 = 0.0364 m, which gives 36 mm.
            Assert.Equal(36, row.LayerThick);
            Transaction transaction = new Transaction(doc, "设置保温层厚度");
            transaction.Start();
            HYRevitTools.SetWallLayerThick(outer, row.LayerThick, HYRevitTools.GetAllMaterial(doc));
            transaction.Commit();
            // The insulation layer comes first in the compound structure.
            CompoundStructureLayer layer = outer.GetCompoundStructure().GetLayers()[0];
            Assert.Equal(MaterialFunctionAssignment.Insulation, layer.Function);
            Assert.Equal("聚苯板保温", doc.GetElement(layer.MaterialId).Name);
            Assert.Equal(row.LayerThick, Insulation(outer), 6);
            transaction.Start();
            // Setting the thickness a second time changes the existing insulation layer instead of
            // adding one, so there are still two layers.
            HYRevitTools.SetWallLayerThick(outer, 50, HYRevitTools.GetAllMaterial(doc));
            transaction.Commit();
            Assert.Equal(50, Insulation(outer), 6);
            Assert.Equal(2, outer.GetCompoundStructure().LayerCount);
        }

        [Fact]
        public void RoomParameterWindow_ScrollsToItsLastScheduleButton()
        {
            using (FrmShowInfo form = new FrmShowInfo())
            {
                form.Show();
                UCSpaceParameter panel = Field<UCSpaceParameter>(form, "ucSpaceParameter1");
                panel.ScrollControlIntoView(panel.btnDianReSBSJB);
                Assert.True(panel.ClientRectangle.Contains(panel.btnDianReSBSJB.Bounds));
            }
        }

        [Fact]
        public void TimeAssigns_AddModifyRenameAndSave()
        {
            // The manager's list is static, and the add, modify and rename dialogs all work on it.
            FrmTimeAssignManage.listTimeAssign = SpaceParameterOperate.GetAllTimeInfo();
            TimeAssign template = FrmTimeAssignManage.listTimeAssign.First(t => t.TsName == "照明_默认");

            // Add (FrmAddTimeName's OK): a copy of the template under a new name.
            FrmAddTimeName add = new FrmAddTimeName(template.TsFileName);
            Call(add, "FrmAddTimeName_Load", null, EventArgs.Empty);
            Field<TextBox>(add, "txtTimeName").Text = "测试";
            Call(add, "btnSure_Click", null, EventArgs.Empty);
            Assert.Equal(DialogResult.Yes, add.DialogResult);
            Assert.Equal("照明_测试", add.tAssign.TsName);
            Assert.Equal("添加", add.tAssign.Operation);
            // The new entry is added to the shared list before the modify dialog searches that
            // list by name.
            FrmTimeAssignManage.listTimeAssign.Add(add.tAssign);

            // Modify (FrmModifyTimeAssign's OK): the hours typed in.
            FrmModifyTimeAssign modify = new FrmModifyTimeAssign("照明_测试", FrmTimeAssignManage.listTimeAssign);
            Call(modify, "FrmModifyTimeAssign_Load", null, EventArgs.Empty);
            // The modify dialog changes the entry in the shared list, which is the same object as
            // add.tAssign, so T20 on that object is checked.
            Field<UCTimeAssign>(modify, "ucTimeAssign1").txt20.Text = "0.5";
            Call(modify, "btnSure_Click", null, EventArgs.Empty);
            Assert.Equal(0.5, add.tAssign.T20);

            // Rename (FrmModifyTimeName's OK), then save as the manager's OK does.
            FrmModifyTimeName rename = new FrmModifyTimeName(add.tAssign.TsFileName);
            Field<TextBox>(rename, "txtName").Text = "夜间";
            Call(rename, "btnSure_Click", null, EventArgs.Empty);
            Assert.Equal("照明_夜间", add.tAssign.TsName);
            // Only this call writes to disk; the dialogs change the objects in memory.
            Assert.True(TimeXMLOperate.AddInfo("时间指派", add.tAssign));
            try
            {
                TimeAssign saved = SpaceParameterOperate.GetAllTimeInfo().Single(t => t.TsName == "照明_夜间");
                Assert.Equal(0.5, saved.T20);
                // Values that were not edited, such as T10, are the template's values.
                Assert.Equal(template.T10, saved.T10);
            }
            finally
            {
                // The saved entry is removed by its type, so the stored time assignments are as
                // they were before the test.
                TimeXMLOperate.DeleteXMLByTimeAssignType(add.tAssign.TsType);
            }
        }

        [Fact]
        public void RoomParameters_AddUpdateAndDelete()
        {
            IList<SpaceParameterInfo> rooms = SpaceParameterOperate.GetAllSpaceInfo();
            SpaceParameterInfo office = rooms.Single(r => r.RoomName == "办公室");
            Assert.Equal("办公建筑", office.RoomTypeName);
            // Parameter values are stored and compared as strings.
            Assert.Equal("20", office.Param.Single(p => p.Key == "冬季空调设计温度").Value);

            SpaceParameterInfo added = new SpaceParameterInfo { RoomId = 9001, RoomName = "资料室", RoomTypeId = office.RoomTypeId, RoomTypeName = office.RoomTypeName };
            // Each parameter is copied as a new object, so changing the copy leaves the office's
            // values unchanged.
            foreach (SpacePara p in office.Param) added.Param.Add(new SpacePara { Key = p.Key, Value = p.Value });
            Assert.True(SpaceParameterOperate.AddSpaceParameterInfo(added));
            try
            {
                added.Param.Single(p => p.Key == "人员密度").Value = "20";
                Assert.True(SpaceParameterOperate.UpdateSpaceParameterInfo(added));
                SpaceParameterInfo read = SpaceParameterOperate.GetAllSpaceInfo().Single(r => r.RoomId == 9001);
                Assert.Equal("资料室", read.RoomName);
                Assert.Equal("20", read.Param.Single(p => p.Key == "人员密度").Value);
                // The update keeps every copied parameter.
                Assert.Equal(office.Param.Count, read.Param.Count);
            }
            finally
            {
                // The finally block removes room 9001 even when an assertion fails, so the stored
                // rooms are restored.
                Assert.True(SpaceParameterOperate.DeleteSpaceParameterByRoomUse(9001));
            }
            // Deleting a room that no longer exists returns false.
            Assert.False(SpaceParameterOperate.DeleteSpaceParameterByRoomUse(9001));
            // A room with type id 99 and no parameters is refused by the add.
            Assert.False(SpaceParameterOperate.AddSpaceParameterInfo(new SpaceParameterInfo { RoomId = 9002, RoomTypeId = 99, RoomName = "x" }));
        }
    }
}
