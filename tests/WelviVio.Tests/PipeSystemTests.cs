/*
 * Checks the pipe system design code, reaching its types and members by name through reflection on
 * the assembly that holds HYPipeSystem. Each test builds a small document (two pipes joined end to
 * end, or a main splitting at a tee into two runs that end at equipment), with lengths and flows
 * given in metres and m³/h and converted to feet and ft³/s. The tests then copy the specifications
 * table into a temporary folder, queue a pick on the first pipe, run Search and dump its result
 * into an HYPipeSystem. They attach that system to an HYPipeSystemDocument and design it, then
 * check sizes, losses, saving, the Excel book and the diameters written back to the model. The
 * friction and loss formulas are also checked directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using ClosedXML.Excel;
using WelviVio.Temp;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Parts 018, 019 and 021. The command shows the modal main window once the branch is found,
    /// so after its start (tables, pick, search) the jobs are run as the window's menu runs them:
    /// design and check, the Excel book and the write-back to the model.
    /// </summary>
    public class PipeSystemTests
    {
        /// <summary>
        /// The assembly in which New looks up type names.
        /// </summary>
        private static readonly Assembly Temp = typeof(HYPipeSystem).Assembly;

        private static object New(string type, params object[] args)
        {
            // The name is prefixed with the WelviVio.Temp namespace, and non-public constructors
            // are accepted as well as public ones.
            return Activator.CreateInstance(Temp.GetType("WelviVio.Temp." + type), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
        }

        private static object Call(object target, string method, params object[] args)
        {
            // GetMethod with a name and no binding flags finds public members only.
            return target.GetType().GetMethod(method).Invoke(target, args);
        }

        private static object Get(object target, string property)
        {
            // GetProperty with a name and no binding flags finds public members only.
            return target.GetType().GetProperty(property).GetValue(target);
        }

        private static Pipe AddPipe(Document doc, XYZ start, XYZ end, double flowCubicFeetPerSecond)
        {
            // This document has no pipe type or level, only the geometry and the category.
            Pipe pipe = new Pipe { Location = new LocationCurve(Line.CreateBound(start, end)), Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_PipeCurves) };
            // The flow is in ft³/s, the unit the parameter is given in here.
            pipe.AddParameter("Flow", StorageType.Double, flowCubicFeetPerSecond, BuiltInParameter.RBS_PIPE_FLOW_PARAM);
            pipe.AddParameter("Diameter", StorageType.Double, 0.1, BuiltInParameter.RBS_PIPE_DIAMETER_PARAM);
            doc.AddElement(pipe);
            return pipe;
        }

        /// <summary>Two pipes joined end to end: 10 m³/h along 10 m and 20 m.</summary>
        private static Document TwoPipes(out Pipe first, out Pipe second)
        {
            Document doc = new Document();
            // 10 m³/h divided by 3600 gives m³/s, and dividing by 0.3048³ (about 0.0283 m³ per
            // ft³) gives about 0.0981 ft³/s.
            double flow = 10.0 / 3600 / Math.Pow(0.3048, 3);
            // 10 m is 10 / 0.3048, about 32.81 ft, and the second pipe covers the next 20 m.
            first = AddPipe(doc, new XYZ(0, 0, 0), new XYZ(10 / 0.3048, 0, 0), flow);
            second = AddPipe(doc, new XYZ(10 / 0.3048, 0, 0), new XYZ(30 / 0.3048, 0, 0), flow);
            Transaction t = new Transaction(doc, "connect");
            t.Start();
            // The first pipe's end is joined to the second pipe's start.
            first.ConnectorManager.Lookup(1).ConnectTo(second.ConnectorManager.Lookup(0));
            t.Commit();
            return doc;
        }

        private static FamilyInstance AddInstance(Document doc, BuiltInCategory category, MEPModel model, FamilyInstance fi, XYZ at, double[] flows, params XYZ[] directions)
        {
            // Each instance gets its own family and a symbol to serve as its type.
            Family family = (Family)doc.AddElement(new Family { Name = category.ToString() });
            fi.TypeId = doc.AddElement(new FamilySymbol { Name = "标准", Family = family }).Id;
            fi.Category = doc.Settings.Categories.get_Item(category);
            fi.Location = new LocationPoint(at);
            fi.MEPModel = model;
            for (int i = 0; i < directions.Length; i++)
                model.ConnectorManager.Add(new Connector(fi, i, at, directions[i], Domain.DomainPiping) { Radius = 0.05, Flow = flows[i] });
            doc.AddElement(fi);
            return fi;
        }

        private static FamilyInstance AddEquipment(Document doc, XYZ at, XYZ direction, double flow)
        {
            FamilyInstance fi = new FamilyInstance();
            // Equipment has a single connector, index 0.
            return AddInstance(doc, BuiltInCategory.OST_MechanicalEquipment, new MechanicalEquipment(fi), fi, at, new[] { flow }, direction);
        }

        /// <summary>
        /// The main pipe (10 m, 20 m³/h) into a tee; on from the tee 10 m at 14 m³/h to a
        /// unit of equipment, and from its side 8 m at 6 m³/h to another.
        /// </summary>
        private static Document TeeBranch(out Pipe main, out Pipe straight, out Pipe side)
        {
            Document doc = new Document();
            // m is feet per metre, and q is ft³/s per m³/h.
            double m = 1 / 0.3048, q = 1 / 3600.0 / Math.Pow(0.3048, 3);
            main = AddPipe(doc, new XYZ(0, 0, 0), new XYZ(10 * m, 0, 0), 20 * q);
            straight = AddPipe(doc, new XYZ(10 * m, 0, 0), new XYZ(20 * m, 0, 0), 14 * q);
            side = AddPipe(doc, new XYZ(10 * m, 0, 0), new XYZ(10 * m, 8 * m, 0), 6 * q);
            FamilyInstance fi = new FamilyInstance();
            // Connector 0 faces −X toward the main, connector 1 faces +X along the run, and
            // connector 2 faces +Y to the side. The flows balance: 20 = 14 + 6.
            FamilyInstance tee = AddInstance(doc, BuiltInCategory.OST_PipeFitting, new MechanicalFitting(fi) { PartType = PartType.Tee }, fi,
                new XYZ(10 * m, 0, 0), new[] { 20 * q, 14 * q, 6 * q }, new XYZ(-1, 0, 0), new XYZ(1, 0, 0), new XYZ(0, 1, 0));
            FamilyInstance end = AddEquipment(doc, new XYZ(20 * m, 0, 0), new XYZ(-1, 0, 0), 14 * q);
            FamilyInstance sideEnd = AddEquipment(doc, new XYZ(10 * m, 8 * m, 0), new XYZ(0, -1, 0), 6 * q);
            Transaction t = new Transaction(doc, "connect");
            t.Start();
            // The main flows into the tee, the tee feeds the straight run and the side pipe, and
            // each of those ends at a unit of equipment.
            main.ConnectorManager.Lookup(1).ConnectTo(tee.MEPModel.ConnectorManager.Lookup(0));
            tee.MEPModel.ConnectorManager.Lookup(1).ConnectTo(straight.ConnectorManager.Lookup(0));
            tee.MEPModel.ConnectorManager.Lookup(2).ConnectTo(side.ConnectorManager.Lookup(0));
            straight.ConnectorManager.Lookup(1).ConnectTo(end.MEPModel.ConnectorManager.Lookup(0));
            side.ConnectorManager.Lookup(1).ConnectTo(sideEnd.MEPModel.ConnectorManager.Lookup(0));
            t.Commit();
            return doc;
        }

        private static HYPipeSpecifications Tables()
        {
            // The specifications file is copied into a fixed temporary folder, and DataFolder is
            // pointed at it, so the design reads that copy.
            string folder = Path.Combine(Path.GetTempPath(), "pipesystem-tables");
            Directory.CreateDirectory(folder);
            File.Copy(Path.Combine(LIB.Product.DataLocation, "HYPipeSpecifications.xml"), Path.Combine(folder, "HYPipeSpecifications.xml"), true);
            HYDataAccess.DataFolder = folder;
            return HYDataAccess.GetPipeSpecifications();
        }

        /// <summary>Searches the branch from the first pipe as the command does.</summary>
        private static HYPipeSystem SearchFrom(Document doc, Pipe first)
        {
            // The pick queue is static, so it is cleared first to drop anything left by an earlier
            // test. The pick point at the origin is the first pipe's start in both layouts.
            Autodesk.Revit.UI.Selection.Selection.Picks.Clear();
            Autodesk.Revit.UI.Selection.Selection.Picks.Enqueue(new Reference(first) { GlobalPoint = new XYZ(0, 0, 0) });
            object search = New("Search");
            // Run is given the UI document of a host opened on this document.
            Assert.True((bool)Call(search, "Run", TestHost.Open(doc).ActiveUIDocument));
            object[] args = { null };
            // DumpIntoPipeSystem returns the system through an out parameter, which Invoke writes
            // back into args[0].
            Assert.True((bool)search.GetType().GetMethod("DumpIntoPipeSystem").Invoke(search, args));
            return (HYPipeSystem)args[0];
        }

        private static object DesignedDocument(Document doc, Pipe first)
        {
            // Called only for its side effect of setting DataFolder, and its return value is
            // dropped.
            Tables();
            object document = New("HYPipeSystemDocument");
            document.GetType().GetProperty("PipeSystem").SetValue(document, SearchFrom(doc, first));
            // The main window's view reads the specifications when the system is attached.
            document.GetType().GetProperty("Specifications").GetValue(document);
            // Design has to follow the attach and the specifications read above.
            Assert.True((bool)Call(document, "OnDesign"));
            return document;
        }

        [Fact]
        public void Command_without_a_pick_is_cancelled_after_putting_the_tables_in_the_user_folder()
        {
            Document doc = new Document();
            string message;
            // No pick is queued, so the command is cancelled, but by then it has already placed
            // the tables.
            Assert.Equal(Result.Cancelled, TestHost.Run(new CmdPipeSystemCheck(), doc, out message));
            Assert.True(File.Exists(Path.Combine(HYDataAccess.DataFolder, "HYPipeSpecifications.xml")));
        }

        [Fact]
        public void Search_from_the_picked_pipe_gives_the_branch_of_both_pipes()
        {
            Pipe first, second;
            Document doc = TwoPipes(out first, out second);
            HYPipeSystem system = SearchFrom(doc, first);
            Assert.Equal(new[] { first.Id.IntegerValue, second.Id.IntegerValue }, system.Pipelines.Select(p => p.Id).ToArray());
            // The branch runs back from its terminal (the last object), which it does not count.
            Assert.Single(system.Branches);
            // Of the 10 m and 20 m of pipe, only the first pipe's 10 m is counted.
            Assert.Equal(10, system.Branches[0].Length, 6);
            // The flow comes back in m³/s: 10 / 3600, about 0.00278.
            Assert.Equal(10.0 / 3600, system.Pipelines[0].Flow, 9);
        }

        [Fact]
        public void Design_sizes_each_pipe_within_its_velocity_range_and_computes_its_losses()
        {
            Pipe first, second;
            Document doc = TwoPipes(out first, out second);
            HYPipeSystem system = (HYPipeSystem)Get(DesignedDocument(doc, first), "PipeSystem");
            HYPipeStraight pipe = (HYPipeStraight)system.Pipelines[0];
            // 10 m³/h: DN50 (53.3 mm) is the first size whose range (0.8-1.4 m/s) holds its velocity.
            Assert.Equal(50, pipe.DN);
            Assert.Equal(PipeSizeStatus.Suitable, pipe.Status);
            // v = 0.002778 / (π × 0.0533² / 4 ≈ 0.002231), about 1.245 m/s, which lies inside
            // 0.8–1.4.
            double v = 10.0 / 3600 / (Math.PI * 0.0533 * 0.0533 / 4);
            Assert.Equal(v, pipe.Velocity, 6);
            // The kinematic viscosity is 1.3e-6 m²/s, so Re is about 51,000, well into the
            // turbulent range.
            double re = v * 0.0533 / 1.3e-06;
            // The model pipe gives no roughness, so the pipe is taken as smooth.
            double lambda = Hydrokinetics.x_TF_CW(re, 0);
            // The λ returned satisfies Colebrook's equation with zero roughness.
            Assert.Equal(1 / Math.Sqrt(lambda), -2 * Math.Log10(2.51 / (re * Math.Sqrt(lambda))), 6);
            // Rm = λ / d × ρ v² / 2, with ρ = 999.73 kg/m³, giving a loss per metre.
            Assert.Equal(lambda / 0.0533 * 999.73 * v * v / 2, pipe.Rm, 6);
            // The frictional loss is Rm times the pipe's 10 m.
            Assert.Equal(pipe.Rm * 10, pipe.FrictionalResistance, 6);
            // The branch's resistance equals that of its one counted pipe.
            Assert.Equal(pipe.Resistance, system.Branches[0].Resistance, 6);
        }

        [Fact]
        public void Design_rates_a_splitting_tees_side_run_by_the_side_pipes_flow_and_size()
        {
            Pipe main, straight, side;
            Document doc = TeeBranch(out main, out straight, out side);
            HYPipeSystem system = (HYPipeSystem)Get(DesignedDocument(doc, main), "PipeSystem");
            HYPipeTee tee = system.Objects.OfType<HYPipeTee>().Single();
            HYPipeStraight inlet = system.Pipelines.Cast<HYPipeStraight>().Single(p => p.Id == main.Id.IntegerValue);
            HYPipeStraight run = system.Pipelines.Cast<HYPipeStraight>().Single(p => p.Id == straight.Id.IntegerValue);
            HYPipeStraight branch = system.Pipelines.Cast<HYPipeStraight>().Single(p => p.Id == side.Id.IntegerValue);
            // The side run (6 m³/h) and the straight run (14 m³/h) flow at different velocities,
            // so the check below can tell which pipe's velocity the tee used.
            Assert.NotEqual(run.Velocity, branch.Velocity, 6);
            // ζ = (1 + (vb/vc)²) / (vb/vc)² with vb the side pipe's velocity.
            double r = branch.Velocity / inlet.Velocity;
            Assert.Equal((1 + r * r) / (r * r), tee.SideCofficient, 6);
        }

        [Fact]
        public void Save_writes_each_object_of_the_system_once()
        {
            Pipe first, second;
            Document doc = TwoPipes(out first, out second);
            object document = DesignedDocument(doc, first);
            // A unique file name, deleted after the check.
            string file = Path.Combine(Path.GetTempPath(), "pipesystem-" + Guid.NewGuid().ToString("N") + ".xml");
            document.GetType().GetProperty("FileName").SetValue(document, file);
            // On failure, the assertion shows the document's ErrorString.
            Assert.True((bool)Call(document, "OnSaveFile"), (string)Get(document, "ErrorString"));
            // Two objects under Objects, one for each pipe.
            Assert.Equal(2, System.Xml.Linq.XElement.Load(file).Element("HYPipeSystem").Element("Objects").Elements().Count());
            File.Delete(file);
        }

        [Fact]
        public void Excel_book_holds_the_sheet_and_one_row_a_pipe()
        {
            Pipe first, second;
            Document doc = TwoPipes(out first, out second);
            HYPipeSystem system = (HYPipeSystem)Get(DesignedDocument(doc, first), "PipeSystem");
            string folder = Path.Combine(Path.GetTempPath(), "pipesystem-excel-" + Guid.NewGuid().ToString("N"));
            // This environment variable sets the folder the book writes its .xlsx into. It is
            // cleared in the finally block so it cannot affect other tests.
            Environment.SetEnvironmentVariable("EXCEL_STANDIN_FOLDER", folder);
            try
            {
                // The book is built from the designed system, with null as its second argument.
                object book = New("HYPipeSystemExcelBook", system, null);
                Assert.True((bool)Call(book, "RunExcel"), (string)book.GetType().GetProperty("ErrorString").GetValue(book));
            }
            finally
            {
                Environment.SetEnvironmentVariable("EXCEL_STANDIN_FOLDER", null);
            }
            // The run must leave exactly one .xlsx file in the folder.
            using (XLWorkbook workbook = new XLWorkbook(Directory.GetFiles(folder, "*.xlsx").Single()))
            {
                IXLWorksheet sheet = workbook.Worksheet("示例水管水力计算书");
                // The DN column is found by its header text, and the two rows under it belong to
                // the two pipes.
                IXLCell header = sheet.CellsUsed().First(c => c.GetString() == "公称直径DN");
                Assert.Equal(50, sheet.Cell(header.Address.RowNumber + 1, header.Address.ColumnNumber).GetDouble());
                Assert.Equal(50, sheet.Cell(header.Address.RowNumber + 2, header.Address.ColumnNumber).GetDouble());
            }
        }

        [Fact]
        public void Assigning_back_sets_the_designed_diameter_on_the_model_pipes()
        {
            Pipe first, second;
            Document doc = TwoPipes(out first, out second);
            object document = DesignedDocument(doc, first);
            object update = New("RevitPipeSystemUpdate", document, doc);
            Assert.True((bool)Call(update, "Update"));
            // DN50's inner diameter of 53.3 mm, converted to feet, is about 0.1749.
            Assert.Equal(0.0533 / 0.3048, first.Diameter, 6);
            Assert.Equal(0.0533 / 0.3048, second.Diameter, 6);
        }

        [Fact]
        public void Friction_factor_is_64_over_Re_when_laminar_and_Colebrook_when_turbulent()
        {
            // At Re = 1000 the flow is laminar, so λ = 64 / 1000 = 0.064 regardless of roughness.
            Assert.Equal(64.0 / 1000, Hydrokinetics.x_TF_CW(1000, 0.001), 12);
            double lambda = Hydrokinetics.x_TF_CW(1e5, 0.001);
            // At Re = 1e5 with roughness 0.001, Colebrook gives about 0.022.
            Assert.InRange(lambda, 0.021, 0.023);
            // A right-angle bend (π/2) with these arguments gives a coefficient of 1.0.
            Assert.Equal(1.0, Hydrokinetics.SyphonDragLocalIndexRound(Math.PI / 2, Math.Pow(0.163 / (1 - 0.131), 1 / 3.5)), 6);
        }
    }
}
