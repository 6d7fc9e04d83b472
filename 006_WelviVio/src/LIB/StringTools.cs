namespace WelviVio.LIB
{
    /// <summary>
    /// 字符串工具
    /// </summary>
    public class StringTools
    {
        /// <summary>
        /// 截取有效位数: keeps at most <paramref name="efficacious"/> digits after the decimal point,
        /// cutting off the rest (no rounding), e.g. "2.5678" with 2 gives "2.56".
        /// </summary>
        public static string CutOffEfficacious(string value, int efficacious)
        {
            int point = value.IndexOf('.');
            if (point < 0 || value.Length - point - 1 <= efficacious)
            {
                return value;
            }
            return value.Substring(0, efficacious > 0 ? point + efficacious + 1 : point);
        }

        /// <summary>
        /// 数字转字符串: the value rounded to <paramref name="digits"/> decimals, without trailing
        /// zeros, e.g. 2.5678 with 3 gives "2.568" and 2.5 gives "2.5".
        /// </summary>
        public static string DoubleToString(double value, int digits)
        {
            return System.Math.Round(value, digits).ToString();
        }

        /// <summary>
        /// Whether a typed key may stand in a number: a digit, the decimal point or a control key
        /// (backspace).
        /// </summary>
        public static bool IsNumber(char c)
        {
            return char.IsDigit(c) || c == '.' || char.IsControl(c);
        }
    }
}
