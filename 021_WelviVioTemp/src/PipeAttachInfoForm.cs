using System.Windows.Forms;

namespace WelviVio.Temp
{
    /// <summary>
    /// 局阻信息: what adds local loss to one pipe (fittings, accessories, terminals) with its
    /// coefficient or, for a terminal, its resistance; OK writes the edited values back to each.
    /// Terminal values are read-only while the option's default terminal loss is in force.
    /// </summary>
    internal class PipeAttachInfoForm : Form
    {
        private readonly HYPipeline m_Pipe;
        private readonly DataGridView m_grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };

        public PipeAttachInfoForm(HYPipeline pipe, bool terminalValueReadonly = false)
        {
            m_Pipe = pipe;
            Text = "局阻信息";
            Icon = LIB.Resources.WelviVioIcon;
            ClientSize = new System.Drawing.Size(360, 300);
            StartPosition = FormStartPosition.CenterParent;
            m_grid.Columns.Add("Name", "名称");
            m_grid.Columns.Add("Value", "局阻系数/阻力");
            m_grid.Columns["Name"].ReadOnly = true;
            if (pipe.AttachObjects != null)
            {
                foreach (HYPipeline.AttachObject ao in pipe.AttachObjects)
                {
                    int row = m_grid.Rows.Add(ao.ShowName, ao.Value);
                    m_grid.Rows[row].Tag = ao;
                    m_grid.Rows[row].ReadOnly = ao.IsTerminal && terminalValueReadonly;
                }
            }
            Button ok = new Button { Text = "确定", Dock = DockStyle.Bottom };
            ok.Click += (sender, e) => { Apply(); DialogResult = DialogResult.OK; };
            Controls.Add(m_grid);
            Controls.Add(ok);
        }

        /// <summary>Writes each edited value back to its object.</summary>
        public void Apply()
        {
            foreach (DataGridViewRow row in m_grid.Rows)
            {
                HYPipeline.AttachObject ao = (HYPipeline.AttachObject)row.Tag;
                ao.Value = System.Convert.ToDouble(row.Cells["Value"].Value);
                ao.Save();
            }
        }
    }
}
