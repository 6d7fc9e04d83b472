// Stand-in for the CAD program's API: the unit a parameter is shown in (its kind of value's, as the
// document's units give it) and the group it is shown under.
namespace Autodesk.Revit.DB
{
    public partial class Parameter
    {
        /// <summary>Lengths, loads and temperatures are shown in the document's units; other values have no unit.</summary>
        public DisplayUnitType DisplayUnitType
        {
            get { return UnitType == UnitType.UT_Undefined ? DisplayUnitType.DUT_UNDEFINED : Format.DisplayUnits; }
        }

        private UnitType UnitType
        {
            get
            {
                switch (Definition.ParameterType)
                {
                    case ParameterType.Length: return UnitType.UT_Length;
                    case ParameterType.HVACCoolingLoad: return UnitType.UT_HVAC_Cooling_Load;
                    case ParameterType.HVACHeatingLoad: return UnitType.UT_HVAC_Heating_Load;
                    case ParameterType.HVACCoolingLoadDividedByArea: return UnitType.UT_HVAC_Cooling_Load_Divided_By_Area;
                    case ParameterType.HVACHeatingLoadDividedByArea: return UnitType.UT_HVAC_Heating_Load_Divided_By_Area;
                    case ParameterType.HVACTemperature: return UnitType.UT_HVAC_Temperature;
                    default: return UnitType.UT_Undefined;
                }
            }
        }

        /// <summary>How the document shows the parameter's kind of value (a new document's units when it has none).</summary>
        private FormatOptions Format { get { return (Element?.Document?.GetUnits() ?? new Units()).GetFormatOptions(UnitType); } }
    }

    public partial class Definition
    {
        public BuiltInParameterGroup ParameterGroup { get; set; } = BuiltInParameterGroup.INVALID;
    }
}
