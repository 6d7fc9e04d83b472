/*
 * Dialog listing the manager's levels in a details view, one row each: the level's name, its
 * elevation converted from API units and rounded to a whole number, and the number of spaces the
 * manager returns for that level.
 */
using System.Windows.Forms;
using Autodesk.Revit.DB;
using WelviVio.HCLoad.Utils;

namespace WelviVio.HCLoad.Export
{
    /// <summary>
    /// Lists the document's levels (name, elevation, number of spaces) that the export reads.
    /// </summary>
    public class LevelInfoForm : Form
    {
        private ListView listView_Levels;

        public LevelInfoForm(HcDataManager dataManager)
        {
            listView_Levels = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true };
            listView_Levels.Columns.Add("楼层", 120);
            listView_Levels.Columns.Add("标高(mm)", 90);
            listView_Levels.Columns.Add("空间数", 70);
            foreach (Level level in dataManager.Levels)
            {
                ListViewItem item = new ListViewItem(level.Name);
                // The "0" format rounds to a whole number, so 3599.6 is shown as 3600.
                item.SubItems.Add(dataManager.Document.LengthConverFromAPI(level.Elevation).ToString("0"));
                // The count is whatever GetSpaces returns for the level.
                item.SubItems.Add(dataManager.GetSpaces(level).Count.ToString());
                listView_Levels.Items.Add(item);
            }
            Controls.Add(listView_Levels);
            Text = "楼层信息";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 200);
        }
    }
}
