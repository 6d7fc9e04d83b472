using System.Windows.Forms;

namespace WelviVio.Controls
{
    /// <summary>
    /// 数字列: a text column set for numbers (integers when IsInt, not below zero when
    /// IsPositive, within ValueRange unless that is 0..0); the form that holds it checks its cells.
    /// </summary>
    public class HYGridViewNumbericColumn : DataGridViewTextBoxColumn
    {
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
    }
}
