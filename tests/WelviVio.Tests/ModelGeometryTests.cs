using System.IO;
using System.Linq;
using System.Xml;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using WelviVio.HCLoad;
using WelviVio.HCLoad.Export;
using WelviVio.HCLoad.Utils;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>Jobs on a model file as the user writes it: a plan of two spaces and rooms, their walls, a door and a window.</summary>
    public class ModelGeometryTests
    {
        private static Document Model()
        {
            return ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(ModelGeometryTests).Assembly.Location), "Models", "Plan.model.xml"));
        }

        /// <summary>The middle wall ends on the sides of the outer ones: two rooms.</summary>
        [Fact]
        public void CmdHYTestRoom_MakesARoomOnEachSideOfAWallEndingOnOthers()
        {
            Document doc = Model();
            int before = doc.Elements.OfType<Room>().Count();

            string message;
            Assert.Equal(Result.Succeeded, TestHost.Run(new CydaRio.ToolsModule.CmdHYTestRoom(), doc, out message));

            Room[] rooms = doc.Elements.OfType<Room>().Skip(before).ToArray();
            Assert.Equal(new[] { 400.0, 400.0 }, rooms.Select(r => System.Math.Round(r.Area, 6)));
            Assert.Equal(new[] { "Room 101", "Room 102" }, rooms.Select(r => r.get_Parameter(BuiltInParameter.ROOM_NAME).AsString()));
        }

        /// <summary>What the load export's OK runs: each space of the file with a surface on each side of its boundary.</summary>
        [Fact]
        public void LoadExport_WritesTheModelFilesSpacesWithTheirBoundaries()
        {
            Document doc = Model();
            HcDataManager dataManager = new HcDataManager(doc);
            dataManager.SetSpaceFilter(new HcSpaceDataFilter
            {
                FilterOptions = 1 << (int)EnumFilterChecker.eArea,
                AreaFilterType = RangeFilterType.eGreaterThan,
                AreaRange = new HcValueRange(HcUnit.AreaConverToAPI(doc, 3), 0, RangeFilterType.eGreaterThan)
            });
            string file = Path.Combine(Path.GetTempPath(), "modelgeometry_export.hcXml");

            Assert.True(dataManager.Export(file));

            XmlDocument xml = new XmlDocument();
            xml.Load(file);
            XmlNodeList spaces = xml.SelectNodes("/hcXML/Space");
            Assert.Equal(new[] { "办公室 101", "会议室 102" }, spaces.Cast<XmlNode>().Select(s => s.SelectSingleNode("Name").InnerText));
            Assert.All(spaces.Cast<XmlNode>(), s => Assert.Equal(4, s.SelectNodes("SpaceBoundary").Count));
        }
    }
}
