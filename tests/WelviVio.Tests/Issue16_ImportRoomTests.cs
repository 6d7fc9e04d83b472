using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using CydaRio.RoomRoofModule;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 011, importing a structure project and rooms. Commands run from their ribbon class on a
    /// stand-in plan; dialogs from what their OK runs.
    /// </summary>
    public class Issue16_ImportRoomTests
    {
        private static Document Plan()
        {
            Document doc = new Document();
            Level level = (Level)doc.AddElement(new Level { Name = "1F" });
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "1F", GenLevel = level, SketchPlane = new SketchPlane() });
            doc.AddElement(new Phase { Name = "新构造" });
            return doc;
        }

        private static Wall AddWall(Document doc, double x0, double y0, double x1, double y1)
        {
            return (Wall)doc.AddElement(new Wall { LevelId = doc.ActiveView.GenLevel.Id, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls), Location = new LocationCurve(Line.CreateBound(new XYZ(x0, y0, 0), new XYZ(x1, y1, 0))) });
        }

        [Fact]
        public void CmdNewRooms_PlacesANumberedRoomInEachClosedRegionOfThePlanLevel()
        {
            Document doc = Plan();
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
            Assert.Equal(new[] { "101", "102" }, rooms.Select(r => r.Number));
            Assert.Equal(new[] { "Room 101", "Room 102" }, rooms.Select(r => r.Name));
            Assert.Equal(new[] { 100.0, 150.0 }, rooms.Select(r => r.Area).OrderBy(a => a));
        }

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
            Level upper = (Level)doc.AddElement(new Level { Name = "2F", Elevation = 3000 / 304.8 });
            // 30 mm finish above 120 mm structure, raised 100 mm: structure top at 3000 + 100 - 30.
            Floor floor = AddFloor(doc, upper, 100 / 304.8,
                new CompoundStructureLayer(30 / 304.8, MaterialFunctionAssignment.Finish1, ElementId.InvalidElementId),
                new CompoundStructureLayer(120 / 304.8, MaterialFunctionAssignment.Structure, ElementId.InvalidElementId));
            Floor bare = AddFloor(doc, doc.ActiveView.GenLevel, 0);

            Result result = TestHost.Run(new CmdUpdataFloorStruElv(), doc, out string message);

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal("(3070)", floor.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString());
            Assert.Equal(" 3000 ", floor.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString());
            Assert.Equal("(0)", bare.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString());
        }
    }
}
