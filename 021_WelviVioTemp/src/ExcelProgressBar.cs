using System.ComponentModel;
using System.Windows.Forms;

namespace WelviVio.Temp
{
    /// <summary>
    /// 导出进度: writes the Excel book of the document on a worker while a bar shows how far it
    /// is; closes when done, with Succeed telling how it went.
    /// </summary>
    internal class ExcelProgressBar : Form
    {
        private readonly HYPipeSystemDocument m_document;
        private readonly ProgressBar m_bar = new ProgressBar { Dock = DockStyle.Top };
        private readonly Label m_label = new Label { Dock = DockStyle.Fill };
        private readonly BackgroundWorker m_worker = new BackgroundWorker { WorkerReportsProgress = true };

        public ExcelProgressBar(HYPipeSystemDocument document)
        {
            m_document = document;
            Text = "导出Excel计算书";
            ClientSize = new System.Drawing.Size(360, 60);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(m_label);
            Controls.Add(m_bar);
            m_worker.DoWork += (sender, e) => e.Result = m_document.OnExcel(m_worker);
            m_worker.ProgressChanged += (sender, e) =>
            {
                m_bar.Value = e.ProgressPercentage;
                if (e.UserState != null) m_label.Text = e.UserState.ToString();
            };
            m_worker.RunWorkerCompleted += (sender, e) =>
            {
                Succeed = e.Error == null && (bool)e.Result;
                Close();
            };
            Shown += (sender, e) => m_worker.RunWorkerAsync();
        }

        public bool Succeed { get; private set; }
    }
}
