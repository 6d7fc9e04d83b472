using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using CalriFen.WirePlace;
using CydaRio.DimensionModule;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Issue 47, what the stand-in gives as the program does: a cable tray's bottom elevation sets
    /// its height (022's panel connection), an arc wall's sides are cylinders (011's wall thickness).
    /// </summary>
    public class Issue47_StandInTests_C
    {
        private static Document Load(string name)
        {
            return ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(Issue47_StandInTests_C).Assembly.Location), "Models", name));
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>What the window's OK (200 x 100 at 3000 mm) runs for two panels in a line: the top run, a drop from each.</summary>
        [Fact]
        public void PanelConnection_LaysTheTopRunAtTheTypedElevationAndDropsEachPanelToIt()
        {
            Document doc = Load("Issue47_PanelConnection.model.xml");
            CmdPanelConnection command = new CmdPanelConnection();
            foreach (KeyValuePair<string, object> field in new Dictionary<string, object> { { "uiDoc", TestHost.Open(doc).ActiveUIDocument }, { "m_Level", doc.ActiveView.GenLevel }, { "ct", doc.GetElement(new ElementId(3)) }, { "width", 200.0 }, { "height", 100.0 }, { "level", 3000.0 } })
            {
                typeof(CmdPanelConnection).GetField(field.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(command, field.Value);
            }
            XYZ a = ((FamilyInstance)doc.GetElement(new ElementId(20))).MEPModel.ConnectorManager.Lookup(0).Origin;
            XYZ b = ((FamilyInstance)doc.GetElement(new ElementId(21))).MEPModel.ConnectorManager.Lookup(0).Origin;

            CableTray top;
            using (Transaction t = new Transaction(doc, "panels"))
            {
                t.Start();
                top = (CableTray)Call(command, "CreateCableTray", a, b, "Top");
                Assert.True((bool)Call(command, "CreateCableTrayOneSide", a, top, false, 0));
                Assert.True((bool)Call(command, "CreateCableTrayOneSide", b, top, false, 1));
                t.Commit();
            }

            double z = 3000 / 304.8;
            Curve run = ((LocationCurve)top.Location).Curve;
            Assert.True(run.get_EndPoint(0).IsAlmostEqualTo(new XYZ(0, 0, z)) && run.get_EndPoint(1).IsAlmostEqualTo(new XYZ(0, 20, z)));
            Curve[] drops = doc.Elements.OfType<CableTray>().Where(c => c != top).Select(c => ((LocationCurve)c.Location).Curve).ToArray();
            Assert.True(drops[0].get_EndPoint(1).IsAlmostEqualTo(new XYZ(0, 0, z)) && drops[1].get_EndPoint(1).IsAlmostEqualTo(new XYZ(0, 20, z)));
        }

        [Fact]
        public void WallThickDim_DimensionsAnArcWallsThicknessAlongTheRadiusPicked()
        {
            Document doc = Load("Issue47_ArcWall.model.xml");

            Result result = TestHost.Run(new CmdWallThickDim(), doc, out string message, new XYZ(5, 5, 0), new XYZ(8, 8, 0));

            Assert.Equal("", message); Assert.Equal(Result.Succeeded, result);
            Dimension dimension = doc.Elements.OfType<Dimension>().Single();
            double inner = (10 - 120 / 304.8) * System.Math.Sqrt(0.5), outer = (10 + 120 / 304.8) * System.Math.Sqrt(0.5);
            Assert.True(dimension.Curve.get_EndPoint(0).IsAlmostEqualTo(new XYZ(inner, inner, 0), 1e-6) && dimension.Curve.get_EndPoint(1).IsAlmostEqualTo(new XYZ(outer, outer, 0), 1e-6));
            Assert.Equal(2, dimension.References.Size);
        }
    }
}
