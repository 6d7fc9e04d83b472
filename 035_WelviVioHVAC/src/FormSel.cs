/*
 * A topmost Windows Forms toolbar inside Revit that manages named selection sets for one project
 * document. Construction records the active document's title and path, registers them with XmlInfo
 * and builds the path of an XML settings file two folders above the assembly. On load, the stored
 * selection-set XML for that project is copied into XmlInfo's store, and the first
 * "Elements/Select" node drives the checkbox, name box and show/lock buttons; each edit re-parses
 * that XML, changes the node and stores it back. Other buttons call CmdTools or open a level list
 * and a create form beside the toolbar, and a timer hides, shows or closes the toolbar as the
 * foreground window and active document change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Reflection;
using TextBox = System.Windows.Forms.TextBox;

namespace WelviVio.HVAC
{
    public class FormSel : Form
    {
        /// <summary>
        /// Command context kept so that the child forms and CmdTools calls get the same Revit
        /// application, message and element data.
        /// </summary>
        ExternalCommandData cmdDataForm;
        string msgForm;
        ElementSet elementsForm = new ElementSet();
        ICollection<Element> frmCollection;
        /// <summary>
        /// Title and path together key this project's entries in XmlInfo; both stay empty when no
        /// UI document was active at construction.
        /// </summary>
        string proTitle = "";
        string proPath = "";
        /// <summary>
        /// Starts as the assembly's full path; BindFileName trims it to a folder.
        /// </summary>
        string sPath = Assembly.GetExecutingAssembly().Location;
        string sFileName = "";
        string xmlStr = "";

        /// <summary>
        /// Compared in timer1_Tick against the foreground window handle converted to a string.
        /// </summary>
        string currentApp = "";

        /// <summary>
        /// Placeholder instances so that Close() can be called safely before the first real list or
        /// create form is opened.
        /// </summary>
        FrmListLevel list = new FrmListLevel();
        FormSelCreate frmCreate = new FormSelCreate();

        public FormSel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// BindPro fills proTitle and proPath before Load runs, because Load and every XmlInfo call
        /// use them as the key.
        /// </summary>
        public FormSel(ExternalCommandData cmdData, string msg, ElementSet elements, ICollection<Element> collection, string strCurrApp)
        {
            InitializeComponent();
            cmdDataForm = cmdData;
            msgForm = msg;
            elementsForm = elements;
            frmCollection = collection;
            currentApp = strCurrApp;

            BindPro();
            BindFileName();
        }

        /// <summary>
        /// Example: an assembly at C:\A\bin\X.dll gives C:\A\bin, then C:\A, so the file is
        /// C:\A\Data\SelSet.xml.
        /// </summary>
        private void BindFileName()
        {
            sPath = Path.GetDirectoryName(sPath);
            sPath = Path.GetDirectoryName(sPath);
            sFileName = sPath + @"\Data\SelSet.xml";
        }

        private void BindPro()
        {
            // Returning here skips RegForm, leaving the title and path empty.
            if (cmdDataForm.Application.ActiveUIDocument == null)
            { return; }
            UIDocument uidoc = cmdDataForm.Application.ActiveUIDocument;
            if (uidoc.Document.Title != "")
            {
                proTitle = uidoc.Document.Title;
            }
            if (uidoc.Document.PathName != "")
            {
                proPath = uidoc.Document.PathName;
            }

            XmlInfo.RegForm(proTitle, proPath);
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            WinFormTools.SetPanelColor(panel1, e);
        }

        private void btnDropDown_Enter(object sender, EventArgs e)
        {
            textBox1.Focus();
        }

        private void btnDropDown_Click(object sender, EventArgs e)
        {
            ShowFrmList();
        }

        /// <summary>
        /// Closes any earlier list first so only one is open, and returns when XmlInfo reports no
        /// set for this project. LoadFirst is subscribed so a choice in the list refreshes the
        /// first row, and the list is placed at panel1's screen position so it drops down over the
        /// row.
        /// </summary>
        private void ShowFrmList()
        {
            list.Close();

            if (XmlInfo.SelIsNull(proPath, proTitle))
            { return; }
            list = new FrmListLevel(cmdDataForm,msgForm,elementsForm, frmCollection, currentApp);
            list.Owner = this;
            list.classSel += new FrmListLevel.delegateSel(LoadFirst);

            Point p = this.PointToScreen(this.panel1.Location);
            list.Top = p.Y ;
            list.Left = p.X;
            list.Show();
        }

        /// <summary>
        /// Keeps the list aligned with panel1 while the toolbar is dragged.
        /// </summary>
        private void FormSel_Move(object sender, EventArgs e)
        {
            Point p = this.PointToScreen(this.panel1.Location);
            list.Top = p.Y;
            list.Left = p.X;
        }

        /// <summary>
        /// The create form opens 381 pixels to the right of the toolbar's left edge; its classSel
        /// callback reopens the list after it finishes.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            try
            {
                frmCreate.Close();
                frmCreate = new FormSelCreate(cmdDataForm,msgForm,elementsForm, frmCollection, currentApp);
                frmCreate.classSel += new FormSelCreate.delegateSel(ShowFrmList);
                frmCreate.Owner = this;
                frmCreate.Top = this.Top;
                frmCreate.Left = this.Left + 381;
                frmCreate.Show();
            }
            catch (Exception)
            {
                MessageBox.Show("程序异常。");
            }
        }

        /// <summary>
        /// true shows the first-row controls and hides the empty-data text; false does the reverse.
        /// Focus goes to textBox1, which has zero width, so the caret is parked out of sight.
        /// </summary>
        private void ShowFirst(bool b)
        {
            this.chkFirst.Visible = b;
            this.txtFirst.Visible = b;
            this.btnFirstShow.Visible = b;
            this.btnFirstLock.Visible = b;
            this.btnDropDown.Visible = b;
            this.txtInfo.Visible = !b;
            this.textBox1.Focus();
        }

        /// <summary>
        /// The XML is stored with AddSelSet before LoadFirst because LoadFirst reads from XmlInfo
        /// through GetXmlDoc, not from xmlStr.
        /// </summary>
        private void FormSel_Load(object sender, EventArgs e)
        {
            try
            {
                timer1.Start();
                BindLevel();
                xmlStr = XmlInfo.GetSelSetStr(sFileName, proPath, proTitle);
                if (xmlStr == "" || xmlStr == null)
                {
                    ShowFirst(false);
                    return;
                }

                ShowFirst(true);
                XmlInfo.AddSelSet(proPath, proTitle, xmlStr);
                LoadFirst();
                this.btnNew.Focus();
            }
            catch (Exception ex)
            { MessageBox.Show(ex.ToString()); }
        }

        private void ReLoad()
        {

        }

        /// <summary>
        /// Only the first Select node is displayed. Setting txtFirst.Text raises
        /// txtFirst_TextChanged, which writes the name back; setting Checked to a new value raises
        /// chkFirst_CheckedChanged, which on true also runs cmdSelect2.
        /// </summary>
        public void LoadFirst()
        {
            try
            {
                XmlDocument xd = GetXmlDoc();
                XmlNodeList xn = xd.SelectNodes("Elements/Select");

                if (xn.Count == 0)
                {
                    ShowFirst(false);
                    return;
                }
                ShowFirst(true);


                // The node must carry Name, Check, Show and Lock attributes; if any is absent, the
                // access throws and the catch shows the exception.
                this.txtFirst.Text = xn.Item(0).Attributes["Name"].Value;

                if (xn.Item(0).Attributes["Check"].Value == "true")
                {
                    this.chkFirst.Checked = true;
                }
                else
                {
                    this.chkFirst.Checked = false;
                }

                // Image index encodes state: 0 means shown and 1 hidden; for the lock, 2 means
                // locked and 3 unlocked. The click handlers read these indexes back as the current
                // state.
                if (xn.Item(0).Attributes["Show"].Value == "true")
                {
                    this.btnFirstShow.ImageIndex = 0;
                }
                else
                {
                    this.btnFirstShow.ImageIndex = 1;
                }

                if (xn.Item(0).Attributes["Lock"].Value == "true")
                {
                    this.btnFirstLock.ImageIndex = 2;
                }
                else
                {
                    this.btnFirstLock.ImageIndex = 3;
                }

            }
            catch (Exception ex)
            { MessageBox.Show(ex.ToString()); }
        }

        /// <summary>
        /// Parses a fresh copy on every call, so any change is lost unless it is passed back
        /// through AddSelSet.
        /// </summary>
        private XmlDocument GetXmlDoc()
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(XmlInfo.GetSelSet(proPath, proTitle));
            return xd;
        }

        /// <summary>
        /// The stored XML is fetched and saved to sFileName before DeleteSelSet is called for the
        /// same key, then the form is unregistered.
        /// </summary>
        private void FormSel_FormClosing(object sender, FormClosingEventArgs e)
        {
            XmlInfo.SetSelSetStr(sFileName, proPath, proTitle, XmlInfo.GetSelSet(proPath, proTitle));
            XmlInfo.DeleteSelSet(proPath, proTitle);
            XmlInfo.FormLogout(proTitle,proPath);
        }

        private void txtInfo_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Round trip: parse, set one attribute on the first Select node, store the whole XML
        /// again. With no Select node, Item(0) is null and this throws, so each caller wraps it in
        /// try/catch.
        /// </summary>
        private void ChangeFirst(string attrName, string attrValue)
        {
            XmlDocument xd = GetXmlDoc();
            XmlNodeList xn = xd.SelectNodes("Elements/Select");
            xn.Item(0).Attributes[attrName].Value = attrValue;
            XmlInfo.AddSelSet(proPath, proTitle, xd.InnerXml);
        }

        /// <summary>
        /// The form is disabled during the Revit call so clicks cannot start a second command; the
        /// catch re-enables it.
        /// </summary>
        private void chkFirst_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                this.Enabled = false;
                if (this.chkFirst.Checked)
                {
                    ChangeFirst("Check", "true");
                    CmdTools.cmdSelect2(cmdDataForm, this.txtFirst.Text);
                }
                else
                {
                    ChangeFirst("Check", "false");
                }
                this.Enabled = true;
            }
            catch (Exception)
            {
                MessageBox.Show("操作失败。");
                this.Enabled = true;
            }
        }

        private void btnFirstShow_Click(object sender, EventArgs e)
        {
            try
            {
                // Index 0 means the set is shown now, so a click hides it: flip the icon, persist
                // "false", then apply it in Revit.
                if (this.btnFirstShow.ImageIndex == 0)
                {
                    this.btnFirstShow.ImageIndex = 1;
                    ChangeFirst("Show", "false");
                    CmdTools.cmdShow(cmdDataForm, this.txtFirst.Text, false);
                }
                else
                {
                    this.btnFirstShow.ImageIndex = 0;
                    ChangeFirst("Show", "true");
                    CmdTools.cmdShow(cmdDataForm, this.txtFirst.Text, true);
                }
                this.textBox1.Focus();
            }
            catch (Exception)
            {
                MessageBox.Show("操作失败。");
            }
        }

        private void btnFirstLock_Click(object sender, EventArgs e)
        {
            try
            {
                // Index 2 means locked now, so a click unlocks it, in the same order as the show
                // button.
                if (this.btnFirstLock.ImageIndex == 2)
                {
                    this.btnFirstLock.ImageIndex = 3;
                    ChangeFirst("Lock", "false");
                    CmdTools.cmdLock(cmdDataForm, this.txtFirst.Text, false);
                }
                else
                {
                    this.btnFirstLock.ImageIndex = 2;
                    ChangeFirst("Lock", "true");
                    CmdTools.cmdLock(cmdDataForm, this.txtFirst.Text, true);
                }
                this.textBox1.Focus();
            }
            catch (Exception)
            {
                MessageBox.Show("操作失败。");
            }
        }

        /// <summary>
        /// Runs on every keystroke, so the Name attribute always matches the box.
        /// </summary>
        private void txtFirst_TextChanged(object sender, EventArgs e)
        {
            try
            {
                ChangeFirst("Name", this.txtFirst.Text);
            }
            catch (Exception)
            {
                MessageBox.Show("操作失败。");
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // A Cancelled result shows no message; any other non-success result reports
                // failure.
                Result rs=CmdTools.FrmAddToColl(cmdDataForm);
                if (rs == Result.Succeeded)
                { MessageBox.Show("成功添加到选择集！"); }
                else if (rs == Result.Cancelled)
                { }
                else
                { MessageBox.Show("操作失败！"); }

            }
            catch (Exception)
            {
                MessageBox.Show("操作失败。");
            }

        }

        /// <summary>
        /// Setting this raises chkFirst_CheckedChanged when the value changes, with the same
        /// persistence and selection side effects as a user click.
        /// </summary>
        public bool FirstIsCheck
        {
            get { return chkFirst.Checked; }
            set { chkFirst.Checked = value; }
        }

        /// <summary>
        /// Rebuilds XmlInfo.xmlLevelStr from frmCollection while keeping its root element.
        /// RemoveAll drops the root's children and attributes; each element then becomes a Level
        /// child with Check="false" and its Name. Two elements named L1 and L2 give a root with two
        /// Level children.
        /// </summary>
        private void BindLevel()
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(XmlInfo.xmlLevelStr);
            XmlElement xe = xd.DocumentElement;
            xe.RemoveAll();

            for (int i = 0; i < frmCollection.Count; i++)
            {
                Element ele = frmCollection.ElementAt(i);
                XmlElement el = xd.CreateElement("Level");
                el.SetAttribute("Check", "false");
                el.SetAttribute("Name", ele.Name);

                xe.AppendChild(el);
            }
            XmlInfo.xmlLevelStr = xd.InnerXml;
        }

        private void btnReduce_Click(object sender, EventArgs e)
        {
            try
            {
                Result rs=CmdTools.FrmMinusColl(cmdDataForm);
                if (rs == Result.Succeeded)
                { MessageBox.Show("成功从选择集中去除！"); }
                else if (rs == Result.Cancelled)
                { }
                else
                { MessageBox.Show("操作失败！"); }

            }
            catch (Exception)
            {
                MessageBox.Show("操作失败。");
            }
        }

        /// <summary>
        /// After deletion the row is reloaded, and the list reopens only if XmlInfo still holds a
        /// set.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                XmlInfo.selDelete(proPath, proTitle);
                LoadFirst();
                ShowFrmList();
            }
            catch (Exception ex)
            { MessageBox.Show(ex.ToString()); }
        }

        private void btn3D_Click(object sender, EventArgs e)
        {
            try
            {
                this.Enabled = false;
                CmdTools.Sel3D(cmdDataForm);
                this.Enabled = true;
            }
            catch (Exception)
            {
                MessageBox.Show("操作失败。");
                this.Enabled = true;
            }
        }

        private void btnAnti_Click(object sender, EventArgs e)
        {
            try
            {
                this.Enabled = false;
                CmdTools.FrmAntiSelect(cmdDataForm);
                this.Enabled = true;
            }
            catch (Exception)
            {
                MessageBox.Show("操作失败。");
                this.Enabled = true;
            }
        }

        private void btnSel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Enabled = false;
                CmdTools.FrmSelSetSelect(cmdDataForm);
                this.Enabled = true;
            }
            catch (Exception)
            {
                MessageBox.Show("操作失败。");
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Discards every key press, so the empty-data text cannot be typed over.
        /// </summary>
        private void txtInfo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void txtFirst_Leave(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Checks visibility on each tick. While one of the add-in's forms is active, the toolbar
        /// shows only if the active document matches both title and path. Otherwise it hides
        /// whenever another window is in the foreground, and closes when Revit has no active
        /// document.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            UIDocument uidoc = cmdDataForm.Application.ActiveUIDocument;
            if (Form.ActiveForm != null)//如果是插件窗口处于激活状态
            {
                if (uidoc == null || proTitle != uidoc.Document.Title || proPath != uidoc.Document.PathName)
                { Hide(); }
                else
                { Show(); }
            }
            else
            {
                // Handle converted to a string so it can be compared with currentApp.
                if (WinFormTools.GetForegroundWindow().ToString() != currentApp)
                {
                    Hide();
                }
                else
                {
                    bool bPro = false;
                    if (cmdDataForm.Application.ActiveUIDocument == null)
                    {
                        // Close raises FormClosing, so the selection sets are still saved and the
                        // form unregistered.
                        Close();
                        return;
                    }
                    if (uidoc.Document.Title != proTitle)//切换项目
                    {
                        Hide();
                    }
                    else
                    {
                        bPro = true;
                        if (uidoc.Document.PathName != proPath)
                        {
                            bPro = false;
                        }
                        else
                        {
                            bPro = true;
                        }
                        if (bPro)
                        {
                            if (!Visible)
                            {
                                Show();
                            }
                        }
                        else
                        {
                            Hide();
                        }
                    }
                }
            }
        }

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Button btnDropDown;
        private TextBox textBox1;
        private CheckBox chkFirst;
        private TextBox txtFirst;
        private Button btnFirstLock;
        private Button btnFirstShow;
        private Button btnAnti;
        private Button btn3D;
        private Button btnDelete;
        private Button btnNew;
        private Button btnReduce;
        private Button btnAdd;
        private TextBox txtInfo;
        private ImageList imageList1;
        private ToolTip toolTip1;
        private Timer timer1;
        private Button btnSel;

        /// <summary>
        /// Disposes the designer container, which owns the image list, tooltip and timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Image list indexes 0 to 3 are the show/hide and lock/unlock icons that
        /// the row buttons use as state, and textBox1 has zero width as a focus target.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSel));
            this.panel1 = new Panel();
            this.txtInfo = new TextBox();
            this.chkFirst = new CheckBox();
            this.txtFirst = new TextBox();
            this.btnFirstLock = new Button();
            this.imageList1 = new ImageList(this.components);
            this.btnFirstShow = new Button();
            this.btnDropDown = new Button();
            this.textBox1 = new TextBox();
            this.btnAnti = new Button();
            this.btn3D = new Button();
            this.btnDelete = new Button();
            this.btnNew = new Button();
            this.btnReduce = new Button();
            this.btnAdd = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.timer1 = new Timer(this.components);
            this.btnSel = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.txtInfo);
            this.panel1.Controls.Add(this.chkFirst);
            this.panel1.Controls.Add(this.txtFirst);
            this.panel1.Controls.Add(this.btnFirstLock);
            this.panel1.Controls.Add(this.btnFirstShow);
            this.panel1.Controls.Add(this.btnDropDown);
            this.panel1.Location = new Point(7, 7);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(200, 25);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new PaintEventHandler(this.panel1_Paint);
            // 
            // txtInfo
            // 
            this.txtInfo.BorderStyle = BorderStyle.None;
            this.txtInfo.Enabled = false;
            this.txtInfo.Location = new Point(50, 5);
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.Size = new Size(100, 14);
            this.txtInfo.TabIndex = 7;
            this.txtInfo.Text = "数据为空！";
            this.txtInfo.TextAlign = HorizontalAlignment.Center;
            this.txtInfo.TextChanged += new EventHandler(this.txtInfo_TextChanged);
            this.txtInfo.KeyPress += new KeyPressEventHandler(this.txtInfo_KeyPress);
            // 
            // chkFirst
            // 
            this.chkFirst.AutoSize = true;
            this.chkFirst.Location = new Point(7, 6);
            this.chkFirst.Name = "chkFirst";
            this.chkFirst.Size = new Size(15, 14);
            this.chkFirst.TabIndex = 6;
            this.chkFirst.UseVisualStyleBackColor = true;
            this.chkFirst.CheckedChanged += new EventHandler(this.chkFirst_CheckedChanged);
            // 
            // txtFirst
            // 
            this.txtFirst.BorderStyle = BorderStyle.None;
            this.txtFirst.Location = new Point(26, 7);
            this.txtFirst.Name = "txtFirst";
            this.txtFirst.Size = new Size(100, 14);
            this.txtFirst.TabIndex = 5;
            this.txtFirst.TextChanged += new EventHandler(this.txtFirst_TextChanged);
            this.txtFirst.Leave += new EventHandler(this.txtFirst_Leave);
            // 
            // btnFirstLock
            // 
            this.btnFirstLock.FlatAppearance.BorderSize = 0;
            this.btnFirstLock.FlatStyle = FlatStyle.Flat;
            this.btnFirstLock.ImageIndex = 3;
            this.btnFirstLock.ImageList = this.imageList1;
            this.btnFirstLock.Location = new Point(154, 1);
            this.btnFirstLock.Name = "btnFirstLock";
            this.btnFirstLock.Size = new Size(20, 20);
            this.btnFirstLock.TabIndex = 3;
            this.btnFirstLock.UseVisualStyleBackColor = true;
            this.btnFirstLock.Click += new EventHandler(this.btnFirstLock_Click);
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
            this.imageList1.Images.SetKeyName(5, "selCreate.png");
            this.imageList1.Images.SetKeyName(6, "Delete161.png");
            this.imageList1.Images.SetKeyName(7, "view.png");
            this.imageList1.Images.SetKeyName(8, "anti.png");
            this.imageList1.Images.SetKeyName(9, "unlock.png");
            this.imageList1.Images.SetKeyName(10, "show.png");
            this.imageList1.Images.SetKeyName(11, "selSetSel.png");
            // 
            // btnFirstShow
            // 
            this.btnFirstShow.FlatAppearance.BorderSize = 0;
            this.btnFirstShow.FlatStyle = FlatStyle.Flat;
            this.btnFirstShow.ImageIndex = 1;
            this.btnFirstShow.ImageList = this.imageList1;
            this.btnFirstShow.Location = new Point(134, 1);
            this.btnFirstShow.Name = "btnFirstShow";
            this.btnFirstShow.Size = new Size(20, 20);
            this.btnFirstShow.TabIndex = 4;
            this.btnFirstShow.UseVisualStyleBackColor = true;
            this.btnFirstShow.Click += new EventHandler(this.btnFirstShow_Click);
            // 
            // btnDropDown
            // 
            this.btnDropDown.FlatAppearance.BorderSize = 0;
            this.btnDropDown.FlatStyle = FlatStyle.Flat;
            this.btnDropDown.ImageIndex = 4;
            this.btnDropDown.ImageList = this.imageList1;
            this.btnDropDown.Location = new Point(177, 2);
            this.btnDropDown.Name = "btnDropDown";
            this.btnDropDown.Padding = new Padding(0, 0, 1, 1);
            this.btnDropDown.Size = new Size(20, 20);
            this.btnDropDown.TabIndex = 2;
            this.btnDropDown.UseVisualStyleBackColor = true;
            this.btnDropDown.Click += new EventHandler(this.btnDropDown_Click);
            this.btnDropDown.Enter += new EventHandler(this.btnDropDown_Enter);
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(211, 23);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(0, 21);
            this.textBox1.TabIndex = 3;
            // 
            // btnAnti
            // 
            this.btnAnti.FlatStyle = FlatStyle.Popup;
            this.btnAnti.ImageIndex = 8;
            this.btnAnti.ImageList = this.imageList1;
            this.btnAnti.Location = new Point(344, 10);
            this.btnAnti.Name = "btnAnti";
            this.btnAnti.Size = new Size(20, 20);
            this.btnAnti.TabIndex = 11;
            this.toolTip1.SetToolTip(this.btnAnti, "反选选择集");
            this.btnAnti.UseVisualStyleBackColor = true;
            this.btnAnti.Click += new EventHandler(this.btnAnti_Click);
            // 
            // btn3D
            // 
            this.btn3D.FlatStyle = FlatStyle.Popup;
            this.btn3D.ImageIndex = 7;
            this.btn3D.ImageList = this.imageList1;
            this.btn3D.Location = new Point(318, 10);
            this.btn3D.Name = "btn3D";
            this.btn3D.Size = new Size(20, 20);
            this.btn3D.TabIndex = 12;
            this.toolTip1.SetToolTip(this.btn3D, "局部三维查看");
            this.btn3D.UseVisualStyleBackColor = true;
            this.btn3D.Click += new EventHandler(this.btn3D_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.FlatStyle = FlatStyle.Popup;
            this.btnDelete.ImageIndex = 6;
            this.btnDelete.ImageList = this.imageList1;
            this.btnDelete.Location = new Point(292, 10);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(20, 20);
            this.btnDelete.TabIndex = 13;
            this.toolTip1.SetToolTip(this.btnDelete, "删除选择集");
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // btnNew
            // 
            this.btnNew.FlatStyle = FlatStyle.Popup;
            this.btnNew.ImageIndex = 5;
            this.btnNew.ImageList = this.imageList1;
            this.btnNew.Location = new Point(214, 10);
            this.btnNew.Name = "btnNew";
            this.btnNew.Padding = new Padding(0, 0, 1, 1);
            this.btnNew.Size = new Size(20, 20);
            this.btnNew.TabIndex = 8;
            this.toolTip1.SetToolTip(this.btnNew, "新建选择集");
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new EventHandler(this.btnNew_Click);
            // 
            // btnReduce
            // 
            this.btnReduce.FlatStyle = FlatStyle.Popup;
            this.btnReduce.ImageIndex = 0;
            this.btnReduce.Location = new Point(266, 10);
            this.btnReduce.Name = "btnReduce";
            this.btnReduce.Padding = new Padding(0, 1, 0, 0);
            this.btnReduce.Size = new Size(20, 20);
            this.btnReduce.TabIndex = 9;
            this.btnReduce.Text = "-";
            this.toolTip1.SetToolTip(this.btnReduce, "从选择集减去");
            this.btnReduce.UseVisualStyleBackColor = true;
            this.btnReduce.Click += new EventHandler(this.btnReduce_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.FlatStyle = FlatStyle.Popup;
            this.btnAdd.Location = new Point(240, 10);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Padding = new Padding(0, 1, 0, 0);
            this.btnAdd.Size = new Size(20, 20);
            this.btnAdd.TabIndex = 10;
            this.btnAdd.Text = "+";
            this.toolTip1.SetToolTip(this.btnAdd, "添加到选择集");
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // btnSel
            // 
            this.btnSel.FlatStyle = FlatStyle.Popup;
            this.btnSel.ImageIndex = 11;
            this.btnSel.ImageList = this.imageList1;
            this.btnSel.Location = new Point(370, 10);
            this.btnSel.Name = "btnSel";
            this.btnSel.Size = new Size(20, 20);
            this.btnSel.TabIndex = 11;
            this.btnSel.UseVisualStyleBackColor = true;
            this.btnSel.Click += new EventHandler(this.btnSel_Click);
            // 
            // FormSel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(398, 38);
            this.Controls.Add(this.btnSel);
            this.Controls.Add(this.btnAnti);
            this.Controls.Add(this.btn3D);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnReduce);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSel";
            this.Text = "远创选择集";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.FormSel_FormClosing);
            this.Load += new EventHandler(this.FormSel_Load);
            this.Move += new EventHandler(this.FormSel_Move);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
