/*
 * Plain record of one pipe size: DN, inner and outer diameter, wall thickness and three HYRange
 * values.
 */
namespace WelviVio.MEP
{
    public class HYPipeSpec
    {
        public int DN { get; set; }
        public double Diameter { get; set; }
        public double OutDiameter { get; set; }

        public double Thickness;

        public HYRange VRange { get; set; }

        public HYRange HRange { get; set; }

        public HYRange RRange { get; set; }

    }
}
