namespace WelviVio.LIB
{
    /// <summary>
    /// 数值工具
    /// </summary>
    public class NumbericTools
    {
        /// <summary>
        /// A length in feet (the program's internal unit) in millimetres.
        /// </summary>
        public static double feetTomm(double value)
        {
            return value * 304.8;
        }
    }
}
