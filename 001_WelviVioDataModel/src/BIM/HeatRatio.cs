namespace WelviVio.BIM
{
    /// <summary>
    /// 外墙传热系数修正系数: the heat transfer correction factor of one wall type, by name.
    /// </summary>
    public class HeatRatio
    {
        public string WallName { get; set; }

        public double KValue { get; set; }
    }
}
