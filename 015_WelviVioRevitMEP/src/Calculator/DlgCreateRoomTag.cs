/*
 * A Revit dialog that keeps a list of room-name keywords mapped to room types and uses it to
 * create or update room lighting tags. On load it looks up the tag family in the family library,
 * reads the keyword list through XmlInfo into the static listRoomType and binds it to the grid.
 * The grid handlers edit that list in place, matching rows to entries by KID. btnSure_Click then,
 * inside one transaction, matches each host and linked room name against the keywords, reuses or
 * places a tag and fills its parameters from the room and a Space. Load must run first, because it
 * sets xmlInfo and the family that btnSure_Click uses.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WelviVio.LIB;
using Assist;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using SolneRio.DataManager;
using WelviVio.Revit.Electric.Common;
using Autodesk.Revit.UI;
using Document = Autodesk.Revit.DB.Document;
using System.Text.RegularExpressions;

namespace WelviVio.Revit.MEP.Calculator
{
    /// <summary>
    /// 房间关键字设置及创建房间照明标记
    /// </summary>
    public partial class DlgCreateRoomTag : System.Windows.Forms.Form
    {
        /// <summary>
        /// XmlInfo类
        /// </summary>
        private XmlInfo xmlInfo;
        /// <summary>
        /// 房间名称与房间类型对应关系
        /// </summary>
        private static List<RoomType> listRoomType;
        /// <summary>
        /// commdata传值
        /// </summary>
        private ExternalCommandData commData;
        /// <summary>
        /// 族库对象
        /// </summary>
        private FamilyLibDatabase sysDB = null;
        /// <summary>
        /// 要载入的族
        /// </summary>
        private DbFamily _selectDbFamily = null;
        /// <summary>
        /// 要载入的族
        /// </summary>
        public DbFamily SelectDbFamily
        {
            // Stays null until LoadFamiy finds the family; btnSure_Click loads whatever this holds
            // into the active document.
            get { return _selectDbFamily; }
        }
        /// <summary>
        /// Builds the controls only; commData, the button images and the tooltip settings are set
        /// only by the other constructor.
        /// </summary>
        public DlgCreateRoomTag()
        {
            InitializeComponent();
        }
        public DlgCreateRoomTag(ExternalCommandData cmmandData)
        {
            InitializeComponent();
            this.btnAdd.Image = Resources.GetImage("AddNew16");
            this.btnModify.Image = Resources.GetImage("modify16");
            this.btnDelete.Image = Resources.GetImage("delete16");
            this.commData = cmmandData;
            this.sysDB = null;
            this._selectDbFamily = null;
            // SetToolTip has to run after InitializeComponent, because it configures toolTip1,
            // which InitializeComponent creates.
            this.SetToolTip();
        }
        /// <summary>
        /// 窗体加载
        /// </summary>
        private void DlgCreateRoomTag_Load(object sender, EventArgs e)
        {
            this.Icon = Resources.WelviVioIcon;
            // If the family lookup fails, LoadFamiy sets DialogResult to Cancel, which ends a
            // modal dialog; the list is still loaded below.
            LoadFamiy();
            xmlInfo = new XmlInfo();
            // listRoomType is static, so every instance of this dialog shares it, and each Load
            // replaces it with the saved data.
            listRoomType = xmlInfo.LoadRoomTypeData();
            DataBind();
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void DataBind()
        {
            // A new BindingSource is made on each call, and add and delete call this again, so the
            // grid is rebuilt from the current contents of listRoomType.
            BindingSource bs = new BindingSource();
            bs.DataSource = listRoomType;
            bs.ResetBindings(true);
            this.dgvRoomKeyInfo.DataSource = bs;
        }
        private void SetToolTip()
        {
            // The grid's own cell tooltips are turned off so they don't compete with toolTip1,
            // which is attached to the whole grid.
            dgvRoomKeyInfo.ShowCellToolTips = false;
            toolTip1.AutomaticDelay = 0;
            // OwnerDraw hands all painting to toolTip1_Draw.
            toolTip1.OwnerDraw = true;
            toolTip1.ShowAlways = true;
            toolTip1.ToolTipTitle = "Custom Tooltip: ";
            toolTip1.UseAnimation = false;
            toolTip1.UseFading = false;
        }
        private void toolTip1_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.AliceBlue, e.Bounds);
            // The outline is drawn one pixel short of the width and height so that its right and
            // bottom edges stay inside the bounds.
            e.Graphics.DrawRectangle(Pens.White, new Rectangle(0, 0, e.Bounds.Width - 1, e.Bounds.Height - 1));
            e.Graphics.DrawString(e.ToolTipText, e.Font, Brushes.Black, e.Bounds);
        }
        /// <summary>
        /// 鼠标离开控件的表格区域
        /// </summary>
        private void dgvRoomKeyInfo_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            this.toolTip1.Hide(dgvRoomKeyInfo);
        }
        /// <summary>
        ///单元格编辑事件
        /// </summary>
        private void dgvRoomKeyInfo_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            // The TypeName column can never be typed into; a type is changed only through the
            // double-click dialog. Header rows and out-of-range rows are refused as well.
            if (dgv.Columns[e.ColumnIndex].Name == "TypeName" || e.RowIndex < 0 || e.RowIndex >= dgv.Rows.Count)
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// 单元格编辑完成事件
        /// </summary>
        private void dgvRoomKeyInfo_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= this.dgvRoomKeyInfo.Rows.Count) { return; }
            if (dgvRoomKeyInfo.Rows[e.RowIndex].Cells["KeyName"].Value == null) { return; }
            // An emptied keyword is not copied into the list; the cell is reselected instead, so
            // the stored entry keeps its last value.
            if (string.IsNullOrEmpty(dgvRoomKeyInfo.Rows[e.RowIndex].Cells["KeyName"].Value.ToString()))
            {
                dgvRoomKeyInfo.Rows[e.RowIndex].Cells["KeyName"].Selected = true;
                return;
            }
            // KID is the link between a grid row and its RoomType. Each entry with that KID takes
            // the row's keyword and type name.
            string kid = this.dgvRoomKeyInfo.Rows[e.RowIndex].Cells["KID"].Value.ToString();
            foreach (RoomType room in listRoomType)
            {
                if (room.KID == kid)
                {
                    room.KeyName = Convert.ToString(this.dgvRoomKeyInfo.Rows[e.RowIndex].Cells["KeyName"].Value);
                    room.TypeName= Convert.ToString(this.dgvRoomKeyInfo.Rows[e.RowIndex].Cells["TypeName"].Value);
                }
            }
        }
        /// <summary>
        /// 单元格验证事件
        /// </summary>
        private void dgvRoomKeyInfo_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if ( e.RowIndex >= this.dgvRoomKeyInfo.Rows.Count){return;}
            // Type cells are skipped here, since they are filled only by the type dialog.
            if (dgvRoomKeyInfo.Rows[e.RowIndex].Cells["TypeName"].ColumnIndex == e.ColumnIndex || e.RowIndex < 0)
            {
                return;
            }
            // Every row, the first included, gets the empty and duplicate checks.
            if (dgvRoomKeyInfo.Columns[e.ColumnIndex].Name == "KeyName" && e.RowIndex >= 0)
            {
                if (e.FormattedValue == null || string.IsNullOrEmpty(e.FormattedValue.ToString()))
                {
                    MessageBox.Show("关键字不能为空！", "鸿业提示");
                    e.Cancel = true;
                }
                else
                {
                    // The candidate and every other row's keyword are split on both the ASCII
                    // comma and the full-width comma, then each piece is compared exactly with
                    // each piece.
                    foreach (DataGridViewRow item in this.dgvRoomKeyInfo.Rows)
                    {
                        string toString = e.FormattedValue.ToString();
                        string[] toStrings = toString.Split(',', '，');
                        // The row being edited is skipped, so saving it again with its own pieces
                        // is allowed.
                        if (item.Index != e.RowIndex)
                        {
                            if (item.Cells[e.ColumnIndex].Value != null)
                            {
                                string IndexString = item.Cells[e.ColumnIndex].Value.ToString();
                                string[] IndexStrings = IndexString.Split(',', '，');
                                foreach (string index in IndexStrings)
                                {
                                    foreach (string siStr in toStrings)
                                    {
                                        // For example, entering "办公,会议" while another row holds
                                        // "会议室，会议" is rejected, because the piece "会议" occurs in
                                        // both.
                                        if (siStr == index)
                                        {
                                            MessageBox.Show("关键字不能重复！", "鸿业提示");
                                            e.Cancel = true;
                                            return;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// 单元格双击事件
        /// </summary>
        private void dgvRoomKeyInfo_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only a double-click on a data cell of the type column opens the type picker.
            if ((e.ColumnIndex >= 0 && dgvRoomKeyInfo.Columns[e.ColumnIndex].Name == "TypeName" && e.RowIndex >= 0 && e.RowIndex < this.dgvRoomKeyInfo.Rows.Count))
            {
                // The grid uses full-row selection without multi-select, so the first selected row
                // stands for the row being changed.
                string roomType = dgvRoomKeyInfo.SelectedRows[0].Cells["TypeName"].Value.ToString();
                string typeID = dgvRoomKeyInfo.SelectedRows[0].Cells["TypeID"].Value.ToString();
                // The current type is passed as "name-ID". The chosen type is read back afterwards
                // from static BuidingTypeClass members, not from the dialog object.
                using (CaculatRoomTypeManage frmType = new CaculatRoomTypeManage(roomType + "-" + typeID))
                {
                    DialogResult dlgRslt = frmType.ShowDialog();
                    if (dlgRslt == DialogResult.OK)
                    {
                        // The stored type name becomes "building type-place", and the hidden
                        // TypeID column receives the id of the chosen entry.
                        dgvRoomKeyInfo.SelectedRows[0].Cells["TypeName"].Value = BuidingTypeClass.BuidingType + "-" + BuidingTypeClass.DataList1.Place;
                        dgvRoomKeyInfo.SelectedRows[0].Cells["TypeID"].Value = BuidingTypeClass.DataList1.Id;
                    }
                }
            }
        }
        /// <summary>
        /// 添加新的一行
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Both columns are made editable again; CellBeginEdit still blocks typing into
            // TypeName.
            dgvRoomKeyInfo.Columns["KeyName"].ReadOnly = false;
            dgvRoomKeyInfo.Columns["TypeName"].ReadOnly = false;

            List<int> listInt = new List<int>();
            bool b = false;
            foreach (DataGridViewRow item in dgvRoomKeyInfo.Rows)
            {
                // Collects the number after the three-character prefix "新房间" from each existing
                // default keyword, so that the new keyword can get the next free number.
                if (Convert.ToString(item.Cells["KeyName"].Value).Contains("新房间"))
                {
                    string str = Convert.ToString(item.Cells["KeyName"].Value).Substring(3);
                    try
                    {
                        // A keyword without a numeric tail, such as "新房间" itself, makes
                        // Convert.ToInt32 throw; the exception is swallowed and nothing is added.
                        listInt.Add(Convert.ToInt32(str));
                    }
                    catch (Exception)
                    {
                    }

                }
                if (Convert.ToString(item.Cells["KeyName"].Value) == "新房间")
                {
                    b = true;
                }
            }
            RoomType rt = new RoomType();
            // The KID is a fresh upper-case GUID string, which keeps it unique and lets later
            // edits and deletes find this entry.
            rt.KID = Guid.NewGuid().ToString().ToUpper();
            if (listInt.Count != 0)
            {
                // For example, with rows "新房间" and "新房间2", listInt is [2] and the new keyword is
                // "新房间3". With only "新房间" present it is "新房间1", and with neither it is "新房间".
                rt.KeyName = "新房间" + (listInt.Max() + 1);
            }
            else if (b)
            {
                rt.KeyName = "新房间" + 1;
            }
            else
            {
                rt.KeyName = "新房间";
            }
            // The new row copies the type of the selected row. With no row selected, the type is
            // left empty.
            DataGridViewRow srcRow = dgvRoomKeyInfo.SelectedRows.Count > 0 ? dgvRoomKeyInfo.SelectedRows[0] : null;
            rt.TypeName = srcRow == null ? "" : Convert.ToString(srcRow.Cells["TypeName"].Value);
            rt.TypeID = srcRow == null ? "" : Convert.ToString(srcRow.Cells["TypeID"].Value);
            // The entry is added to the list first, and the grid is then rebuilt from that list.
            listRoomType.Add(rt);
            DataBind();
            int index = 0;
            // The new entry is the last one in the list, so its row is found by matching that KID
            // after the rebind.
            foreach (DataGridViewRow item in this.dgvRoomKeyInfo.Rows)
            {
                if (Convert.ToString(item.Cells["KID"].Value) == listRoomType.Last().KID)
                {
                    index = item.Index;
                }
            }
            // The new row is selected, scrolled into view and opened for editing, so the user
            // replaces the default keyword straight away.
            dgvRoomKeyInfo.ClearSelection();
            dgvRoomKeyInfo.Rows[index].Selected = true;
            this.dgvRoomKeyInfo.Rows[index].Visible = true;
            this.dgvRoomKeyInfo.FirstDisplayedScrollingRowIndex = index;
            dgvRoomKeyInfo.CurrentCell = dgvRoomKeyInfo.Rows[index].Cells["KeyName"];
            dgvRoomKeyInfo.BeginEdit(true);
        }
        /// <summary>
        /// 修改信息的“房间类型”和“类型ID”
        /// </summary>
        private void btnModify_Click(object sender, EventArgs e)
        {
            // Does nothing without a selected row; otherwise it opens the selected row's keyword
            // for editing.
            if (dgvRoomKeyInfo.SelectedRows.Count > 0)
            {
                dgvRoomKeyInfo.Columns["KeyName"].ReadOnly = false;
                dgvRoomKeyInfo.Columns["TypeName"].ReadOnly = false;
                dgvRoomKeyInfo.CurrentCell = dgvRoomKeyInfo.SelectedRows[0].Cells["KeyName"];
                dgvRoomKeyInfo.BeginEdit(true);
            }
        }
        /// <summary>
        /// 删除信息
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (dgvRoomKeyInfo.SelectedRows.Count > 0)
            {
                DialogResult result = MessageBox.Show("确定要删除此信息？", "鸿业提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    int index = dgvRoomKeyInfo.SelectedRows[0].Index;
                    RoomType rt = new RoomType();
                    rt.KID = Convert.ToString(dgvRoomKeyInfo.SelectedRows[0].Cells["Kid"].Value);
                    rt.KeyName = Convert.ToString(dgvRoomKeyInfo.SelectedRows[0].Cells["KeyName"].Value);
                    rt.TypeName = Convert.ToString(dgvRoomKeyInfo.SelectedRows[0].Cells["TypeName"].Value);
                    rt.TypeID = Convert.ToString(dgvRoomKeyInfo.SelectedRows[0].Cells["TypeID"].Value);
                    RoomType temprt = new RoomType();
                    // Finds the list entry by the KID of the selected row. If no entry matches,
                    // temprt is a new object that is not in the list, and Remove leaves the list
                    // unchanged.
                    foreach (RoomType item in listRoomType)
                    {
                        if (item.KID == rt.KID)
                        {
                            temprt = item;
                            break;
                        }
                    }
                    listRoomType.Remove(temprt);

                    DataBind();
                }
            }
        }
        /// <summary>
        /// 取消设置
        /// </summary>
        private void btnCancle_Click(object sender, EventArgs e)
        {
            // btnCancle is also the form's CancelButton and carries DialogResult.Cancel.
            this.Close();
        }
        /// <summary>
        /// 设置关键字并关闭窗体
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Writes the current list through XmlInfo. btnOK carries DialogResult.OK, so a modal
            // dialog closes after this returns.
            xmlInfo.SaveSpaceKeyword(listRoomType);
        }
        #region tooltip
        private void btnAdd_MouseEnter(object sender, EventArgs e)
        {
            tipBtn.SetToolTip(this.btnAdd, "添加");
        }
        private void btnModify_MouseEnter(object sender, EventArgs e)
        {
            tipBtn.SetToolTip(this.btnModify, "修改");
        }
        private void btnDelete_MouseEnter(object sender, EventArgs e)
        {
            tipBtn.SetToolTip(this.btnDelete, "删除");
        }
        #endregion

        private void LoadFamiy()
        {
            // Any failure here, such as a missing library, category or family, or an empty family
            // list, is caught as a whole; a message is shown, the result is set to Cancel, and
            // _selectDbFamily stays null.
            try
            { 
                // The library is opened for the electrical subject and the running Revit version,
                // and the first family in the tag category is taken.
                sysDB = FamilyLibDatabase.GetSqliteDB(SubjectType.Electric, commData.Application.Application.VersionNumber);
                DbCategory dbc = sysDB.CategoryTable["电气标记"]["房间照明标记"];
                List<DbFamily> lDF = dbc.GetAllFamilies(false);
                _selectDbFamily = lDF[0];
            }
            catch { MessageBox.Show("请检测是否安装族库，如果已经安装请检查族库中是否包含\"房间照明标记\"族", "鸿业提示");this.DialogResult = DialogResult.Cancel;}

        }
        private void btnSure_Click(object sender, EventArgs e)
        {
            UIApplication uiApp = commData.Application;
            UIDocument uiDoc = uiApp.ActiveUIDocument;
            Document document = uiDoc.Document;
            // Loads the library family into the active document; a null result stops the command
            // before any transaction starts.
            Autodesk.Revit.DB.Family symFamily = SelectDbFamily.Load(document);
            if (symFamily == null)
            {
                MessageBox.Show("载入\"房间照明标记\"族失败,请检查族库中是否包含该族", "鸿业提示");
                return;
            }
            AnnotationSymbolType fs = null;
            // The first non-null symbol of the family becomes the type for every new tag.
            foreach (AnnotationSymbolType fsm in symFamily.Symbols)
            {
                if (fsm != null)
                {
                    fs = fsm;
                    break;
                }
            }
            int count = 0;
            bool isCanCreat = true;
            // All tag creation, space creation and deletion, and parameter writes share this one
            // transaction, so any exception rolls all of them back.
            using (Transaction trans = new Transaction(document, "hy"))
            {
                trans.Start();
                IList<Space> listSpaceNew = new List<Space>();
                try
                {
                    // Existing tags are gathered first so that rooms that already have one are
                    // updated instead of tagged again.
                    List<AnnotationSymbol> listAnnotationSymbol = new List<AnnotationSymbol>();
                    // Existing lighting tags are recognised by name among the generic annotations.
                    IList<Element> annotationSymbols = RevitFilter.GetElementByCategory(document, BuiltInCategory.OST_GenericAnnotation).ToElements();
                    foreach (Element element in annotationSymbols)
                    {
                        AnnotationSymbol annotationSymbol = element as AnnotationSymbol;
                        if (annotationSymbol != null && annotationSymbol.Name == "房间照明标记")
                        {
                            listAnnotationSymbol.Add(annotationSymbol);
                        }
                    }
                    IList<Element> listSpace = RevitFilter.GetElementByCategory(document, BuiltInCategory.OST_MEPSpaces).ToElements();
                    IList<Space> listSpaceOld = new List<Space>();
                    foreach (Element spaceElement in listSpace)
                    {
                        Space space = spaceElement as Space;
                        // Only spaces that have at least one boundary loop are offered for reuse.
                        if (space != null && space.GetBoundarySegments(new SpatialElementBoundaryOptions()).Count > 0)
                        {
                            listSpaceOld.Add(space);
                        }
                    }
                    IList<Element> rooms = RevitFilter.GetElementByCategory(document, BuiltInCategory.OST_Rooms).ToElements();
                    Dictionary<string, string> dictagRoomKeyName = new Dictionary<string, string>();
                    // Each key is the whole keyword cell, commas included, and each value is the
                    // row's TypeID. CellValidating rejects overlapping keywords, so keys are
                    // expected to be distinct; a repeated key would make Add throw and the catch
                    // below roll back.
                    foreach (DataGridViewRow dgr in this.dgvRoomKeyInfo.Rows)
                    {
                        string key = dgr.Cells["KeyName"].Value.ToString();
                        string value = dgr.Cells["TypeID"].Value.ToString();
                        dictagRoomKeyName.Add(key, value);
                    }
                    foreach (Element element in rooms)
                    {
                        Room room = element as Room;
                        if (room != null)
                        {
                            string roomName = room.get_Parameter(BuiltInParameter.ROOM_NAME).AsString();
                            string typeId = "";
                            // An exact match on a keyword piece wins over a substring or wildcard
                            // match; the second, looser pass runs only when the exact pass finds
                            // nothing.
                            typeId = GetRoomTypeId(dictagRoomKeyName, roomName, true);
                            if (typeId == "")
                            {
                                typeId = GetRoomTypeId(dictagRoomKeyName, roomName, false);
                            }
                            // An unmatched room is skipped and reported in the final message
                            // instead of stopping the run.
                            if (typeId == "")
                            {
                                isCanCreat = false;
                                continue;
                            }
                            // Rooms that appear in no plan view get no tag and are not counted.
                            ViewPlan roomView = GetRoomView(document, room);
                            if (roomView != null)
                            {
                                AnnotationSymbol annotationSymbol = Common.IsExsitTag(room, listAnnotationSymbol);
                                if (annotationSymbol == null)
                                {
                                    LocationPoint point = room.Location as LocationPoint;
                                    annotationSymbol = RevitVersionFuncs.NewAnnotationSymbol(document, point.Point, fs, roomView);
                                }
                                // count includes both new tags and tags that already existed and
                                // are only updated here.
                                count++;
                                
                                Space spaceRT = Common.IsExsitSpace(room,listSpaceOld);
                                if (spaceRT == null)//如果房间下没有关联的SPace就自动添加
                                {
                                    // When the room has no matching space, a space is created for
                                    // it to supply height and finish values; it is recorded so it
                                    // can be removed before commit.
                                    spaceRT = Common.CreatSpace(document, room);
                                    
                                    listSpaceNew.Add(spaceRT);
                                }
                                SetTagParam(document, annotationSymbol, room, spaceRT, typeId);
                            }
                        }
                    }
                    // Rooms from linked models go through the same steps, but their location is
                    // moved into host coordinates first.
                    foreach (KeyValuePair<Room, Autodesk.Revit.DB.Transform> dic in GetLinkAllRoom(uiApp))
                    {
                        if (dic.Key != null)
                        {
                            string roomName = dic.Key.get_Parameter(BuiltInParameter.ROOM_NAME).AsString();
                            string typeId = "";
                            typeId = GetRoomTypeId(dictagRoomKeyName, roomName, true);
                            if (typeId == "")
                            {
                                typeId = GetRoomTypeId(dictagRoomKeyName, roomName, false);
                            }
                            if (typeId == "")
                            {
                                isCanCreat = false;
                                continue;
                            }
                            XYZ tranpoint;
                            Autodesk.Revit.DB.ViewPlan roomView;
                            // The view is chosen by the host level whose elevation is nearest the
                            // transformed room point, not by the rooms a view shows.
                            GetLineRoomView(document, dic.Key, dic.Value, out tranpoint, out roomView);
                            if (roomView != null && tranpoint != null)
                            {
                                AnnotationSymbol annotationSymbol = Common.IsExsitTag(dic.Key, listAnnotationSymbol);
                                if (annotationSymbol == null)
                                {
                                    LocationPoint point = dic.Key.Location as LocationPoint;

                                    // The new tag goes at the transformed point, because the
                                    // room's own location is in the link's coordinates.
                                    annotationSymbol = RevitVersionFuncs.NewAnnotationSymbol(document, tranpoint, fs, roomView);
                                }
                                count++;
                               
                                Space spaceRT = Common.IsExsitSpace(dic.Key, listSpaceOld);
                                if (spaceRT == null)//如果房间下没有关联的SPace就自动添加
                                {
                                    // The link transform is passed so that the space is created
                                    // for the transformed room.
                                    spaceRT = Common.CreatSpace(document, dic.Key, dic.Value);

                                    listSpaceNew.Add(spaceRT);
                                }
                                SetTagParam(document, annotationSymbol, dic.Key, spaceRT, typeId);
                            }
                        }
                    }
                    // Spaces created above exist only to feed SetTagParam; they are deleted here,
                    // so the commit keeps the tags and their values but no new spaces.
                    document.Regenerate();

                    foreach (Space s in listSpaceNew)
                    {
                        document.Delete(s.Id);
                    }
                    
                    // The keyword list is saved as part of this command as well, not only by the
                    // OK button.
                    xmlInfo.SaveSpaceKeyword(listRoomType);
                    string tips = "";
                    if (count > 0)
                    {
                       // For example, three rooms tagged plus one unmatched name gives both lines
                       // in one message.
                       tips =  "成功创建或修改了" + count + "个\"房间照明标记\"！\n";
                    }
                    if (!isCanCreat)
                    {
                        tips += "存在房间名称不在关键字列表，请创建！";
                    }
                    if (tips != "")
                    {
                        MessageBox.Show(tips, "鸿业提示");
                    }

                    trans.Commit();
                }
                catch (Exception)
                {

                    // SetTagParam rethrows after its own message, so a failed parameter write also
                    // ends up here and undoes every tag of this run.
                    trans.RollBack();
                    MessageBox.Show("创建房间标记失败!", "鸿业提示");
                }
                // The dialog closes whether the transaction was committed or rolled back.
                Close();
            }
        }
        /// <summary>
        /// 获取房间类型ID
        /// </summary>
        /// <param name="dictagRoomKeyName">关键字字典</param>
        /// <param name="roomName">房间名称</param>
        /// <param name="isAll">是否完全匹配名称</param>
        private string GetRoomTypeId(Dictionary<string, string> dictagRoomKeyName, string roomName, bool isAll)
        {
            // Returns "" when no keyword matches. Entries are tried in dictionary order, and the
            // first match ends both loops.
            string typeId = "";
            foreach (KeyValuePair<string, string> de in dictagRoomKeyName)
            {
                // A key can hold several keywords separated by ASCII or full-width commas; any one
                // of them can select the entry.
                string[] keyName = de.Key.Split(',', '，');
                foreach (string names in keyName)
                {
                    // Exact mode compares whole names. For example, the room "办公" matches the
                    // keyword "办公", but the room "办公室" does not.
                    if (isAll)
                    {
                        if (roomName == names)
                        {
                            typeId = de.Value;
                            break;
                        }
                    }
                    else
                    {
                        // Loose mode first accepts any keyword contained in the room name. For
                        // example, the keyword "办公" matches the room "大办公室".
                        if (roomName.Contains(names)) 
                        {
                            typeId = de.Value;
                            break;
                        }
                        else
                        {
                            // Only when the substring test fails and the keyword holds * or ? is
                            // it tried as a wildcard pattern against the whole name.
                            if (names.Contains('*') || names.Contains('?'))
                            {
                                string str = WildcardToRegex(names);
                                bool b = Regex.IsMatch(roomName,str);
                                if (b)
                                {
                                    typeId = de.Value;
                                    break;
                                }
                            }
                        }
                    }
                }
                // The inner break leaves only the keyword loop; this check also stops the scan of
                // the remaining entries.
                if (typeId != "")
                {
                    break;
                }
            }
            return typeId;
        }
        /// <summary>
        /// 通配符转换为正则表达式
        /// </summary>
        /// <param name="pattern">通配符</param>
        private String WildcardToRegex(String pattern)
        {
            // Escape turns * and ? into \* and \?, which are then replaced. For example, "会议?"
            // becomes "^会议.?$", which matches "会议" and "会议室" but not "大会议室"; the anchors force a
            // whole-name match.
            return "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".?") + "$";
        }
        private static double ParseFinishValue(Parameter p)
        {
            double v;
            // Finish parameters hold text. A missing parameter or a non-numeric string gives 0,
            // and callers multiply by 100, so "0.7" becomes 70.
            return p != null && double.TryParse(p.AsString(), out v) ? v : 0;
        }
       /// <summary>
        /// 给房间照明标记的参数赋值
       /// </summary>
        private void SetTagParam(Document doc, AnnotationSymbol annotationSymbol, Room room, Space space, string typeId)
        {
            try
            {
                // Parameters on the tag are looked up by name, so the tag family must define every
                // name used below; a missing one throws and reaches the catch.
                ElementId eleId = room.get_Parameter(BuiltInParameter.ROOM_LEVEL_ID).AsElementId();//房间标高
                annotationSymbol.get_Parameter("房间照明标记标高").Set(eleId.ToString());
                annotationSymbol.get_Parameter("房间照明标记ID").Set(annotationSymbol.Id.ToString());//房间照明标记ID
                annotationSymbol.get_Parameter("房间ID").Set(room.Id.ToString());//房间ID
                // The calculation status always starts at 0 for both new and reused tags.
                annotationSymbol.get_Parameter("房间计算状态").Set(0);//计算状态
                string roomNumber = room.get_Parameter(BuiltInParameter.ROOM_NUMBER).AsString();//房间编号
                annotationSymbol.get_Parameter("房间编号").Set(roomNumber);
                string roomName = room.get_Parameter(BuiltInParameter.ROOM_NAME).AsString();//房间名称
                annotationSymbol.get_Parameter("房间名称").Set(roomName);
                double areas = room.get_Parameter(BuiltInParameter.ROOM_AREA).AsDouble();
                // The area is converted from square feet to square metres and rounded to two
                // decimals.
                annotationSymbol.get_Parameter("房间面积").Set(Math.Round(AssistFunc.feet2ToM2(areas), 2));//房间面积

                double upper = space.UnboundedHeight;
                // The room height comes from the space's unbounded height, converted from feet to
                // metres without rounding.
                double height1 = AssistFunc.feetToMM(upper) / 1000;//房间高度
                annotationSymbol.get_Parameter("房间高度").Set(height1);

                // The work-plane height is read from the space's ROOM_HEIGHT parameter, converted
                // to metres and rounded to two decimals.
                double height2 = Math.Round(AssistFunc.feetToMM(space.get_Parameter(BuiltInParameter.ROOM_HEIGHT).AsDouble()) / 1000, 2);//工作面高度
                annotationSymbol.get_Parameter("工作面高度").Set(height2);

                annotationSymbol.get_Parameter("安装高度").Set(3.0);
                // The mounting height is 3.0 m unless the room is lower; a 2.8 m room gets 2.8.
                if (height1 < 3)
                {
                    annotationSymbol.get_Parameter("安装高度").Set(height1);//安装高度
                }

                double windowArea = GetRoomOpeningData(doc, room); //得到窗的面积
                annotationSymbol.get_Parameter("窗面积").Set(windowArea);//窗面积

                // The window reflectance is a fixed 20, unlike the surface values, which come from
                // the space's finish parameters.
                annotationSymbol.get_Parameter("窗反射系数").Set(20.0);//窗反射系数
                double ceilingValue = ParseFinishValue(space.get_Parameter(BuiltInParameter.ROOM_FINISH_CEILING)) * 100;//顶棚反射系数
                annotationSymbol.get_Parameter("顶棚反射系数").Set(ceilingValue);

                double wallValue = ParseFinishValue(space.get_Parameter(BuiltInParameter.ROOM_FINISH_WALL)) * 100;//墙体反射系数
                annotationSymbol.get_Parameter("墙上部反射系数").Set(wallValue);
                // The upper and lower wall values both come from the single wall finish parameter.
                annotationSymbol.get_Parameter("墙下部反射系数").Set(wallValue);
                double flooeValue = ParseFinishValue(space.get_Parameter(BuiltInParameter.ROOM_FINISH_FLOOR)) * 100;//地面反射系数
                annotationSymbol.get_Parameter("地面反射系数").Set(flooeValue);

                // Room.Perimeter is in feet; it is stored in metres, like the wall perimeter
                // below.
                annotationSymbol.get_Parameter("房间周长").Set(AssistFunc.feetToMM(room.Perimeter) / 1000);

                annotationSymbol.get_Parameter("墙周长").Set(AssistFunc.feetToMM(GetWallPerimeter(room)) / 1000);
                // Standard illuminance and power density are written only when the room type can
                // be loaded by typeId; otherwise these two keep their previous values.
                if (BuidingTypeClass.GetDataToCreateRoom(typeId))
                {
                    annotationSymbol.get_Parameter("标准照度").Set(Convert.ToDouble(BuidingTypeClass.DataList1.Illuminancestandard));//标准照度
                    annotationSymbol.get_Parameter("标准功率密度").Set(Convert.ToDouble(BuidingTypeClass.DataList1.PowerDensityNowV));//标准功率密度
                }
            }
            catch (Exception)
            {
                MessageBox.Show("为\"房间照明标记\"的参数进行赋值时异常！", "鸿业提示");
                // Rethrown so that btnSure_Click rolls back the whole transaction.
                throw;
            }
        }
        /// <summary>
        /// 获取房间窗面积
        /// </summary>
        /// <param name="room">房间</param>
        private double GetRoomOpeningData(Document m_doc, Room room)
        {
            // Windows are gathered per boundary wall on the room's level and kept only when one of
            // the two offset points lies inside this room, so windows on a shared wall but outside
            // this room's extent are not counted.
            Level level = room.Level;
            double windowArea = 0;
            List<ElementId> wallIDs = new List<ElementId>();
            // Without boundary loops the window area is 0.
            if (room.GetBoundarySegments(new SpatialElementBoundaryOptions()) == null) { return 0; }
            IList<IList<BoundarySegment>> allBoundSegments = room.GetBoundarySegments(new SpatialElementBoundaryOptions());
            foreach (IList<BoundarySegment> segList in allBoundSegments)
            {
                foreach (BoundarySegment seg in segList)
                {
                    Wall wall = seg.Element as Wall;
                    // Each wall is handled once even when it contributes several boundary
                    // segments, so its windows are not added twice.
                    if (wall != null && !wallIDs.Contains(wall.Id))
                    {
                        wallIDs.Add(wall.Id);
                        if (wall != null)
                        {
                            IList<FamilyInstance> doorWindows = WallAssistFunc.GetWallAssoDoorWins(m_doc, wall, BuiltInCategory.OST_Windows, level);
                            if (doorWindows != null)
                            {
                                foreach (FamilyInstance win in doorWindows)
                                {
                                    LocationPoint locaPt = win.Location as LocationPoint;
                                    // The window point is pushed to both sides of the wall because
                                    // its own point lies inside the wall, where IsPointInRoom
                                    // would not find this room.
                                    XYZ posDirection = GetOffsetDoorWinPosition(m_doc, wall, locaPt.Point, 1);//偏移一端
                                    XYZ negDirection = GetOffsetDoorWinPosition(m_doc, wall, locaPt.Point, -1);//偏移另一端
                                    if (room.IsPointInRoom(posDirection) || room.IsPointInRoom(negDirection))
                                    {
                                        FamilySymbol FS = win.Symbol;
                                        if (FS != null)
                                        {
                                            // Height and width come from the window type, in
                                            // metres; a 1.5 m × 1.2 m window adds 1.8 m².
                                            double height = AssistFunc.feetToMM(FS.get_Parameter(BuiltInParameter.FAMILY_HEIGHT_PARAM).AsDouble()) / 1000;//窗高
                                            double width = AssistFunc.feetToMM(FS.get_Parameter(BuiltInParameter.FAMILY_WIDTH_PARAM).AsDouble()) / 1000;//窗宽
                                            double windowSlab = height * width;
                                            windowArea += windowSlab;
                                        }

                                    }
                                }
                            }


                        }

                    }
                }

            }

            // The sum is rounded to two decimals before it is stored.
            return Math.Round(windowArea, 2);

        }
        /// <summary>
        /// 偏移门窗几何点至大样墙面进行顶部判定
        /// </summary>
        /// <param name="m_doc">文档</param>
        /// <param name="wall">门窗所在墙</param>
        /// <param name="OriPos">门窗其实坐标点位</param>
        /// <param name="dir">偏移方向</param>
        private XYZ GetOffsetDoorWinPosition(Document m_doc, Wall wall, XYZ OriPos, int dir)
        {
            // A wall that is neither straight nor an arc keeps this zero vector, which becomes the
            // returned point.
            XYZ NewPos = new XYZ();
            if (WallAssistFunc.GetWallCurveType(wall) == WallCurveType.eLineWall)
            {
                XYZ pos0 = WallAssistFunc.GetStartPt(wall);
                XYZ pos1 = WallAssistFunc.GetEndPt(wall);
                XYZ wallDir = (pos1 - pos0).Normalize();
                // Rotating the wall direction 90° about Z gives the horizontal normal of a
                // straight wall.
                Transform trans = Transform.CreateRotation(XYZ.BasisZ, Math.PI / 2);//90度
                wallDir = trans.OfVector(wallDir);//垂直墙方向向量
                // The offset is 1.5 wall thicknesses, converted from millimetres to feet; a 200 mm
                // wall moves the point 300 mm to the side given by the sign of dir.
                NewPos = OriPos + wallDir * dir * AssistFunc.mmToFeet(WallAssistFunc.GetWallThick(m_doc, wall) * 1.5);//按方向数偏移
            }
            else if (WallAssistFunc.GetWallCurveType(wall) == WallCurveType.eArcWall)
            {
                LocationCurve lc = wall.Location as LocationCurve;
                Arc arc = lc.Curve as Arc;
                if (arc == null) { return null; }
                XYZ pos0 = arc.Center;//圆弧中心
                // For an arc wall the normal at the window is the radial direction from the arc
                // centre.
                XYZ wallDir = (OriPos - pos0).Normalize();//垂直墙方向向量
                NewPos = OriPos + wallDir * dir * AssistFunc.mmToFeet(WallAssistFunc.GetWallThick(m_doc, wall) * 1.5);//按方向数偏移
            }
            return NewPos;
        }
        /// <summary>
        /// 计算墙的周长
        /// </summary>
        /// <param name="room">房间</param>
        private double GetWallPerimeter(Room room)
        {
            // Sums boundary length in feet; the caller converts it to metres.
            double lenth = 0;
            List<ElementId> wallElementIDs = new List<ElementId>();
            if (room.GetBoundarySegments(new SpatialElementBoundaryOptions()) == null) { return 0; }
            IList<IList<BoundarySegment>> allBoundSegments = room.GetBoundarySegments(new SpatialElementBoundaryOptions());
            foreach (List<BoundarySegment> segList in allBoundSegments)
            {
                foreach (BoundarySegment seg in segList)
                {
                    Wall wall = seg.Element as Wall;
                    // Only the first segment met for each wall is counted, so when a wall gives
                    // several segments, the lengths of the later ones are left out.
                    if (wall != null && !wallElementIDs.Contains(wall.Id))
                    {
                        wallElementIDs.Add(wall.Id);
                        lenth = lenth + seg.Curve.Length;
                    }
                }
            }
            return lenth;
        }
        /// <summary>
        /// 获取房间视图
        /// </summary>
        /// <param name="doc">当前文档</param>
        /// <param name="compareRoom">对比的房间</param>
        public ViewPlan GetRoomView(Document doc, Room compareRoom)
        {
            // Returns the first non-template plan view, in collector order, whose visible elements
            // include the room, or null when no view shows it.
            List<Element> vps = RevitFilter.GetElementsOfType(doc, typeof(ViewPlan)).ToElements().ToList();
            foreach (Element ele in vps)
            {
                ViewPlan vp = ele as ViewPlan;
                if (vp.IsTemplate) { continue; }
                // The collector is scoped to the view, so it only returns rooms visible in that
                // plan.
                FilteredElementCollector rooms = RevitFilter.GetElementByCategory(doc, vp.Id, BuiltInCategory.OST_Rooms);
                foreach (Element e in rooms)
                {
                    Room r = e as Room;
                    if (r.Id == compareRoom.Id)
                    {
                        return vp;
                    }
                }
            }
            return null;
       }
        /// <summary>
        /// 获取链接中的房间标记的视图
        /// </summary>
        /// <param name="doc">当前文档</param>
        /// <param name="room">比较的房间</param>
        /// <param name="transform">坐标转换</param>
        /// <param name="tranPoint">房间中的一个点</param>
        /// <param name="viewPlan">放置该房间标记的视图</param>
        public void GetLineRoomView(Document doc, Room room, Autodesk.Revit.DB.Transform transform, out XYZ tranPoint, out ViewPlan viewPlan)
        {
            // The link-space location point is mapped into host coordinates before a level is
            // chosen.
            XYZ curPoint = (room.Location as LocationPoint).Point;
            tranPoint = TransformPoint(curPoint, transform);
            List<double> allLevel = new List<double>();
            //收集当前文档所有的标高
            List<Element> listLevel = RevitFilter.GetElementsOfType(doc, typeof(Level), BuiltInCategory.OST_Levels).ToElements().ToList();
            // Every host level elevation is collected, in feet, for the nearest-level search.
            foreach (Element element in listLevel)
            {
                Level level = element as Level;
                double eleve = level.Elevation;
                allLevel.Add(eleve);
            }
            double findElevation = FindProximal(allLevel, tranPoint.Z);//查找最进的标高
            List<Element> listViewPlan = RevitFilter.GetElementsOfType(doc, typeof(ViewPlan)).ToElements().ToList();
            foreach (Element element in listViewPlan)
            {
                ViewPlan vp = element as ViewPlan;
                // Exact equality works here because findElevation is always one of the collected
                // elevations; the first non-template plan on that level is used.
                if (!vp.IsTemplate && vp.GenLevel.Elevation == findElevation)
                {
                    viewPlan = vp;
                    return;
                }
            }
            // viewPlan is null when no plan view sits on the nearest level; the caller then skips
            // the room.
            viewPlan = null;
        }

        private double FindProximal(List<double> arrays, double target)
        {
            // The list must not be empty, since arrays[0] is read before the loop.
            double closestElement = 0;
            double closestDiff = 0;
            double diff = 0;
            // The loop starts on arrays[0] itself, and the tie branch then sets closestElement to
            // it.
            closestDiff = Math.Abs(target - arrays[0]);
            foreach (double d in arrays)
            {
                diff = (double)d;
                diff = Math.Abs(target - diff);
                // For example, with levels [0, 3, 6] and a target of 1.6 the differences are 1.6,
                // 1.4 and 4.4, so 3 is returned.
                if (diff < closestDiff)
                {
                    closestDiff = diff;  // keep track of how close it is
                    closestElement = d;
                }
                else if (diff == closestDiff)
                {
                    // On a tie the later element wins: with [0, 3] and a target of 1.5 the result
                    // is 3.
                    closestElement = d;
                }
            }
            return closestElement;
        }
        /// <summary>
        /// 得到transform的转换后的点
        /// </summary>
        public XYZ TransformPoint(XYZ point, Autodesk.Revit.DB.Transform transform)
        {
            double x = point.X;
            double y = point.Y;
            double z = point.Z;
            XYZ tBasisX = transform.BasisX;
            XYZ tBasisY = transform.BasisY;
            XYZ tBasisZ = transform.BasisZ;
            XYZ tOrigin = transform.Origin;

            // Computes origin + x·BasisX + y·BasisY + z·BasisZ. For example, identity bases with
            // origin (10, 0, 0) map (1, 2, 3) to (11, 2, 3).
            double newX = (x * tBasisX.X) + y * tBasisY.X + z * tBasisZ.X + tOrigin.X;
            double newY = (x * tBasisX.Y) + y * tBasisY.Y + z * tBasisZ.Y + tOrigin.Y;
            double newZ = (x * tBasisX.Z) + y * tBasisY.Z + z * tBasisZ.Z + tOrigin.Z;

            return new XYZ(newX, newY, newZ);
        }
        /// <summary>
        /// 获取链接房间的几何信息
        /// </summary>
        /// <param name="uiApp">当前应用</param>
        /// <returns>链接房间和链接变换关系的集合</returns>
        public Dictionary<Room, Autodesk.Revit.DB.Transform> GetLinkAllRoom(UIApplication uiApp)
        {
            // Each room is paired with the transform of the link instance it was read through;
            // rooms without a location are left out.
            Dictionary<Room, Autodesk.Revit.DB.Transform> dic_LinkRoom = new Dictionary<Room, Autodesk.Revit.DB.Transform>();
            Document m_doc = uiApp.ActiveUIDocument.Document;
            
            // Link instances are found among the host document's elements in the Revit links
            // category.
            FilteredElementCollector link_Instaces = RevitFilter.GetElementsOfType(m_doc, typeof(Autodesk.Revit.DB.Instance), BuiltInCategory.OST_RvtLinks);
            
            IList<String> linkFilePaths =  Common.GetLinkFilePaths(m_doc);
            foreach (Element element in link_Instaces)
            {
                Autodesk.Revit.DB.Instance link_script = element as Autodesk.Revit.DB.Instance;
                if (link_script != null)
                {
                    //通过获取Transform的坐标系下的方法来获取要坐标转换  的数据
                    Autodesk.Revit.DB.Transform transform = link_script.GetTotalTransform();
                    RevitLinkType rvtLink = m_doc.GetElement(link_script.GetTypeId()) as RevitLinkType;
                    Parameter pm = rvtLink.get_Parameter(BuiltInParameter.REFERENCE_WITHOUT_OPENING_INDICATION);
                    // This sets a parameter on the link type; the call runs inside btnSure_Click's
                    // transaction, so the change is committed or rolled back with the tags.
                    pm.Set(1);

                    // The instance name is cut before ".rvt" to get the file name that is searched
                    // for in the link paths.
                    string name = link_script.Name.Substring(0,link_script.Name.IndexOf(".rvt"));//链接文件名称
                    string allpath = "";//要链接文件的路径
                    // Each path containing that name overwrites allpath, so the last match in the
                    // list is used.
                    foreach (String p in linkFilePaths)
                    {
                        if (p.Contains(name))
                        {
                            allpath = p;
                        }
                    }
                    // The linked model is opened by path to read its rooms.
                    Document doc = uiApp.Application.OpenDocumentFile(allpath);//模型文件没有打开则自动打开且不激活 

                    FilteredElementCollector rooms = new FilteredElementCollector(doc);
                    rooms.OfCategory(BuiltInCategory.OST_Rooms);
                    foreach (Element element2 in rooms)
                    {
                        Room room = element2 as Room;
                        // Rooms whose Location is null are skipped, because the callers read a
                        // location point from each room they receive.
                        if (room.Location !=null)
                        {
                            dic_LinkRoom.Add(room, transform);
                        }
                    }
                }
            }
            return dic_LinkRoom;
        }
    }
}
