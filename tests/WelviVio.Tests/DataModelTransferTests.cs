/*
 * Exercises the settings readers and writers and the geometry helpers as commands call them, each
 * against a Document built in memory or against the files of Product.DataLocation. Tests that
 * write settings run inside DataKept, so every data file is put back when the block ends, even
 * after a failed assertion. The settings tests write through one instance and read through a new
 * one, so a value only passes if it reached the file. Modify wraps the drawing and transfer calls
 * in a started and committed transaction and hands back their return value for the assertions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Transfer;
using WelviVio.BIM;
using WelviVio.DataModel;
using WelviVio.LIB;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 001's settings and part 039's transfer, as the commands of other parts use them. Every
    /// data file a test changes is put back afterwards.
    /// </summary>
    public class DataModelTransferTests
    {
        /// <summary>Keeps the files of the data folder as they are, and puts them back (and removes new ones) on Dispose.</summary>
        private class DataKept : IDisposable
        {
            /// <summary>
            /// Full path of the folder being kept; the default empty argument keeps the data folder
            /// itself.
            /// </summary>
            private readonly string m_folder;
            /// <summary>
            /// Snapshot keyed by full file path, taken in the constructor; only the folder's
            /// top-level files are kept, since GetFiles does not recurse.
            /// </summary>
            private readonly Dictionary<string, byte[]> m_files;

            public DataKept(string folder = "")
            {
                m_folder = Path.Combine(Product.DataLocation, folder);
                m_files = Directory.GetFiles(m_folder).ToDictionary(f => f, File.ReadAllBytes);
            }

            public void Dispose()
            {
                // Files added since the snapshot are deleted first, then every snapshotted file is
                // rewritten, which also brings back any file a test deleted.
                foreach (string file in Directory.GetFiles(m_folder).Where(f => !m_files.ContainsKey(f))) File.Delete(file);
                foreach (KeyValuePair<string, byte[]> kv in m_files) File.WriteAllBytes(kv.Key, kv.Value);
            }
        }

        /// <summary>
        /// Starts a transaction, runs change, commits and returns its result; if change throws, the
        /// using block disposes the transaction without committing.
        /// </summary>
        private static T Modify<T>(Document doc, Func<T> change)
        {
            using (Transaction t = new Transaction(doc, "test"))
            {
                t.Start();
                T result = change();
                t.Commit();
                return result;
            }
        }

        [Fact]
        public void UserSetting_WritesAValueThatTheNextReadSees()
        {
            using (new DataKept())
            {
                new UserSetting().WriteValue("radiator", "offset", "200");
                // A node the file lacks is not created: reading it back gives an empty string.
                new UserSetting().WriteValue("radiator", "nosuchnode", "1");

                UserSetting setting = new UserSetting();
                Assert.Equal("200", setting.GetValue("radiator", "offset"));
                Assert.Equal("", setting.GetValue("radiator", "nosuchnode"));
            }
        }

        [Fact]
        public void HVACUserSetting_KeepsTheLayoutSettingsForTheNextWindow()
        {
            using (new DataKept())
            {
                LayAreaParameter area = new HVACUserSetting().GetLaySprinklersArea();
                area.RowCount = 4;
                area.ColDistance = 2.5;
                area.Danger = "轻危险级";
                new HVACUserSetting().WriteLaySprinklersArea(area);
                // Fewer than five entries: nothing is written.
                new HVACUserSetting().WriteRiserPipeText(new[] { "a", "b" });

                HVACUserSetting setting = new HVACUserSetting();
                LayAreaParameter read = setting.GetLaySprinklersArea();
                Assert.Equal(4, read.RowCount);
                Assert.Equal(2.5, read.ColDistance);
                Assert.Equal("轻危险级", read.Danger);
                // The riser text keeps its first entry 标准, because the two-entry write was
                // skipped; the coil values are the ones already in the file.
                Assert.Equal("标准", setting.GetRiserPipeText()[0]);
                Assert.Equal(20.0, setting.GetEquipmentCoilSetText().SupplyWater);
                Assert.False(setting.GetEquipmentCoilText().Tag);
            }
        }

        [Fact]
        public void AuxiliaryLineOperate_SavesOnlyTheBoostSettingsTheFileHolds()
        {
            using (new DataKept())
            {
                AuxiliaryLineOperate operate = new AuxiliaryLineOperate();
                // Only keys the file already holds are saved: xDis and beStyle change, yDis keeps
                // 3000, and unknown is dropped.
                operate.SaveBoostSetting(new Dictionary<string, int> { { "xDis", 1500 }, { "beStyle", 1 }, { "unknown", 5 } });

                Dictionary<string, int> saved = operate.GetBoostSetting();
                Assert.Equal(1500, saved["xDis"]);
                Assert.Equal(1, saved["beStyle"]);
                Assert.Equal(3000, saved["yDis"]);
                Assert.False(saved.ContainsKey("unknown"));
            }
        }

        [Fact]
        public void AuxiliaryLineOperate_DrawsTheDiamondArcGridBetweenThePickedPoints()
        {
            Document doc = new Document();
            // The plan view is made active; every curve drawn must be owned by it.
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "Plan" });
            ExternalCommandData data = new ExternalCommandData(TestHost.Open(doc));
            // Picks is a static queue, so it is cleared before these three points are queued for
            // DrawDiamondArc to take in order.
            Autodesk.Revit.UI.Selection.Selection.Picks.Clear();
            foreach (XYZ p in new[] { new XYZ(0, 0, 0), new XYZ(20, 0, 0), new XYZ(20, 10, 0) })
                Autodesk.Revit.UI.Selection.Selection.Picks.Enqueue(p);

            // As the boost line command does: 3 m (9.84 ft) both ways, no side distance.
            Assert.True(Modify(doc, () => new AuxiliaryLineOperate(data).DrawDiamondArc(0, 0, 9.84251968503937, 9.84251968503937)));

            List<DetailCurve> curves = doc.Elements.OfType<DetailCurve>().ToList();
            // Two lines across the base line (at 0 and 3 m along it), and two arcs along it (at 0 and 3 m up).
            Assert.Equal(2, curves.OfType<DetailLine>().Count());
            Assert.Equal(2, curves.OfType<DetailArc>().Count());
            Assert.All(curves, c => Assert.Equal(doc.ActiveView.Id, c.OwnerViewId));
            // The last arc lies 9.8425 ft up, parallel to the picked base line, from (0, 9.8425,
            // 0) to (20, 9.8425, 0).
            Curve arc = ((LocationCurve)curves.OfType<DetailArc>().Last().Location).Curve;
            Assert.True(arc.get_EndPoint(0).IsAlmostEqualTo(new XYZ(0, 9.84251968503937, 0)));
            Assert.True(arc.get_EndPoint(1).IsAlmostEqualTo(new XYZ(20, 9.84251968503937, 0)));
            // The four new curves are left selected in the active UI document.
            Assert.Equal(4, data.Application.ActiveUIDocument.Selection.GetElementIds().Count);
        }

        [Fact]
        public void SprinklerCalOperate_ReadsAndChangesTheSprinklerTables()
        {
            using (new DataKept())
            {
                SprinklerCalOperate operate = new SprinklerCalOperate();
                List<Fire_Danger> dangers = operate.GetListFireDanger();
                // The danger level with Id 2 has seven diameter rows, each with AddInfo Only1, and
                // its DN50 row allows 8 sprinklers.
                Assert.Equal("中危险级I级", dangers.Single(d => d.Id == 2).DangerLevel);

                List<Fire_PtDn> rows = operate.GetListFirePtDn(2);
                Assert.Equal(7, rows.Count);
                Assert.All(rows, r => Assert.Equal(AddSprinklerDiameter.Only1, r.AddInfo));
                Fire_PtDn dn50 = rows.Single(r => r.Diameter == 50);
                Assert.Equal(8, dn50.SprinklerNum);

                // Here ExecuteCmdPT gives true for the update of one row and false for a delete
                // that matches none; a new instance then reads the updated count.
                Assert.True(operate.ExecuteCmdPT(string.Format("update [Fire_PtDN] set ptnum={0} where id={1}", 9, dn50.Id)));
                Assert.False(operate.ExecuteCmdPT("delete from [Fire_PtDN] where id=-1"));
                Assert.Equal(9, new SprinklerCalOperate().GetListFirePtDn(2).Single(r => r.Id == dn50.Id).SprinklerNum);

                // The danger id is saved as a string and read back as an int.
                operate.SaveDangerId("3");
                Assert.Equal(3, new SprinklerCalOperate().GetDangerId());
            }
        }

        [Fact]
        public void WallInfoOperate_ReadsZonesAndKeepsTheHeatRatioOfEachWallType()
        {
            Document doc = new Document();
            // Function 1 marks the outer and curtain types and 0 the inner type; only the first
            // two are of kind Basic.
            WallType outer = (WallType)doc.AddElement(new WallType { Name = "外墙 240", Kind = WallKind.Basic });
            WallType inner = (WallType)doc.AddElement(new WallType { Name = "内墙 120", Kind = WallKind.Basic });
            WallType curtain = (WallType)doc.AddElement(new WallType { Name = "幕墙", Kind = WallKind.Curtain });
            outer.AddParameter("Function", StorageType.Integer, 1, BuiltInParameter.FUNCTION_PARAM);
            inner.AddParameter("Function", StorageType.Integer, 0, BuiltInParameter.FUNCTION_PARAM);
            curtain.AddParameter("Function", StorageType.Integer, 1, BuiltInParameter.FUNCTION_PARAM);
            Category walls = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls);
            List<Wall> placed = new[] { outer, outer, inner, curtain }
                .Select(t => (Wall)doc.AddElement(new Wall { TypeId = t.Id, Category = walls })).ToList();

            // 寒冷地区 is read from the zone table with RTypeId 1 and Shape4 0.33.
            RegionArea cold = WallInfoOperate.GetAllRegionArea().Single(r => r.Name == "寒冷地区");
            Assert.Equal(1, cold.RTypeId);
            Assert.Equal(0.33, cold.Shape4);

            // Outer basic walls only, once per type.
            WallTypeSet outerTypes = WallInfoOperate.GetTermWallType(doc, WallKind.Basic, 1);
            Assert.Equal(new[] { outer }, outerTypes.Cast<WallType>());

            using (new DataKept())
            {
                // The second call, with 1.5, does not overwrite entries already present: 外墙 240
                // keeps the 1.25 set between the calls and 幕墙 keeps 1.1.
                WallInfoOperate.SetWallTypeDefaultName(doc, 1.1);
                WallInfoOperate.ModifyWallHeatRatio(new HeatRatio { WallName = "外墙 240", KValue = 1.25 });
                WallInfoOperate.SetWallTypeDefaultName(doc, 1.5);

                IList<HeatRatio> ratios = WallInfoOperate.GetAllWallHeatRatio();
                Assert.Equal(4, ratios.Count);
                Assert.Equal(1.25, ratios.Single(r => r.WallName == "外墙 240").KValue);
                Assert.Equal(1.1, ratios.Single(r => r.WallName == "幕墙").KValue);

                // The wall thickness is saved and read back as the same string.
                WallInfoOperate.SaveWallThickValue("80");
                Assert.Equal("80", WallInfoOperate.GetWallThickValue());
            }

            Autodesk.Revit.UI.Selection.Selection selection = TestHost.Open(doc).ActiveUIDocument.Selection;
            // Only placed walls of the given type are selected, in placement order: the two outer
            // walls, not the inner or curtain ones.
            WallInfoOperate.BrightTermWall(placed, outer, selection);
            Assert.Equal(new[] { placed[0].Id, placed[1].Id }, selection.GetElementIds());
        }

        [Fact]
        public void TimeXMLOperate_SplitsTheDefaultScheduleAndKeepsAddedOnes()
        {
            // DataKept is given the TimeAssign subfolder, so files added or changed there are put
            // back.
            using (new DataKept("TimeAssign"))
            {
                List<TimeAssign> schedules = TimeXMLOperate.GetTimeAssign("时间指派");
                // The default file yields one schedule per parent, six in all; the lighting one is
                // typed 照明_默认, with 1.0 at T9 and 0.0 at T20.
                Assert.Equal(new[] { "人员", "新风", "照明", "电动设备", "电子设备", "电热设备" }, schedules.Select(s => s.TsParent).OrderBy(s => s));
                TimeAssign lighting = schedules.Single(s => s.TsParent == "照明");
                Assert.Equal("照明_默认", lighting.TsType);
                Assert.Equal(1.0, lighting.T9);
                Assert.Equal(0.0, lighting.T20);

                TimeAssign office = new TimeAssign { TsParent = "照明", TsName = "照明_办公", TsType = "照明_办公", Version = 2, TsFileName = "照明_办公.TimeAssign", T20 = 0.5 };
                // An added schedule is read back with its Version and T20; deleting it by type
                // succeeds once, then returns false, leaving the six defaults.
                Assert.True(TimeXMLOperate.AddInfo("时间指派", office));
                TimeAssign read = TimeXMLOperate.GetTimeAssign("时间指派").Single(s => s.TsName == "照明_办公");
                Assert.Equal(2, read.Version);
                Assert.Equal(0.5, read.T20);

                Assert.True(TimeXMLOperate.DeleteXMLByTimeAssignType("照明_办公"));
                Assert.False(TimeXMLOperate.DeleteXMLByTimeAssignType("照明_办公"));
                Assert.Equal(6, TimeXMLOperate.GetTimeAssign("时间指派").Count);
            }
        }

        /// <summary>
        /// Element 1 is an instance located at the point (1, 2, 0) and element 2 an instance along
        /// a line from the origin to (4, 0, 0); the command data wraps the UI application opened on
        /// the document.
        /// </summary>
        private static Document TwoElements(out ExternalCommandData data)
        {
            Document doc = new Document();
            doc.AddElement(new FamilyInstance { Location = new LocationPoint(new XYZ(1, 2, 0)) });
            doc.AddElement(new FamilyInstance { Location = new LocationCurve(Line.CreateBound(new XYZ(0, 0, 0), new XYZ(4, 0, 0))) });
            data = new ExternalCommandData(TestHost.Open(doc));
            return doc;
        }

        /// <summary>
        /// Reads the location point of the element with that id, so it only suits point-located
        /// elements.
        /// </summary>
        private static XYZ Point(Document doc, int id) { return ((LocationPoint)doc.GetElement(new ElementId(id)).Location).Point; }

        [Fact]
        public void GeneralElementsTransfer_CopiesTheElementsByTheTransform()
        {
            ExternalCommandData data;
            Document doc = TwoElements(out data);
            // A quarter turn about Z, then the origin to (5, 2, 0).
            Transform turn = Transform.CreateRotation(XYZ.BasisZ, Math.PI / 2);
            turn.Origin = new XYZ(5, 2, 0);

            // Copies take ids 3 and 4 and the originals stay. The quarter turn sends (1, 2, 0) to
            // (-2, 1, 0), and adding the origin (5, 2, 0) gives (3, 3, 0). The line's end (4, 0,
            // 0) goes to (0, 4, 0) and then to (5, 6, 0).
            Assert.True(Modify(doc, () => new GeneralElementsTransfer(data, turn).TrasformGeneralElements(new List<ElementId> { new ElementId(1), new ElementId(2) })));

            Assert.Equal(4, doc.Elements.Count());
            Assert.True(Point(doc, 1).IsAlmostEqualTo(new XYZ(1, 2, 0)));
            Assert.True(Point(doc, 3).IsAlmostEqualTo(new XYZ(3, 3, 0)));
            Curve line = ((LocationCurve)doc.GetElement(new ElementId(4)).Location).Curve;
            Assert.True(line.get_EndPoint(1).IsAlmostEqualTo(new XYZ(5, 6, 0)));
            // An empty id list still returns true and adds nothing.
            Assert.True(Modify(doc, () => new GeneralElementsTransfer(data, turn).TrasformGeneralElements(new List<ElementId>())));
            Assert.Equal(4, doc.Elements.Count());
        }

        [Fact]
        public void GeneralElementsTransfer_MirrorsWhenTheTransformTurnsZOver()
        {
            ExternalCommandData data;
            Document doc = TwoElements(out data);
            // The reflection in the XY plane turns Z over, and the origin lifts the result to z =
            // 3.
            Transform flipped = Transform.CreateReflection(new Plane(XYZ.BasisZ, XYZ.Zero));
            flipped.Origin = new XYZ(0, 0, 3);

            // Only element 1 is passed; its copy takes id 3 and the mirror id 4.
            Assert.True(Modify(doc, () => new GeneralElementsTransfer(data, flipped).TrasformGeneralElements(new List<ElementId> { new ElementId(1) })));

            // The far copy is deleted; only its mirror (about the XZ plane) stays, moved back by the origin.
            Assert.Equal(3, doc.Elements.Count());
            Assert.Null(doc.GetElement(new ElementId(3)));
            Assert.True(Point(doc, 4).IsAlmostEqualTo(new XYZ(1, -2, 3)));
        }
    }
}
