/*
 * Tests the plug-in's power-system commands, its material statistics and its space update against
 * a Revit document built by small helpers. Plan makes two levels and a 1F plan view. Device, Panel
 * and Wire add fixtures, a panel with a distribution system, and four-conductor wires joined
 * through connector 0. Where a command would stop at a window, the tests read or set that window's
 * private members through Field, Call or reflection, then run what its OK would run inside a
 * transaction. The static StatisticsRange is set by a window or by a test and then put back to its
 * full span, so later tests see no limit.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using CalriFen.Command;
using CalriFen.MaterialStatistics;
using CalriFen.MEPSpace;
using CalriFen.PowerSystem;
using SolneRio.DataManager;
using TableTools;
using TableTools.DataDefine;
using Xunit;
using View = Autodesk.Revit.DB.View;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 022, power systems, material statistics and spaces. The panel detections open their
    /// modeless windows, which the tests read and close. System creation and the statistics open
    /// their modal windows first: they run from what those windows' OK runs. The space update ends
    /// in a message box: its update runs behind it.
    /// </summary>
    public class PowerSystemTests
    {
        /// <summary>
        /// Feet per metre (304.8 mm to the foot), since the document's lengths are in feet; 5 *
        /// Metre is about 16.40.
        /// </summary>
        private const double Metre = 1000 / 304.8;

        /// <summary>
        /// A document with level 1F at elevation 0 and level 2F at three metres; its active view is
        /// a floor plan generated by 1F. A test that needs a 2F plan adds it itself.
        /// </summary>
        private static Document Plan()
        {
            Document doc = new Document();
            Level first = (Level)doc.AddElement(new Level { Name = "1F", Elevation = 0 });
            doc.AddElement(new Level { Name = "2F", Elevation = 3 * Metre });
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "1F", GenLevel = first, ViewType = ViewType.FloorPlan });
            return doc;
        }

        /// <summary>
        /// Single throws unless exactly one level has the name, so a mistyped level fails at once.
        /// </summary>
        private static Level Level(Document doc, string name) { return doc.Elements.OfType<Level>().Single(l => l.Name == name); }

        /// <summary>
        /// Adds a device at (x, 0, 0) on the named level, with a new family and type on every call,
        /// so two devices of one family still get separate Family elements. Electrical equipment
        /// gets an ElectricalEquipment model and anything else a plain MEPModel; either way
        /// connector 0 sits at the device's point in the electrical domain, which is the connector
        /// Wire looks up.
        /// </summary>
        private static FamilyInstance Device(Document doc, BuiltInCategory category, string family, double x, string level = "1F")
        {
            FamilySymbol type = (FamilySymbol)doc.AddElement(new FamilySymbol { Name = family + "型", Family = (Family)doc.AddElement(new Family { Name = family }) });
            FamilyInstance device = new FamilyInstance { Category = doc.Settings.Categories.get_Item(category), Location = new LocationPoint(new XYZ(x, 0, 0)), LevelId = Level(doc, level).Id, TypeId = type.Id, Name = family };
            doc.AddElement(device);
            device.MEPModel = category == BuiltInCategory.OST_ElectricalEquipment ? new ElectricalEquipment(device) : new MEPModel(device);
            device.MEPModel.ConnectorManager.Add(new Connector(device, 0, new XYZ(x, 0, 0), XYZ.BasisZ, Domain.DomainElectrical));
            device.AddParameter("FAMILY_LEVEL_PARAM", StorageType.ElementId, device.LevelId, BuiltInParameter.FAMILY_LEVEL_PARAM);
            return device;
        }

        private static FamilyInstance Panel(Document doc)
        {
            // Electrical equipment at the origin, whose distribution system parameter points at a
            // new 220/380 type.
            FamilyInstance panel = Device(doc, BuiltInCategory.OST_ElectricalEquipment, "配电箱", 0);
            DistributionSysType system = (DistributionSysType)doc.AddElement(new DistributionSysType { Name = "220/380" });
            panel.AddParameter("RBS_FAMILY_CONTENT_DISTRIBUTION_SYSTEM", StorageType.ElementId, system.Id, BuiltInParameter.RBS_FAMILY_CONTENT_DISTRIBUTION_SYSTEM);
            return panel;
        }

        /// <summary>A wire between the two devices' connectors, of four conductors, with its section.</summary>
        private static Wire Wire(Document doc, FamilyInstance from, FamilyInstance to, string section = "2.5")
        {
            Connector a = from.MEPModel.ConnectorManager.Lookup(0), b = to.MEPModel.ConnectorManager.Lookup(0);
            // The wire runs straight between the two connector origins and takes the start
            // device's level. Its 2 hot, 1 neutral and 1 ground conductors make the four that the
            // statistics multiply each length by.
            Wire wire = new Wire { Location = new LocationCurve(Line.CreateBound(a.Origin, b.Origin)), LevelId = from.LevelId, HotConductorNum = 2, NeutralConductorNum = 1, GroundConductorNum = 1 };
            wire.Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Wire);
            // End 0 of the wire joins the from device and end 1 joins the to device.
            wire.ConnectorManager.Lookup(0).ConnectTo(a);
            wire.ConnectorManager.Lookup(1).ConnectTo(b);
            doc.AddElement(wire);
            wire.AddParameter("RBS_START_LEVEL_PARAM", StorageType.ElementId, from.LevelId, BuiltInParameter.RBS_START_LEVEL_PARAM);
            // The section is a plain string parameter; the statistics group rows by it, and an
            // empty string forms a group of its own.
            wire.AddParameter("截面", StorageType.String, section);
            return wire;
        }

        private static object Field(string type, string name)
        {
            // Reads a public static field of a plug-in type named in full; GetValue(null) works
            // because the field is static. It reaches a window that a command keeps after it
            // returns.
            return typeof(CreateSystem).Assembly.GetType(type).GetField(name).GetValue(null);
        }

        private static object Call(object target, string method, params object[] arguments)
        {
            // Finds an instance method, public or not, by its name alone and invokes it; an
            // overloaded name makes GetMethod throw, and a missing method fails the test with an
            // exception.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, arguments);
        }

        /// <summary>On a model file: the panel wires a lamp in its circuit and a switch in none; a socket is loose.</summary>
        [Fact]
        public void PanelSystemDetectByActiveView_ListsTheDevicesOfThePlanWithoutWireOrCircuit()
        {
            // The model file sits under Models next to the test assembly, so the path is built
            // from the assembly's location and not from the working directory.
            Document doc = ModelFile.Load(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(PowerSystemTests).Assembly.Location), "Models", "PowerSystem.model.xml"));

            Assert.Equal(Result.Succeeded, TestHost.Run(new CmdPanelSystemDetectByActiveView(), doc, out string message));

            // The command leaves its modeless window in a static field; the test reads the window
            // from there and closes it at the end.
            DlgPanelSystemDetectByActiveView dialog = (DlgPanelSystemDetectByActiveView)Field("CalriFen.PowerSystem.PanelSystemDetectCommand", "dlgViewDetect");
            // Only the socket and the switch are listed; the lamp, which is wired and in a
            // circuit, is not.
            Assert.Equal(new[] { "插座:插座", "开关:开关" }, dialog.lvwDeviceName.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.Text));
            // The title carries the level of the active view.
            Assert.Equal("配电检测—1F", dialog.Text);
            dialog.Close();
        }

        [Fact]
        public void PanelSystemDetect_ListsThePlansHoldingDevicesWithoutWire()
        {
            Document doc = Plan();
            doc.AddElement(new ViewPlan { Name = "2F", GenLevel = Level(doc, "2F"), ViewType = ViewType.FloorPlan });
            // The 2F plan gets a lamp with no wire, and 1F has no devices, so only 2F is listed;
            // Iszero is false because something was found.
            Device(doc, BuiltInCategory.OST_LightingFixtures, "吸顶灯", 5, "2F");

            Assert.Equal(Result.Succeeded, TestHost.Run(new CmdPanelSystemDetect(), doc, out string message));

            DlgPanelSystemDetect dialog = (DlgPanelSystemDetect)Field("CalriFen.PowerSystem.PanelSystemDetectCommand", "dlgDetect");
            Assert.Equal(new[] { "2F" }, dialog.lvwViewName.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.Text));
            Assert.False(dialog.Iszero);
            dialog.Close();
        }

        [Fact]
        public void PanelSystemDetect_AWiredPanelFeedingACircuitIsNotReported()
        {
            Document doc = Plan();
            FamilyInstance panel = Panel(doc);
            FamilyInstance light = Device(doc, BuiltInCategory.OST_LightingFixtures, "吸顶灯", 5);
            Wire(doc, panel, light);
            // Creating the circuit and choosing its panel are changes to the document, so they run
            // inside a transaction.
            using (Transaction t = new Transaction(doc, "circuit"))
            {
                t.Start();
                ElementSet set = new ElementSet();
                set.Insert(light);
                doc.Create.NewElectricalSystem(set, ElectricalSystemType.Other).SelectPanel(panel);
                t.Commit();
            }

            // Building the window directly runs the detection without the command; Iszero is true
            // because the wired panel feeding a circuit leaves nothing to report on the 1F plan.
            Assert.True(new DlgPanelSystemDetectByActiveView(new UIDocument(doc)).Iszero);
        }

        /// <summary>What the window's OK runs: panels named, their wired groups made circuits.</summary>
        [Fact]
        public void CreateSystem_MakesACircuitOfEachPanelsWiredGroupAndNamesThePanel()
        {
            Document doc = Plan();
            FamilyInstance panel = Panel(doc);
            FamilyInstance first = Device(doc, BuiltInCategory.OST_LightingFixtures, "吸顶灯", 5);
            FamilyInstance second = Device(doc, BuiltInCategory.OST_LightingFixtures, "吸顶灯", 10);
            FamilyInstance loose = Device(doc, BuiltInCategory.OST_LightingFixtures, "吸顶灯", 20);
            Wire(doc, panel, first);
            Wire(doc, first, second);
            // CreateSystem's OK normally fills these private fields; here reflection sets the
            // document, the window, the panel number prefix and the separator.
            CreateSystem command = new CreateSystem();
            foreach (KeyValuePair<string, object> field in new Dictionary<string, object> { { "doc", doc }, { "dlgSys", new DlgPowerSys() }, { "numPrefix", "AL" }, { "delimiter", "-" } })
            {
                typeof(CreateSystem).GetField(field.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(command, field.Value);
            }

            using (Transaction t = new Transaction(doc, "systems"))
            {
                t.Start();
                // Every panel that GetAllPanel returns is passed to CreatePanelSystemByPanel,
                // inside the transaction.
                Call(command, "CreatePanelSystemByPanel", command.GetAllPanel());
                t.Commit();
            }

            // Single: the chain panel→first→second makes exactly one circuit. The loose lamp has
            // no wire, so it gets none and its ElectricalSystems stays null.
            ElectricalSystem circuit = doc.Elements.OfType<ElectricalSystem>().Single();
            Assert.Equal(new[] { first.Id, second.Id }, circuit.Elements.Cast<Element>().Select(e => e.Id));
            Assert.Equal(panel.Id, circuit.BaseEquipment.Id);
            // The panel name is the prefix followed by a number, here AL and 1; the separator is
            // written to the panel as given.
            Assert.Equal("AL1", panel.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NAME).AsString());
            Assert.Equal("-", panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX_SEPARATOR).AsString());
            Assert.NotNull(panel.get_Parameter("导线截面"));
            Assert.Null(loose.MEPModel.ElectricalSystems);
        }

        /// <summary>What the data manager's OK runs: a circuit's edited row into its shared parameters.</summary>
        [Fact]
        public void SystemDataManager_WritesACircuitsEditedRowIntoItsParameters()
        {
            Document doc = Plan();
            FamilyInstance panel = Panel(doc);
            FamilyInstance light = Device(doc, BuiltInCategory.OST_LightingFixtures, "吸顶灯", 5);
            ElectricalSystem circuit;
            using (Transaction t = new Transaction(doc, "manage"))
            {
                t.Start();
                panel.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NAME).Set("AL1");
                ElementSet set = new ElementSet();
                set.Insert(light);
                circuit = doc.Create.NewElectricalSystem(set, ElectricalSystemType.Other);
                circuit.SelectPanel(panel);
                // The window is built inside the transaction after the circuit exists. It loads
                // the panel row (AL1) and the circuit row (1), whose parent is the panel's
                // UniqueId.
                DlgElectricSysManage dialog = new DlgElectricSysManage(new UIDocument(doc), null);
                Assert.Equal(Result.Succeeded, dialog.Result);
                Assert.Equal(new[] { "AL1", "1" }, dialog.DataBlocks.Select(b => b.StrNum));
                Assert.Equal(panel.UniqueId, dialog.DataBlocks[1].StrParentGUID);
                // Cells 1 and 2 of the circuit's row are edited as a user would edit them, then
                // btnOK_Click writes them back before the commit.
                dialog.dgvSystemData.Rows[1].Cells[1].Value = "BV";
                dialog.dgvSystemData.Rows[1].Cells[2].Value = "4";
                Call(dialog, "btnOK_Click", null, null);
                t.Commit();
            }

            Assert.Equal("BV", circuit.get_Parameter("导线类别").AsString());
            Assert.Equal("4", circuit.get_Parameter("导线截面").AsString());
            // The panel's row was not edited, so its parameter keeps the empty value.
            Assert.Equal("", panel.get_Parameter("导线类别").AsString());
        }

        /// <summary>What the update runs behind its message: the room's data into the space's comment.</summary>
        [Fact]
        public void UpdateSpaceInfo_WritesTheRoomsDataIntoTheSpacesComment()
        {
            Document doc = Plan();
            // The room and the space share a level and the point (4, 6, 0), and the room's 8 by 12
            // boundary contains that point. The space's comment starts empty.
            Room room = new Room { LevelId = Level(doc, "1F").Id };
            room.AddParameter("ROOM_NAME", StorageType.String, "办公室", BuiltInParameter.ROOM_NAME);
            room.AddParameter("ROOM_NUMBER", StorageType.String, "101", BuiltInParameter.ROOM_NUMBER);
            room.AddParameter("ROOM_DEPARTMENT", StorageType.String, "行政", BuiltInParameter.ROOM_DEPARTMENT);
            room.AddParameter("ALL_MODEL_INSTANCE_COMMENTS", StorageType.String, "南向", BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
            room.Location = new LocationPoint(new XYZ(4, 6, 0));
            room.Boundary = new[] { XYZ.Zero, new XYZ(8, 0, 0), new XYZ(8, 12, 0), new XYZ(0, 12, 0) };
            doc.AddElement(room);
            Space space = new Space { LevelId = room.LevelId, Location = new LocationPoint(new XYZ(4, 6, 0)) };
            space.AddParameter("ALL_MODEL_INSTANCE_COMMENTS", StorageType.String, "", BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
            doc.AddElement(space);

            using (Transaction t = new Transaction(doc, "update"))
            {
                t.Start();
                // UpdateSpaceInfo is called directly on the space, which skips the message box the
                // command ends with.
                Call(new CmdUpdateSpaceInfo(), "UpdateSpaceInfo", space);
                t.Commit();
            }

            // The comment joins the labelled room name, number, department and comment exactly as
            // shown, separators included.
            Assert.Equal("房间名称:办公室,房间编号:101部门:行政房间注释:南向", space.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString());
        }

        /// <summary>
        /// What the statistics window's OK runs, then the count behind it: the shipped electrical
        /// program's wires of the chosen levels, merged by section, in metres of conductor.
        /// </summary>
        [Fact]
        public void MaterialsStatistics_CountsTheChosenLevelsWiresBySectionInMetresOfConductor()
        {
            Document doc = Plan();
            FamilyInstance panel = Panel(doc);
            FamilyInstance near = Device(doc, BuiltInCategory.OST_LightingFixtures, "吸顶灯", 5 * Metre);
            FamilyInstance far = Device(doc, BuiltInCategory.OST_LightingFixtures, "吸顶灯", 7 * Metre);
            // On 1F, the wires run 5 m (panel to near) and 2 m (near to far) with section 2.5, and
            // 1 m (far to a lamp at 8 m) with an empty section. A fourth wire, 9 m long on 2F,
            // would also count as 2.5.
            Wire(doc, panel, near);
            Wire(doc, near, far);
            Wire(doc, far, Device(doc, BuiltInCategory.OST_LightingFixtures, "吸顶灯", 8 * Metre), "");
            Wire(doc, Device(doc, BuiltInCategory.OST_ElectricalEquipment, "配电箱", 0, "2F"), Device(doc, BuiltInCategory.OST_LightingFixtures, "吸顶灯", 9 * Metre, "2F"));
            // The form and the statistics read the document through the UI application that
            // TestHost.Open returns.
            ExternalCommandData cmdData = new ExternalCommandData(TestHost.Open(doc));

            using (MaterialsStatisticsForm form = new MaterialsStatisticsForm(cmdData, MaterialProgramInfos._Tag_TemplateType.NoExcelTempFile, false))
            {
                // Index 0 picks the first level as the top of the range. The OK turns that into a
                // StatisticsRange.Max of 0, which is 1F's elevation, and this keeps the 2F wire
                // out.
                form.cmbMaxLevel.SelectedIndex = 0;
                Call(form, "btnOK_Click", null, null);
                Assert.Equal(System.Windows.Forms.DialogResult.OK, form.DialogResult);
                // The form reports the first program id as the string "1", which is what the
                // lookup below is given.
                Assert.Equal("1", form.ProgramIdIndex);
            }
            Assert.Equal(0, StatisticsRange.Max);

            List<CombinationOfAttributes> attributes = new List<CombinationOfAttributes>();
            List<MaterialProgramInfos.FilterType> filters = null;
            string message = "";
            // Loads the attribute combinations of electrical program "1" for its material table;
            // the filters stay null and message collects any error text.
            TableInterface.GetStatisticsDetailsWithMaterialTable(SubjectType.Electric, cmdData, "电气材料表", "1", ref attributes, ref filters, ref message);
            StatisticsItems statistics = new StatisticsItems(cmdData);
            List<ElementDate> found = new List<ElementDate>();
            statistics.StatisticsItemsMethod(doc, "导线", ref found);
            // The elements found for 导线 are put into a table with that category's attributes and
            // then summed, one row per section.
            DataTable table = statistics.StatisticsAmount(statistics.CreateDataTable(attributes.Single(a => a.CategoryName == "导线"), found.Single()));
            // Puts the static range back to its full span so that later tests are not limited by
            // this test's choice of level.
            StatisticsRange.Min = double.MinValue;
            StatisticsRange.Max = double.MaxValue;

            Assert.Equal(new[] { "2.5", "" }, table.Rows.Cast<DataRow>().Select(r => r["截面"]));
            DataRow row = table.Rows[0];
            // (5 + 2) m × 4 conductors = 28 metres for section 2.5; counting the 2F wire's 36
            // would have made it 64.
            Assert.Equal(28m, System.Convert.ToDecimal(row[StatisticsItems._EQUIPMENTNUM]));
            Assert.Equal("米", row[StatisticsItems.UINTATTRIBUTE]);
            // The wire of no section is a row of its own, not summed into the 2.5 one.
            Assert.Equal(4m, System.Convert.ToDecimal(table.Rows[1][StatisticsItems._EQUIPMENTNUM]));
        }

        [Fact]
        public void MaterialsStatistics_AWiresLengthIsItsRunInPlanPlusItsDrop()
        {
            // From (0, 0, 2 m) to (3 m, 4 m, 0), the run in plan is √(3² + 4²) = 5 m and the drop
            // is 2 m, so the length is 7 m to two decimals, not the 5.39 m of the straight line.
            Wire wire = new Wire { Location = new LocationCurve(Line.CreateBound(new XYZ(0, 0, 2 * Metre), new XYZ(3 * Metre, 4 * Metre, 0))) };

            Assert.Equal(7, new StatisticsItems(new ExternalCommandData(TestHost.Open(Plan()))).GetWirelenth(wire), 2);
        }

        /// <summary>
        /// 024's HVAC statistics (its window first, then 024_WelviVioHVAC/Data/HVACData):
        /// the range its window sets keeps out the pipes of levels above it.
        /// </summary>
        [Fact]
        public void HVACMaterialsStatistics_CountsOnlyThePipesOfTheLevelsInTheRange()
        {
            Document doc = Plan();
            foreach (string level in new[] { "1F", "2F" })
            {
                // Two pipes on the same 10-foot line that differ only in their start level: one on
                // 1F at elevation 0 and one on 2F at three metres.
                Autodesk.Revit.DB.Plumbing.Pipe pipe = new Autodesk.Revit.DB.Plumbing.Pipe { Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_PipeCurves), Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(10, 0, 0))) };
                doc.AddElement(pipe);
                pipe.AddParameter("RBS_START_LEVEL_PARAM", StorageType.ElementId, Level(doc, level).Id, BuiltInParameter.RBS_START_LEVEL_PARAM);
            }
            // A Max of 0 plays the part of the window's choice of the first level; it is reset
            // right after the search so that it cannot carry into other tests.
            StatisticsRange.Max = 0;

            List<Element> pipes = WelviVio.HVAC.StatisticsItems.searchSystemObject<Autodesk.Revit.DB.Plumbing.Pipe>(doc, BuiltInCategory.OST_PipeCurves);
            StatisticsRange.Max = double.MaxValue;

            // Only the 1F pipe is kept, as read back through its start level parameter.
            Assert.Equal(new[] { Level(doc, "1F").Id }, pipes.Select(p => p.get_Parameter(BuiltInParameter.RBS_START_LEVEL_PARAM).AsElementId()));
        }

        [Fact]
        public void CableBridge_HandsTheTrayShortcutToTheHost()
        {
            // Only the command's Result is checked.
            Assert.Equal(Result.Succeeded, TestHost.Run(new CmdCableBridge(), Plan(), out string message));
        }
    }
}
