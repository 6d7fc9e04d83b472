using WelviVio.Temp;

namespace WelviVio.MEP
{
    /// <summary>
    /// 风系统选项 of the MEP model: which rectangular sections the sizing may take (aspect ratio,
    /// height ranges of main and branch ducts).
    /// </summary>
    public class HYDuctSystemOption : HYSystemOption
    {
        public bool RectRactorEnable { get; set; }

        public double RectFactor { get; set; }

        public double RectFactorDeviation { get; set; }

        public bool MainRangeEnable { get; set; }

        public HYRange MainRange { get; set; }

        public bool SideRangeEnable { get; set; }

        public HYRange SideRange { get; set; }

        public HYDuctSystemOption()
        {
            RectFactor = 4;
            RectFactorDeviation = 0.5;
            MainRange = new HYRange();
            SideRange = new HYRange();
        }
    }
}
