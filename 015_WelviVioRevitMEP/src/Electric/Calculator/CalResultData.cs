namespace WelviVio.Revit.MEP.Electric.Calculator
{
    /// <summary>
    /// 计算结果数据表
    /// </summary>
    public class CalResultData
    {
        /// <summary>
        /// 灯具套数
        /// </summary>
        public int LampNumber { get; set; }

        /// <summary>
        /// 照度 lx
        /// </summary>
        public double Lux { get; set; }

        /// <summary>
        /// 照度值校核
        /// </summary>
        public CheckedState LuxChecked { get; set; }

        /// <summary>
        /// 功率密度 W/m2
        /// </summary>
        public double Lpd { get; set; }

        /// <summary>
        /// 功率密度换算值 W/m2
        /// </summary>
        public double LpdEx { get; set; }

        /// <summary>
        /// 功率密度换算值校核
        /// </summary>
        public CheckedState LpdChecked { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public CalResultData()
        {
            // All zero and eUnknown until a calculation runs or a calculated tag is loaded.
            LampNumber = 0;
            Lux = 0;
            LuxChecked = CheckedState.eUnknown;
            Lpd = 0;
            LpdEx = 0;
            LpdChecked = CheckedState.eUnknown;
        }
    }
}
