/*
 * xUnit tests for the duct-system checker, from finding the duct branch through design, the grid
 * and edit windows, the Excel book and the writing of sizes back to the model. TeeBranch builds a
 * small system in memory: a main duct into a tee, with a straight run and a side duct, each ending
 * at a terminal. SearchFrom turns a queued pick into the plugin's system object. DesignedDocument
 * first copies the spec tables into place with Tables, then wraps that system and runs design. The
 * plugin's non-public types are built through New and driven through Call and Field. The tests
 * share the static pick queue, the spec data folder and, during the Excel test, one environment
 * variable.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using ClosedXML.Excel;
using WelviVio.Controls;
using WelviVio.Temp;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Part 014, the duct-system checker. The command shows the modal main window once the branch
    /// is found, so after its start (tables, pick, search) the jobs are run as the window's menu
    /// and the grid's windows run them: design and check, the grid and the view, the duct and
    /// local-loss windows, the Excel book and the write-back to the model.
    /// </summary>
    public class DuctSystemTests
    {
        /// <summary>
        /// All the plugin types reached by name are looked up in this assembly.
        /// </summary>
        private static readonly Assembly Plugin = typeof(HYDuctSystem).Assembly;
        /// <summary>
        /// Metres per foot, used to convert the SI values of the tests into the feet the model
        /// stores.
        /// </summary>
        private const double Foot = 0.3048;

        private static object New(string type, params object[] args)
        {
            // Only types in the WelviVio.Temp namespace are reached this way. Non-public
            // constructors are allowed, and the constructor is chosen by the types of args.
            return Activator.CreateInstance(Plugin.GetType("WelviVio.Temp." + type), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
        }

        private static T Field<T>(object target, string field)
        {
            // Only non-public fields are found here; a public field name would make GetField
            // return null and the call throw.
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static Duct AddDuct(Document doc, XYZ start, XYZ end, double flowCubicMetresPerHour)
        {
            Duct duct = new Duct { Location = new LocationCurve(Line.CreateBound(start, end)), Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_DuctCurves) };
            // The flow is turned from m³/h into ft³/s: for 1500 m³/h, that is 0.4167 m³/s, which
            // over 0.3048³ gives about 14.71 ft³/s.
            duct.AddParameter("Flow", StorageType.Double, flowCubicMetresPerHour / 3600 / Math.Pow(Foot, 3), BuiltInParameter.RBS_DUCT_FLOW_PARAM);
            // Every duct starts at 500 x 250 mm, which is why the grid shows 500 before design.
            duct.AddParameter("Width", StorageType.Double, 0.5 / Foot, BuiltInParameter.RBS_CURVE_WIDTH_PARAM);
            duct.AddParameter("Height", StorageType.Double, 0.25 / Foot, BuiltInParameter.RBS_CURVE_HEIGHT_PARAM);
            doc.AddElement(duct);
            return duct;
        }

        private static FamilyInstance AddInstance(Document doc, BuiltInCategory category, MEPModel model, FamilyInstance fi, XYZ at, params XYZ[] directions)
        {
            fi.Category = doc.Settings.Categories.get_Item(category);
            fi.Location = new LocationPoint(at);
            fi.MEPModel = model;
            // Connector i gets directions[i], so the order of the directions fixes the connector
            // indexes used by Lookup. All connectors sit at the instance's point and share the 500
            // x 250 rectangular profile.
            for (int i = 0; i < directions.Length; i++)
                model.ConnectorManager.Add(new Connector(fi, i, at, directions[i], Domain.DomainHvac) { Shape = ConnectorProfileType.Rectangular, Width = 0.5 / Foot, Height = 0.25 / Foot });
            doc.AddElement(fi);
            return fi;
        }

        private static FamilyInstance AddTerminal(Document doc, XYZ at, XYZ direction, double flowCubicMetresPerHour)
        {
            FamilyInstance fi = new FamilyInstance();
            AddInstance(doc, BuiltInCategory.OST_DuctTerminal, new MEPModel(fi), fi, at, direction);
            // A terminal has one connector, index 0, and its flow is set in ft³/s like the duct
            // flows.
            fi.MEPModel.ConnectorManager.Lookup(0).Flow = flowCubicMetresPerHour / 3600 / Math.Pow(Foot, 3);
            return fi;
        }

        /// <summary>
        /// The main duct (10 m, 1500 m³/h) into a tee; on from the tee 10 m to a 1000 m³/h
        /// terminal, and from its side 8 m to a 500 m³/h terminal.
        /// </summary>
        private static Document TeeBranch(out Duct main, out Duct straight, out Duct side)
        {
            Document doc = new Document();
            // m is one metre in feet, so 10 * m is 10 m.
            double m = 1 / Foot;
            main = AddDuct(doc, new XYZ(0, 0, 0), new XYZ(10 * m, 0, 0), 1500);
            straight = AddDuct(doc, new XYZ(10 * m, 0, 0), new XYZ(20 * m, 0, 0), 1000);
            side = AddDuct(doc, new XYZ(10 * m, 0, 0), new XYZ(10 * m, 8 * m, 0), 500);
            FamilyInstance fi = new FamilyInstance();
            // The tee's connector 0 faces -X toward the main duct, 1 faces +X toward the straight
            // duct, and 2 faces +Y toward the side duct.
            FamilyInstance tee = AddInstance(doc, BuiltInCategory.OST_DuctFitting, new MechanicalFitting(fi) { PartType = PartType.Tee }, fi,
                new XYZ(10 * m, 0, 0), new XYZ(-1, 0, 0), new XYZ(1, 0, 0), new XYZ(0, 1, 0));
            FamilyInstance end = AddTerminal(doc, new XYZ(20 * m, 0, 0), new XYZ(-1, 0, 0), 1000);
            FamilyInstance sideEnd = AddTerminal(doc, new XYZ(10 * m, 8 * m, 0), new XYZ(0, -1, 0), 500);
            Transaction t = new Transaction(doc, "connect");
            t.Start();
            // Each duct's connector 1 is its end point, so the main duct's end meets the tee and
            // the search runs from the main duct's start at the origin.
            main.ConnectorManager.Lookup(1).ConnectTo(tee.MEPModel.ConnectorManager.Lookup(0));
            tee.MEPModel.ConnectorManager.Lookup(1).ConnectTo(straight.ConnectorManager.Lookup(0));
            tee.MEPModel.ConnectorManager.Lookup(2).ConnectTo(side.ConnectorManager.Lookup(0));
            straight.ConnectorManager.Lookup(1).ConnectTo(end.MEPModel.ConnectorManager.Lookup(0));
            side.ConnectorManager.Lookup(1).ConnectTo(sideEnd.MEPModel.ConnectorManager.Lookup(0));
            // The connections are made inside a transaction, which is committed before the
            // document is returned.
            t.Commit();
            return doc;
        }

        private static void Tables()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ductsystem-tables");
            Directory.CreateDirectory(folder);
            // The spec table is copied, with overwrite, into a folder of its own, and the data
            // access is pointed there. Repeated runs reuse the same folder.
            File.Copy(Path.Combine(LIB.Product.DataLocation, "HYDuctSpecifications.xml"), Path.Combine(folder, "HYDuctSpecifications.xml"), true);
            HYDataAccess.DataFolder = folder;
            Directory.CreateDirectory(LIB.Product.UserDataLocation);
            // The user data folder must exist before the user config file is created.
            LIB.Product.CreateUserConfigFile();
        }

        /// <summary>Searches the branch from the main duct's far end, as the command does.</summary>
        private static HYDuctSystem SearchFrom(Document doc, Duct first)
        {
            Autodesk.Revit.UI.Selection.Selection.Picks.Clear();
            // The pick lands at the origin, the main duct's free end.
            Autodesk.Revit.UI.Selection.Selection.Picks.Enqueue(new Reference(first) { GlobalPoint = new XYZ(0, 0, 0) });
            object search = New("Search");
            Assert.True((bool)Call(search, "Run", TestHost.Open(doc).ActiveUIDocument));
            object[] args = { null };
            // The method's out parameter is written back into args[0] by reflection, which is how
            // the system object is returned.
            Assert.True((bool)search.GetType().GetMethod("DumpIntoDuctSystem").Invoke(search, args));
            return (HYDuctSystem)args[0];
        }

        private static object DesignedDocument(Document doc, Duct first)
        {
            Tables();
            object document = New("HYDuctSystemDocument");
            document.GetType().GetProperty("DuctSystem").SetValue(document, SearchFrom(doc, first));
            // If design fails, the document's ErrorString becomes the assertion message.
            Assert.True((bool)Call(document, "OnDesign"), (string)document.GetType().GetProperty("ErrorString").GetValue(document));
            return document;
        }

        private static HYDuctStraight Straight(object document, Duct duct)
        {
            // Pipelines are matched to Revit ducts by the integer value of their ids. Cast throws
            // if any pipeline is not a straight duct.
            return ((HYDuctSystem)document.GetType().GetProperty("DuctSystem").GetValue(document)).Pipelines.Cast<HYDuctStraight>().Single(s => s.Id == duct.Id.IntegerValue);
        }

        [Fact]
        public void Command_without_a_pick_is_cancelled_after_putting_the_duct_tables_in_the_user_folder()
        {
            string message;
            // An empty document and no queued pick leave the command cancelled.
            Assert.Equal(Result.Cancelled, TestHost.Run(new CmdDuctSystemCheck(), new Document(), out message));
            // Even a cancelled run has already put the spec table in the data folder.
            Assert.True(File.Exists(Path.Combine(HYDataAccess.DataFolder, "HYDuctSpecifications.xml")));
        }

        [Fact]
        public void Search_from_the_picked_duct_gives_the_tee_and_a_branch_for_each_terminal()
        {
            Duct main, straight, side;
            Document doc = TeeBranch(out main, out straight, out side);
            HYDuctSystem system = SearchFrom(doc, main);
            // The system's pipelines are exactly the three ducts; the tee and terminals are not
            // among them.
            Assert.Equal(new[] { main.Id.IntegerValue, straight.Id.IntegerValue, side.Id.IntegerValue }.OrderBy(i => i), system.Pipelines.Select(p => p.Id).OrderBy(i => i));
            // The tee is reached as the main duct's Next, and its Side is the duct on connector 2.
            HYDuctTee tee = (HYDuctTee)system.Pipelines.Single(p => p.Id == main.Id.IntegerValue).Next;
            Assert.Equal(side.Id.IntegerValue, tee.Side.Id);
            // There is one branch for each terminal.
            Assert.Equal(2, system.Branches.Count);
            // The flow is held in m³/s: 1500 / 3600 ≈ 0.4167.
            Assert.Equal(1500.0 / 3600, system.Pipelines.Single(p => p.Id == main.Id.IntegerValue).Flow, 9);
        }

        [Fact]
        public void Design_sizes_each_duct_by_its_design_velocity_and_sums_its_losses()
        {
            Duct main, straight, side;
            Document doc = TeeBranch(out main, out straight, out side);
            object document = DesignedDocument(doc, main);
            HYDuctStraight s = Straight(document, main);
            // 1500 m³/h at 6 m/s needs 0.069 m²: 400x160 is the size the table gives.
            Assert.Equal(HYShapeProfile.Rectangular, s.Shape);
            Assert.Equal(new[] { 400, 160 }, new[] { s.Width, s.Height });
            // The velocity is 0.4167 m³/s over 0.4 x 0.16 = 0.064 m², about 6.51 m/s.
            double v = 1500.0 / 3600 / (0.4 * 0.16);
            Assert.Equal(v, s.Velocity, 9);
            // The hydraulic diameter is 4A over the perimeter: 4 x 0.064 / 1.12 ≈ 0.2286 m.
            double d = 4 * 0.4 * 0.16 / (2 * (0.4 + 0.16));
            // The Reynolds number uses an air viscosity of 15.06e-6 m²/s, about 98,800 here. The
            // relative roughness is 0.15 mm over d, about 0.00066.
            double lambda = Hydrokinetics.x_TF_CW(v * d / 15.06e-6, 0.00015 / d);
            // Rm is the Darcy-Weisbach loss per metre, λ / d · ρv² / 2, with air at 1.205 kg/m³.
            Assert.Equal(lambda / d * 1.205 * v * v / 2, s.Rm, 9);
            // The main duct is 10 m long, so its friction loss is 10 Rm.
            Assert.Equal(s.Rm * 10, s.FrictionalResistance, 9);
            // The side duct carries the tee's side loss: ζ referred to its own velocity.
            HYDuctStraight sideDuct = Straight(document, side);
            // The dynamic pressure uses the side duct's own velocity, not the main's.
            Assert.Equal(sideDuct.Coefficient * 1.205 * sideDuct.Velocity * sideDuct.Velocity / 2, sideDuct.ShockResistance, 9);
            Assert.True(sideDuct.Coefficient > 1);
            // The tee's side ζ: the branch correlation of the inflow and the side duct's own flow and section.
            Assert.Equal(Hydrokinetics.DistributaryCLR_90Rectangle_B(s.Flow, s.Section.Area, sideDuct.Flow, sideDuct.Section.Area), ((HYDuctTee)s.Next).SideCofficient, 9);
            // A duct's total resistance is its friction loss plus its local loss.
            Assert.Equal(sideDuct.FrictionalResistance + sideDuct.ShockResistance, sideDuct.Resistance, 9);
        }

        [Fact]
        public void Main_window_shows_the_system_in_its_grid_and_refreshes_it_after_design()
        {
            Duct main, straight, side;
            Document doc = TeeBranch(out main, out straight, out side);
            Tables();
            // The main form is built on the active UI document without being shown.
            using (Form form = (Form)New("MainForm", TestHost.Open(doc).ActiveUIDocument))
            {
                // Attach hands the searched system to the window, which fills its grid.
                Call(form, "Attach", SearchFrom(doc, main));
                Assert.Equal(3, form.MainMenuStrip.Items.Count);
                object view = Field<object>(form, "m_view");
                // The DataGridView sits one level down, inside the view's grid object.
                DataGridView grid = Field<DataGridView>(Field<object>(view, "grid"), "grid");
                Assert.Equal(3, grid.Rows.Count);
                // Before design the grid shows the model's 500 mm width.
                Assert.Equal("500", grid.Rows[0].Cells["Width"].Value);
                Assert.True((bool)Call(Field<object>(form, "m_document"), "OnDesign"));
                // UpdateData is called with false to refresh the grid from the designed values.
                Call(view, "UpdateData", false);
                // Rows carry the Revit duct id in their Tag, which is how the main duct's row is
                // found.
                Assert.Equal("400", grid.Rows.Cast<DataGridViewRow>().Single(r => (int)r.Tag == main.Id.IntegerValue).Cells["Width"].Value);
                // The grid shows the flow per hour; the duct keeps it per second.
                Assert.Equal(1500.0 / 3600, Straight(Field<object>(form, "m_document"), main).Flow, 6);
            }
        }

        [Fact]
        public void Duct_window_recalculates_the_duct_for_the_width_typed_and_hands_it_back()
        {
            Duct main, straight, side;
            Document doc = TeeBranch(out main, out straight, out side);
            object document = DesignedDocument(doc, main);
            HYDuctStraight s = Straight(document, main);
            // The edit window is built on the main duct after design, when it is 400 x 160.
            using (Form form = (Form)New("DuctModifyForm", s, document))
            {
                Field<CheckBox>(form, "checkBoxWidth").Checked = true;
                Field<HYComboBox>(form, "hyComboBoxWidth").Text = "500";
                // Modify is run through its private click handler; it closes the window with OK
                // and sets the width properties.
                Call(form, "buttonModify_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.True((bool)form.GetType().GetProperty("ModifyWidth").GetValue(form));
                Assert.Equal(500, form.GetType().GetProperty("SectionWidth").GetValue(form));
            }
            Assert.Equal(500, s.Width);
            // After the window closes, the duct is 500 wide and keeps its 160 height: 0.4167 /
            // (0.5 x 0.16) ≈ 5.21 m/s.
            Assert.Equal(1500.0 / 3600 / (0.5 * 0.16), s.Velocity, 9);
        }

        [Fact]
        public void Local_loss_window_saves_the_coefficient_typed_and_check_uses_it()
        {
            Duct main, straight, side;
            Document doc = TeeBranch(out main, out straight, out side);
            object document = DesignedDocument(doc, main);
            HYDuctStraight sideDuct = Straight(document, side);
            using (Form form = (Form)New("DuctAttachInfoForm", sideDuct, false))
            {
                DataGridView grid = Field<DataGridView>(form, "hyGridView1");
                // Each grid row's Tag holds an AttachObject, and the tee's row is the one whose
                // Object is the tee.
                DataGridViewRow teeRow = grid.Rows.Cast<DataGridViewRow>().Single(r => ((HYPipeline.AttachObject)r.Tag).Object is HYDuctTee);
                // Column 1 holds the coefficient, typed as text.
                teeRow.Cells[1].Value = "1.5";
                Call(form, "btnOK_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            // The check reruns the losses with the saved coefficient and does not overwrite it.
            Assert.True((bool)Call(document, "OnCheck"));
            Assert.Equal(1.5, sideDuct.Coefficient, 9);
            // The side duct's local loss now uses ζ = 1.5 with its own velocity.
            Assert.Equal(1.5 * 1.205 * sideDuct.Velocity * sideDuct.Velocity / 2, sideDuct.ShockResistance, 9);
        }

        [Fact]
        public void Excel_book_holds_the_calculation_sheet_with_one_row_a_duct()
        {
            Duct main, straight, side;
            Document doc = TeeBranch(out main, out straight, out side);
            object document = DesignedDocument(doc, main);
            string folder = Path.Combine(Path.GetTempPath(), "ductsystem-excel-" + Guid.NewGuid().ToString("N"));
            // The variable names the folder the book is written to; it is cleared in finally so
            // later tests do not pick it up.
            Environment.SetEnvironmentVariable("EXCEL_STANDIN_FOLDER", folder);
            try
            {
                Assert.True((bool)Call(document, "OnExcel", new object[] { null }), (string)document.GetType().GetProperty("ErrorString").GetValue(document));
            }
            finally
            {
                Environment.SetEnvironmentVariable("EXCEL_STANDIN_FOLDER", null);
            }
            // Exactly one .xlsx file must be found in that folder.
            using (XLWorkbook workbook = new XLWorkbook(Directory.GetFiles(folder, "*.xlsx").Single()))
            {
                IXLWorksheet sheet = workbook.Worksheet("风管水力计算书");
                IXLCell header = sheet.CellsUsed().First(c => c.GetString() == "风量(m³/h)");
                // The three cells under the flow header hold one duct each. The flows are in m³/h,
                // and they are sorted because the row order is not fixed.
                double[] flows = Enumerable.Range(1, 3).Select(i => sheet.Cell(header.Address.RowNumber + i, header.Address.ColumnNumber).GetDouble()).ToArray();
                Assert.Equal(new[] { 500.0, 1000.0, 1500.0 }, flows.OrderBy(f => f));
                Assert.True(workbook.Worksheets.Contains("局阻信息"));
            }
        }

        [Fact]
        public void Assigning_back_sets_the_designed_sizes_on_the_ducts_and_the_tee()
        {
            Duct main, straight, side;
            Document doc = TeeBranch(out main, out straight, out side);
            object document = DesignedDocument(doc, main);
            // Update writes the designed sizes into the Revit elements, converting mm to feet.
            Assert.True((bool)Call(New("RevitDuctSystemUpdate", document, doc), "Update"));
            // 400 mm is written as 0.4 / 0.3048 ≈ 1.312 ft.
            Assert.Equal(0.4 / Foot, main.get_Parameter(BuiltInParameter.RBS_CURVE_WIDTH_PARAM).AsDouble(), 9);
            Assert.Equal(0.16 / Foot, main.get_Parameter(BuiltInParameter.RBS_CURVE_HEIGHT_PARAM).AsDouble(), 9);
            HYDuctStraight sideDuct = Straight(document, side);
            // The side duct's designed width goes from mm to m to feet.
            Assert.Equal(sideDuct.Width / 1000.0 / Foot, side.get_Parameter(BuiltInParameter.RBS_CURVE_WIDTH_PARAM).AsDouble(), 9);
            FamilyInstance tee = doc.Elements.OfType<FamilyInstance>().Single(f => f.MEPModel is MechanicalFitting);
            // The tee's connector 0 takes the main duct's new width.
            Assert.Equal(0.4 / Foot, tee.MEPModel.ConnectorManager.Lookup(0).Width, 9);
        }

        [Fact]
        public void A_pick_outside_the_duct_system_is_asked_again_and_no_pick_ends_the_search()
        {
            Duct main, straight, side;
            Document doc = TeeBranch(out main, out straight, out side);
            Element other = doc.AddElement(new Wall { Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls) });
            Autodesk.Revit.UI.Selection.Selection.Picks.Clear();
            // The wall is the only queued pick and is not part of a duct system.
            Autodesk.Revit.UI.Selection.Selection.Picks.Enqueue(new Reference(other));
            // The wall pick is refused, the search asks again, and the now empty queue ends it
            // with false.
            Assert.False((bool)Call(New("Search"), "Run", TestHost.Open(doc).ActiveUIDocument));
            // The queue is empty, showing that the refused pick was followed by a second request.
            Assert.Empty(Autodesk.Revit.UI.Selection.Selection.Picks);
        }

        [Fact]
        public void Rectangular_elbow_and_45_degree_branch_coefficients()
        {
            // The round elbow value at 90° with 1.5 is the base that the rectangular factors
            // scale.
            double round = Hydrokinetics.SyphonDragLocalIndexRound(Math.PI / 2, 1.5);
            Assert.Equal(round, Hydrokinetics.SyphonCLR_Rectangle(Math.PI / 2, 1.0, 1.5), 12);
            // The second argument picks the factor: 1.0 gives the round value, 0.25 gives 1.3
            // times it, and 2.5 gives 0.85 times it.
            Assert.Equal(round * 1.3, Hydrokinetics.SyphonCLR_Rectangle(Math.PI / 2, 0.25, 1.5), 12);
            Assert.Equal(round * 0.85, Hydrokinetics.SyphonCLR_Rectangle(Math.PI / 2, 2.5, 1.5), 12);
            // Equal velocities in the branch and the main: (2 - √2) / 1.
            Assert.Equal(2 - Math.Sqrt(2), Hydrokinetics.DistributaryCLR_45Circle_B(1, 1, 0.5, 0.5), 12);
        }
    }
}
