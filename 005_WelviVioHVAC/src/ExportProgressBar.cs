/*
 * Borderless marquee window that runs the export on a BackgroundWorker. OnShown starts the worker,
 * and DoWork calls the DWGExportForm's ExportCurrentView, then ACSUtility.StartACS with the
 * resulting file name. Both receive the worker so they can report progress, which ProgressChanged
 * shows in the bar and label. RunWorkerCompleted shows any exception message and closes the form.
 * The constructor taking a DWGExportForm must be used, since the worker reads m_Export.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    class ExportProgressBar : Form
    {
        private System.ComponentModel.IContainer components;
        private Label labelMessage;
        private ProgressBar progressBar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelMessage = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new System.Drawing.Point(-1, 32);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(143, 12);
            this.labelMessage.TabIndex = 0;
            this.labelMessage.Text = "正在导出文件，请稍候...";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(0, 1);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(284, 23);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 1;
            // 
            // ExportProgressBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 47);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ExportProgressBar";
            this.Text = "ExcelProgressBar";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Supplies ExportCurrentView; set only by the second constructor.
        /// </summary>
        private DWGExportForm m_Export;
        private BackgroundWorker m_BkWorker;

        /// <summary>
        /// 状态位：是否成功
        /// </summary>
        public bool Succeed { get; set; }
        public string RvtFileName { get; set; }

        public ExportProgressBar()
        {
            InitializeComponent();
            this.CenterToParent();

            Succeed = false;

            m_BkWorker = new BackgroundWorker();
            m_BkWorker.WorkerReportsProgress = true;
            m_BkWorker.WorkerSupportsCancellation = true;
            m_BkWorker.DoWork += new DoWorkEventHandler(excelWorker_DoWork);
            m_BkWorker.ProgressChanged += new ProgressChangedEventHandler(excelWorker_ProgressChanged);
            m_BkWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(excelWorker_RunWorkerCompleted);
        }

        protected override void OnShown(EventArgs e)
        {
            // Started after the form is shown, so the marquee is visible while the work runs.
            m_BkWorker.RunWorkerAsync();
            base.OnShown(e);
        }

        public ExportProgressBar(DWGExportForm export)
            : this()
        {
            this.m_Export = export;
        }

        private void excelWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            ExportFileAndOpen(worker);
        }

        private void excelWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Value comes from ReportProgress calls; a non-null UserState replaces the label text.
            this.progressBar.Value = e.ProgressPercentage;
            if (e.UserState != null)
            {
                this.labelMessage.Text = e.UserState.ToString();
            }
        }

        private void excelWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "蓝桥提示");
            }
            this.Close();
        }

        private void ExportFileAndOpen(BackgroundWorker worker)
        {
            // Runs on the worker thread; the returned file name is kept in RvtFileName and then
            // passed to StartACS.
            this.RvtFileName = m_Export.ExportCurrentView(worker);
            string message = "";
            if (!ACSUtility.StartACS(this.RvtFileName, out message, worker))
            {
                MessageBox.Show("自动启动ACS异常，可能是AutoCAD的版本不匹配。\n请手工启动ACS9.0，选择AutoCAD 2010版，然后运行此命令！", "蓝桥提示");
                return;
            }
            MessageBox.Show("导出成功！\n请转到AUTOCAD窗口查看结果。", "蓝桥提示");
        }
    }
}
