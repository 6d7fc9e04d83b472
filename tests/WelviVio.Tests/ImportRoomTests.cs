/*
 * Tests of the structure-import, room and floor-elevation commands, run against a document built
 * by the Plan helper. Commands with an Execute entry go through TestHost.Run. The importer is
 * internal to the plug-in, so it is created and driven by reflection in the order its option
 * dialog would use: read data from an XML file or the database service, set options, list levels,
 * import, then erase the replaced elements inside one transaction. Dialog-backed features are
 * tested by invoking their private load or worker methods directly. Tests that use the database
 * service delete its file first, so each starts from an empty store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using CydaRio.ImportStructureProject;
using CydaRio.ImportStructureProject.ImportObjects;
using CydaRio.RoomRoofModule;
using DBService;
using WelviVio.LIB;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 011, importing a structure project and rooms. Commands run from their ribbon class on a
    /// stand-in plan; dialogs from what their OK runs.
    /// </summary>
    public class ImportRoomTests
    {
        /// <summary>
        /// Builds the minimal document the commands expect: one level named 1F, a floor plan on
        /// that level set as the active view, and a phase. Helpers such as AddWall read
        /// doc.ActiveView.GenLevel, so the view must be set before they are called.
        /// </summary>
        private static Document Plan()
        {
            Document doc = new Document();
            Level level = (Level)doc.AddElement(new Level { Name = "1F" });
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "1F", GenLevel = level, SketchPlane = new SketchPlane() });
            doc.AddElement(new Phase { Name = "新构造" });
            return doc;
        }

        /// <summary>
        /// Adds a straight wall at z = 0 from (x0, y0) to (x1, y1) in feet. It sits on the active
        /// plan's level and in the Walls category, so level-filtered searches find it.
        /// </summary>
        private static Wall AddWall(Document doc, double x0, double y0, double x1, double y1)
        {
            return (Wall)doc.AddElement(new Wall { LevelId = doc.ActiveView.GenLevel.Id, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls), Location = new LocationCurve(Line.CreateBound(new XYZ(x0, y0, 0), new XYZ(x1, y1, 0))) });
        }

        [Fact]
        public void CmdNewRooms_PlacesANumberedRoomInEachClosedRegionOfThePlanLevel()
        {
            Document doc = Plan();
            // Seven walls outline two regions that share the wall from (10,0) to (10,10): a 10 x
            // 10 square on the left and a 15 x 10 rectangle to its right, giving areas of 100 and
            // 150 square feet.
            AddWall(doc, 0, 0, 10, 0);
            AddWall(doc, 10, 0, 10, 10);
            AddWall(doc, 10, 10, 0, 10);
            AddWall(doc, 0, 10, 0, 0);
            AddWall(doc, 10, 0, 25, 0);
            AddWall(doc, 25, 0, 25, 10);
            AddWall(doc, 25, 10, 10, 10);

            Result result = TestHost.Run(new CmdNewRooms(), doc, out string message);

            Assert.Equal(Result.Succeeded, result);
            Room[] rooms = doc.Elements.OfType<Room>().OrderBy(r => r.Number).ToArray();
            // The command numbers rooms from 101 upward and names each "Room " plus its number;
            // sorting by number fixes the order being compared.
            Assert.Equal(new[] { "101", "102" }, rooms.Select(r => r.Number));
            Assert.Equal(new[] { "Room 101", "Room 102" }, rooms.Select(r => r.Name));
            // Areas are sorted on their own because the test does not fix which region receives
            // which number.
            Assert.Equal(new[] { 100.0, 150.0 }, rooms.Select(r => r.Area).OrderBy(a => a));
        }

        /// <summary>
        /// Each call creates its own floor type, so layers set here never leak into another floor.
        /// The compound structure is applied inside a transaction. The offset (in feet) and the
        /// Comments and Mark parameters are added because the elevation commands read the offset
        /// and write their results into Comments and Mark.
        /// </summary>
        private static Floor AddFloor(Document doc, Level level, double offsetFeet, params CompoundStructureLayer[] layers)
        {
            FloorType type = (FloorType)doc.AddElement(new FloorType { Name = "楼板" });
            CompoundStructure structure = new CompoundStructure();
            structure.SetLayers(layers);
            using (Transaction t = new Transaction(doc, "type"))
            {
                t.Start();
                type.SetCompoundStructure(structure);
                t.Commit();
            }
            Floor floor = (Floor)doc.AddElement(new Floor { LevelId = level.Id, TypeId = type.Id });
            floor.AddParameter("Height Offset From Level", StorageType.Double, offsetFeet, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
            floor.AddParameter("Comments", StorageType.String, "", BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
            floor.AddParameter("Mark", StorageType.String, "", BuiltInParameter.ALL_MODEL_MARK);
            return floor;
        }

        [Fact]
        public void CmdUpdataFloorStruElv_WritesEachFloorsStructureAndFinishedElevations()
        {
            Document doc = Plan();
            // 3000 mm is converted to feet by dividing by 304.8, the millimetres in a foot; every
            // length below uses the same conversion.
            Level upper = (Level)doc.AddElement(new Level { Name = "2F", Elevation = 3000 / 304.8 });
            // 30 mm finish above 120 mm structure, raised 100 mm: structure top at 3000 + 100 - 30,
            // finished top at 3000 + 100.
            Floor floor = AddFloor(doc, upper, 100 / 304.8,
                new CompoundStructureLayer(30 / 304.8, MaterialFunctionAssignment.Finish1, ElementId.InvalidElementId),
                new CompoundStructureLayer(120 / 304.8, MaterialFunctionAssignment.Structure, ElementId.InvalidElementId));
            // A floor with no layers, at offset 0 on the 1F level, whose elevations both come out
            // as 0.
            Floor bare = AddFloor(doc, doc.ActiveView.GenLevel, 0);

            Result result = TestHost.Run(new CmdUpdataFloorStruElv(), doc, out string message);

            Assert.Equal(Result.Succeeded, result);
            // The structure elevation in millimetres goes to Comments in parentheses; the finished
            // elevation goes to Mark, padded with spaces.
            Assert.Equal("(3070)", floor.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString());
            Assert.Equal(" 3100 ", floor.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString());
            Assert.Equal("(0)", bare.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString());
        }

        // ---- the structure import ----

        private static object Call(object target, string method, params object[] args)
        {
            // Finds a private instance method by name and calls it; GetMethod returns null for a
            // wrong name, so a typo surfaces as a NullReferenceException. Exceptions thrown inside
            // the method come back wrapped in TargetInvocationException. Ref or out arguments are
            // written back into args, which is how callers read returned messages.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>The importer (internal to the plug-in) the import commands make for the document.</summary>
        private static object NewImporter(Document doc)
        {
            // The true argument makes GetType throw, rather than return null, if the importer
            // class is not in the plug-in assembly.
            Type importer = typeof(StructureImport).Assembly.GetType("CydaRio.ImportStructureProject.Importer", true);
            return Activator.CreateInstance(importer, new ExternalCommandData(TestHost.Open(doc)));
        }

        /// <summary>What the import runs once its option dialog has chosen walls and the default wall type.</summary>
        private static void RunImport(object importer, Document doc, ElementId defaultWallTypeId)
        {
            // Option values are written straight into the private field the dialog would fill:
            // walls only (ICS_WALL), with defaultWallTypeId used for imported walls that replace
            // no existing element; the other options are null.
            importer.GetType().GetField("m_ImportOption", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(importer, new ImportOptions(ImportComponentStyleOption.ICS_WALL, null, null, null, defaultWallTypeId, null));
            // Levels are listed before ImportData, the order the import itself follows.
            Call(importer, "GetLevelList");
            // A one-element array, so Invoke can write the method's message argument back into it.
            object[] args = { "" };
            using (Transaction t = new Transaction(doc, "import"))
            {
                t.Start();
                Assert.Equal(Result.Succeeded, Call(importer, "ImportData", args));
                // Old elements are erased after ImportData and inside the same transaction, so
                // replaced walls disappear in the same commit that creates their successors.
                Call(importer, "EreaseOldElements");
                t.Commit();
            }
        }

        private static Document WallPlan(out Wall oldWall)
        {
            Document doc = Plan();
            // A 200 mm wall type, with its width given in feet; WallPlan returns a document
            // holding one 20-foot wall of this type along the x axis.
            WallType type = (WallType)doc.AddElement(new WallType { Name = "常规 - 200mm", Width = 200 / 304.8 });
            oldWall = AddWall(doc, 0, 0, 20, 0);
            oldWall.TypeId = type.Id;
            return doc;
        }

        [Fact]
        public void StructureImport_FromXmlFile_ReplacesTheOldWallByTheStructureWallOfItsThickness()
        {
            Document doc = WallPlan(out Wall oldWall);
            string file = Path.Combine(Path.GetTempPath(), "importroom_structure.xml");
            // The XML holds zero beams, columns and slabs and one shear wall whose Rac_ID is the
            // old wall's id. Points are in millimetres, so the 6000 mm end becomes 6000 / 304.8
            // feet, and the 300 mm thickness leads to a wall type named HY_300.00mm.
            File.WriteAllText(file, "<TSZStructData><梁信息><梁数量>0</梁数量></梁信息><结构柱信息><结构柱数量>0</结构柱数量></结构柱信息>"
                + "<剪力墙信息><剪力墙数量>1</剪力墙数量><墙><Rac_ID>" + oldWall.Id.IntegerValue + "</Rac_ID><起点>0,0,0</起点><终点>6000,0,0</终点><凸度>0</凸度><墙高>3000</墙高><墙厚>300</墙厚></墙></剪力墙信息>"
                + "<板信息><板数量>0</板数量></板信息></TSZStructData>");
            object importer = NewImporter(doc);
            string message = "";
            // args[1] receives the reader's message.
            object[] args = { file, message };
            Assert.True((bool)Call(importer, "ReadStructureInfo", args));

            RunImport(importer, doc, null);

            // The wall named by Rac_ID is deleted and replaced, leaving exactly one wall.
            Assert.Null(doc.GetElement(oldWall.Id));
            Wall wall = doc.Elements.OfType<Wall>().Single();
            Assert.Equal("HY_300.00mm", wall.WallType.Name);
            Line line = (Line)((LocationCurve)wall.Location).Curve;
            Assert.Equal(6000 / 304.8, line.get_EndPoint(1).X, 6);
        }

        [Fact]
        public void StructureImport_AWallWithNoOldElementIsBuiltOfTheDefaultTypeBesideTheOldWall()
        {
            Document doc = WallPlan(out Wall oldWall);
            string file = Path.Combine(Path.GetTempPath(), "importroom_new_wall.xml");
            // An empty Rac_ID ties the wall to no element, so it is built from the default type
            // passed to RunImport and the old wall stays.
            File.WriteAllText(file, "<TSZStructData><梁信息><梁数量>0</梁数量></梁信息><结构柱信息><结构柱数量>0</结构柱数量></结构柱信息>"
                + "<剪力墙信息><剪力墙数量>1</剪力墙数量><墙><Rac_ID></Rac_ID><起点>0,3000,0</起点><终点>6000,3000,0</终点><凸度>0</凸度><墙高>3000</墙高><墙厚>200</墙厚></墙></剪力墙信息>"
                + "<板信息><板数量>0</板数量></板信息></TSZStructData>");
            object importer = NewImporter(doc);
            object[] args = { file, "" };
            Assert.True((bool)Call(importer, "ReadStructureInfo", args));

            RunImport(importer, doc, oldWall.WallType.Id);

            Assert.NotNull(doc.GetElement(oldWall.Id));
            Wall wall = doc.Elements.OfType<Wall>().Single(w => w.Id != oldWall.Id);
            Assert.Equal("常规 - 200mm", wall.WallType.Name);
            // A start-point y of 3000 mm (3000 / 304.8 feet) shows the new wall is placed beside
            // the old one, not over it.
            Assert.Equal(3000 / 304.8, ((Line)((LocationCurve)wall.Location).Curve).get_EndPoint(0).Y, 6);
        }

        [Fact]
        public void StructureImport_WallsOfOneNewTotalButOtherStructuresEachGetATypeOfTheirStructure()
        {
            Document doc = Plan();
            // Builds a wall type of one finish layer over one structure layer, thicknesses in
            // millimetres, applied in its own transaction.
            Func<string, double, double, WallType> layered = (name, finish, structure) =>
            {
                WallType type = (WallType)doc.AddElement(new WallType { Name = name });
                CompoundStructure layers = new CompoundStructure();
                layers.SetLayers(new[] { new CompoundStructureLayer(finish / 304.8, MaterialFunctionAssignment.Finish1, ElementId.InvalidElementId), new CompoundStructureLayer(structure / 304.8, MaterialFunctionAssignment.Structure, ElementId.InvalidElementId) });
                using (Transaction t = new Transaction(doc, "type"))
                {
                    t.Start();
                    type.SetCompoundStructure(layers);
                    t.Commit();
                }
                return type;
            };
            Wall first = AddWall(doc, 0, 0, 20, 0), second = AddWall(doc, 0, 10, 20, 10);
            first.TypeId = layered("甲", 50, 200).Id;
            second.TypeId = layered("乙", 100, 100).Id;
            // 50 + 250 and 100 + 200: both new types are 300 mm thick.
            string file = Path.Combine(Path.GetTempPath(), "importroom_two_walls.xml");
            File.WriteAllText(file, "<TSZStructData><梁信息><梁数量>0</梁数量></梁信息><结构柱信息><结构柱数量>0</结构柱数量></结构柱信息>"
                + "<剪力墙信息><剪力墙数量>2</剪力墙数量><墙><Rac_ID>" + first.Id.IntegerValue + "</Rac_ID><起点>0,0,0</起点><终点>6000,0,0</终点><凸度>0</凸度><墙高>3000</墙高><墙厚>250</墙厚></墙>"
                + "<墙><Rac_ID>" + second.Id.IntegerValue + "</Rac_ID><起点>0,3000,0</起点><终点>6000,3000,0</终点><凸度>0</凸度><墙高>3000</墙高><墙厚>200</墙厚></墙></剪力墙信息>"
                + "<板信息><板数量>0</板数量></板信息></TSZStructData>");
            object importer = NewImporter(doc);
            object[] args = { file, "" };
            Assert.True((bool)Call(importer, "ReadStructureInfo", args));

            RunImport(importer, doc, null);

            Wall[] walls = doc.Elements.OfType<Wall>().OrderBy(w => ((LocationCurve)w.Location).Curve.get_EndPoint(0).Y).ToArray();
            // Both totals are 300 mm, but the structure layers are 250 mm and 200 mm, so two
            // distinct types result. Values are rounded to six places to absorb the
            // millimetre-to-foot round trip.
            Assert.Equal(new[] { 300.0, 300.0 }, walls.Select(w => Math.Round(w.WallType.Width * 304.8, 6)));
            Assert.Equal(new[] { 250.0, 200.0 }, walls.Select(w => Math.Round(w.WallType.GetCompoundStructure().GetLayers().Single(l => l.Function == MaterialFunctionAssignment.Structure).Width * 304.8, 6)));
            // The first wall's type takes the plain HY_300.00mm name; the test checks no name for
            // the second.
            Assert.Equal("HY_300.00mm", walls[0].WallType.Name);
        }

        [Fact]
        public void StructureXml_OfAnotherFormat_IsRefusedWithItsReason()
        {
            string file = Path.Combine(Path.GetTempPath(), "importroom_other.xml");
            // Well-formed XML with an unexpected root element is refused with the format message.
            File.WriteAllText(file, "<Other/>");
            string message = "";
            object importer = NewImporter(Plan());
            object[] args = { file, message };
            Assert.False((bool)Call(importer, "ReadStructureInfo", args));
            Assert.Equal("结构输出文件格式不符！", args[1]);
            // A .txt path that was never written is refused with a different message.
            args = new object[] { "structure.txt", "" };
            Assert.False((bool)Call(importer, "ReadStructureInfo", args));
            Assert.Equal("不是合法的结构输出文件！", args[1]);
        }

        [Fact]
        public void ImportFromXMLFileCommand_NamesNoFileAndFailsLeavingTheModel()
        {
            Document doc = WallPlan(out Wall oldWall);
            // Gives the model a path so the command can take its folder from it.
            doc.PathName = "/models/tower.rvt";

            Result result = TestHost.Run(new ImportFromXMLFileCommand(), doc, out string message);

            // The model's folder is taken from its path; then the empty name fails to be read.
            Assert.Equal(Result.Failed, result);
            // Only the start of the failure message is checked; the model still holds the old
            // wall, so nothing was imported.
            Assert.StartsWith("StartIndex", message);
            Assert.NotNull(doc.GetElement(oldWall.Id));
        }

        [Fact]
        public void ImportCommand_FromTheDatabase_ReadsTheProjectsWallsAndReplacesTheOldOnes()
        {
            // Removes the service's database file so the test starts with no projects and no
            // structure rows.
            File.Delete(Path.Combine(Product.DataLocation, "bimdbservice.db"));
            Document doc = WallPlan(out Wall oldWall);
            doc.PathName = Path.Combine(Path.GetTempPath(), "importroom_arch.rvt");

            // No project of the service holds this model: the command says so.
            Assert.Equal(Result.Failed, TestHost.Run(new ImportCommand(), doc, out string message));
            Assert.Equal("未找到当前工程的结构数据。", message);

            SqlServerDb db = SqlServerDb.Default;
            // The project is registered under doc.PathName, which is how GetProjectByCurrentDoc
            // finds it again.
            new DbProject("Tower", "", doc.PathName, "", "").AddToDb(db);
            int projectId = DbProject.GetProjectByCurrentDoc(doc).Id;
            // Database rows are in feet, unlike the XML's millimetres. The end X of 5.0 and
            // thickness of 250 / 304.8 come back as an end X of 5.0 feet and a type named
            // HY_250.00mm.
            db.ExecuteCommand("INSERT INTO tbStruWall (ProjectId,RacId,StartX,StartY,StartZ,EndX,EndY,EndZ,Bulge,Height,Thick) VALUES (@p0,@p1,0,0,0,@p2,0,0,0,@p3,@p4)",
                projectId, oldWall.Id.IntegerValue, 5.0, 10.0, 250 / 304.8);
            object importer = NewImporter(doc);
            object[] args = { "" };
            // Reads the project's rows through the service; the single array element receives any
            // message.
            Assert.True((bool)Call(importer, "ReadStructureInfoFromDbService", args));

            RunImport(importer, doc, null);

            Assert.Null(doc.GetElement(oldWall.Id));
            Wall wall = doc.Elements.OfType<Wall>().Single();
            Assert.Equal("HY_250.00mm", wall.WallType.Name);
            Assert.Equal(5.0, ((Line)((LocationCurve)wall.Location).Curve).get_EndPoint(1).X, 6);
        }

        [Fact]
        public void StructureRows_AsTheUploadWritesThem_AreWhatTheDatabaseImportReads()
        {
            File.Delete(Path.Combine(Product.DataLocation, "bimdbservice.db"));
            Document doc = Plan();
            doc.PathName = Path.Combine(Path.GetTempPath(), "importroom_upload.rvt");
            SqlServerDb db = SqlServerDb.Default;
            new DbProject("Tower", "", doc.PathName, "", "").AddToDb(db);
            DbProject project = DbProject.GetProjectByCurrentDoc(doc);
            // Three edges closing a triangle through (0,0), (4,0) and (0,3).
            List<DbEdge> edges = new List<DbEdge> { new DbEdge(new XYZ(0, 0, 0), new XYZ(4, 0, 0), 0), new DbEdge(new XYZ(4, 0, 0), new XYZ(0, 3, 0), 0), new DbEdge(new XYZ(0, 3, 0), new XYZ(0, 0, 0), 0) };
            new DbSlab(project.Id, 77, 0, 0.5, new DbEdgeLoop(edges), new List<DbOpening>()).AddToDb(db);
            // A 0.8 by 1.5 section, which the reader turns into a rectangular section style.
            new DbBeam(project.Id, 0, 0, new XYZ(0, 0, 3), new XYZ(6, 0, 3), 0, new SectionParameter(0.8, 1.5)).AddToDb(db);
            // A removal row of wall category with id 88, which should appear in the importer's
            // old-wall list.
            new DbElementForRemove(project.Id, 88, DBService.ElementType.OLD_ELEMENT, ElementCategory.ElementCategory_Wall).AddToDb(db);

            object importer = NewImporter(doc);
            object[] args = { "" };
            Assert.True((bool)Call(importer, "ReadStructureInfoFromDbService", args));

            // Local helper that reads the importer's private fields after reading.
            FieldInfo Field(string name) => importer.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            FloorInfos floor = ((List<FloorInfos>)Field("m_FloorStructureData").GetValue(importer)).Single();
            Assert.Equal(3, floor.LoopEdges.Count);
            Assert.Equal(0.5, floor.Thickness);
            BeamInfos beam = ((List<BeamInfos>)Field("m_BeamStructureData").GetValue(importer)).Single();
            Assert.Equal(PoleSectionStyle.CSS_RECTANG, beam.SectionStyle);
            Assert.Equal(new[] { 88 }, ((List<ElementId>)Field("m_OldWallsId").GetValue(importer)).Select(id => id.IntegerValue));

            // Clearing the project's slabs leaves nothing for SlabToModify to return.
            DbSlab.Clear(project);
            Assert.Empty(project.SlabToModify());
        }

        // ---- floor elevation tags, behind their dialog ----

        /// <summary>The command as its base sets it up for the document, before its dialog opens.</summary>
        private static CmdDimFloorStruElv DimFloorCommand(Document doc)
        {
            // The private fields are declared on the Assist.HYCommandManual base, so they are
            // looked up on that type. They are filled with the UI application, its active UI
            // document and the document.
            CmdDimFloorStruElv command = new CmdDimFloorStruElv();
            UIApplication uiApp = TestHost.Open(doc);
            foreach (KeyValuePair<string, object> field in new Dictionary<string, object> { { "m_uiApp", uiApp }, { "m_uiDoc", uiApp.ActiveUIDocument }, { "m_doc", doc } })
            {
                typeof(global::Assist.HYCommandManual).GetField(field.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(command, field.Value);
            }
            return command;
        }

        [Fact]
        public void CmdDimFloorStruElv_TagsAFloorWithItsElevationsOnceAndOnlyFloorsOfThePlanLevel()
        {
            Document doc = Plan();
            Level upper = (Level)doc.AddElement(new Level { Name = "2F", Elevation = 10 });
            FloorType type = (FloorType)doc.AddElement(new FloorType { Name = "楼板" });
            // A 10 by 6 rectangle; the modulo joins the last corner back to the first.
            CurveArray profile = new CurveArray();
            XYZ[] corners = { new XYZ(0, 0, 0), new XYZ(10, 0, 0), new XYZ(10, 6, 0), new XYZ(0, 6, 0) };
            for (int i = 0; i < 4; i++) profile.Append(Line.CreateBound(corners[i], corners[(i + 1) % 4]));
            Floor floor, other;
            using (Transaction t = new Transaction(doc, "floors"))
            {
                t.Start();
                // One floor on the plan's level and one on 2F, both from the same profile, so the
                // test can check that only the first is found.
                floor = doc.Create.NewFloor(profile, type, doc.ActiveView.GenLevel, false);
                other = doc.Create.NewFloor(profile, type, upper, false);
                t.Commit();
            }
            foreach (Floor f in new[] { floor, other })
            {
                // The offset and the two text parameters the command reads and writes.
                f.AddParameter("Height Offset From Level", StorageType.Double, 0.0, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
                f.AddParameter("Comments", StorageType.String, "", BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
                f.AddParameter("Mark", StorageType.String, "", BuiltInParameter.ALL_MODEL_MARK);
            }
            CmdDimFloorStruElv command = DimFloorCommand(doc);
            // The structure and finished elevation tag of the library's floor tags.
            FamilySymbol symbol = (FamilySymbol)Call(command, "getDimSymbol", "2014", DimType.ArchStruct);
            Assert.Equal("HY_标高标记—标高1", symbol.Family.Name);
            // A program version that no family library ships for: the failure goes on to the command.
            Assert.Throws<TargetInvocationException>(() => Call(command, "getDimSymbol", "2013", DimType.ArchStruct));

            // Only the floor on the active plan's level is returned.
            Assert.Equal(new[] { floor }, (List<Floor>)Call(command, "SearchFloor"));
            // The overload is picked by its parameter types, Floor and FamilySymbol.
            MethodInfo dimFloor = typeof(CmdDimFloorStruElv).GetMethod("DimFloor", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Floor), typeof(FamilySymbol) }, null);
            dimFloor.Invoke(command, new object[] { floor, symbol });
            // A second call on the same floor must not add another tag.
            dimFloor.Invoke(command, new object[] { floor, symbol });

            // The floor sits at elevation 0 with no offset, so Comments holds (0).
            Assert.Equal("(0)", floor.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString());
            IndependentTag tag = doc.Elements.OfType<IndependentTag>().Single();
            Assert.Equal(floor.Id, tag.GetTaggedLocalElement().Id);
            Assert.Equal(symbol.Id, tag.GetTypeId());
            // A tag head x of 5.0 is the middle of the profile's 0-to-10 span.
            Assert.Equal(5.0, tag.TagHeadPosition.X, 6);
        }

        // ---- room information sharing, behind the synergy dialog ----

        private static void LoadRoomInfo(Document doc, bool service, string fileName)
        {
            // The second argument chooses the database service over the XML file named by the
            // third.
            DlgRoomInfo dlg = new DlgRoomInfo(new ExternalCommandData(TestHost.Open(doc)), service, fileName);
            // Runs the form's Load handler directly with a null sender; that handler gathers and
            // saves the room information. The dialog is disposed without ever being shown.
            Call(dlg, "DlgRoomInfo_Load", null, EventArgs.Empty);
            dlg.Dispose();
        }

        private static Room AddRoom(Document doc, string name, string number)
        {
            // Each room gets an area of 20, a point location at (1,1) and the Rooms category.
            return (Room)doc.AddElement(new Room { Name = name, Number = number, Area = 20, Location = new LocationPoint(new XYZ(1, 1, 0), 0), Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Rooms) });
        }

        [Fact]
        public void CmdRoomInfoShare_ByFile_ListsEachRoomOnceAndDropsRoomsGoneFromTheModel()
        {
            Document doc = Plan();
            Room kitchen = AddRoom(doc, "厨房", "101");
            Room hall = AddRoom(doc, "客厅", "102");
            string file = Path.Combine(Path.GetTempPath(), "importroom_rooms.xml");
            // Deletes any file from an earlier run, then creates an empty data file for the dialog
            // to write to.
            File.Delete(file);
            WelviVio.Revit.MEP.Opening.XmlUtils.CreateDataFile(file);

            LoadRoomInfo(doc, false, file);
            // Loading twice must still list each room once.
            LoadRoomInfo(doc, false, file);
            Assert.Equal(new[] { "101", "102" }, DbRoomInfo.ReadFromXML(file).Select(r => r.Number).OrderBy(n => n));

            using (Transaction t = new Transaction(doc, "delete"))
            {
                t.Start();
                doc.Delete(hall.Id);
                t.Commit();
            }
            // After hall is deleted, loading again drops it from the file, leaving only kitchen's
            // entry.
            LoadRoomInfo(doc, false, file);
            Assert.Equal("厨房", DbRoomInfo.ReadFromXML(file).Single().Name);
        }

        [Fact]
        public void CmdRoomInfoShare_ByService_StoresTheProjectsRoomsAndTheirEdits()
        {
            File.Delete(Path.Combine(Product.DataLocation, "bimdbservice.db"));
            Document doc = Plan();
            doc.PathName = Path.Combine(Path.GetTempPath(), "importroom_rooms.rvt");
            Room kitchen = AddRoom(doc, "厨房", "101");
            new DbProject("Tower", "", doc.PathName, "", "").AddToDb(SqlServerDb.Default);
            DbProject project = DbProject.GetProjectByCurrentDoc(doc);

            LoadRoomInfo(doc, true, "");
            DbRoomInfo info = DbRoomInfo.GetByProject(project, kitchen.Id.IntegerValue);
            // The name is edited directly in the database; the next load must keep that edit
            // rather than overwrite it from the model.
            info.Name = "餐厅";
            info.UpdateToDb();
            LoadRoomInfo(doc, true, "");

            Assert.Equal("餐厅", DbRoomInfo.GetByProject(project).Single().Name);
        }
    }
}
