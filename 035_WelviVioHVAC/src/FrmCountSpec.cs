using System;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.HVAC
{
    /// <summary>
    /// Drop-down list of the pipe sizes that the count takes (XmlInfo.xmlCountSpec): ticking a
    /// size writes its Check; a change of the first size tells the parent (FrmCount's first row).
    /// </summary>
    public class FrmCountSpec : Form
    {
        ExternalCommandData cmdDataForm;
        string msgForm;
        ElementSet elementsForm = new ElementSet();

        public delegate void delegateSel();
        public delegateSel classSel;

        private CheckedListBox listSpec = new CheckedListBox();

        public FrmCountSpec()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            listSpec.Dock = DockStyle.Fill;
            listSpec.CheckOnClick = true;
            listSpec.ItemCheck += new ItemCheckEventHandler(listSpec_ItemCheck);
            this.Controls.Add(listSpec);
            this.Load += new EventHandler(FrmCountSpec_Load);
        }

        public FrmCountSpec(ExternalCommandData cmdData, string msg, ElementSet elements) : this()
        {
            cmdDataForm = cmdData;
            msgForm = msg;
            elementsForm = elements;
        }

        private void FrmCountSpec_Load(object sender, EventArgs e)
        {
            BindData();
        }

        public void BindData()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlCountSpec);
            listSpec.Items.Clear();
            foreach (XmlNode node in doc.SelectNodes("Elements/Spec"))
            {
                listSpec.Items.Add(node.Attributes["Name"].Value, node.Attributes["Check"].Value == "true");
            }
        }

        private void listSpec_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ChangeSpec(e.Index, e.NewValue == CheckState.Checked);
        }

        /// <summary>
        /// Writes the Check of the size in row <paramref name="row"/>; row 0 also updates the parent.
        /// </summary>
        public void ChangeSpec(int row, bool b)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlCountSpec);
            doc.SelectNodes("Elements/Spec").Item(row).Attributes["Check"].Value = b ? "true" : "false";
            XmlInfo.xmlCountSpec = doc.InnerXml;
            if (row == 0 && classSel != null)
            {
                classSel.Invoke();
            }
        }
    }
}
