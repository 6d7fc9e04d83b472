/*
 * Builds a list of new level rows from a count, a storey height and a naming pattern, stacked
 * above or below a given elevation. The constructor only lays out the boxes. The OK handler parses
 * them, fills newLevelsDatum and totalH, and sets DialogResult, so a modal caller can read those
 * fields after OK. Every new row takes the head type of the first source row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CydaRio.GlobleSetModule
{
    /// <summary>
    /// 批量添加楼层: the levels to insert above (direction 0) or below (direction 1) the chosen
    /// level, first the highest; each as high as given, named before + number + after.
    /// </summary>
    public class DlgMultAddLevels : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only its first row is read, for the level head type; an empty list gives an empty type
        /// string.
        /// </summary>
        private readonly List<LevelsDataSource> m_srcData;
        private readonly double m_elevation;
        /// <summary>
        /// 0 builds upward; any other value builds downward.
        /// </summary>
        private readonly int m_direction;

        public List<LevelsDataSource> newLevelsDatum = new List<LevelsDataSource>();
        public double totalH;

        private TextBox tbCount = new TextBox { Text = "1" };
        private TextBox tbHeight = new TextBox { Text = "3000" };
        private TextBox tbBefore = new TextBox();
        private TextBox tbStartNum = new TextBox { Text = "1" };
        private TextBox tbAfter = new TextBox { Text = "F" };

        public DlgMultAddLevels(Autodesk.Revit.UI.UIApplication app, List<LevelsDataSource> srcData, double elevation, int direction)
        {
            m_srcData = srcData;
            m_elevation = elevation;
            m_direction = direction;
            Text = direction == 0 ? "向上添加楼层" : "向下添加楼层";
            TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            string[] labels = { "层数", "层高", "层名前缀", "起始编号", "层名后缀" };
            Control[] boxes = { tbCount, tbHeight, tbBefore, tbStartNum, tbAfter };
            for (int i = 0; i < labels.Length; i++)
            {
                panel.Controls.Add(new Label { Text = labels[i], AutoSize = true });
                panel.Controls.Add(boxes[i]);
            }
            Button btnOK = new Button { Text = "确定" };
            btnOK.Click += btnOK_Click;
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            panel.Controls.Add(btnOK);
            panel.Controls.Add(btnCancel);
            Controls.Add(panel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            int count, startNum;
            double height;
            // Count and height must parse as positive numbers; the start number may be zero or
            // negative.
            if (!int.TryParse(tbCount.Text, out count) || count <= 0 || !double.TryParse(tbHeight.Text, out height) || height <= 0
                || !int.TryParse(tbStartNum.Text, out startNum))
            {
                MessageBox.Show("层数、层高只能是正数，起始编号只能是整数！");
                return;
            }
            string type = m_srcData.Count > 0 ? m_srcData[0].Type : "";
            newLevelsDatum.Clear();
            for (int i = 0; i < count; i++)
            {
                // Upward the highest new level comes first; downward the one next below the chosen level.
                int step = m_direction == 0 ? count - i : i + 1;
                LevelsDataSource lds = new LevelsDataSource();
                // Example with count 3, start 1, suffix F, empty prefix, upward: i=0 gives 3F at
                // elevation+3h, i=1 gives 2F at +2h, i=2 gives 1F at +h; downward, i=0 gives 1F at
                // elevation−h.
                lds.Name = tbBefore.Text + (startNum + (m_direction == 0 ? count - 1 - i : i)) + tbAfter.Text;
                lds.Elevation = m_direction == 0 ? m_elevation + step * height : m_elevation - step * height;
                lds.LevelHeight = height;
                lds.Type = type;
                newLevelsDatum.Add(lds);
            }
            // Total height spanned by the new levels, e.g. 3 × 3000 = 9000.
            totalH = count * height;
            // Setting DialogResult closes the modal form and returns OK to ShowDialog.
            DialogResult = DialogResult.OK;
        }
    }
}
