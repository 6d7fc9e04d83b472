namespace WelviVio.BIM
{
    /// <summary>
    /// 时间指派: a day schedule kept in its own file under Data\TimeAssign, one value for each hour
    /// T0 to T23, with its category (TsParent), name, type, version and file name.
    /// </summary>
    public class TimeAssign
    {
        public string TsParent { get; set; }

        public string TsName { get; set; }

        public string TsType { get; set; }
        public int Version { get; set; }

        public string TsFileName { get; set; }

        /// <summary>
        /// 操作: 无操作, 添加 or 修改, what the schedule manager is to do with this schedule.
        /// </summary>
        public string Operation { get; set; }
        public double T0 { get; set; }
        public double T1 { get; set; }
        public double T2 { get; set; }
        public double T3 { get; set; }
        public double T4 { get; set; }
        public double T5 { get; set; }
        public double T6 { get; set; }
        public double T7 { get; set; }
        public double T8 { get; set; }
        public double T9 { get; set; }
        public double T10 { get; set; }
        public double T11 { get; set; }
        public double T12 { get; set; }
        public double T13 { get; set; }
        public double T14 { get; set; }
        public double T15 { get; set; }
        public double T16 { get; set; }
        public double T17 { get; set; }
        public double T18 { get; set; }
        public double T19 { get; set; }
        public double T20 { get; set; }
        public double T21 { get; set; }
        public double T22 { get; set; }
        public double T23 { get; set; }
    }
}
