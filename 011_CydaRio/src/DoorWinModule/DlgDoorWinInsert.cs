/*
 * Modal WinForms dialog that collects the settings for placing a door or window family in Revit:
 * the family and type, the sill or threshold height, the insertion mode with its count or width,
 * and the tag style and text. The constructor chooses door or window mode, fills the lists from
 * the architecture and system family databases, and restores last-used values from a temp file,
 * falling back to the project config or fixed defaults. Choosing a family reloads the type list
 * and preview and decides whether OK is enabled. Clicking OK copies the mode, the chosen symbol
 * and that mode's number into m_datum and writes every field back to the temp file; callers then
 * read m_datum, the public controls and the tag properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Assist;
using Autodesk.Revit.DB.Structure;
using WelviVio.Controls;

namespace CydaRio.DoorWinModule
{
    /// <summary>
    /// dlgDoorWinInsert 的摘要说明。
    /// </summary>
    internal class DlgDoorWinInsert : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Current insertion mode. It starts as pick-point, is set by the toolbar click handlers
        /// and by the restore step in the constructor, and is copied into m_datum by btnOK_Click.
        /// Its ToString() name is what gets saved, so renaming enum members breaks the restore
        /// switch.
        /// </summary>
        public InsertType m_nInsertType = InsertType.eByPickPoint;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label labelDis;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pbPreview;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton radioBtnPick;
        private System.Windows.Forms.ToolStripButton radioBtnEqualByGrid;
        private System.Windows.Forms.ToolStripButton radioBtnButtf;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labType;
        private System.Windows.Forms.ToolStripButton radioBtnDoor;
        private System.Windows.Forms.ToolStripButton radioBtnWin;
        public System.Windows.Forms.ComboBox cbxFamily;
        public System.Windows.Forms.ComboBox cbxType;
        private ToolStripButton radioBtnEqul;
        private System.Windows.Forms.Label labelPrompt;
        public WelviVio.Controls.HYComboBox cbxHeight;
        public WelviVio.Controls.HYComboBox cbxDis;
        public WelviVio.Controls.HYComboBox cbxPrompt;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox tbxStart;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.ComboBox cbxSymbol;
        public System.Windows.Forms.TextBox tbxTag;
        private System.Windows.Forms.CheckBox chbAddTag;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Reads the checkbox live; the constructor checks it, so tagging is on unless the user
        /// clears it.
        /// </summary>
        public bool AddTag
        {
            get { return chbAddTag.Checked; }
        }

        /// <summary>
        /// 标记族
        /// </summary>
        public SolneRio.DataManager.DbFamily TagDbFamily
        {
            // Null when no tag family is selected, which happens when InitType found no families
            // in the matching tag category.
            get { return cbxSymbol.SelectedItem as SolneRio.DataManager.DbFamily; }
        }

        /// <summary>
        /// 标记前缀
        /// </summary>
        public string FirstTagString
        {
            get { return tbxStart.Text.Trim(); }
        }

        /// <summary>
        /// 标记编号
        /// </summary>
        public string SecondTagString
        {
            // Returns the placeholder text "<默认编号>" itself when the user never edited the box,
            // because tbxTag_Leave puts it back whenever the box is left empty.
            get { return tbxTag.Text.Trim(); }
        }

        /// <summary>
        /// Result object created in the constructor and filled only by btnOK_Click, so its fields
        /// hold meaningful values only after the dialog closes with OK.
        /// </summary>
        public DoorWinDatum m_datum;
        /// <summary>
        /// Setup order matters. The data sources and file paths are assigned before
        /// InitializeComponent, and isDoor is set before the family list is filled. Selecting the
        /// first family raises cbxFamily_SelectedIndexChanged, which reads isDoor and tempInfo to
        /// pick which saved type to restore.
        /// </summary>
        public DlgDoorWinInsert(UIApplication uiApp, bool boDoor)
		{
		    try
		    {
                this.m_application = uiApp;
                this.m_document = uiApp.ActiveUIDocument.Document;
                m_datum = new DoorWinDatum();
                // Both family databases are chosen by the running Revit version number; archDB
                // supplies door and window families, and sysDB supplies tag families.
                this.archDB = SolneRio.DataManager.FamilyLibDatabase.GetSqliteDB(SolneRio.DataManager.SubjectType.Architecture, m_application.Application.VersionNumber);
                this.sysDB = SolneRio.DataManager.FamilyLibDatabase.GetSqliteDB(SolneRio.DataManager.SubjectType.System, m_application.Application.VersionNumber);
                this.tempInfo = FileUtil.GetTempDataFile();
                this.fileInfo = FileUtil.GetProjConfigFile(this.m_document);
                InitializeComponent();
                // Preset insertion counts 1 to 10 for the equal-division modes; the control allows
                // typed input as well.
                cbxPrompt.Clear();
                cbxPrompt.AddItem("1");
                cbxPrompt.AddItem("2");
                cbxPrompt.AddItem("3");
                cbxPrompt.AddItem("4");
                cbxPrompt.AddItem("5");
                cbxPrompt.AddItem("6");
                cbxPrompt.AddItem("7");
                cbxPrompt.AddItem("8");
                cbxPrompt.AddItem("9");
                cbxPrompt.AddItem("10");
                // Preset distances for buttress mode. The control is limited to integer input by
                // its designer settings.
                cbxDis.Clear();
                cbxDis.AddItem("0");
                cbxDis.AddItem("60");
                cbxDis.AddItem("100");
                cbxDis.AddItem("120");
                cbxDis.AddItem("180");
                cbxDis.AddItem("200");
                cbxDis.AddItem("240");
                cbxDis.AddItem("300");
                cbxDis.AddItem("360");
                cbxDis.AddItem("400");
                cbxDis.AddItem("500");
                cbxDis.AddItem("600");
                cbxDis.AddItem("700");
                cbxDis.AddItem("800");
                cbxDis.AddItem("900");
                cbxDis.AddItem("1000");
                // Must come before initDoorCbxFamily/initWinCbxFamily, because the
                // selection-changed event they trigger branches on isDoor.
                this.isDoor = boDoor;
                if (boDoor)
                {
                    radioBtnDoor.Checked = true;
                    radioBtnWin.Checked = false;
                    this.Text = "插入门";
                    labType.Text = "门槛";
                    // Each init step restores one control from the "门插入" section of the temp file
                    // and falls back to a fixed default when the stored value is missing or does
                    // not convert.
                    initDoorCbxFamily();
                    initCbxDoorHeight();
                    initDoorInsertType();
                    initDoorCbxDis();
                    initDoorCbxPrompt();
                    // The height presets are added after initCbxDoorHeight has set the text, so
                    // the restored height is kept as typed text even if it is not one of these
                    // items.
                    cbxHeight.AddItem("0");
                    cbxHeight.AddItem("50");
                    cbxHeight.AddItem("60");
                    cbxHeight.AddItem("100");
                    cbxHeight.AddItem("150");
                    cbxHeight.AddItem("200");
                    cbxHeight.AddItem("300");
                    cbxHeight.AddItem("600");
                }
                else
                {
                    radioBtnDoor.Checked = false;
                    radioBtnWin.Checked = true;
                    this.Text = "插入窗";
                    labType.Text = "窗台";
                    initWinCbxFamily();
                    initCbxWinHeight();
                    initWinInsertType();
                    initWinCbxDis();
                    initWinCbxPrompt();
                    cbxHeight.AddItem("0");
                    cbxHeight.AddItem("300");
                    cbxHeight.AddItem("400");
                    cbxHeight.AddItem("500");
                    cbxHeight.AddItem("600");
                    cbxHeight.AddItem("700");
                    cbxHeight.AddItem("800");
                    cbxHeight.AddItem("900");
                    cbxHeight.AddItem("1000");
                    cbxHeight.AddItem("1200");
                }

                // Tagging is enabled on every open; the checkbox state is not read from or written
                // to the temp file.
                chbAddTag.Checked = true;
                //初始化标记数据
                InitType(boDoor);
            }
		    catch (Exception)
		    {
		        throw;
            }
		    
		}
        #region Revit属性
        /// <summary>
        /// tempInfo holds the per-user last-used values, one section per door and window mode;
        /// fileInfo is the project config file that supplies global default family names.
        /// </summary>
        private System.IO.FileInfo tempInfo;
        private System.IO.FileInfo fileInfo;
        private UIApplication m_application;
        private Document m_document;
        private readonly SolneRio.DataManager.FamilyLibDatabase archDB;
        private readonly SolneRio.DataManager.FamilyLibDatabase sysDB;
        #endregion
        /// <summary>
        /// Chooses the temp-file section ("门插入" or "窗插入") for both restoring and saving values.
        /// </summary>
        private bool isDoor;
        /// <summary>
        /// 初始化 门的 族下拉列表
        /// </summary>
        private void initDoorCbxFamily()
        {
            // The type and family lists are cleared before the try, so if the category lookup
            // throws, both stay empty and OK stays disabled, since the designer sets it disabled.
            cbxType.Items.Clear();
            cbxFamily.Items.Clear();
            try
            {
                // Looks up the door category by its key in the architecture database; a missing
                // key lands in the empty catch.
                var dbCategory = this.archDB.CategoryTable["门"];
                var dbFamilys = dbCategory.GetAllFamilies(false);
                foreach (var dbFamiliy in dbFamilys)
                {
                    cbxFamily.Items.Add(dbFamiliy);
                }
                if (cbxFamily.Items.Count > 0)
                {
                    cbxFamily.SelectedIndex = 0;
                    //初始化之前路径。
                    string tempFamily = FileUtil.GetDataFromTempFile(this.tempInfo.FullName, "门插入", "族名").Trim();
                    // Selection priority: the family name saved in the temp file wins; otherwise
                    // the project config's default door style is used. For example, with no saved
                    // name and config "门样式" = "M1", the item whose trimmed Name is "M1" is
                    // selected; with no match, index 0 stays selected.
                    string familyName = FileUtil.GetDataFromConfigFile(this.fileInfo.FullName, "全局配置", "门样式").Trim();
                    string famlilyPath = "";
                    if (tempFamily != "")
                    {
                        famlilyPath = tempFamily;
                    }
                    else
                    {
                        famlilyPath = familyName;
                    }
                    // Each reassignment of SelectedItem raises cbxFamily_SelectedIndexChanged
                    // again, which rebuilds the type list for the newly chosen family.
                    foreach (var item in cbxFamily.Items)
                    {
                        string path = (item as SolneRio.DataManager.DbFamily).Name.Trim();
                        if (path == famlilyPath)
                        {
                            cbxFamily.SelectedItem = item;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 初始化窗族的选择
        /// </summary>
        private void initWinCbxFamily()
        {
            // Same flow as initDoorCbxFamily, using the window category, the "窗插入" temp section
            // and the "窗样式" config key.
            cbxType.Items.Clear();
            cbxFamily.Items.Clear();
            try
            {
                var dbCategory = this.archDB.CategoryTable["窗"];
                var dbFamilys = dbCategory.GetAllFamilies(false);
                foreach (var dbFamiliy in dbFamilys)
                {
                    cbxFamily.Items.Add(dbFamiliy);
                }
                if (cbxFamily.Items.Count > 0)
                {
                    cbxFamily.SelectedIndex = 0;
                    //初始化之前路径。
                    string tempFamily = FileUtil.GetDataFromTempFile(this.tempInfo.FullName, "窗插入", "族名").Trim();
                    string familyName = FileUtil.GetDataFromConfigFile(this.fileInfo.FullName, "全局配置", "窗样式").Trim();
                    string famlilyPath = "";
                    if (tempFamily != "")
                    {
                        famlilyPath = tempFamily;
                    }
                    else
                    {
                        famlilyPath = familyName;
                    }
                    foreach (var item in cbxFamily.Items)
                    {
                        string path = (item as SolneRio.DataManager.DbFamily).Name.Trim();
                        if (path == famlilyPath)
                        {
                            cbxFamily.SelectedItem = item;
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 初始化门高度 增广下拉框
        /// </summary>
        private void initCbxDoorHeight()
        {
            try
            {
                // The Int32 round trip normalizes the stored text; for example " 100 " becomes
                // "100". A missing or non-integer value throws and drops to the default threshold
                // height of 0.
                int height = Convert.ToInt32(FileUtil.GetDataFromTempFile(this.tempInfo.FullName, "门插入", "高度"));
                this.cbxHeight.Text = height.ToString();
            }
            catch
            {
                this.cbxHeight.Text = "0";
            }
        }
        /// <summary>
        /// 初始化窗高度 增广下拉框
        /// </summary>
        private void initCbxWinHeight()
        {
            try
            {
                int height = Convert.ToInt32(FileUtil.GetDataFromTempFile(this.tempInfo.FullName, "窗插入", "高度"));
                this.cbxHeight.Text = height.ToString();
            }
            catch
            {
                // Window default sill height when nothing usable was saved.
                this.cbxHeight.Text = "600";
            }
        }
        /// <summary>
        /// 初始化增广距离
        /// </summary>
        private void initDoorCbxDis()
        {
            try
            {
                // Parsed as a double and written back with ToString, so a saved "200" stays "200".
                // Any conversion failure falls back to 200 in both door and window mode.
                double value = Convert.ToDouble(FileUtil.GetDataFromTempFile(this.tempInfo.FullName, "门插入", "距离"));
                this.cbxDis.Text = value.ToString();
            }
            catch
            {
                this.cbxDis.Text = "200";
            }
        }
        /// <summary>
        /// 初始化增广距离
        /// </summary>
        private void initWinCbxDis()
        {
            try
            {
                double value = Convert.ToDouble(FileUtil.GetDataFromTempFile(this.tempInfo.FullName, "窗插入", "距离"));
                this.cbxDis.Text = value.ToString();
            }
            catch
            {
                this.cbxDis.Text = "200";
            }
        }
        /// <summary>
        /// 初始化窗插入方式
        /// </summary>
        private void initWinInsertType()
        {
            try
            {
                string str = FileUtil.GetDataFromTempFile(this.tempInfo.FullName, "窗插入", "插入类型");
                // The keys are the enum names written by btnOK_Click. Each branch checks the
                // matching toolbar button and shows only the input that mode needs: the distance
                // box for buttress, the count box for the two equal-division modes. An unknown or
                // absent value falls back to pick-point.
                switch (str)
                {
                    case "eByPickPoint":          //点插
                        radioBtnPick.Checked = true;
                        this.m_nInsertType = InsertType.eByPickPoint;
                        break;
                    case "eByButtress":           //垛宽
                        radioBtnButtf.Checked = true;
                        cbxDis.Visible = true;
                        labelDis.Visible = true;
                        this.m_nInsertType = InsertType.eByButtress;
                        break;
                    case "eByEqual":              //等分
                        radioBtnEqul.Checked = true;
                        cbxPrompt.Visible = true;
                        labelPrompt.Visible = true;
                        this.m_nInsertType = InsertType.eByEqual;
                        break;
                    case "eByGridLineEqual":      //轴网等分
                        cbxPrompt.Visible = true;
                        labelPrompt.Visible = true;
                        radioBtnEqualByGrid.Checked = true;
                        this.m_nInsertType = InsertType.eByGridLineEqual;
                        break;
                    default:
                        radioBtnPick.Checked = true;
                        this.m_nInsertType = InsertType.eByPickPoint;
                        break;
                }
            }
            catch
            {
                // On an exception, only the button is checked; m_nInsertType keeps its pick-point
                // initial value, so the two stay consistent.
                radioBtnPick.Checked = true;
            }
        }
        /// <summary>
        /// 初始化门插入方式
        /// </summary>
        private void initDoorInsertType()
        {
            try
            {
                string str = FileUtil.GetDataFromTempFile(this.tempInfo.FullName, "门插入", "插入类型");
                switch (str)
                {
                    case "eByPickPoint":          //点插
                        radioBtnPick.Checked = true;
                        this.m_nInsertType = InsertType.eByPickPoint;
                        break;
                    case "eByButtress":           //垛宽
                        radioBtnButtf.Checked = true;
                        cbxDis.Visible = true;
                        labelDis.Visible = true;
                        this.m_nInsertType = InsertType.eByButtress;
                        break;
                    case "eByEqual":              //等分
                        radioBtnEqul.Checked = true;
                        cbxPrompt.Visible = true;
                        labelPrompt.Visible = true;
                        this.m_nInsertType = InsertType.eByEqual;
                        break;
                    case "eByGridLineEqual":      //轴网等分
                        cbxPrompt.Visible = true;
                        labelPrompt.Visible = true;
                        radioBtnEqualByGrid.Checked = true;
                        this.m_nInsertType = InsertType.eByGridLineEqual;
                        break;
                    default:
                        radioBtnPick.Checked = true;
                        this.m_nInsertType = InsertType.eByPickPoint;
                        break;
                }
            }
            catch
            {
                radioBtnPick.Checked = true;
            }
        }
        /// <summary>
        /// 初始化门插入数
        /// </summary>
        private void initDoorCbxPrompt()
        {
            // Conversion failure or an absent value gives a default count of 2.
            try
            {
                int value = Convert.ToInt32(FileUtil.GetDataFromTempFile(this.tempInfo.FullName, "门插入", "数量"));
                this.cbxPrompt.Text = value.ToString();
            }
            catch
            {
                this.cbxPrompt.Text = "2";
            }
        }
        /// <summary>
        /// 初始化窗插入数
        /// </summary>
        private void initWinCbxPrompt()
        {
            try
            {
                int value = Convert.ToInt32(FileUtil.GetDataFromTempFile(this.tempInfo.FullName, "窗插入", "数量"));
                this.cbxPrompt.Text = value.ToString();
            }
            catch
            {
                this.cbxPrompt.Text = "2";
            }
        }

        /// <summary>
        /// 清理资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container, which owns the tooltip, before the base
            // form disposes the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Notes that affect behavior: OK starts disabled and carries
        /// DialogResult.OK, Cancel carries DialogResult.Cancel, and the distance and count boxes
        /// sit in the same spot, so the mode handlers show one at a time. The door/window toggle
        /// buttons are hidden. The placeholder items put into cbxFamily and cbxType here are
        /// cleared in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDoorWinInsert));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.labelDis = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pbPreview = new System.Windows.Forms.PictureBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.radioBtnPick = new System.Windows.Forms.ToolStripButton();
            this.radioBtnButtf = new System.Windows.Forms.ToolStripButton();
            this.radioBtnEqul = new System.Windows.Forms.ToolStripButton();
            this.radioBtnEqualByGrid = new System.Windows.Forms.ToolStripButton();
            this.radioBtnDoor = new System.Windows.Forms.ToolStripButton();
            this.radioBtnWin = new System.Windows.Forms.ToolStripButton();
            this.label6 = new System.Windows.Forms.Label();
            this.labType = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbxFamily = new System.Windows.Forms.ComboBox();
            this.cbxType = new System.Windows.Forms.ComboBox();
            this.labelPrompt = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxStart = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbxSymbol = new System.Windows.Forms.ComboBox();
            this.tbxTag = new System.Windows.Forms.TextBox();
            this.chbAddTag = new System.Windows.Forms.CheckBox();
            this.cbxHeight = new WelviVio.Controls.HYComboBox();
            this.cbxDis = new WelviVio.Controls.HYComboBox();
            this.cbxPrompt = new WelviVio.Controls.HYComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(195, 196);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(309, 196);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // labelDis
            // 
            this.labelDis.AutoSize = true;
            this.labelDis.Location = new System.Drawing.Point(169, 99);
            this.labelDis.Name = "labelDis";
            this.labelDis.Size = new System.Drawing.Size(35, 12);
            this.labelDis.TabIndex = 6;
            this.labelDis.Text = "跺宽:";
            this.labelDis.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(167, 41);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "规格:";
            // 
            // pbPreview
            // 
            this.pbPreview.Location = new System.Drawing.Point(8, 8);
            this.pbPreview.Name = "pbPreview";
            this.pbPreview.Size = new System.Drawing.Size(150, 150);
            this.pbPreview.TabIndex = 12;
            this.pbPreview.TabStop = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.radioBtnPick,
            this.radioBtnButtf,
            this.radioBtnEqul,
            this.radioBtnEqualByGrid,
            this.radioBtnDoor,
            this.radioBtnWin});
            this.toolStrip1.Location = new System.Drawing.Point(3, 161);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(168, 33);
            this.toolStrip1.TabIndex = 15;
            // 
            // radioBtnPick
            // 
            this.radioBtnPick.AutoSize = false;
            this.radioBtnPick.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.radioBtnPick.Image = ((System.Drawing.Image)(resources.GetObject("radioBtnPick.Image")));
            this.radioBtnPick.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.radioBtnPick.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.radioBtnPick.Margin = new System.Windows.Forms.Padding(0);
            this.radioBtnPick.Name = "radioBtnPick";
            this.radioBtnPick.Size = new System.Drawing.Size(30, 30);
            this.radioBtnPick.ToolTipText = "拾取点插入";
            this.radioBtnPick.Click += new System.EventHandler(this.radioBtnPick_Click);
            // 
            // radioBtnButtf
            // 
            this.radioBtnButtf.AutoSize = false;
            this.radioBtnButtf.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.radioBtnButtf.Image = ((System.Drawing.Image)(resources.GetObject("radioBtnButtf.Image")));
            this.radioBtnButtf.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.radioBtnButtf.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.radioBtnButtf.Name = "radioBtnButtf";
            this.radioBtnButtf.Size = new System.Drawing.Size(30, 30);
            this.radioBtnButtf.ToolTipText = "垛宽插入";
            this.radioBtnButtf.Click += new System.EventHandler(this.radioBtnButtf_Click);
            // 
            // radioBtnEqul
            // 
            this.radioBtnEqul.AutoSize = false;
            this.radioBtnEqul.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.radioBtnEqul.Image = ((System.Drawing.Image)(resources.GetObject("radioBtnEqul.Image")));
            this.radioBtnEqul.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.radioBtnEqul.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.radioBtnEqul.Name = "radioBtnEqul";
            this.radioBtnEqul.Size = new System.Drawing.Size(30, 30);
            this.radioBtnEqul.ToolTipText = "等分墙段插入";
            this.radioBtnEqul.Click += new System.EventHandler(this.radioBtnEqul_Click);
            // 
            // radioBtnEqualByGrid
            // 
            this.radioBtnEqualByGrid.AutoSize = false;
            this.radioBtnEqualByGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.radioBtnEqualByGrid.Image = ((System.Drawing.Image)(resources.GetObject("radioBtnEqualByGrid.Image")));
            this.radioBtnEqualByGrid.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.radioBtnEqualByGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.radioBtnEqualByGrid.Name = "radioBtnEqualByGrid";
            this.radioBtnEqualByGrid.Size = new System.Drawing.Size(30, 30);
            this.radioBtnEqualByGrid.ToolTipText = "等分轴线插入";
            this.radioBtnEqualByGrid.Click += new System.EventHandler(this.radioBtnEqualByGrid_Click);
            // 
            // radioBtnDoor
            // 
            this.radioBtnDoor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.radioBtnDoor.Image = ((System.Drawing.Image)(resources.GetObject("radioBtnDoor.Image")));
            this.radioBtnDoor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.radioBtnDoor.Name = "radioBtnDoor";
            this.radioBtnDoor.Size = new System.Drawing.Size(23, 20);
            this.radioBtnDoor.Text = "toolStripButton3";
            this.radioBtnDoor.Visible = false;
            this.radioBtnDoor.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // radioBtnWin
            // 
            this.radioBtnWin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.radioBtnWin.Image = ((System.Drawing.Image)(resources.GetObject("radioBtnWin.Image")));
            this.radioBtnWin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.radioBtnWin.Name = "radioBtnWin";
            this.radioBtnWin.Size = new System.Drawing.Size(23, 30);
            this.radioBtnWin.Text = "toolStripButton4";
            this.radioBtnWin.Visible = false;
            this.radioBtnWin.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(197, 70);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 12);
            this.label6.TabIndex = 19;
            this.label6.Text = "高(mm):";
            // 
            // labType
            // 
            this.labType.AutoSize = true;
            this.labType.Location = new System.Drawing.Point(168, 70);
            this.labType.Name = "labType";
            this.labType.Size = new System.Drawing.Size(29, 12);
            this.labType.TabIndex = 20;
            this.labType.Text = "门槛";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(166, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 24;
            this.label1.Text = "名称:";
            // 
            // cbxFamily
            // 
            this.cbxFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFamily.FormattingEnabled = true;
            this.cbxFamily.Items.AddRange(new object[] {
            "0",
            "300",
            "400",
            "500",
            "600",
            "700",
            "800",
            "900",
            "1000",
            "1200"});
            this.cbxFamily.Location = new System.Drawing.Point(214, 8);
            this.cbxFamily.Name = "cbxFamily";
            this.cbxFamily.Size = new System.Drawing.Size(181, 20);
            this.cbxFamily.TabIndex = 25;
            this.cbxFamily.SelectedIndexChanged += new System.EventHandler(this.cbxFamily_SelectedIndexChanged);
            // 
            // cbxType
            // 
            this.cbxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxType.FormattingEnabled = true;
            this.cbxType.Items.AddRange(new object[] {
            "0",
            "300",
            "400",
            "500",
            "600",
            "700",
            "800",
            "900",
            "1000",
            "1200"});
            this.cbxType.Location = new System.Drawing.Point(214, 37);
            this.cbxType.Name = "cbxType";
            this.cbxType.Size = new System.Drawing.Size(181, 20);
            this.cbxType.TabIndex = 26;
            // 
            // labelPrompt
            // 
            this.labelPrompt.AutoSize = true;
            this.labelPrompt.Location = new System.Drawing.Point(168, 99);
            this.labelPrompt.Name = "labelPrompt";
            this.labelPrompt.Size = new System.Drawing.Size(35, 12);
            this.labelPrompt.TabIndex = 28;
            this.labelPrompt.Text = "个数:";
            this.labelPrompt.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(214, 171);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 36;
            this.label2.Text = "标记文字:";
            // 
            // tbxStart
            // 
            this.tbxStart.Location = new System.Drawing.Point(278, 168);
            this.tbxStart.Name = "tbxStart";
            this.tbxStart.Size = new System.Drawing.Size(47, 21);
            this.tbxStart.TabIndex = 35;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(214, 146);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 12);
            this.label4.TabIndex = 34;
            this.label4.Text = "标记样式:";
            // 
            // cbxSymbol
            // 
            this.cbxSymbol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSymbol.FormattingEnabled = true;
            this.cbxSymbol.Location = new System.Drawing.Point(278, 142);
            this.cbxSymbol.Name = "cbxSymbol";
            this.cbxSymbol.Size = new System.Drawing.Size(116, 20);
            this.cbxSymbol.TabIndex = 33;
            // 
            // tbxTag
            // 
            this.tbxTag.Location = new System.Drawing.Point(327, 168);
            this.tbxTag.Name = "tbxTag";
            this.tbxTag.Size = new System.Drawing.Size(67, 21);
            this.tbxTag.TabIndex = 32;
            this.tbxTag.Text = "<默认编号>";
            this.tbxTag.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tbxTag_MouseClick);
            this.tbxTag.Leave += new System.EventHandler(this.tbxTag_Leave);
            // 
            // chbAddTag
            // 
            this.chbAddTag.AutoSize = true;
            this.chbAddTag.Location = new System.Drawing.Point(171, 127);
            this.chbAddTag.Name = "chbAddTag";
            this.chbAddTag.Size = new System.Drawing.Size(72, 16);
            this.chbAddTag.TabIndex = 37;
            this.chbAddTag.Text = "添加标记";
            this.chbAddTag.UseVisualStyleBackColor = true;
            // 
            // cbxHeight
            // 
            this.cbxHeight.AllowEdit = true;
            this.cbxHeight.DataSource = null;
            this.cbxHeight.DisplayMember = "";
            this.cbxHeight.DropDownWidth = 143;
            this.cbxHeight.IsInt = WelviVio.Controls.NumberType.True;
            this.cbxHeight.IsNumber = WelviVio.Controls.InputSelection.True;
            this.cbxHeight.IsPositive = WelviVio.Controls.SymbolSelect.None;
            this.cbxHeight.Location = new System.Drawing.Point(250, 67);
            this.cbxHeight.Name = "cbxHeight";
            this.cbxHeight.SelectedIndex = -1;
            this.cbxHeight.SelectedItem = null;
            this.cbxHeight.Size = new System.Drawing.Size(145, 20);
            this.cbxHeight.TabIndex = 29;
            // 
            // cbxDis
            // 
            this.cbxDis.AllowEdit = true;
            this.cbxDis.DataSource = null;
            this.cbxDis.DisplayMember = "";
            this.cbxDis.DropDownWidth = 179;
            this.cbxDis.IsInt = WelviVio.Controls.NumberType.True;
            this.cbxDis.IsNumber = WelviVio.Controls.InputSelection.True;
            this.cbxDis.IsPositive = WelviVio.Controls.SymbolSelect.None;
            this.cbxDis.Location = new System.Drawing.Point(214, 96);
            this.cbxDis.Name = "cbxDis";
            this.cbxDis.SelectedIndex = -1;
            this.cbxDis.SelectedItem = null;
            this.cbxDis.Size = new System.Drawing.Size(181, 20);
            this.cbxDis.TabIndex = 30;
            this.cbxDis.Visible = false;
            // 
            // cbxPrompt
            // 
            this.cbxPrompt.AllowEdit = true;
            this.cbxPrompt.DataSource = null;
            this.cbxPrompt.DisplayMember = "";
            this.cbxPrompt.DropDownWidth = 179;
            this.cbxPrompt.IsInt = WelviVio.Controls.NumberType.True;
            this.cbxPrompt.IsNumber = WelviVio.Controls.InputSelection.True;
            this.cbxPrompt.IsPositive = WelviVio.Controls.SymbolSelect.None;
            this.cbxPrompt.Location = new System.Drawing.Point(214, 98);
            this.cbxPrompt.Name = "cbxPrompt";
            this.cbxPrompt.SelectedIndex = -1;
            this.cbxPrompt.SelectedItem = null;
            this.cbxPrompt.Size = new System.Drawing.Size(181, 20);
            this.cbxPrompt.TabIndex = 31;
            this.cbxPrompt.Visible = false;
            // 
            // DlgDoorWinInsert
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(401, 229);
            this.Controls.Add(this.chbAddTag);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbxStart);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbxSymbol);
            this.Controls.Add(this.tbxTag);
            this.Controls.Add(this.cbxHeight);
            this.Controls.Add(this.cbxType);
            this.Controls.Add(this.cbxFamily);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labType);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.pbPreview);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.labelPrompt);
            this.Controls.Add(this.labelDis);
            this.Controls.Add(this.cbxDis);
            this.Controls.Add(this.cbxPrompt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDoorWinInsert";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "插入门";
            this.Load += new System.EventHandler(this.DlgDoorInsert_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Switches to pick-point mode and hides the buttress distance input, the same effect as
        /// the first half of radioBtnPick_Click.
        /// </summary>
        private void radioBtnPick_CheckedChanged(object sender, System.EventArgs e)
        {
            this.m_nInsertType = InsertType.eByPickPoint;
            this.labelDis.Visible = false;
            this.cbxDis.Visible = false;
        }

        private void radioBtnPick_MouseEnter(object sender, System.EventArgs e)
        {
            // The tooltip handlers cast sender to RadioButton, so they can only be attached to
            // RadioButton controls, not to the toolbar's ToolStripButtons.
            toolTip.Show("", (RadioButton)sender);
        }

        /// <summary>
        /// 拾取插入点。
        /// </summary>
        public XYZ PickPoint(UIDocument uidoc)
        {
            // Snapping is limited to endpoints and intersections. Exceptions from the pick, such
            // as the user cancelling, propagate because nothing here catches them.
            ObjectSnapTypes snapTypes = ObjectSnapTypes.Endpoints | ObjectSnapTypes.Intersections;
            return uidoc.Selection.PickPoint(snapTypes, "选择插入点");
        }

        /// <summary>
        /// 选择墙体。
        /// </summary>
        private void SelectWall()
        {
            // Wraps the current document in a new UIDocument, lets the user pick one element,
            // resolves it and reads its .NET type name; nothing is returned or stored.
            UIDocument uidoc = new UIDocument(this.m_document);
            Selection sel = uidoc.Selection;
            Reference eleRef = sel.PickObject(ObjectType.Element);
            Element eleWall = this.m_document.GetElement(eleRef);
            string eleCategory = eleWall.GetType().ToString();
        }

        private void radioBtnPick_MouseLeave(object sender, System.EventArgs e)
        {
            toolTip.Hide((RadioButton)sender);

        }

        private void radioBtnEqual_MouseEnter(object sender, System.EventArgs e)
        {
            toolTip.Show("均分墙段插入", (RadioButton)sender);
        }

        private void radioBtnEqual_MouseLeave(object sender, System.EventArgs e)
        {
            toolTip.Hide((RadioButton)sender);
        }

        private void radioBtnButtf_MouseEnter(object sender, System.EventArgs e)
        {
            toolTip.Show("垛宽插入", (RadioButton)sender);
        }

        private void radioBtnButtf_MouseLeave(object sender, System.EventArgs e)
        {
            toolTip.Hide((RadioButton)sender);
        }

        private void radioBtnOrder_MouseEnter(object sender, System.EventArgs e)
        {
            toolTip.Show("连续等距插入", (RadioButton)sender);
        }

        private void radioBtnOrder_MouseLeave(object sender, System.EventArgs e)
        {
            toolTip.Hide((RadioButton)sender);
        }


        /// <summary>
        /// Full-wall mode reuses the distance field: btnOK_Click reads cbxDis into m_dOrderDist for
        /// it even though this handler hides that box.
        /// </summary>
        private void radioBtnFull_CheckedChanged(object sender, System.EventArgs e)
        {
            this.m_nInsertType = InsertType.eByFullWall;
            this.cbxDis.Visible = false;
            this.labelDis.Visible = false;
        }

        private void radioBtnFull_MouseEnter(object sender, System.EventArgs e)
        {
            toolTip.Show("整段墙插入", (RadioButton)sender);
        }

        private void radioBtnFull_MouseLeave(object sender, System.EventArgs e)
        {
            toolTip.Hide((RadioButton)sender);
        }
        /// <summary>
        /// 获取预览图.
        /// </summary>
        private System.Drawing.Bitmap GetPreview(System.Drawing.Size size, string familyName, string familySymbolName,
            BuiltInCategory bc)
        {
            // The blank bitmap is the fallback result. If the symbol lookup returns null, the call
            // below throws inside the try and the blank image is returned instead.
            Bitmap bmp = new Bitmap(size.Width, size.Height);
            FamilySymbol familySymbol =
                ElementFiltering.FindElementType(this.m_document, typeof(FamilySymbol), familyName,
                    familySymbolName, bc) as FamilySymbol;
            try
            {
                bmp = familySymbol.GetPreviewImage(size);
            }
            catch
            { }
            return bmp;
        }

        /// <summary>
        /// 转换为Image.
        /// </summary>
        private System.Windows.Media.Imaging.BitmapSource ToConvertToImageSource(Bitmap g)
        {
            // Shows a message box and returns null for a null input rather than throwing.
            if (g == null)
            {
                MessageBox.Show("null");
                return null;
            }
            // Converts through a GDI HBITMAP into a WPF BitmapSource with the full image and
            // default size options.
            System.Windows.Media.Imaging.BitmapSource bitmapSource
                = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                g.GetHbitmap(),
                IntPtr.Zero,
                System.Windows.Int32Rect.Empty,
                System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            return bitmapSource;
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Runs before the form closes with OK, because btnOK carries DialogResult.OK. It
            // resolves the chosen symbol from the selected family's own database by family and
            // type name. The handler assumes a family and type are selected, which the enable rule
            // in cbxFamily_SelectedIndexChanged guarantees.
            this.m_datum.m_nInsertType = this.m_nInsertType;
            SolneRio.DataManager.DbFamily dbFamily =
               cbxFamily.SelectedItem as SolneRio.DataManager.DbFamily;
            string symbleName = cbxType.SelectedItem.ToString();
            this.m_datum.m_symbol = dbFamily.Database.TypeTable[dbFamily, symbleName];
            // Only the value that belongs to the active mode is copied. For example, buttress mode
            // with cbxDis "240" sets m_dButtressWidth to 240.0, while equal mode with cbxPrompt
            // "3" sets m_nEqualNum to 3. Text that does not convert throws out of the handler.
            if (m_nInsertType == InsertType.eByEqual)
            {
                this.m_datum.m_nEqualNum = Convert.ToInt32(cbxPrompt.Text);
            }
            else if (m_nInsertType == InsertType.eByButtress)
            {
                this.m_datum.m_dButtressWidth = Convert.ToDouble(cbxDis.Text);
            }
            else if (m_nInsertType == InsertType.eByOrder)
            {
                this.m_datum.m_dOrderDist = Convert.ToDouble(cbxDis.Text);
            }
            else if (m_nInsertType == InsertType.eByFullWall)
            {
                // Order and full-wall modes both store the distance box value in m_dOrderDist.
                this.m_datum.m_dOrderDist = Convert.ToDouble(cbxDis.Text);
            }
            else if (m_nInsertType == InsertType.eByGridLineEqual)
            {
                this.m_datum.m_nEqualNum = Convert.ToInt32(cbxPrompt.Text);
            }
            //写入之前的记录
            Dictionary<string, string> arr = new Dictionary<string, string>();
            // Every field is saved, including hidden ones, so switching modes next time still
            // restores the other mode's last value. The keys must match those read by the init
            // methods and InitType.
            arr.Add("族名", cbxFamily.Text);
            arr.Add("类型名", cbxType.Text);
            arr.Add("插入类型", m_nInsertType.ToString());
            arr.Add("高度", this.cbxHeight.Text);
            arr.Add("数量", this.cbxPrompt.Text);
            arr.Add("距离", this.cbxDis.Text);
            arr.Add("标记样式", this.cbxSymbol.Text);

            // The section name keeps door and window histories separate, so each mode restores its
            // own family, type, height and mode.
            if (this.isDoor)
            {
                FileUtil.WriteTempData(this.tempInfo.FullName, "门插入", ConfigData.DoorWinData, arr);
            }
            else
            {
                FileUtil.WriteTempData(this.tempInfo.FullName, "窗插入", ConfigData.DoorWinData, arr);
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // The button's DialogResult.Cancel already ends a modal dialog; Close also covers a
            // non-modal Show.
            this.Close();
        }

        private void btnInputFamily_Click(object sender, System.EventArgs e)
        {
            // Family loading changes the document, so it runs inside a transaction. The
            // transaction is committed whether the load reported success or failure.
            Transaction trans = new Transaction(this.m_document, "InputDoorFamily");
            trans.Start();
            bool bLoad = AssistFunc.LoadStandardFamily(this.m_application);
            if (bLoad)
            {
                TaskDialog.Show("导入族", "族导入成功!");
            }
            else
            {
                TaskDialog.Show("导入族", "族导入失败!");
            }
            trans.Commit();
        }

        private void radioBtnPick_Click(object sender, System.EventArgs e)
        {
            // The four ToolStripButtons act as a radio group by hand: each click handler sets its
            // own mode, checks itself, unchecks the other three and shows only the input field its
            // mode uses. Pick-point needs no extra value, so both fields are hidden.
            this.m_nInsertType = InsertType.eByPickPoint;
            this.labelPrompt.Visible = false;
            this.cbxPrompt.Visible = false;
            this.labelDis.Visible = false;
            this.cbxDis.Visible = false;
            this.radioBtnPick.Checked = true;
            this.radioBtnEqualByGrid.Checked = false;
            this.radioBtnButtf.Checked = false;
            this.radioBtnEqul.Checked = false;
        }

        private void radioBtnButtf_Click(object sender, System.EventArgs e)
        {
            // Buttress mode shows the distance box, which btnOK_Click reads as the buttress width.
            this.m_nInsertType = InsertType.eByButtress;
            this.cbxDis.Visible = true;
            this.labelDis.Visible = true;
            this.cbxPrompt.Visible = false;
            this.labelPrompt.Visible = false;
            this.radioBtnPick.Checked = false;
            this.radioBtnEqul.Checked = false;
            this.radioBtnButtf.Checked = true;
            this.radioBtnEqualByGrid.Checked = false;
        }

        private void DlgDoorInsert_Load(object sender, System.EventArgs e)
        {
            // Runs when the form is first shown, after the constructor's door/window setup; the
            // door button is hidden in the designer.
            radioBtnDoor.Checked = true;
        }

        private void toolStripButton3_Click(object sender, System.EventArgs e)
        {
            radioBtnDoor.Checked = true;
            radioBtnWin.Checked = false;
            this.Text = "门插入";
            labType.Text = "门槛";
            // Index 0 is "0" in both the door and the window height lists built in the
            // constructor.
            cbxHeight.SelectedIndex = 0;
            bc = BuiltInCategory.OST_Doors;
        }

        /// <summary>
        /// Static, so every instance of the dialog shares one value; it is the category that the
        /// toggle handlers set for door or window symbols.
        /// </summary>
        public static BuiltInCategory bc = BuiltInCategory.OST_Doors;

        private void toolStripButton4_Click(object sender, System.EventArgs e)
        {
            radioBtnDoor.Checked = false;
            radioBtnWin.Checked = true;
            this.Text = "窗插入";
            labType.Text = "窗台";
            // With the window height list built in the constructor, index 4 is "600", the same as
            // the window default in initCbxWinHeight.
            cbxHeight.SelectedIndex = 4;
            bc = BuiltInCategory.OST_Windows;
        }

        private void cbxFamily_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The null check covers the moment the list is cleared, which raises this event with
            // no selection.
            if (cbxFamily.SelectedItem != null)
            {
                cbxType.Items.Clear();
                // The preview is scaled to 150 by 150 to fit pbPreview.
                SolneRio.DataManager.DbFamily dbFamily = cbxFamily.SelectedItem as SolneRio.DataManager.DbFamily;
                //当选中值变化时加载预览图
                pbPreview.Image = AssistFunc.ResizeImage((dbFamily.Image as Bitmap), 150, 150);
                List<string> symbols = dbFamily.Symbols;
                // Type selection priority: the first symbol is chosen, then replaced by the type
                // name saved in the temp file for the current door or window section if one
                // matches after trimming.
                if (symbols.Count > 0)
                {
                    for (int i = 0; i < symbols.Count; i++)
                    {
                        cbxType.Items.Add(symbols[i]);
                    }
                    if (cbxType.Items.Count > 0)
                    {
                        cbxType.SelectedIndex = 0;
                    }
                    if (this.isDoor)
                    {
                        string tempFamilyType = FileUtil.GetDataFromTempFile(this.tempInfo.FullName, "门插入", "类型名").Trim();
                        foreach (string item in cbxType.Items)
                        {
                            if (item.Trim() == tempFamilyType)
                            {
                                cbxType.SelectedItem = item;
                                break;
                            }
                        }
                    }
                    else
                    {
                        string tempFamilyType = FileUtil.GetDataFromTempFile(this.tempInfo.FullName, "窗插入", "类型名").Trim();
                        foreach (string item in cbxType.Items)
                        {
                            if (item.Trim() == tempFamilyType)
                            {
                                cbxType.SelectedItem = item;
                                break;
                            }
                        }
                    }
                    // OK is enabled only when the chosen family has at least one type, which
                    // btnOK_Click needs to read cbxType.SelectedItem.
                    this.btnOK.Enabled = true;
                }
                else
                {
                    this.btnOK.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Equal-wall-division mode shows the count box, which btnOK_Click reads into m_nEqualNum.
        /// </summary>
        private void radioBtnEqul_Click(object sender, EventArgs e)
        {
            this.m_nInsertType = InsertType.eByEqual;
            this.cbxPrompt.Visible = true;
            this.labelPrompt.Visible = true;
            this.cbxDis.Visible = false;
            this.labelDis.Visible = false;
            this.radioBtnPick.Checked = false;
            this.radioBtnEqul.Checked = true;
            this.radioBtnButtf.Checked = false;
            this.radioBtnEqualByGrid.Checked = false;
        }

        private void radioBtnEqualByGrid_Click(object sender, EventArgs e)
        {
            // Grid-line division also uses the count box and saves the same m_nEqualNum field as
            // equal-wall mode.
            this.m_nInsertType = InsertType.eByGridLineEqual;
            cbxPrompt.Visible = true;
            labelPrompt.Visible = true;
            cbxDis.Visible = false;
            labelDis.Visible = false;
            radioBtnEqul.Checked = false;
            this.radioBtnPick.Checked = false;
            this.radioBtnEqualByGrid.Checked = true;
            radioBtnButtf.Checked = false;
        }

        /// <summary>
        /// Fills the tag style list from the system database with every family in the category
        /// named "窗标记" or "门标记", restores the saved tag style, and seeds the tag prefix with "C"
        /// for windows or "M" for doors.
        /// </summary>
        private void InitType(bool isDoor)
        {
            if (!isDoor)
            {
                //初始化窗标记的选择
                this.cbxSymbol.Items.Clear();
                // Every system category is scanned and compared by name, so duplicate categories
                // with that name would all add their families.
                var systemCategorys = this.sysDB.CategoryTable.GetAll();
                foreach (SolneRio.DataManager.DbCategory item in systemCategorys)
                {
                    if (item.Name == "窗标记")
                    {
                        List<SolneRio.DataManager.DbFamily> dbFamilys = item.GetAllFamilies(false);
                        foreach (SolneRio.DataManager.DbFamily dbFamiliy in dbFamilys)
                        {
                            cbxSymbol.Items.Add(dbFamiliy);
                        }
                    }
                }
                string selectedFamily = FileUtil.GetDataFromTempFile(tempInfo.FullName, "窗插入", "标记样式");
                // The loop selects index 0 on each mismatch and stops at the first item whose
                // ToString() equals the saved style, so it ends on the match or on the first item.
                // With no items it never runs and TagDbFamily stays null.
                foreach (object item in cbxSymbol.Items)
                {
                    string path = item.ToString();
                    if (path == selectedFamily)
                    {
                        cbxSymbol.SelectedItem = item;
                        break;
                    }
                    else
                    {
                        if (cbxSymbol.Items.Count > 0)
                        {
                            cbxSymbol.SelectedIndex = 0;
                        }
                    }
                }
                tbxStart.Text = "C";
            }
            else
            {
                //初始化门标记的选择
                var systemCategorys = sysDB.CategoryTable.GetAll();
                // The door branch does not clear the list first; it relies on cbxSymbol being
                // empty after InitializeComponent, since InitType is called once from the
                // constructor.
                foreach (SolneRio.DataManager.DbCategory item in systemCategorys)
                {
                    if (item.Name == "门标记")
                    {
                        List<SolneRio.DataManager.DbFamily> dbFamilys = item.GetAllFamilies(false);
                        foreach (SolneRio.DataManager.DbFamily dbFamiliy in dbFamilys)
                        {
                            cbxSymbol.Items.Add(dbFamiliy);
                        }
                    }
                }
                string selectedFamily = FileUtil.GetDataFromTempFile(tempInfo.FullName, "门插入", "标记样式");
                foreach (object item in cbxSymbol.Items)
                {
                    string path = item.ToString();
                    if (path == selectedFamily)
                    {
                        cbxSymbol.SelectedItem = item;
                        break;
                    }
                    else
                    {
                        if (cbxSymbol.Items.Count > 0)
                        {
                            cbxSymbol.SelectedIndex = 0;
                        }
                    }
                }
                tbxStart.Text = "M";
            }
        }

        private void tbxTag_Leave(object sender, EventArgs e)
        {
            // Restores the placeholder when the box is left empty, so SecondTagString never
            // returns an empty string for an untouched field.
            if (tbxTag.Text == "")
            {
                tbxTag.Text = "<默认编号>";
            }
        }

        private void tbxTag_MouseClick(object sender, MouseEventArgs e)
        {
            // Clears the placeholder on click so the user types into an empty box; any other text
            // is kept.
            if (tbxTag.Text == "<默认编号>")
            {
                tbxTag.Text = "";
            }
        }
    }
}
