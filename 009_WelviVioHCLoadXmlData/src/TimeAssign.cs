/*
 * Stores one named 24-hour schedule: T0 to T23 hold a double for each clock hour from 0 to 23,
 * alongside an ID, a name and a back-reference to the TimeAssigns owner given to the constructor.
 * Each hour has its own property and field rather than an array entry. Code that walks the day
 * must therefore name all 24 properties in turn. Every value is a plain get/set with no range
 * check.
 */
namespace WelviVio.HCLoad.XmlData
{
    /// <summary>
    /// 时间分配
    /// </summary>
    public class TimeAssign
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="timeAssigns">父对象</param>
        public TimeAssign(TimeAssigns timeAssigns)
        {
            // Only the owner is set here, and all 24 hourly values start at 0.0. A schedule read
            // before loading reports zero for every hour.
            this.parent = timeAssigns;
        }

        /// <summary>
        /// 父对象
        /// </summary>
        public TimeAssigns Parent
        {
            // Reassigning Parent only changes this reference; it does not move the schedule from
            // one TimeAssigns owner to another.
            get { return parent; }
            set { parent = value; }
        }
        private TimeAssigns parent;

        /// <summary>
        /// 序号
        /// </summary>
        public int ID
        {
            get { return nID; }
            set { nID = value; }
        }
        private int nID;

        /// <summary>
        /// 时间分配的名字
        /// </summary>
        public string Name
        {
            // Name is null until assigned, and nothing checks that it is unique among sibling
            // schedules.
            get { return sName; }
            set { sName = value; }
        }
        private string sName;

        /// <summary>
        /// 0点
        /// </summary>
        public double T0
        {
            // T0 is the midnight hour, and the series runs to T23 with no T24. There are exactly
            // 24 slots, and a value for hour 24 has no field to go into.
            get { return dT0; }
            set { dT0 = value; }
        }
        private double dT0;

        /// <summary>
        /// 1点
        /// </summary>
        public double T1
        {
            get { return dT1; }
            set { dT1 = value; }
        }
        private double dT1;

        /// <summary>
        /// 2点
        /// </summary>
        public double T2
        {
            get { return dT2; }
            set { dT2 = value; }
        }
        private double dT2;

        /// <summary>
        /// 3点
        /// </summary>
        public double T3
        {
            get { return dT3; }
            set { dT3 = value; }
        }
        private double dT3;

        /// <summary>
        /// 4点
        /// </summary>
        public double T4
        {
            get { return dT4; }
            set { dT4 = value; }
        }
        private double dT4;

        /// <summary>
        /// 5点
        /// </summary>
        public double T5
        {
            get { return dT5; }
            set { dT5 = value; }
        }
        private double dT5;

        /// <summary>
        /// 6点
        /// </summary>
        public double T6
        {
            // No ratio, sum or step is enforced across hours. Any double, negative or large, is
            // stored as written; for example, T6 = 1.5 is kept unchanged.
            get { return dT6; }
            set { dT6 = value; }
        }
        private double dT6;

        /// <summary>
        /// 7点
        /// </summary>
        public double T7
        {
            get { return dT7; }
            set { dT7 = value; }
        }
        private double dT7;

        /// <summary>
        /// 8点
        /// </summary>
        public double T8
        {
            get { return dT8; }
            set { dT8 = value; }
        }
        private double dT8;

        /// <summary>
        /// 9点
        /// </summary>
        public double T9
        {
            get { return dT9; }
            set { dT9 = value; }
        }
        private double dT9;

        /// <summary>
        /// 10点
        /// </summary>
        public double T10
        {
            get { return dT10; }
            set { dT10 = value; }
        }
        private double dT10;

        /// <summary>
        /// 11点
        /// </summary>
        public double T11
        {
            get { return dT11; }
            set { dT11 = value; }
        }
        private double dT11;

        /// <summary>
        /// 12点
        /// </summary>
        public double T12
        {
            // Each property reads only its own field, so copying a schedule means copying all 24
            // values one by one, T0 through T23.
            get { return dT12; }
            set { dT12 = value; }
        }
        private double dT12;

        /// <summary>
        /// 13点
        /// </summary>
        public double T13
        {
            get { return dT13; }
            set { dT13 = value; }
        }
        private double dT13;

        /// <summary>
        /// 14点
        /// </summary>
        public double T14
        {
            get { return dT14; }
            set { dT14 = value; }
        }
        private double dT14;

        /// <summary>
        /// 15点
        /// </summary>
        public double T15
        {
            get { return dT15; }
            set { dT15 = value; }
        }
        private double dT15;

        /// <summary>
        /// 16点
        /// </summary>
        public double T16
        {
            get { return dT16; }
            set { dT16 = value; }
        }
        private double dT16;

        /// <summary>
        /// 17点
        /// </summary>
        public double T17
        {
            get { return dT17; }
            set { dT17 = value; }
        }
        private double dT17;

        /// <summary>
        /// 18点
        /// </summary>
        public double T18
        {
            // Afternoon hours follow the same 24-hour numbering, so 18点 (6 p.m.) is T18, not T6.
            get { return dT18; }
            set { dT18 = value; }
        }
        private double dT18;

        /// <summary>
        /// 19点
        /// </summary>
        public double T19
        {
            get { return dT19; }
            set { dT19 = value; }
        }
        private double dT19;

        /// <summary>
        /// 20点
        /// </summary>
        public double T20
        {
            get { return dT20; }
            set { dT20 = value; }
        }
        private double dT20;

        /// <summary>
        /// 21点
        /// </summary>
        public double T21
        {
            get { return dT21; }
            set { dT21 = value; }
        }
        private double dT21;

        /// <summary>
        /// 22点
        /// </summary>
        public double T22
        {
            get { return dT22; }
            set { dT22 = value; }
        }
        private double dT22;

        /// <summary>
        /// 23点
        /// </summary>
        public double T23
        {
            // T23 is the last slot; the day's values end here, and nothing wraps back to T0.
            get { return dT23; }
            set { dT23 = value; }
        }
        private double dT23;
    }
}
