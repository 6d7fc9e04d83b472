/*
 * Always-on-top toolbar inside Revit for quantity counts, showing the first selection set, the
 * first pipe material and the first spec, each with a drop-down button that opens a child form
 * placed over its panel. The selection-set XML is read from SelSet.xml at load into XmlInfo's
 * in-memory store, keyed by project path and title. The set's handlers edit it there, and it is
 * written back to the file and removed from memory on closing. The three-argument constructor must
 * be used, because Load and the handlers dereference the command data it stores.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;


using Point = System.Drawing.Point;
#endregion // Namespaces

namespace WelviVio.HVAC
{
    public partial class FrmCount : System.Windows.Forms.Form
    {
        string proTitle = "";               //工程名称
        string proPath = "";                //工程路径
        /// <summary>
        /// Holds the assembly's full file path until BindFileName strips two levels from it.
        /// </summary>
        string sPath = Assembly.GetExecutingAssembly().Location;
        string sFileName = "";

        /// <summary>
        /// Stays null under the parameterless constructor; most handlers dereference it.
        /// </summary>
        ExternalCommandData cmdDataForm = null;
        string msgForm;
        ElementSet elementsForm = new ElementSet();
        /// <summary>
        /// The child forms are created up front so Move and the first Close call on each drop-down
        /// have an instance to work on.
        /// </summary>
        FrmCountSel frmCountSel = new FrmCountSel();
        FrmCountSpec frmCountSpec = new FrmCountSpec();
        FrmCountMater frmCountMater = new FrmCountMater();
        FrmCountResult frmCountResult = new FrmCountResult(); 

        public FrmCount()
        {
            InitializeComponent();
        }
        public FrmCount(ExternalCommandData cmdData, string msg, Autodesk.Revit.DB.ElementSet elements)
        {
            InitializeComponent();
            cmdDataForm = cmdData;
            msgForm = msg;
            elementsForm = elements;
            BindPro();
            BindFileName();      
        }

        #region 函数
        private void BindFileName()
        {
            // Two GetDirectoryName calls climb from the DLL to its grandparent folder, e.g.
            // C:\A\bin\x.dll gives C:\A\bin, then C:\A, so the file is C:\A\Data\SelSet.xml.
            sPath = Path.GetDirectoryName(sPath);
            sPath = Path.GetDirectoryName(sPath);
            sFileName = sPath + @"\Data\SelSet.xml";
        }


        private void BindPro()
        {
            // With no active document this returns before RegForm, and title and path stay empty
            // strings.
            if (cmdDataForm.Application.ActiveUIDocument == null) { return; }
            UIDocument uiDoc = cmdDataForm.Application.ActiveUIDocument;
            if (uiDoc.Document.Title != "")
            {
                proTitle = uiDoc.Document.Title;               
            }
            if (uiDoc.Document.PathName != "")
            {
                proPath = uiDoc.Document.PathName;
            }

            XmlInfo.RegForm(proTitle, proPath);
        }
        #endregion


        #region 移动界面
        private void FrmCount_Move(object sender, EventArgs e)
        {
            // Panel locations are in form client coordinates, so PointToScreen converts them. With
            // panel1 at (63,9) and the client origin at screen (500,300), the child form's
            // top-left goes to (563,309).
            Point p = this.PointToScreen(panel1.Location);
            frmCountSel.Top = p.Y;
            frmCountSel.Left = p.X;

            p = this.PointToScreen(panel2.Location);
            frmCountSpec.Top = p.Y;
            frmCountSpec.Left = p.X;  

            p = this.PointToScreen(panel3.Location);
            frmCountMater.Top = p.Y;
            frmCountMater.Left = p.X;       
        }
        #endregion


        #region 加载
        private void FrmCount_Load(object sender, EventArgs e)
        {
            //选择集赋值
            string strQueue = XmlInfo.GetSelSetStr(sFileName, proPath, proTitle);
            // With no stored set, only the "empty" note is shown; the material and spec lists are
            // loaded all the same.
            if (strQueue == "" || strQueue == null)
            {
                ShowFirst(false);
            }
            else
            {
                ShowFirst(true);
                // The stored string must go into XmlInfo's store before LoadFirst, because
                // LoadFirst reads it back through GetXmlDoc.
                XmlInfo.AddSelSet(proPath, proTitle, strQueue);
                LoadFirst();
            }
            // textBox1 is zero pixels wide; focus is parked on it here and after each button
            // action.
            textBox1.Focus();

            //管材初始数据加载
            List<string> materList = RevitTools.CountGetPipeMater(cmdDataForm);
            // SetCountMater must run first, since BindFirstMater parses XmlInfo.xmlCountMater.
            XmlInfo.SetCountMater(materList);
            BindFirstMater(); 

            //规格初始数据加载
            List<string> specList = RevitTools.CountGetPipeSpec(cmdDataForm);
            XmlInfo.SetCountSpec(specList);
            BindFirstSpec();
        }

        /// <summary>
        /// True shows the five selection-set controls and hides the empty-data note; false does the
        /// reverse.
        /// </summary>
        private void ShowFirst(bool b)
        {
            chkFirst.Visible = b;
            txtFirst.Visible = b;
            btnFirstShow.Visible = b;
            btnFirstLock.Visible = b;
            btnDropDown.Visible = b;
            txtInfo.Visible = !b;   
            textBox1.Focus();     
        }

        /// <summary>
        /// Shows only the first Select node. A missing Check, Name, Show or Lock attribute throws
        /// and ends up in the message box. Setting txtFirst.Text and chkFirst.Checked here fires
        /// their change handlers. Those write the values back and, when checked, run the selection.
        /// </summary>
        public void LoadFirst()
        {
            try
            {
                XmlDocument doc = GetXmlDoc();
                XmlNodeList xmlNode = doc.SelectNodes("Elements/Select");
                if (xmlNode.Count == 0)
                {
                    ShowFirst(false);
                    return;
                }
                ShowFirst(true);               
                // The name is set before the check state, so the selection run by the check
                // handler uses the loaded name. WinForms raises TextChanged and CheckedChanged
                // only when the value differs.
                txtFirst.Text = xmlNode.Item(0).Attributes["Name"].Value;
                if (xmlNode.Item(0).Attributes["Check"].Value == "true") { chkFirst.Checked = true; }
                else { chkFirst.Checked = false; }
                // The image index doubles as state: 0 means shown and 1 hidden, and
                // btnFirstShow_Click toggles on it.
                if (xmlNode.Item(0).Attributes["Show"].Value == "true") { btnFirstShow.ImageIndex = 0; }
                else { btnFirstShow.ImageIndex = 1; }
                if (xmlNode.Item(0).Attributes["Lock"].Value == "true") { btnFirstLock.ImageIndex = 2; }
                else { btnFirstLock.ImageIndex = 3; }

            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                return;
            }
        }

        /// <summary>
        /// Parses the in-memory set for the active document; LoadXml throws if the stored string is
        /// empty or not XML.
        /// </summary>
        private XmlDocument GetXmlDoc()
        {
            XmlDocument doc = new XmlDocument();
            string path = cmdDataForm.Application.ActiveUIDocument.Document.PathName;
            string title = cmdDataForm.Application.ActiveUIDocument.Document.Title;
            doc.LoadXml(XmlInfo.GetSelSet(path, title));
            return doc;
        }
        #endregion


        #region 下拉
        private void btnDropDown_Click(object sender, EventArgs e)
        {
            // The earlier instance is closed and replaced, and LoadFirst is subscribed so the
            // child form can refresh this toolbar. Setting Owner keeps the child above this form.
            frmCountSel.Close();
            frmCountSel = new FrmCountSel(cmdDataForm, msgForm, elementsForm);
            frmCountSel.classSel += new FrmCountSel.delegateSel(LoadFirst);
            frmCountSel.Owner = this;
            Point p = this.PointToScreen(panel1.Location);
            frmCountSel.Top = p.Y;
            frmCountSel.Left = p.X;
            frmCountSel.Show(); 
        }

        private void btnDropDown_Enter(object sender, EventArgs e)
        {
            // Moves focus off the drop-down button as soon as it gets it.
            textBox1.Focus();
        }
        #endregion


        #region 绘制三个panel
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            WinFormTools.SetPanelColor(panel1, e);
        }   
        #endregion


        #region 选择工程量单元，最小化本界面
        /// <summary>
        /// Records which child forms are visible and hides them and this form while
        /// CmdTools.FrmMultiSelect runs, then restores the child forms' visibility. This form is
        /// handed to FrmMultiSelect and is not shown again here.
        /// </summary>
        private void btnSelectElement_Click(object sender, EventArgs e)
        {
            bool b1 = frmCountSel.Visible;
            bool b2 = frmCountSpec.Visible;
            bool b3 = frmCountMater.Visible;

            frmCountSel.Hide();
            frmCountSpec.Hide();
            frmCountMater.Hide();

            this.Hide();
            CmdTools.FrmMultiSelect(cmdDataForm, this);

            frmCountSel.Visible = b1;
            frmCountSpec.Visible = b2;
            frmCountMater.Visible = b3;
        }
        #endregion


        #region 选择集
        /// <summary>
        /// Parses the set, changes one attribute on the first Select node and stores the serialized
        /// XML back under the active document's path and title. Only the in-memory store changes;
        /// the file is written on closing. The attribute must already exist, since the indexer does
        /// not create it.
        /// </summary>
        private void ChangeFirst(string attrName, string attrValue)
        {
            XmlDocument doc = GetXmlDoc();
            XmlNodeList xmlNode = doc.SelectNodes("Elements/Select");

            xmlNode.Item(0).Attributes[attrName].Value = attrValue;
            string path = cmdDataForm.Application.ActiveUIDocument.Document.PathName;
            string title = cmdDataForm.Application.ActiveUIDocument.Document.Title;
            XmlInfo.AddSelSet(path, title, doc.InnerXml);
        }

        private void chkFirst_CheckedChanged(object sender, EventArgs e)
        {
            // Checking records "true" and runs cmdSelect2 with the set name; unchecking only
            // records "false".
            if (chkFirst.Checked)
            {
                ChangeFirst("Check", "true");
                CmdTools.cmdSelect2(cmdDataForm, txtFirst.Text);
            }
            else
            {
                ChangeFirst("Check", "false");
            }
        }

        private void btnFirstShow_Click(object sender, EventArgs e)
        {
            // Index 0 means currently shown, so a click hides. The icon, the stored Show attribute
            // and the model are updated in that order.
            if (btnFirstShow.ImageIndex == 0)
            {
                btnFirstShow.ImageIndex = 1;
                ChangeFirst("Show", "false");
                CmdTools.cmdShow(cmdDataForm, txtFirst.Text, false);
            }
            else
            {
                btnFirstShow.ImageIndex = 0;
                ChangeFirst("Show", "true");
                CmdTools.cmdShow(cmdDataForm, txtFirst.Text, true);
            }
            textBox1.Focus();
        }

        private void btnFirstLock_Click(object sender, EventArgs e)
        {
            // Index 2 means locked; the click flips the icon, the stored Lock attribute and the
            // model state together.
            if (btnFirstLock.ImageIndex == 2)
            {
                btnFirstLock.ImageIndex = 3;
                ChangeFirst("Lock", "false");
                CmdTools.cmdLock(cmdDataForm, txtFirst.Text, false);
            }
            else
            {
                btnFirstLock.ImageIndex = 2;
                ChangeFirst("Lock", "true");
                CmdTools.cmdLock(cmdDataForm, txtFirst.Text, true);
            }
            textBox1.Focus();
        }

        private void txtFirst_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke and also when LoadFirst assigns the name.
            ChangeFirst("Name", txtFirst.Text);
        }
        #endregion


        #region 管材 规格
        private void btnDropSpec_Click(object sender, EventArgs e)
        {
            frmCountSpec.Close();
            // Same replace-and-subscribe pattern as the selection drop-down, with BindFirstSpec
            // refreshing the spec panel.
            frmCountSpec = new FrmCountSpec(cmdDataForm, msgForm, elementsForm);
            frmCountSpec.classSel += new FrmCountSpec.delegateSel(BindFirstSpec);
            frmCountSpec.Owner = this;
            Point p = this.PointToScreen(panel2.Location);
            frmCountSpec.Top = p.Y;
            frmCountSpec.Left = p.X;
            frmCountSpec.Show();
        }

        private void BindFirstSpec()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlCountSpec);
            XmlNodeList xmlNode = doc.SelectNodes("Elements/Spec");
            // Setting Checked to a new value fires chkFirstSpec_CheckedChanged, which writes the
            // same value back through XmlInfo.ChangeFirstSpec.
            if (xmlNode.Item(0).Attributes["Check"].Value == "true") { chkFirstSpec.Checked = true; }
            else { chkFirstSpec.Checked = false; }
            txtFirstSpec.Text = xmlNode.Item(0).Attributes["Name"].Value;
        }

        private void btnDropSpec_Enter(object sender, EventArgs e)
        {
            textBox1.Focus();
        }

        private void chkFirstSpec_CheckedChanged(object sender, EventArgs e)
        {
            XmlInfo.ChangeFirstSpec(chkFirstSpec.Checked);
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {
            WinFormTools.SetPanelColor(panel2, e);
        }
        #endregion


        #region 管材
        private void btnDropMater_Click(object sender, EventArgs e)
        {
            frmCountMater.Close();
            // Unlike the other two drop-downs, this child form is built with no command data.
            frmCountMater = new FrmCountMater();
            frmCountMater.classSel += new FrmCountMater.delegateSel(BindFirstMater);
            frmCountMater.Owner = this;
            Point p = this.PointToScreen(panel3.Location);
            frmCountMater.Top = p.Y;
            frmCountMater.Left = p.X;
            frmCountMater.Show();
        }

        private void BindFirstMater()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlCountMater);
            XmlNodeList xmlNode = doc.SelectNodes("Elements/Mater");
            if (xmlNode.Item(0).Attributes["Check"].Value == "true") { chkFirstMater.Checked = true; }
            else { chkFirstMater.Checked = false; }
            txtFirstMater.Text = xmlNode.Item(0).Attributes["Name"].Value;
        }

        private void btnDropMater_Enter(object sender, EventArgs e)
        {
            textBox1.Focus();
        }

        private void chkFirstMater_CheckedChanged(object sender, EventArgs e)
        {
            XmlInfo.ChangeFirstMater(chkFirstMater.Checked);
        }

        private void panel3_Paint(object sender, PaintEventArgs e)
        {
            WinFormTools.SetPanelColor(panel3, e);
        }
        #endregion


        #region 统计
        private void btnCount_Click(object sender, EventArgs e)
        {
            // The result is computed before a new FrmCountResult is built, so the new form is
            // created after the count. The previous result form is closed on every click.
            CmdTools.CountGetResult(cmdDataForm);

            frmCountResult.Close();
            frmCountResult = new FrmCountResult();            
            frmCountResult.Owner = this;
            frmCountResult.Show();
        }
        #endregion


        private void FrmCount_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The set is written to the file before DeleteSelSet, because writing reads it from
            // the in-memory store. Both calls use the path and title captured at construction.
            XmlInfo.SetSelSetStr(sFileName, proPath, proTitle, XmlInfo.GetSelSet(proPath, proTitle));          
            XmlInfo.DeleteSelSet(proPath, proTitle);           
            MessageBox.Show("数据已经保存！");         
            
        }
    }

    
}
