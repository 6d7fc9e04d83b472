using System;

namespace WelviVio.Revit.MEP.Electric.Calculator
{
    /// <summary>
    /// 光源数据表
    /// </summary>
    public class LightSourceData
    {
        /// <summary>
        /// 光源类型
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 光源型号
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// 光源数量
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// 光源功率 W
        /// </summary>
        public double Power { get; set; }

        /// <summary>
        /// 光通量 lm
        /// </summary>
        public double LuminousFlux { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public LightSourceData()
        {
            Type = "";
            Model = "";
            // Defaults to one source per lamp. A calculated tag overwrites it with the stored
            // integer, which may be 0.
            Number = 1;
            Power = 0;
            LuminousFlux = 0;
        }
    }
}
