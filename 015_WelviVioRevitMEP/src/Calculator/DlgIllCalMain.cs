/*
 * Runs the lighting-calculation dialog for the utilisation-factor method: one tab per building
 * level, each holding an embedded DlgIllCalData form whose illCalDataSet.listIllCalData holds the
 * room, lamp, light-source and result records shown in its grid. Toolbar buttons either close the
 * dialog with OK and a selectionMethod code that the caller reads, or act on the tab data
 * directly: deleting a room, bulk-editing heights and factors, saving to or loading from an .ill
 * XML file, and passing every tab's records to WriteWord. Each tab's embedded form is found by the
 * control key "DlgIllCalData", which CreateTabPage assigns, and the tab's Name is the level name,
 * which save and load use as the Level attribute. On Load the form creates the tab for the active
 * view's level, and on Shown and on each tab change it selects the last grid row and refreshes
 * that row's detail panels.
 */
namespace WelviVio.Revit.MEP.Calculator
{
    #region NameSpace

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Electrical;
    using Autodesk.Revit.UI;

    using WelviVio.LIB;
    using WelviVio.Revit.MEP.Electric.Calculator;

    #endregion

    /// <summary>
    /// Modal host dialog; the form itself stores no room records, since every handler reaches the
    /// data through the DlgIllCalData embedded in the selected tab or in each tab.
    /// </summary>
    public class DlgIllCalMain : System.Windows.Forms.Form
    {
        #region Field

        /// <summary>
        /// Nothing in InitializeComponent assigns this container, so it stays null and the null
        /// check in Dispose skips it.
        /// </summary>
        private IContainer components;
        #endregion

        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbSelRoomTag;
        private ToolStripButton tsbSelRoomTags;
        private ToolStripButton tsbSelAllRoomTags;
        private ToolStripButton tsbWord;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton tsbLightLibrary;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton tsbSave;
        private ToolStripButton tsbLoad;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton tsbQuit;
        /// <summary>
        /// Holds one TabPage per level, and each page's Name and Text are both the level name;
        /// TabPages[name] lookups and the Level attribute in the XML file depend on that.
        /// </summary>
        public TabControl tabLevels;
        public ToolStripButton tsbMultiModify;
        public ToolStrip toolStrip1;
        /// <summary>
        /// Starts disabled in the designer; the delete handler disables it again once no grid row
        /// is selected.
        /// </summary>
        public ToolStripButton tsbDelRoomTag;
        private ToolStripSeparator toolStripSeparator6;

        /// <summary>
        /// These three are captured once in the constructor, so a later change of the active view
        /// in the host session does not move the default tab to another level.
        /// </summary>
        private readonly UIApplication uiApp;
        private readonly Document doc;
        private readonly Autodesk.Revit.DB.View activeView;

        #region Public Field
        /// <summary>
        ///     计算条件：0 单击设置参数 ，1为框选房间 ，2为选择全部空间
        /// </summary>
        public int selectionMethod;
        #endregion

