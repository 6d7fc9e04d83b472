/*
 * Lets the user list, add, edit and delete the named selection sets kept in the shared
 * XmlInfo.hyXmlDoc document, and writes the whole document back after each accepted change. Every
 * change follows the same path: act on the in-memory XML, then SaveAndBind saves it and refills
 * the list box from the SelSets/SelSet nodes. Editing first marks the chosen set with
 * Select='true', so the edit dialog, which takes no arguments, can find it. Closing the form
 * clears WinFormTools.frmSelectSet.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Revit.UI;

namespace WelviVio.HVAC
{
    /// <summary>
    /// Manages the named selection sets of Data\SelSets.xml (XmlInfo.hyXmlDoc): lists them, adds one
    /// (hyFrmAdd), edits the chosen one (hyFrmEdit, on the set marked Select='true'), deletes it; each
    /// change is saved to the file. Opened by cmdSelManage, one at a time (WinFormTools.frmSelectSet).
    /// </summary>
    public class hyFrmManage : Form
    {
        ExternalCommandData cmdDataForm;

        private ListBox listSelSet = new ListBox();
        private Button btnAdd = new Button();
        private Button btnEdit = new Button();
        private Button btnDelete = new Button();

        public hyFrmManage(ExternalCommandData revit)
        {
            cmdDataForm = revit;
            this.Text = "选择集管理";
            this.ClientSize = new System.Drawing.Size(260, 240);
            listSelSet.SetBounds(6, 6, 170, 228);
            btnAdd.SetBounds(182, 6, 72, 26);
            btnEdit.SetBounds(182, 38, 72, 26);
            btnDelete.SetBounds(182, 70, 72, 26);
            btnAdd.Text = "新建";
            btnEdit.Text = "编辑";
            btnDelete.Text = "删除";
            btnAdd.Click += new EventHandler(btnAdd_Click);
            btnEdit.Click += new EventHandler(btnEdit_Click);
            btnDelete.Click += new EventHandler(btnDelete_Click);
            this.Controls.AddRange(new Control[] { listSelSet, btnAdd, btnEdit, btnDelete });
            this.FormClosed += new FormClosedEventHandler(hyFrmManage_FormClosed);

            // The document is static and shared, so it is loaded from file only while it is still
            // empty; a document that already holds XML is reused as it is.
            if (XmlInfo.hyXmlDoc.InnerXml == "")
            {
                XmlInfo.hyLoadXml();
            }
            BindList();
        }

        private void BindList()
        {
            listSelSet.Items.Clear();
            foreach (XmlNode node in XmlInfo.hyXmlDoc.SelectNodes("SelSets/SelSet"))
            {
                // Each SelSet node is expected to carry a Text attribute; its value is the name
                // shown here and the key that MarkSelect and DeleteSet match on.
                listSelSet.Items.Add(node.Attributes["Text"].Value);
            }
            listSelSet.SelectedItem = XmlInfo.currItem;
        }

        private void SaveAndBind()
        {
            XmlInfo.hySaveXml();
            BindList();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            using (hyFrmAdd frm = new hyFrmAdd())
            {
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    SaveAndBind();
                }
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (listSelSet.SelectedItem == null)
            {
                return;
            }
            // The marks change in memory before the dialog opens; if the dialog is cancelled they
            // are not saved now, but they go to the file with the next save.
            MarkSelect(listSelSet.SelectedItem.ToString());
            using (hyFrmEdit frm = new hyFrmEdit())
            {
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    SaveAndBind();
                }
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (listSelSet.SelectedItem == null)
            {
                return;
            }
            // Deletion happens at once, with no confirmation, and is saved immediately.
            DeleteSet(listSelSet.SelectedItem.ToString());
            SaveAndBind();
        }

        /// <summary>
        /// Marks the set named <paramref name="text"/> as the one hyFrmEdit edits (Select='true'), and
        /// every other set Select='false'.
        /// </summary>
        public static void MarkSelect(string text)
        {
            foreach (XmlNode node in XmlInfo.hyXmlDoc.SelectNodes("SelSets/SelSet"))
            {
                ((XmlElement)node).SetAttribute("Select", node.Attributes["Text"].Value == text ? "true" : "false");
            }
        }

        public static void DeleteSet(string text)
        {
            // SelectSingleNode returns only the first match, so with duplicate names one set is
            // removed per call; a name that is not found leaves the document unchanged.
            XmlNode node = XmlInfo.hyXmlDoc.SelectSingleNode("SelSets/SelSet[@Text='" + text + "']");
            if (node != null)
            {
                node.ParentNode.RemoveChild(node);
            }
        }

        private void hyFrmManage_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clearing the shared reference records that no manager is open any more.
            WinFormTools.frmSelectSet = null;
        }
    }
}
