/*
 * Reads and writes key/value pairs in Windows INI files through the kernel32 profile-string
 * functions. Each call names the section, key and file path, so no state is kept between calls.
 * The typed readers go through GetSetting and fall back to a caller-given default.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace WelviVio.LIB
{
    public static class IniHelper
    {
        // 写入配置文件信息
        #region 写入配置文件信息
        #region  接口声明
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        #endregion
        public static void WriteSetting(string section, string key, string value, string filePath)
        {
            WritePrivateProfileString(section, key, value, filePath);
        }

        public static void WriteSetting(string section, string key, int value, string filePath)
        {
            WritePrivateProfileString(section, key, value.ToString(), filePath);

        }

        public static void WriteSetting(string section, string key, double value, string filePath)
        {
            // Formats with the current culture, which the TryParse in GetDoubleSetting also uses,
            // so a value round-trips only while the culture stays the same.
            WritePrivateProfileString(section, key, value.ToString(), filePath);

        }
        /// <summary>
        /// 从配置文件中读取字符串
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        public static string GetSetting(string Section, string Key, string ConfigFile, string valueDef = "")
        {
            string value = valueDef;
            StringBuilder temp = new StringBuilder(255);

            // The return value is the count of characters copied. It is 0 both when the key is
            // missing and when its value is empty, and either case yields valueDef. Values that do
            // not fit the 255-character buffer come back cut short.
            int i = GetPrivateProfileString(Section, Key, "", temp, 255, ConfigFile);

            if (i != 0)
            {
                value = temp.ToString();
            }
            return value;
        }
        /// <summary>
        /// 从配置文件中读取int
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        public static int GetIntSetting(string Section, string Key, string ConfigFile, int valueDef = 0)
        {
            string value = valueDef.ToString();
            value = GetSetting(Section, Key, ConfigFile, value);
            int n = valueDef;
            // For example, with valueDef 5, a missing key makes GetSetting return "5", which
            // parses to 5, while a stored "abc" fails to parse and also gives 5.
            if (!int.TryParse(value, out n))
                n = valueDef;
            return n;
        }
        /// <summary>
        /// 从配置文件中读取负点精度浮点数
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        public static double GetDoubleSetting(string Section, string Key, string ConfigFile, double valueDef = 0)
        {
            string value = valueDef.ToString();
            value = GetSetting(Section, Key, ConfigFile, value);
            double n = valueDef;
            if (!double.TryParse(value, out n))
                n = valueDef;
            return n;
        }
        #endregion
    }
}
