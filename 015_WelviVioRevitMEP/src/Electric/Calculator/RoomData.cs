using Autodesk.Revit.DB;

namespace WelviVio.Revit.MEP.Electric.Calculator
{
    /// <summary>
    /// 房间计算状态
    /// </summary>
    public enum RoomCalState
    {
        /// <summary>
        /// eDefault is 0, so a tag whose calculation-state parameter reads 0 maps here, and such
        /// rooms are skipped on write-back.
        /// </summary>
        eDefault = 0,	///默认:不参数计算
        /// <summary>
        /// Has the value 1. Only rooms in this state have their data written back to the tag, and
        /// only tags stored as 1 reload lamp, light-source and result data.
        /// </summary>
        eCaled          ///已计算:计算完成
    }

    /// <summary>
    /// 灯具校核
    /// </summary>
    public enum CheckedState
    {
        /// <summary>
        /// Stays eUnknown when the stored check text is neither of the two known strings; that
        /// state is written back as an empty string.
        /// </summary>
        eUnknown = 0,       ///未知
        eMeet,              ///满足要求
        eNoMeet             ///不满足要求
    }

    /// <summary>
    /// 照明计算房间数据表
    /// </summary>
    public class RoomData
    {
        /// <summary>
        /// 房间计算状态
        /// </summary>
        public RoomCalState CalState { get; set; }
        
        /// <summary>
        /// 房间序号
        /// </summary>
        public int RoomIndex { get; set; }

        /// <summary>
        /// 房间编号
        /// </summary>
        public string RoomNumber { get; set; }

        /// <summary>
        /// 房间名称
        /// </summary>
        public string RoomName { get; set; }

        /// <summary>
        /// 房间面积 m2
        /// </summary>
        public double RoomArea { get; set; }

        /// <summary>
        /// 房间高度 m
        /// </summary>
        public double RoomHeight { get; set; }

        /// <summary>
        /// 工作面高度 m
        /// </summary>
        public double WorkHeight { get; set; }

        /// <summary>
        /// 安装高度 m
        /// </summary>
        public double InstallHeight { get; set; }

        /// <summary>
        /// 顶棚系数
        /// </summary>
        public double CeilingFactor { get; set; }

        /// <summary>
        /// 墙上部系数
        /// </summary>
        public double WallUpFactor { get; set; }

        /// <summary>
        /// 墙下部系数
        /// </summary>
        public double WallDownFactor { get; set; }

        /// <summary>
        /// 地面系数
        /// </summary>
        public double FloorFactor { get; set; }

        /// <summary>
        /// Never set by the constructor, so it starts as null.
        /// </summary>
        public string DinstinceHight { get; set; }
        /// <summary>
        /// 窗面积 m2
        /// </summary>
        public double WindowArea { get; set; }

        /// <summary>
        /// 玻璃透过率
        /// </summary>
        public double WindowFactor { get; set; }

        /// <summary>
        /// 标准照度 lx
        /// </summary>
        public double Lux { get; set; }

        /// <summary>
        /// 标准功率密度
        /// </summary>
        public double Lpd { get; set; }

        /// <summary>
        /// 房间周长
        /// </summary>
        public double RoomPerimeter { get; set; }

        /// <summary>
        /// 墙壁周长
        /// </summary>
        public double WallPerimeter { get; set; }

        /// <summary>
        /// 房间照明标记
        /// </summary>
        public ElementId RoomTagID { get; set; }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public RoomData()
        {
            //默认: 不参与计算
            CalState = RoomCalState.eDefault;

            // These defaults apply only until a tag is loaded; loading overwrites every one except
            // WindowFactor.
            RoomIndex = 0;
            RoomNumber = "";
            RoomName = "";
            RoomArea = 0;
            RoomHeight = 4.0;
            WorkHeight = 0.75;
            InstallHeight = 3.0;
            // Reflection factors are held as whole percentages, e.g. 70 for a ceiling reflecting
            // 70%, not as 0 to 1 fractions.
            CeilingFactor = 70;
            WallUpFactor = 50;
            WallDownFactor = 50;
            FloorFactor = 20;
            WindowArea = 0;
            WindowFactor = 10;
            Lux = 300;
            Lpd = 11;
            RoomPerimeter = 0;
            WallPerimeter = 0;

            // Null means the row is not yet bound to a tag; the duplicate check skips rows whose
            // id is null.
            RoomTagID = null;
        }
    }
}
