/*
 * Enumerates sixty room results with no explicit values, so each member's integer is its position
 * counted from zero. Any integer read or stored as an HcResult maps by that position, so inserting
 * or moving a member changes the value of every member after it.
 */
namespace WelviVio.HCLoad.Parameters
{
    /// <summary>
    /// The room results that a space attribute can take (its propid): the peak hours, the cooling
    /// results (hourly, read at the room's peak hour) and the heating results.
    /// </summary>
    public enum HcResult
    {
        /// <summary>
        /// The cooling results take 0 to 27, starting with PeakCoolingLoadHour 0,
        /// PeakIndoorCoolingLoadHour 1 and CoolingLoad 2.
        /// </summary>
        PeakCoolingLoadHour, PeakIndoorCoolingLoadHour, CoolingLoad, CoolingSensibleLoad, CoolingLatentLoad,
        IndoorCoolingLoad, IndoorCoolingSensibleLoad, IndoorCoolingLatentLoad, CoolingHumidityLoad,
        IndoorCoolingHumidityLoad, CoolingVentilationLoad, CoolingVentilationSensibleLoad,
        CoolingVentilationLatentLoad, CoolingVentilationHumidityLoad, CoolingLoadofSpacebyVentilation,
        CoolingSensibleLoadofSpacebyVentilation, CoolingLatentLoadofSpacebyVentilation,
        CoolingHumidityLoadofSpacebyVentilation, CoolingLoadofSurfaces, CoolingLoadofExteriorSurfaces,
        CoolingLoadofInteriorSurfaces, CoolingLoadofWall, CoolingLoadDensity, HumidityLoadDensity,
        /// <summary>
        /// HeatingLoad is 28, the first of the heating results after CoolingRelativeHumidity 27.
        /// </summary>
        IndoorCoolingLoadDensity, IndoorHumidityLoadDensity, DesignCoolT, CoolingRelativeHumidity, HeatingLoad,
        HeatingSensibleLoad, HeatingLatentLoad, HeatingAirConditioningLoad, HeatingAirConditioningSensibleLoad,
        HeatingAirConditioningLatentLoad, HeatingAirConditioningHumidityLoad, IndoorHeatingLoad,
        IndoorHeatingSensibleLoad, IndoorHeatingLatentLoad, HeatingHumidityLoad, IndoorHeatingHumidityLoad,
        HeatingVentilationLoad, HeatingVentilationSensibleLoad, HeatingVentilationLatentLoad,
        HeatingVentilationHumidityLoad, HeatingTotalLoadDensity, HeatingHumidityLoadDensity,
        IndoorHeatingAirConditioningLoadDentisy, HeatingAirConditioningLoadDensity, DesignHeatT,
        HeatingRelativeHumidity, BasicHeatingLoadofSurfaces, AdditionalHeatingLoadofSurfaces,
        GapInfiltrationHeatingLoad, AirInfiltrationHeatingLoad, HeatingLoadbyOpeningtheoutdoor,
        HeatingRadiatorTransferLoad, HeatingRadiatorLoad, HeatingRadiatorbutTransferLoad, HeatingRadiatorLoadDensity,
        /// <summary>
        /// The last member, 59.
        /// </summary>
        HeatingRadiatorbutTransferLoadDensity
    }
}
