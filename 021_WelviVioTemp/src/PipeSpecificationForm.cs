/*
 * Shows every pipe specification as one grid row and keeps the specification object in the row's
 * Tag. Pressing OK runs Apply, which writes the three edited sizes back into the tagged objects
 * and saves the whole collection through HYDataAccess.
 */
using System.Windows.Forms;

namespace WelviVio.Temp
{
    /// <summary>
    /// 管径规格修订: the pipe table (DN, inner diameter, outer diameter, wall) to edit; OK writes
    /// the edits back to the specifications and saves the table.
    /// </summary>
    internal class PipeSpecificationForm : Form
    {
        private readonly HYPipeSpecifications m_Specifications;
        private readonly DataGridView m_grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };

        public PipeSpecificationForm(HYPipeSpecifications specifications)
        {
            m_Specifications = specifications;
            Text = "管径规格修订";
            Icon = LIB.Resources.WelviVioIcon;
            ClientSize = new System.Drawing.Size(420, 480);
            StartPosition = FormStartPosition.CenterParent;
            m_grid.Columns.Add("DN", "DN");
            m_grid.Columns.Add("Diameter", "内径(mm)");
            m_grid.Columns.Add("OutDiameter", "外径(mm)");
            m_grid.Columns.Add("Thickness", "壁厚(mm)");
            // DN is the row's key, so it stays read-only. Only the diameters and the wall
            // thickness are written back.
            m_grid.Columns["DN"].ReadOnly = true;
            foreach (HYPipeSpecification spec in specifications)
            {
                int row = m_grid.Rows.Add(spec.DN, spec.Diameter, spec.OutDiameter, spec.Thickness);
                // The Tag is the only link from a row to its specification, and Apply casts it
                // back.
                m_grid.Rows[row].Tag = spec;
            }
            Button ok = new Button { Text = "确定", Dock = DockStyle.Bottom };
            // DialogResult is set only after Apply returns. If a cell does not convert, the
            // exception stops the dialog from closing with OK.
            ok.Click += (sender, e) => { Apply(); DialogResult = DialogResult.OK; };
            Controls.Add(m_grid);
            Controls.Add(ok);
        }

        /// <summary>Writes the edited sizes back and saves the pipe table.</summary>
        public void Apply()
        {
            foreach (DataGridViewRow row in m_grid.Rows)
            {
                HYPipeSpecification spec = (HYPipeSpecification)row.Tag;
                spec.Diameter = System.Convert.ToDouble(row.Cells["Diameter"].Value);
                spec.OutDiameter = System.Convert.ToDouble(row.Cells["OutDiameter"].Value);
                spec.Thickness = System.Convert.ToDouble(row.Cells["Thickness"].Value);
            }
            // The save runs once, after every row has been copied back.
            HYDataAccess.SavePipeSpecifications(m_Specifications);
        }
    }
}
