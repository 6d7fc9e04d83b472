/*
 * Reads and writes named values under one key of the current user's registry, storing every value
 * as text and parsing ints and doubles back on read. Doubles are written and parsed with the
 * invariant culture, so a value saved under one decimal separator reads back the same under
 * another. Each getter returns false and leaves the ref variable unchanged when the value is
 * absent or does not parse.
 */
using Microsoft.Win32;

namespace WelviVio.HCLoad.Controls
{
    /// <summary>
    /// The load dialogs' last settings, kept as values of the user's registry key. A value not
    /// yet stored leaves the variable passed by ref as it is.
    /// </summary>
    public static class HcRegistry
    {
        private const string sKeyName = @"Software\WelviVio\HCLoad";

        private static object GetValue(string sName)
        {
            // OpenSubKey opens read-only and gives null when the key has not been created yet, so
            // a read before any write finds nothing.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(sKeyName))
            {
                return key == null ? null : key.GetValue(sName);
            }
        }

        private static void SetValue(string sName, object value)
        {
            // CreateSubKey opens the key for writing, creating it on the first save.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(sKeyName))
            {
                key.SetValue(sName, value.ToString());
            }
        }

        public static bool GetRegValue(string sName, ref int nValue)
        {
            int n;
            object value = GetValue(sName);
            // Stored text that is not an integer, such as "1.5", counts as missing.
            if (value == null || !int.TryParse(value.ToString(), out n)) return false;
            nValue = n;
            return true;
        }

        public static bool GetRegValue(string sName, ref double dValue)
        {
            double d;
            object value = GetValue(sName);
            if (value == null || !double.TryParse(value.ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d)) return false;
            dValue = d;
            return true;
        }

        public static bool GetRegValue(string sName, ref string sValue)
        {
            object value = GetValue(sName);
            if (value == null) return false;
            sValue = value.ToString();
            return true;
        }

        public static void SetRegValue(string sName, int nValue) { SetValue(sName, nValue); }

        public static void SetRegValue(string sName, double dValue) { SetValue(sName, dValue.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

        /// <summary>
        /// A null string is stored as an empty value, so a later read returns "" rather than false.
        /// </summary>
        public static void SetRegValue(string sName, string sValue) { SetValue(sName, sValue ?? ""); }
    }
}
