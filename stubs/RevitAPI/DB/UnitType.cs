// Stand-in for the CAD program's API: the kinds of value whose display the document's units set.
namespace Autodesk.Revit.DB
{
    public enum UnitType { UT_Undefined = -2, UT_Length = 0, UT_Area = 1, UT_Volume = 2, UT_Piping_Flow = 45, UT_Piping_Pressure = 46,
        UT_HVAC_Cooling_Load = 47, UT_HVAC_Heating_Load = 48, UT_HVAC_Cooling_Load_Divided_By_Area = 49, UT_HVAC_Heating_Load_Divided_By_Area = 50, UT_HVAC_Temperature = 51 }
}
