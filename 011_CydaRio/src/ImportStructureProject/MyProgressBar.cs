/*
 * Shows a small progress window over a run split into stages, each a step count and a name, summed
 * into one total. The constructor shows the window at once and pumps messages. Each ProgressStep
 * pumps them again, so a click on the stop button, which only sets a flag, is seen on the next
 * step. ShowStage labels the bar with the stage that holds the current position.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CydaRio.ImportStructureProject
{
    /// <summary>
    /// 分段进度条: a modeless window over a run made of stages (count, name), advanced one step per
    /// item. With a stop button the user may stop the run; the caller reads IsStoped.
    /// </summary>
    public class MyProgressBar : Form
    {
        private ProgressBar progressBar1;
        private Label labelStage;
        private Button btnStop;

        /// <summary>
        /// Key is the stage's step count and Value its name, in run order.
        /// </summary>
        private List<KeyValuePair<int, string>> m_Stages;
        private int m_Total = 0;
        private int m_Position = 0;
        private bool m_IsStoped = false;

        public MyProgressBar(List<KeyValuePair<int, string>> stages, string title, bool canStop)
        {
            InitializeComponent();
            m_Stages = stages;
            foreach (KeyValuePair<int, string> stage in stages)
            {
                m_Total += stage.Key;
            }
            this.Text = title;
            this.btnStop.Visible = canStop;
            // Kept at least 1 so a run whose stages total 0 still gets a range.
            this.progressBar1.Maximum = Math.Max(m_Total, 1);
            ShowStage();
            this.Show();
            // Lets the window paint before the caller's work begins.
            Application.DoEvents();
        }

        /// <summary>
        /// 用户已中止
        /// </summary>
        public bool IsStoped
        {
            get { return m_IsStoped; }
        }

        /// <summary>
        /// Advances by the given steps; false once the user stopped or the steps run past the total.
        /// </summary>
        public bool ProgressStep(int step)
        {
            // Processes pending messages first, so a stop click is seen in this call.
            Application.DoEvents();
            if (m_IsStoped)
            {
                return false;
            }
            // The position moves even when it then passes the total, so later calls keep returning
            // false.
            m_Position += step;
            if (m_Position > m_Total)
            {
                return false;
            }
            this.progressBar1.Value = m_Position;
            ShowStage();
            return true;
        }

        private void ShowStage()
        {
            int end = 0;
            foreach (KeyValuePair<int, string> stage in m_Stages)
            {
                end += stage.Key;
                // Example with stages (10, A) and (5, B): positions 0–9 show A, 10–14 show B, and
                // 15 falls through to show only 15/15.
                if (m_Position < end)
                {
                    this.labelStage.Text = stage.Value + " " + m_Position + "/" + m_Total;
                    return;
                }
            }
            this.labelStage.Text = m_Position + "/" + m_Total;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            m_IsStoped = true;
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new ProgressBar();
            this.labelStage = new Label();
            this.btnStop = new Button();
            this.SuspendLayout();
            this.labelStage.Location = new Point(12, 9);
            this.labelStage.Size = new Size(300, 18);
            this.progressBar1.Location = new Point(12, 30);
            this.progressBar1.Size = new Size(300, 23);
            this.btnStop.Location = new Point(322, 30);
            this.btnStop.Size = new Size(60, 23);
            this.btnStop.Text = "中止";
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            this.ClientSize = new Size(394, 65);
            this.Controls.Add(this.labelStage);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btnStop);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
