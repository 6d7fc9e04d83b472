/*
 * Exercises the wiring and conduit commands end to end: each test builds a small plan in memory,
 * runs a command through TestHost.Run with a queue of picked element ids, then checks the result
 * code, the message and what is left in the document. Plan and Lamp build the shared fixture,
 * which is a level, a plan view on it, one wire type and three lighting fixtures that each have a
 * single electrical connector. When a command opens a dialog, a WinForms timer presses the
 * dialog's button while the command waits for it. Other tests build filters, dialogs and parameter
 * objects directly and check them.
 */
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CalriFen.WirePlace;
using WelviVio.Revit.MEP.Command;
using WelviVio.Revit.MEP.Modeling;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 022's wires and conduits, run from their ribbon classes on a plan with two lamps and a
    /// wire type; picks come from the host's queue, an empty queue is the user's Esc.
    /// </summary>
    public class WireTests
    {
        /// <summary>
        /// Only the first two lamps come back through the out parameters; the third, at (10,10,8),
        /// can only be reached by collecting instances.
        /// </summary>
        private static Document Plan(out FamilyInstance lamp1, out FamilyInstance lamp2)
        {
            Document doc = new Document();
            Level level = (Level)doc.AddElement(new Level { Name = "1F", Elevation = 10 });
            // Tests use this active view to create wires and to check visibility, and GenLevel
            // ties the view to the level.
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "1F", GenLevel = level });
            // The connect test expects this single wire type on the wire it creates.
            doc.AddElement(new WireType { Name = "BV" });
            lamp1 = Lamp(doc, new XYZ(0, 0, 8));
            lamp2 = Lamp(doc, new XYZ(10, 0, 8));
            Lamp(doc, new XYZ(10, 10, 8));
            return doc;
        }

        private static FamilyInstance Lamp(Document doc, XYZ point)
        {
            // Each lamp gets one electrical connector with index 0, at the lamp's own point and
            // facing up; later tests use Lookup(0) to reach it.
            FamilyInstance lamp = (FamilyInstance)doc.AddElement(new FamilyInstance { Location = new LocationPoint(point) });
            lamp.Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_LightingFixtures);
            lamp.MEPModel = new MEPModel(lamp);
            lamp.MEPModel.ConnectorManager.Add(new Connector(lamp, 0, point, XYZ.BasisZ, Domain.DomainElectrical));
            return lamp;
        }

        [Fact]
        public void ConnectWire_WiresEachPickedPairWithTheDialogsCountsOneAfterAnotherUntilEsc()
        {
            Document doc = Plan(out FamilyInstance lamp1, out FamilyInstance lamp2);
            // Last() assumes the collector returns instances in the order they were added, so
            // lamp3 is the fixture at (10,10,8).
            FamilyInstance lamp3 = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Last();
            // Deletes this form's file from the temp folder first, so a file left there by an
            // earlier run cannot change the outcome.
            System.IO.File.Delete(System.IO.Path.GetTempPath() + "WireParamForm.dat");

            // Three picks make two wires because each wire's end becomes the next wire's start:
            // lamp1 to lamp2, then lamp2 to lamp3. After that the queue is empty, which ends the
            // loop with Succeeded.
            Result result = TestHost.Run(new ConnectWire(), doc, out string message, lamp1.Id, lamp2.Id, lamp3.Id);

            Assert.Equal("", message); Assert.Equal(Result.Succeeded, result);
            Wire[] wires = new FilteredElementCollector(doc).OfClass(typeof(Wire)).Cast<Wire>().ToArray();
            Assert.Equal(2, wires.Length);
            Wire wire = wires[1];
            Assert.Equal("BV", doc.GetElement(wire.GetTypeId()).Name);
            Assert.True(((LocationCurve)wire.Location).Curve.get_EndPoint(0).IsAlmostEqualTo(new XYZ(10, 0, 8)));
            Assert.True(((LocationCurve)wire.Location).Curve.get_EndPoint(1).IsAlmostEqualTo(new XYZ(10, 10, 8)));
            Assert.Equal(1, wire.get_Parameter(BuiltInParameter.RBS_ELEC_WIRE_GROUND_ADJUSTMENT).AsInteger());
        }

        [Fact]
        public void CableChannel_WithoutATrayTypeFailsAndKeepsThePickedLine()
        {
            Document doc = Plan(out FamilyInstance lamp1, out FamilyInstance lamp2);
            doc.ActiveView.AddParameter("VIEW_DETAIL_LEVEL", StorageType.Integer, 2, BuiltInParameter.VIEW_DETAIL_LEVEL);
            Element line = doc.AddElement(new ModelLine { Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines), Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(20, 0, 0))) });
            Result result;
            using (System.Windows.Forms.Timer ok = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // The timer runs every 50 ms on the message loop while the modal dialog is open
                // and presses the button with that caption. ToList takes a copy of OpenForms
                // first, because pressing the button can close a form during the loop.
                ok.Tick += (s, e) => { foreach (DlgCableChannel dialog in System.Windows.Forms.Application.OpenForms.OfType<DlgCableChannel>().ToList()) dialog.Controls.OfType<System.Windows.Forms.Button>().Single(b => b.Text == "确定").PerformClick(); };
                ok.Start();
                result = TestHost.Run(new CmdCableChannel(), doc, out string message, line.Id);
            }

            // The plan has no tray type, so the command fails; Assert.Same then shows the picked
            // line is still the same element.
            Assert.Equal(Result.Failed, result);
            Assert.Same(line, doc.GetElement(line.Id));
        }

        [Fact]
        public void LineTypes_AreReadFromTheShippedXml()
        {
            // The path is the application root plus a relative data path with backslash
            // separators, so this test needs the data folder deployed next to the assembly.
            LineTypeXMLManage xml = new LineTypeXMLManage(global::Assist.AssistFunc.GetAppRootPath() + "\\Data\\ElectricalData\\ElectricalLinetype.xml");
            Assert.Equal("照明线", xml.GetLineType().First().Title);
        }

        [Fact]
        public void WireParameters_ReadBackDefaultsForCountsAndSectionsOutOfRange()
        {
            // These values are out of range. When read back, hot 0 becomes 1, ground 0 stays 0,
            // neutral -1 becomes 1 and a section of 0 becomes 2.5.
            WireParameters parameters = new WireParameters { WireHot = 0, WireGround = 0, WireNeutral = -1, HotWireCrossSection = 0 };
            Assert.Equal(new[] { 1, 0, 1 }, new[] { parameters.WireHot, parameters.WireGround, parameters.WireNeutral });
            Assert.Equal(2.5, parameters.HotWireCrossSection);
        }

        [Fact]
        public void ModifyConduitLevel_EscOnThePickFailsAndLeavesTheWiresHidden()
        {
            Document doc = Plan(out FamilyInstance lamp1, out FamilyInstance lamp2);
            Wire wire;
            using (Transaction transaction = new Transaction(doc, "wire"))
            {
                transaction.Start();
                // The wire is created and committed in its own transaction before the command
                // runs, and it joins connector 0 of each lamp.
                wire = doc.Create.NewWire(Line.CreateBound(lamp1.MEPModel.ConnectorManager.Lookup(0).Origin, lamp2.MEPModel.ConnectorManager.Lookup(0).Origin), doc.ActiveView, lamp1.MEPModel.ConnectorManager.Lookup(0), lamp2.MEPModel.ConnectorManager.Lookup(0), null, WiringType.Arc);
                transaction.Commit();
            }

            // No picks are queued, so the first pick is an Esc. The asserts show that the command
            // fails and the wire it hid is still hidden.
            Result result = TestHost.Run(new CmdModifyConduitLevel(), doc, out string message);

            Assert.Equal(Result.Failed, result);
            Assert.True(wire.IsHidden(doc.ActiveView));
        }

        [Fact]
        public void ConduitFilter_LetsOnlyConduitsBePicked()
        {
            Document doc = Plan(out FamilyInstance lamp1, out FamilyInstance lamp2);
            Element conduit = doc.AddElement(new Conduit { Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Conduit) });
            Assert.True(new ConduitFilter().AllowElement(conduit));
            Assert.False(new ConduitFilter().AllowElement(lamp1));
        }

        [Fact]
        public void PanelConnection_PicksOnlyElectricalEquipmentWithACableTrayOrConduitConnector()
        {
            Document doc = Plan(out FamilyInstance panel, out FamilyInstance lamp);
            panel.Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_ElectricalEquipment);
            // The filter is created by reflection, looked up by its full name in the command's
            // assembly, and Activator needs a parameterless constructor for that.
            ISelectionFilter filter = (ISelectionFilter)System.Activator.CreateInstance(typeof(CmdPanelConnection).Assembly.GetType("CalriFen.WirePlace.NewPanelFilter"));
            Assert.False(filter.AllowElement(panel));
            // Adding a cable tray or conduit connector, index 1, is the only change between the
            // failing check and the passing one.
            panel.MEPModel.ConnectorManager.Add(new Connector(panel, 1, XYZ.Zero, XYZ.BasisZ, Domain.DomainCableTrayConduit));
            Assert.True(filter.AllowElement(panel));
            Assert.False(filter.AllowElement(lamp));
        }

        [Fact]
        public void ConduitByWireDialog_FailsWithoutAConduitTypeAndOffersTheProjectsElbowsAsDefault()
        {
            Document doc = Plan(out FamilyInstance lamp1, out FamilyInstance lamp2);
            // With no conduit type the dialog reports Failed. After a conduit type and one
            // conduit-fitting symbol are added, it reports Succeeded and offers that symbol's id
            // as its only default.
            using (DlgCreateConduitByWire dialog = new DlgCreateConduitByWire(doc))
            {
                Assert.Equal(Result.Failed, dialog.ResultDlg);
            }
            doc.AddElement(new ConduitType { Name = "JDG" });
            FamilySymbol elbow = (FamilySymbol)doc.AddElement(new FamilySymbol { Name = "弯头" });
            elbow.Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_ConduitFitting);
            using (DlgCreateConduitByWire dialog = new DlgCreateConduitByWire(doc))
            {
                Assert.Equal(Result.Succeeded, dialog.ResultDlg);
                Assert.Equal(new[] { elbow.Id }, dialog.DefaultValue);
                Assert.Equal(0, dialog.ClickEx);
            }
        }
    }
}
