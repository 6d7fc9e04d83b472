using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace WelviVio.HCLoad.Utils
{
    /// <summary>
    /// Converts values between the units they are shown in and the units the API stores (feet,
    /// square feet, kg·ft²/s³ for power, kelvin for temperature).
    /// </summary>
    public static class HcUnit
    {
        /// <summary>Display units in one API unit.</summary>
        private static readonly Dictionary<DisplayUnitType, double> m_dictPerApiUnit = new Dictionary<DisplayUnitType, double>
        {
            { DisplayUnitType.DUT_METERS, 0.3048 },
            { DisplayUnitType.DUT_CENTIMETERS, 30.48 },
            { DisplayUnitType.DUT_MILLIMETERS, 304.8 },
            { DisplayUnitType.DUT_DECIMAL_FEET, 1.0 },
            { DisplayUnitType.DUT_SQUARE_METERS, 0.09290304 },
            { DisplayUnitType.DUT_WATTS, 0.09290304 },
            { DisplayUnitType.DUT_WATTS_PER_SQUARE_METER, 1.0 },
            { DisplayUnitType.DUT_CELSIUS, 1.0 }
        };

        private static double Offset(DisplayUnitType dut) { return dut == DisplayUnitType.DUT_CELSIUS ? 273.15 : 0.0; }

        public static double CovertToAPI(double dValue, DisplayUnitType dut)
        {
            return dValue / m_dictPerApiUnit[dut] + Offset(dut);
        }

        public static double CovertFromAPI(double dValue, DisplayUnitType dut)
        {
            return (dValue - Offset(dut)) * m_dictPerApiUnit[dut];
        }

        /// <summary>An area shown in the document's area units, in square feet.</summary>
        public static double AreaConverToAPI(Document doc, double dValue)
        {
            return CovertToAPI(dValue, doc.GetUnits().GetFormatOptions(UnitType.UT_Area).DisplayUnits);
        }

        /// <summary>A length in feet, in the document's length units.</summary>
        public static double LengthConverFromAPI(this Document doc, double dValue)
        {
            return CovertFromAPI(dValue, doc.GetUnits().GetFormatOptions(UnitType.UT_Length).DisplayUnits);
        }
    }
}
