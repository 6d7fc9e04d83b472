using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using CalriFen.Dimension;
using WelviVio.HVAC;
using WelviVio.Temp;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Issue 47, items 4 to 6: jobs that rest on what the program gives: a group of detail lines is
    /// a detail group (and goes with its lines), every duct type has its connection type, a pipe's
    /// end connectors have its diameter.
    /// </summary>
    public class Issue47_StandInTests_B
    {
        private static Document Model(string name)
        {
            return ModelFile.Load(Path.Combine(Path.GetDirectoryName(typeof(Issue47_StandInTests_B).Assembly.Location), "Models", name));
        }

        [Fact]
        public void CmdCableTrayDim_TaggingATrayAgainReplacesItsTagAndLeader()
        {
            Document doc = Model("Issue23_Electric.model.xml");
            Element tray = doc.GetElement(new ElementId(9));
            Reference pick = new Reference(tray) { GlobalPoint = new XYZ(5, 0, 0) };
            IExternalCommand cmd = (IExternalCommand)Activator.CreateInstance(typeof(CmdEquipmentDim).Assembly.GetType("CalriFen.Dimension.CmdCableTrayDim"));

            Result result = TestHost.Run(cmd, doc, out string message, pick, new XYZ(8, 3, 0), pick, new XYZ(12, 3, 0));

            Assert.Equal(Result.Succeeded, result);
            IndependentTag tag = doc.Elements.OfType<IndependentTag>().Single();
            Assert.True(new XYZ(13, 3, 0).IsAlmostEqualTo(tag.TagHeadPosition));
            Group leader = doc.Elements.OfType<Group>().Single();
            Assert.Equal(leader.Id.ToString(), tray.get_Parameter("桥架标记引线ID").AsString());
            // Only the second leader's two lines are left: from the tray to the pick, and its head.
            Assert.Equal(leader.GetMemberIds(), doc.Elements.OfType<DetailLine>().Select(l => l.Id));
            Assert.True(new XYZ(12, 3, 0).IsAlmostEqualTo(((LocationCurve)doc.GetElement(leader.GetMemberIds()[0]).Location).Curve.GetEndPoint(1)));
        }

        [Fact]
        public void BoxConnection_OnADuctTypeOfANameAloneJoinsTheTerminalsByTees()
        {
            // What the box command runs after its connection-type dialog's OK (三通连接).
            Document doc = Model("Issue47_DuctsAndPipes.model.xml");
            Duct duct = (Duct)doc.GetElement(new ElementId(10));
            List<Element> terminals = new List<Element> { doc.GetElement(new ElementId(11)), doc.GetElement(new ElementId(12)) };
            HYDuctConnectAirrTerminalByRectangle cmd = new HYDuctConnectAirrTerminalByRectangle();
            using (Transaction t = new Transaction(doc, "风管连接风口"))
            {
                t.Start();
                int ductConnectType = (int)typeof(HYDuctConnectAirrTerminalByRectangle).GetMethod("GetDuctConnectType", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cmd, new object[] { duct });
                Assert.True(new HYDuctConnect().DuctConnectAirTerminalByRectangle(ref duct, terminals, ductConnectType, 1));
                t.Commit();
            }

            FamilyInstance[] tees = doc.Elements.OfType<FamilyInstance>().Where(f => f.Category.Id.IntegerValue == (int)BuiltInCategory.OST_DuctFitting).ToArray();
            Assert.Equal(2, tees.Length);
            Assert.All(tees, tee => Assert.All(tee.MEPModel.ConnectorManager.Connectors.Cast<Connector>(), c => Assert.True(c.IsConnected)));
            Assert.All(terminals, terminal => Assert.True(((FamilyInstance)terminal).MEPModel.ConnectorManager.Lookup(0).IsConnected));
        }

        [Fact]
        public void CmdPipeSystemCheck_PipesOfAModelGivingTheirDiameterAreCheckedAtIt()
        {
            Document doc = Model("Issue47_DuctsAndPipes.model.xml");
            string folder = Path.Combine(Path.GetTempPath(), "issue47-tables");
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(LIB.Product.DataLocation, "HYPipeSpecifications.xml"), Path.Combine(folder, "HYPipeSpecifications.xml"), true);
            HYDataAccess.DataFolder = folder;
            // The command's start: the far end of the branch's first pipe is picked, the branch searched.
            Autodesk.Revit.UI.Selection.Selection.Picks.Clear();
            Autodesk.Revit.UI.Selection.Selection.Picks.Enqueue(new Reference(doc.GetElement(new ElementId(20))) { GlobalPoint = new XYZ(0, 10, 10) });
            Assembly temp = typeof(HYPipeSystem).Assembly;
            object search = Activator.CreateInstance(temp.GetType("WelviVio.Temp.Search"), true);
            Assert.True((bool)search.GetType().GetMethod("Run").Invoke(search, new object[] { TestHost.Open(doc).ActiveUIDocument }));
            object[] args = { null };
            Assert.True((bool)search.GetType().GetMethod("DumpIntoPipeSystem").Invoke(search, args));
            // Then the main window's 校核计算.
            object document = Activator.CreateInstance(temp.GetType("WelviVio.Temp.HYPipeSystemDocument"), true);
            document.GetType().GetProperty("PipeSystem").SetValue(document, args[0]);
            Assert.True((bool)document.GetType().GetMethod("OnCheck").Invoke(document, null));

            HYPipeStraight pipe = (HYPipeStraight)((HYPipeSystem)args[0]).Pipelines[0];
            Assert.Equal(50, ((HYPipeSpecification)pipe.Section).Diameter);
            Assert.Equal(10.0 / 3600 / (Math.PI * 0.05 * 0.05 / 4), pipe.Velocity, 3);
            Assert.True(pipe.Rm > 0);
        }
    }
}