        #region Dispose
        /// <summary>
        /// Standard WinForms dispose pattern; the base call disposes the child controls, including
        /// the embedded DlgIllCalData forms inside the tab pages.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only when disposing is true, that is, on an explicit
            // Dispose and not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        ///<summary>
        ///    Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgIllCalMain));
            this.toolStrip1 = new ToolStrip();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tsbSelRoomTag = new System.Windows.Forms.ToolStripButton();
            this.tsbSelRoomTags = new System.Windows.Forms.ToolStripButton();
            this.tsbSelAllRoomTags = new System.Windows.Forms.ToolStripButton();
            this.tsbDelRoomTag = new System.Windows.Forms.ToolStripButton();
            this.tsbMultiModify = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbLightLibrary = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsbLoad = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbWord = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbQuit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tabLevels = new System.Windows.Forms.TabControl();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripSeparator1,
            this.tsbSelRoomTag,
            this.tsbSelRoomTags,
            this.tsbSelAllRoomTags,
            this.tsbDelRoomTag,
            this.tsbMultiModify,
            this.toolStripSeparator4,
            this.tsbLightLibrary,
            this.toolStripSeparator3,
            this.tsbSave,
            this.tsbLoad,
            this.toolStripSeparator2,
            this.tsbWord,
            this.toolStripSeparator5,
            this.tsbQuit,
            this.toolStripSeparator6});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(902, 25);
            this.toolStrip1.TabIndex = 9;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbSelRoomTag
            // 
            this.tsbSelRoomTag.Image = ((System.Drawing.Image)(resources.GetObject("tsbSelRoomTag.Image")));
            this.tsbSelRoomTag.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelRoomTag.Name = "tsbSelRoomTag";
            this.tsbSelRoomTag.Size = new System.Drawing.Size(76, 22);
            this.tsbSelRoomTag.Text = "单个选取";
            this.tsbSelRoomTag.ToolTipText = "选择单个房间照明标记进行添加";
            this.tsbSelRoomTag.Click += new System.EventHandler(this.tsbSelRoomTag_Click);
            // 
            // tsbSelRoomTags
            // 
            this.tsbSelRoomTags.Image = ((System.Drawing.Image)(resources.GetObject("tsbSelRoomTags.Image")));
            this.tsbSelRoomTags.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelRoomTags.Name = "tsbSelRoomTags";
            this.tsbSelRoomTags.Size = new System.Drawing.Size(76, 22);
            this.tsbSelRoomTags.Text = "批量选取";
            this.tsbSelRoomTags.ToolTipText = "一次批量选择多个房间照明标记进行添加";
            this.tsbSelRoomTags.Click += new System.EventHandler(this.tsbSelRoomTags_Click);
            // 
            // tsbSelAllRoomTags
            // 
            this.tsbSelAllRoomTags.Image = ((System.Drawing.Image)(resources.GetObject("tsbSelAllRoomTags.Image")));
            this.tsbSelAllRoomTags.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelAllRoomTags.Name = "tsbSelAllRoomTags";
            this.tsbSelAllRoomTags.Size = new System.Drawing.Size(76, 22);
            this.tsbSelAllRoomTags.Text = "选取全部";
            this.tsbSelAllRoomTags.ToolTipText = "添加项目中全部的房间照明标记";
            this.tsbSelAllRoomTags.Click += new System.EventHandler(this.tsbSelAllRoomTags_Click);
            // 
            // tsbDelRoomTag
            // 
            this.tsbDelRoomTag.Enabled = false;
            this.tsbDelRoomTag.Image = ((System.Drawing.Image)(resources.GetObject("tsbDelRoomTag.Image")));
            this.tsbDelRoomTag.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelRoomTag.Name = "tsbDelRoomTag";
            this.tsbDelRoomTag.Size = new System.Drawing.Size(76, 22);
            this.tsbDelRoomTag.Text = "删除房间";
            this.tsbDelRoomTag.ToolTipText = "删除房间";
            this.tsbDelRoomTag.Click += new System.EventHandler(this.tsbDelRoomTag_Click);
            // 
            // tsbMultiModify
            // 
            this.tsbMultiModify.Enabled = false;
            this.tsbMultiModify.Image = ((System.Drawing.Image)(resources.GetObject("tsbMultiModify.Image")));
            this.tsbMultiModify.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbMultiModify.Name = "tsbMultiModify";
            this.tsbMultiModify.Size = new System.Drawing.Size(76, 22);
            this.tsbMultiModify.Text = "批量修改";
            this.tsbMultiModify.Click += new System.EventHandler(this.tsbMultiModify_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbLightLibrary
            // 
            this.tsbLightLibrary.Image = ((System.Drawing.Image)(resources.GetObject("tsbLightLibrary.Image")));
            this.tsbLightLibrary.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLightLibrary.Name = "tsbLightLibrary";
            this.tsbLightLibrary.Size = new System.Drawing.Size(64, 22);
            this.tsbLightLibrary.Text = "光源库";
            this.tsbLightLibrary.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tsbLightLibrary.ToolTipText = "灯具数据库";
            this.tsbLightLibrary.Click += new System.EventHandler(this.tsbLightLibrary_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbSave
            // 
            this.tsbSave.Image = ((System.Drawing.Image)(resources.GetObject("tsbSave.Image")));
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(76, 22);
            this.tsbSave.Text = "保存数据";
            this.tsbSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // tsbLoad
            // 
            this.tsbLoad.Image = ((System.Drawing.Image)(resources.GetObject("tsbLoad.Image")));
            this.tsbLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLoad.Name = "tsbLoad";
            this.tsbLoad.Size = new System.Drawing.Size(76, 22);
            this.tsbLoad.Text = "加载数据";
            this.tsbLoad.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.tsbLoad.Click += new System.EventHandler(this.tsbLoad_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbWord
            // 
            this.tsbWord.Image = ((System.Drawing.Image)(resources.GetObject("tsbWord.Image")));
            this.tsbWord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbWord.Name = "tsbWord";
            this.tsbWord.Size = new System.Drawing.Size(97, 22);
            this.tsbWord.Text = "Word计算书";
            this.tsbWord.ToolTipText = "生成Word计算书";
            this.tsbWord.Click += new System.EventHandler(this.tsbWord_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbQuit
            // 
            this.tsbQuit.Image = ((System.Drawing.Image)(resources.GetObject("tsbQuit.Image")));
            this.tsbQuit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbQuit.Name = "tsbQuit";
            this.tsbQuit.Size = new System.Drawing.Size(52, 22);
            this.tsbQuit.Text = "退出";
            this.tsbQuit.Click += new System.EventHandler(this.tsbQuit_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // tabLevels
            // 
            this.tabLevels.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.tabLevels.Location = new System.Drawing.Point(11, 28);
            this.tabLevels.Name = "tabLevels";
            this.tabLevels.SelectedIndex = 0;
            this.tabLevels.Size = new System.Drawing.Size(881, 512);
            this.tabLevels.TabIndex = 24;
            this.tabLevels.SelectedIndexChanged += new System.EventHandler(this.tabLevels_SelectedIndexChanged);
            // 
            // DlgIllCalMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(902, 556);
            this.Controls.Add(this.tabLevels);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgIllCalMain";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "照度计算-利用系数法";
            this.Load += new System.EventHandler(this.DlgIllCalMain_Load);
            this.Shown += new System.EventHandler(this.DlgIllCalMain_Shown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region public construct
        /// <summary>
        ///     对话框的构造函数
        /// </summary>
        /// <param name="uiapplication">UI接口对象</param>
        public DlgIllCalMain(UIApplication uiapplication)
        {
            // The fields are set before InitializeComponent, so the Load and Shown handlers, which
            // run after construction, can rely on doc and activeView.
            uiApp = uiapplication;
            // The document is taken from the active UI document's active view, and activeView is
            // then read back from that same document.
            doc = uiApp.ActiveUIDocument.ActiveView.Document;
            activeView = doc.ActiveView;
            InitializeComponent();
        }
        #endregion

        #region 界面初始化

        /// <summary>
        /// Load runs before Shown, so the default tab exists by the time DlgIllCalMain_Shown reads
        /// tabLevels.SelectedTab.
        /// </summary>
        private void DlgIllCalMain_Load(object sender, EventArgs e)
        {
            Icon = Resources.WelviVioIcon;
            // Creates at most one tab here; further tabs appear only when ReadXML finds levels in
            // a data file.
            CreateDefaultTabPage();
        }

        /// <summary>
        /// Shown fires once, after the form is first displayed, and brings the grid and detail
        /// panels of the default tab up to date.
        /// </summary>
        private void DlgIllCalMain_Shown(object sender, EventArgs e)
        {
            ReferenceTagPageData();
        }
        #endregion

        /// <summary>
        /// Switching tabs refreshes the newly selected level, since each tab keeps its own data set
        /// and grid.
        /// </summary>
        private void tabLevels_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReferenceTagPageData();
        }

        #region 刷新当前页控件

        /// <summary>
        /// Refreshes the selected tab: it rebuilds the grid from the data set, then makes the last
        /// row current and refreshes the lamp, light-source and calculation panels for that row.
        /// </summary>
        private void ReferenceTagPageData()
        {
            // The embedded form is found by the key "DlgIllCalData" that CreateTabPage sets, so
            // that name and this string have to stay in step; a selected tab is required here.
            var dlgIllCal = tabLevels.SelectedTab.Controls["DlgIllCalData"] as DlgIllCalData;
            dlgIllCal.RefreshDataGridView();

            // With an empty grid only the grid itself is refreshed, and the three detail refresh
            // calls are skipped.
            if (dlgIllCal.dgvRoomData.Rows.Count > 0)
            {
                // The last row is chosen, for example index 2 when the grid holds 3 rows.
                int currentRow = dlgIllCal.dgvRoomData.Rows.Count - 1;
                // Setting CurrentCell moves the grid's current row, which the following Refresh
                // calls then display.
                dlgIllCal.dgvRoomData.CurrentCell = dlgIllCal.dgvRoomData.Rows[currentRow].Cells[0];
                dlgIllCal.RefreshCurrentLampParam();
                dlgIllCal.RefreshCurrentLightSourceParam();
                dlgIllCal.RefreshCurrentCalData();
            }
        }
        #endregion

        #region Method : 创建新Tab页面

        private void CreateDefaultTabPage()
        {
            // Only one tab is kept per level name, and the default tab belongs to the active
            // view's level.
            // Views without a level, such as 3D views or sheets, use the lowest level of the
            // document.
            Level level = activeView.GenLevel ?? new FilteredElementCollector(doc)
                .OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).FirstOrDefault();
            // A document with no Level elements gets no tab at all.
            if (level == null)
            {
                return;
            }
            // TabPages[key] looks a page up by its Name, which CreateTabPage sets to the level
            // name, so this prevents a second tab for the same level.
            if (tabLevels.TabPages[level.Name] == null)
            {
                CreateTabPage(level.Name);
            }
        }

        /// <summary>
        /// Builds one level tab and embeds a new DlgIllCalData form in it; every tab gets its own
        /// form instance and therefore its own data set.
        /// </summary>
        private void CreateTabPage(string name)
        {
            var newTabPage = new TabPage();
            newTabPage.Text = name;
            // Name serves as the lookup key used by CreateDefaultTabPage and ReadXML, and as the
            // Level attribute written by SaveXML.
            newTabPage.Name = name;
            var dlgIllCal = new DlgIllCalData(uiApp);
            // Every handler in this dialog locates the embedded form through this fixed key.
            dlgIllCal.Name = "DlgIllCalData";
            // A Form can be added to another control's Controls collection only when it is not a
            // top-level window.
            dlgIllCal.TopLevel = false;
            newTabPage.Controls.Add(dlgIllCal);
            // An embedded form is hidden until Show is called, even after it has been added to the
            // tab page.
            dlgIllCal.Show();
            tabLevels.TabPages.Add(newTabPage);
        }
        #endregion

        #region 选择房间 菜单
        /// <summary>
        /// Code 0 picks a single room tag; the dialog closes and the caller reads selectionMethod
        /// to decide what to do next.
        /// </summary>
        private void tsbSelRoomTag_Click(object sender, EventArgs e)
        {
            selectionMethod = 0;
            // Setting DialogResult on a form shown with ShowDialog closes it and returns this
            // value to the caller.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Code 1 picks several room tags at once, and the dialog closes with OK in the same way.
        /// </summary>
        private void tsbSelRoomTags_Click(object sender, EventArgs e)
        {
            selectionMethod = 1;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Code 2 takes every room tag in the project.
        /// </summary>
        private void tsbSelAllRoomTags_Click(object sender, EventArgs e)
        {
            selectionMethod = 2;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Removes the selected room record from the current tab after the user confirms, then
        /// renumbers the remaining rooms and refreshes the grid and detail panels.
        /// </summary>
        private void tsbDelRoomTag_Click(object sender, EventArgs e)
        {
            var result= MessageBox.Show("确定要删除房间信息吗?",
                "鸿业提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
            // Cancel or closing the message box leaves the data untouched.
            if (result != DialogResult.OK)
            {
                return;
            }
            // Only the selected tab's data set is changed; other levels keep their rooms.
            var dlgIllCal = tabLevels.SelectedTab.Controls["DlgIllCalData"] as DlgIllCalData;
            // The removal runs only when exactly one row is selected; with none or several
            // selected nothing is deleted.
            if (dlgIllCal.dgvRoomData.SelectedRows.Count == 1)
            {
                // The grid row index is used directly as the list position, so this depends on the
                // grid rows following the list order.
                int idx = dlgIllCal.dgvRoomData.CurrentRow.Index;
                if (idx >= 0)
                {
                    dlgIllCal.illCalDataSet.listIllCalData.RemoveAt(idx);
                    // RoomIndex is renumbered from 1; for example, deleting the 2nd of 4 rooms
                    // leaves the indices 1, 2 and 3 in list order.
                    for (int i = 0; i < dlgIllCal.illCalDataSet.listIllCalData.Count; i++)
                    {
                        dlgIllCal.illCalDataSet.listIllCalData[i].roomData.RoomIndex = i + 1;
                    }
                    // The grid is rebuilt after renumbering so that the displayed indices match
                    // the list.
                    dlgIllCal.RefreshDataGridView();

                    // After the last room is removed the list is empty, and the row selection and
                    // panel refresh are skipped.
                    if (dlgIllCal.illCalDataSet.listIllCalData.Count > 0)
                    {
                        int currentRow = dlgIllCal.dgvRoomData.Rows.Count - 1;
                        dlgIllCal.dgvRoomData.CurrentCell = dlgIllCal.dgvRoomData.Rows[currentRow].Cells[0];
                        dlgIllCal.RefreshCurrentLampParam();
                        dlgIllCal.RefreshCurrentLightSourceParam();
                        dlgIllCal.RefreshCurrentCalData();
                    }
                }
                // These reflectance combos and the illuminance and power button are hidden after
                // any single-row deletion attempt, including when idx was negative.
                dlgIllCal.cmbCeilingFactor.Visible = false;
                dlgIllCal.cmbWallDownFactor.Visible = false;
                dlgIllCal.cmbWallUpFactor.Visible = false;
                dlgIllCal.cmbGroundFactor.Visible = false;
                dlgIllCal.btnIllAndPower.Visible = false;
            }
            // This runs even when the deletion was cancelled earlier by the row count, and it
            // disables the delete button once nothing is selected.
            if (dlgIllCal.dgvRoomData.SelectedRows.Count == 0)
            {
                tsbDelRoomTag.Enabled=false;
            }
        }
        #endregion

        #region 灯具光源 菜单
        /// <summary>
        /// Opens the light-source library as a modal dialog; nothing from it is read back here, and
        /// the tab data is not refreshed afterwards.
        /// </summary>
        private void tsbLightLibrary_Click(object sender, EventArgs e)
        {
            var dlgLightLibrary = new DlgLightSourceLibrary();
            dlgLightLibrary.ShowDialog();
        }
        #endregion

        #region 退出 菜单
        /// <summary>
        /// Closes the dialog with Cancel, which the caller can tell apart from the OK returned by
        /// the three selection buttons.
        /// </summary>
        private void tsbQuit_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region 批量修改 菜单
        /// <summary>
        /// Bulk edit: values entered in DlgColumnModify are applied to every selected row of the
        /// current tab, with height changes accepted only when they keep the heights consistent.
        /// </summary>
        private void tsbMultiModify_Click(object sender, EventArgs e)
        {
            // Only the selected tab is affected, even if rows are selected in other tabs.
            var dlgIllCal = tabLevels.SelectedTab.Controls["DlgIllCalData"] as DlgIllCalData;
            using (var dlg = new DlgColumnModify())
            {
                var result = dlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Each selected grid row is mapped by its index to the matching list entry;
                    // ElementAt fails if the index falls outside the list.
                    foreach (DataGridViewRow dr in dlgIllCal.dgvRoomData.SelectedRows)
                    {
                        int currentRow = dr.Index;

                        // The current heights are read before any of them is changed, so the
                        // checks below compare the new values against the old ones.
                        RoomData roomData = dlgIllCal.illCalDataSet.listIllCalData.ElementAt(currentRow).roomData;
                        double roomHeight = roomData.RoomHeight;
                        double workHeight = roomData.WorkHeight;
                        double installHeight = roomData.InstallHeight;
                        // A height of 0 means "not supplied"; a key with the value 0 therefore
                        // looks the same as a key that is missing from DicRoomData.
                        double tempRoomHeight = 0;
                        double tempWorkHeight = 0;
                        double tempInstallHeight = 0;
                        var data = dlg.DicRoomData;
                        // Only keys present in the dictionary are applied; keys not listed in the
                        // switch are ignored.
                        foreach (string key in data.Keys)
                        {
                            switch (key)
                            {
                                case "RoomHeight":
                                    tempRoomHeight = Convert.ToDouble(data[key]);
                                    break;
                                case "WorkHeight":
                                    tempWorkHeight = Convert.ToDouble(data[key]);
                                    break;
                                case "InstallHeight":
                                    tempInstallHeight = Convert.ToDouble(data[key]);
                                    break;
                                // Window and surface factors, target illuminance and power density
                                // are written without any range check, unlike the heights.
                                case "WindowFactor":
                                    roomData.WindowFactor = Convert.ToDouble(data[key]);
                                    break;
                                case "CeilingFactor":
                                    roomData.CeilingFactor = Convert.ToDouble(data[key]);
                                    break;
                                case "WallUpFactor":
                                    roomData.WallUpFactor = Convert.ToDouble(data[key]);
                                    break;
                                case "WallDownFactor":
                                    roomData.WallDownFactor = Convert.ToDouble(data[key]);
                                    break;
                                case "FloorFactor":
                                    roomData.FloorFactor = Convert.ToDouble(data[key]);
                                    break;
                                case "Lux":
                                    roomData.Lux = Convert.ToDouble(data[key]);
                                    break;
                                case "Lpd":
                                    roomData.Lpd = Convert.ToDouble(data[key]);
                                    break;
                            }
                        }
                        // Install and work heights given: both are applied only if the current
                        // room height is at least the new install height; for example, room 3.0
                        // with install 2.6 and work 0.8 is accepted, but an install height of 3.2
                        // leaves the row unchanged.
                        if (tempRoomHeight == 0 && tempInstallHeight != 0 && tempWorkHeight != 0)
                        {
                            if (roomHeight >= tempInstallHeight)
                            {
                                roomData.InstallHeight = tempInstallHeight;
                                roomData.WorkHeight = tempWorkHeight;
                            }
                        }
                        else if (tempRoomHeight != 0 && tempInstallHeight == 0 && tempWorkHeight != 0)
                        {
                            // Room and work heights given: the existing install height must lie
                            // between the new work height and the new room height, for example
                            // install 2.5 with room 2.8 and work 0.75.
                            if (installHeight <= tempRoomHeight && installHeight >= tempWorkHeight)
                            {
                                roomData.RoomHeight = tempRoomHeight;
                                roomData.WorkHeight = tempWorkHeight;
                            }
                        }
                        else if (tempRoomHeight != 0 && tempInstallHeight != 0 && tempWorkHeight == 0)
                        {
                            // Room and install heights given: applied when the existing work
                            // height does not exceed the new install height.
                            if (workHeight <= tempInstallHeight)
                            {
                                roomData.RoomHeight = tempRoomHeight;
                                roomData.InstallHeight = tempInstallHeight;
                            }
                        }
                        else if (tempRoomHeight != 0 && tempInstallHeight == 0 && tempWorkHeight == 0)
                        {
                            // Only room height given: the new height must be at least the existing
                            // install height.
                            if (installHeight <= tempRoomHeight)
                            {
                                roomData.RoomHeight = tempRoomHeight;
                            }
                        }
                        else if (tempRoomHeight == 0 && tempInstallHeight != 0 && tempWorkHeight == 0)
                        {
                            // Only install height given: it must fit between the existing work
                            // height and the existing room height.
                            if (roomHeight >= tempInstallHeight && workHeight <= tempInstallHeight)
                            {
                                roomData.InstallHeight = tempInstallHeight;
                            }
                        }
                        else if (tempRoomHeight == 0 && tempInstallHeight == 0 && tempWorkHeight != 0)
                        {
                            // Only work height given: it must not exceed the existing install
                            // height.
                            if (installHeight >= tempWorkHeight)
                            {
                                roomData.WorkHeight = tempWorkHeight;
                            }
                        }
                        else if (tempRoomHeight != 0 && tempInstallHeight != 0 && tempWorkHeight != 0)
                        {
                            // All three heights given: they are written as a set without comparing
                            // them with each other or with the old values. When none is given, no
                            // height changes.
                            roomData.RoomHeight = tempRoomHeight;
                            roomData.WorkHeight = tempWorkHeight;
                            roomData.InstallHeight = tempInstallHeight;
                        }
                    }
                    // The grid is refreshed once, after every selected row has been processed.
                    dlgIllCal.RefreshDataGridView();
                }
            }
        }
        #endregion

        #region 保存数据 菜单
        /// <summary>
        /// Writes every tab's data to a user-chosen .ill file; nothing is written if the save
        /// dialog is cancelled.
        /// </summary>
        private void tsbSave_Click(object sender, EventArgs e)
        {
            SaveXML();
        }
        #endregion

        #region 加载数据 菜单
        /// <summary>
        /// ReadXML replaces the tab set and the records; each tab's embedded form is then
        /// reinitialised, and the selected tab is focused on its last row.
        /// </summary>
        private void tsbLoad_Click(object sender, EventArgs e)
        {
            // On any failure ReadXML returns false, and the grids are not refreshed.
            bool result = ReadXML();
            if (!result)
            {
                return;
            }
            // Each tab, whether kept or newly created by ReadXML, has its grid, lamp types and
            // maintenance factors reinitialised from the loaded data.
            foreach (TabPage tp in tabLevels.TabPages)
            {
                var dlgIllCal = tp.Controls["DlgIllCalData"] as DlgIllCalData;
                dlgIllCal.RefreshDataGridView();
                dlgIllCal.InitLampType();
                dlgIllCal.InitMaintenanceFactor();
            }
            {
                // The selected tab is refreshed a second time so that the current-row selection
                // and the detail panels follow the loaded records.
                var dlgIllCal = tabLevels.SelectedTab.Controls["DlgIllCalData"] as DlgIllCalData;
                dlgIllCal.RefreshDataGridView();
                if (dlgIllCal.illCalDataSet.listIllCalData.Count > 0)
                {
                    int currentRow = dlgIllCal.dgvRoomData.Rows.Count - 1;
                    dlgIllCal.dgvRoomData.CurrentCell = dlgIllCal.dgvRoomData.Rows[currentRow].Cells[0];
                    dlgIllCal.RefreshCurrentLampParam();
                    dlgIllCal.RefreshCurrentLightSourceParam();
                    dlgIllCal.RefreshCurrentCalData();
                }
            }
        }

        #region LoadData 加载数据
        /// <summary>
        ///     保存数据
        /// </summary>
        private void SaveXML()
        {
            // Serialises every non-empty tab into one XML document with the root "Boot", one
            // "DataItems" element per level and one "DataItem" element per record; ReadXML reads
            // back exactly these element and attribute names.
            string fileName;

            using (var dlg = new SaveFileDialog())
            {
                // The filter restricts the dialog to the .ill extension; the content is plain XML.
                dlg.Filter = "*.ill|*.ill";
                dlg.RestoreDirectory = true;

                string docName = doc.Title;
                // The default file name is the document title without ".rvt", for example
                // "Plant.rvt" gives "Plant".
                if (docName.Contains(".rvt"))
                {
                    docName = docName.Substring(0, docName.IndexOf(".rvt"));
                }
                dlg.FileName = docName;

                // Cancelling returns before any XML is built, so no file is created or
                // overwritten.
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                fileName = dlg.FileName;
            }

            //save value to xml document
            var xmlDoc = new System.Xml.XmlDocument();
            // The declaration is added before the root, so it is the first node of the saved file.
            System.Xml.XmlDeclaration xmlDeclaration = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlDoc.AppendChild(xmlDeclaration);
            System.Xml.XmlElement xmlRoot = xmlDoc.CreateElement("Boot");
            xmlDoc.AppendChild(xmlRoot);
            foreach (TabPage tp in tabLevels.TabPages)
            {
                var dlgIllCal = tp.Controls["DlgIllCalData"] as DlgIllCalData;
                // Tabs with no records are not written, so a later load will not recreate those
                // levels.
                if (dlgIllCal.illCalDataSet.listIllCalData.Count > 0)
                {
                    System.Xml.XmlNode root = xmlDoc.SelectSingleNode("Boot");
                    System.Xml.XmlElement xmlPageItem = xmlDoc.CreateElement("DataItems");
                    // The tab Name, which is the level name, is stored as the Level attribute, and
                    // ReadXML rebuilds its tabs from it.
                    xmlPageItem.SetAttribute("Level", tp.Name);

                    for (int i = 0; i < dlgIllCal.illCalDataSet.listIllCalData.Count; i++)
                    {
                        System.Xml.XmlElement xmlLampItem = xmlDoc.CreateElement("DataItem");
                        IllCalData data=dlgIllCal.illCalDataSet.listIllCalData.ElementAt(i);
                        // The enums CalState, LuxChecked and LpdChecked are stored as their
                        // integer values, and ReadXML casts them back the same way.
                        xmlLampItem.SetAttribute("CalState", ((int)data.roomData.CalState).ToString());
                        xmlLampItem.SetAttribute("RoomIndex", data.roomData.RoomIndex.ToString());
                        xmlLampItem.SetAttribute("RoomNumber", data.roomData.RoomNumber.ToString());
                        xmlLampItem.SetAttribute("RoomName", data.roomData.RoomName.ToString());
                        xmlLampItem.SetAttribute("RoomArea", data.roomData.RoomArea.ToString());
                        xmlLampItem.SetAttribute("RoomHeight", data.roomData.RoomHeight.ToString());
                        xmlLampItem.SetAttribute("WorkHeight", data.roomData.WorkHeight.ToString());
                        xmlLampItem.SetAttribute("InstallHeight", data.roomData.InstallHeight.ToString());
                        xmlLampItem.SetAttribute("CeilingFactor", data.roomData.CeilingFactor.ToString());
                        xmlLampItem.SetAttribute("WallUpFactor", data.roomData.WallUpFactor.ToString());
                        xmlLampItem.SetAttribute("WallDownFactor", data.roomData.WallDownFactor.ToString());
                        xmlLampItem.SetAttribute("FloorFactor", data.roomData.FloorFactor.ToString());
                        xmlLampItem.SetAttribute("WindowArea", data.roomData.WindowArea.ToString());
                        xmlLampItem.SetAttribute("WindowFactor", data.roomData.WindowFactor.ToString());
                        xmlLampItem.SetAttribute("Lux", data.roomData.Lux.ToString());
                        xmlLampItem.SetAttribute("Lpd", data.roomData.Lpd.ToString());
                        xmlLampItem.SetAttribute("RoomPerimeter", data.roomData.RoomPerimeter.ToString());
                        xmlLampItem.SetAttribute("WallPerimeter", data.roomData.WallPerimeter.ToString());
                        // A null tag id is written as an empty attribute, so every DataItem
                        // carries RoomTagID; ReadXML checks these ids against the tags in the
                        // document.
                        if (data.roomData.RoomTagID != null)
                        {
                            xmlLampItem.SetAttribute("RoomTagID", data.roomData.RoomTagID + "");
                        }
                        else
                        {
                            xmlLampItem.SetAttribute("RoomTagID", "");
                        }
                        xmlLampItem.SetAttribute("GUID", data.lampData.GUID.ToString());
                        xmlLampItem.SetAttribute("LampType", data.lampData.Type.ToString());
                        xmlLampItem.SetAttribute("Name", data.lampData.Name.ToString());
                        xmlLampItem.SetAttribute("Spec", data.lampData.Spec.ToString());
                        xmlLampItem.SetAttribute("MaintenanceFactor", data.lampData.MaintenanceFactor.ToString());
                        // UseFactor is rounded to two decimals in the file, for example 0.456
                        // becomes "0.46", whereas the other numbers use their default ToString
                        // form.
                        xmlLampItem.SetAttribute("UseFactor", data.lampData.UseFactor.ToString("0.00"));
                        xmlLampItem.SetAttribute("BallastPower", data.lampData.BallastPower.ToString());
                        xmlLampItem.SetAttribute("LightSourceType", data.lightSourceData.Type.ToString());
                        xmlLampItem.SetAttribute("Model", data.lightSourceData.Model.ToString());
                        xmlLampItem.SetAttribute("Number", data.lightSourceData.Number.ToString());
                        xmlLampItem.SetAttribute("Power", data.lightSourceData.Power.ToString());
                        xmlLampItem.SetAttribute("LuminousFlux", data.lightSourceData.LuminousFlux.ToString());
                        xmlLampItem.SetAttribute("LampNumber", data.calResultData.LampNumber.ToString());
                        xmlLampItem.SetAttribute("LuxResult", data.calResultData.Lux.ToString());
                        xmlLampItem.SetAttribute("LuxChecked", ((int)data.calResultData.LuxChecked).ToString());
                        xmlLampItem.SetAttribute("LpdResult", data.calResultData.Lpd.ToString());
                        xmlLampItem.SetAttribute("LpdEx", data.calResultData.LpdEx.ToString());
                        xmlLampItem.SetAttribute("LpdChecked", ((int)data.calResultData.LpdChecked).ToString());
                        xmlPageItem.AppendChild(xmlLampItem);
                    }
                    root.AppendChild(xmlPageItem);
                }
            }
            // Save overwrites an existing file of the same name without asking again.
            xmlDoc.Save(fileName);
        }

        /// <summary>
        ///     加载数据
        /// </summary>
        /// <returns>加载数据的成功与否</returns>
        private bool ReadXML()
        {
            // Loads an .ill file into the tabs: it first checks that the file parses and that
            // every RoomTagID matches a room lighting tag in the current document, and only then
            // rebuilds the tabs and records, returning false at any rejection.
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            // The open dialog starts in the user's Documents folder, whereas the save dialog uses
            // RestoreDirectory.
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            dlg.Filter = "*.ill|*.ill|所有文件(*.*)|*.*";
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            string path = dlg.FileName;
            var xmlDoc = new System.Xml.XmlDocument();
            // With no resolver, XmlDocument does not fetch external resources such as DTDs
            // referenced by the file.
            xmlDoc.XmlResolver = null;
            try
            {
                // Any parse or IO error is caught and reported, and the method returns false
                // before any tab is touched.
                xmlDoc.Load(path);
            }
            catch (Exception)
            {
                MessageBox.Show("未知的数据文件，请检查文件内容！", "鸿业提示");
                return false;
            }

            //判断是否为当前项目使用的数据文件
            List<AnnotationSymbol> annotationSymbols = new List<AnnotationSymbol>();
            // Collects the generic-annotation symbols whose Name is "房间照明标记"; these are the tag
            // elements a data file may refer to.
            IList<Element> allRooms = Common.GetElementByCategory(doc, BuiltInCategory.OST_GenericAnnotation);
            foreach (Element item in allRooms)
            {
                AnnotationSymbol annotationSymbol = item as AnnotationSymbol;
                if (annotationSymbol != null)
                {
                    if (annotationSymbol.Name == "房间照明标记")
                    {
                        annotationSymbols.Add(annotationSymbol);
                    }
                }
            }
            // The XPath returns the RoomTagID attribute of every DataItem across all levels.
            var nodes = xmlDoc.SelectNodes("Boot/DataItems/DataItem/@RoomTagID");

            foreach (System.Xml.XmlNode node in nodes)
            {
                bool flag = false;
                string id = node.Value;
                foreach (AnnotationSymbol item in annotationSymbols)
                {
                    // Ids are compared as strings, matching the way SaveXML wrote them with
                    // RoomTagID + "".
                    if (item.Id + "" == id)
                    {
                        flag = true;
                    }
                }
                // One unmatched id rejects the whole file, and this happens before any tab is
                // cleared or created, so the current data stays intact.
                if (!flag)
                {
                    MessageBox.Show("加载失败，请检查是否为当前项目的数据文件或项目已改变！", "鸿业提示");
                    return false;
                }
            }

            //Get the values in the xml document 

            //the first node
            var xn = xmlDoc.DocumentElement;

            //add tab page
            List<string> tabPagesName = new List<string>();
            // The Level names are gathered first, so the tab set can be reshaped before any
            // records are added.
            foreach (System.Xml.XmlNode xPageNodes in xn.ChildNodes)
            {
                if (xPageNodes.Name == "DataItems")
                {
                    tabPagesName.Add(xPageNodes.Attributes["Level"].Value);
                }
            }
            // A file with no DataItems element is rejected, and the existing tabs are left as they
            // were.
            if (tabPagesName.Count > 0)
            {
                // Tabs already present for a level in the file are emptied, and missing levels get
                // new tabs; loading therefore replaces data instead of merging it.
                foreach (string s in tabPagesName)
                {
                    bool flag = false;
                    foreach (TabPage tp in tabLevels.TabPages)
                    {
                        if (tp.Name == s)
                        {
                            flag = true;
                            var dlgIllCal = tp.Controls["DlgIllCalData"] as DlgIllCalData;
                            dlgIllCal.illCalDataSet.listIllCalData.Clear();
                        }
                    }
                    if (!flag)
                    {
                        CreateTabPage(s);
                    }
                }

                // Any tab whose level does not appear in the file is removed, so afterwards the
                // tab set matches the file's levels.
                foreach (TabPage tp in tabLevels.TabPages)
                {
                    bool flag = false;
                    foreach (string s in tabPagesName)
                    {
                        if (tp.Name == s)
                        {
                            flag = true;
                        }
                    }
                    if (!flag)
                    {
                        tabLevels.TabPages.Remove(tp);
                    }
                }

                //child node
                foreach (System.Xml.XmlNode xPageNodes in xn.ChildNodes)
                {
                    foreach (TabPage tp in tabLevels.TabPages)
                    {
                        if (xPageNodes.Name == "DataItems" && xPageNodes.Attributes["Level"].Value == tp.Name)
                        {
                            var dlgIllCal = tp.Controls["DlgIllCalData"] as DlgIllCalData;
                            foreach (System.Xml.XmlNode xLampNodes in xPageNodes.ChildNodes)
                            {
                                // A fresh IllCalData is created for every child node, but only
                                // DataItem nodes are added to the list.
                                IllCalData illCalData = new IllCalData();
                                //通过检索节点名来嗅探节点
                                if (xLampNodes.Name == "DataItem")
                                {
                                    // Attributes are matched by name, so their order does not
                                    // matter; an attribute that is absent leaves the constructor
                                    // default in place.
                                    for (int id = 0; id < xLampNodes.Attributes.Count; id++)
                                    {
                                        switch (xLampNodes.Attributes[id].LocalName)
                                        {
                                            case "CalState":
                                                // The integer values written by SaveXML are cast
                                                // back to the enums.
                                                illCalData.roomData.CalState = (RoomCalState)Convert.ToInt32(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "RoomIndex":
                                                illCalData.roomData.RoomIndex = Convert.ToInt32(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "RoomNumber":
                                                illCalData.roomData.RoomNumber = Convert.ToString(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "RoomName":
                                                illCalData.roomData.RoomName = Convert.ToString(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "RoomArea":
                                                illCalData.roomData.RoomArea = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "RoomHeight":
                                                illCalData.roomData.RoomHeight = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "WorkHeight":
                                                illCalData.roomData.WorkHeight = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "InstallHeight":
                                                illCalData.roomData.InstallHeight = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "CeilingFactor":
                                                illCalData.roomData.CeilingFactor = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "WallUpFactor":
                                                illCalData.roomData.WallUpFactor = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "WallDownFactor":
                                                illCalData.roomData.WallDownFactor = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "FloorFactor":
                                                illCalData.roomData.FloorFactor = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "WindowArea":
                                                illCalData.roomData.WindowArea = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "WindowFactor":
                                                illCalData.roomData.WindowFactor = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "Lux":
                                                illCalData.roomData.Lux = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "Lpd":
                                                illCalData.roomData.Lpd = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "RoomPerimeter":
                                                illCalData.roomData.RoomPerimeter = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "WallPerimeter":
                                                illCalData.roomData.WallPerimeter = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "RoomTagID":
                                                // The stored id is parsed as an int and rebuilt as
                                                // an ElementId; a non-numeric value throws here,
                                                // since this loop has no try/catch.
                                                int iRoomTagId = Convert.ToInt32(xLampNodes.Attributes[id].Value);
                                                ElementId roomTagId = new ElementId(iRoomTagId);
                                                illCalData.roomData.RoomTagID = roomTagId;
                                                break;
                                            case "GUID":
                                                string strGuid = Convert.ToString(xLampNodes.Attributes[id].Value);
                                                // The Guid constructor parses the string written
                                                // from lampData.GUID.
                                                Guid guid = new Guid(strGuid);
                                                illCalData.lampData.GUID = guid;
                                                break;
                                            case "LampType":
                                                illCalData.lampData.Type = Convert.ToString(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "Name":
                                                illCalData.lampData.Name = Convert.ToString(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "Spec":
                                                illCalData.lampData.Spec = Convert.ToString(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "MaintenanceFactor":
                                                illCalData.lampData.MaintenanceFactor = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "UseFactor":
                                                illCalData.lampData.UseFactor = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "BallastPower":
                                                illCalData.lampData.BallastPower = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "LightSourceType":
                                                illCalData.lightSourceData.Type = Convert.ToString(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "Model":
                                                illCalData.lightSourceData.Model = Convert.ToString(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "Number":
                                                illCalData.lightSourceData.Number = Convert.ToInt32(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "Power":
                                                illCalData.lightSourceData.Power = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "LuminousFlux":
                                                illCalData.lightSourceData.LuminousFlux = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "LampNumber":
                                                illCalData.calResultData.LampNumber = Convert.ToInt32(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "LuxResult":
                                                illCalData.calResultData.Lux = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "LuxChecked":
                                                illCalData.calResultData.LuxChecked = (CheckedState)Convert.ToInt32(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "LpdResult":
                                                illCalData.calResultData.Lpd = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "LpdEx":
                                                illCalData.calResultData.LpdEx = Convert.ToDouble(xLampNodes.Attributes[id].Value);
                                                break;
                                            case "LpdChecked":
                                                illCalData.calResultData.LpdChecked = (CheckedState)Convert.ToInt32(xLampNodes.Attributes[id].Value);
                                                break;
                                            // Unknown attribute names are skipped, so a file with
                                            // extra attributes still loads.
                                            default:
                                                break;
                                        }
                                    }
                                    // Records are appended in file order, which is the order
                                    // SaveXML wrote them from each tab's list.
                                    dlgIllCal.illCalDataSet.listIllCalData.Add(illCalData);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // This branch is reached only when the file contains no DataItems element at all.
                MessageBox.Show("加载数据文件的内容为空！", "鸿业提示");
                return false;
            }



            // True tells tsbLoad_Click that the tabs now hold the file's data and need refreshing.
            return true;
        }

        #endregion
        #endregion

        #region Word计算书 菜单
        /// <summary>
        /// Builds the Word calculation report from every tab's records, not only the selected one.
        /// </summary>
        private void tsbWord_Click(object sender, EventArgs e)
        {
            List<IllCalData> illCalDatas = new List<IllCalData>();
            WriteWord writeIllCalSet = new WriteWord();
            // Records are collected tab by tab in tab order, and within each tab in list order;
            // empty tabs contribute nothing.
            foreach (TabPage tp in tabLevels.TabPages)
            {
                var dlgIllCal = tp.Controls["DlgIllCalData"] as DlgIllCalData;
                foreach (IllCalData item in dlgIllCal.illCalDataSet.listIllCalData)
                {
                    illCalDatas.Add(item);
                }
            }
            // The combined list is handed over in one assignment, before Run is called.
            writeIllCalSet.IllCalDataSet = illCalDatas;
            writeIllCalSet.Run();
        }

        #endregion
    }
}
