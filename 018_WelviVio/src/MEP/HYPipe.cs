/*
 * Pipe segment adding DN, diameter, thickness and a load only subclasses can set; its resistance
 * coefficient is fixed at 0.
 */
namespace WelviVio.MEP
{
    public class HYPipe : HYTube
    {
        protected double m_Load;

        public int DN { get; set; }

        public double Diamieter { get; set; }

        public double Thickness { get; set; }

        public double Load { get { return m_Load; } }
    

        protected override void CalCoefficient()
        {
            m_Coefficient = 0;
        }

    }
}
