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
    }
}
