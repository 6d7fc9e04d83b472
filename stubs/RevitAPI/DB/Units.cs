// Stand-in for the CAD program's API: the document's units, a format per unit type; a new
// document has the metric defaults.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Units
    {
        private readonly Dictionary<UnitType, FormatOptions> m_formats = new Dictionary<UnitType, FormatOptions>
        {
            { UnitType.UT_Length, new FormatOptions(DisplayUnitType.DUT_MILLIMETERS, UnitSymbolType.UST_NONE, 1) },
            { UnitType.UT_Area, new FormatOptions(DisplayUnitType.DUT_SQUARE_METERS, UnitSymbolType.UST_M_SUP_2, 0.01) },
            { UnitType.UT_Volume, new FormatOptions(DisplayUnitType.DUT_CUBIC_METERS, UnitSymbolType.UST_M_SUP_3, 0.01) },
            { UnitType.UT_Piping_Flow, new FormatOptions(DisplayUnitType.DUT_LITERS_PER_SECOND, UnitSymbolType.UST_LPS, 0.01) },
            { UnitType.UT_Piping_Pressure, new FormatOptions(DisplayUnitType.DUT_PASCALS, UnitSymbolType.UST_PASCAL, 0.1) },
            { UnitType.UT_HVAC_Cooling_Load, new FormatOptions(DisplayUnitType.DUT_WATTS, UnitSymbolType.UST_NONE, 1) },
            { UnitType.UT_HVAC_Heating_Load, new FormatOptions(DisplayUnitType.DUT_WATTS, UnitSymbolType.UST_NONE, 1) },
            { UnitType.UT_HVAC_Cooling_Load_Divided_By_Area, new FormatOptions(DisplayUnitType.DUT_WATTS_PER_SQUARE_METER, UnitSymbolType.UST_NONE, 0.1) },
            { UnitType.UT_HVAC_Heating_Load_Divided_By_Area, new FormatOptions(DisplayUnitType.DUT_WATTS_PER_SQUARE_METER, UnitSymbolType.UST_NONE, 0.1) },
            { UnitType.UT_HVAC_Temperature, new FormatOptions(DisplayUnitType.DUT_CELSIUS, UnitSymbolType.UST_NONE, 1) }
        };

        public FormatOptions GetFormatOptions(UnitType unitType)
        {
            // A unit type outside the ten listed above throws KeyNotFoundException in this stub,
            // while the program's units hold a format for other unit types too.
            FormatOptions f = m_formats[unitType];
            return new FormatOptions(f.DisplayUnits, f.UnitSymbol, f.Accuracy);
        }

        public void SetFormatOptions(UnitType unitType, FormatOptions options)
        {
            if (options.Accuracy <= 0)
                throw new Autodesk.Revit.Exceptions.ArgumentException("The accuracy is not valid for the display units.");
            m_formats[unitType] = new FormatOptions(options.DisplayUnits, options.UnitSymbol, options.Accuracy);
        }

        internal Units Copy()
        {
            Units copy = new Units();
            foreach (KeyValuePair<UnitType, FormatOptions> kv in m_formats) copy.SetFormatOptions(kv.Key, kv.Value);
            return copy;
        }
    }
}
