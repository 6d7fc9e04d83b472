using System.Globalization;
using System.Windows.Forms;
using WelviVio.LIB;

namespace WelviVio.Temp
{
    /// <summary>
    /// 单元格取值: values written to grid cells (numbers with the decimals given), and read back
    /// with a 0 for an empty or unreadable cell.
    /// </summary>
    static class DataGridViewCellExtern
    {
        public static void SetValue(this DataGridViewCell cell, object value)
        {
            cell.Value = System.Convert.ToString(value);
        }

        public static void SetValue(this DataGridViewCell cell, double value, int decimals)
        {
            cell.Value = StringTools.DoubleToString(value, decimals);
        }

        public static int GetIntValue(this DataGridViewCell cell)
        {
            int value;
            return int.TryParse(System.Convert.ToString(cell.Value), out value) ? value : 0;
        }

        public static double GetDoubleValue(this DataGridViewCell cell)
        {
            double value;
            return double.TryParse(System.Convert.ToString(cell.Value), NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : 0.0;
        }
    }
}
