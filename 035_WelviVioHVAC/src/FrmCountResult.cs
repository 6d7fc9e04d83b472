/*
 * Rebuilds a TreeView from the XML string XmlInfo.xmlCountResult each time the form loads. Each
 * Elements/Select becomes a top node titled by its Name. Under it, each Mater gets a node, and
 * under that each Spec gets one. The whole tree is then expanded. BindData clears the tree first,
 * so calling it again after the string changes replaces the nodes rather than duplicating them.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace WelviVio.HVAC
{
    /// <summary>
    /// Shows the count that CmdTools.CountGetResult left in XmlInfo.xmlCountResult: per set, each
    /// material with its pipe count and length, and under it each size.
    /// </summary>
    public class FrmCountResult : Form
    {
        private TreeView treeResult = new TreeView();

        public FrmCountResult()
        {
            this.Text = "统计结果";
            this.ShowInTaskbar = false;
            treeResult.Dock = DockStyle.Fill;
            this.Controls.Add(treeResult);
            this.Load += new EventHandler(FrmCountResult_Load);
        }

        private void FrmCountResult_Load(object sender, EventArgs e)
        {
            BindData();
        }

        public void BindData()
        {
            XmlDocument doc = new XmlDocument();
            // Throws XmlException if the string is not well-formed XML.
            doc.LoadXml(XmlInfo.xmlCountResult);
            treeResult.Nodes.Clear();
            foreach (XmlNode sel in doc.SelectNodes("Elements/Select"))
            {
                TreeNode selNode = treeResult.Nodes.Add(sel.Attributes["Name"].Value);
                foreach (XmlNode mater in sel.SelectNodes("Mater"))
                {
                    TreeNode materNode = selNode.Nodes.Add(ResultText(mater));
                    foreach (XmlNode spec in mater.SelectNodes("Spec"))
                    {
                        materNode.Nodes.Add(ResultText(spec));
                    }
                }
            }
            // Expands every level so all sizes are visible without clicking.
            treeResult.ExpandAll();
        }

        /// <summary>For example "铜  2根  4.7m".</summary>
        private static string ResultText(XmlNode node)
        {
            // Joins Name, then Num followed by 根, then Length followed by m, with two spaces
            // between parts; values are shown exactly as stored. A node missing any of the three
            // attributes throws NullReferenceException.
            return node.Attributes["Name"].Value + "  " + node.Attributes["Num"].Value + "根  " + node.Attributes["Length"].Value + "m";
        }
    }
}
