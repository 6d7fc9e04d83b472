namespace WelviVio.Temp
{
    /// <summary>
    /// 末端: the end of a branch (fan coil, terminal, equipment). Its resistance is an absolute
    /// pressure loss that it hands to the pipeline it sits on.
    /// </summary>
    public class HYTerminal : HYMEPObject, IHYXmlSerial
    {
        /// <summary>
        /// 所在管道
        /// </summary>
        protected HYPipeline m_HostPipeline;

        /// <summary>
        /// 阻力(Pa)
        /// </summary>
        public double Resistance { get; set; }

        /// <summary>
        /// 压降(Pa)
        /// </summary>
        public double PressureDrop { get; set; }

        /// <summary>
        /// 动压(Pa)
        /// </summary>
        public double DynamicPressure { get; set; }

        public HYTerminal()
        {
            Name = "末端";
            Resistance = 0;
        }

        /// <summary>
        /// 获取所在的管道: the nearest pipeline before the terminal, found once and kept.
        /// </summary>
        public virtual HYPipeline GetHostPipeline()
        {
            if (m_HostPipeline == null)
            {
                m_HostPipeline = GetPreviousPipeline();
            }
            return m_HostPipeline;
        }

        /// <summary>
        /// 将自身阻力加到所在管道
        /// </summary>
        public override void Cal(HYSystemOption option)
        {
            HYPipeline line = GetHostPipeline();
            if (line != null)
            {
                line.AddAttachedObject(this, Name, Resistance, true);
            }
        }

        public override void WriteXml(System.Xml.Linq.XElement xe)
        {
            base.WriteXml(xe);
            xe.SetAttributeValue("Resistance", Resistance);
        }

        public override void ReadXml(System.Xml.Linq.XElement xe)
        {
            base.ReadXml(xe);
            Resistance = xe.GetDoubleAttribute("Resistance", 0);
        }
    }
}
