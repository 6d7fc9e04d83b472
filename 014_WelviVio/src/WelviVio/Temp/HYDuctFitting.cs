
/*
 * A duct fitting whose inlet and outlet ports default to rectangular 800 by 320; its round-shape
 * test reads only the inlet port, and its coefficient step does nothing here.
 */
namespace WelviVio.Temp
{
    /// <summary>
    /// 管件
    /// </summary>
    public class HYDuctFitting : HYFitting ,IHYXmlSerial
    {
        /// <summary>
        /// 是否为圆形管网
        /// </summary>
        public bool IsRound
        {
            get { return (m_InPort as HYDuctSpecification).Shape == HYShapeProfile.Round; }
        }

        public HYDuctFitting()
        {
            this.Name = "管件";
            this.m_InPort = new HYDuctSpecification(HYShapeProfile.Rectangular,800,320);
            this.m_OutPort = new HYDuctSpecification(HYShapeProfile.Rectangular, 800, 320);
        }

        /// <summary>
        /// Adds no behaviour beyond the base link.
        /// </summary>
        public override void SetNext(HYMEPObject nextObj)
        {
            base.SetNext(nextObj);
        }

        public override void CalCoefficient()
        {
        }
    }
}
