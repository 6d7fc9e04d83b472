/*
 * Loads every row of the IllAndPower table into a read-only, single-row-select grid bound to
 * m_table. Pressing 确定 passes the grid's current row index to SelectRow, which copies that table
 * row into m_IllAndPowerData. The dialog closes with OK only when that copy succeeds; 取消 closes
 * with Cancel and leaves the data untouched.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SolneRio.DataManager;

namespace CalriFen.Calculate
{
    /// <summary>
    /// 选择照度和功率密度标准：one row per building type and place of the standard's table; OK
    /// keeps the chosen row in m_IllAndPowerData.
    /// </summary>
    public class DlgSelIllAndPower : Form
    {
        public SelIllAndPowerData m_IllAndPowerData;

        private DataGridView dgvStandard;
        private DataTable m_table;

        public DlgSelIllAndPower(SqliteElectricDatabase db)
        {
            m_IllAndPowerData = new SelIllAndPowerData();
            // SelectRow reads these columns by position 0 to 5, so the order of this select list
            // must not change.
            m_table = db.ExecQuery("select [BuildingType], [Place], [ReferencePlane], [IlluminanceStandard], [PowerDensityNowV], [PowerDensityObjV] from [IllAndPower]");
            Text = "照度与功率密度标准";
            Width = 700;
            Height = 400;
            // With AllowUserToAddRows off, the grid has no blank new-row line that could become
            // the current row.
            dgvStandard = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, DataSource = m_table };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            Button btnOK = new Button { Text = "确定" };
            // btnOK has no preset DialogResult, so the form stays open when no row is current or
            // SelectRow rejects the index.
            btnOK.Click += delegate
            {
                if (dgvStandard.CurrentRow != null && SelectRow(dgvStandard.CurrentRow.Index))
                {
                    DialogResult = DialogResult.OK;
                }
            };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            // The grid is added before the panel, so the bottom-docked panel takes its strip first
            // and the filled grid gets only the space that is left.
            Controls.Add(dgvStandard);
            Controls.Add(buttons);
        }

        /// <summary>
        /// 选中一行：the standard illuminance goes to dMBZ and dZDBZ, the current power density to
        /// dXXZ, the target one to dXG.
        /// </summary>
        public bool SelectRow(int index)
        {
            // Returning false instead of throwing lets the OK handler keep the dialog open.
            if (m_table == null || index < 0 || index >= m_table.Rows.Count)
            {
                return false;
            }
            DataRow row = m_table.Rows[index];
            m_IllAndPowerData.sJZWLX = row[0].ToString();
            m_IllAndPowerData.sCSLX = row[1].ToString();
            m_IllAndPowerData.sCKGD = row[2].ToString();
            m_IllAndPowerData.dMBZ = Convert.ToDouble(row[3]);
            m_IllAndPowerData.dZDBZ = m_IllAndPowerData.dMBZ;
            m_IllAndPowerData.dXXZ = Convert.ToDouble(row[4]);
            m_IllAndPowerData.dXG = Convert.ToDouble(row[5]);
            return true;
        }
    }
}
