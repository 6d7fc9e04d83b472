namespace WelviVio.Temp
{
    /// <summary>
    /// 水管附件 (valve, strainer...): a local loss on the pipe it sits on, at its inlet section.
    /// </summary>
    public class HYPipeAccessory : HYAccessory, IHYXmlSerial
    {
        public HYPipeAccessory()
        {
            Name = "水管附件";
            Section = new HYPipeSpecification();
        }

        public HYPipeSpecification Section
        {
            get { return m_InPort as HYPipeSpecification; }
            set { m_InPort = value; }
        }
    }
}
