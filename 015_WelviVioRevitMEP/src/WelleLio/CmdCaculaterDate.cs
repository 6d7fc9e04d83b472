/*
 * Holds one room's calculation summary for display. It stores the index, room number and name,
 * standard and actual illuminance, power density and distance ratios as strings, two check states,
 * and an error log. It contains no logic, only fields behind get/set properties.
 */
using WelviVio.Revit.MEP.Electric.Calculator;

namespace WelleLio
{
    //计算
    public class CmdCaculaterDate
    {
        /// <summary>
        /// Row sequence number.
        /// </summary>
        private int num;
        private int roomNum;
        private string roomName;
        private string stantardIllumi;
        private string actualIllumi;
        private string stantardPowerDensity;
        private string actualPowerDensity;
        /// <summary>
        /// Maximum and actual ratios are kept as text, so they are shown as given rather than
        /// computed here.
        /// </summary>
        private string maxDistanceRadio;
        private string actualDistanceRadio;
        private CheckedState luxCaculate;
        private CheckedState lpdCaculate;
        private string errorLog;
        //序号
        public int Num { get => num; set => num = value; }
        //房间编号
        public int RoomNum { get => roomNum; set => roomNum = value; }
        //房间名称
        public string RoomName { get => roomName; set => roomName = value; }
        //标准照度
        public string StantardIllumi { get => stantardIllumi; set => stantardIllumi = value; }
        //实际照度
        public string ActualIllumi { get => actualIllumi; set => actualIllumi = value; }
        //标准功率密度
        public string StantardPowerDensity { get => stantardPowerDensity; set => stantardPowerDensity = value; }
        //实际功率密度
        public string ActualPowerDensity { get => actualPowerDensity; set => actualPowerDensity = value; }
        //最大维距比
        public string MaxDistanceRadio { get => maxDistanceRadio; set => maxDistanceRadio = value; }
        //实际维距比
        public string ActualDistanceRadio { get => actualDistanceRadio; set => actualDistanceRadio = value; }
        /// <summary>
        /// Illuminance and power-density check results use the same CheckedState values as the
        /// calculation results.
        /// </summary>
        public CheckedState LuxCaculate { get => luxCaculate; set => luxCaculate = value; }
        public CheckedState LpdCaculate { get => lpdCaculate; set => lpdCaculate = value; }
        //错误日志
        public string ErrorLog { get => errorLog; set => errorLog = value; }
    }
}
