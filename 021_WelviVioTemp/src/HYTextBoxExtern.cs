/*
 * Extension methods that move numbers in and out of text controls. Doubles are written with three
 * decimals through StringTools and read back with double.TryParse, and combo box integers go
 * through ToString and int.TryParse. Unparseable text returns the caller's default.
 */
using System.Windows.Forms;
using WelviVio.LIB;
using WelviVio.Controls;

namespace WelviVio.Temp
{
    internal static class HYTextBoxExtern
    {
        public static void SetValue(this HYTextBox tb, double doubleValue)
        {
            tb.Text = StringTools.DoubleToString(doubleValue, 3);
        }

        public static double GetValue(this HYTextBox tb, double defValue = 0.0)
        {
            double num = defValue;
            // TryParse sets num to zero on failure, so the default has to be restored here.
            if (!double.TryParse(tb.Text, out num))
                num = defValue;
            return num;
        }

        public static void SetValue(this HYComboBox combo, int intValue)
        {
            combo.Text = intValue.ToString();
        }

        public static int GetValue(this HYComboBox combo, int defValue = 0)
        {
            int num = defValue;
            if (!int.TryParse(combo.Text, out num))
                num = defValue;
            return num;
        }
    }
}
