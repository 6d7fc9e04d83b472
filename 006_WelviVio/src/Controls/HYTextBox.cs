/*
 * Filters keystrokes and checks the text on leaving, both driven by the settings properties.
 * OnKeyPress always lets digits and control keys through, and lets a point, minus or plus through
 * only when the settings allow it and it is not already in the text. OnValidating parses the whole
 * text and cancels the focus change for values out of range or wrongly signed. It rewrites
 * accepted text to the set number of decimals.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace WelviVio.Controls
{
    /// <summary>整数或小数</summary>
    public enum NumberType { None, True, Integer, Int, Double, Float, ALLINT, _Float, All, Number, NoInt, UnInt, Positive, FractionNum, FractionNumber, Decimal, 没限制 }

    /// <summary>是否只能输入数字</summary>
    public enum InputSelection { Number, True, Short, Double, Input, ONLY, _Number, Yes, No, OnlyNumber, Numeric, Decimals, Bilateral, EnglishNumber, NumberContain, Char, Strict, 任意字符 }

    /// <summary>正负号</summary>
    public enum SymbolSelect { None, Int, Positive, All, OnlyPositive, POSITIVE, _Positive, No, Yes, NoPositive, Both, Null, Negative, Whatever, Plus, 无限定 }

    /// <summary>
    /// 取值范围: the least and the greatest value; both 0 means no range.
    /// </summary>
    public struct MostValue
    {
        public MostValue(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min;
        public double Max;

        public bool Contains(double value)
        {
            // With Min 0 and Max 100, 150 fails; with both 0, any value passes, negatives
            // included.
            return (Min == 0 && Max == 0) || (value >= Min && value <= Max);
        }
    }

    /// <summary>
    /// 数字输入框: a text box that takes only the keys of the number it is set for, keeps the set
    /// number of decimals (Efficacious, -1 for any) and refuses to be left with a value out of
    /// MostValue or, unless IsEmpty, with nothing in it.
    /// </summary>
    public class HYTextBox : TextBox
    {
        public int Efficacious { get; set; } = -1;
        public bool IsEmpty { get; set; } = true;
        public bool IsInputMinus { get; set; }
        public bool IsInputPlus { get; set; }
        public NumberType IsInt { get; set; }
        public InputSelection IsNumber { get; set; }
        public SymbolSelect IsPositive { get; set; }
        public bool IsRecord { get; set; }
        public bool IsRemoveZero { get; set; }
        public MostValue MostValue { get; set; }
        public string Prefix { get; set; }

        /// <summary>
        /// Lists the settings that allow a decimal point. Every other IsInt and IsNumber value,
        /// including the defaults None and Number, limits typing to whole numbers.
        /// </summary>
        private bool AllowsPoint
        {
            get { return IsInt == NumberType.Double || IsInt == NumberType.Float || IsInt == NumberType._Float || IsInt == NumberType.Number || IsNumber == InputSelection.Double
                || IsInt == NumberType.NoInt || IsInt == NumberType.FractionNum || IsInt == NumberType.FractionNumber || IsInt == NumberType.Decimal || IsNumber == InputSelection.Decimals || IsInt == NumberType.没限制; }
        }

        private bool AllowsMinus
        {
            get { return IsInputMinus || IsPositive == SymbolSelect.All || IsPositive == SymbolSelect.Both || IsPositive == SymbolSelect.Negative || IsPositive == SymbolSelect.Whatever || IsPositive == SymbolSelect.无限定; }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            // A sign is taken only as the first character, with the caret at 0, and only once.
            // Typing "-" at the start of "12" gives "-12", but not after the 1. Char and 任意字符 let
            // any key through.
            bool allowed = IsNumber == InputSelection.Char || IsNumber == InputSelection.任意字符 || char.IsControl(c) || char.IsDigit(c)
                || (c == '.' && AllowsPoint && !Text.Contains("."))
                || (c == '-' && AllowsMinus && SelectionStart == 0 && !Text.Contains("-"))
                || (c == '+' && IsInputPlus && SelectionStart == 0 && !Text.Contains("+"));
            e.Handled = !allowed;
            base.OnKeyPress(e);
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            string text = Text.Trim();
            double value;
            // Blank text passes only when IsEmpty is true, the default; otherwise focus cannot
            // leave the box.
            if (text.Length == 0)
            {
                e.Cancel = !IsEmpty;
            }
            else if (IsNumber == InputSelection.Char || IsNumber == InputSelection.任意字符)
            {
            }
            else if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) || !MostValue.Contains(value)
                || ((IsPositive == SymbolSelect.Positive || IsPositive == SymbolSelect.OnlyPositive || IsPositive == SymbolSelect.POSITIVE || IsPositive == SymbolSelect._Positive || IsPositive == SymbolSelect.Yes || IsPositive == SymbolSelect.Plus) && value < 0))
            {
                // Cancelling keeps the focus in the box with the text unchanged. Parsing uses the
                // invariant culture, so "1,5" fails while "1.5" passes.
                e.Cancel = true;
            }
            else
            {
                if (Efficacious >= 0)
                {
                    // Rounds and pads to the set decimals: with Efficacious 2, "3.14159" becomes
                    // "3.14" and "3" becomes "3.00".
                    text = Math.Round(value, Efficacious).ToString("F" + Efficacious, CultureInfo.InvariantCulture);
                }
                if (IsRemoveZero && text.Contains("."))
                {
                    // Drops trailing zeros and then a bare point, e.g. "3.00" to "3" and "2.50" to
                    // "2.5". The Contains check keeps "100" from losing its zeros.
                    text = text.TrimEnd('0').TrimEnd('.');
                }
                Text = text;
            }
            base.OnValidating(e);
        }
    }
}
