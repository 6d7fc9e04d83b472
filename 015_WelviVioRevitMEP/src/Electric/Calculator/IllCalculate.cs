/*
 * Sizes or checks room lighting by the lumen method. In eIllCal mode, Cal first finds how many
 * lamps reach the target lux. In both modes it then computes the achieved lux, the power density,
 * and the density scaled to the target, and records pass or fail states. Call Cal before reading
 * ResultData.
 */
using System;

namespace WelviVio.Revit.MEP.Electric.Calculator
{
    public class IllCalculate
    {
        RoomData roomData;
        LampData lampData;
        LightSourceData lightSourceData;
        CalResultData resultData;
        IllCalType calType;
        public IllCalculate(RoomData data1, LampData data2, LightSourceData data3,IllCalType type,int lampNumber=0)
        {
            roomData = data1;
            lampData = data2;
            lightSourceData = data3;
            resultData = new CalResultData();
            resultData.LampNumber = lampNumber;
            calType = type;
        }
        public void Cal()
        {
            if (calType == IllCalType.eIllCal)
            {
                // Example: 300 lux over 20 m², 2 sources of 3000 lm, use factor 0.6 and
                // maintenance factor 0.8 give 6000 / 2880 = 2.08, rounded up to 3 lamps.
                double result = roomData.Lux * roomData.RoomArea / (lightSourceData.Number * lightSourceData.LuminousFlux * lampData.UseFactor * lampData.MaintenanceFactor);
                resultData.LampNumber =(int)Math.Ceiling(result);
            }
            // With eIllCheck, the lamp count given to the constructor is used as is. Zero area
            // gives infinity or NaN here.
            resultData.Lux = resultData.LampNumber * lightSourceData.Number * lightSourceData.LuminousFlux * lampData.UseFactor * lampData.MaintenanceFactor / roomData.RoomArea;
            // Continuing the example with 36 W sources and an 8 W ballast: 3 × (72 + 8) / 20 = 12
            // W/m².
            resultData.Lpd = resultData.LampNumber * (lightSourceData.Number * lightSourceData.Power + lampData.BallastPower) / roomData.RoomArea;
            // Scales the density to the target lux: 300 × 12 / 432 ≈ 8.33, since 3 lamps give 432
            // lux.
            resultData.LpdEx = roomData.Lux * resultData.Lpd / resultData.Lux;
            resultData.LuxChecked = roomData.Lux <= resultData.Lux ? CheckedState.eMeet : CheckedState.eNoMeet;
            // A room limit below 0.0001 counts as no limit and always passes; otherwise the scaled
            // density must be positive and strictly below the limit.
            if (roomData.Lpd <0.0001)
            {
                resultData.LpdChecked = CheckedState.eMeet;
            }
            else if (resultData.LpdEx>0.0001&&resultData.LpdEx<roomData.Lpd)
            {
                resultData.LpdChecked = CheckedState.eMeet;
            }
            else
            {
                resultData.LpdChecked = CheckedState.eNoMeet;
            }
        }
        public CalResultData ResultData
        {
            get
            {
                return resultData;
            }
        }
    }
}
