/*
 * A borderless, topmost drop-down panel that lists the saved selection sets of the active Revit
 * document. The sets are kept as XML that XmlInfo stores under the document's path and title.
 * BindData builds the grid from that XML when the form loads. Each cell click or rename re-reads
 * the XML, changes the node at the clicked row index, calls CmdTools for select, show or lock, and
 * writes the whole XML back with XmlInfo.AddSelSet. Clicking the drop-down cell of the first row
 * invokes the owner's classSel callback and hides the panel.
 */
using System;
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
    /// Grid rows map one-to-one, by index, to the Elements/Select nodes, so every handler finds its
    /// node with xmlList.Item(e.RowIndex).
    /// </summary>
    public class FrmCountSel : Form
    {
        /// <summary>
        /// Supplies the active document, whose path and title key the stored selection-set XML; the
        /// parameterless constructor leaves it null.
        /// </summary>
        ExternalCommandData cmdDataForm;
        string msgForm;
        ElementSet elementsForm = new ElementSet();
        /// <summary>
        /// Name of the set in the last clicked row, set on every CellClick; CellEndEdit writes it
        /// back when a rename would duplicate another set's name.
        /// </summary>
        string currentTxt = "";

        public delegate void delegateSel();
        /// <summary>
        /// Callback set by the owning form, invoked through FrmParentMethod when the first row's
        /// drop-down cell is clicked.
        /// </summary>
        public delegateSel classSel;

        private IContainer components = null;
        private Panel panel1;
        private Button button1;
        private TextBox textBox1;
        private DataGridView dataGridView1;
        private ImageList imageList1;

        public FrmCountSel()
        {
            InitializeComponent();
        }

        public FrmCountSel(ExternalCommandData cmdData, string msg, ElementSet elements)
        {
            InitializeComponent();

            cmdDataForm = cmdData;
            msgForm = msg;
            elementsForm = elements;

            this.ShowInTaskbar = false;
        }

        /// <summary>
        /// 绑定选择集数据
        /// </summary>
        private void BindData()
        {
            // Columns are each inserted at index 0, so the final order is the reverse of the code:
            // 0 check, 1 name, 2 show, 3 lock, 4 drop-down. The click handlers rely on these
            // indexes.
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.ColumnHeadersVisible = false;

            DataGridViewImageColumn dropdown = new DataGridViewImageColumn();
            dropdown.Name = "DropDown";
            dropdown.HeaderText = "下拉";
            dropdown.Width = 24;
            dataGridView1.Columns.Insert(0, dropdown);

            DataGridViewImageColumn selLock = new DataGridViewImageColumn();
            selLock.Name = "selLock";
            selLock.HeaderText = "锁";
            selLock.Width = 20;
            dataGridView1.Columns.Insert(0, selLock);

            DataGridViewImageColumn selShow = new DataGridViewImageColumn();
            selShow.Name = "selShow";
            selShow.HeaderText = "显";
            selShow.Width = 20;
            dataGridView1.Columns.Insert(0, selShow);

            DataGridViewTextBoxColumn selName = new DataGridViewTextBoxColumn();
            selName.Name = "selName";
            selName.HeaderText = "选择集名称";
            selName.Width = 111;
            dataGridView1.Columns.Insert(0, selName);

            DataGridViewCheckBoxColumn cellCheck = new DataGridViewCheckBoxColumn();
            cellCheck.Name = "isCheck";
            cellCheck.HeaderText = "选";
            cellCheck.Width = 20;
            dataGridView1.Columns.Insert(0, cellCheck);

            GetXmlDoc();

            XmlNodeList selList = this.GetXmlDoc().SelectNodes("Elements/Select");
            dataGridView1.Rows.Clear();

            // With no saved sets the panel hides itself and keeps its designer size.
            if (selList.Count == 0)
            {
                this.Hide();
                return;
            }
            dataGridView1.Rows.Add(selList.Count);

            for (int i = 0; i < selList.Count; i++)
            {
                // A Check value other than exactly "true" counts as unchecked; Show and Lock below
                // follow the same rule.
                if (selList.Item(i).Attributes["Check"].Value == "true")
                {
                    dataGridView1.Rows[i].Cells[0].Value = true;
                }
                else
                {
                    dataGridView1.Rows[i].Cells[0].Value = false;
                }

                dataGridView1.Rows[i].Cells[1].Value = selList.Item(i).Attributes["Name"].Value;

                if (selList.Item(i).Attributes["Show"].Value == "true")
                {
                    // imageList1 indexes: 0/1 for Show true/false, 2/3 for Lock true/false, 4 for
                    // the drop-down arrow and 5 for blank. CellClick swaps the same pairs.
                    dataGridView1.Rows[i].Cells[2].Value = this.imageList1.Images[0];
                }
                else
                {
                    dataGridView1.Rows[i].Cells[2].Value = this.imageList1.Images[1];
                }

                if (selList.Item(i).Attributes["Lock"].Value == "true")
                {
                    dataGridView1.Rows[i].Cells[3].Value = this.imageList1.Images[2];
                }
                else
                {
                    dataGridView1.Rows[i].Cells[3].Value = this.imageList1.Images[3];
                }

                // Only the first row shows the drop-down arrow, and only that cell is handled as
                // the collapse button in CellClick.
                if (i == 0)
                {
                    dataGridView1.Rows[i].Cells[4].Value = this.imageList1.Images[4];
                }
                else
                {
                    dataGridView1.Rows[i].Cells[4].Value = this.imageList1.Images[5];
                }
            }

            dataGridView1.Width = 195;
            // Height follows the 23-pixel RowTemplate height, which leaves no room for scrolling.
            // For example, 3 sets give a 69-pixel grid, a 71-pixel panel and a 200×71 form.
            dataGridView1.Height = selList.Count * 23;

            panel1.Width = 200;
            panel1.Height = dataGridView1.Height + 2;

            this.Width = panel1.Width;
            this.Height = panel1.Height;

            // Moves focus to the zero-width text box instead of the grid.
            textBox1.Focus();
        }
        private void FrmCountSel_Load(object sender, EventArgs e)
        {
            BindData();

            textBox1.Focus();
        }

        /// <summary>
        /// Returns a new XmlDocument on each call. Edits stay in that instance until its InnerXml
        /// is passed to XmlInfo.AddSelSet.
        /// </summary>
        private XmlDocument GetXmlDoc()
        {
            XmlDocument xmlDoc = new XmlDocument();

            string proPath = cmdDataForm.Application.ActiveUIDocument.Document.PathName;
            string proTitle = cmdDataForm.Application.ActiveUIDocument.Document.Title;

            xmlDoc.LoadXml(XmlInfo.GetSelSet(proPath, proTitle));

            return xmlDoc;
        }
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            WinFormTools.SetPanelColor(panel1, e);
        }

        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Recorded before any branch, so a later CellEndEdit on this row can restore the
                // name. A header click has RowIndex -1, which throws here and ends in the empty
                // catch.
                currentTxt = dataGridView1.Rows[e.RowIndex].Cells[1].Value.ToString();

                //点击下拉控件
                if (e.ColumnIndex == 4 && e.RowIndex == 0)
                {
                    // 调用父窗体方法
                    FrmParentMethod();

                    this.Hide();
                    return;
                }

                // Re-reads the stored XML rather than using the one bound at load, so the toggles
                // below apply to the latest saved state.
                XmlDocument xmlDoc = GetXmlDoc();

                XmlNodeList xmlList = xmlDoc.SelectNodes("Elements/Select");

                //是否选择
                if (e.ColumnIndex == 0)
                {

                    // Only the change from unchecked to checked runs a Revit command (cmdSelect2
                    // with the set name). Unchecking only updates the XML.
                    if (xmlList.Item(e.RowIndex).Attributes["Check"].Value == "true")
                    {
                        xmlList.Item(e.RowIndex).Attributes["Check"].Value = "false";
                    }
                    else
                    {
                        xmlList.Item(e.RowIndex).Attributes["Check"].Value = "true";

                        CmdTools.cmdSelect2(cmdDataForm, dataGridView1.Rows[e.RowIndex].Cells[1].Value.ToString());
                    }
                }

                //显示隐藏
                if (e.ColumnIndex == 2)
                {
                    // The icon, the XML attribute and the Revit visibility change together. For
                    // example, Show "true" becomes image 1, "false" and cmdShow(..., false).
                    if (xmlList.Item(e.RowIndex).Attributes["Show"].Value == "true")
                    {
                        dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = this.imageList1.Images[1];

                        xmlList.Item(e.RowIndex).Attributes["Show"].Value = "false";

                        CmdTools.cmdShow(cmdDataForm, dataGridView1.Rows[e.RowIndex].Cells[1].Value.ToString(), false);
                    }
                    else
                    {
                        dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = this.imageList1.Images[0];

                        xmlList.Item(e.RowIndex).Attributes["Show"].Value = "true";

                        CmdTools.cmdShow(cmdDataForm, dataGridView1.Rows[e.RowIndex].Cells[1].Value.ToString(), true);
                    }
                }

                //锁定选中
                if (e.ColumnIndex == 3)
                {
                    if (xmlList.Item(e.RowIndex).Attributes["Lock"].Value == "true")
                    {
                        dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = this.imageList1.Images[3];
                        xmlList.Item(e.RowIndex).Attributes["Lock"].Value = "false";

                        CmdTools.cmdLock(cmdDataForm, dataGridView1.Rows[e.RowIndex].Cells[1].Value.ToString(), false);
                    }
                    else
                    {
                        dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = this.imageList1.Images[2];
                        xmlList.Item(e.RowIndex).Attributes["Lock"].Value = "true";

                        CmdTools.cmdLock(cmdDataForm, dataGridView1.Rows[e.RowIndex].Cells[1].Value.ToString(), true);
                    }
                }

                // Saves the whole document after every click that gets this far, including clicks
                // on the name column, which leave the XML unchanged.
                string proPath = cmdDataForm.Application.ActiveUIDocument.Document.PathName;
                string proTitle = cmdDataForm.Application.ActiveUIDocument.Document.Title;

                XmlInfo.AddSelSet(proPath, proTitle, xmlDoc.InnerXml);
            }
            catch
            {

            }
        }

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

        /// <summary>
        /// A rename is accepted only if no other Select node already has the new name. The node at
        /// the edited row is excluded, so keeping the same name passes.
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // 修改名称
            if (e.ColumnIndex == 1)
            {
                XmlDocument xmlDoc = GetXmlDoc();

                string newName = dataGridView1.Rows[e.RowIndex].Cells[1].Value.ToString();
                XmlNode xmlNode = null;
                // This node and the ones in the loop come from the same XmlDocument, so the
                // reference comparison tells this row's own node from the others.
                XmlNode ownNode = xmlDoc.SelectNodes("Elements/Select").Item(e.RowIndex);
                foreach (XmlNode selNode in xmlDoc.SelectNodes("Elements/Select"))
                {
                    XmlAttribute nameAttr = selNode.Attributes["Name"];
                    if (nameAttr != null && nameAttr.Value == newName && selNode != ownNode)
                    {
                        xmlNode = selNode;
                        break;
                    }
                }

                if (xmlNode != null)
                {
                    MessageBox.Show("选择集名称已经存在！");
                    // Restores the name captured by the CellClick that started the edit; the XML
                    // is not written.
                    dataGridView1.Rows[e.RowIndex].Cells[1].Value = currentTxt;
                    return;
                }

                XmlNodeList xmlList = xmlDoc.SelectNodes("Elements/Select");

                xmlList.Item(e.RowIndex).Attributes["Name"].Value =
                    dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

                string proPath = cmdDataForm.Application.ActiveUIDocument.Document.PathName;
                string proTitle = cmdDataForm.Application.ActiveUIDocument.Document.Title;

                XmlInfo.AddSelSet(proPath, proTitle, xmlDoc.InnerXml);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Grid row height 23 matches the height calculation in BindData. The imageList1 key order
        /// gives the indexes BindData and CellClick use. button1 and textBox1 have zero width.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmCountSel));
            this.panel1 = new Panel();
            this.button1 = new Button();
            this.textBox1 = new TextBox();
            this.dataGridView1 = new DataGridView();
            this.imageList1 = new ImageList(this.components);
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Controls.Add(this.dataGridView1);
            this.panel1.ForeColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 145);
            this.panel1.TabIndex = 4;
            this.panel1.Paint += new PaintEventHandler(this.panel1_Paint);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(122, 110);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(0, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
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
            this.dataGridView1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.GridColor = System.Drawing.Color.White;
            this.dataGridView1.Location = new System.Drawing.Point(4, 1);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.ScrollBars = ScrollBars.None;
            this.dataGridView1.Size = new System.Drawing.Size(165, 61);
            this.dataGridView1.TabIndex = 2;
            this.dataGridView1.CellClick += new DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "hide.png");
            this.imageList1.Images.SetKeyName(1, "show.png");
            this.imageList1.Images.SetKeyName(2, "lock.png");
            this.imageList1.Images.SetKeyName(3, "unlock.png");
            this.imageList1.Images.SetKeyName(4, "dropdown.png");
            this.imageList1.Images.SetKeyName(5, "white.png");
            // 
            // FrmCountSel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(200, 145);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmCountSel";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "FrmCountSel";
            this.TopMost = true;
            this.Load += new EventHandler(this.FrmCountSel_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
