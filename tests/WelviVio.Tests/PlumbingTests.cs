/*
 * Runs the plumbing commands' jobs against an in-memory Document built from pipes, fittings and
 * hydrants, then reads back endpoint heights, parameters, result tables and units. Helpers add
 * elements and join their connectors in a committed transaction. RunInTransaction queues picks
 * into the static selection queue, then runs a job inside its own transaction, as the command's
 * dialog OK would. Branch builds the two-pipe-and-elbow run that the PipeSlope tests re-slope.
 * Every test makes its own Document, but the pick queue is static, so RunInTransaction clears it
 * before each job.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using WelviVio.HVAC;
using WelviVio.Plumbing;
using WelviVio.Revit;
using WelviVio.Revit.Plumbing;
using Xunit;

namespace WelviVio.Tests
{
    /// <summary>
    /// Parts 007, 026 and 040. Each command shows its dialog before (PipeSlope, Slope,
    /// ClassUnitAccuracySet) or right after (FireHydrantCla) its picks, so the jobs are run as the
    /// dialog's OK runs them.
    /// </summary>
    public class PlumbingTests
    {
        /// <summary>
        /// Built-in id under which AddFitting registers each fitting's Offset parameter, so the
        /// PipeSlope tests can read it back with get_Parameter.
        /// </summary>
        private const BuiltInParameter FittingOffset = (BuiltInParameter)(-1001364);

        /// <summary>
        /// Endpoint 0 is start and 1 is end, which is how Point indexes them and how Branch pairs
        /// connector 1 of one pipe with connector 0 of the next.
        /// </summary>
        private static Pipe AddPipe(Document doc, XYZ start, XYZ end)
        {
            return (Pipe)doc.AddElement(new Pipe { Location = new LocationCurve(Line.CreateBound(start, end)) });
        }

        private static FamilyInstance AddFitting(Document doc, XYZ at, params XYZ[] directions)
        {
            // The fitting is given the pipe-fitting category and a point location, and it needs an
            // MEPModel before any connector can be added.
            FamilyInstance fitting = new FamilyInstance { Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_PipeFitting), Location = new LocationPoint(at) };
            fitting.MEPModel = new MEPModel(fitting);
            for (int i = 0; i < directions.Length; i++)
                fitting.MEPModel.ConnectorManager.Add(new Connector(fitting, i, at, directions[i], Domain.DomainPiping));
            // Offset starts at 0, and the slope job is expected to raise it to the fitting's new
            // height (0.4 ft in the first PipeSlope test).
            fitting.AddParameter("Offset", StorageType.Double, 0.0, FittingOffset);
            doc.AddElement(fitting);
            return fitting;
        }

        private static Connector End(Element element, int index)
        {
            // Pipes keep their connectors on the curve itself and fittings keep them on their
            // MEPModel; any other element fails the cast.
            return element is MEPCurve curve ? curve.ConnectorManager.Lookup(index) : ((FamilyInstance)element).MEPModel.ConnectorManager.Lookup(index);
        }

        private static void Connect(Document doc, params Connector[] pairs)
        {
            Transaction t = new Transaction(doc, "connect");
            t.Start();
            // Connectors are joined in consecutive twos (0 with 1, 2 with 3), so Branch's four
            // arguments make two joins; the transaction is needed because ConnectTo edits the
            // document.
            for (int i = 0; i < pairs.Length; i += 2) pairs[i].ConnectTo(pairs[i + 1]);
            t.Commit();
        }

        /// <summary>Runs what a dialog's OK runs, in the command's transaction, with the picks given.</summary>
        private static void RunInTransaction(Document doc, Action<UIDocument> job, params object[] picks)
        {
            // Clearing drops any picks an earlier job left unused, since the queue is shared by
            // every test.
            Autodesk.Revit.UI.Selection.Selection.Picks.Clear();
            // Picks are queued in the order given, either a Reference carrying a GlobalPoint or an
            // ElementId, as the job expects.
            foreach (object pick in picks) Autodesk.Revit.UI.Selection.Selection.Picks.Enqueue(pick);
            UIDocument uiDoc = TestHost.Open(doc).ActiveUIDocument;
            // If the job throws, Commit is skipped and the exception leaves this method, which the
            // unit-accuracy test relies on to assert the throw.
            Transaction t = new Transaction(doc, "job");
            t.Start();
            job(uiDoc);
            t.Commit();
        }

        private static XYZ Point(Element pipe, int index)
        {
            // Index 0 is the curve's start and 1 its end; the slope tests assert the Z of these
            // points.
            return ((LocationCurve)pipe.Location).Curve.get_EndPoint(index);
        }

        /// <summary>Pipe a (0..10 ft) joined to pipe b (10..20 ft), b's end joined to an elbow, all at height z.</summary>
        private static Document Branch(out Pipe a, out Pipe b, out FamilyInstance elbow, double z = 0)
        {
            Document doc = new Document();
            a = AddPipe(doc, new XYZ(0, 0, z), new XYZ(10, 0, z));
            b = AddPipe(doc, new XYZ(10, 0, z), new XYZ(20, 0, z));
            // The elbow's connector 0 points back along −x at b's far end, while connector 1 turns
            // to +y and is left open.
            elbow = AddFitting(doc, new XYZ(20, 0, z), new XYZ(-1, 0, 0), new XYZ(0, 1, 0));
            // Joins a's end to b's start and b's end to the elbow, so the run reads a → b → elbow
            // from a's start.
            Connect(doc, End(a, 1), End(b, 0), End(b, 1), End(elbow, 0));
            return doc;
        }

        [Fact]
        public void PipeSlope_ReslopesTheBranchFromThePickedEnd()
        {
            Pipe a, b;
            FamilyInstance elbow;
            Document doc = Branch(out a, out b, out elbow);

            // What PipeSlope runs on OK with a slope of 2 % and no start elevation.
            RunInTransaction(doc, uiDoc => new HYPipeSlope(2.0 / 100, "").MovePipe(uiDoc), new Reference(a) { GlobalPoint = new XYZ(0.5, 0, 0) });

            // 2 % of 3048 mm is 0.2 ft: each pipe rises by that from where the one before ends.
            Assert.Equal(0, Point(a, 0).Z, 6);
            Assert.Equal(0.2, Point(a, 1).Z, 6);
            Assert.Equal(0.2, Point(b, 0).Z, 6);
            Assert.Equal(0.4, Point(b, 1).Z, 6);
            // The elbow's Offset follows b's far end up to 0.4 ft, so fittings on the run move
            // with the pipes.
            Assert.Equal(0.4, elbow.get_Parameter(FittingOffset).AsDouble(), 6);
        }

        [Fact]
        public void PipeSlope_BelowZero_EachPipeRisesFromThePipeBeforeIt()
        {
            Pipe a, b;
            FamilyInstance elbow;
            Document doc = Branch(out a, out b, out elbow, -10);

            // Same run placed 10 ft below zero: the heights are rises from the starting height,
            // giving −10, −9.8 and −9.6, not values measured from zero.
            RunInTransaction(doc, uiDoc => new HYPipeSlope(2.0 / 100, "").MovePipe(uiDoc), new Reference(a) { GlobalPoint = new XYZ(0.5, 0, -10) });

            Assert.Equal(-10, Point(a, 0).Z, 6);
            Assert.Equal(-9.8, Point(a, 1).Z, 6);
            Assert.Equal(-9.8, Point(b, 0).Z, 6);
            Assert.Equal(-9.6, Point(b, 1).Z, 6);
        }

        [Fact]
        public void PipeSlope_StartElevationSetsTheFirstPipesInlet()
        {
            Pipe a, b;
            FamilyInstance elbow;
            Document doc = Branch(out a, out b, out elbow);

            // The start elevation is text in millimetres: 3048 mm sets a's start to 10 ft, and the
            // 2 % rise over 10 ft then puts its end at 10.2.
            RunInTransaction(doc, uiDoc => new HYPipeSlope(0.02, "3048").MovePipe(uiDoc), new Reference(a) { GlobalPoint = new XYZ(0.5, 0, 0) });

            Assert.Equal(10, Point(a, 0).Z, 6);
            Assert.Equal(10.2, Point(a, 1).Z, 6);
        }

        [Fact]
        public void SearchBranch_FollowsTheMainRunAndTheSideBranchesOfATee()
        {
            Document doc = new Document();
            Pipe first = AddPipe(doc, new XYZ(0, 0, 0), new XYZ(10, 0, 0));
            // Tee connector 0 faces first, connector 1 faces +y toward side and connector 2 faces
            // +x toward straight, matching the pairs joined below.
            FamilyInstance tee = AddFitting(doc, new XYZ(10, 0, 0), new XYZ(-1, 0, 0), new XYZ(0, 1, 0), new XYZ(1, 0, 0));
            Pipe straight = AddPipe(doc, new XYZ(10, 0, 0), new XYZ(20, 0, 0));
            Pipe side = AddPipe(doc, new XYZ(10, 0, 0), new XYZ(10, 10, 0));
            Connect(doc, End(first, 1), End(tee, 0), End(tee, 2), End(straight, 0), End(tee, 1), End(side, 0));

            // The search starts from first's open start connector; the list root holds first
            // itself, so its Next is the tee.
            SearchBranch search = new SearchBranch(new ElementNode(first, End(first, 0)));
            Assert.True(search.DoSearch());
            ElementNode teeNode = search.GetListRoot().Next;

            Assert.Same(tee, teeNode.Element);
            Assert.Same(straight, teeNode.Next.Element);
            // The straight pipe continues as the tee's Next, while the side pipe hangs off the tee
            // as its single sub-branch, with Preview pointing back to the tee.
            Assert.Same(side, teeNode.SubElementNode.Single().Element);
            Assert.Same(teeNode, teeNode.SubElementNode.Single().Preview);

            // A branch that closes on itself is refused.
            Connect(doc, End(straight, 1), End(first, 0));
            // Joining straight's far end back to first's start closes a loop, and DoSearch then
            // returns false.
            Assert.False(new SearchBranch(new ElementNode(first, End(first, 0))).DoSearch());
        }

        [Fact]
        public void Slope_ElevationModeSetsTheStartOrEndOfThePickedPipe()
        {
            Document doc = new Document();
            Pipe pipe = AddPipe(doc, new XYZ(0, 0, 0), new XYZ(10, 0, 0));

            // What Slope runs on OK in elevation mode: 3048 mm is 10 ft.
            RunInTransaction(doc, uiDoc => new CalculateSlope(3048, 0).MovePipe(uiDoc), pipe.Id);
            Assert.Equal(10, Point(pipe, 0).Z, 6);
            Assert.Equal(0, Point(pipe, 1).Z, 6);

            // With 1, the end goes to 6096 mm, which is 20 ft, and the start keeps the 10 ft set
            // by the first run.
            RunInTransaction(doc, uiDoc => new CalculateSlope(6096, 1).MovePipe(uiDoc), pipe.Id);
            Assert.Equal(10, Point(pipe, 0).Z, 6);
            Assert.Equal(20, Point(pipe, 1).Z, 6);
        }

        [Fact]
        public void Slope_SlopeModeRaisesTheEndByTheSlopeOfThePlanLength()
        {
            Document doc = new Document();
            // The plan length is √(6² + 8²) = 10 ft, so a 0.02 slope raises the end by 0.2 to 1.2
            // while the start stays at 1.
            Pipe pipe = AddPipe(doc, new XYZ(0, 0, 1), new XYZ(6, 8, 1));
            // A lone one-connector fitting, used only as a pick that is not a pipe.
            FamilyInstance fitting = AddFitting(doc, new XYZ(0, 0, 0), new XYZ(1, 0, 0));

            RunInTransaction(doc, uiDoc => new CalculateElevation(0.02).MovePipe(uiDoc), pipe.Id);
            Assert.Equal(1, Point(pipe, 0).Z, 6);
            Assert.Equal(1.2, Point(pipe, 1).Z, 6);

            // Only a pipe can be picked: a fitting ends the job with nothing changed.
            RunInTransaction(doc, uiDoc => new CalculateElevation(0.5).MovePipe(uiDoc), fitting.Id);
            // A 0.5 slope on this 10 ft pipe would put the end at 6, but the end is still at 1.2.
            Assert.Equal(1.2, Point(pipe, 1).Z, 6);
        }

        private static FamilyInstance AddHydrant(Document doc, double z, string system)
        {
            // Hydrants are mechanical equipment whose System Classification parameter holds the
            // system name that the fire filter checks.
            FamilyInstance hydrant = new FamilyInstance { Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_MechanicalEquipment), Location = new LocationPoint(new XYZ(0, 0, z)) };
            hydrant.AddParameter("System Classification", StorageType.String, system, BuiltInParameter.RBS_SYSTEM_CLASSIFICATION_PARAM);
            doc.AddElement(hydrant);
            return hydrant;
        }

        [Fact]
        public void FireHydrantCla_CalculatesOutletPressureAndFlowOfEachHydrant()
        {
            Document doc = new Document();
            FamilyInstance top = AddHydrant(doc, 10, "消防系统");
            FamilyInstance low = AddHydrant(doc, 0, "消防系统");

            // What the dialog's 计算 runs, with its defaults: 19 mm nozzle, 65 mm lined hose of 25 m, 10 m water column.
            DataTable result = new FrmCalFireHydant(new List<Element> { top, low }, doc).Calculate();

            // One row per hydrant, in the order of the list passed in: top first, then low.
            Assert.Equal(2, result.Rows.Count);
            // Hq = 1.198 × 10 / (1 − 0.0097 × 11.98) = 13.56 m, q = √(1.577 Hq) = 4.62 L/s,
            // hd = 0.00172 × 25 × q² = 0.92 m, Hxh = Hq + hd + 2 = 16.47 m.
            Assert.Equal(4.62, (double)result.Rows[0]["流量(L/s)"], 2);
            Assert.Equal(16.47, (double)result.Rows[0]["栓口压力(m)"], 2);
            // The lower hydrant has 3.048 m more, which drives a larger flow.
            Assert.Equal(19.52, (double)result.Rows[1]["栓口压力(m)"], 2);
            Assert.Equal(5.09, (double)result.Rows[1]["流量(L/s)"], 2);
        }

        [Fact]
        public void FireHydrantCla_PicksOnlyFireSystemEquipmentAndEscEndsWithNothingChanged()
        {
            Document doc = new Document();
            FamilyInstance hydrant = AddHydrant(doc, 0, "消防系统");
            FireSelectionFilter filter = new FireSelectionFilter();

            // Equipment with the fire classification passes; the same equipment with another
            // classification is refused, and so is a pipe.
            Assert.True(filter.AllowElement(hydrant));
            Assert.False(filter.AllowElement(AddHydrant(doc, 0, "家用冷水")));
            Assert.False(filter.AllowElement(AddPipe(doc, XYZ.Zero, new XYZ(1, 0, 0))));

            string message;
            // The command reports Succeeded, and IsModifiable being false shows that no
            // transaction is left open on the document.
            Assert.Equal(Result.Succeeded, TestHost.Run(new FireHydrantCla(), doc, out message));
            Assert.False(doc.IsModifiable);
        }

        [Fact]
        public void ClassUnitAccuracySet_WritesTheEditedRowsToTheDocumentsUnits()
        {
            Document doc = new Document();
            FormUnitAccuracySet form = new FormUnitAccuracySet(doc);
            // The first row, length, as the PropertyGrid edits it.
            object length = ((PropertyGrid)form.Controls.Find("propertyGridUnit", true).Single()).SelectedObject;
            // Setting the value through TypeDescriptor goes through the row's property
            // descriptors, as the grid's own edits do.
            TypeDescriptor.GetProperties(length)["DisplayUnitTypeName"].SetValue(length, DisplayUnitType.DUT_METERS);
            TypeDescriptor.GetProperties(length)["Accuracy"].SetValue(length, "0.001");

            // The same form built from doc is reused, so the edits made above are what
            // SetUnitAccuracy writes into the document's units.
            RunInTransaction(doc, uiDoc => form.SetUnitAccuracy());

            FormatOptions options = doc.GetUnits().GetFormatOptions(UnitType.UT_Length);
            Assert.Equal(DisplayUnitType.DUT_METERS, options.DisplayUnits);
            Assert.Equal(0.001, options.Accuracy);

            // An accuracy that is not a number leaves the units as they were.
            TypeDescriptor.GetProperties(length)["Accuracy"].SetValue(length, "fine");
            // The text accuracy is parsed inside SetUnitAccuracy, so "fine" throws a
            // FormatException out of RunInTransaction.
            Assert.Throws<FormatException>(() => RunInTransaction(doc, uiDoc => form.SetUnitAccuracy()));
            Assert.Equal(0.001, doc.GetUnits().GetFormatOptions(UnitType.UT_Length).Accuracy);
        }
    }
}
