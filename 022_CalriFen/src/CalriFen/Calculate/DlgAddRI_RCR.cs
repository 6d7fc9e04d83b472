using System.Windows.Forms;

namespace CalriFen.Calculate
{
    /// <summary>
    /// 增加室型系数：asks for a room cavity ratio (or room index) and adds its row to the
    /// utilisation-factor table.
    /// </summary>
    public class DlgAddRI_RCR : Form
    {
        private DlgLYXS m_owner;
        private NumericUpDown m_value;

        public DlgAddRI_RCR(DlgLYXS owner)
        {
            m_owner = owner;
            Text = "增加室型系数";
            Width = 260;
            Height = 130;
            Controls.Add(new Label { Text = "室型系数", Left = 10, Top = 12, Width = 90 });
            m_value = new NumericUpDown { Left = 110, Top = 10, Width = 120, DecimalPlaces = 2, Maximum = 100 };
            Controls.Add(m_value);
            Button ok = new Button { Text = "确定", Left = 70, Top = 45 };
            ok.Click += delegate
            {
                if (AddRCR_RI((double)m_value.Value))
                {
                    DialogResult = DialogResult.OK;
                }
            };
            Controls.Add(ok);
            Controls.Add(new Button { Text = "取消", Left = 155, Top = 45, DialogResult = DialogResult.Cancel });
        }

        /// <summary>
        /// Adds a row headed by the value; false when the table has it already.
        /// </summary>
        public bool AddRCR_RI(double value)
        {
            if (m_owner.rCR_RIList.Contains(value))
            {
                MessageBox.Show("该室型系数已存在！");
                return false;
            }
            m_owner.rCR_RIList.Add(value);
            DataGridViewRow row = new DataGridViewRow();
            row.HeaderCell = new DataGridViewRowHeaderCell { Value = value.ToString() };
            m_owner.dataGridView.Rows.Add(row);
            return true;
        }
    }
}
