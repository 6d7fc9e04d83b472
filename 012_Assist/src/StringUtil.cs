namespace Assist
{
    /// <summary>
    /// 字符串判断
    /// </summary>
    public class StringUtil
    {
        /// <summary>
        /// 是否正实数: the text is a number greater than zero.
        /// </summary>
        public static bool isNumberic2(string text)
        {
            double value;
            return double.TryParse(text, out value) && value > 0;
        }
    }
}
