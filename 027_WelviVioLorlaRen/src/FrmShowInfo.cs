/*
 * Manages space-use records in an editable tree. DataModel.SpaceParameterOperate loads all space
 * parameter records and time schedules into static lists. The records are shown as a two-level
 * tree, with a room-type parent over its rooms, and the selected room's parameters are bound into
 * the UCSpaceParameter panel. Textbox and combo box handlers write edits back into the in-memory
 * record and set its Operation to "修改" (modified) unless it is "添加" (added). Adding and renaming
 * change the list and then rebuild the tree by clearing it and calling InitialInterface, while
 * delete writes to the database at once. Save writes only the selected pending record; OK writes
 * every pending record and, in "CONTINUE" mode, returns the chosen room id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WelviVio.BIM;
using WelviVio.Controls;

namespace WelviVio.LorlaRen
{
    public partial class FrmShowInfo : Form
    { 
        /// <summary>
        /// Shared by every instance and replaced on each Load. Tree building, the edit handlers,
        /// the static RoomIdExists and the save paths all read this one list, so it must hold
        /// exactly the records the tree shows.
        /// </summary>
        public static IList<SpaceParameterInfo> listSPI = new List<SpaceParameterInfo>();
        /// <summary>
        /// Time schedules grouped by TsParent category. BandCMBDataSource fills the six schedule
        /// combos from it, and FrmTimeAssignManage receives this same list.
        /// </summary>
        public static IList<TimeAssign> listTAssign = new List<TimeAssign>();
        /// <summary>
        /// Holds one snapshot slot per schedule category, filled by ShowTimeInfo: 0 people (人员), 1
        /// fresh air (新风), 2 lighting (照明), 3 motor equipment (电动设备), 4 electronic equipment
        /// (电子设备), 5 electric heating equipment (电热设备).
        /// </summary>
        public static TimeAssign[] selectedItem = new TimeAssign[6];
        /// <summary>
        /// Despite its comment, Load compares this against RoomId, not RoomTypeId. A value above
        /// zero makes Load preselect that room's node.
        /// </summary>
        private int rTypeId;//空间类型id
        /// <summary>
        /// 空间用途房间id
        /// </summary>
        public int selRoomId=0;
        /// <summary>
        /// True from the start of Load until the first InitialInterface finishes. While it is true,
        /// the edit handlers do not mark records as modified as values are bound.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// The edit handlers can be attached here because InitializeComponent has already created
        /// the panel's child controls.
        /// </summary>
        public FrmShowInfo()
        {
            InitializeComponent();
            SetTreeViewFocus(tvSpaceClass);
            SetUCPanelTextEvent();
        }
        /// <summary>
        /// Only the value "CONTINUE" changes behaviour: btnSure_Click then reports the selected
        /// room through selRoomId and closes with DialogResult.Yes.
        /// </summary>
        private string btnOperate = "NOT";
        /// <summary>
        /// 调用修改当前房间属性窗口
        /// </summary>
        /// <param name="roomTypeId"></param>
        /// <param name="operate"></param>
        public FrmShowInfo(int roomTypeId, string operate)
        {
            InitializeComponent();
            SetTreeViewFocus(tvSpaceClass);
            SetUCPanelTextEvent();
            // A room id, matched against SpaceParameterInfo.RoomId in Load.
            rTypeId = roomTypeId;
            this.btnOperate = operate;
        }
        private void FrmShowInfo_Load(object sender, EventArgs e)
        {
            isInit = true;
            this.Icon =WelviVio.LIB.Resources.WelviVioIcon;
            this.btnAdd.Image = WelviVio.LIB.Resources.AddNew16;
            this.btnModify.Image = WelviVio.LIB.Resources.modify16;
            this.btnDelete.Image = WelviVio.LIB.Resources.delete16;


            SetTreeViewFocus(tvSpaceClass);
            
            // Records and schedules are reloaded on every Load, so any unsaved changes held in the
            // static lists from an earlier instance are discarded.
            listSPI = DataModel.SpaceParameterOperate.GetAllSpaceInfo();
            listTAssign = DataModel.SpaceParameterOperate.GetAllTimeInfo();
            InitialInterface(listSPI, 0, 0);
           
            // Preselection works by name. It takes the RoomName of the last record whose RoomId
            // matches, then the last tree child with that text, and rebuilds the tree with that
            // position selected. If no room matches, name stays empty, no child matches, and the
            // first child of the first group is selected.
            if (rTypeId > 0)
            {
                string name = "";
                int parentNum = 0;//节点号
                int childNum = 0;//节点号
                foreach (SpaceParameterInfo spi in listSPI)
                {
                    if (spi.RoomId == rTypeId)
                    {
                        name = spi.RoomName;
                    }
                }
                foreach (TreeNode parentN in tvSpaceClass.Nodes)
                {
                    foreach (TreeNode childN in parentN.Nodes)
                    {
                        if (childN.Text == name)
                        {
                            parentNum = childN.Parent.Index;
                            childNum = childN.Index;
                        }
                    }
                }
                // InitialInterface only appends nodes, so the tree must be cleared before each
                // rebuild, or every group would appear twice.
                this.tvSpaceClass.Nodes.Clear();
                InitialInterface(listSPI, parentNum, childNum);
            }


            // Attached here, not in the constructor, so the six schedule buttons are wired once
            // per Load.
            SetUCPanelCmbEvent();
            //每次窗口载入如果没操作，则设置列表里的操作值为“无操作”

            foreach (SpaceParameterInfo spi in listSPI)
            {
                // Binding during initialisation can raise the edit handlers, so every record is
                // reset to "无操作" (no operation) here. This makes sure only changes the user makes
                // afterwards get saved.
                spi.Operation = "无操作";
            }
        }
        /// <summary>
        /// 初始化窗体内容
        /// </summary>
        /// <param name="listSPI"></param>
        /// <param name="parentNum"></param>
        /// <param name="childNum"></param>
        private void InitialInterface(IList<SpaceParameterInfo> listSPI, int parentNum, int childNum)
        {
            // Groups are keyed by the first record seen for each RoomTypeId, and children are
            // collected by matching RoomTypeName. Groups and children follow list order. For
            // example, the list [A(type1), B(type2), C(type1)] gives type1 with A and C, then
            // type2 with B.
            IList<int> ids = new List<int>();
            foreach (SpaceParameterInfo spi in listSPI)
            {
                if (!ids.Contains(spi.RoomTypeId))
                {
                    TreeNode parentNode = LIB.TreeViewTools.CreatTreeViewNode(spi.RoomTypeName, spi.RoomTypeId.ToString());
                    ids.Add(spi.RoomTypeId);
                    foreach (SpaceParameterInfo s in listSPI)
                    {
                        if (spi.RoomTypeName == s.RoomTypeName)
                        {
                            TreeNode childNode = LIB.TreeViewTools.CreatTreeViewNode(s.RoomName, s.RoomId.ToString());
                            // The child's Name carries the RoomId so that the selected node can be
                            // parsed back below. Elsewhere the form reads a child's Tag as its
                            // RoomId and a parent's Tag as its RoomTypeId.
                            childNode.Name = s.RoomId.ToString();
                            parentNode.Nodes.Add(childNode);
                        }
                    }
                    this.tvSpaceClass.Nodes.Add(parentNode);
                }
            }
            //设置list中选中的值
            tvSpaceClass.SelectedNode = tvSpaceClass.Nodes[parentNum].Nodes[childNum];

            // The selection made just above must point to an existing child, because an index out
            // of range throws. Callers pass positions taken from the tree before it was cleared.
            // Setting SelectedNode raises AfterSelect, which binds the record through
            // tvSpaceClass_AfterSelect before the explicit bind below.
            this.tvSpaceClass.Select();
            this.tvSpaceClass.Focus();
            int selNodeID = Convert.ToInt32( this.tvSpaceClass.SelectedNode.Name);
            foreach (SpaceParameterInfo s in listSPI)
            {
                if (s.RoomId == selNodeID)
                {
                    BandGBXInfo(s);
                    break;
                }
            }//end of foreach
            // Clearing the flag here means only the first build after Load runs with
            // change-marking suppressed.
            if (this.isInit)
            {
                this.isInit = false;
            }
        }//end of fun
        public void BandGBXInfo(SpaceParameterInfo spi)
        {
            // The panel's Tag records which RoomId is being shown. Text_Leave and Cmb_ValueChanged
            // use it to find the record to write into.
            this.ucSpaceParameter1.Tag = spi.RoomId;
            // Combo items are refilled before selections are applied, so that the SelectedItem
            // assignments below can find their schedule names.
            BandCMBDataSource(listTAssign);
            foreach (Control controlOne in ucSpaceParameter1.Controls)
            {
                TextBox txt = controlOne as TextBox;
                if (txt != null)
                {
                    foreach (SpacePara s in spi.Param)
                    {
                        string k = "";
                        // Each TextBox and ComboBox in the panel must carry a Tag equal to a
                        // parameter Key, and Tag.ToString() throws if the Tag is null. Setting
                        // txt.Text raises TextChanged, which runs Text_Leave and writes the value
                        // back into the record.
                        if (txt.Tag.ToString() == s.Key)
                        {
                            k = s.Value;
                            // These three keys are shown exactly as stored; every other text value
                            // passes through LIB.StringTools.CutOffEfficacious with 2.
                            if (s.Key == "人员总数" || s.Key == "噪音" || s.Key == "用水量标准")
                            {
                                txt.Text = k;
                            }
                            else
                            {
                                txt.Text = LIB.StringTools.CutOffEfficacious(k, 2);
                            }

                        }
                    }
                }//end of txt!=null
                ComboBox cmb = controlOne as ComboBox;
                if (cmb != null)
                {
                    foreach (SpacePara s in spi.Param)
                    {
                        if (cmb.Tag.ToString() == s.Key)
                        {
                            if (s.Key == "劳动强度(enum)")
                            {
                                // Enum.Parse accepts either a member name or a numeric string, and
                                // the enum's integer value becomes the SelectedIndex. The combo's
                                // items must therefore follow the LaborIntensity declaration
                                // order. Cmb_ValueChanged stores the index back as a numeric
                                // string, for example "1", which parses again here.
                                int i = (int)Enum.Parse(typeof(LaborIntensity), s.Value);
                                cmb.SelectedIndex = i;
                            }
                            else
                            {
                                cmb.SelectedItem = s.Value;
                            }
                        }
                    }
                }
            }


        }//end of fun


        /// <summary>
        /// 退出按钮
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Stays true while AfterSelect is binding a record, so the edit handlers write values but
        /// leave Operation unchanged.
        /// </summary>
        private bool isTreeChange = true;
        #region Draw TreeView
        /**********************************************/
        /*DrawTreeNodeEventHander, 用于绘制TreeView.DrawMode设置为TreeViewDrawMode.OwnerDrawText模式。
         *DrawDefault是指定DrawTreeNodeEvutHander事件是否完成，文本默认为false，
         *所以在使用Statestle绘制的过程中要加上node.DrawDefault=true
         */

        private void tvSpaceUse_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // With DrawDefault set to true, the control also performs its default drawing for the
            // node. The branches below add a dark-blue fill with white text for the selected node
            // and a dotted outline for the focused one.
            e.DrawDefault = true;


            if ((e.State & TreeNodeStates.Selected) != 0)
            {
                //Draw a Blue background
                e.Graphics.FillRectangle(Brushes.DarkBlue, e.Node.Bounds);
                //Unless we create a variable for the node font
                Font nodeFont = e.Node.NodeFont;
                // NodeFont is null unless a font was set on the node itself, so the tree's font is
                // used instead.
                if (nodeFont == null)
                    nodeFont = ((TreeView)sender).Font;
                //Establish the text font
                e.Graphics.DrawString(e.Node.Text, nodeFont, Brushes.White,
                      Rectangle.Inflate(e.Bounds, 2, 0)
                      );
            }
            else
            {
                e.DrawDefault = true;
                //Use the default background
            }
            if ((e.State & TreeNodeStates.Focused) != 0)
            {
                using (Pen focusPen = new Pen(Color.Black))
                {
                    focusPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    Rectangle focusBounds = e.Node.Bounds;
                    // The rectangle is shrunk by 1 pixel each way so the dotted outline's right
                    // and bottom edges fall inside the node's bounds.
                    focusBounds.Size = new Size(focusBounds.Width - 1,
                    focusBounds.Height - 1);
                    e.Graphics.DrawRectangle(focusPen, focusBounds);
                }
            }


        }
        #endregion

        /// <summary>
        /// 设置treeview的选中事件监听
        /// </summary>
        /// <param name="tv"></param>
        private void SetTreeViewFocus(TreeView tv)
        {
            // HideSelection is turned off so the selected room stays highlighted while focus is in
            // the parameter panel on the right.
            tv.HideSelection = false;
            tv.DrawMode = TreeViewDrawMode.OwnerDrawText;
            tv.DrawNode += new DrawTreeNodeEventHandler(tvSpaceUse_DrawNode);
        }


        /// <summary>
        /// Raised both by user clicks and by the programmatic selection in InitialInterface.
        /// </summary>
        private void tvSpaceClass_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                isTreeChange = true;
                // Only child (room) nodes bind. Selecting a type node leaves the panel showing the
                // previously bound room.
                if (tvSpaceClass.SelectedNode.Parent != null)
                {
                    foreach (SpaceParameterInfo spi in listSPI)
                    {
                        if (tvSpaceClass.SelectedNode.Tag.ToString() == spi.RoomId.ToString())
                        {
                            BandGBXInfo(spi);
                        }
                    }
                }
                isTreeChange = false;
            }
            catch (Exception)
            {
                // Resets the flag before rethrowing, so later edits are not treated as binding.
                isTreeChange = false;
                throw;
            }

        }
        /// <summary>
        /// 绑定时间表的集合
        /// </summary>
        /// <param name="listTA"></param>
        private void BandCMBDataSource(IList<TimeAssign> listTA)
        {
            List<TimeAssign> t1 = new List<TimeAssign>();
            List<TimeAssign> t2 = new List<TimeAssign>();
            List<TimeAssign> t3 = new List<TimeAssign>();
            List<TimeAssign> t4 = new List<TimeAssign>();
            List<TimeAssign> t5 = new List<TimeAssign>();
            List<TimeAssign> t6 = new List<TimeAssign>();


            // The six schedule combos are cleared and refilled on every bind. Each TimeAssign's
            // TsName goes into the combo for its TsParent category, and any other category is
            // ignored.
            ucSpaceParameter1.cmbRenYuanSJB.Items.Clear();
            ucSpaceParameter1.cmbDianReSBSJB.Items.Clear();
            ucSpaceParameter1.cmbDianZiSBSJB.Items.Clear();
            ucSpaceParameter1.cmbDianDongSBSJB.Items.Clear();
            ucSpaceParameter1.cmbZhaoMingSJB.Items.Clear();
            ucSpaceParameter1.cmbXinFengSJB.Items.Clear();
            foreach (TimeAssign ta in listTA)
            {
                switch (ta.TsParent)
                {
                    case "人员":
                        t1.Add(ta);
                        ucSpaceParameter1.cmbRenYuanSJB.Items.Add(ta.TsName);
                        break;
                    case "新风":
                        t4.Add(ta);
                        ucSpaceParameter1.cmbXinFengSJB.Items.Add(ta.TsName);
                        break;
                    case "照明":
                        t3.Add(ta);
                        ucSpaceParameter1.cmbZhaoMingSJB.Items.Add(ta.TsName);
                        break;
                    case "电动设备":
                        t5.Add(ta);
                        ucSpaceParameter1.cmbDianDongSBSJB.Items.Add(ta.TsName);
                        break;
                    case "电子设备":
                        t6.Add(ta);
                        ucSpaceParameter1.cmbDianZiSBSJB.Items.Add(ta.TsName);
                        break;
                    case "电热设备":
                        t2.Add(ta);
                        ucSpaceParameter1.cmbDianReSBSJB.Items.Add(ta.TsName);
                        break;
                    default:
                        break;
                }
            }
        }//end of fun
        /// <summary>
        /// 各种设备 时间表 设置初始显示信息
        /// </summary>
        /// <param name="selectedItem"></param>
        private void SetCMBTimeItem(TimeAssign[] selectedItem)
        {
            // Each array element selects a schedule by name in the combo for its own category. A
            // null element would throw when its TsParent is read.
            foreach (TimeAssign s in selectedItem)
            {
                switch (s.TsParent)
                {
                    case "人员":
                        ucSpaceParameter1.cmbRenYuanSJB.SelectedItem = s.TsName;
                        break;
                    case "新风":
                        ucSpaceParameter1.cmbXinFengSJB.SelectedItem = s.TsName;
                        break;
                    case "照明":
                        ucSpaceParameter1.cmbZhaoMingSJB.SelectedItem = s.TsName;
                        break;
                    case "电动设备":
                        ucSpaceParameter1.cmbDianDongSBSJB.SelectedItem = s.TsName;
                        break;
                    case "电子设备":
                        ucSpaceParameter1.cmbDianZiSBSJB.SelectedItem = s.TsName;
                        break;
                    case "电热设备":
                        ucSpaceParameter1.cmbDianReSBSJB.SelectedItem = s.TsName;
                        break;
                    default:
                        break;
                }
            }
        }


        /// <summary>
        /// 删除空间类型，备用，从数据库中删除一个、一类空间记录
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Deletion needs a room node with at least one sibling, so the group survives and the
            // rebuild below always has a child to select.
            if (tvSpaceClass.SelectedNode.Parent == null) return;
            if (tvSpaceClass.SelectedNode.Parent.Nodes.Count <= 1) return;
            DialogResult dr = HYMessageBox.Show("确认要删除数据？", MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
            if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                bool isSuccess = false;
                int parentNum = 0;//节点号
                int childNum = 0;//节点号
                parentNum = tvSpaceClass.SelectedNode.Parent.Index;
                childNum = tvSpaceClass.SelectedNode.Index;
                SpaceParameterInfo spaceInfo = new SpaceParameterInfo();
                //删除数据
                foreach (SpaceParameterInfo spi in listSPI)
                {
                    // Equivalent to an equality test. Every record with the selected RoomId is
                    // deleted in the database right away, whatever its Operation; spaceInfo and
                    // isSuccess keep the result for the last match.
                    if (!(tvSpaceClass.SelectedNode.Tag.ToString() != spi.RoomId.ToString()))
                    {
                        isSuccess = DataModel.SpaceParameterOperate.DeleteSpaceParameterByRoomUse(spi.RoomId);
                        spaceInfo = spi;
                    }
                }//end of foreach
                //删除成功
                if (isSuccess)
                {
                    listSPI.Remove(spaceInfo);
                    HYMessageBox.Show("删除成功！");
                    this.tvSpaceClass.Nodes.Clear();

                    // The previous sibling is selected, clamped to the first. For example,
                    // deleting child 3 selects child 2, and deleting child 0 selects the new child
                    // 0. If the database call fails, the list and tree are left unchanged.
                    InitialInterface(listSPI, parentNum, Math.Max(childNum - 1, 0));
                }

            }//end of  if (dr == System.Windows.Forms.DialogResult.Yes)
        }//end of fun

        /// <summary>
        /// 修改房间名称
        /// </summary>
        private void btnModify_Click(object sender, EventArgs e)
        {
            // Only rooms can be renamed. The positions are captured before the tree is cleared so
            // the same node can be reselected afterwards.
            if (tvSpaceClass.SelectedNode.Parent == null) return;
            int parentNum = tvSpaceClass.SelectedNode.Parent.Index;
            int childNum = tvSpaceClass.SelectedNode.Index;

            this.tvSpaceClass.LabelEdit = false;
            int selectId = Convert.ToInt32(tvSpaceClass.SelectedNode.Tag);
            FrmModifyRoomName frmModify = new FrmModifyRoomName(selectId);
            DialogResult dr = frmModify.ShowDialog();
            if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                foreach (SpaceParameterInfo spi in listSPI)
                {
                    if (selectId == spi.RoomId)
                    {
                        spi.RoomName = frmModify.roomName;
                        // A record that is still "添加" keeps that marker, so it is inserted rather
                        // than updated when saved.
                        if (spi.Operation != "添加")
                        {
                            spi.Operation = "修改";
                        }
                        break;
                    }//end of if
                }//end of foreach
            }
            // The tree is rebuilt even when the dialog is cancelled. The node text comes from
            // RoomName, and grouping by RoomTypeName is unchanged, so the node keeps its position.
            this.tvSpaceClass.Nodes.Clear();
            InitialInterface(listSPI, parentNum, childNum);
        }//end of fun

        /// <summary>
        /// 增加项按钮単击
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            int parentId = 0;
            int parentNum = 0;//主节点号
            int childNum = 0;//次节点号
            // A selected type node supplies its own Tag as the type id. A selected room supplies
            // its parent's Tag.
            if (tvSpaceClass.SelectedNode.Parent == null)
            {
                parentId = Convert.ToInt32(tvSpaceClass.SelectedNode.Tag);
                parentNum = tvSpaceClass.SelectedNode.Index;
                childNum = 0;
            }
            else
            {
                parentId = Convert.ToInt32(tvSpaceClass.SelectedNode.Parent.Tag);
                parentNum = tvSpaceClass.SelectedNode.Parent.Index;
                childNum = tvSpaceClass.SelectedNode.Index;
            }
            if (parentId > 0)
            {
                FrmAddRoomName frmAdd = new FrmAddRoomName(parentId);
                DialogResult dr = frmAdd.ShowDialog();
                if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    SpaceParameterInfo spi = new SpaceParameterInfo();
                    foreach (SpaceParameterInfo s in listSPI)
                    {
                        // The dialog may return a different type than the one selected. Each
                        // record of the chosen type overwrites the new record, so it ends up with
                        // a fresh RoomId, the name entered and a copy of the last matching
                        // record's parameters. The parameter copy is made entry by entry, so later
                        // edits do not change the template record.
                        if (frmAdd.roomTID == s.RoomTypeId)
                        {
                            Random rd = new Random();
                            do
                            {
                                // Random.Next(10000) yields 0 to 9999. The id is redrawn until no
                                // record in listSPI uses it.
                                spi.RoomId = rd.Next(10000);
                            } while (RoomIdExists(spi.RoomId));
                            spi.Operation = "添加";
                            spi.RoomName = frmAdd.roomName;
                            spi.Param = new List<SpacePara>();
                            foreach (SpacePara p in s.Param)
                            {
                                SpacePara p1 = new SpacePara();
                                p1.Key = p.Key;
                                p1.Value = p.Value;
                                spi.Param.Add(p1);
                            }
                            spi.RoomTypeId = s.RoomTypeId;
                            spi.RoomTypeName = s.RoomTypeName;
                            foreach (TreeNode parentN in this.tvSpaceClass.Nodes)
                            {
                                // The group position is located by the type name of the record
                                // being copied, so the selection follows the chosen type even if
                                // the user started from another group.
                                if (parentN.Nodes.Count > 0 && parentN.Text == s.RoomTypeName)
                                {
                                    parentNum = parentN.Index;
                                    break;
                                }
                            }
                        }
                    }
                    // The new record is appended last, so after the rebuild it is the last child
                    // of its group. The child count is read before the tree is cleared: a group
                    // with 3 children gives childNum 3, which is exactly the index of the new
                    // node.
                    listSPI.Add(spi);
                    //计算节点的位置
                    childNum = tvSpaceClass.Nodes[parentNum].Nodes.Count;
                    this.tvSpaceClass.Nodes.Clear();
                    //初始化树形控件，设置节点
                    InitialInterface(listSPI, parentNum, childNum);
                    this.tvSpaceClass.LabelEdit = false;
                }
            }
        }//end of fun
        /// <summary>
        /// A linear scan of the shared static list, used to keep randomly drawn room ids unique.
        /// </summary>
        private static bool RoomIdExists(int id)
        {
            foreach (SpaceParameterInfo s in listSPI)
            {
                if (s.RoomId == id) return true;
            }
            return false;
        }
        /// <summary>
        /// 参数框的值改变时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Text_Leave(object sender, EventArgs e)
        {
            // Attached to TextChanged, so it runs on every keystroke and on every programmatic
            // Text assignment. An empty box leaves the stored value unchanged.
            foreach (SpaceParameterInfo s in listSPI)
            {
                if (s.RoomId == Convert.ToInt32(ucSpaceParameter1.Tag))
                {
                    TextBox txt = (TextBox)sender;
                    if (string.IsNullOrEmpty(txt.Text)) return;
                    // A lone "." becomes "0". That assignment raises TextChanged again, and the
                    // second pass stores "0".
                    if (txt.Text == ".") txt.Text = "0";
                    if (s.Operation != "添加")
                    {
                        // Only user edits, made while neither a tree selection nor the initial
                        // load is binding, mark the record as modified.
                        if (!isTreeChange && !isInit)
                        {
                            s.Operation = "修改";
                        }
                    }//end of if
                    foreach (SpacePara spp in s.Param)
                    {
                        if (txt.Tag.ToString() == spp.Key)
                        {
                            spp.Value = txt.Text;
                        }
                    }//end of foreach
                }
            }
        }
        /// <summary>
        /// 控件文本改变的事件
        /// </summary>
        private void SetUCPanelTextEvent()
        {
            foreach (Control c in this.ucSpaceParameter1.Controls)
            {
                TextBox txt = c as TextBox;
                if (txt != null)
                {
                    txt.TextChanged += new EventHandler(Text_Leave);
                }
                ComboBox cmb = c as ComboBox;
                if (cmb != null)
                {
                    cmb.SelectedIndexChanged += new EventHandler(Cmb_ValueChanged);
                }
            }
        }
        private void Cmb_ValueChanged(object sender, EventArgs e)
        {
            // Finds the shown record through the panel's Tag, as Text_Leave does, and writes the
            // combo's value into the parameter whose Key equals the combo's Tag.
            foreach (SpaceParameterInfo s in listSPI)
            {
                if (s.RoomId == Convert.ToInt32(ucSpaceParameter1.Tag))
                {
                    ComboBox cmb = (ComboBox)sender;
                    if (s.Operation != "添加")
                    {
                        if (!isTreeChange && !isInit)
                        {
                            s.Operation = "修改";
                        }
                    }//end of if
                    foreach (SpacePara spp in s.Param)
                    {
                        if (cmb.Tag.ToString() == spp.Key)
                        {
                            if (spp.Key == "劳动强度(enum)")
                            {
                                spp.Value = cmb.SelectedIndex.ToString();
                            }
                            else
                            {
                                // Convert.ToString turns a null SelectedItem, for example after
                                // the items are cleared, into an empty string.
                                spp.Value = Convert.ToString(cmb.SelectedItem);
                            }
                        }
                    }//end of foreach
                }
            }
        }

        /// <summary>
        /// 时间表按钮单击的事件
        /// </summary>
        private void SetUCPanelCmbEvent()
        {
            // All six buttons share one handler, and ShowTimeInfo tells them apart by the button's
            // Name.
            ucSpaceParameter1.btnDianDongSBSJB.Click += new EventHandler(ShowTimeInfo);
            ucSpaceParameter1.btnDianReSBSJB.Click += new EventHandler(ShowTimeInfo);
            ucSpaceParameter1.btnDianZiSBSJB.Click += new EventHandler(ShowTimeInfo);
            ucSpaceParameter1.btnRenYuanSJB.Click += new EventHandler(ShowTimeInfo);
            ucSpaceParameter1.btnXinFengSJB.Click += new EventHandler(ShowTimeInfo);
            ucSpaceParameter1.btnZhaoMingSJB.Click += new EventHandler(ShowTimeInfo);
        }
        /// <summary>
        /// 保存按钮
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // JudgeWDInfo returns true when a design temperature is out of range, which stops the
            // save before anything is written.
            if (JudgeWDInfo()) return;
            if (tvSpaceClass.SelectedNode.Parent == null) return;
            int ValAdd = 0;
            int ValUpdate = 0;
            foreach (SpaceParameterInfo spi in listSPI)
            {
                if (Convert.ToInt32(tvSpaceClass.SelectedNode.Tag) == spi.RoomId)
                {
                    // Only the selected room is written. A successful insert or update resets the
                    // marker, and a failed one keeps it, so OK will try that record again.
                    switch (spi.Operation)
                    {
                        case "添加":
                            if (DataModel.SpaceParameterOperate.AddSpaceParameterInfo(spi))
                            {
                                ValAdd++;
                                spi.Operation = "无操作";
                            }
                            break;
                        case "修改":
                            if (DataModel.SpaceParameterOperate.UpdateSpaceParameterInfo(spi))
                            {
                                ValUpdate++;
                                spi.Operation = "无操作";
                            }
                            break;
                        default:
                            break;
                    }//end of switch
                    break;
                }//end of if
            }
            if (ValAdd > 0 || ValUpdate > 0)
            {
                string Message = "";
                if (ValAdd > 0 || ValUpdate > 0)
                {
                    Message = "当前页面信息保存成功！";
                }
                HYMessageBox.Show(Message);
            }
        }//end of fun
        /// <summary>
        /// 确定按钮
        /// </summary>
        private void btnSure_Click(object sender, EventArgs e)
        {
            // Validation runs once on the panel's current values. The loop below then writes every
            // record still marked "添加" or "修改", whichever room it belongs to.
            if (JudgeWDInfo()) return;
            int ValAdd = 0;
            int ValUpdate = 0;
            //遍历所有参数集合，如果有需要操作的项，则根据操作进行不同类型的数据操作
            foreach (SpaceParameterInfo spi in listSPI)
            {
                switch (spi.Operation)
                {
                    case "添加":
                        if (DataModel.SpaceParameterOperate.AddSpaceParameterInfo(spi))
                        {
                            ValAdd++;
                            spi.Operation = "无操作";
                        }
                        break;
                    case "修改":
                        if (DataModel.SpaceParameterOperate.UpdateSpaceParameterInfo(spi))
                        {
                            ValUpdate++;
                            spi.Operation = "无操作";
                        }
                        break;
                    default:
                        break;
                }//end of switch
            }//end of foreach
            if (ValAdd > 0 || ValUpdate > 0)
            {
                // With 2 inserts and 1 update, the message lists "添加2条数据" (2 added) and "修改1条数据"
                // (1 modified). Nothing is shown when no write succeeded.
                string Message = "完成数据操作如下：\n";
                if (ValAdd > 0)
                {
                    Message += "添加" + ValAdd + "条数据\n";
                }
                if (ValUpdate > 0)
                {
                    Message += "修改" + ValUpdate + "条数据\n";
                }
                HYMessageBox.Show(Message);
            }

            {
                // In "CONTINUE" mode the selected room's id is handed back through selRoomId, and
                // setting DialogResult closes a modal dialog. Otherwise the form stays open, and
                // if a type node is selected it also stays open.
                if (btnOperate == "CONTINUE")
                {
                    if (tvSpaceClass.SelectedNode.Parent == null) return;
                    foreach (SpaceParameterInfo spi in listSPI)
                    {
                        if (tvSpaceClass.SelectedNode.Tag.ToString() == spi.RoomId.ToString())
                        {
                            selRoomId = spi.RoomId;
                        }
                    }
                    this.DialogResult = System.Windows.Forms.DialogResult.Yes;
                    
                }
                
            }
        }//end of fun

        /// <summary>
        /// 显示时间表信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowTimeInfo(object sender, EventArgs e)
        {
            string currentTAName = "";//当前控件的名称
            Button btn = (Button)sender;
            // The clicked button's Name picks the combo whose current schedule opens first in the
            // management dialog.
            switch (btn.Name)
            {
                case "btnDianDongSBSJB"://电动设备
                    currentTAName = ucSpaceParameter1.cmbDianDongSBSJB.SelectedItem.ToString();
                    break;
                case "btnDianReSBSJB"://电热设备
                    currentTAName = ucSpaceParameter1.cmbDianReSBSJB.SelectedItem.ToString();
                    break;
                case "btnDianZiSBSJB"://电子设备
                    currentTAName = ucSpaceParameter1.cmbDianZiSBSJB.SelectedItem.ToString();
                    break;
                case "btnRenYuanSJB"://人员
                    currentTAName = ucSpaceParameter1.cmbRenYuanSJB.SelectedItem.ToString();
                    break;
                case "btnXinFengSJB"://新风
                    currentTAName = ucSpaceParameter1.cmbXinFengSJB.SelectedItem.ToString();
                    break;
                case "btnZhaoMingSJB"://照明
                    currentTAName = ucSpaceParameter1.cmbZhaoMingSJB.SelectedItem.ToString();
                    break;
                default:
                    break;
            }

            //保存combo box的选中状态
            foreach (TimeAssign ta in listTAssign)
            {
                switch (ta.TsParent)
                {
                    case "人员":
                        if (ucSpaceParameter1.cmbRenYuanSJB.SelectedItem.ToString() == ta.TsName)
                        {
                            selectedItem[0] = ta;
                        }
                        break;
                    case "新风":
                        if (ucSpaceParameter1.cmbXinFengSJB.SelectedItem.ToString() == ta.TsName)
                        {
                            selectedItem[1] = ta;
                        }
                        break;
                    case "照明":
                        if (ucSpaceParameter1.cmbZhaoMingSJB.SelectedItem.ToString() == ta.TsName)
                        {
                            selectedItem[2] = ta;
                        }
                        break;
                    case "电动设备":
                        if (ucSpaceParameter1.cmbDianDongSBSJB.SelectedItem.ToString() == ta.TsName)
                        {
                            selectedItem[3] = ta;
                        }
                        break;
                    case "电子设备":
                        if (ucSpaceParameter1.cmbDianZiSBSJB.SelectedItem.ToString() == ta.TsName)
                        {
                            selectedItem[4] = ta;
                        }
                        break;
                    case "电热设备":
                        if (ucSpaceParameter1.cmbDianReSBSJB.SelectedItem.ToString() == ta.TsName)
                        {
                            selectedItem[5] = ta;
                        }
                        break;
                    default:
                        break;
                }
            }
            FrmTimeAssignManage frmTime = new FrmTimeAssignManage(currentTAName, listTAssign);
            // Only OK triggers the refresh. The combos are refilled from the shared listTAssign,
            // the room is rebound, and then the snapshot restores the six picks by name. This
            // takes place after BandGBXInfo, so the pre-dialog choices win over the values stored
            // in the record.
            if (frmTime.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                //重新绑定数据combo box数据集合
                BandCMBDataSource(listTAssign);
                foreach (SpaceParameterInfo s in listSPI)
                {
                    if (Convert.ToInt32(tvSpaceClass.SelectedNode.Tag) == s.RoomId)
                    {
                        BandGBXInfo(s);
                    }
                }//end of foreach

                ucSpaceParameter1.cmbRenYuanSJB.SelectedItem = selectedItem[0].TsName;
                ucSpaceParameter1.cmbXinFengSJB.SelectedItem = selectedItem[1].TsName;
                ucSpaceParameter1.cmbZhaoMingSJB.SelectedItem = selectedItem[2].TsName;
                ucSpaceParameter1.cmbDianDongSBSJB.SelectedItem = selectedItem[3].TsName;
                ucSpaceParameter1.cmbDianZiSBSJB.SelectedItem = selectedItem[4].TsName;
                ucSpaceParameter1.cmbDianReSBSJB.SelectedItem = selectedItem[5].TsName;
            }

        }

        /// <summary>
        /// 判断工况信息是否已经填写正确
        /// </summary>
        private bool JudgeWDInfo()
        {
            // A return value of true means invalid. Each failing field shows a message and moves
            // focus, and checking stops at the first failure.
            bool noTrue = false;
            double DJKTSJWD;
            double XJKTSJWD;
            double DJCNSJWD;
            // TryParse leaves 0 on text it cannot parse, so an empty or non-numeric box fails the
            // range check below.
            double.TryParse(ucSpaceParameter1.txtDongJiKTSJWD.Text, out DJKTSJWD);
            double.TryParse(ucSpaceParameter1.txtXiaJiKTSJWD.Text, out XJKTSJWD);
            double.TryParse(ucSpaceParameter1.txtDongJiCNSJWD.Text, out DJCNSJWD);
            // The accepted range is 13 to 113 inclusive. For example, "26" passes, and both "12.5"
            // and an empty box fail.
            if (DJKTSJWD < 13 || DJKTSJWD > 113)
            {
                HYMessageBox.Show("设计温度应该在13-113间");
                this.ucSpaceParameter1.txtDongJiKTSJWD.Select();
                return noTrue = true;
            }
            if (XJKTSJWD < 13 || XJKTSJWD > 113)
            {
                HYMessageBox.Show("设计温度应该在13-113间");
                this.ucSpaceParameter1.txtXiaJiKTSJWD.Select();
                return noTrue = true;
            }
            if (DJCNSJWD < 13 || DJCNSJWD > 113)
            {
                HYMessageBox.Show("设计温度应该在13-113间");
                this.ucSpaceParameter1.txtDongJiCNSJWD.Select();
                return noTrue = true;
            }
            return noTrue;
        }
    }
}
