/*
 * Lets the user browse, add, rename and delete legend groups kept in a legend data file, preview
 * one orientation of the selected group, scale it, and pick it for the caller to set or draw. On
 * load, the groups are read from the file, grouped by kind into a two-level tree, and the last
 * selection, rotation and scale are restored from a temp file; closing writes those three values
 * back. A selection or rotation change resets the scale slider and refreshes the form, and the
 * preview takes its geometry from the selected group's link through a custom window message. Edits
 * to the list update the tree and the data file together. The caller reads theResultType and the
 * selected group, legend and scale after the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Autodesk.Revit.UI;

using SystemDiagram.SystemDiagramLegend.DataDefine;

using SystemDiagram.Utils;

namespace SystemDiagram.SystemDiagramLegend
{
    public partial class LegendManageForm : Form
    {
        /// <summary>
        /// Tells the caller which action closed the form; the two buttons set RT_OnSelect and
        /// RT_OnDrawing.
        /// </summary>
        public enum ResultType
        {
            RT_OnOk,
            RT_OnSelect,
            RT_OnDrawing
        }

        /// <summary>
        /// Every group read from the legend data file, kept in step with the tree leaves by name
        /// lookup on each add, rename and delete.
        /// </summary>
        private List<LegendGroup> m_LegendGroupList = new List<LegendGroup>();

        /// <summary>
        /// The slider step now applied to the selected legend; both 0 and 1 mean unscaled in the
        /// scroll math, so starting at 1 and resetting to 1 are equivalent to the slider's 0.
        /// </summary>
        private int m_LegendScale = 1;

        private ExternalCommandData m_Revit = null;

        private Previewer m_LegendPreviewer = null;

        /// <summary>
        /// Not set until a button assigns it, so it keeps the enum default RT_OnOk when the form is
        /// closed any other way.
        /// </summary>
        private ResultType m_ResultType;

        /// <summary>
        /// Filled by CurrentSelected and kept from the last successful call when a later call
        /// fails.
        /// </summary>
        private LegendGroup m_CurrentSelectedLegendGroup = null;

        /// <summary>
        /// The one link of the current group that matches the rotation radio, chosen in
        /// CurrentSelected.
        /// </summary>
        private Legend m_CurrentSelectedLegend = null;

        public LegendManageForm(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
            InitializeComponent();
        }

        #region properties

        public ResultType theResultType
        {
            get { return m_ResultType; }
        }

        public LegendGroup CurrentSelectedLegendGroup
        {
            get { return m_CurrentSelectedLegendGroup; }
        }


        public Legend CurrentSelectedLegend
        {
            get { return m_CurrentSelectedLegend; }
        }


        /// <summary>
        /// Converts the text box on each read; tbScale_Validating only accepts positive numbers
        /// when focus leaves the box.
        /// </summary>
        public double DrawLegendScale
        {
            get { return Convert.ToDouble(tbScale.Text); }
        }

        #endregion

        #region Interface operation

        /// <summary>
        /// Returns the selected node's text whether it is a legend or a category node, or an empty
        /// string when nothing is selected.
        /// </summary>
        public string SelectedLegendNodeName()
        {
            if (treeViewLegend.SelectedNode != null)
            {
                return treeViewLegend.SelectedNode.Text;
            }
            return "";
        }

        /// <summary>
        /// Searches each root in turn, depth-first, and selects the first node whose text equals
        /// the name, so a category node with that text can match too.
        /// </summary>
        public void SetSelectLegend(string legendName)
        {
            if (legendName.CompareTo("") == 0)
            {
                return;
            }

            TreeNode node = null;
            foreach (TreeNode n in treeViewLegend.Nodes)
            {
                node = FindNodeByName(n, legendName);
                if (node != null)
                {
                    break;
                }
            }

            if (node != null)
            {
                treeViewLegend.SelectedNode = node;
                // Applies the manual highlight so the restored selection stays visible while the
                // tree is not focused.
                SetSelectedState();
            }
        }

        /// <summary>
        /// Pre-order search: the node itself is tested before its children, and the first match
        /// found in the subtree is returned.
        /// </summary>
        private TreeNode FindNodeByName(TreeNode currentNode, string legendName)
        {
            if (currentNode.Text.CompareTo(legendName) == 0)
            {
                return currentNode;
            }
            foreach (TreeNode n in currentNode.Nodes)
            {
                TreeNode node = FindNodeByName(n, legendName);
                if (node != null)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Maps the rotation radios to an index from 0 to 3; when none of the first three is
        /// checked the result is 3, even if rb270 is not checked either.
        /// </summary>
        public int GetLegendDirection()
        {
            if (rb0.Checked)
            {
                return 0;
            }
            else if (rb90.Checked)
            {
                return 1;
            }
            else if (rb180.Checked)
            {
                return 2;
            }
            return 3;
        }

        /// <summary>
        /// Inverse of GetLegendDirection; any value outside 0 to 3 leaves the radios as they are.
        /// </summary>
        public void SetLegendDirection(int direction)
        {
            switch (direction)
            {
                case 0:
                    rb0.Checked = true;
                    break;
                case 1:
                    rb90.Checked = true;
                    break;
                case 2:
                    rb180.Checked = true;
                    break;
                case 3:
                    rb270.Checked = true;
                    break;
            }
        }

        #endregion

        #region form method

        /// <summary>
        /// The order matters: the tree is built from the list read first, and the saved selection
        /// can only be found once the tree exists.
        /// </summary>
        private void LegendMappingForm_Load(object sender, EventArgs e)
        {
            ReadLegendData();
            InitializeLegendList();
            LoadCompornentData();
        }

        /// <summary>
        /// Runs on every close path, so the temp file always holds the state at the last close.
        /// </summary>
        private void LegendMappingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveCompornentData();
        }

        /// <summary>
        /// The temp file holds three lines in order: selected node name, direction index, scale
        /// text; with no file, the defaults are 0° and scale 1.
        /// </summary>
        private void LoadCompornentData()
        {
            string tempFileDataPath = Path.GetTempPath() + "LegendManageForm.dat";
            if (!File.Exists(tempFileDataPath))
            {
                rb0.Checked = true;
                tbScale.Text = "1";
                return;
            }

            var fs = new FileStream(tempFileDataPath, FileMode.Open);
            var sr = new StreamReader(fs);
            sr.BaseStream.Seek(0, SeekOrigin.Begin);
            //加载treeViewLegend选择的值
            string legendName = sr.ReadLine();
            SetSelectLegend(legendName);
            //加载图例旋转按钮的值
            int direction = Convert.ToInt32(sr.ReadLine());
            // Checking a radio raises its CheckedChanged handler, which refreshes the preview and
            // resets the slider.
            SetLegendDirection(direction);
            //加载缩放文本框的值
            tbScale.Text = sr.ReadLine();
            sr.Close();
            fs.Close();
        }

        /// <summary>
        /// Writes the same three lines LoadCompornentData reads, overwriting any earlier file.
        /// </summary>
        private void SaveCompornentData()
        {
            string tempFileDataPath = Path.GetTempPath() + "LegendManageForm.dat";
            var fs = new FileStream(tempFileDataPath, FileMode.Create);
            var sw = new StreamWriter(fs);
            //保存treeViewLegend选择的值
            sw.WriteLine(SelectedLegendNodeName());
            //保存图例旋转按钮的值
            sw.WriteLine(GetLegendDirection());
            //保存缩放文本框的值
            sw.WriteLine(tbScale.Text);
            sw.Flush();
            sw.Close();
            fs.Close();
        }

        /// <summary>
        /// Replaces the whole list with the file's contents; the tree is not touched here and must
        /// be rebuilt by InitializeLegendList.
        /// </summary>
        private void ReadLegendData()
        {
            m_LegendGroupList.Clear();
            string legendFilePath = LegendInfoFilePathKit.LegendDataFilePath();
            m_LegendGroupList = XMLKit.ReadLegendXMLFile(legendFilePath);
        }

        /// <summary>
        /// Creates the previewer over the panel's bounds, then buckets groups by kind in order of
        /// first appearance and builds one root per kind with a leaf per group.
        /// </summary>
        private void InitializeLegendList()
        {
            m_LegendPreviewer = new Previewer(this, pnlLegend.Left, pnlLegend.Top, pnlLegend.Width, pnlLegend.Height, 1);
            // Mouse wheel events on the form are forwarded to the previewer.
            MouseWheel += m_LegendPreviewer.MouseWheel;

            //按图例分类保存
            //将图例按种类分组
            List<List<LegendGroup>> legendGroupListList = new List<List<LegendGroup>>();
            // For kinds [Water, Drain, Water] this yields [[g1, g3], [g2]]: each group joins the
            // first bucket whose first member has the same kind, otherwise starts a new one.
            foreach (LegendGroup lg in m_LegendGroupList)
            {
                bool breakFlag = false;
                for (int i = 0; i < legendGroupListList.Count; i++)
                {
                    List<LegendGroup> curList = legendGroupListList[i];
                    if (curList.Count == 0)
                    {
                        continue;
                    }
                    if (curList[0].TheLegendKind == lg.TheLegendKind)
                    {
                        legendGroupListList[i].Add(lg);
                        breakFlag = true;
                        break;
                    }
                }
                if (!breakFlag)
                {
                    var lgrp = new List<LegendGroup>();
                    lgrp.Add(lg);
                    legendGroupListList.Add(lgrp);
                }
            }

            //根据分组初始化treeView节点       
            treeViewLegend.Nodes.Clear();
            // Tags number nodes depth-first across the whole tree: with two groups under the first
            // kind, the root gets 0, its leaves 1 and 2, and the next root 3.
            int tagIndex = 0;
            foreach (List<LegendGroup> lgl in legendGroupListList)
            {
                var tmpLegendGroup = lgl[0];
                string nodeText = GetLegendKindName(tmpLegendGroup);
                var treeNode = new TreeNode(nodeText);
                treeViewLegend.Nodes.Add(treeNode);
                treeNode.Tag = tagIndex;
                tagIndex++;

                foreach (LegendGroup legg in lgl)
                {
                    var tn = new TreeNode(legg.TheName);
                    treeNode.Nodes.Add(tn);
                    tn.Tag = tagIndex;
                    tagIndex++;
                }
            }
        }

        /// <summary>
        /// 根据图例组获取LegendKind名称（树形菜单的图例分类名称）
        /// </summary>
        /// <param name="legendGroup"></param>
        /// <returns></returns>
        private string GetLegendKindName(LegendGroup legendGroup)
        {
            // A kind with no case here yields an empty string as the node text.
            string retName = "";
            switch (legendGroup.TheLegendKind)
            {
                case LegendKind.LK_Water: retName = "给水"; break;
                case LegendKind.LK_ColdWater: retName = "冷水"; break;
                case LegendKind.LK_HotWater: retName = "热水"; break;
                case LegendKind.LK_Drain: retName = "排水"; break;
                case LegendKind.LK_Valves: retName = "阀件"; break;
                case LegendKind.LK_ApplianceText: retName = "器具文字"; break;
                case LegendKind.LK_ArchSymbols: retName = "建筑符号"; break;
                case LegendKind.LK_SanitaryWare: retName = "卫生器具"; break;
                case LegendKind.LK_Hydrant: retName = "消火栓"; break;
                case LegendKind.LK_SprinklerHead: retName = "喷头"; break;
            }
            return retName;
        }

        /// <summary>
        /// Reverse of GetLegendKindName; a name it does not know falls back to LK_Water.
        /// </summary>
        private LegendKind GetLegendKindByName(string legendKindName)
        {
            LegendKind retLegendKind = LegendKind.LK_Water;
            switch (legendKindName)
            {
                case "给水": retLegendKind = LegendKind.LK_Water; break;
                case "冷水": retLegendKind = LegendKind.LK_ColdWater; break;
                case "热水": retLegendKind = LegendKind.LK_HotWater; break;
                case "排水": retLegendKind = LegendKind.LK_Drain; break;
                case "阀件": retLegendKind = LegendKind.LK_Valves; break;
                case "器具文字": retLegendKind = LegendKind.LK_ApplianceText; break;
                case "建筑符号": retLegendKind = LegendKind.LK_ArchSymbols; break;
                case "卫生器具": retLegendKind = LegendKind.LK_SanitaryWare; break;
                case "消火栓": retLegendKind = LegendKind.LK_Hydrant; break;
                case "喷头": retLegendKind = LegendKind.LK_SprinklerHead; break;
            }
            return retLegendKind;
        }

        #endregion

        #region manage method

        private void treeViewLegend_AfterSelect(object sender, TreeViewEventArgs e)
        {
            UpdatePreviewer();
        }

        private void rb0_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreviewer();
        }

        private void rb90_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreviewer();
        }

        private void rb180_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreviewer();
        }

        private void rb270_CheckedChanged(object sender, EventArgs e)
        {
            UpdatePreviewer();
        }

        /// <summary>
        /// Resetting the slider to 0 and the applied scale to 1 means the next scroll starts from
        /// the legend's current size; setting Value in code does not raise the Scroll event.
        /// </summary>
        private void UpdatePreviewer()
        {
            if (m_LegendPreviewer != null)
            {
                m_LegendPreviewer.Update();
            }

            trackBarLegend.Value = 0;
            m_LegendScale = 1;
            Refresh();
        }

        /// <summary>
        /// Handles one custom message id here and passes every other message to the base handler.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            const int imgPreview = 0x0465;

            switch (m.Msg)
            {
                case imgPreview:
                    // Only a WParam of 1 changes the preview; the same message with any other
                    // WParam is consumed with no action.
                    if (m.WParam.ToInt32() == 1)
                    {
                        var Curves = new List<CurveInfo>();
                        var TextNotes = new List<TextNoteInfo>();
                        var FillRegions = new List<FillRegion>();

                        int idx = FindSelectedLegendIndex();
                        // With no legend leaf selected, or no group of that name, the preview gets
                        // empty lists and draws nothing.
                        if (idx == -1)
                        {
                            m_LegendPreviewer.Curves = Curves;
                            m_LegendPreviewer.TextNotes = TextNotes;
                            m_LegendPreviewer.FillRegions = FillRegions;
                            break;
                        }
                        var curLegendGroup = m_LegendGroupList[idx];

                        // Rotation picks the link: 0° uses RightLink, 90° TopLink, 180° LeftLink,
                        // otherwise BottomLink, the same mapping CurrentSelected uses.
                        if (rb0.Checked)
                        {
                            Curves = curLegendGroup.RightLink.CurveInfoList;
                            TextNotes = curLegendGroup.RightLink.TextNoteInfoList;
                            FillRegions = curLegendGroup.RightLink.FillRegionList;
                        }
                        else if (rb90.Checked)
                        {
                            Curves = curLegendGroup.TopLink.CurveInfoList;
                            TextNotes = curLegendGroup.TopLink.TextNoteInfoList;
                            FillRegions = curLegendGroup.TopLink.FillRegionList;
                        }
                        else if (rb180.Checked)
                        {
                            Curves = curLegendGroup.LeftLink.CurveInfoList;
                            TextNotes = curLegendGroup.LeftLink.TextNoteInfoList;
                            FillRegions = curLegendGroup.LeftLink.FillRegionList;
                        }
                        else
                        {
                            Curves = curLegendGroup.BottomLink.CurveInfoList;
                            TextNotes = curLegendGroup.BottomLink.TextNoteInfoList;
                            FillRegions = curLegendGroup.BottomLink.FillRegionList;
                        }
                        m_LegendPreviewer.Curves = Curves;
                        m_LegendPreviewer.TextNotes = TextNotes;
                        m_LegendPreviewer.FillRegions = FillRegions;
                        m_LegendPreviewer.DrawReferenceBox = true;
                    }
                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }

        /// <summary>
        /// A node counts as a legend only when it has no children; category nodes have at least one
        /// child, since an emptied category is removed on delete.
        /// </summary>
        private bool SelectedLegendNode()
        {
            var node = treeViewLegend.SelectedNode;
            if (node == null)
                return false;
            if (node.FirstNode != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Matches the selected leaf's text against group names and returns the first match, or -1.
        /// </summary>
        private int FindSelectedLegendIndex()
        {
            if (!SelectedLegendNode())
            {
                return -1;
            }
            string nodeText = treeViewLegend.SelectedNode.Text;
            return m_LegendGroupList.FindIndex(s => s.TheName.CompareTo(nodeText) == 0);
        }

        private TreeNode FindTreeViewLegendNodeByName(string legendName)
        {
            // Find matches the node's Name key with subnodes searched, not its Text.
            TreeNode[] nodes = treeViewLegend.Nodes.Find(legendName, true);
            if (nodes.Length > 0)
            {
                return nodes[0];
            }
            return null;
        }

        /// <summary>
        /// The node gets the given tag and each direct child gets the next value, so all siblings
        /// below a node share one tag and each level down adds one.
        /// </summary>
        private void SortLegendTreeTag(TreeNode node, int tag)
        {
            node.Tag = tag++;
            foreach (TreeNode n in node.Nodes)
            {
                SortLegendTreeTag(n, tag);
            }
        }

        /// <summary>
        /// Succeeds only for a selected leaf whose text names a group; on success it stores that
        /// group and the link chosen by the rotation radios, on failure it leaves a message for the
        /// caller to show.
        /// </summary>
        private bool CurrentSelected(ref string message)
        {
            if (treeViewLegend.SelectedNode == null)
            {
                message = "当前没有选中图例类型.";
                return false;
            }

            TreeNode selectedNode = null;
            if (treeViewLegend.SelectedNode.GetNodeCount(false) > 0)
            {
                message = "当前没有选中图例.";
                return false;
            }
            selectedNode = treeViewLegend.SelectedNode;


            string legendGroupName = selectedNode.Text;
            int index = m_LegendGroupList.FindIndex(s => s.TheName.CompareTo(legendGroupName) == 0);
            if (index == -1)
            {
                message = "当前没有选中图例.";
                return false;
            }

            m_CurrentSelectedLegendGroup = m_LegendGroupList[index];
            if (rb0.Checked)
            {
                m_CurrentSelectedLegend = m_CurrentSelectedLegendGroup.RightLink;
            }
            else if (rb90.Checked)
            {
                m_CurrentSelectedLegend = m_CurrentSelectedLegendGroup.TopLink;
            }
            else if (rb180.Checked)
            {
                m_CurrentSelectedLegend = m_CurrentSelectedLegendGroup.LeftLink;
            }
            else if (rb270.Checked)
            {
                m_CurrentSelectedLegend = m_CurrentSelectedLegendGroup.BottomLink;
            }
            return true;
        }

        /// <summary>
        /// Records the select action and closes; the caller reads the stored group and legend.
        /// </summary>
        private void btnSetLegendGraph_Click(object sender, EventArgs e)
        {
            string errorMessage = "";
            if (!CurrentSelected(ref errorMessage))
            {
                MessageBox.Show(errorMessage);
                return;
            }

            m_ResultType = ResultType.RT_OnSelect;
            Close();
        }

        /// <summary>
        /// Same validation as btnSetLegendGraph, but records the draw action; DrawLegendScale
        /// supplies the scale for drawing.
        /// </summary>
        private void btnDrawing_Click(object sender, EventArgs e)
        {
            string errorMessage = "";
            if (!CurrentSelected(ref errorMessage))
            {
                MessageBox.Show(errorMessage);
                return;
            }

            m_ResultType = ResultType.RT_OnDrawing;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void treeViewLegend_Leave(object sender, EventArgs e)
        {
            SetSelectedState();
        }

        /// <summary>
        /// Gives the selected node fixed highlight colours that remain when the tree loses focus.
        /// </summary>
        private void SetSelectedState()
        {
            if (treeViewLegend.SelectedNode != null)
            {
                treeViewLegend.SelectedNode.BackColor = Color.FromArgb(0x3399FF);
                treeViewLegend.SelectedNode.ForeColor = Color.White;
            }
        }

        /// <summary>
        /// Clears the highlight from the node that is about to lose the selection, before the new
        /// one is chosen.
        /// </summary>
        private void treeViewLegend_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (treeViewLegend.SelectedNode != null)
            {
                treeViewLegend.SelectedNode.BackColor = Color.Empty;
                treeViewLegend.SelectedNode.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Scaling is relative: the factor first undoes the previous step, then applies the new
        /// one, so the legend is transformed once per change.
        /// </summary>
        private void trackBarLegend_Scroll(object sender, EventArgs e)
        {
            string errorMessage = "";
            if (!CurrentSelected(ref errorMessage))
            {
                return;
            }

            // A positive step n enlarges by n and a negative step -n shrinks by n; undoing step 2
            // and applying 4 gives 1/2 × 4 = 2, while undoing -2 and applying 3 gives 2 × 3 = 6.
            double times = 1;
            if (m_LegendScale > 0)
            {
                times /= m_LegendScale;
            }
            else if (m_LegendScale < 0)
            {
                times *= Math.Abs(m_LegendScale);
            }

            m_LegendScale = trackBarLegend.Value;
            if (m_LegendScale > 0)
            {
                times *= m_LegendScale;
            }
            else if (m_LegendScale < 0)
            {
                times /= Math.Abs(m_LegendScale);
            }

            // Moving between 0 and 1 gives a factor of 1, so nothing is transformed.
            if (Geometry.IsEqual(times, 1))
            {
                return;
            }

            // A uniform scale about the origin is applied to the selected legend in place, then
            // the form repaints.
            var trans = Autodesk.Revit.DB.Transform.Identity.ScaleBasis(times);
            m_CurrentSelectedLegend.ScalingTransformation(trans);
            Refresh();
        }

        /// <summary>
        /// Skips writing while the applied step is 0, then saves the whole selected group,
        /// including any scaling done by the slider, to the data file.
        /// </summary>
        private void btnSetLegenScale_Click(object sender, EventArgs e)
        {
            if (m_LegendScale == 0)
            {
                return;
            }

            string errorMessage = "";
            if (!CurrentSelected(ref errorMessage))
            {
                MessageBox.Show(errorMessage);
                return;
            }

            //WriteXML
            string legendFilePath = LegendInfoFilePathKit.LegendDataFilePath();
            XMLKit.AddLegendInfoToLegendFile(legendFilePath, m_CurrentSelectedLegendGroup);
        }

        /// <summary>
        /// Cancelling keeps focus in the box until the text parses as a number greater than zero.
        /// </summary>
        private void tbScale_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double value = Double.Parse(tbScale.Text);
                if (Geometry.Lessthan_Or_Equal(value, 0))
                {
                    MessageBox.Show("比例输入值无效.");
                    e.Cancel = true;
                    return;
                }
            }
            catch (FormatException)
            {
                MessageBox.Show("比例输入值无效.");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// A new legend goes under the selected category, or under the parent of the selected
        /// legend, and takes that category's kind from its display name.
        /// </summary>
        private void toolStripMenuItemAdd_Click(object sender, EventArgs e)
        {
            if (treeViewLegend.SelectedNode == null)
            {
                MessageBox.Show("当前没有选中图例类型.");
                return;
            }

            TreeNode selectedNode = null;
            if (treeViewLegend.SelectedNode.GetNodeCount(false) > 0)
            {
                selectedNode = treeViewLegend.SelectedNode;
            }
            else
            {
                selectedNode = treeViewLegend.SelectedNode.Parent;
            }
            string selectedName = selectedNode.Text;
            LegendKind legKind = GetLegendKindByName(selectedName);

            // All existing group names are handed to the naming dialog.
            var listItem = new List<string>();
            foreach (LegendGroup lg in m_LegendGroupList)
            {
                listItem.Add(lg.TheName);
            }
            try
            {
                var addLegForm = new AddLegendNameForm(listItem);
                if (addLegForm.ShowDialog() == DialogResult.OK)
                {
                    //获取用户定义图例名称
                    string legendName = addLegForm.LegendName;
                    //用户图例对象创建
                    var curLegend = new Legend();
                    var rightLegend = new Legend();
                    var bottomLegend = new Legend();
                    var leftLegend = new Legend();
                    // A new group starts with four empty Legend objects, so it has no geometry in
                    // any orientation until one is set.
                    var legendGroup = new LegendGroup(legendName, legKind, curLegend, rightLegend, bottomLegend,
                                                      leftLegend);

                    m_LegendGroupList.Add(legendGroup);
                    var treeNode = new TreeNode(legendGroup.TheName);
                    selectedNode.Nodes.Add(treeNode);
                    // Tags are recomputed from 0 for every root after the new leaf is inserted.
                    int tag = 0;
                    foreach (TreeNode node in treeViewLegend.Nodes)
                    {
                        SortLegendTreeTag(node, tag);
                    }

                    // Selecting the new node fires AfterSelect, which refreshes the preview and
                    // resets the slider.
                    treeViewLegend.SelectedNode = treeNode;

                    //WriteXML
                    string legendFilePath = LegendInfoFilePathKit.LegendDataFilePath();
                    // Any exception from the dialog or the file write is swallowed, which can
                    // leave the tree and list changed without a file entry.
                    XMLKit.AddLegendInfoToLegendFile(legendFilePath, legendGroup);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void toolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            string errorMessage = "";
            if (!CurrentSelected(ref errorMessage))
            {
                MessageBox.Show(errorMessage);
                return;
            }

            try
            {
                // Removes the tree node and the group held in the list, then the file entry for
                // the group found by CurrentSelected.
                TreeNode parentNode = treeViewLegend.SelectedNode.Parent;
                treeViewLegend.SelectedNode.Remove();
                // A category left with no legends is removed as well, so no root stays childless.
                if (parentNode != null && parentNode.Nodes.Count == 0)
                {
                    parentNode.Remove();
                }
                // Removes by reference the group CurrentSelected found, which the file delete then
                // receives.
                m_LegendGroupList.Remove(m_CurrentSelectedLegendGroup);

                //WriteXML
                string legendFilePath = LegendInfoFilePathKit.LegendDataFilePath();
                XMLKit.DeleteLegendInfoFromLegendFile(legendFilePath, m_CurrentSelectedLegendGroup);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Renames the selected group in the tree, in memory and in the data file.
        /// </summary>
        private void toolStripMenuItemRename_Click(object sender, EventArgs e)
        {
            string errorMessage = "";
            if (!CurrentSelected(ref errorMessage))
            {
                MessageBox.Show(errorMessage);
                return;
            }

            var listItem = new List<string>();
            foreach (LegendGroup lg in m_LegendGroupList)
            {
                listItem.Add(lg.TheName);
            }
            try
            {
                var addForm = new AddLegendNameForm(listItem);
                if (addForm.ShowDialog() == DialogResult.OK)
                {
                    string newName = addForm.LegendName;
                    // The old name is captured before the node text changes, so the file entry can
                    // still be located by it.
                    string oldName = treeViewLegend.SelectedNode.Text;
                    treeViewLegend.SelectedNode.Text = newName;
                    // The group object is shared with the list, so its name changes there as well.
                    m_CurrentSelectedLegendGroup.TheName = newName;

                    //WriteXML
                    string legendFilePath = LegendInfoFilePathKit.LegendDataFilePath();
                    XMLKit.RenameLegendInfoToLegendFile(legendFilePath, oldName, m_CurrentSelectedLegendGroup);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        #endregion
    }
}
