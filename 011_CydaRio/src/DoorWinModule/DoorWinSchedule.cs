using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace CydaRio.DoorWinModule
{
    /// <summary>
    /// 门窗表: the doors and windows of the whole building, counted by level, family, size and
    /// mark (DoorWinStatistics), shown as a table; opened by its constructor.
    /// </summary>
    public class DoorWinSchedule : System.Windows.Forms.Form
    {
        private readonly DoorWinStatistics m_statistics = new DoorWinStatistics();
        private readonly DataGridView dgvResults = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        public DoorWinSchedule(ExternalCommandData cmdData)
        {
            Text = "门窗表";
            Width = 700;
            Height = 400;
            Controls.Add(dgvResults);
            m_statistics.StatisticsByDoc(cmdData.Application.ActiveUIDocument.Document);
            dgvResults.DataSource = m_statistics.arResults;
            ShowDialog();
        }
    }
}
