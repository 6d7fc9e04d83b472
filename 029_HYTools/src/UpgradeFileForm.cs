using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace HYTools
{
    /// <summary>
    /// 文件升级: opens every project and family file of a folder in the running program and saves
    /// it again, so that it is stored in the program's current version.
    /// </summary>
    public class UpgradeFileForm : System.Windows.Forms.Form
    {
        private readonly ExternalCommandData m_CmdData;
        private readonly System.Windows.Forms.TextBox tbFolder = new System.Windows.Forms.TextBox();

        public UpgradeFileForm(ExternalCommandData cmdData)
        {
            m_CmdData = cmdData;
            Text = "文件升级";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(400, 80);
            tbFolder.SetBounds(12, 12, 300, 21);
            Controls.Add(tbFolder);
            Button btnBrowse = new Button { Text = "浏览...", Location = new Point(318, 10) };
            btnBrowse.Click += (sender, e) =>
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    tbFolder.Text = dlg.SelectedPath;
                }
            };
            Button btnOk = new Button { Text = "升级", Location = new Point(237, 46) };
            btnOk.Click += (sender, e) =>
            {
                MessageBox.Show(this, "已升级 " + UpgradeFolder(tbFolder.Text) + " 个文件。");
                DialogResult = DialogResult.OK;
            };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(318, 46) };
            Controls.Add(btnBrowse);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Opens and saves each .rvt and .rfa file of the folder; returns how many were saved.
        /// </summary>
        public int UpgradeFolder(string folder)
        {
            int count = 0;
            foreach (string pattern in new[] { "*.rvt", "*.rfa" })
            {
                foreach (string fileName in Directory.GetFiles(folder, pattern))
                {
                    Document doc = m_CmdData.Application.Application.OpenDocumentFile(fileName);
                    if (doc.Save())
                    {
                        count++;
                    }
                    doc.Close(false);
                }
            }
            return count;
        }
    }
}
