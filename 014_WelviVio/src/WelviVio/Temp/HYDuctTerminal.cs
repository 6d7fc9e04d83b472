
/*
 * A duct terminal that owns one port specification, exposes its sizes, and during calculation
 * registers its loss on the pipeline that hosts it.
 */
namespace WelviVio.Temp
{
    /// <summary>
    /// 风口
    /// </summary>
    public class HYDuctTerminal: HYTerminal ,IHYXmlSerial
    {
       private HYDuctSpecification m_Port;

         public HYDuctTerminal ()
        {
            this.Name = "风口";
            this.m_Port = new HYDuctSpecification(HYShapeProfile.Rectangular,800,320);
        }
         public HYDuctSpecification Port
         {
             get { return this.m_Port; }
             set { this.m_Port = value; }
         }

         /// <summary>
         /// Width, Height and Diameter read and write straight through to the current Port object,
         /// so replacing Port changes what they show.
         /// </summary>
         public  int Width
         {
             get { return this.m_Port.Width; }
             set { this.m_Port.Width = value; }
         }
         public  int Height
         {
             get { return this.m_Port.Height; }
             set { this.m_Port.Height = value; }
         }
         public  int  Diameter
         {
             get { return this.m_Port.Diameter; }
             set { this.m_Port.Diameter = value; }
         }
       
        public override void Cal(HYSystemOption option)
        {
            HYDuctSystemOption dopt = option as HYDuctSystemOption; 
            // When enabled in the duct options, the global terminal loss replaces this terminal's
            // own Resistance; with a default option that value is 50.
            double res = dopt.TerminalLossEnable ? dopt.TerminalLoss : this.Resistance;
            HYPipeline host = GetHostPipeline();
            if (host == null)
            {
                return;
            }
            host.AddAttachedObject(this, this.Name,res,true,0);
        }
    }
}
