/*
 * Asks for a legend name and closes with OK only when the trimmed text is non-empty and not in the
 * list the caller gave. A failed check shows a message and keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SystemDiagram.SystemDiagramLegend
{
    /// <summary>
    /// 输入图例名称（添加、重命名图例时）：名称不能为空，也不能与已有图例重名。
    /// </summary>
    public class AddLegendNameForm : Form
    {
        private List<string> m_ExistingNames;
        private TextBox tbName = new TextBox();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();

        public AddLegendNameForm(List<string> existingNames)
        {
            m_ExistingNames = existingNames;
            Text = "图例名称";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(230, 70);
            tbName.SetBounds(10, 10, 210, 21);
            btnOk.SetBounds(64, 40, 75, 23);
            btnOk.Text = "确定";
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.SetBounds(145, 40, 75, 23);
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { tbName, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public string LegendName
        {
            // The text is trimmed, so leading or trailing spaces neither count as a name nor make
            // a duplicate distinct.
            get { return tbName.Text.Trim(); }
            set { tbName.Text = value; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (LegendName.CompareTo("") == 0)
            {
                MessageBox.Show("图例名称不能为空.");
                return;
            }
            // Contains compares exact, case-sensitive strings against the list as given. When
            // renaming, an unchanged name is therefore rejected if the caller's list holds it.
            if (m_ExistingNames.Contains(LegendName))
            {
                MessageBox.Show("图例名称已存在.");
                return;
            }
            // DialogResult is set only here, after both checks pass; Cancel gets its result from
            // the button itself.
            DialogResult = DialogResult.OK;
        }
    }
}
