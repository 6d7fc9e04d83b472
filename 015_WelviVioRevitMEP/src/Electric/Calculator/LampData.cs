using System;

namespace WelviVio.Revit.MEP.Electric.Calculator
{
    /// <summary>
    /// 灯具数据表
    /// </summary>
    public class LampData
    {
        /// <summary>
        /// Guid
        /// </summary>
        public Guid GUID { get; set; }

        /// <summary>
        /// 灯具型号
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 灯具名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 规格
        /// </summary>
        public string Spec { get; set; }

        /// <summary>
        /// 维护系数
        /// </summary>
        public double MaintenanceFactor { get; set; }

        /// <summary>
        /// 利用系数 0～1
        /// </summary>
        public double UseFactor { get; set; }

        /// <summary>
        /// 镇流功率 W
        /// </summary>
        public double BallastPower { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public LampData()
        {
            // A fresh GUID per instance, so two unsaved lamps never compare equal. Loading a
            // calculated tag replaces it with the stored one.
            GUID = Guid.NewGuid();
            Type = "";
            Name = "";
            Spec = "";
            // Zero factors mean no lamp has been chosen yet. Any result computed before a real
            // lamp is set is therefore zero.
            MaintenanceFactor = 0;
            UseFactor = 0;
            BallastPower = 0;
        }
    }
}
