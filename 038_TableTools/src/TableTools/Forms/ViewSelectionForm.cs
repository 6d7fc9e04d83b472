/*
 * A modal dialog that lets the user either type a name for a new view or pick one from a supplied
 * list of existing names. After it closes with OK, the caller reads IsNewName, NewName and
 * SelectViewIndex. On Load it restores the previous choice from a file in the temp folder. On an
 * OK close it checks the new name and then writes the choice back to that file; a failed check
 * cancels the close and keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace TableTools.Forms
{
    public class ViewSelectionForm : Form
    {
        private IContainer components;
        private RadioButton rbtnNewView;
        private RadioButton rbtnSelectView;
        private ComboBox cmbViewNameList;
        private Button btnOk;
        private Button btnCancel;
        private TextBox tbNewName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ViewSelectionForm));
            rbtnNewView = new RadioButton();
            rbtnSelectView = new RadioButton();
            cmbViewNameList = new ComboBox();
            btnOk = new Button();
            btnCancel = new Button();
            tbNewName = new TextBox();
            SuspendLayout();
            // 
            // rbtnNewView
            // 
            rbtnNewView.AutoSize = true;
            rbtnNewView.Checked = true;
            rbtnNewView.Location = new Point(18, 21);
            rbtnNewView.Name = "rbtnNewView";
            rbtnNewView.Size = new Size(71, 16);
            rbtnNewView.TabIndex = 0;
            rbtnNewView.TabStop = true;
            rbtnNewView.Text = "新建视图";
            rbtnNewView.UseVisualStyleBackColor = true;
            // 
            // rbtnSelectView
            // 
            rbtnSelectView.AutoSize = true;
            rbtnSelectView.Location = new Point(18, 63);
            rbtnSelectView.Name = "rbtnSelectView";
            rbtnSelectView.Size = new Size(71, 16);
            rbtnSelectView.TabIndex = 1;
            rbtnSelectView.Text = "已有视图";
            rbtnSelectView.UseVisualStyleBackColor = true;
            // 
            // cmbViewNameList
            // 
            cmbViewNameList.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbViewNameList.FormattingEnabled = true;
            cmbViewNameList.Location = new Point(95, 62);
            cmbViewNameList.Name = "cmbViewNameList";
            cmbViewNameList.Size = new Size(172, 20);
            cmbViewNameList.TabIndex = 2;
            // 
            // btnOk
            // 
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new Point(56, 101);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(75, 23);
            btnOk.TabIndex = 3;
            btnOk.Text = "确定";
            btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(153, 101);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "取消";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // tbNewName
            // 
            tbNewName.Location = new Point(95, 20);
            tbNewName.Name = "tbNewName";
            tbNewName.Size = new Size(172, 21);
            tbNewName.TabIndex = 5;
            // 
            // ViewSelectionForm
            // 
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(284, 132);
            Controls.Add(tbNewName);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(cmbViewNameList);
            Controls.Add(rbtnSelectView);
            Controls.Add(rbtnNewView);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ViewSelectionForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "视图选择";
            FormClosing += new FormClosingEventHandler(ViewSelectionForm_FormClosing);
            Load += new EventHandler(ViewSelectionForm_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        public bool IsNewName
        {
            get { return rbtnNewView.Checked; }
        }

        public string NewName
        {
            get { return tbNewName.Text; }
        }

        /// <summary>
        /// Returns -1 when nothing is selected, which is the case when the name list is empty.
        /// </summary>
        public int SelectViewIndex
        {
            get { return cmbViewNameList.SelectedIndex; }
        }

        private string m_NewName = "";
        private List<string> m_NameList = new List<string>();

        /// <summary>
        /// The names are copied into m_NameList, so later duplicate checks use the list as it was
        /// passed in. An empty list disables both radio buttons and the combo box, which leaves the
        /// dialog in new-name mode.
        /// </summary>
        public ViewSelectionForm(string newName, List<string> nameList)
        {
            InitializeComponent();
            m_NewName = newName;
            rbtnNewView.Checked = true;
            tbNewName.Text = m_NewName;
            rbtnSelectView.Checked = false;

            m_NameList.AddRange(nameList);
            foreach (string name in m_NameList)
            {
                cmbViewNameList.Items.Add(name);
            }

            if (nameList.Count == 0)
            {
                rbtnNewView.Enabled = false;
                rbtnSelectView.Enabled = false;
                cmbViewNameList.Enabled = false;
            }
            else
            {
                rbtnNewView.Enabled = true;
                rbtnSelectView.Enabled = true;
                cmbViewNameList.Enabled = true;
                cmbViewNameList.SelectedIndex = 0;
            }
        }

        private void ViewSelectionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // 检查名称合法性
                string newName = tbNewName.Text;
                // Only the exact empty string is rejected here. A name made of spaces goes on to
                // the duplicate check.
                if (rbtnNewView.Checked && newName.CompareTo("") == 0)
                {
                    MessageBox.Show("视图名称不能为空！");
                    e.Cancel = true;
                    return;
                }
                else if (rbtnNewView.Checked)
                {
                    // CompareTo is case-sensitive, so "View" and "view" count as different names.
                    int index = m_NameList.FindIndex(s => s.CompareTo(newName) == 0);
                    if (index != -1)
                    {
                        MessageBox.Show("该视图名称已经存在，请重新命名！");
                        e.Cancel = true;
                        return;
                    }
                }
                // Saved only after every check passes, so a rejected or cancelled close leaves the
                // previous file as it was.
                SaveData();
            }
        }

        private void ViewSelectionForm_Load(object sender, EventArgs e)
        {
            // Load runs after the constructor, so any restored values override the constructor's
            // defaults.
            ReadData();
        }

//*****************************上次栓选项*******************************
        private void ReadData()
        {
            string tempFolder = Path.GetTempPath();
            // The file holds three lines: the new-view flag, the select-view flag and the selected
            // combo index.
            string filePath = tempFolder + "ViewSelectionForm.dat";
            if (!File.Exists(filePath))
                return;
            FileStream fs = new FileStream(filePath, FileMode.Open);
            StreamReader sr = new StreamReader(fs);
            sr.BaseStream.Seek(0, SeekOrigin.Begin);
            rbtnNewView.Checked = Convert.ToBoolean(sr.ReadLine());
            rbtnSelectView.Checked = Convert.ToBoolean(sr.ReadLine());
            // With no names available, new-view mode is forced whatever was saved.
            if (m_NameList.Count == 0)
            {
                rbtnSelectView.Checked = false;
                rbtnNewView.Checked = true;
            }
            int index = Convert.ToInt32(sr.ReadLine());
            // A stale index is ignored. For example, a saved 3 with only 2 names keeps the
            // constructor's selection of 0.
            if (index == -1 || index >= m_NameList.Count)
            {
                sr.Close();
                fs.Close();
                return;
            }
            cmbViewNameList.SelectedIndex = index;
            sr.Close();
            fs.Close();
        }

        private void SaveData()
        {
            string tempFolder = Path.GetTempPath();
            string filePath = tempFolder + "ViewSelectionForm.dat";
            // FileMode.Create truncates any earlier file, so only the latest choice is kept.
            FileStream fs = new FileStream(filePath, FileMode.Create);

            StreamWriter sw = new StreamWriter(fs);
            sw.WriteLine(rbtnNewView.Checked);
            sw.WriteLine(rbtnSelectView.Checked);
            sw.WriteLine(cmbViewNameList.SelectedIndex);

            sw.Flush();
            sw.Close();
            fs.Close();
        }
    }
}
