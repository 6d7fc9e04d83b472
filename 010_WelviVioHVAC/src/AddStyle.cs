using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 新建或修改样式名称。A new style starts from the settings now shown (SystemTypeManageForm.structList);
    /// renaming changes the style's entry in SystemTypeManageForm.bigList and its list item.
    /// </summary>
    public class AddStyle : Form
    {
        private ListBox listBoxStyle;
        private string mode;//"新建"或"修改"
        private int currentIndex;
        private TextBox textBoxName;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// Index -1 only suits a new style. Mode "修改" needs the index of the item to rename.
        /// </summary>
        public AddStyle(ListBox listBoxStyle, string mode)
            : this(listBoxStyle, mode, null, -1)
        {
        }

        public AddStyle(ListBox listBoxStyle, string mode, DataGridView dataGridView, int currentIndex)
        {
            InitializeComponent();
            this.listBoxStyle = listBoxStyle;
            this.mode = mode;
            this.currentIndex = currentIndex;
            this.Text = mode;
            if (mode == "修改" && currentIndex >= 0)
            {
                textBoxName.Text = listBoxStyle.Items[currentIndex].ToString();
            }
        }

        private void InitializeComponent()
        {
            Label labelName = new Label();
            textBoxName = new TextBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            labelName.Text = "样式名称";
            labelName.Location = new Point(12, 15);
            labelName.Size = new Size(60, 20);
            textBoxName.Name = "textBoxName";
            textBoxName.Location = new Point(78, 12);
            textBoxName.Size = new Size(150, 21);
            buttonOK.Name = "buttonOK";
            buttonOK.Text = "确定";
            buttonOK.Location = new Point(72, 45);
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Text = "取消";
            buttonCancel.Location = new Point(153, 45);
            buttonCancel.DialogResult = DialogResult.Cancel;
            this.ClientSize = new Size(240, 80);
            this.Controls.AddRange(new Control[] { labelName, textBoxName, buttonOK, buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string name = textBoxName.Text.Trim();
            // The trimmed name is compared with the list's items exactly, so names differing only
            // in case are both allowed.
            if (name == "" || listBoxStyle.Items.Contains(name))
            {
                WelviVio.Controls.HYMessageBox.Show("样式名称不能为空，也不能与已有样式重名！");
                return;
            }
            if (mode == "修改")
            {
                string oldName = listBoxStyle.Items[currentIndex].ToString();
                // Every entry carrying the old name is renamed, so the settings stored under the
                // style stay with it. systemFirstStyle follows the rename too.
                foreach (bigStruct bs in SystemTypeManageForm.bigList)
                {
                    if (bs.style == oldName)
                    {
                        bs.style = name;
                    }
                }
                if (SystemTypeManageForm.systemFirstStyle == oldName)
                {
                    SystemTypeManageForm.systemFirstStyle = name;
                }
                listBoxStyle.Items[currentIndex] = name;
            }
            else
            {
                bigStruct newStyle = new bigStruct();
                newStyle.style = name;
                new SystemManageHelper().SaveBigList(newStyle);
                SystemTypeManageForm.bigList.Add(newStyle);
                listBoxStyle.Items.Add(name);
                listBoxStyle.SelectedItem = name;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
