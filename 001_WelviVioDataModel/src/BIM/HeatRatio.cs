namespace WelviVio.BIM
{
    /// <summary>
    /// 外墙传热系数修正系数: the heat transfer correction factor of one wall type, by name.
    /// </summary>
    public class HeatRatio
    {
        public string WallName { get; set; }

        public double KValue { get; set; }

        /// <summary>节能传热系数: the coefficient the wall is to meet.</summary>
        public double StandardValue { get; set; }

        /// <summary>保温层厚度 (mm) the wall needs to meet it.</summary>
        public int LayerThick { get; set; }

        /// <summary>Whether the insulation is to be set on this wall type.</summary>
        public bool IsChecked { get; set; }
    }
}
