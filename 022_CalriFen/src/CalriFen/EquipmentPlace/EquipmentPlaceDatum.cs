using Autodesk.Revit.DB;

namespace CalriFen.EquipmentPlace
{
    /// <summary>
    /// 矩形布置数据类。
    /// </summary>
    public class RectPlaceDatum
    {
        /// <summary>
        /// 设备行数
        /// </summary>
        public int nRowNum;
        /// <summary>
        /// 设备列数
        /// </summary>
        public int nColNum;
        /// <summary>
        /// 边距比
        /// </summary>
        public double dMarginRate;
        /// <summary>
        /// 绘制弧度
        /// </summary>
        public double dDrawAngle;
        /// <summary>
        /// 设备弧度
        /// </summary>
        public double dEquipAngle;

        /// <summary>
        /// 设备遗漏方式
        /// </summary>
        public int nMissType;

        /// <summary>
        /// 设备连线类型
        /// </summary>
        public int nLineType;

        /// <summary>
        /// 线缆类型名称
        /// </summary>
        public string sLineName;

        /// <summary>
        /// 缺省构造函数
        /// </summary>
        public RectPlaceDatum()
        {
            // A new datum starts as a 3 by 3 grid with margin rate 1 and no rotation; callers that
            // never set fields get this layout.
            nRowNum = 3;

            nColNum = 3;

            // Margin rate 1 is the default proportion between edge margin and device spacing used
            // by the grid layout.
            dMarginRate = 1;

            dDrawAngle = 0;

            dEquipAngle = 0;
            // Zero for miss type and line type is the default choice in each option set; the code
            // here does not bound these values.
            nMissType = 0;
            nLineType = 0;
            // The cable type is matched by this name, so the default must stay in step with any
            // list that offers cable names.
            sLineName = "默认";



        }
        /// <summary>
        /// This method is empty and does not reset fields; construct a new instance to restore
        /// defaults.
        /// </summary>
        public void InitDatum()
        {
            
        }
    }
    /// <summary>
    /// 圆弧布置数据类
    /// </summary>
    public class ArcPlaceDatum
    {
        /// <summary>
        /// 设备直径圈数
        /// </summary>
        public int nDiaNum;
        /// <summary>
        /// 设备圆弧段数
        /// </summary>
        public int nArcNum;
        /// <summary>
        /// 设备弧度
        /// </summary>
        public double dEquipAngle;
        /// <summary>
        /// 边距比
        /// </summary>
        public double dMarginRate;

        /// <summary>
        /// 是否为同心
        /// </summary>
        public bool bSameCenter;

        /// <summary>
        /// 设备遗漏方式
        /// </summary>
        public int nMissType;

        /// <summary>
        /// 设备连线类型
        /// </summary>
        public int nLineType;

        /// <summary>
        /// 线缆类型名称
        /// </summary>
        public string sLineName;

        /// <summary>
        /// 缺省构造函数
        /// </summary>
        public ArcPlaceDatum()
        {
            // Defaults give three rings by three arc segments, not concentric, with the same
            // margin rate and line settings as the grid datum.
            nDiaNum = 3;
            nArcNum = 3;
            dEquipAngle = 0;
            dMarginRate = 1;
            bSameCenter = false;
            nMissType = 0;
            nLineType = 0;
            sLineName = "默认";
        }

    }
    /// <summary>
    /// 体积布置
    /// </summary>
    public class VolumePlaceDatum
    {
        /// <summary>
        /// 设备总数
        /// </summary>
        public int equipNum;

        /// <summary>
        /// 排列方向
        /// </summary>
        public string direction;

        /// <summary>
        /// 编号方式
        /// </summary>
        public bool checkNum;

        /// <summary>
        /// 编号头
        /// </summary>
        public string HeadNum;

        /// <summary>
        /// 起始编号
        /// </summary>
        public int startNum;

        /// <summary>
        /// 缺省构造函数
        /// </summary>
        public VolumePlaceDatum()
        {
            // Volume placement defaults to nine devices laid horizontally, numbered from "AH"
            // starting at 1, so the first tag reads AH1 when the head and number are joined.
            equipNum = 9;
            direction = "水平";
            checkNum = true;
            HeadNum = "AH";
            startNum = 1;

        }
    }

    /// <summary>
    /// 线路布置
    /// </summary>
    public class LinePlaceDatum
    {
        /// <summary>
        /// 设备数量
        /// </summary>
        public int nudNum;

        /// <summary>
        /// 设备相距
        /// </summary>
        public int nudDistince;

        /// <summary>
        /// 边距
        /// </summary>
        public int nudLeftEv;

        /// <summary>
        /// 相距比
        /// </summary>
        public double nudDistinceRatio;

        /// <summary>
        /// 倾斜角度
        /// </summary>
        public double nudAngle;

        /// <summary>
        /// 布置方式
        /// </summary>
        public bool arrangementWay;

        /// <summary>
        /// 排列方式
        /// </summary>
        public bool alignWay;

        /// <summary>
        /// 连线
        /// </summary>
        public bool checkLine;

        /// <summary>
        /// 线型名称
        /// </summary>
        public string sLineName;

        /// <summary>
        /// 缺省的构造函数
        /// </summary>
        public LinePlaceDatum()
        {
            // Line placement defaults: five devices 1000 apart with a 500 edge margin; the spacing
            // ratio of 0.5 and these lengths are held as entered, with no unit conversion here.
            arrangementWay = true;
            alignWay = true;
            nudNum = 5;
            nudDistince = 1000;
            nudLeftEv = 500;
            nudDistinceRatio = 0.5;
            nudAngle = 0;
            // sLineName is not set here, so it stays null until a caller assigns it.
            checkLine = false;
        }
    }
    /// <summary>
    /// 设备布置数据类型
    /// </summary>
    public class EquipmentDatum
    {
        /// <summary>
        /// 用于布置的设备族类型
        /// </summary>
        public FamilySymbol colSym;
        /// <summary>
        /// 布置的标高
        /// </summary>
        public Level level;
        /// <summary>
        /// 用于体积放置时调整标记的参考
        /// </summary>
        public int equipType;
        /// <summary>
        /// 水暖距离与设备距边距
        /// </summary>
        public bool bYMJL;
        /// <summary>
        /// dYMJL holds the distance paired with the flag bYMJL; it is only meaningful when the flag
        /// is true.
        /// </summary>
        public double dYMJL;
        public double TRAngle;
        /// <summary>
        /// 设备布置为照明设备时，控制集中布置布置照明设备
        /// </summary>
        public int lightType;
        public double elevation;

        /// <summary>
        /// Family symbol and level start null, so callers must assign both before placement.
        /// </summary>
        public EquipmentDatum()
        {
            colSym = null;
            level = null;
            equipType = 0;
            bYMJL = false;
            dYMJL = 0;
            TRAngle = 0;
            lightType = 0;
            elevation = 0;
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public void InitDatum()
        {
            // Resets every field to the constructor values so one instance can be reused between
            // runs.
            colSym = null;
            level = null;
            equipType = 0;
            bYMJL = false;
            dYMJL = 0;
            TRAngle = 0;
            lightType = 0;
            elevation = 0;
        }

        /// <summary>
        /// This method is empty; values are not converted between millimetres and feet here.
        /// </summary>
        public void ConvertUnit(bool mmToFeet)
        {
            
        }
    }

    
}
