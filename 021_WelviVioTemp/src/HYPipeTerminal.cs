/*
 * Models a terminal unit with its own pipe specification port. On calculation it records its
 * pressure loss on the pipeline that hosts it, using the option's default terminal loss when its
 * own resistance is near zero.
 */
using WelviVio.LIB;

namespace WelviVio.Temp
{
    public class HYPipeTerminal : HYTerminal, IHYXmlSerial
    {
        private HYPipeSpecification m_Port;

        public HYPipeTerminal()
            : base()
        {
            Name = "风机盘管";
            this.m_Port = new HYPipeSpecification();
        }

        public HYPipeSpecification Port
        {
            get { return m_Port; }
            set { m_Port = value; }
        }
        /// <summary>
        /// Reads and writes through Port, so assigning a new Port changes the reported diameter.
        /// </summary>
        public double Diameter
        {
            get { return m_Port.Diameter; }
            set { m_Port.Diameter = value; }
        }
        public override void Cal(HYSystemOption option)
        {
            HYPipeSystemOption opt = option as HYPipeSystemOption;
            double dP = this.Resistance;
            if (WelviVio.MEP.HYMathUtility.IsZero(dP, 0.00001))//设备阻力为零，则设备的阻力取值默认值。
            {
                dP = opt.TerminalLoss;
            }
            // A terminal with no host pipeline contributes no loss.
            var pl = this.GetHostPipeline();
            if (pl == null)
            {
                return;
            }
            pl.AddAttachedObject(this, this.Name, dP, true, 0);
           
        }
    }
}
