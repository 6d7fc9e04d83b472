using System.Text.RegularExpressions;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 字符串处理: the text clean-ups the DWG data file applies to names and parameter values.
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// 去掉空格: "1F 平面" becomes "1F平面".
        /// </summary>
        public static string RemoveSpace(this string text)
        {
            return text.Replace(" ", "");
        }

        /// <summary>
        /// 去掉单位: keeps the leading number of a value shown with its unit, e.g. "1200 m³/h"
        /// becomes "1200". Text that does not start with a number is returned trimmed.
        /// </summary>
        public static string RemoveUnit(this string text)
        {
            Match number = Regex.Match(text, @"^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?");
            return number.Success ? number.Value.Trim() : text.Trim();
        }
    }
}
