/*
 * Holds one room-type parameter set as a flat record owned by the RoomParams passed to the
 * constructor. It covers winter and summer indoor design conditions, occupancy, lighting,
 * equipment and fresh-air figures, noise, cooling and heating indices, and per-item unit codes.
 * Every property is a direct get/set on its own field, with no computation, validation or link
 * between properties. Each value is exactly what was last written, or the type default (0, 0.0,
 * null, false) if never written.
 */
namespace WelviVio.HCLoad.XmlData
{
    /// <summary>
    /// 房间参数
    /// </summary>
    public class RoomParam
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="roomParams">父对象</param>
        public RoomParam(RoomParams roomParams)
        {
            // Only the owner reference is set at construction; all parameters start at their type
            // defaults and are filled through the setters.
            this.parent = roomParams;
        }

        /// <summary>
        /// 父对象
        /// </summary>
        public RoomParams Parent
        {
            get { return parent; }
            set { parent = value; }
        }
        private RoomParams parent;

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
        /// 房间类型名字
        /// </summary>
        public string Name
        {
            get { return sName; }
            set { sName = value; }
        }
        private string sName;

        /// <summary>
        /// 所属风系统ID
        /// </summary>
        public int SufferId
        {
            // SufferId and RoomParamId are bare integers that this class never resolves to an
            // object. An ID with no matching system or template is stored without complaint.
            get { return nSufferId; }
            set { nSufferId = value; }
        }
        private int nSufferId;

        /// <summary>
        /// 房间参数模板序号
        /// </summary>
        public int RoomParamId
        {
            get { return nRoomParamId; }
            set { nRoomParamId = value; }
        }
        private int nRoomParamId;

        /// <summary>
        /// 冬季室内计算温度
        /// </summary>
        public double DjSnSjWd
        {
            // Temperature and relative-humidity values are stored independently for each season.
            // Nothing checks that humidity stays within 0 to 100 or that the winter and summer
            // values are in any order.
            get { return dDjSnSjWd; }
            set { dDjSnSjWd = value; }
        }
        private double dDjSnSjWd;

        /// <summary>
        /// 冬季室内计算相对湿度
        /// </summary>
        public double DjSNSjXdSd
        {
            get { return dDjSNSjXdSd; }
            set { dDjSNSjXdSd = value; }
        }
        private double dDjSNSjXdSd;

        /// <summary>
        /// 夏季室内计算温度
        /// </summary>
        public double XjSnSjWd
        {
            get { return dXjSnSjWd; }
            set { dXjSnSjWd = value; }
        }
        private double dXjSnSjWd;

        /// <summary>
        /// 夏季室内计算相对湿度
        /// </summary>
        public double XjSnSjXdSd
        {
            get { return dXjSnSjXdSd; }
            set { dXjSnSjXdSd = value; }
        }
        private double dXjSnSjXdSd;

        /// <summary>
        /// 人员密度
        /// </summary>
        public double RenYuanMd
        {
            // RenYuanMd and PeoplePerArea are both documented as people density but use separate
            // fields. A value written through one is not seen through the other.
            get { return dRenYuanMd; }
            set { dRenYuanMd = value; }
        }
        private double dRenYuanMd;

        /// <summary>
        /// 照明瓦数
        /// </summary>
        public double ZhaoMingBz
        {
            // ZhaoMingBz and SheBeiBz sit beside LightingPerArea and EquipmentPreArea as separate
            // fields, with no conversion between them.
            get { return dZhaoMingBz; }
            set { dZhaoMingBz = value; }
        }
        private double dZhaoMingBz;

        /// <summary>
        /// 设备瓦数
        /// </summary>
        public double SheBeiBz
        {
            get { return dSheBeiBz; }
            set { dSheBeiBz = value; }
        }
        private double dSheBeiBz;

        /// <summary>
        /// 新风量
        /// </summary>
        public double XingFengL
        {
            // XingFengL is kept alongside FreshAirPerArea and the fresh-air cooling and heating
            // indices, with no formula connecting any of them.
            get { return dXingFengL; }
            set { dXingFengL = value; }
        }
        private double dXingFengL;

        /// <summary>
        /// 噪音
        /// </summary>
        public double ZaoYin
        {
            // ZaoYin is a bare double with no unit or limit recorded in code.
            get { return dZaoYin; }
            set { dZaoYin = value; }
        }
        private double dZaoYin;

        /// <summary>
        /// 总冷指标
        /// </summary>
        public double ZongLengZb
        {
            // The total indices are stored, not derived, because nothing here sums the components.
            // If WeiHu 30, RenYuan 20, XingFeng 40 and Other 10 add to 100, ZongLengZb still holds
            // whatever was written to it.
            get { return dZongLengZb; }
            set { dZongLengZb = value; }
        }
        private double dZongLengZb;

