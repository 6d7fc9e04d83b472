/*
 * Shows one straight duct as a grid row and writes user edits back to it. The constructor creates
 * cells from the grid's columns, keeps the duct, puts its Id in Tag and fills the cells, and
 * Refresh fills them again after the duct changes. Cells are found by column name, so the grid
 * must have a column for every name GetCell is called with. OnCellValueChange is the reverse path:
 * it copies an edited Width, Height or Flow cell into the duct.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using WelviVio.Controls;
using WelviVio.LIB;

namespace WelviVio.Temp
{
    public class HYDuctStraightRow : DataGridViewRow
    {
        /// <summary>
        /// The duct this row shows and edits, set once in the constructor.
        /// </summary>
        HYDuctStraight m_Straight;
        public HYDuctStraight MEPObject
        {
            get { return m_Straight; }
        }

        /// <summary>
        /// GridView
        /// </summary>
        DataGridView m_GridView;

        /// <summary>
        /// Id of the duct, copied when the row is built and also stored in the row's Tag.
        /// </summary>
        public int AttachId
        {
            get { return m_AttachId; }
        }
        private int m_AttachId;

        /// <summary>
        /// Background set on the Width, Height and Cofficient cells.
        /// </summary>
        static Color colorEdit = Color.FromArgb(255, 255, 200);

        public HYDuctStraightRow(DataGridView grid, HYDuctStraight strt)
        {
            m_GridView = grid;

            // Cells must exist before Binding runs, because GetCell indexes into Cells, which
            // stays empty until CreateCells has been called.
            this.CreateCells(grid);

            m_Straight = strt;
            m_AttachId = MEPObject.Id;
            this.Tag = m_AttachId;
            Binding();

        }

        public void Refresh()
        {
            Binding();
        }

        void Binding()
        {
            GetCell("Index").SetValue(MEPObject.Index);
            GetCell("Section").SetValue(MEPObject.ShapeString);
            var FlowCell = GetCell("Flow");
            // Flow is held per second and shown per hour, so a stored 0.5 is shown as 1800.
            FlowCell.SetValue(MEPObject.Flow * 3600, 3);

            var widCell = GetCell("Width");
            widCell.Style.BackColor = colorEdit;
            widCell.SetValue(MEPObject.Width);
            // A round duct has no separate height, so its Height cell is neither filled nor
            // colored.
            if (MEPObject.Shape != HYShapeProfile.Round)
            {
                var hgtCell = GetCell("Height");
                hgtCell.Style.BackColor = colorEdit;
                hgtCell.SetValue(MEPObject.Height);
            }
            GetCell("Velocity").SetValue(MEPObject.Velocity, 3);
            GetCell("Length").SetValue(MEPObject.Length, 3);
            GetCell("R").SetValue(MEPObject.Rm, 3);

            GetCell("PL").SetValue(MEPObject.FrictionalResistance, 3);

            var cofCell = GetCell("Cofficient");
            cofCell.Style.BackColor = colorEdit;
            cofCell.SetValue(MEPObject.Coefficient, 3);

            GetCell("PJ").SetValue(MEPObject.ShockResistance, 3);

            GetCell("P").SetValue(MEPObject.Resistance, 3);
        }

        public DataGridViewCell FlowCell
        {
            get
            {
                return GetCell("Flow");
            }
        }

        /// <summary>
        /// Looks up the column's current index by name and returns this row's cell at that index,
        /// so lookups still work if the columns are reordered.
        /// </summary>
        DataGridViewCell GetCell(string colName)
        {
            int index = m_GridView.Columns[colName].Index;
            return this.Cells[index];
        }

        /// <summary>
        /// Writes an edited Width, Height or Flow back to the duct and returns true. Other columns
        /// return false. A Flow is shown per hour and stored per second.
        /// </summary>
        public bool OnCellValueChange(string colName)
        {
            DataGridViewCell cell = GetCell(colName);
            if (colName == "Width")
            {
                this.MEPObject.Width = cell.GetIntValue();
                return true;
            }
            else if (colName == "Height")
            {
                this.MEPObject.Height = cell.GetIntValue();
                return true;
            }
            else if (colName == "Flow")
            {
                // Turns the shown per-hour value back into per-second: 1800 entered becomes 0.5.
                this.MEPObject.Flow = cell.GetDoubleValue() / 3600;
                return true;
            }

            return false;
        }
    }
}
