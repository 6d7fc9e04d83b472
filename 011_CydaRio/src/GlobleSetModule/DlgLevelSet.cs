/*
 * Edits the levels of the active Revit document in a dialog, working on an in-memory copy and
 * writing back only when OK is clicked. At load every Level is read into a LevelsDataSource row,
 * the rows are sorted, and each becomes one list view item; after every refresh, item i in
 * lvLevels is row i in systemLevelsDatum, and each handler relies on that. Apply, add-above,
 * add-below, batch modify and delete change names, elevations and heights in that list and
 * re-propagate elevations up or down the stack. While doing so they record touched original ids in
 * modifiedLevelIds, removed ones in deletedLevelIds and new rows in newCreateLevels. The OK
 * handler replays these records against the document: deletions first, then edits, then creations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Assist;

namespace CydaRio.GlobleSetModule
{
    /// <summary>
    /// 修改楼层对话框
    /// </summary>
    public partial class DlgLevelSet : System.Windows.Forms.Form
    {
        /// <summary>
        /// 当前的单位缺省设置
        /// </summary>
        Autodesk.Revit.DB.DisplayUnitType UnitType;

        /// <summary>
        /// Revit应用程序
        /// </summary>
        private Autodesk.Revit.UI.UIApplication m_application;

        /// <summary>
        /// Revit文档
        /// </summary>
        private Document m_docment;
        /// <summary>
        /// 系统存储的楼层信息,用于和楼层列表关联
        /// </summary>
        private List<LevelsDataSource> systemLevelsDatum;

        //记录进入界面时的楼层Id
        private List<int> orignalLevelIds;

        /// <summary>
        /// 存放新创建的楼层数据源
        /// </summary>
        private List<LevelsDataSource> newCreateLevels;

        /// <summary>
        /// 用于保存删除掉的楼层(只保存在OrignalLevelIds中存在的，已有的楼层)，Id
        /// </summary>
        private List<int> deletedLevelIds;

        /// <summary>
        /// 用于保存标高变化了的楼层，只保存在OrignalLevelIds中存在的楼层
        /// </summary>
        private List<int> modifiedLevelIds;

        /// <summary>
        /// 在鼠标抬起之前保存当前选择项
        /// </summary>
        private List<int> arSelectedIndex;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="app">Revit应用程序</param>
        public DlgLevelSet(UIApplication app)
        {
            m_application = app;
            m_docment = app.ActiveUIDocument.Document;
            // systemLevelsDatum holds the rows shown and orignalLevelIds the ids present when the
            // dialog opened; the other three lists start empty and collect pending deletions,
            // edits and creations for btnOK_Click.
            systemLevelsDatum = new List<LevelsDataSource>();
            orignalLevelIds = new List<int>();
            newCreateLevels = new List<LevelsDataSource>();
            deletedLevelIds = new List<int>();
            modifiedLevelIds = new List<int>();

            // InitializeComponent must run first because InitLevelListView fills lvLevels and the
            // edit boxes.
            InitializeComponent();
            InitLevelListView();
            // The style combo is filled only after the first row is shown, and InitLevelType
            // leaves its first entry selected.
            InitLevelType();//初始化允许的楼层样式
        }

        private void DlgLevelSet_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 初始化楼层列表
        /// </summary>
        private void InitLevelListView()
        {
            // Any exception while reading levels is caught without a message, so the dialog can
            // open with an empty or partial list.
            try
            {

                //获取长度单位
                UnitType = global::Assist.RevitVersionFuncs.GetDisplayUnitType(m_docment, Autodesk.Revit.DB.UnitType.UT_Length);

                // Collects every Level element in the document; each becomes one row keyed by its
                // integer id.
                FilteredElementCollector levels = new FilteredElementCollector(m_docment);
                ICollection<Element> eles = levels.OfClass(typeof(Level)).ToElements();

                //创建系统存储数据源
                for (int i = 0; i < eles.Count; i++)
                {
                    Level level = eles.ElementAt(i) as Level;
                    LevelsDataSource lds = new LevelsDataSource();
                    lds.LevelIDValue = level.Id.IntegerValue;

                    lds.Name = level.Name;
                    Parameter para = level.get_Parameter(BuiltInParameter.LEVEL_ELEV);
                    // The elevation is converted from internal units to the document's display
                    // length unit, then rounded to one decimal by formatting and re-parsing, e.g.
                    // 3000.04 becomes "3000.0" and then 3000, so the stored value matches what the
                    // boxes show with "0.0".
                    double value = WelviVio.Revit.UnitConvert.CovertFromAPI(UnitType, para.AsDouble());
                    double v = double.Parse(value.ToString("#.0"));//保证它和界面上是一致的

                    lds.Elevation = v;
                    lds.Type = level.LevelType.Name;

                    systemLevelsDatum.Add(lds);
                    // orignalLevelIds lets later steps tell levels that exist in the document,
                    // which must be edited or deleted there, from rows created in this dialog.
                    orignalLevelIds.Add(lds.LevelIDValue);
                }

                // After sorting, the rest of the class treats row i-1 as the level directly above
                // row i.
                LevelsDataComparer comparer = new LevelsDataComparer();
                systemLevelsDatum.Sort(comparer);

                for (int i = 0; i < systemLevelsDatum.Count; i++)
                {
                    LevelsDataSource lds = systemLevelsDatum.ElementAt(i);
                    // A row's height is the gap up to the row above: previous elevation minus its
                    // own. Example: elevations 6000, 3000, 0 give heights 0, 3000, 3000; the top
                    // row has nothing above and gets 0.
                    if (i == 0)
                    {
                        lds.LevelHeight = 0.0;
                    }
                    else
                    {
                        LevelsDataSource lastLds = systemLevelsDatum.ElementAt(i - 1);
                        double chideng = lastLds.Elevation - lds.Elevation;
                        lds.LevelHeight = chideng;
                    }

                }
                RefreshLevelListView();
                // Selecting the first row fires lvLevels_ItemSelectionChanged; RefreshLevelInfo
                // also fills the edit boxes for it directly.
                if (lvLevels.Items.Count > 0)
                {
                    lvLevels.Items[0].Selected = true;
                    RefreshLevelInfo(systemLevelsDatum.ElementAt(0));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 刷新视图，将系统存储的数据刷新到视图
        /// </summary>
        private void RefreshLevelListView()
        {
            // Rebuilds every item from systemLevelsDatum in list order, which keeps item indices
            // equal to list indices; the selection is lost, so callers reselect afterwards.
            lvLevels.Items.Clear();
            for (int i = 0; i < systemLevelsDatum.Count; i++)
            {
                LevelsDataSource lds = systemLevelsDatum.ElementAt(i);
                // The top row's height is forced to 0 on every refresh, whatever an edit set it
                // to.
                if (i == 0)
                {
                    lds.LevelHeight = 0.0;
                }
                ListViewItem lvItem = new ListViewItem();
                lvItem.Text = lds.Name;
                ListViewItem.ListViewSubItem lvItemSub1 = new ListViewItem.ListViewSubItem();
                // Columns are name, elevation, height and style; here numbers use default
                // formatting, while RefreshLevelInfo formats them with one decimal.
                lvItemSub1.Text = lds.Elevation.ToString();//显示真实的楼层高度
                lvItem.SubItems.Add(lvItemSub1);
                ListViewItem.ListViewSubItem lvItemSub2 = new ListViewItem.ListViewSubItem();
                lvItemSub2.Text = lds.LevelHeight.ToString();
                lvItem.SubItems.Add(lvItemSub2);
                ListViewItem.ListViewSubItem lvItemSub3 = new ListViewItem.ListViewSubItem();
                lvItemSub3.Text = lds.Type;
                lvItem.SubItems.Add(lvItemSub3);
                lvLevels.Items.Add(lvItem);
            }
        }

        /// <summary>
        /// 刷新视图，将系统存储的数据刷新到视图
        /// </summary>
        /// <param name="info">楼层信息</param>
        private void RefreshLevelInfo(LevelsDataSource info)
        {
            tbName.Text = info.Name;
            tbEle.Text = info.Elevation.ToString("0.0");
            tbHeight.Text = info.LevelHeight.ToString("0.0");
            cmbSymType.Text = info.Type;
        }

        /// <summary>
        /// 设置Revit原有的楼层名称、标高、类型
        /// </summary>
        /// <param name="levelName">楼层名称</param>
        /// <param name="levelElevation">楼层标高</param>
        /// <param name="type">类型名称</param>
        public bool SetLevel(int levelIDValue, string levelName, double levelElevation, string type)
        {
            // Writes an existing level's elevation, name and style in that order; any exception
            // returns false, and steps already done stay applied, so a rejected name still leaves
            // the new elevation in place.
            try
            {
                ElementId id = new ElementId(levelIDValue);
                Level level = RevitVersionFuncs.GetElement(m_docment, id) as Level;
                Parameter para = level.get_Parameter(BuiltInParameter.LEVEL_ELEV);
                // SetValueString reads the text in the document's display units, matching the
                // converted values held in the rows.
                para.SetValueString(levelElevation.ToString());
                level.Name = levelName;

                // GetLevelTypeId returns null when no style has that name.
                LevelType levelType = RevitVersionFuncs.GetElement(m_docment, GetLevelTypeId(type)) as LevelType;
                level.LevelType = levelType;

                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// 判断名称是否已存在
        /// </summary>
        /// <param name="name">楼层名称</param>
        /// <returns>true:已存在；false:不存在</returns>
        private bool LevelExist(string name)
        {
            // Checks every row now in the list, including rows added in this dialog but not yet
            // created; rows already deleted are no longer there.
            foreach (LevelsDataSource lds in systemLevelsDatum)
            {
                if (name.CompareTo(lds.Name) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 创建楼层
        /// </summary>
        /// <param name="levelName">楼层名称</param>
        /// <param name="levelElevation">楼层标高</param>
        /// <param name="type">类型名称</param>
        public void CreateLevel(string  levelName, double levelElevation, string type)
        {
            // NewLevel takes internal units, so the elevation is written again through
            // SetValueString below, which reads it in display units as SetLevel does.
            Level level = m_docment.Create.NewLevel(levelElevation);
            Parameter para = level.get_Parameter(BuiltInParameter.LEVEL_ELEV);
            para.SetValueString(levelElevation.ToString());
            level.Name = levelName;
            LevelType levelType = RevitVersionFuncs.GetElement(m_docment, GetLevelTypeId(type)) as LevelType;
            level.LevelType = levelType;

            // Creates a floor plan view for the new level, named after it, through
            // RevitVersionFuncs.NewViewPlan.
            RevitVersionFuncs.NewViewPlan(m_docment, levelName, level, ViewPlanType.FloorPlan);
        }

        /// <summary>
        /// 删除楼层
        /// </summary>
        /// <param name="IDValueOfLevel">楼层Id</param>
        public void DeleteLevel(int IDValueOfLevel)
        {
            // Deletes from the document at once; btnOK_Click calls this only for ids queued in
            // deletedLevelIds.
            ElementId id = new ElementId(IDValueOfLevel);
            m_docment.Delete(id);
        }

        /// <summary>
        /// 初始化样式列表
        /// </summary>
        public void InitLevelType()
        {
            // Gets level types of the level-head category; a name is added once even if several
            // types share it, and the first entry is selected when any exist.
            var levelTypes = ElementFiltering.FindSpecialElements(m_docment, typeof(LevelType), BuiltInCategory.OST_LevelHeads);

            string typeName;
            foreach (var item in levelTypes)
            {
                var levelType = item as LevelType;
                typeName = levelType.Name;
                if (!cmbSymType.Items.Contains(typeName))
                {
                    cmbSymType.Items.Add(typeName);
                }
            }

            if (cmbSymType.Items.Count > 0)
            {
                cmbSymType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 根据提供的标头名称，返回对应的标头ID
        /// </summary>
        /// <param name="levelTypeName">标头名称</param>
        /// <returns>标头Id</returns>
        public ElementId GetLevelTypeId(string levelTypeName)
        {
            // Returns the id of the first level type whose name matches exactly, or null when none
            // does; the document is queried on every call.
            var levelTypes = ElementFiltering.FindSpecialElements(m_docment, typeof(LevelType), BuiltInCategory.OST_LevelHeads);

            string typeName;
            ElementId typeId = null;
            foreach (var item in levelTypes)
            {
                var levelType = item as LevelType;
                typeName = levelType.Name;
                if (typeName.Equals(levelTypeName))
                {
                    typeId = levelType.Id;
                    break;
                }
            }

            return typeId;
        }

        /// <summary>
        /// 获取Id对应的当前楼层相关信息
        /// </summary>
        /// <param name="id">楼层Id</param>
        /// <returns>楼层信息</returns>
        private LevelsDataSource GetLevelInfoById(int id)
        {
            // Linear search by id; returns null for ids whose row has been removed from the list.
            foreach (LevelsDataSource lds in systemLevelsDatum)
            {
                if (lds.LevelIDValue == id)
                {
                    return lds;
                }
            }
            return null;
        }

        private void btnMultAdd_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 应用设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnApply_Click(object sender, EventArgs e)
        {
            //判断高度是否合法
            if (!global::Assist.StringUtil.isNumberic2(tbHeight.Text))
            {
                // Height is checked with StringUtil.isNumberic2 and elevation with double.TryParse
                // before anything changes.
                MessageBox.Show("楼层高度只能是正实数！");
                tbHeight.Focus();
                return;
            }

            double temp = 0.0;
            if (!double.TryParse(tbEle.Text, out temp))
            {
                MessageBox.Show("底标高只能为实数！");
                tbEle.Focus();
                return;
            }

            // Edits apply to the first selected row; with nothing selected the click does nothing.
            if (lvLevels.SelectedItems.Count <= 0)
            {
                return;
            }

            int index = lvLevels.SelectedItems[0].Index;

            // The name must differ from every other row's; the selected row may keep its own.
            for (int i = 0; i < systemLevelsDatum.Count; i++)
            {
                LevelsDataSource lds1 = systemLevelsDatum.ElementAt(i);
                if (index != i && lds1.Name.CompareTo(tbName.Text) == 0)
                {
                    MessageBox.Show("楼层名已存在，请重新设置楼层名称！");
                    tbName.Focus();
                    return;
                }
            }
            LevelsDataSource lds = systemLevelsDatum.ElementAt(index);

            //把界面的修改保存到数据源
            lds.Name = tbName.Text;
            // The row takes all four fields, then the elevations of the other rows are recomputed
            // from it so the stack stays consistent.
            lds.Elevation = Convert.ToDouble(tbEle.Text);//只有在数据源更新之后才修改存储的相对楼层
            lds.LevelHeight = Convert.ToDouble(tbHeight.Text);
            lds.Type = cmbSymType.SelectedItem.ToString();


            // Only ids of levels that existed at open go into modifiedLevelIds; new rows are
            // written later by CreateLevel with their final values anyway.
            if (orignalLevelIds.Contains(lds.LevelIDValue) && !modifiedLevelIds.Contains(lds.LevelIDValue))
            {
                modifiedLevelIds.Add(lds.LevelIDValue);
            }


            //修改被修改了楼层后面楼层标高
            for (int i = index - 1; i >= 0; i--)
            {
                // Walking upward, each row's elevation becomes the elevation plus height of the
                // row just below it, and heights are kept. Example: A 6000, B 3000 height 3000, C
                // 0 height 3000; applying B with elevation 3500 and height 3000 sets A to 6500.
                LevelsDataSource l_lds = systemLevelsDatum.ElementAt(i);
                l_lds.Elevation = lds.Elevation + lds.LevelHeight;

                if (orignalLevelIds.Contains(l_lds.LevelIDValue) && !modifiedLevelIds.Contains(l_lds.LevelIDValue))
                {
                    modifiedLevelIds.Add(l_lds.LevelIDValue);
                }
                lds = l_lds;
            }
            //修改被修改了楼层对应的楼层高度

            lds = systemLevelsDatum.ElementAt(index);
            for (int i = index + 1; i < systemLevelsDatum.Count; i++)
            {
                // Walking downward, each row's elevation becomes the row above's elevation minus
                // its own height; in the example C becomes 3500 - 3000 = 500.
                LevelsDataSource l_lds = systemLevelsDatum.ElementAt(i);
                l_lds.Elevation = lds.Elevation - l_lds.LevelHeight;
                if (orignalLevelIds.Contains(l_lds.LevelIDValue) && !modifiedLevelIds.Contains(l_lds.LevelIDValue))
                {
                    modifiedLevelIds.Add(l_lds.LevelIDValue);
                }
                lds = l_lds;
            }
            RefreshLevelListView();
            lvLevels.Focus();
            // Reselecting after the refresh fires lvLevels_ItemSelectionChanged, which reloads the
            // edit boxes from the stored values.
            lvLevels.Items[index].Selected = true;
        }

        /// <summary>
        /// 向上添加标高线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Adding above needs a selected row and a numeric elevation in tbEle, which goes to
            // DlgMultAddLevels with mode 0 together with the current rows.
            if (lvLevels.SelectedItems.Count <= 0)
            {
                MessageBox.Show("请先在楼层列表中选定要插入的楼层位置！");
                return;
            }
            int index = lvLevels.SelectedItems[0].Index;

            double el = 0.0;
            if (!double.TryParse(tbEle.Text, out el))
            {
                MessageBox.Show("底标高只能为实数！");
                tbEle.Focus();
                return;
            }
            using (DlgMultAddLevels dlgMultAddLevels = new DlgMultAddLevels(m_application, systemLevelsDatum, el, 0))
            {
                DialogResult dr = dlgMultAddLevels.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    // t keeps the original selected index, because index advances as rows are
                    // inserted.
                    int t = index;//用于控制标高的变化
                    if (t == 0)//在最顶层添加
                    {
                        // When adding above the top row, that row stops being the top, so it takes
                        // the first new level's height instead of 0.
                        LevelsDataSource lefirst = systemLevelsDatum.ElementAt(0);
                        lefirst.LevelHeight = dlgMultAddLevels.newLevelsDatum.ElementAt(0).LevelHeight;
                    }
                    foreach (LevelsDataSource newLevel in dlgMultAddLevels.newLevelsDatum)
                    {
                        // A name used by any row, including new levels inserted earlier in this
                        // loop, gets apostrophes appended until unique, e.g. "1F" becomes "1F'" or
                        // "1F''".
                        while (LevelExist(newLevel.Name))//如果有重名，则在其后添加 ' 
                        {
                            newLevel.Name = newLevel.Name + "'";
                        }
                        // Inserting at index and then incrementing keeps the new levels in the
                        // order DlgMultAddLevels returned them, all above the selected row, which
                        // ends up at t plus the number of new levels.
                        systemLevelsDatum.Insert(index, newLevel);
                        // newCreateLevels holds what CreateLevel will write on OK; deleting the
                        // row later removes it from here too.
                        newCreateLevels.Add(newLevel);

                        index++;
                    }

                    //修改标高
                    for (int i = 0; i < t; i++)
                    {
                        // Rows 0 to t-1 were above the insertion point and keep those indices, so
                        // each is raised by totalH. Example: inserting levels totalling 6000 above
                        // row 2 raises rows 0 and 1 by 6000.
                        LevelsDataSource lds = systemLevelsDatum.ElementAt(i);
                        lds.Elevation += dlgMultAddLevels.totalH;
                        if (orignalLevelIds.Contains(lds.LevelIDValue) && !modifiedLevelIds.Contains(lds.LevelIDValue))
                        {
                            modifiedLevelIds.Add(lds.LevelIDValue);
                        }
                    }
                    if (t == 0)
                    {
                        // When inserting at the top, the first new level is now row 0 and gets
                        // height 0.
                        LevelsDataSource lds0 = systemLevelsDatum.ElementAt(0);
                        lds0.LevelHeight = 0;
                    }
                    RefreshLevelListView();
                    lvLevels.Focus();
                    // index now points at the originally selected row.
                    lvLevels.Items[index].Selected = true;
                }
            }
        }

        private void btnAddDown_Click(object sender, EventArgs e)
        {
            if (lvLevels.SelectedItems.Count <= 0)
            {
                MessageBox.Show("请先在楼层列表中选定要插入的楼层位置！");
                return;
            }
            // i is the insertion point, one past the selected row, and advances with each new
            // level.
            int index = lvLevels.SelectedItems[0].Index;
            int i = index + 1;


            double el = 0.0;
            if (!double.TryParse(tbEle.Text, out el))
            {
                MessageBox.Show("底标高只能为实数！");
                tbEle.Focus();
                return;
            }
            using (DlgMultAddLevels dlgMultAddLevels = new DlgMultAddLevels(m_application, systemLevelsDatum, el, 1))
            {
                DialogResult dr = dlgMultAddLevels.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    bool IsLastLevel = (index == lvLevels.Items.Count - 1) ? true : false;//是否为最底的一个楼层
                    foreach (LevelsDataSource newLevel in dlgMultAddLevels.newLevelsDatum)
                    {
                        while (LevelExist(newLevel.Name))//如果有重名，则在其后添加 ' 
                        {
                            newLevel.Name = newLevel.Name + "'";
                        }


                        // For the bottom row new levels are appended; otherwise each goes after
                        // the previous one, keeping the dialog's order below the selected row.
                        if (IsLastLevel)
                        {
                            systemLevelsDatum.Add(newLevel);
                        }
                        else
                        {
                            systemLevelsDatum.Insert(i, newLevel);
                        }
                        newCreateLevels.Add(newLevel);

                        i++;
                    }
                    // After the loop i is the first old row below the new levels; every row from
                    // there down is lowered by totalH. Example: levels totalling 6000 added below
                    // row 1 of five lower old rows 2 to 4 by 6000.
                    for (int j = i; j < systemLevelsDatum.Count; j++)
                    {
                        LevelsDataSource lds = systemLevelsDatum.ElementAt(j);
                        lds.Elevation -= dlgMultAddLevels.totalH;
                        if (orignalLevelIds.Contains(lds.LevelIDValue) && !modifiedLevelIds.Contains(lds.LevelIDValue))
                        {
                            modifiedLevelIds.Add(lds.LevelIDValue);
                        }
                    }
                    RefreshLevelListView();
                    lvLevels.Focus();
                    // The selected row keeps its index because every insertion was below it.
                    lvLevels.Items[index].Selected = true;
                }
            }
        }

        /// <summary>
        /// 批量修改选中的楼层
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMultModify_Click(object sender, EventArgs e)
        {
            // Gathers the selected rows in selection order for DlgMultModify.
            List<LevelsDataSource> selectedLevels = new List<LevelsDataSource>();
            //获取多选的信息
            for (int j = 0; j < lvLevels.SelectedItems.Count; j++)
            {
                int index2 = lvLevels.SelectedItems[j].Index;
                LevelsDataSource lds1 = systemLevelsDatum.ElementAt(index2);
                selectedLevels.Add(lds1);
            }
            using (DlgMultModify mm = new DlgMultModify(m_application, ref selectedLevels))
            {
                DialogResult dr = mm.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    //有修改了的选项
                    for (int j = 0; j < selectedLevels.Count; j++)
                    {
                        LevelsDataSource preLevel = selectedLevels.ElementAt(j);
                        // Each selected original level is recorded as modified whether or not the
                        // dialog changed it.
                        if (orignalLevelIds.Contains(preLevel.LevelIDValue) && !modifiedLevelIds.Contains(preLevel.LevelIDValue))
                        {
                            modifiedLevelIds.Add(preLevel.LevelIDValue);
                        }

                        // The row's position is found with IsEqual; if nothing matches, index1
                        // stays 0, and a row at the top gets height 0.
                        int index1 = 0;
                        for (int m = 0; m < systemLevelsDatum.Count; m++)
                        {
                            if (preLevel.IsEqual(systemLevelsDatum.ElementAt(m)))
                            {

                                index1 = m;
                                if (index1 == 0)
                                {
                                    preLevel.LevelHeight = 0;
                                }
                                break;
                            }
                            
                        }

                        #region 修改相关楼层
                        // mm.type picks the direction: 0 recomputes rows above (elevation plus
                        // height of the row below), 1 recomputes rows below (elevation above minus
                        // own height), as in btnApply_Click. Rows are handled in selection order,
                        // so propagation from a later row can recompute elevations set for an
                        // earlier one.
                        if (mm.type == 0)
                        {
                            for (int n = index1 - 1; n >= 0; n--)
                            {
                                LevelsDataSource lds = systemLevelsDatum.ElementAt(n);
                                lds.Elevation = preLevel.Elevation + preLevel.LevelHeight;
                                if (orignalLevelIds.Contains(lds.LevelIDValue) && !modifiedLevelIds.Contains(lds.LevelIDValue))
                                {
                                    modifiedLevelIds.Add(lds.LevelIDValue);
                                }
                                preLevel = lds;
                            }
                        }
                        else if (mm.type == 1)
                        {
                            for (int n = index1 + 1; n < systemLevelsDatum.Count; n++)
                            {
                                LevelsDataSource lds = systemLevelsDatum.ElementAt(n);
                                lds.Elevation = preLevel.Elevation - lds.LevelHeight;
                                if (orignalLevelIds.Contains(lds.LevelIDValue) && !modifiedLevelIds.Contains(lds.LevelIDValue))
                                {
                                    modifiedLevelIds.Add(lds.LevelIDValue);
                                }
                                preLevel = lds;
                            }
                        }
                        #endregion
                    }

                    RefreshLevelListView();
                    lvLevels.Focus();
                    // Reselecting row 0 in code does not raise lvLevels_MouseUp, so the single-row
                    // control states are set here by hand, with height disabled as for the top
                    // row.
                    lvLevels.Items[0].Selected = true;

                    tbEle.Enabled = true;
                    tbHeight.Enabled = false;
                    tbName.Enabled = true;
                    cmbSymType.Enabled = true;
                    btnApply.Enabled = true;
                    btnAdd.Enabled = true;
                    btnAddDown.Enabled = true;
                    btnMultModify.Enabled = false;
                }
            }
        }

        /// <summary>
        /// 删除楼层
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDel_Click(object sender, EventArgs e)
        {
            // Deletion needs a selection and is refused when only one row exists.
            if (lvLevels.SelectedItems.Count <= 0)
            {
                MessageBox.Show("请先在楼层列表中选定要删除的楼层！");
                return;
            }
            if (1 == systemLevelsDatum.Count)
            {
                MessageBox.Show("不允许删除唯一的楼层！");
                return;
            }

            List<LevelsDataSource> deleteLds = new List<LevelsDataSource>();

            int Index = 0;
            for (int i = 0; i < lvLevels.SelectedItems.Count; i++)
            {
                Index = lvLevels.SelectedItems[i].Index;
                LevelsDataSource lds = systemLevelsDatum.ElementAt(Index);


                // The level of the floor plan now open cannot be deleted; this ends the click with
                // a message.
                if (global::Assist.AssistFunc.GetCurrentViewType(m_docment) == ViewType.FloorPlan && lds.LevelIDValue == global::Assist.AssistFunc.GetCurrentViewLevel(m_docment).Id.IntegerValue)
                {
                    MessageBox.Show("不允许删除当前打开的楼层！");
                    return;
                }

                //如果选中的楼层在刚创建列表中，则从刚创建列表中删除
                if (newCreateLevels.Contains(lds))
                {
                    // A row created in this dialog is dropped from newCreateLevels so OK does not
                    // create it.
                    newCreateLevels.Remove(lds);
                }



                // Every row above the deleted one is lowered by its height, closing the gap.
                // Example: A 6000, B 3000 height 3000, C 0; deleting B lowers A to 3000, and C's
                // height of 3000 still matches the new gap.
                for (int j = Index - 1; j >= 0; j--)
                {
                    LevelsDataSource l_lds = systemLevelsDatum.ElementAt(j);
                    l_lds.Elevation -= lds.LevelHeight;
                    if (orignalLevelIds.Contains(l_lds.LevelIDValue) && !modifiedLevelIds.Contains(l_lds.LevelIDValue))
                    {
                        modifiedLevelIds.Add(l_lds.LevelIDValue);
                    }

                }
                // Rows are removed only after the loop, so selected item indices stay valid
                // against systemLevelsDatum while iterating.
                deleteLds.Add(lds);
                //将删除了的Id先保存在DeletedLevelIds中
                if (orignalLevelIds.Contains(lds.LevelIDValue))
                {
                    // Only levels that existed at open are queued for deletion from the document.
                    deletedLevelIds.Add(lds.LevelIDValue);
                }

            }

            foreach (LevelsDataSource lds in deleteLds)
            {
                systemLevelsDatum.Remove(lds);
            }

            RefreshLevelListView();
            lvLevels.Focus();
            // Selects the row above the last processed one, or row 0, clamped to the last row;
            // deleting row 0 selects the new row 0.
            int index1 = (Index == 0) ? 0 : (Index - 1);
            if (index1 >= lvLevels.Items.Count)
            {
                index1 = lvLevels.Items.Count - 1;
            }
            lvLevels.Items[index1].Selected = true;
        }

        /// <summary>
        /// 结束视图，确认更改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            //执行延迟删除
            foreach (int Id in deletedLevelIds)
            {
                // Deletions run first, freeing their names before existing levels are renamed and
                // new ones created.
                DeleteLevel(Id);
            }
            #region 修改楼层信息
            List<LevelsDataSource> needModify = new List<LevelsDataSource>();//如果修改失败，则要重新处理
            foreach (int Id in modifiedLevelIds)//修改原有楼层
            {
                // Ids of rows deleted after being edited return null here and are skipped.
                LevelsDataSource lds = GetLevelInfoById(Id);
                if (lds != null)
                {
                    // When an update fails, for example because another level still holds the
                    // target name, "TempName" is prefixed and the level set again, to be revisited
                    // after all others. Example: swapping "L1" and "L2", L1 first becomes
                    // "TempNameL2", L2 then becomes "L1", and the second pass renames "TempNameL2"
                    // to "L2".
                    if (!SetLevel(lds.LevelIDValue, lds.Name, lds.Elevation, lds.Type))
                    {
                        lds.Name = "TempName" + lds.Name;
                        needModify.Add(lds);
                        SetLevel(lds.LevelIDValue, lds.Name, lds.Elevation, lds.Type);//修改成临时名
                    }
                }
            }
            //再次修改修改失败的那些名称
            foreach (LevelsDataSource lds in needModify)
            {
                // Remove(0, 8) strips the eight characters of "TempName", restoring the name the
                // row should have.
                lds.Name = lds.Name.Remove(0, 8);
                SetLevel(lds.LevelIDValue, lds.Name, lds.Elevation, lds.Type);
            }
            #endregion
            //执行创建楼层
            foreach (LevelsDataSource newLevel in newCreateLevels)
            {
                // New levels are created last, after existing levels hold their final names, using
                // the row values as they stand at OK.
                CreateLevel(newLevel.Name, newLevel.Elevation, newLevel.Type);
            }
        }

        private void lvLevels_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Fires on deselection as well as selection, so the boxes show whichever item changed
            // last; the item index is used directly into systemLevelsDatum.
            int index = e.ItemIndex;
            LevelsDataSource lds = systemLevelsDatum.ElementAt(index);

            RefreshLevelInfo(lds);

            // The top row's height is read-only because there is no level above it.
            if (index == 0)
            {
                tbHeight.ReadOnly = true;
            }
            else
            {
                tbHeight.ReadOnly = false;
            }
        }

        private void tbName_Leave(object sender, EventArgs e)
        {

        }

        private void rbSetEle_CheckedChanged(object sender, EventArgs e)
        {
            // These two handlers make elevation and height editable one at a time; both radio
            // buttons are hidden in the designer.
            tbEle.ReadOnly = false;
            tbHeight.ReadOnly = true;
        }

        private void rbSetHeight_CheckedChanged(object sender, EventArgs e)
        {
            tbEle.ReadOnly = true;
            tbHeight.ReadOnly = false;
        }

        private void tbHeight_Leave(object sender, EventArgs e)
        {
        }

        private void tbEle_Leave(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 鼠标点击之前先保存当前选中的项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvLevels_MouseDown(object sender, MouseEventArgs e)
        {
            // Snapshots the selected indices before the click changes the selection, for
            // lvLevels_MouseUp to restore.
            arSelectedIndex = new List<int>();
            if (lvLevels.SelectedItems.Count > 0)
            {
                arSelectedIndex.Clear();
                for (int i = 0; i < lvLevels.SelectedItems.Count; i++)
                {
                    int index = (lvLevels.SelectedItems[i]).Index;
                    arSelectedIndex.Add(index);
                }
            }
        }

        private void lvLevels_MouseUp(object sender, MouseEventArgs e)
        {
            // A click on empty space clears the selection; the snapshot is reselected so at least
            // one row stays selected.
            if (lvLevels.SelectedItems.Count == 0)
            {
                for (int i = 0; i < arSelectedIndex.Count; i++)
                {
                    int index = arSelectedIndex.ElementAt(i);
                    lvLevels.Items[index].Selected = true;
                }
                return;
            }
            // One selected row enables single-row editing, with height disabled on the top row;
            // several rows disable it and enable batch modify instead.
            if (lvLevels.SelectedItems.Count == 1)
            {
                int index = lvLevels.SelectedItems[0].Index;
                if (index == 0)
                {
                    tbHeight.Enabled = false;
                }
                else
                {
                    tbHeight.Enabled = true;
                }
                tbEle.Enabled = true;
                tbName.Enabled = true;
                cmbSymType.Enabled = true;
                btnApply.Enabled = true;
                btnAdd.Enabled = true;
                btnAddDown.Enabled = true;
                btnMultModify.Enabled = false;
            }
            else
            {
                tbEle.Enabled = false;
                tbHeight.Enabled = false;
                tbName.Enabled = false;
                cmbSymType.Enabled = false;
                btnApply.Enabled = false;
                btnAdd.Enabled = false;
                btnAddDown.Enabled = false;
                btnMultModify.Enabled = true;
            }
        }
    }
}
