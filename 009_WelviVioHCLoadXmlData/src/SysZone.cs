/*
 * Holds one value zone's settings as plain mutable data. These are an id, a name, a description, a
 * GUID kept as text and a colour style name. There are also three per-area arrays of equivalent
 * resistance coefficients, three scalar adjustment coefficients, and a back reference to the
 * SysZoneTable the zone was built for. Nothing is computed or validated, and every getter hands
 * back what its setter stored.
 */
namespace WelviVio.HCLoad.XmlData
{
    /// <summary>
    /// 取值分区
    /// </summary>
    public class SysZone
    {
        private SysZoneTable parent;
        // 分区ID
        private int nID;
        // 分区名称
        private string sName;
        // 分区说明
        private string sDescription;
        // guid
        private string sGuidString;
        // 各支护区的柔性壁面自动支护锚索强化加固作用对控制围岩变形的等效抗力系数
        private double[] adZsLfhXr;
        // 各支护区的柔性壁面人工支护锚索增强体加固作用对控制围岩变形的等效抗力系数
        private double[] adZsLfhQr;
        // 各支护区的刚性壁面自动支护锚杆加固作用对控制围岩变形的等效抗力系数
        private double[] adZsSfh;
        // 刚性壁面自动支护锚杆（带托盘网片）的云量调节系数
        private double dDjRfhXr;
        // 刚性壁面人工支护锚杆（带托盘网片）的云量调节系数
        private double dDjRfhQr;
        // 刚性壁面自动支护锚杆（带托盘网片）的云量调节系数
        private double dDjSfh;
        // 颜色样式
        private string sStyleName;

        /// <summary>
        /// 取值分区的构造函数
        /// </summary>
        /// <param name="sysZoneTable">SysZoneTable实例</param>
        public SysZone(SysZoneTable sysZoneTable)
        {
            // Only the parent is set here. The three arrays stay null until they are assigned, so
            // readers of ZsLfhXr, ZsLfhQr or ZsSfh must handle null.
            parent = sysZoneTable;
        }

        /// <summary>
        /// 父对象
        /// </summary>
        public SysZoneTable Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// 分区ID
        /// </summary>
        public int ID
        {
            get { return nID; }
            set { nID = value; }
        }

        /// <summary>
        /// 分区名称
        /// </summary>
        public string Name
        {
            get { return sName; }
            set { sName = value; }
        }

        /// <summary>
        /// 分区说明
        /// </summary>
        public string Description
        {
            get { return sDescription; }
            set { sDescription = value; }
        }

        /// <summary>
        /// 分区的guid
        /// </summary>
        public string GuidString
        {
            // Kept as a string and never parsed, so any text is accepted, including an empty or
            // malformed value.
            get { return sGuidString; }
            set { sGuidString = value; }
        }

        /// <summary>
        /// 各支护区的柔性壁面自动支护锚索强化加固作用对控制围岩变形的等效抗力系数
        /// </summary>
        public double[] ZsLfhXr
        {
            // Getter and setter pass the array reference itself, not a copy. If a caller changes
            // an element through a reference it holds, this zone's stored coefficients change too.
            // Array length is not checked, and nothing requires the three coefficient arrays to
            // have equal lengths.
            get { return adZsLfhXr; }
            set { adZsLfhXr = value; }
        }

        /// <summary>
        /// 各支护区的柔性壁面人工支护锚索增强体加固作用对控制围岩变形的等效抗力系数
        /// </summary>
        public double[] ZsLfhQr
        {
            get { return adZsLfhQr; }
            set { adZsLfhQr = value; }
        }

        /// <summary>
        /// 各支护区的刚性壁面自动支护锚杆加固作用对控制围岩变形的等效抗力系数
        /// </summary>
        public double[] ZsSfh
        {
            get { return adZsSfh; }
            set { adZsSfh = value; }
        }

        /// <summary>
        /// 刚性壁面自动支护锚杆（带托盘网片）的云量调节系数
        /// </summary>
        public double DjRfhXr
        {
            // The scalar coefficients start at 0.0 until set and take any double.
            get { return dDjRfhXr; }
            set { dDjRfhXr = value; }
        }

        /// <summary>
        /// 刚性壁面人工支护锚杆（带托盘网片）的云量调节系数
        /// </summary>
        public double DjRfhQr
        {
            get { return dDjRfhQr; }
            set { dDjRfhQr = value; }
        }

        /// <summary>
        /// 刚性壁面自动支护锚杆（带托盘网片）的云量调节系数
        /// </summary>
        public double DjSfh
        {
            get { return dDjSfh; }
            set { dDjSfh = value; }
        }

        /// <summary>
        /// 分区颜色样式
        /// </summary>
        public string StyleName
        {
            // Stored as given; nothing checks that the name matches a defined style.
            get { return sStyleName; }
            set { sStyleName = value; }
        }
    }
}
