namespace  WelviVio.Revit.MEP.Calculator
{
    /// <summary>
    /// One row of the illuminance and power-density standard; zero values mean the row gives no
    /// figure.
    /// </summary>
    public class SelIllAndPowerData
    {
        /// <summary>
        /// 行业
        /// </summary>
        public string Trade { get; set; }
        /// <summary>
        /// 建筑类型
        /// </summary>
        public string BuildingType { get; set; }
        /// <summary>
        /// 房间场所
        /// </summary>
        public string Place { get; set; }
        /// <summary>
        /// 参考平面
        /// </summary>
        public string ReferencePalace { get; set; }
        /// <summary>
        /// 现行值
        /// </summary>
        public double PowerDensityNowV { get; set; }
        /// <summary>
        /// 目标值
        /// </summary>
        public double PowerDensityObjV { get; set; }
        /// <summary>
        /// 照度标准值lx
        /// </summary>
        public double IlluminateStandard { get; set; }
        /// <summary>
        /// 统一眩光值UGR
        /// </summary>
        public double GlareValue { get; set; }
        /// <summary>
        /// 显色指数Ra
        /// </summary>
        public double Ra { get; set; }

        /// <summary>
        /// Strings start empty rather than null so they can be shown or concatenated without
        /// checks.
        /// </summary>
        public SelIllAndPowerData()
        {
            Trade = "";
            BuildingType = "";
            Place = "";
            ReferencePalace = "";

            PowerDensityNowV = 0.0;
            PowerDensityObjV = 0.0;
            IlluminateStandard = 0.0;
            GlareValue = 0.0;
            Ra = 0.0;
        }
    }
}
