namespace Assist
{
    /// <summary>
    /// 单位换算: the program's internal feet to millimetres.
    /// </summary>
    public static class UnitExtension
    {
        public static double feetToMM(this double value)
        {
            return AssistFunc.feetToMM(value);
        }
    }
}