        /// <summary>
        /// 总热指标
        /// </summary>
        public double ZongReZb
        {
            get { return dZongReZb; }
            set { dZongReZb = value; }
        }
        private double dZongReZb;

        /// <summary>
        /// 维护冷指标
        /// </summary>
        public double WeiHuLengZb
        {
            get { return dWeiHuLengZb; }
            set { dWeiHuLengZb = value; }
        }
        private double dWeiHuLengZb;

        /// <summary>
        /// 人员冷指标
        /// </summary>
        public double RenYuanLengZb
        {
            get { return dRenYuanLengZb; }
            set { dRenYuanLengZb = value; }
        }
        private double dRenYuanLengZb;

        /// <summary>
        /// 新风冷指标
        /// </summary>
        public double XingFengLengZb
        {
            get { return dXingFengLengZb; }
            set { dXingFengLengZb = value; }
        }
        private double dXingFengLengZb;

        /// <summary>
        /// 其他冷指标
        /// </summary>
        public double OtherLengZb
        {
            // Cooling has this fourth component, but heating has only the maintenance, people and
            // fresh-air components, so no heating field mirrors this one.
            get { return dOtherLengZb; }
            set { dOtherLengZb = value; }
        }
        private double dOtherLengZb;

        /// <summary>
        /// 维护热指标
        /// </summary>
        public double WeiHuReZb
        {
            get { return dWeiHuReZb; }
            set { dWeiHuReZb = value; }
        }
        private double dWeiHuReZb;

        /// <summary>
        /// 人员热指标
        /// </summary>
        public double RenYuanReZb
        {
            get { return dRenYuanReZb; }
            set { dRenYuanReZb = value; }
        }
        private double dRenYuanReZb;

        /// <summary>
        /// 新风热指标
        /// </summary>
        public double XingFengReZb
        {
            get { return dXingFengReZb; }
            set { dXingFengReZb = value; }
        }
        private double dXingFengReZb;

        /// <summary>
        /// 劳动强度
        /// </summary>
        public string LaoDongQd
        {
            // Labour intensity is kept as a string rather than a code, so any text is accepted.
            get { return sLaoDongQd; }
            set { sLaoDongQd = value; }
        }
        private string sLaoDongQd;

        /// <summary>
        /// 室内外空间标志
        /// </summary>
        public bool IsInsideRoom
        {
            // A new instance reports false here until the flag is set.
            get { return bIsInsideRoom; }
            set { bIsInsideRoom = value; }
        }
        private bool bIsInsideRoom;

        /// <summary>
        /// 设备每平米用量
        /// </summary>
        public double EquipmentPreArea
        {
            get { return dEquipmentPreArea; }
            set { dEquipmentPreArea = value; }
        }
        private double dEquipmentPreArea;

        /// <summary>
        /// 照明每平米用量
        /// </summary>
        public double LightingPerArea
        {
            get { return dLightingPerArea; }
            set { dLightingPerArea = value; }
        }
        private double dLightingPerArea;

        /// <summary>
        /// 人员密度
        /// </summary>
        public double PeoplePerArea
        {
            get { return dPeoplePerArea; }
            set { dPeoplePerArea = value; }
        }
        private double dPeoplePerArea;

        /// <summary>
        /// 新风每平米用量
        /// </summary>
        public double FreshAirPerArea
        {
            get { return dFreshAirPerArea; }
            set { dFreshAirPerArea = value; }
        }
        private double dFreshAirPerArea;

        /// <summary>
        /// 设备单位(对应冷热)
        /// </summary>
        public int EquipmentUnit
        {
            // The unit fields are plain ints with no enumeration or range enforced here. The
            // meaning of each value depends entirely on the code that reads and writes them.
            get { return nEquipmentUnit; }
            set { nEquipmentUnit = value; }
        }
        private int nEquipmentUnit;

        /// <summary>
        /// 照明单位(对应冷热)
        /// </summary>
        public int LightUnit
        {
            get { return nLightUnit; }
            set { nLightUnit = value; }
        }
        private int nLightUnit;

        /// <summary>
        /// 人员单位(对应冷热)
        /// </summary>
        public int PeopleUnit
        {
            get { return nPeopleUnit; }
            set { nPeopleUnit = value; }
        }
        private int nPeopleUnit;

        /// <summary>
        /// 新风单位(对应冷热)
        /// </summary>
        public int FreshAirUnit
        {
            get { return nFreshAirUnit; }
            set { nFreshAirUnit = value; }
        }
        private int nFreshAirUnit;

        /// <summary>
        /// 空调方式
        /// </summary>
        public int RfhType
        {
            // RfhType is also an unconstrained int and reads 0 when never set.
            get { return nRfhType; }
            set { nRfhType = value; }
        }
        private int nRfhType;
    }
}
