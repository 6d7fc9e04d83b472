// Stand-in for the CAD program's API: what a parameter's value means.
namespace Autodesk.Revit.DB
{
    public enum ParameterType { Invalid, Text, Integer, Number, Length, PipeSize, YesNo, HVACCoolingLoad, HVACHeatingLoad, HVACCoolingLoadDividedByArea, HVACHeatingLoadDividedByArea, HVACTemperature }
}
