/*
 * Binds one straight pipe segment to a DataGridView row, filling named columns such as status,
 * index, flow, DN, diameter, velocity, length, friction, coefficient and resistances from the
 * segment's values. The constructor builds cells from the grid's column layout, remembers the
 * segment's Id, and binds; Refresh rebinds after the segment changes. Cells are found by column
 * name on each access, except the DN cell, which is cached. OnCellValueChange writes edited DN and
 * Flow values back into the segment.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace WelviVio.Temp
{
    public class HYPipeStraightRow : DataGridViewRow
    {
        private HYPipeStraight m_Straight;
        private DataGridView m_GridView;
        private int m_AttachId;
        /// <summary>
        /// Filled on the first DNCell read and reused afterwards, so it relies on the grid's
        /// columns keeping their positions.
        /// </summary>
        private DataGridViewCell m_DNCell;

        public HYPipeStraight MEPObject
        {
            get { return m_Straight; }
        }

        public int AttachId
        {
            get { return m_AttachId; }
        }
        public DataGridViewCell DNCell
        {
            get
            {
                if (m_DNCell == null)
                {
                    m_DNCell = GetCell("DN");
                }
                return m_DNCell;
            }
        }

        public HYPipeStraightRow(DataGridView grid,HYPipeStraight strt)
        {
            m_GridView = grid;
            // CreateCells must come before Binding, because GetCell indexes Cells by the positions
            // of the grid's columns.
            this.CreateCells(grid);
            m_Straight = strt;
            m_AttachId = this.MEPObject.Id;
            // The row's Tag holds the segment Id, so callers can map a row back to its segment
            // without the row object.
            this.Tag = m_AttachId;
            Binding();
        }

        public void Refresh()
        {
            Binding();
        }
        /// <summary>
        /// Light yellow background that marks the two cells Binding treats as editable, DN and the
        /// coefficient.
        /// </summary>
        static Color colorEdit = Color.FromArgb(255, 255, 200);
        public int GetDN()
        {
            return DataGridViewCellExtern.GetIntValue(DNCell);
        }
        public void SetDiameter(double dia)
        {
            DataGridViewCellExtern.SetValue(GetCell("Diameter"), dia);
        }
        private void Binding()
        {
            var cellStatus = GetCell("Status");
            cellStatus.Value = FormUtils.GetStatusImage(MEPObject.Status);
            cellStatus.ToolTipText = FormUtils.GetStatusText(MEPObject.Status);
            DataGridViewCellExtern.SetValue(GetCell("Index"), MEPObject.Index);
            // Flow is shown multiplied by 3600, e.g. 0.002 per second shows as 7.2 per hour; edits
            // read back in OnCellValueChange are divided by 3600 before being stored.
            DataGridViewCellExtern.SetValue(FlowCell, MEPObject.Flow * 3600);
            DNCell.Style.BackColor = colorEdit;
            DataGridViewCellExtern.SetValue(DNCell, MEPObject.DN);
            DataGridViewCell dg = GetCell("Diameter");
            DataGridViewCellExtern.SetValue(dg, MEPObject.Diameter);
            DataGridViewCellExtern.SetValue(GetCell("Velocity"), MEPObject.Velocity);
            DataGridViewCellExtern.SetValue(GetCell("Length"), MEPObject.Length);
            DataGridViewCellExtern.SetValue(GetCell("R"), MEPObject.Rm);
            DataGridViewCellExtern.SetValue(GetCell("PL"), MEPObject.FrictionalResistance);
            DataGridViewCell cell = GetCell("Cofficient");
            cell.Style.BackColor = colorEdit;
            DataGridViewCellExtern.SetValue(cell, MEPObject.Coefficient);
            DataGridViewCellExtern.SetValue(GetCell("PJ"), MEPObject.ShockResistance);
            DataGridViewCellExtern.SetValue(GetCell("P"), MEPObject.Resistance);
        }

        public DataGridViewCell FlowCell
        {
            get  { return GetCell("Flow");  }
        }
        /// <summary>
        /// Every column name used here must exist in the grid; an absent name fails at the lookup.
        /// </summary>
        private DataGridViewCell GetCell(string colName)
        {
            int i = m_GridView.Columns[colName].Index;
            return Cells[i];
        }
        /// <summary>
        /// Returns true only for DN and Flow, the two columns written back to the segment; any
        /// other column leaves the segment unchanged and returns false.
        /// </summary>
        private bool OnCellValueChange(string colName)
        {
            DataGridViewCell dgvCell = GetCell(colName);
            if (colName == "DN")
            {
                // The cell text is read as an integer before it replaces the segment's DN.
                MEPObject.DN = DataGridViewCellExtern.GetIntValue(dgvCell);
                return true;
            }
            else if (colName == "Flow")
            {
                MEPObject.Flow = DataGridViewCellExtern.GetDoubleValue(dgvCell) / 3600;
                return true;
            }
            return false;
        }
    }
}
