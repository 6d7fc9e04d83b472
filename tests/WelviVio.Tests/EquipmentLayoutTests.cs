/*
 * Builds a small plan through the test host, queues picks, and runs the equipment layout commands
 * with what the layout dialog hands over after OK. It then checks the family instances, names,
 * connectors and wires those commands leave in the document. Plan makes the document, level, plan
 * view and one lighting-fixture type, and returns command data around the opened host. DialogOk
 * drives the dialog by invoking its private Load and OK handlers through reflection; Click presses
 * a toolstrip button between the two. The pick queue is static, so each test clears it and fills
 * it after the dialog runs and before the command, whose loop ends when the queue is empty. Placed
 * returns points in a fixed order so that assertions can index them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CalriFen.EquipmentLayout;
using SolneRio.DataManager;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 022's equipment layouts, run as the layout dialog's OK runs them (its layout chosen), on a
    /// plan with one lamp type; picks come from the host's queue and Esc ends each layout.
    /// </summary>
    public class EquipmentLayoutTests
    {
        /// <summary>
        /// The document and the symbol come back through out parameters, so callers can change the
        /// type's category or add parameters before a command runs.
        /// </summary>
        private static ExternalCommandData Plan(out Document doc, out FamilySymbol lamp)
        {
            doc = new Document();
            Level level = (Level)doc.AddElement(new Level { Name = "1F" });
            doc.ActiveView = (View)doc.AddElement(new ViewPlan { Name = "1F", GenLevel = level });
            lamp = (FamilySymbol)doc.AddElement(new FamilySymbol { Name = "筒灯" });
            // The lighting-fixture category is given after the symbol is added; tests that need
            // cabinets overwrite it.
            lamp.Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_LightingFixtures);
            return new ExternalCommandData(TestHost.Open(doc));
        }

        private static List<XYZ> Placed(Document doc)
        {
            // Sorting by Y and then X makes the order independent of the order of creation. In a 2
            // x 2 grid, index 0 is the lowest-left point and index 3 the highest-right.
            return new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Select(f => (f.Location as LocationPoint).Point).OrderBy(p => p.Y).ThenBy(p => p.X).ToList();
        }

        [Fact]
        public void VolumeArrange_LinesUpNamedCabinetsByTheirWidthFromThePickedPoint()
        {
            ExternalCommandData cmdData = Plan(out Document doc, out FamilySymbol cabinet);
            // The cabinet type gets the electrical-equipment category and the two parameters the
            // command reads; the 0.8 width becomes the step between cabinets.
            cabinet.Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_ElectricalEquipment);
            cabinet.AddParameter("配电柜宽度", StorageType.Double, 0.8);
            cabinet.AddParameter("配电柜厚度", StorageType.Double, 0.6);
            // The queue is shared static state, so it is emptied before the single pick at x = 1
            // is queued.
            Selection.Picks.Clear();
            Selection.Picks.Enqueue(new XYZ(1, 2, 0));

            // Four cabinets stand from the pick, each 0.8 on from the last: 1, 1.8, 2.6 and 3.4.
            new CmdVolumeArrange(cmdData, cabinet, 0);

            List<FamilyInstance> cabinets = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
            Assert.Equal(4, cabinets.Count);
            // Rounding to six places absorbs the floating error that the repeated 0.8 steps add.
            Assert.Equal(new[] { 1.0, 1.8, 2.6, 3.4 }, cabinets.Select(c => System.Math.Round((c.Location as LocationPoint).Point.X, 6)));
            // Each cabinet's panel name carries its number in placement order.
            Assert.Equal(new[] { "AP1", "AP2", "AP3", "AP4" }, cabinets.Select(c => c.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NAME).AsString()));
        }

        private static FamilyLibDatabase Library()
        {
            // The electrical library for version 2014; the dialog takes its category rows from it.
            return FamilyLibDatabase.GetSqliteDB(SubjectType.Electric, "2014");
        }

        /// <summary>The layout dialog as LayoutAnyType builds it for a command, loaded (its saved choice restored) and OK pressed.</summary>
        private static DlgLampLayoutForm DialogOk(ExternalCommandData cmdData, string category, List<string> layouts, EquipmentType type, Action<DlgLampLayoutForm> beforeOk = null)
        {
            // Lamps use the constructor without a title. Every other category passes its own name,
            // followed by a fixed suffix, as the dialog's title.
            DlgLampLayoutForm dlg = type == EquipmentType.Lamp ? new DlgLampLayoutForm(Library().CategoryTable[category], cmdData, layouts, type)
                : new DlgLampLayoutForm(Library().CategoryTable[category], cmdData, category + "布置", layouts, type);
            // The private Load handler restores the saved layout choice, as it would when the
            // dialog opens.
            typeof(DlgLampLayoutForm).GetMethod("DlgLampLayoutForm_Load", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { dlg, EventArgs.Empty });
            // beforeOk runs after the restored choice and before OK, so a button it clicks decides
            // the layout that OK reads.
            beforeOk?.Invoke(dlg);
            // OK fills LayoutType, m_equipSym, subType and m_intType, which the tests then hand to
            // the commands.
            typeof(DlgLampLayoutForm).GetMethod("btnOk_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dlg, new object[] { dlg, EventArgs.Empty });
            return dlg;
        }

        [Theory]
        [InlineData("消防", EquipmentType.fire, "手动报警按钮", "标准")]
        [InlineData("插座", EquipmentType.Socket, "单相插座", "10A")]
        [InlineData("开关", EquipmentType.Switch, "单联开关", "10A")]
        public void FireSocketSwitch_OkPlacesTheLibrarysTypeAtEachPickUntilEsc(string category, EquipmentType type, string family, string typeName)
        {
            ExternalCommandData cmdData = Plan(out Document doc, out _);
            DlgLampLayoutForm dlg = DialogOk(cmdData, category, new List<string> { "Any" }, type);
            // With the single layout "Any", the dialog chooses free placement.
            Assert.Equal((int)EquipmentLayoutMethod.自由布置, dlg.LayoutType);
            Selection.Picks.Clear();
            Selection.Picks.Enqueue(new XYZ(1, 2, 0));
            Selection.Picks.Enqueue(new XYZ(3, 4, 0));

            // Each queued pick places one device. The third request finds the queue empty and ends
            // the loop, so two picks leave two instances.
            new RandomLayOut(cmdData, dlg.m_equipSym, dlg.subType, type);

            List<FamilyInstance> placed = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
            Assert.Equal(2, placed.Count);
            // The placed type is the library's: its family name is the library family with the HY_
            // prefix, and its type name matches the row's.
            Assert.All(placed, f => Assert.Equal("HY_" + family + ":" + typeName, f.Symbol.Family.Name + ":" + f.Symbol.Name));
            Assert.True((placed[1].Location as LocationPoint).Point.IsAlmostEqualTo(new XYZ(3, 4, 0)));
            // The library's family gives each placed device its electrical connector, where it stands, for wiring.
            Connector connector = placed[1].MEPModel.ConnectorManager.Lookup(0);
            // The connector must be electrical and must lie on the device's own point for wiring
            // to use it.
            Assert.Equal(Domain.DomainElectrical, connector.Domain);
            Assert.True(connector.Origin.IsAlmostEqualTo(new XYZ(3, 4, 0)));
        }

        [Fact]
        public void SwitchBoxes_OkLinesUpTheLibrarysCabinetsByTheirWidth()
        {
            ExternalCommandData cmdData = Plan(out Document doc, out _);
            // The layout list is empty; the cabinet category's dialog still yields the library's
            // cabinet type.
            DlgLampLayoutForm dlg = DialogOk(cmdData, "配电柜", new List<string>(), EquipmentType.SwitchBoxes);
            Selection.Picks.Clear();
            Selection.Picks.Enqueue(new XYZ(0, 0, 0));

            // The library cabinet is 800 mm wide, so from the pick at the origin each cabinet
            // stands 800 mm on from the last.
            new CmdVolumeArrange(cmdData, dlg.m_equipSym, 0);

            List<FamilyInstance> cabinets = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();
            Assert.Equal(4, cabinets.Count);
            Assert.All(cabinets, c => Assert.Equal("800x600", c.Symbol.Name));
            // Positions are in feet; times 304.8 they become millimetres: 0, 800, 1600 and 2400.
            Assert.Equal(new[] { 0, 800, 1600, 2400 }, cabinets.Select(c => (int)Math.Round((c.Location as LocationPoint).Point.X * 304.8)));
        }

        private static void Click(DlgLampLayoutForm dlg, string button)
        {
            // The toolstrip is a private field of the dialog, so it is read by reflection.
            System.Windows.Forms.ToolStrip strip = (System.Windows.Forms.ToolStrip)typeof(DlgLampLayoutForm).GetField("toolStrip1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dlg);
            // The strip is laid out before the item is clicked, as it would be in a shown window.
            strip.PerformLayout();
            // Items are looked up by their control name, such as tsBtnRect.
            strip.Items[button].PerformClick();
        }

        [Fact]
        public void LampLayout_OkWithTheRectangleLaysTheLibrarysLampInRowsByColumnsInsideTheCorners()
        {
            ExternalCommandData cmdData = Plan(out Document doc, out _);
            // The rectangle button is clicked after Load and before OK, so it overrides the
            // restored choice.
            DlgLampLayoutForm dlg = DialogOk(cmdData, "灯具", new List<string>(), EquipmentType.Lamp, d => Click(d, "tsBtnRect"));
            Assert.Equal((int)EquipmentLayoutMethod.矩形布置, dlg.LayoutType);
            Selection.Picks.Clear();
            Selection.Picks.Enqueue(new XYZ(0, 0, 0));
            // The two picks are opposite corners of the rectangle.
            Selection.Picks.Enqueue(new XYZ(10, 10, 0));

            // Between (0,0) and (10,10), the 2 x 2 grid puts each lamp in the middle of a 5 ft
            // cell, so x and y are 2.5 or 7.5.
            new RectLayout(cmdData, dlg.m_equipSym, dlg.subType, dlg.m_intType);

            List<XYZ> points = Placed(doc);
            Assert.Equal(4, points.Count);
            Assert.True(points[0].IsAlmostEqualTo(new XYZ(2.5, 2.5, 0)));
            Assert.True(points[3].IsAlmostEqualTo(new XYZ(7.5, 7.5, 0)));
            // Every lamp is the library's D300 type.
            Assert.All(new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>(), f => Assert.Equal("HY_吸顶灯:D300", f.Symbol.Family.Name + ":" + f.Symbol.Name));
        }

        [Fact]
        public void LampLayout_OkWithTheDragLineLaysTheLibrarysLampAlongThePickedLineAndWiresThemInARow()
        {
            ExternalCommandData cmdData = Plan(out Document doc, out _);
            DlgLampLayoutForm dlg = DialogOk(cmdData, "灯具", new List<string>(), EquipmentType.Lamp, d => Click(d, "tsBtnLine"));
            Selection.Picks.Clear();
            Selection.Picks.Enqueue(new XYZ(0, 0, 0));
            Selection.Picks.Enqueue(new XYZ(20, 0, 0));

            // Along the 20 ft line, the lamps stand 4 ft apart with half a spacing at each end: 2,
            // 6, 10, 14 and 18.
            new DragLineLayout(cmdData, dlg.m_equipSym, dlg.subType, dlg.m_intType);

            Assert.Equal(new[] { 2.0, 6, 10, 14, 18 }, Placed(doc).Select(p => Math.Round(p.X, 6)));
            // 连线, on as the window opens: a wire from each lamp to the next.
            Assert.Equal(4, doc.Elements.OfType<Autodesk.Revit.DB.Electrical.Wire>().Count());
            // Every lamp, the two end lamps included, ends up with a connected connector.
            Assert.All(doc.Elements.OfType<FamilyInstance>(), lamp => Assert.True(lamp.MEPModel.ConnectorManager.Lookup(0).IsConnected));
        }

        [Fact]
        public void Ok_LampToolStripsButtonsAreTheMethodsLayoutAnyTypeDispatchesOn()
        {
            // Only the command data is needed here; the document and the lamp type are discarded.
            ExternalCommandData cmdData = Plan(out _, out _);
            // Each toolstrip button is paired with the layout method that its click must select.
            foreach (var button in new Dictionary<string, EquipmentLayoutMethod> { { "tsBtnArc", EquipmentLayoutMethod.弧形布置 }, { "tsBtnRect", EquipmentLayoutMethod.矩形布置 }, { "tsBtnLine", EquipmentLayoutMethod.拖拽布线 }, { "tsBtnAny", EquipmentLayoutMethod.自由布置 } })
            {
                // A fresh dialog is built and OK'd for each button, on the same command data.
                DlgLampLayoutForm dlg = DialogOk(cmdData, "灯具", new List<string>(), EquipmentType.Lamp, d => Click(d, button.Key));
                Assert.Equal((int)button.Value, dlg.LayoutType);
            }
        }
    }
}
