using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace WelviVio.Controls
{
    /// <summary>
    /// 数字列: a grid column whose cells take only a number (a whole one if IsInt, not below zero
    /// if IsPositive) within ValueRange; anything else is refused as the cell is left.
    /// </summary>
    public class HYGridViewNumbericColumn : DataGridViewTextBoxColumn
    {
        public HYGridViewNumbericColumn()
        {
            CellTemplate = new HYGridViewNumbericCell();
        }

        public bool IsInt { get; set; }

        public bool IsPositive { get; set; }

        public MostValue ValueRange { get; set; }

        public override object Clone()
        {
            HYGridViewNumbericColumn column = (HYGridViewNumbericColumn)base.Clone();
            column.IsInt = IsInt;
            column.IsPositive = IsPositive;
            column.ValueRange = ValueRange;
            return column;
        }

        /// <summary>Whether the text is a number that the column takes.</summary>
        public bool Accepts(string text)
        {
            double value;
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                return false;
            }
            return (!IsInt || value == Math.Floor(value)) && (!IsPositive || value >= 0) && ValueRange.Contains(value);
        }
    }

    internal class HYGridViewNumbericCell : DataGridViewTextBoxCell
    {
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            HYGridViewNumbericColumn column = OwningColumn as HYGridViewNumbericColumn;
            if (column != null && !column.Accepts(Convert.ToString(formattedValue)))
            {
                throw new FormatException(string.Format("{0}: {1}", column.HeaderText, formattedValue));
            }
            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }
    }
}
