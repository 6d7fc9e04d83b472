// Stand-in for the CAD program's API: how values of one unit type are shown (unit, symbol,
// rounding).
namespace Autodesk.Revit.DB
{
    public class FormatOptions
    {
        public FormatOptions(DisplayUnitType displayUnits, UnitSymbolType unitSymbol, double accuracy)
        {
            DisplayUnits = displayUnits;
            UnitSymbol = unitSymbol;
            Accuracy = accuracy;
        }

        public DisplayUnitType DisplayUnits { get; set; }
        public UnitSymbolType UnitSymbol { get; set; }
        public double Accuracy { get; set; }
    }
}
