/*
 * Shows a fixed-size dialog with the product name and build, the licence type, a remaining trial
 * count for type 1, three link labels and an update log that can be folded away. The constructor
 * records the form's full size after InitializeComponent. Load then fills the fields, reads the
 * log file and collapses the form. The show-update button switches between the collapsed and full
 * heights using that recorded size.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WelviVio.LIB;

namespace WelviVio.Controls
{
    // 显示关于框
    public partial class AboutBox : Form
    {
        Size textboxUpdateInfoSize = new Size(0, 0); // 更新信息文本框的原始大小
        /// <summary>
        /// Set once in the constructor, before any collapse, so it keeps the expanded size that
        /// both collapsing and expanding compute from.
        /// </summary>
        Size FormSize = new Size(0, 0);  // 窗体的原始大小, 展开状态
        public AboutBox()
        {
            InitializeComponent();
            textBoxTrialInfo.Visible = false;
            textBoxUpdateInfo.Visible = false;
            textboxUpdateInfoSize = textBoxUpdateInfo.Size;
            FormSize = this.Size;
        }

        private void AboutBox_Load(object sender, EventArgs e)
        {
            string name = WelviVio.LIB.Product.GetSoftWareName();
            string build = WelviVio.LIB.Product.GetSoftWareBuildVer();
            textBoxProductNameVer.Text = name + " " + build;

            // 授权类别
            Dictionary<int, string> dicSoftwareType = new Dictionary<int,string>();
            dicSoftwareType.Add(1, "试用版");
            dicSoftwareType.Add(2, "单机版");
            dicSoftwareType.Add(3, "网络版");

            comboBoxType.Items.Clear();
            foreach (string type in dicSoftwareType.Values)
                comboBoxType.Items.Add(type);

            int softType = WelviVio.LIB.Product.GetSoftWareType();
            // Only keys 1 to 3 exist, so any other value from GetSoftWareType makes this indexer
            // throw KeyNotFoundException and Load stops here.
            string typeName = dicSoftwareType[softType];
            comboBoxType.Text = typeName;

            // Type 1 is the only one that shows the remaining count; for other types the trial box
            // stays hidden as the constructor left it.
            if (1 == softType)
            {
                int counter = WelviVio.LIB.Product.GetTrialExecutionCounter();
                textBoxTrialInfo.Text = "剩余试用次数为 " + counter.ToString();
                textBoxTrialInfo.Visible = true;
            }

            // 按钮显示状态
            buttonShowUpdate.Text = "显示更新";
            buttonShowUpdate.Image = Resources.ArrowDown16;
            textBoxUpdateInfo.Visible = false;
            this.textBoxUpdateInfo.Text = GetUpdateInfo();
            // Centring runs while the form still has its full height; HideUpdateInfo then shrinks
            // it from the bottom, so the top edge stays where centring put it.
            this.CenterToParent();
            HideUpdateInfo();
        }

        void HideUpdateInfo()
        {
            // The collapsed height is the full height minus the log box's height: with the
            // designer's 490-pixel client area and 236-pixel box, the client area becomes 254,
            // just below the buttons that end at 235.
            this.Height = FormSize.Height - textBoxUpdateInfo.Size.Height;
            buttonShowUpdate.Text = "显示更新";
            buttonShowUpdate.Image = Resources.ArrowDown16;
            textBoxUpdateInfo.Visible = false;
        }

        // 显示或隐藏更新信息按钮的点击
        private void buttonShowUpdate_Click(object sender, EventArgs e)
        {
            if (textBoxUpdateInfo.Visible)
            {
                HideUpdateInfo();
            }
            else         
            {
                this.Height = FormSize.Height;
                buttonShowUpdate.Text = "隐藏更新";
                buttonShowUpdate.Image = Resources.ArrowDown16;
                textBoxUpdateInfo.Visible = true;
            }
        }

        private void linkLabelWelviVioMainPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkLabelWelviVioMainPage.LinkVisited = true;
            System.Diagnostics.Process.Start(WelviVio.LIB.Product.GetHomePageURL());
        }

        private void linkLabelWelviVioForum_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkLabelWelviVioForum.LinkVisited = true;
            System.Diagnostics.Process.Start(WelviVio.LIB.Product.GetForumURL());
        }

        private void linkLabelEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkLabelEmail.LinkVisited = true;
            System.Diagnostics.Process.Start(WelviVio.LIB.Product.GetEmailURL());
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        // 获取更新日志
        private string GetUpdateInfo()
        {
            // Reads Update.txt under Product.DataLocation using Encoding.Default; a missing file
            // throws out of Load, because nothing here catches it.
            string path = Path.Combine(WelviVio.LIB.Product.DataLocation, "Update.txt");
            StreamReader sr = new StreamReader(path, System.Text.Encoding.Default);
            string info = sr.ReadToEnd();
            sr.Close();
            return info;
        }
    }
}
