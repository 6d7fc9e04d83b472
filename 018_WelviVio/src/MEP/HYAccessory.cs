namespace WelviVio.MEP
{
    /// <summary>
    /// 附件 (valve, damper...) of the MEP model: a component with a local loss coefficient.
    /// </summary>
    public class HYAccessory : HYComponent
    {
        public double Coefficient { get; set; }
    }
}
