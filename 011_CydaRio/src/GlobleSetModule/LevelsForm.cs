/*
 * Lists the command's SystemLevelsDatum in a details view and edits the document's levels through
 * CmdLevelSet2. Each button first calls the command, then updates that same list by adding,
 * changing or removing a row. It re-sorts the list highest first with LevelsDataComparer and
 * rebuilds the view from it. Selecting a row copies its name and elevation into the two boxes,
 * which the add and modify buttons then read.
 */
using System;
using System.Windows.Forms;

namespace CydaRio.GlobleSetModule
{
    /// <summary>
    /// 标高设置: the document's levels, highest first, as the command lists them; adds, changes
    /// and deletes levels through the command.
    /// </summary>
    public class LevelsForm : System.Windows.Forms.Form
    {
        private readonly CmdLevelSet2 m_command;
        /// <summary>
        /// Single selection, so Selected reads at most one row; each item's Tag holds its data row.
        /// </summary>
        private ListView lvLevels = new ListView { View = System.Windows.Forms.View.Details, FullRowSelect = true, MultiSelect = false, Dock = DockStyle.Fill };
        private TextBox tbName = new TextBox();
        private TextBox tbElevation = new TextBox();

        public LevelsForm(CmdLevelSet2 command)
        {
            m_command = command;
            Text = "标高设置";
            lvLevels.Columns.Add("名称", 120);
            lvLevels.Columns.Add("标高", 100);
            lvLevels.SelectedIndexChanged += lvLevels_SelectedIndexChanged;
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            panel.Controls.Add(tbName);
            panel.Controls.Add(tbElevation);
            AddButton(panel, "添加", btnAdd_Click);
            AddButton(panel, "修改", btnModify_Click);
            AddButton(panel, "删除", btnDelete_Click);
            Button btnClose = new Button { Text = "关闭", DialogResult = DialogResult.OK };
            panel.Controls.Add(btnClose);
            Controls.Add(lvLevels);
            Controls.Add(panel);
            // Fills the view before the form is shown, in the order the command's list already
            // has.
            RefreshLevels();
        }

        private static void AddButton(Control panel, string text, EventHandler click)
        {
            Button button = new Button { Text = text };
            button.Click += click;
            panel.Controls.Add(button);
        }

        private void RefreshLevels()
        {
            lvLevels.Items.Clear();
            // Rebuilt from scratch after each change, so the view mirrors the list's current
            // order.
            foreach (LevelsDataSource lds in m_command.SystemLevelsDatum)
            {
                ListViewItem item = new ListViewItem(lds.Name) { Tag = lds };
                item.SubItems.Add(lds.Elevation.ToString());
                lvLevels.Items.Add(item);
            }
        }

        private LevelsDataSource Selected
        {
            // Null when no row is selected; the buttons that need a row then do nothing.
            get { return lvLevels.SelectedItems.Count > 0 ? (LevelsDataSource)lvLevels.SelectedItems[0].Tag : null; }
        }

        private void lvLevels_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Deselection also raises this event, so an empty selection leaves the boxes as they
            // were.
            if (Selected == null) return;
            tbName.Text = Selected.Name;
            tbElevation.Text = Selected.Elevation.ToString();
        }

        private bool ReadElevation(out double elevation)
        {
            // Parses with the current culture's number format; on failure the user is told and the
            // caller stops.
            if (double.TryParse(tbElevation.Text, out elevation)) return true;
            MessageBox.Show("标高只能为实数！");
            return false;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            double elevation;
            if (!ReadElevation(out elevation)) return;
            m_command.CreateLevel(tbName.Text, elevation);
            // The new row carries only name and elevation; its LevelIDValue and Type keep their
            // defaults, 0 and null.
            LevelsDataSource lds = new LevelsDataSource { Name = tbName.Text, Elevation = elevation };
            m_command.SystemLevelsDatum.Add(lds);
            // Re-sorted so the new row lands by elevation, highest first.
            m_command.SystemLevelsDatum.Sort(new LevelsDataComparer());
            RefreshLevels();
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            double elevation;
            LevelsDataSource lds = Selected;
            if (lds == null || !ReadElevation(out elevation)) return;
            // The row is changed only after SetLevel reports success, so a failed change leaves
            // the list and view as they were.
            if (!m_command.SetLevel(lds.LevelIDValue, tbName.Text, elevation))
            {
                MessageBox.Show("修改标高失败！");
                return;
            }
            lds.Name = tbName.Text;
            lds.Elevation = elevation;
            // A changed elevation can move the row, so the list is sorted again.
            m_command.SystemLevelsDatum.Sort(new LevelsDataComparer());
            RefreshLevels();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            LevelsDataSource lds = Selected;
            if (lds == null) return;
            m_command.DeleteLevel(lds.LevelIDValue);
            // Removed by reference, the same object the view item's Tag held.
            m_command.SystemLevelsDatum.Remove(lds);
            RefreshLevels();
        }
    }
}
