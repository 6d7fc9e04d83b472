/*
 * Reads and edits an XML term library whose root element is named by RootName. Under the root sit
 * nested 目录 (directory) elements and 词条 (entry) elements, each with a name attribute; entries also
 * carry text content. An instance reloads the file on every fill and copies either the directory
 * hierarchy into a TreeView or the 最近使用的词 entries into a ComboBox. The static methods change
 * XmlNode objects inside an already loaded document, such as those FillTree stores in each tree
 * node's Tag. They then save the whole owner document to the given path and turn any exception
 * into false.
 */
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;

namespace CydaRio.DictModule
{
    /// <summary>
    /// 本类用于处理专业名词库操作
    /// </summary>
    public class DictOperation
    {
        /// <summary>
        /// Each fill method reloads from this path, so edits saved to the same path appear on the
        /// next fill.
        /// </summary>
        private string fileName;//专业名词库文件名
        private const string RootName = "鸿业词库";

        public DictOperation(string strFileName)
        {
            this.fileName = strFileName;
        }

        /// <summary>
        /// Only direct 词条 children are scanned, not nested directories, so the result is the set of
        /// names that must stay unique within one directory; each match needs a name attribute.
        /// </summary>
        public static List<string> GetAllEntry(XmlNode xn)
        {
            List<string> list = new List<string>();
            foreach (XmlNode node in xn.ChildNodes)
            {
                if (node.Name == "词条")
                {
                    list.Add(node.Attributes["name"].Value);
                }
            }
            return list;
        }

        /// <summary>
        /// Same scan as GetAllEntry but for direct 目录 children, used to check for duplicate names
        /// among sibling directories.
        /// </summary>
        public static List<string> GetAllDirectory(XmlNode xn)
        {
            List<string> list = new List<string>();
            foreach (XmlNode node in xn.ChildNodes)
            {
                if (node.Name == "目录")
                {
                    list.Add(node.Attributes["name"].Value);
                }
            }
            return list;
        }

        public void FillTree(TreeView tree)
        {
            tree.Nodes.Clear();

            XmlDocument xdoc = new XmlDocument();
            // With no resolver, external DTDs or entities referenced by the file are not fetched
            // during Load.
            xdoc.XmlResolver = null;
            xdoc.Load(this.fileName);

            XmlNode xn = xdoc.SelectSingleNode(RootName);
            TreeNode tn = new TreeNode(xn.Attributes["name"].Value);
            tn.Text = xn.Attributes["name"].Value;
            // The Tag keeps the XmlNode so it can be passed straight to the static edit methods.
            tn.Tag = xn;

            SetChildNode(tn, xn);//建立子树
            tree.Nodes.Add(tn);

            tree.ExpandAll();
            tree.SelectedNode = tree.Nodes[0];
        }

        public void FillCbx(ComboBox cbx)
        {
            cbx.Items.Clear();

            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.Load(this.fileName);

            XmlNode xn = xdoc.SelectSingleNode(RootName);
            foreach (XmlNode node in xn)
            {
                //找到最近使用的词节点
                if (node.Attributes["name"].Value == "最近使用的词")
                {
                    foreach (XmlNode subNode in node.ChildNodes)
                    {
                        if (subNode.Name == "词条")
                        {
                            // Inserting at index 0 reverses document order: children A, B, C are
                            // listed as C, B, A, so the most recently appended entry comes first.
                            cbx.Items.Insert(0, subNode.Attributes["name"].Value);
                        }
                    }
                }
            }
        }

        #region 添加修改删除操作
        /// <summary>
        /// 添加新增词条
        /// </summary>
        public static bool AddStringEntry(XmlNode xn, StringEntry se, string dictFileName)
        {
            try
            {
                // List.Contains on strings compares exactly, so names differing only in case both
                // pass.
                if (GetAllEntry(xn).Contains(se.Name))
                {
                    return false;
                }
                XmlElement xe1 = xn.OwnerDocument.CreateElement("词条");
                xe1.SetAttribute("name", se.Name);
                xe1.InnerText = se.Text;
                xn.AppendChild(xe1);
                // The whole document is saved, so any other pending change to it is written as
                // well.
                xn.OwnerDocument.Save(dictFileName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool AddSubDirectory(XmlNode xn, string name, string dictFileName)
        {
            try
            {
                if (GetAllDirectory(xn).Contains(name))
                {
                    return false;
                }
                XmlElement xe1 = xn.OwnerDocument.CreateElement("目录");
                xe1.SetAttribute("name", name);
                xn.AppendChild(xe1);
                xn.OwnerDocument.Save(dictFileName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// RemoveChild takes the whole subtree, so deleting a directory also drops every entry
        /// beneath it.
        /// </summary>
        public static bool RemoveDirectory(XmlNode parentNode, XmlNode childNode, string dictFileName)
        {
            try
            {
                parentNode.RemoveChild(childNode);
                parentNode.OwnerDocument.Save(dictFileName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool RemoveStringEntry(XmlNode parentNode, XmlNode childNode, string dictFileName)
        {
            try
            {
                parentNode.RemoveChild(childNode);
                parentNode.OwnerDocument.Save(dictFileName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 最近使用的词用
        /// </summary>
        public static bool RemoveFirstStringEntry(XmlNode parentNode, string dictFileName)
        {
            try
            {
                parentNode.RemoveChild(parentNode.FirstChild);
                parentNode.OwnerDocument.Save(dictFileName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool EditDirectory(XmlNode node, string name, string dictFileName)
        {
            try
            {
                // Keeping the current name always passes; a new name fails if a sibling directory
                // already uses it.
                if (name != node.Attributes["name"].Value && GetAllDirectory(node.ParentNode).Contains(name))
                {
                    return false;
                }
                node.Attributes["name"].Value = name;
                node.OwnerDocument.Save(dictFileName);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 词库编辑用
        /// 可选重复判断
        /// </summary>
        public static bool EditStringEntry(XmlNode node, string name, string interText, string dictFileName, bool duplicateName)
        {
            try
            {
                // This check includes the node itself, so with duplicateName set, saving under the
                // unchanged name returns false.
                if (duplicateName && GetAllEntry(node.ParentNode).Contains(name))
                {
                    return false;
                }
                node.Attributes["name"].Value = name;
                node.InnerText = interText;
                node.OwnerDocument.Save(dictFileName);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion


        #region 私有方法
        /// <summary>
        /// Recurses depth first through 目录 children only, so entries never become tree nodes.
        /// </summary>
        private void SetChildNode(TreeNode tn, XmlNode xn)
        {
            foreach (XmlNode node in xn.ChildNodes)
            {
                if (node.Name == "目录")
                {
                    TreeNode tnchild = new TreeNode(node.Attributes["name"].Value);
                    tnchild.Text = node.Attributes["name"].Value;
                    tnchild.Tag = node;
                    SetChildNode(tnchild, node);
                    tn.Nodes.Add(tnchild);
                }
            }
        }

        #endregion

    }
}
