/*
 * Shows a splash window that counts down and then launches the selected Revit executable, with
 * drop-down menus to change the product, licence type and wait time first. Init reads the saved
 * selections and an optional splash image; MainForm_Load fills the three menus and starts a
 * one-second timer. Each tick shows the remaining seconds and decrements them, and on reaching
 * zero calls PerformClick on the Revit button. Its ButtonClick handler writes the add-in file,
 * starts Revit, saves the selections and closes the form. The menu handlers change the fields that
 * the countdown and the launch read.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Autodesk.RevitAddIns;
using WelviVio.BIM.Commands;
namespace WelviVio.BIM
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Last wait-time menu item chosen, so that picking the same entry again does not restart
        /// the countdown.
        /// </summary>
        private ToolStripItem tsmLast = null;
        /// <summary>
        /// Both defaults are replaced in Init by the saved waiting time; m_RemainingTime is the
        /// counter the timer decrements.
        /// </summary>
        private int m_WaitingTime = 15;
        private int m_RemainingTime = 15;
        private EncryptType m_Type = EncryptType.Trial;
        private Image m_BackgroudnImage;
        private RevitProduct m_CurSelProduct;
        public MainForm()
        {
            InitializeComponent();
            Init();
        }
        private void Init()
        {
            m_CurSelProduct = Helper.GetStartInfo();
            m_Type = Helper.GetEncryptType();
            m_WaitingTime = Helper.GetWaitingTime();
            m_RemainingTime = m_WaitingTime;
            string picPath = Helper.GetSplashPicture();
            // Without the file the form keeps the designer's background and size; with it the
            // window takes the image's size.
            if (File.Exists(picPath))
            {
                m_BackgroudnImage = Image.FromFile(picPath);
                this.BackgroundImage = m_BackgroudnImage;
                this.Size = m_BackgroudnImage.Size;
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            this.CenterToScreen();
            contextMenuStripProduct.Items.Clear();
            foreach (RevitProduct product in Helper.GetRevitProducts(ProductType.MEP))
            {
                ToolStripItem item = contextMenuStripProduct.Items.Add(product.Name);
                item.Tag = product;
                item.Click += new EventHandler(ProductItemClicked);
            }
            contextMenuStripType.Items.Clear();

            ToolStripItem item1 = contextMenuStripType.Items.Add(Helper.ToString(EncryptType.Trial));
            item1.Tag = EncryptType.Trial;
            ToolStripItem item2 = contextMenuStripType.Items.Add(Helper.ToString(EncryptType.Standalone));
            item2.Tag = EncryptType.Standalone;
            ToolStripItem item3 = contextMenuStripType.Items.Add(Helper.ToString(EncryptType.Network));
            item3.Tag = EncryptType.Network;
            contextMenuStripTime.Items.Clear();
            ToolStripItem item4 = contextMenuStripTime.Items.Add("  5秒");
            item4.Tag = 5;
            ToolStripItem item5 = contextMenuStripTime.Items.Add(" 10秒");
            item5.Tag = 10;
            ToolStripItem item6 = contextMenuStripTime.Items.Add(" 15秒");
            item6.Tag = 15;
            ToolStripItem item7 = contextMenuStripTime.Items.Add(" 20秒");
            item7.Tag = 20;
            ToolStripItem item8 = contextMenuStripTime.Items.Add(" 30秒");
            item8.Tag = 30;
            btnRevit.Text = m_CurSelProduct.Name;
            btnWaitingTime.Text = m_WaitingTime.ToString() + Properties.Resources.Second;
            btnType.Text =  Helper.ToString( m_Type);
            // Every '0' character in the LastTimeToStart text is replaced by the wait, so a wait
            // of 15 shows 15 in place of the 0.
            label1.Text = Properties.Resources.LastTimeToStart.Replace("0", m_WaitingTime.ToString());

            // One tick per second, so m_RemainingTime counts in seconds.
            timerToClose.Interval = 1 * 1000;
            timerToClose.Start();
        }

        protected override void OnPaint(PaintEventArgs e)
        {

            base.OnPaint(e);
        }

        private void ProductItemClicked(object sender, EventArgs e)
        {
            ToolStripItem item = (sender is ToolStripItem) ? sender as ToolStripItem : null;
            btnRevit.Text = item.Text;
            m_CurSelProduct = item.Tag as RevitProduct;
        }

        private void contextMenuStripType_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            btnType.Text = e.ClickedItem.Text;
            m_Type = (EncryptType)e.ClickedItem.Tag;
        }

        private void contextMenuStripTime_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripItem item = e.ClickedItem;
            // Re-selecting the current entry returns early and leaves the running countdown
            // untouched.
            if (tsmLast == item)
            {
                return;
            }
            tsmLast = item;
            btnWaitingTime.Text = item.Text;
            m_WaitingTime = Convert.ToInt32(item.Tag);
            // A new choice restarts the countdown from the full chosen time.
            m_RemainingTime = m_WaitingTime;
        }

        private void timerToClose_Tick(object sender, EventArgs e)
        {
            // With a wait of 2, the first tick shows 2 and leaves 1, and the second shows 1,
            // leaves 0 and clicks. With a saved wait of 0, the first tick shows 0 and leaves -1,
            // so no automatic click ever happens and later ticks stop here.
            if (m_RemainingTime < 0)
            {
                return;
            }
            string s = Properties.Resources.LastTimeToStart.Replace("0", m_RemainingTime.ToString());
            label1.Text = s;
            m_RemainingTime--;
            if (m_RemainingTime == 0)
            {
                btnRevit.PerformClick();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            timerToClose.Stop();
            base.OnFormClosed(e);
        }

        private void btnRevit_Click(object sender, EventArgs e)
        {
            StartRevit();
            this.Close();
        }

        private void StartRevit()
        {
            // Stopped before anything can throw, so no later tick clicks the button a second time.
            timerToClose.Stop();
            if (m_CurSelProduct == null)
            {
                throw new Exception(Properties.Resources.NoSelectRevit);
            }
            // The add-in file is written before the process starts, so it is in place when Revit
            // loads.
            Helper.CreateAddInFile(m_CurSelProduct);
            string exePath;

            if (!RevitProductExtern.GetExeFilePath(m_CurSelProduct, out exePath))
            {
                throw new Exception(Properties.Resources.NoSelectRevit);
            }
            System.Diagnostics.Process.Start(exePath);

            // Selections are saved only after Process.Start returns; an exception above skips both
            // saving and closing.
            Helper.SaveStartInfo(m_CurSelProduct);
            Helper.SaveWaitingTime(m_WaitingTime);
            Helper.SaveEncryptType(m_Type);
        }

        private void btnRevit_Click_1(object sender, EventArgs e)
        {
        }

    }
}
