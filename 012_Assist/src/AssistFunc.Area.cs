namespace Assist
{
    public partial class AssistFunc
    {
        /// <summary>
        /// 平方英尺转平方米 (Revit internal areas are square feet).
        /// </summary>
        public static double feet2ToM2(double value)
        {
            return value * 0.09290304;
        }
    }
}
