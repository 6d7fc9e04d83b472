/*
 * Holds the data model for illuminance calculation. An IllCalDataSet keeps a list of per-room
 * IllCalData records plus one active record. Each record groups room, lamp, light-source and
 * result data with a list of lamp entries for the room.
 */
using System.Collections.Generic;

using WelviVio.Revit.MEP.Electric.Calculator;

namespace WelviVio.Revit.MEP.Calculator
{
    public class IllCalDataSet
    {
        public List<IllCalData> listIllCalData;
        public IllCalData activeIllCalData;
        public IllCalDataSet()
        {
            listIllCalData = new List<IllCalData>();
            activeIllCalData = new IllCalData();
        }
    }
    
    public class IllCalData
    {
        public RoomData roomData;
        public LampData lampData;
        public LightSourceData lightSourceData;
        public CalResultData calResultData;
        /// <summary>
        /// Not created by the constructor, so it stays null until a caller assigns a list.
        /// </summary>
        public List<string> CalculateErrorInformation;
        public List<RoomLampList> roomLampList;
        public IllCalData()
        {
            roomData = new RoomData();
            lampData = new LampData();
            roomLampList = new List<RoomLampList>();
            lightSourceData = new LightSourceData();
            calResultData = new CalResultData();
        }
    }
    public class RoomLampList
    {
        public LightSourceData lightSourceData { get; set; }
        public LampData lampData { get; set; }
        public int lampNum { get; set; }
    }
}
