using Assist;

namespace CalriFen.Task
{
    /// <summary>
    /// 单位换算：the program's internal feet to millimetres and back, square feet to square metres.
    /// </summary>
    public static class UnitExtension
    {
        public static double feetToMM(this double value)
        {
            return AssistFunc.feetToMM(value);
        }

        public static double mmToFeet(this double value)
        {
            return AssistFunc.mmToFeet(value);
        }

        public static double feet2ToM2(this double value)
        {
            return value * 0.09290304;
        }
    }
}
