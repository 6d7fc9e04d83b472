using System.Xml.Linq;

namespace WelviVio.Temp
{
    /// <summary>
    /// 系统计算选项: the fluid and the correction factors every pipeline calculation reads, and the
    /// default loss of a terminal. The duct and pipe systems' options derive from it.
    /// </summary>
    public class HYSystemOption : IHYXmlSerial
    {
        /// <summary>
        /// 管壁粗糙度(m)
        /// </summary>
        public double Roughness { get; set; }

        /// <summary>
        /// 密度(kg/m³)
        /// </summary>
        public double Density { get; set; }

        /// <summary>
        /// 运动黏度(㎡/s)
        /// </summary>
        public double Viscosity { get; set; }

        /// <summary>
        /// 粗糙度修正系数
        /// </summary>
        public double RoughnessFix { get; set; }

        /// <summary>
        /// 沿程阻力修正系数
        /// </summary>
        public double FrictionFix { get; set; }

        /// <summary>
        /// 局部阻力修正系数
        /// </summary>
        public double ShockFix { get; set; }

        /// <summary>
        /// 末端阻力取默认值
        /// </summary>
        public bool TerminalLossEnable { get; set; }

        /// <summary>
        /// 末端默认阻力(Pa)
        /// </summary>
        public double TerminalLoss { get; set; }

        public HYSystemOption()
        {
            Roughness = 0.0002;
            Density = 999.73;
            Viscosity = 1.3e-06;
            RoughnessFix = 1;
            FrictionFix = 1;
            ShockFix = 1;
            TerminalLossEnable = false;
            TerminalLoss = 0;
        }

        public virtual void WriteXml(XElement xe)
        {
            xe.SetAttributeValue("Roughness", Roughness);
            xe.SetAttributeValue("Density", Density);
            xe.SetAttributeValue("Viscosity", Viscosity);
            xe.SetAttributeValue("RoughnessFix", RoughnessFix);
            xe.SetAttributeValue("FrictionFix", FrictionFix);
            xe.SetAttributeValue("TerminalLossEnable", TerminalLossEnable);
            xe.SetAttributeValue("TerminalLoss", TerminalLoss);
        }

        public virtual void ReadXml(XElement xe)
        {
            Roughness = xe.GetDoubleAttribute("Roughness", Roughness);
            Density = xe.GetDoubleAttribute("Density", Density);
            Viscosity = xe.GetDoubleAttribute("Viscosity", Viscosity);
            RoughnessFix = xe.GetDoubleAttribute("RoughnessFix", RoughnessFix);
            FrictionFix = xe.GetDoubleAttribute("FrictionFix", FrictionFix);
            TerminalLossEnable = xe.ToBool("TerminalLossEnable", TerminalLossEnable);
            TerminalLoss = xe.GetDoubleAttribute("TerminalLoss", TerminalLoss);
        }
    }
}
