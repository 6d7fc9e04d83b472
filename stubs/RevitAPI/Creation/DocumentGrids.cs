// Stand-in for the CAD program's API: creation of grids on lines and arcs, named as the program
// names a new grid (the next number after the document's grids).
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public Grid NewGrid(Line line) { return NewGrid((Curve)line); }

        public Grid NewGrid(Arc arc) { return NewGrid((Curve)arc); }

        internal Grid NewGrid(Curve curve)
        {
            if (!curve.IsBound) throw new Autodesk.Revit.Exceptions.ArgumentException("The curve is unbound.");
            Grid grid = new Grid
            {
                Location = new LocationCurve(curve),
                Category = Doc.Settings.Categories.get_Item(BuiltInCategory.OST_Grids),
                TypeId = Doc.Elements.OfType<GridType>().Select(t => t.Id).FirstOrDefault() ?? ElementId.InvalidElementId
            };
            int number = 1;
            while (Doc.Elements.OfType<Grid>().Any(g => !g.IsSegment && g.Name == number.ToString())) number++;
            grid.Name = number.ToString();
            return Doc.Add(grid);
        }

        public ElementSet NewGrids(CurveArray curves)
        {
            ElementSet grids = new ElementSet();
            foreach (Curve curve in curves) grids.Insert(NewGrid(curve));
            return grids;
        }
    }
}
