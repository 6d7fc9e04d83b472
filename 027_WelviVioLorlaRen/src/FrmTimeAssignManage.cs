/*
 * Edits hourly time-assignment schedules held in the static listTimeAssign, grouped under six
 * category roots in a tree, with the 24 boxes of ucTimeAssign1 showing one schedule's values as
 * percentages. The constructor stores the caller's list and the key of the schedule to show first.
 * Load then resets every entry's Operation to "无操作", builds the tree, fills the boxes and only
 * afterwards hooks the Leave handlers. Selecting a child node refills the boxes and copies its
 * entry into FrmShowInfo.selectedItem, and leaving a box writes the value back divided by 100 and
 * marks the entry "修改". Adding and renaming go through dialogs that end in a tree rebuild, delete
 * calls TimeXMLOperate at once, and OK passes only entries marked "添加" or "修改" to
 * TimeXMLOperate.AddInfo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WelviVio.LIB;
using WelviVio.DataModel;
using WelviVio.BIM;
using WelviVio.Controls;
using System.Xml.Serialization;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace WelviVio.LorlaRen
{
    public partial class FrmTimeAssignManage : Form
    {
        /// <summary>
        /// 时间指派表
        /// </summary>
        public static IList<TimeAssign> listTimeAssign = new List<TimeAssign>();
        /// <summary>
        /// Holds a key in "category_name" form such as "人员_默认": BandTreeView selects the node whose
        /// Tag equals it and BandTimeAssignInfo shows the entry whose TsType equals it, so both
        /// lookups rely on this form.
        /// </summary>
        private string selectedNodeText = "";//设置当前时间表的名称
        private string[] strList = new string[] { "人员_默认", "新风_默认", "照明_默认", "电子设备_默认", "电热设备_默认", "电动设备_默认" };
        /// <summary>
        /// Text_Leave and the label edit handler add each touched entry here once when its
        /// Operation is "添加", and into timeUpdateList otherwise.
        /// </summary>
        private List<TimeAssign> timeAddList = new List<TimeAssign>();
        private List<TimeAssign> timeUpdateList = new List<TimeAssign>();
        /// <summary>
        /// Receives dialog.tAssign each time the FrmModifyTimeAssign dialog in btnModify_Click
        /// returns OK.
        /// </summary>
        private List<TimeAssign> listRecordInfo = new List<TimeAssign>();//存储当前选项卡信息
        /// <summary>
        /// nodeText must be the TsType of the schedule to show first. timeAssList is stored by
        /// reference in the static field, so edits made here change the caller's list, and any
        /// other code reading listTimeAssign sees the list most recently assigned.
        /// </summary>
        public FrmTimeAssignManage(string nodeText, IList<TimeAssign> timeAssList)
        { 
            InitializeComponent();
            tvTimeAssign.HideSelection = false;
            // DrawNode is only raised in an owner-draw mode; OwnerDrawText lets
            // tvTimeAssign_DrawNode paint the selected and focused nodes.
            tvTimeAssign.DrawMode = TreeViewDrawMode.OwnerDrawText;
            tvTimeAssign.DrawNode += new DrawTreeNodeEventHandler(tvTimeAssign_DrawNode);
            this.Icon = LIB.Resources.WelviVioIcon;
            this.btnAdd.Image = Resources.AddNew16;
            this.btnDelete.Image = Resources.delete16;
            this.btnModify.Image = Resources.modify16;
            this.selectedNodeText = nodeText;
            listTimeAssign = timeAssList;
        }
        private void FrmTimeAssignManage_Load(object sender, EventArgs e)
        {
            // Every entry starts as "无操作" so that btnSure_Click skips entries left untouched
            // during this session; the edit handlers below change the mark.
            foreach (var ta in listTimeAssign)
            {
                ta.Operation = "无操作";
            }

            BandTreeView(tvTimeAssign, listTimeAssign);
            BandTimeAssignInfo(this.selectedNodeText, listTimeAssign);
            // Leave handlers are attached after the first fill of the boxes, so setting their text
            // in BandTimeAssignInfo is not itself recorded as an edit.
            SetTextLeave();
        }

        /// <summary>
        /// 绑定树
        /// </summary>
        /// <param name="treeView">treeView控件</param>
        /// <param name="listTA">时间类型集合</param>
        private void BandTreeView(TreeView treeView, IList<TimeAssign> listTA)
        {
            // Rebuilding from scratch keeps the tree in step with listTimeAssign after each add,
            // rename or delete.
            if (treeView.Nodes.Count > 0) treeView.Nodes.Clear();
            // Category roots; tvTimeAssign_AfterSelect switches on a root's Tag using these same
            // category strings, and the switch below files entries by TsParent against them.
            var tnPersonNode = TreeViewTools.CreatTreeViewNode("人员", "人员");
            var tnNewAirNode = TreeViewTools.CreatTreeViewNode("新风", "新风");
            var tnLigntingNode = TreeViewTools.CreatTreeViewNode("照明", "照明");
            var tnElecEquipNode = TreeViewTools.CreatTreeViewNode("电子设备", "电子设备");
            var tnElecMechNode = TreeViewTools.CreatTreeViewNode("电动设备", "电动设备");
            var tnElecHeatNode = TreeViewTools.CreatTreeViewNode("电热设备", "电热设备");
            //将时间表集合添加到treeview控件中
            TreeNode timeNode = new TreeNode();
            foreach (var t in listTA)
            {
                // Entries whose TsParent is not one of the six categories fall through the switch
                // and get no node.
                timeNode = new TreeNode();
                switch (t.TsParent)
                {
                    case "人员":
                        // Node text is the part of TsName after the first underscore: for "人员_默认"
                        // IndexOf gives 2 and Substring(3) gives "默认"; with no underscore IndexOf
                        // returns -1 and the whole name is used. The node Name carries TsFileName,
                        // which the handlers use to find the entry again.
                        timeNode = TreeViewTools.CreatTreeViewNode(t.TsName.Substring(t.TsName.IndexOf("_") + 1), t.TsType);
                        timeNode.Name = t.TsFileName;
                        // The root's Name is overwritten by each child, so it ends as the
                        // TsFileName of the last entry filed in that category; btnAdd_Click passes
                        // this Name when a root is selected.
                        tnPersonNode.Nodes.Add(timeNode); tnPersonNode.Name = t.TsFileName;
                        break;
                    case "新风":
                        timeNode = TreeViewTools.CreatTreeViewNode(t.TsName.Substring(t.TsName.IndexOf("_") + 1), t.TsType);
                        timeNode.Name = t.TsFileName;
                        tnNewAirNode.Nodes.Add(timeNode); tnNewAirNode.Name = t.TsFileName;
                        break;
                    case "照明":
                        timeNode = TreeViewTools.CreatTreeViewNode(t.TsName.Substring(t.TsName.IndexOf("_") + 1), t.TsType);
                        timeNode.Name = t.TsFileName;
                        tnLigntingNode.Nodes.Add(timeNode); tnLigntingNode.Name = t.TsFileName;
                        break;
                    case "电子设备":
                        timeNode = TreeViewTools.CreatTreeViewNode(t.TsName.Substring(t.TsName.IndexOf("_") + 1), t.TsType);
                        timeNode.Name = t.TsFileName;
                        tnElecEquipNode.Nodes.Add(timeNode); tnElecEquipNode.Name = t.TsFileName;
                        break;
                    case "电动设备":
                        timeNode = TreeViewTools.CreatTreeViewNode(t.TsName.Substring(t.TsName.IndexOf("_") + 1), t.TsType);
                        timeNode.Name = t.TsFileName;
                        tnElecMechNode.Nodes.Add(timeNode); tnElecMechNode.Name = t.TsFileName;
                        break;
                    case "电热设备":
                        timeNode = TreeViewTools.CreatTreeViewNode(t.TsName.Substring(t.TsName.IndexOf("_") + 1), t.TsType);
                        timeNode.Name = t.TsFileName;
                        tnElecHeatNode.Nodes.Add(timeNode); tnElecHeatNode.Name = t.TsFileName;
                        break;
                }
            }

            // Roots are added in this order, which differs from the switch and from strList; the
            // selectedItem slots in tvTimeAssign_AfterSelect follow the category name, not this
            // position.
            treeView.Nodes.Add(tnPersonNode);
            treeView.Nodes.Add(tnNewAirNode);
            treeView.Nodes.Add(tnLigntingNode);
            treeView.Nodes.Add(tnElecMechNode);
            treeView.Nodes.Add(tnElecHeatNode);
            treeView.Nodes.Add(tnElecEquipNode);
            // Reselects the node whose Tag equals selectedNodeText so the highlighted node matches
            // the values BandTimeAssignInfo shows.
            var selectedNode = GetTreeNode(tvTimeAssign, this.selectedNodeText);
            tvTimeAssign.SelectedNode = selectedNode;
            tvTimeAssign.Focus();
            tvTimeAssign.Select();
        }

        /// <summary>
        /// Hooks TextLeave on all 24 hourly boxes, txt00 to txt23. It must run once, since each
        /// call adds another subscription to every box.
        /// </summary>
        private void SetTextLeave()
        {
            this.ucTimeAssign1.txt00.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt01.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt02.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt03.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt04.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt05.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt06.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt07.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt08.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt09.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt10.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt11.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt12.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt13.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt14.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt15.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt16.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt17.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt18.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt19.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt20.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt21.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt22.Leave += new EventHandler(TextLeave);
            this.ucTimeAssign1.txt23.Leave += new EventHandler(TextLeave);
        }
        private void TextLeave(object sender, EventArgs e)
        {
            // ucTimeAssign1.Tag holds the TsFileName of the schedule currently shown, set by
            // BandTimeAssignInfo, and picks the entry to update.
            foreach (var timeAssign in listTimeAssign)
            {
                if (timeAssign.TsFileName == Convert.ToString(ucTimeAssign1.Tag))
                {
                    var txtBox = (TextBox)sender;
                    // Empty text ends the whole handler, leaving the stored value and the
                    // Operation mark as they were.
                    if (string.IsNullOrEmpty(txtBox.Text)) return;
                    if (txtBox.Text == ".") txtBox.Text = "0";
                    // Unsaved new entries keep "添加" so btnSure_Click still sends them; any other
                    // entry becomes "修改".
                    if (timeAssign.Operation == "添加")
                    {
                        if (!listTimeAssign.Contains(timeAssign))
                            listTimeAssign.Add(timeAssign);
                    }
                    else
                    {
                        timeAssign.Operation = "修改";
                    }
                    // The box Name selects the hour field; boxes show percentages, so "75" is
                    // stored as 0.75.
                    switch (txtBox.Name)
                    {
                        case "txt00":
                            timeAssign.T0 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt01":
                            timeAssign.T1 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt02":
                            timeAssign.T2 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt03":
                            timeAssign.T3 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt04":
                            timeAssign.T4 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt05":
                            timeAssign.T5 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt06":
                            timeAssign.T6 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt07":
                            timeAssign.T7 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt08":
                            timeAssign.T8 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt09":
                            timeAssign.T9 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt10":
                            timeAssign.T10 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt11":
                            timeAssign.T11 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt12":
                            timeAssign.T12 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt13":
                            timeAssign.T13 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt14":
                            timeAssign.T14 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt15":
                            timeAssign.T15 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt16":
                            timeAssign.T16 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt17":
                            timeAssign.T17 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt18":
                            timeAssign.T18 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt19":
                            timeAssign.T19 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt20":
                            timeAssign.T20 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt21":
                            timeAssign.T21 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt22":
                            timeAssign.T22 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt23":
                            timeAssign.T23 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Searches the roots and their direct children for a Tag equal to nodeName. With no break
        /// the last match wins, and with no match a new, detached TreeNode is returned rather than
        /// null. Every node needs a non-null Tag, since Tag.ToString() is called on each.
        /// </summary>
        private TreeNode GetTreeNode(TreeView treeView, string nodeName)
        {
            var selectedNode = new TreeNode();
            foreach (TreeNode tNode in treeView.Nodes)
            {
                if (tNode.Tag.ToString() == nodeName)
                {
                    selectedNode = tNode;
                }
                foreach (TreeNode childTN in tNode.Nodes)
                {
                    if (childTN.Tag.ToString() == nodeName)
                    {
                        selectedNode = childTN;
                    }
                }
            }
            return selectedNode;
        }
        private void Text_Leave(object sender, EventArgs e)//在text输入框里面修改数据的底层操作
        {
            foreach (var timeAssign in listTimeAssign)
            {
                // Tag.ToString() is used here instead of Convert.ToString, so a null
                // ucTimeAssign1.Tag throws a NullReferenceException.
                if (ucTimeAssign1.Tag.ToString() == timeAssign.TsFileName)
                {
                    var txtBox = (TextBox)sender;
                    if (timeAssign.Operation == "添加")
                    {
                        if (!timeAddList.Contains(timeAssign))
                            timeAddList.Add(timeAssign);
                    }
                    else
                    {
                        timeAssign.Operation = "修改";
                        if(!timeUpdateList.Contains(timeAssign))
                            timeUpdateList.Add(timeAssign);
                    }
                    switch (txtBox.Name)
                    {
                        case "txt00":
                            timeAssign.T0 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt01":
                            timeAssign.T1 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt02":
                            timeAssign.T2 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt03":
                            timeAssign.T3 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt04":
                            timeAssign.T4 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt05":
                            timeAssign.T5 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt06":
                            timeAssign.T6 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt07":
                            timeAssign.T7 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt08":
                            timeAssign.T8 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt09":
                            timeAssign.T9 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt10":
                            timeAssign.T10 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt11":
                            timeAssign.T11 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt12":
                            timeAssign.T12 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt13":
                            timeAssign.T13 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt14":
                            timeAssign.T14 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt15":
                            timeAssign.T15 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt16":
                            timeAssign.T16 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt17":
                            timeAssign.T17 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt18":
                            timeAssign.T18 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt19":
                            timeAssign.T19 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt20":
                            timeAssign.T20 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt21":
                            timeAssign.T21 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt22":
                            timeAssign.T22 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                        case "txt23":
                            timeAssign.T23 = Convert.ToDouble(txtBox.Text) / 100;
                            break;
                    }
                }
            }
        }
        private void btnCancle_Click(object sender, EventArgs e)
        {
            // btnCancle is also the form's CancelButton with DialogResult.Cancel. Nothing is
            // undone here, so values already written into the shared entries by the Leave handlers
            // remain.
            this.Close();
        }

        private void tvTimeAssign_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Root nodes are categories, not schedules, so selecting one changes neither the boxes
            // nor selectedItem.
            if (e.Node.Parent == null) return;
           
            //点击树，显示类型对应的时间表信息
            BandTimeAssignInfo(e.Node.Tag.ToString(), listTimeAssign);
            // Copies the entry whose TsType equals the selected child's Tag into the
            // FrmShowInfo.selectedItem slot for its category: 人员 0, 新风 1, 照明 2, 电动设备 3, 电子设备 4,
            // 电热设备 5, chosen by the parent's Tag.
            foreach (var ta in listTimeAssign)
            {
                switch (e.Node.Parent.Tag.ToString())
                {
                    case "人员":
                        if (e.Node.Tag.ToString() == ta.TsType)
                            FrmShowInfo.selectedItem[0] = ta;
                        break;
                    case "新风":
                        if (e.Node.Tag.ToString() == ta.TsType)
                            FrmShowInfo.selectedItem[1] = ta;
                        break;
                    case "照明":
                        if (e.Node.Tag.ToString() == ta.TsType)
                            FrmShowInfo.selectedItem[2] = ta;
                        break;
                    case "电动设备":
                        if (e.Node.Tag.ToString() == ta.TsType)
                            FrmShowInfo.selectedItem[3] = ta;
                        break;
                    case "电子设备":
                        if (e.Node.Tag.ToString() == ta.TsType)
                            FrmShowInfo.selectedItem[4] = ta;
                        break;
                    case "电热设备":
                        if (e.Node.Tag.ToString() == ta.TsType)
                            FrmShowInfo.selectedItem[5] = ta;
                        break;
                }
            }

        }

        /// <summary>
        /// Fills the 24 boxes from the entry whose TsType equals nodeName and points
        /// ucTimeAssign1.Tag at its TsFileName. With no match the previous values and Tag stay;
        /// with several matches the last one wins.
        /// </summary>
        private void BandTimeAssignInfo(string nodeName, IList<TimeAssign> listTA)
        {
            foreach (var ta in listTA)
            {
                if (nodeName == ta.TsType)
                {
                    ucTimeAssign1.Tag = ta.TsFileName;
                    // Stored fractions are shown as percentages: 0.75 * 100 gives "75" before
                    // CutOffEfficacious is applied with 2. Each box's Tag keeps the text as first
                    // shown.
                    ucTimeAssign1.txt00.Text = StringTools.CutOffEfficacious((ta.T0 * 100).ToString(), 2);
                    ucTimeAssign1.txt00.Tag = ucTimeAssign1.txt00.Text;
                    ucTimeAssign1.txt01.Text = StringTools.CutOffEfficacious((ta.T1 * 100).ToString(), 2);
                    ucTimeAssign1.txt01.Tag = ucTimeAssign1.txt01.Text;
                    ucTimeAssign1.txt02.Text = StringTools.CutOffEfficacious((ta.T2 * 100).ToString(), 2);
                    ucTimeAssign1.txt02.Tag = ucTimeAssign1.txt02.Text;
                    ucTimeAssign1.txt03.Text = StringTools.CutOffEfficacious((ta.T3 * 100).ToString(), 2);
                    ucTimeAssign1.txt03.Tag = ucTimeAssign1.txt03.Text;
                    ucTimeAssign1.txt04.Text = StringTools.CutOffEfficacious((ta.T4 * 100).ToString(), 2);
                    ucTimeAssign1.txt04.Tag = ucTimeAssign1.txt04.Text;
                    ucTimeAssign1.txt05.Text = StringTools.CutOffEfficacious((ta.T5 * 100).ToString(), 2);
                    ucTimeAssign1.txt05.Tag = ucTimeAssign1.txt05.Text;
                    ucTimeAssign1.txt06.Text = StringTools.CutOffEfficacious((ta.T6 * 100).ToString(), 2);
                    ucTimeAssign1.txt06.Tag = ucTimeAssign1.txt06.Text;
                    ucTimeAssign1.txt07.Text = StringTools.CutOffEfficacious((ta.T7 * 100).ToString(), 2);
                    ucTimeAssign1.txt07.Tag = ucTimeAssign1.txt07.Text;
                    ucTimeAssign1.txt08.Text = StringTools.CutOffEfficacious((ta.T8 * 100).ToString(), 2);
                    ucTimeAssign1.txt08.Tag = ucTimeAssign1.txt08.Text;
                    ucTimeAssign1.txt09.Text = StringTools.CutOffEfficacious((ta.T9 * 100).ToString(), 2);
                    ucTimeAssign1.txt09.Tag = ucTimeAssign1.txt09.Text;
                    ucTimeAssign1.txt10.Text = StringTools.CutOffEfficacious((ta.T10 * 100).ToString(), 2);
                    ucTimeAssign1.txt10.Tag = ucTimeAssign1.txt10.Text;
                    ucTimeAssign1.txt11.Text = StringTools.CutOffEfficacious((ta.T11 * 100).ToString(), 2);
                    ucTimeAssign1.txt11.Tag = ucTimeAssign1.txt11.Text;
                    ucTimeAssign1.txt12.Text = StringTools.CutOffEfficacious((ta.T12 * 100).ToString(), 2);
                    ucTimeAssign1.txt12.Tag = ucTimeAssign1.txt12.Text;
                    ucTimeAssign1.txt13.Text = StringTools.CutOffEfficacious((ta.T13 * 100).ToString(), 2);
                    ucTimeAssign1.txt13.Tag = ucTimeAssign1.txt13.Text;
                    ucTimeAssign1.txt14.Text = StringTools.CutOffEfficacious((ta.T14 * 100).ToString(), 2);
                    ucTimeAssign1.txt14.Tag = ucTimeAssign1.txt14.Text;
                    ucTimeAssign1.txt15.Text = StringTools.CutOffEfficacious((ta.T15 * 100).ToString(), 2);
                    ucTimeAssign1.txt15.Tag = ucTimeAssign1.txt15.Text;
                    ucTimeAssign1.txt16.Text = StringTools.CutOffEfficacious((ta.T16 * 100).ToString(), 2);
                    ucTimeAssign1.txt16.Tag = ucTimeAssign1.txt16.Text;
                    ucTimeAssign1.txt17.Text = StringTools.CutOffEfficacious((ta.T17 * 100).ToString(), 2);
                    ucTimeAssign1.txt17.Tag = ucTimeAssign1.txt17.Text;
                    ucTimeAssign1.txt18.Text = StringTools.CutOffEfficacious((ta.T18 * 100).ToString(), 2);
                    ucTimeAssign1.txt18.Tag = ucTimeAssign1.txt18.Text;
                    ucTimeAssign1.txt19.Text = StringTools.CutOffEfficacious((ta.T19 * 100).ToString(), 2);
                    ucTimeAssign1.txt19.Tag = ucTimeAssign1.txt19.Text;
                    ucTimeAssign1.txt20.Text = StringTools.CutOffEfficacious((ta.T20 * 100).ToString(), 2);
                    ucTimeAssign1.txt20.Tag = ucTimeAssign1.txt20.Text;
                    ucTimeAssign1.txt21.Text = StringTools.CutOffEfficacious((ta.T21 * 100).ToString(), 2);
                    ucTimeAssign1.txt21.Tag = ucTimeAssign1.txt21.Text;
                    ucTimeAssign1.txt22.Text = StringTools.CutOffEfficacious((ta.T22 * 100).ToString(), 2);
                    ucTimeAssign1.txt22.Tag = ucTimeAssign1.txt22.Text;
                    ucTimeAssign1.txt23.Text = StringTools.CutOffEfficacious((ta.T23 * 100).ToString(), 2);
                    ucTimeAssign1.txt23.Tag = ucTimeAssign1.txt23.Text;
                }
            }
        }

        /// <summary>
        /// Requires a selected node; its Name goes to FrmAddTimeName, which is the child's
        /// TsFileName or, for a root, the TsFileName of its last child.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)//添加时间表的类型
        {
            var parentName = "";
            parentName = tvTimeAssign.SelectedNode.Name;
            var dialog = new FrmAddTimeName(parentName);
            var dlgResult = dialog.ShowDialog();//dialog拿到了数据
            // Only DialogResult.Yes counts as a completed add, and an entry the list already
            // contains is ignored.
            if (dlgResult == System.Windows.Forms.DialogResult.Yes)
            {
                if (listTimeAssign.Contains(dialog.tAssign))
                {
                    return;
                }
                listTimeAssign.Add(dialog.tAssign);
                // BandTreeView first reselects selectedNodeText; the following lines then move the
                // selection and the boxes to the new entry by its TsType.
                BandTreeView(tvTimeAssign, listTimeAssign);
                var node = GetTreeNode(tvTimeAssign, dialog.tAssign.TsType);
                tvTimeAssign.SelectedNode = node;
                BandTimeAssignInfo(dialog.tAssign.TsType,listTimeAssign);//未添加直接修改时间显示
            }

        }

        /// <summary>
        /// Builds a new TimeAssign with the names, Version, TsFileName, Operation and all 24 hour
        /// values T0 to T23 copied from ta, so assigning these fields on the result leaves ta
        /// unchanged; being static it needs no form instance.
        /// </summary>
        public static TimeAssign SetTimeAssign(TimeAssign ta)
        {
            var timeAssign = new TimeAssign();
            timeAssign.TsName = ta.TsName;
            timeAssign.TsParent = ta.TsParent;
            timeAssign.TsType = ta.TsType;
            timeAssign.Version = ta.Version;
            timeAssign.TsFileName = ta.TsFileName;
            timeAssign.Operation = ta.Operation;
            timeAssign.T0 = ta.T0; timeAssign.T1 = ta.T1; timeAssign.T10 = ta.T10; timeAssign.T11 = ta.T11; timeAssign.T12 = ta.T12;
            timeAssign.T13 = ta.T13; timeAssign.T14 = ta.T14; timeAssign.T15 = ta.T15; timeAssign.T16 = ta.T16; timeAssign.T17 = ta.T17;
            timeAssign.T18 = ta.T18; timeAssign.T19 = ta.T19; timeAssign.T2 = ta.T2; timeAssign.T20 = ta.T20; timeAssign.T21 = ta.T21;
            timeAssign.T22 = ta.T22; timeAssign.T23 = ta.T23; timeAssign.T3 = ta.T3; timeAssign.T4 = ta.T4; timeAssign.T5 = ta.T5;
            timeAssign.T6 = ta.T6; timeAssign.T7 = ta.T7; timeAssign.T8 = ta.T8; timeAssign.T9 = ta.T9;
            return timeAssign;
        }
        /// <summary>
        /// Sets ReadOnly on all 24 hour boxes together.
        /// </summary>
        private void IsTextReadOnly(bool isRead)
        {
            this.ucTimeAssign1.txt00.ReadOnly = isRead;
            this.ucTimeAssign1.txt01.ReadOnly = isRead;
            this.ucTimeAssign1.txt02.ReadOnly = isRead;
            this.ucTimeAssign1.txt03.ReadOnly = isRead;
            this.ucTimeAssign1.txt04.ReadOnly = isRead;
            this.ucTimeAssign1.txt05.ReadOnly = isRead;
            this.ucTimeAssign1.txt06.ReadOnly = isRead;
            this.ucTimeAssign1.txt07.ReadOnly = isRead;
            this.ucTimeAssign1.txt08.ReadOnly = isRead;
            this.ucTimeAssign1.txt09.ReadOnly = isRead;
            this.ucTimeAssign1.txt10.ReadOnly = isRead;
            this.ucTimeAssign1.txt11.ReadOnly = isRead;
            this.ucTimeAssign1.txt12.ReadOnly = isRead;
            this.ucTimeAssign1.txt13.ReadOnly = isRead;
            this.ucTimeAssign1.txt14.ReadOnly = isRead;
            this.ucTimeAssign1.txt15.ReadOnly = isRead;
            this.ucTimeAssign1.txt16.ReadOnly = isRead;
            this.ucTimeAssign1.txt17.ReadOnly = isRead;
            this.ucTimeAssign1.txt18.ReadOnly = isRead;
            this.ucTimeAssign1.txt19.ReadOnly = isRead;
            this.ucTimeAssign1.txt20.ReadOnly = isRead;
            this.ucTimeAssign1.txt21.ReadOnly = isRead;
            this.ucTimeAssign1.txt22.ReadOnly = isRead;
            this.ucTimeAssign1.txt23.ReadOnly = isRead;
        }
        /// <summary>
        /// Applies one background color to all 24 hour boxes.
        /// </summary>
        private void SetTextBackColor(Color color)
        {
            this.ucTimeAssign1.txt00.BackColor = color;
            this.ucTimeAssign1.txt01.BackColor = color;
            this.ucTimeAssign1.txt02.BackColor = color;
            this.ucTimeAssign1.txt03.BackColor = color;
            this.ucTimeAssign1.txt04.BackColor = color;
            this.ucTimeAssign1.txt05.BackColor = color;
            this.ucTimeAssign1.txt06.BackColor = color;
            this.ucTimeAssign1.txt07.BackColor = color;
            this.ucTimeAssign1.txt08.BackColor = color;
            this.ucTimeAssign1.txt09.BackColor = color;
            this.ucTimeAssign1.txt10.BackColor = color;
            this.ucTimeAssign1.txt11.BackColor = color;
            this.ucTimeAssign1.txt12.BackColor = color;
            this.ucTimeAssign1.txt13.BackColor = color;
            this.ucTimeAssign1.txt14.BackColor = color;
            this.ucTimeAssign1.txt15.BackColor = color;
            this.ucTimeAssign1.txt16.BackColor = color;
            this.ucTimeAssign1.txt17.BackColor = color;
            this.ucTimeAssign1.txt18.BackColor = color;
            this.ucTimeAssign1.txt19.BackColor = color;
            this.ucTimeAssign1.txt20.BackColor = color;
            this.ucTimeAssign1.txt21.BackColor = color;
            this.ucTimeAssign1.txt22.BackColor = color;
            this.ucTimeAssign1.txt23.BackColor = color;
        }
       

        /// <summary>
        /// 修改节点信息
        /// </summary>
        private void btnModify_Click(object sender, EventArgs e)
        {
            // Roots are ignored. On OK the dialog's tAssign is kept in listRecordInfo, its listTA
            // replaces the static list and its nodeText becomes the selection before the tree and
            // boxes are rebuilt.
            if (tvTimeAssign.SelectedNode.Parent == null) return;
            var name = tvTimeAssign.SelectedNode.Text;
            var dialog = new FrmModifyTimeAssign(name, listTimeAssign);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                listRecordInfo.Add(dialog.tAssign);//修改元素之前的信息
                // Replacing the reference means later code here, and any other code reading
                // listTimeAssign, works on the dialog's list instead of the one passed to the
                // constructor.
                listTimeAssign = dialog.listTA;
                selectedNodeText = dialog.nodeText;
                BandTreeView(tvTimeAssign, listTimeAssign);
                BandTimeAssignInfo(this.selectedNodeText, listTimeAssign);
            }
        }
        private void tvTimeAssign_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A null Label means the edit ended without a change; validation is skipped and the
            // entry is renamed from the node's current Text.
            if (e.Label != null)
            {
                if (e.Label.Length > 0)
                {
                    // A label is accepted only when non-empty and free of '@', '.', ',' and '!';
                    // otherwise the edit is cancelled and reopened on the same node.
                    if (e.Label.IndexOfAny(new char[] { '@', '.', ',', '!' }) == -1)
                    {
                        e.Node.EndEdit(false);
                    }
                    else
                    {
                        e.CancelEdit = true;
                        e.Node.BeginEdit();
                    }
                }
                else
                {
                    e.CancelEdit = true;
                    e.Node.BeginEdit();
                }
                // Label editing is switched off after each edit that produced a label, and a
                // cancelled edit returns here without touching the data.
                this.tvTimeAssign.LabelEdit = false;
                if (e.CancelEdit) return;
            }
            foreach (var timeAssign in listTimeAssign)
            {
                if (timeAssign.TsFileName == e.Node.Name)
                {
                    if (string.IsNullOrEmpty(e.Label))
                    {
                        // The name is rebuilt as TsParent + "_" + text, e.g. TsParent "照明" and
                        // label "办公" give "照明_办公", and TsType gets the same string, keeping tree
                        // text and TsType lookups in step.
                        timeAssign.TsName = timeAssign.TsParent + "_" + e.Node.Text;
                        timeAssign.TsType = timeAssign.TsParent + "_" + e.Node.Text;
                    }
                    else
                    {
                        timeAssign.TsName = timeAssign.TsParent + "_" + e.Label;
                        timeAssign.TsType = timeAssign.TsParent + "_" + e.Label;
                    }
                }
            }
            // Marks the renamed entry the same way Text_Leave does, so btnSure_Click will send it
            // to AddInfo.
            foreach (var timeAssign in listTimeAssign)
            {
                if (e.Node.Name == timeAssign.TsFileName)
                {
                    if (timeAssign.Operation == "添加")
                    {
                        if (!timeAddList.Contains(timeAssign))
                            timeAddList.Add(timeAssign);
                    }
                    else
                    {
                        timeAssign.Operation = "修改";
                        if (!timeUpdateList.Contains(timeAssign))
                            timeUpdateList.Add(timeAssign);
                    }
                }
            }
        }
        private void btnDelete_Click(object sender, EventArgs e)//删除时间表类型
        {
            // Requires a selected node; roots are ignored and a category's "默认" schedule can't be
            // removed.
            if (tvTimeAssign.SelectedNode.Parent == null) return;
            if (tvTimeAssign.SelectedNode.Text == "默认")
            {
                HYMessageBox.Show("默认值不能删除!");
                return;
            }
            // Set before the confirmation, so selectedNodeText moves to the category default, e.g.
            // "新风_默认", even when the user answers No.
            selectedNodeText = tvTimeAssign.SelectedNode.Parent.Text + "_默认";
            var name = tvTimeAssign.SelectedNode.Text;
            DialogResult dlgResult = HYMessageBox.Show("确定要删除？", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dlgResult == DialogResult.Yes)
            {
                var removeTA = new TimeAssign();
                bool b = false;
                // The entry is found through the node Name against TsFileName, and
                // TimeXMLOperate.DeleteXMLByTimeAssignType is called with its TsType right away,
                // before OK is pressed; b takes that call's result.
                foreach (var item in listTimeAssign)
                {
                    if (tvTimeAssign.SelectedNode.Name == item.TsFileName)
                    {
                        b = TimeXMLOperate.DeleteXMLByTimeAssignType(item.TsType);
                        removeTA = item;
                    }
                }
                // The count before Remove lets the check below tell whether exactly one entry was
                // taken out.
                var oldCount = listTimeAssign.Count;

                // With no match removeTA is a fresh TimeAssign that is not in the list, so Remove
                // changes nothing.
                listTimeAssign.Remove(removeTA);

                // For an entry still marked "添加", a false result from the delete call is
                // overridden when Remove took exactly one entry out of the list.
                if (removeTA.Operation == "添加")
                    if (oldCount - listTimeAssign.Count == 1)
                        b = true;
                // Only on success is the tree rebuilt and the category default shown; otherwise no
                // message appears.
                if (b)
                {
                    HYMessageBox.Show("删除成功！");
                    BandTreeView(tvTimeAssign, listTimeAssign);
                    BandTimeAssignInfo(selectedNodeText, listTimeAssign);
                }
            }
        }
        /// <summary>
        /// Sends each entry marked "添加" or "修改" to TimeXMLOperate.AddInfo with the same arguments
        /// in both cases; entries still "无操作" are skipped.
        /// </summary>
        private void btnSure_Click(object sender, EventArgs e)
        {
            //获取当前页面的时间表信息
            var infoCount = 0;
            foreach (TimeAssign item in listTimeAssign)
            {
                item.TsName = item.TsName;
                item.TsType = item.TsType;
                switch (item.Operation)
                {
                    case "添加":
                        if (TimeXMLOperate.AddInfo("时间指派", item))
                            infoCount++;
                        break;
                    case "修改":
                        if (TimeXMLOperate.AddInfo("时间指派", item))
                            infoCount++;
                        break;
                    default:
                        break;
                }
            }
            // The message appears only when at least one AddInfo call returned true; failed calls
            // are not reported.
            if (infoCount > 0)
            {
                HYMessageBox.Show("操作成功！");
            }
            // Setting DialogResult closes a form shown with ShowDialog, whatever the save results
            // were.
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Same flow as btnModify_Click_1: a non-default child's TsFileName goes to
        /// FrmModifyTimeName, and on Yes the tree is rebuilt and the entry found again by the
        /// dialog's TsType.
        /// </summary>
        private void tvTimeAssign_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Requires a selected node; a root or a "默认" child is not opened for renaming.
            if (tvTimeAssign.SelectedNode.Parent == null)
                return;
            if (tvTimeAssign.SelectedNode.Text == "默认")
            {
                return;
            }
            var parentName = "";
            parentName = tvTimeAssign.SelectedNode.Name;
            var dialog = new FrmModifyTimeName(parentName);
            DialogResult dlgResult = dialog.ShowDialog();//dialog拿到了数据
            if (dlgResult == System.Windows.Forms.DialogResult.Yes)
            {
                // This handler does not change listTimeAssign itself; the rebuild shows whatever
                // the shared entries hold once the dialog closes.
                BandTreeView(tvTimeAssign, listTimeAssign);
                var node = GetTreeNode(tvTimeAssign, dialog.tAssign.TsType);
                tvTimeAssign.SelectedNode = node;
                BandTimeAssignInfo(dialog.tAssign.TsType, listTimeAssign);//未添加直接修改时间显示
            }
        }

        /// <summary>
        /// 重写面板，为时间高亮的问题进行修改
        /// </summary>
        private void tvTimeAssign_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            //首先设置面板默认为true
            e.DrawDefault = true;
            //如果选中节点改变颜色
            if ((e.State & TreeNodeStates.Selected) != 0)
            {
                // The selected node is filled dark blue over its bounds and its text drawn in
                // white, using the node's own font or, when NodeFont is null, the tree's font.
                e.Graphics.FillRectangle(System.Drawing.Brushes.DarkBlue, e.Node.Bounds);
                Font nodeFont = e.Node.NodeFont;
                if (nodeFont == null) nodeFont = ((TreeView)sender).Font;
                // Rectangle.Inflate(e.Bounds, 2, 0) widens the text area by 2 pixels on each side,
                // e.g. X 10 and Width 40 become X 8 and Width 44.
                e.Graphics.DrawString(e.Node.Text, nodeFont, System.Drawing.Brushes.White, System.Drawing.Rectangle.Inflate(e.Bounds, 2, 0));
            }
            else
            {
                e.DrawDefault = true;
            }
            //焦点节点绘制黑色虚线边框
            if ((e.State & TreeNodeStates.Focused) != 0)
            {
                // The focused node gets a dotted black border; the pen is disposed when the using
                // block ends.
                using (Pen focusPen = new Pen(System.Drawing.Color.Black))
                {
                    focusPen.DashStyle = DashStyle.Dot;
                    Rectangle focusBounds = e.Node.Bounds;
                    // DrawRectangle covers Width + 1 by Height + 1 pixels, so shrinking by one
                    // keeps the border inside the node bounds: 60 by 16 bounds give a 59 by 15
                    // rectangle drawn over 60 by 16 pixels.
                    focusBounds.Size = new Size(focusBounds.Width - 1, focusBounds.Height - 1);
                    e.Graphics.DrawRectangle(focusPen, focusBounds);
                }
            }
        }

        /// <summary>
        /// Handler wired to btnModify; requires a selected node, ignores roots and the "默认"
        /// schedule, and otherwise runs the same rename flow as the double-click handler.
        /// </summary>
        private void btnModify_Click_1(object sender, EventArgs e)
        {
            if (tvTimeAssign.SelectedNode.Parent == null)
                return;
            if (tvTimeAssign.SelectedNode.Text == "默认")
            {
                return;
            }
            var parentName = "";
            parentName = tvTimeAssign.SelectedNode.Name;
            var dialog = new FrmModifyTimeName(parentName);
            DialogResult dlgResult = dialog.ShowDialog();//dialog拿到了数据
            // Only DialogResult.Yes triggers the rebuild and the reselection by the dialog's
            // TsType.
            if (dlgResult == System.Windows.Forms.DialogResult.Yes)
            {
                BandTreeView(tvTimeAssign, listTimeAssign);
                var node = GetTreeNode(tvTimeAssign, dialog.tAssign.TsType);
                tvTimeAssign.SelectedNode = node;
                BandTimeAssignInfo(dialog.tAssign.TsType, listTimeAssign);//未添加直接修改时间显示
            }
        }
    }
}
