/*
 * Holds one static string for the whole process through TextStr; it is null until set.
 */
namespace CydaRio.DimensionModule
{
    /// <summary>
    /// 数据输入
    /// </summary>
    public class DateStr
    {
        private static string textStr;

        public static string TextStr
        {
            get { return DateStr.textStr; }
            set { DateStr.textStr = value; }
        }
    }
}
