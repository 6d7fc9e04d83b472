/*
 * Lets a DataGridView column hold System.Drawing.Color values. The column only supplies
 * ColorPickerCell as its cell template. Each cell paints its normal background and border without
 * text, then draws a filled swatch outlined in black. Double-clicking a cell opens a ColorDialog,
 * and a confirmed choice becomes that cell's value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio.Public.Forms
{
    /// <summary>
    /// A grid column whose cells hold a System.Drawing.Color, shown as a swatch; double-clicking a
    /// cell picks another colour.
    /// </summary>
    public class ColorPickerColumn : DataGridViewColumn
    {
        public ColorPickerColumn() : base(new ColorPickerCell())
        {
        }
    }

    public class ColorPickerCell : DataGridViewTextBoxCell
    {
        public override Type ValueType
        {
            get { return typeof(Color); }
        }

        public override Type EditType
        {
            // Returning null means no editing control is hosted, so the value changes only through
            // the double-click dialog, never by typing.
            get { return null; }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Passes an empty formatted value so the base class draws background, border and
            // selection but never the colour's text.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, "", errorText, cellStyle, advancedBorderStyle, paintParts);
            if (value is Color)
            {
                // The swatch is inset 4 pixels on the top and left and 6 on the right and bottom;
                // a 100×22 cell at (0,0) gives a 90×12 swatch at (4,4).
                Rectangle swatch = new Rectangle(cellBounds.X + 4, cellBounds.Y + 4, cellBounds.Width - 10, cellBounds.Height - 10);
                using (SolidBrush brush = new SolidBrush((Color)value))
                {
                    graphics.FillRectangle(brush, swatch);
                }
                graphics.DrawRectangle(Pens.Black, swatch);
            }
        }

        protected override void OnDoubleClick(DataGridViewCellEventArgs e)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                // The dialog starts from the current colour; a null or non-Color value leaves the
                // dialog's own default.
                if (Value is Color)
                {
                    dialog.Color = (Color)Value;
                }
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The chosen colour is written through the grid, using the row and column
                    // indexes from the event.
                    DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = dialog.Color;
                }
            }
        }
    }
}
