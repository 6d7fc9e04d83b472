using System;
using System.Windows.Forms;

namespace CalriFen.Calculate
{
    /// <summary>
    /// 增加反射比：asks for a ceiling, wall and floor reflectance and adds their column to the
    /// utilisation-factor table.
    /// </summary>
    public class DlgAddRef : Form
    {
        private DlgLYXS m_owner;
        /// <summary>
        /// The three spinners hold the ceiling, wall and floor values, in that order.
        /// </summary>
        private NumericUpDown[] m_values = new NumericUpDown[3];

        public DlgAddRef(DlgLYXS owner)
        {
            m_owner = owner;
            Text = "增加反射比";
            Width = 260;
            Height = 190;
            string[] names = { "顶棚反射比", "墙反射比", "地面反射比" };
            for (int i = 0; i < 3; i++)
            {
                Controls.Add(new Label { Text = names[i], Left = 10, Top = 12 + i * 30, Width = 90 });
                // DecimalPlaces is left at 0 and Maximum is 100, so each value is a whole number
                // from 0 to 100.
                m_values[i] = new NumericUpDown { Left = 110, Top = 10 + i * 30, Width = 120, Maximum = 100 };
                Controls.Add(m_values[i]);
            }
            Button ok = new Button { Text = "确定", Left = 70, Top = 105 };
            ok.Click += delegate
            {
                // The dialog closes with OK only when the group was added. On a duplicate it stays
                // open for another entry.
                if (AddGroup((int)m_values[0].Value, (int)m_values[1].Value, (int)m_values[2].Value))
                {
                    DialogResult = DialogResult.OK;
                }
            };
            Controls.Add(ok);
            Controls.Add(new Button { Text = "取消", Left = 155, Top = 105, DialogResult = DialogResult.Cancel });
        }

        /// <summary>
        /// Adds the group's column (and lets rows be added); false when the table has it already.
        /// </summary>
        public bool AddGroup(int ceiling, int wall, int ground)
        {
            FactorGroup group = new FactorGroup(ceiling, wall, ground);
            // Two groups count as the same when their ToString text matches, because that text is
            // also the column's name.
            if (m_owner.dataGridView.Columns.Contains(group.ToString()))
            {
                MessageBox.Show("该反射比已存在！");
                return false;
            }
            // fgList and the grid's columns get the group in the same step, which keeps their
            // order matched.
            m_owner.fgList.Add(group);
            m_owner.dataGridView.Columns.Add(group.ToString(), group.ToString());
            // Once any reflectance column exists, button4 is enabled.
            m_owner.button4.Enabled = true;
            return true;
        }
    }
}
