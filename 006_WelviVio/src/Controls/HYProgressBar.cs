/*
 * Borderless form that fills a progress bar on a timer and closes itself once the count passes the
 * total, so it shows elapsed time, not real work. TotalTime must be set before the form loads,
 * because the load handler copies the total into the bar's maximum.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace WelviVio.Controls
{
    public class HYProgressBar : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ProgressBar progressBar1;
        private Timer timer1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.progressBar1 = new ProgressBar();
            this.timer1 = new Timer(this.components);
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(0, 0);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(500, 50);
            this.progressBar1.TabIndex = 0;
            // 
            // timer1
            // 
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // HYProgressBar
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(500, 50);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "HYProgressBar";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "HYProgressBar";
            this.Load += new EventHandler(this.HYProgressBar_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Total and current position, both in milliseconds; the default total of 3000 is three
        /// seconds.
        /// </summary>
        int iTotal = 3000;
        int iStep = 100;
        public HYProgressBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 总时间，单位：秒
        /// </summary>
        public int TotalTime
        {
            set
            {
                // Seconds are turned into milliseconds, e.g. 5 becomes 5000.
                iTotal = value * 1000;
            }
        }

        private void HYProgressBar_Load(object sender, EventArgs e)
        {
            progressBar1.Maximum = iTotal;
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Each tick adds 100. With a total of 3000 the bar shows 100 through 3000, and the
            // tick that reaches 3100 closes the form.
            if (iStep > iTotal)
            {
                this.Close();
                return;
            }
            progressBar1.Value = iStep;
            iStep = iStep + 100;
        }
    }
}
