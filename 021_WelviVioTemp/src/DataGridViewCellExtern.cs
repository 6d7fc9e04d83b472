using System.Globalization;
using System.Windows.Forms;
using WelviVio.LIB;

namespace WelviVio.Temp
{
    /// <summary>
    /// 单元格取值: numbers written to grid cells with three decimals, and read back with a 0 for
    /// an empty or unreadable cell.
    /// </summary>
    static class DataGridViewCellExtern
    {
        public static void SetValue(DataGridViewCell cell, double value)
        {
            cell.Value = StringTools.DoubleToString(value, 3);
        }

        public static void SetValue(DataGridViewCell cell, int value)
        {
            cell.Value = value.ToString();
        }

        public static int GetIntValue(DataGridViewCell cell)
        {
            int value;
            return int.TryParse(System.Convert.ToString(cell.Value), out value) ? value : 0;
        }

        public static double GetDoubleValue(DataGridViewCell cell)
        {
            double value;
            return double.TryParse(System.Convert.ToString(cell.Value), NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : 0.0;
        }
    }
}
