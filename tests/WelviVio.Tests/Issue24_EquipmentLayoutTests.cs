using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CalriFen.EquipmentLayout;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 022's equipment layouts, run as the layout dialog's OK runs them (its layout chosen), on a
    /// plan with one lamp type; picks come from the host's queue and Esc ends each layout.
    /// </summary>
    public class Issue24_EquipmentLayoutTests
    {
        private static ExternalCommandData Plan(out Document doc, out FamilySymbol lamp)
        {
            doc = new Document();
            Level level = (Level)doc.AddElement(new Level { Name = "1F" });
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "1F", GenLevel = level });
            lamp = (FamilySymbol)doc.AddElement(new FamilySymbol { Name = "筒灯" });
            lamp.Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_LightingFixtures);
            return new ExternalCommandData(TestHost.Open(doc));
        }

        private static List<XYZ> Placed(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Select(f => (f.Location as LocationPoint).Point).OrderBy(p => p.Y).ThenBy(p => p.X).ToList();
        }

        [Fact]
        public void RectLayout_PlacesRowsByColumnsInsideTheCornersWithHalfAStepMargin()
        {
            ExternalCommandData cmdData = Plan(out Document doc, out FamilySymbol lamp);
            Selection.Picks.Clear();
            Selection.Picks.Enqueue(new XYZ(0, 0, 0));
            Selection.Picks.Enqueue(new XYZ(10, 10, 0));

            new RectLayout(cmdData, lamp, Subject.None, 0);

            List<XYZ> points = Placed(doc);
            Assert.Equal(4, points.Count);
            Assert.True(points[0].IsAlmostEqualTo(new XYZ(2.5, 2.5, 0)));
            Assert.True(points[3].IsAlmostEqualTo(new XYZ(7.5, 7.5, 0)));
        }

        [Fact]
        public void VolumeArrange_LinesUpNamedCabinetsByTheirWidthFromThePickedPoint()
        {
            ExternalCommandData cmdData = Plan(out Document doc, out FamilySymbol cabinet);
            cabinet.Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_ElectricalEquipment);
            cabinet.AddParameter("配电柜宽度", StorageType.Double, 0.8);
            cabinet.AddParameter("配电柜厚度", StorageType.Double, 0.6);
            Selection.Picks.Clear();
            Selection.Picks.Enqueue(new XYZ(1, 2, 0));

            new CmdVolumeArrange(cmdData, cabinet, 0);

            List<FamilyInstance> cabinets = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
            Assert.Equal(4, cabinets.Count);
            Assert.Equal(new[] { 1.0, 1.8, 2.6, 3.4 }, cabinets.Select(c => System.Math.Round((c.Location as LocationPoint).Point.X, 6)));
            Assert.Equal(new[] { "AP1", "AP2", "AP3", "AP4" }, cabinets.Select(c => c.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NAME).AsString()));
        }
    }
}
