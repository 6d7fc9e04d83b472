/*
 * A borderless, topmost list of levels, each with a check box, read from XmlInfo.xmlLevelStr. Each
 * click flips a level's checked state through XmlInfo.ChangeSelLevel. A click on the first row
 * also invokes the owner's classSel callback. The form captures the active document's title and
 * path when it is built. It then starts a timer on load, and the timer hides the form once the
 * document, or the foreground window, no longer matches what was captured.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using TextBox = System.Windows.Forms.TextBox;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 显示楼层选择框体
    /// </summary>
    public class FrmListLevel : Form
    {
        ExternalCommandData cmdDataForm;
        string msgForm;
        ElementSet elementsForm = new ElementSet();
        /// <summary>
        /// Stored by the five-argument constructor only.
        /// </summary>
        ICollection<Element> frmCollection;

        public delegate void delegateSel();
        public delegateSel classSel;

        private IContainer components = null;
        private Panel panel1;
        private TextBox textBox1;
        private DataGridView dataGridView1;
        private ImageList imageList1;
        private Timer timer1;

        /// <summary>
        /// 调用父窗体选中事件
        /// </summary>
        private void FrmParentMethod()
        {
            if (classSel != null)
            {
                classSel.Invoke();
            }
        }

        string proTitle = "";
        string proPath = "";
        /// <summary>
        /// Compared on each timer tick with WinFormTools.GetForegroundWindow().ToString(), so
        /// callers must pass the same string form.
        /// </summary>
        string currentApp = "";

        public FrmListLevel(ExternalCommandData cmdData, string strCurrApp)
        {
            InitializeComponent();

            cmdDataForm = cmdData;
            currentApp = strCurrApp;

            this.ShowInTaskbar = false;

            BindPro();
        }

        public FrmListLevel(ExternalCommandData cmdData, string msg, ElementSet elements, ICollection<Element> collection, string strCurrApp)
        {
            InitializeComponent();

            cmdDataForm = cmdData;
            msgForm = msg;
            elementsForm = elements;
            frmCollection = collection;

            this.ShowInTaskbar = false;
            currentApp = strCurrApp;

            BindPro();
        }
        /// <summary>
        /// Captures the active document's title and path for the timer to compare against. With no
        /// active document, or an empty title or path, the fields keep "".
        /// </summary>
        void BindPro()
        {
            if (cmdDataForm.Application.ActiveUIDocument == null)
            {
                return;
            }

            UIDocument doc = cmdDataForm.Application.ActiveUIDocument;
            if (doc.Document.Title != "")
            {
                proTitle = doc.Document.Title;
            }

            if (doc.Document.PathName != "")
            {
                proPath = doc.Document.PathName;
            }
        }

        /// <summary>
        /// These two constructors leave cmdDataForm unset and skip BindPro.
        /// </summary>
        public FrmListLevel(string strCurrApp)
        {
            currentApp = strCurrApp;
            InitializeComponent();
            this.ShowInTaskbar = false;
        }

        public FrmListLevel()
        {
            InitializeComponent();

            this.ShowInTaskbar = false;
        }
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            WinFormTools.SetPanelColor(panel1, e);
        }

        private void FrmListLevel_Load(object sender, EventArgs e)
        {
            BindData();

            // timer1 has no Interval set, so it ticks at the WinForms default of 100 ms. Hide does
            // not stop it.
            timer1.Start();
        }

        /// <summary>
        /// 绑定楼层数据
        /// </summary>
        private void BindData()
        {
            // Inserted at index 0 one after another, so the columns end up as 0 check, 1 name, 2
            // drop-down.
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.ColumnHeadersVisible = false;
            DataGridViewImageColumn dropdown = new DataGridViewImageColumn();
            dropdown.Name = "Drop";
            dropdown.HeaderText = "下拉";
            dropdown.Width = 20;
            dataGridView1.Columns.Insert(0, dropdown);


            DataGridViewTextBoxColumn cellName = new DataGridViewTextBoxColumn();
            cellName.Name = "Name";
            cellName.HeaderText = "楼层名称";
            cellName.Width = 65;
            //字段增加到列中
            dataGridView1.Columns.Insert(0, cellName);


            //选择项
            DataGridViewCheckBoxColumn cellCheck = new DataGridViewCheckBoxColumn();
            cellCheck.Name = "isCheck";
            cellCheck.HeaderText = "选";
            cellCheck.Width = 20;
            dataGridView1.Columns.Insert(0, cellCheck);

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(XmlInfo.xmlLevelStr);

            XmlNodeList nodeLvlList = xmlDoc.SelectNodes("Elements/Level");

            dataGridView1.Rows.Add(nodeLvlList.Count);

            for (int i = 0; i < nodeLvlList.Count; i++)
            {
                if (nodeLvlList.Item(i).Attributes["Check"].Value == "true")
                {
                    dataGridView1.Rows[i].Cells[0].Value = true;
                }
                else
                {
                    dataGridView1.Rows[i].Cells[0].Value = false;
                }

                dataGridView1.Rows[i].Cells[1].Value = nodeLvlList.Item(i).Attributes["Name"].Value;


                // Only the first row gets the drop-down image (index 2); other rows get the blank
                // image (index 3).
                if (i == 0)
                {
                    dataGridView1.Rows[i].Cells[2].Value = this.imageList1.Images[2];
                }
                else
                {
                    dataGridView1.Rows[i].Cells[2].Value = this.imageList1.Images[3];
                }
            }


            dataGridView1.Width = 105;
            // For example, 5 levels give a 115-pixel grid, a 117-pixel panel and a 112×117 form.
            dataGridView1.Height = nodeLvlList.Count * 23;

            panel1.Width = 112;
            panel1.Height = dataGridView1.Height + 2;

            this.Width = panel1.Width;
            this.Height = panel1.Height;

            textBox1.Focus();
        }

        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            //点击下拉控件
            if (e.ColumnIndex == 2 && e.RowIndex == 0)
            {
                this.Hide();
                return;
            }

            bool isCheck = (bool)dataGridView1.Rows[e.RowIndex].Cells[0].Value;

            // Clicks on the name or drop-down cells flip the check box here. A click on column 0
            // itself does not set the cell value in this handler.
            if (e.ColumnIndex != 0)
            {
                dataGridView1.Rows[e.RowIndex].Cells[0].Value = !isCheck;
            }

            // Stores the flipped state for this row index, which matches the order of
            // Elements/Level nodes used by BindData.
            XmlInfo.ChangeSelLevel(e.RowIndex, !isCheck);

            // Every click on the first row reaches the owner callback, whichever column was
            // clicked.
            if (e.RowIndex == 0)
            {
                // 调用父窗体方法
                FrmParentMethod();
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            UIDocument doc = cmdDataForm.Application.ActiveUIDocument;
            if (doc == null)
            {
                this.Hide();
                return;
            }

            // While a form of this application is active, the form hides only if the document's
            // title or path has changed. The foreground-window check is skipped.
            if (Form.ActiveForm != null)
            {
                if ((proTitle != doc.Document.Title) || (proPath != doc.Document.PathName))
                {
                    this.Hide();
                }
                return;
            }
            else
            {
                string strCurrAppNow = WinFormTools.GetForegroundWindow().ToString();

                if (strCurrAppNow != currentApp)
                {
                    this.Hide();
                    return;
                }
            }

            // From here on, changed is true only when both title and path still equal the captured
            // values; then the form stays visible, otherwise it hides.
            bool changed = false;
            if (cmdDataForm.Application.ActiveUIDocument == null)
            {
                this.Hide();
                return;
            }

            if (doc.Document.Title != proTitle)
            {
                this.Hide();
                return;
            }
            else
            {
                changed = true;
            }

            if (doc.Document.PathName != proPath)
            {
                changed = false;
            }
            else
            {
                changed = true;
            }

            if (changed)
            {
                return;
            }
            this.Hide();
        }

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
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmListLevel));
            this.panel1 = new Panel();
            this.textBox1 = new TextBox();
            this.dataGridView1 = new DataGridView();
            this.imageList1 = new ImageList(this.components);
            this.timer1 = new Timer(this.components);
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.dataGridView1);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(112, 145);
            this.panel1.TabIndex = 3;
            this.panel1.Paint += new PaintEventHandler(this.panel1_Paint);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(143, 121);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(0, 21);
            this.textBox1.TabIndex = 3;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.BackgroundColor = SystemColors.ActiveCaptionText;
            this.dataGridView1.BorderStyle = BorderStyle.None;
            this.dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(4, 1);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.ScrollBars = ScrollBars.None;
            this.dataGridView1.Size = new System.Drawing.Size(80, 115);
            this.dataGridView1.TabIndex = 2;
            this.dataGridView1.CellClick += new DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "filter.png");
            this.imageList1.Images.SetKeyName(1, "create.png");
            this.imageList1.Images.SetKeyName(2, "dropdown.png");
            this.imageList1.Images.SetKeyName(3, "white.png");
            // 
            // timer1
            // 
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // FrmListLevel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(112, 266);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmListLevel";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "FrmListLevel";
            this.TopMost = true;
            this.Load += new EventHandler(this.FrmListLevel_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }


}
