using System;
using System.Windows.Forms;
using System.Xml;

namespace WelviVio.HVAC
{
    /// <summary>
    /// Drop-down list of the pipe materials that the count takes (XmlInfo.xmlCountMater): ticking a
    /// material writes its Check; a change of the first material tells the parent (FrmCount's first row).
    /// </summary>
    public class FrmCountMater : Form
    {
        public delegate void delegateSel();
        public delegateSel classSel;

        private CheckedListBox listMater = new CheckedListBox();

        public FrmCountMater()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            listMater.Dock = DockStyle.Fill;
            listMater.CheckOnClick = true;
            listMater.ItemCheck += new ItemCheckEventHandler(listMater_ItemCheck);
            this.Controls.Add(listMater);
            this.Load += new EventHandler(FrmCountMater_Load);
        }

        private void FrmCountMater_Load(object sender, EventArgs e)
        {
            BindData();
        }

        public void BindData()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlCountMater);
            listMater.Items.Clear();
            foreach (XmlNode node in doc.SelectNodes("Elements/Mater"))
            {
                listMater.Items.Add(node.Attributes["Name"].Value, node.Attributes["Check"].Value == "true");
            }
        }

        private void listMater_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            ChangeMater(e.Index, e.NewValue == CheckState.Checked);
        }

        /// <summary>
        /// Writes the Check of the material in row <paramref name="row"/>; row 0 also updates the parent.
        /// </summary>
        public void ChangeMater(int row, bool b)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(XmlInfo.xmlCountMater);
            doc.SelectNodes("Elements/Mater").Item(row).Attributes["Check"].Value = b ? "true" : "false";
            XmlInfo.xmlCountMater = doc.InnerXml;
            if (row == 0 && classSel != null)
            {
                classSel.Invoke();
            }
        }
    }
}
