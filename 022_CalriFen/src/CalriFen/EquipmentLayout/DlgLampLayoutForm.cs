/*
 * Lets the user pick an equipment family and one of its types from the electrical family library
 * database, then creates that type as a FamilySymbol in the active Revit document. The constructor
 * opens the library and sets MainCategory. On Load, categories that hold families are added to the
 * image list, and the last choice is restored from the user setting file. A category click sorts
 * that category's families into four host buckets in listDbFamily and enables the matching radio
 * buttons. A radio change fills the family list from its bucket, and a family change fills the
 * type list. On OK the choice is saved as "subject|category|family|type" and the symbol is created
 * from curFamily, with the shared CmdPlaceParent.m_insertType carrying the placement mode through
 * all steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Assist;
using WelviVio.Controls;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Linq;
using SolneRio.DataManager;
using HYElectricCommon;

namespace CalriFen.EquipmentLayout
{
    /// <summary>
    /// Layout Form
    /// </summary>
    public partial class DlgLampLayoutForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// 安装主体
        /// </summary>
        public const string INSTALLARSUBJECT = "安装主体";
        /// <summary>
        /// The four '|'-separated fields of the saved setting (subject code, category index, family
        /// index, type index), read by initFamilyTypeCB.
        /// </summary>
        private string[] name;
        public DbFamily SelectLampFamily;
        public DbFamilySymbol SelectLampSymbol;
        /// <summary>
        /// Four family buckets, always added in the order None, Wall, Place, Ceiling, so setSubjce
        /// can index them 0 to 3; rebuilt on every category lookup.
        /// </summary>
        private List<List<DbFamily>> listDbFamily = new List<List<DbFamily>>();
        /// <summary>
        /// Set on OK to the shared insert type.
        /// </summary>
        public int LayoutType;
        /// <summary>
        /// Set to the "none" host label on Load.
        /// </summary>
        public string rdoSubject;
        /// <summary>
        /// XmlSetting
        /// </summary>
        UserSetting userSetting = new UserSetting(AssistFunc.GetAppRootPath() + "\\Data\\ElectricalData\\HYforceElectricSetting.xml");
        /// <summary>
        /// True only from the first constructor; in lamp mode families are sorted by host and the
        /// None and Ceiling buttons offer four placement modes instead of one.
        /// </summary>
        private bool isLamp = true;
        /// <summary>
        /// Root category; its child categories, or the root itself when it has none, fill the image
        /// list.
        /// </summary>
        private DbCategory c;
        /// <summary>
        /// Document in which GetFamilySymbol creates the chosen symbol.
        /// </summary>
        private Document doc;
        /// <summary>
        /// Built by GetFamilyTypeParameter and shown by the type list's double click.
        /// </summary>
        HYPropertys hyPropertys;

        /// <summary>
        /// These four strings are compared with the trimmed first-row value of the install-host
        /// column, and they equal the texts of the four radio buttons.
        /// </summary>
        public string SubjectNoneStr = "无";
        public string SubjectCeilingStr = "天花板";
        public string SubjectPlaceStr = "面";
        public string SubjectWallStr = "墙";
        /// <summary>
        /// Family library database; if opening it throws, the message is shown and the field keeps
        /// its default.
        /// </summary>
        FamilyLibDatabase ElectricSys;

        /// <summary>
        /// Lamp constructor: the host radio buttons stay visible and the toolstrip is left as
        /// designed.
        /// </summary>
        public DlgLampLayoutForm(DbCategory dc, ExternalCommandData cmdData, List<string> LayoutType, EquipmentType equipType)
        {
            InitializeComponent();
            Icon = WelviVio.LIB.Resources.WelviVioIcon;
            isLamp = true;
            c = dc;
            // Symbols are created in the document that is active when the command runs.
            doc = cmdData.Application.ActiveUIDocument.Document;
            try
            {
                // The library is chosen by the electric subject and the host application's version
                // number.
                ElectricSys = FamilyLibDatabase.GetSqliteDB(SubjectType.Electric, cmdData.Application.Application.VersionNumber);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            // The numeric value of equipType selects which user setting keys are read and written.
            MainCategory = (int)equipType;
        }

        /// <summary>
        /// Setting-key selector: 0 equipment, 1 switch, 2 socket, 4 switch box, 5 switch boxes, 6
        /// transformer, 7 fire, 8 fire detector, 9 security, 10 monitor probe; no other value has a
        /// branch.
        /// </summary>
        public int MainCategory;
        /// <summary>
        /// Local copy of the placement-mode index, kept in step with CmdPlaceParent.m_insertType
        /// and saved as the line type.
        /// </summary>
        public int m_intType;
        /// <summary>
        /// Family whose types are created on OK; assigned whenever the family list gets a
        /// selection.
        /// </summary>
        private DbFamily curFamily;
        /// <summary>
        /// Position of the chosen category in the sorted image list; saved and restored as the
        /// second setting field.
        /// </summary>
        private int m_catagoryIndex;
        /// <summary>
        /// Symbol created on OK, or null when the selected type is not found in the library.
        /// </summary>
        public FamilySymbol m_equipSym;
        /// <summary>
        /// Host subject set by whichever radio button was last checked; its integer value is saved
        /// as the first setting field.
        /// </summary>
        public Subject subType;
        /// <summary>
        /// Host remembered across a category change, so SetDefaultValue can re-check the same host
        /// when it is still enabled.
        /// </summary>
        private SelectSubject selectSubject;

        /// <summary>
        /// Non-lamp constructor: uses the given title, hides the host radio buttons and moves the
        /// family list up (y 44 to 20) and grows it (height 220 to 250) to fill their space.
        /// </summary>
        public DlgLampLayoutForm(DbCategory dc, ExternalCommandData cmdData, string LayOutText, List<string> LayoutType, EquipmentType equipType)
        {
            InitializeComponent();
            Icon = WelviVio.LIB.Resources.WelviVioIcon;
            isLamp = false;
            Text = LayOutText;
            rdoSelectTypeNone.Visible = false;
            rdoSelectTypeCeiling.Visible = false;
            rdoSelectTypePlace.Visible = false;
            rdoSelectTypeWall.Visible = false;
            lsbFamilyName.Location = new System.Drawing.Point(9, 20);
            lsbFamilyName.Size = new Size(184, 250);
            c = dc;
            doc = cmdData.Application.ActiveUIDocument.Document;
            // Items are only added in the Load handler, so at this point the list is empty and the
            // index starts at -1 until the restore step or a click sets it.
            if (ilvEquipCatagorys.Items.Count > 0)
            {
                ilvEquipCatagorys.Items.First().Selected = true;
                m_catagoryIndex = 0;
            }
            else
            {
                m_catagoryIndex = -1;
            }
            // With one layout choice or none, the mode toolstrip is hidden.
            if (LayoutType.Count <= 1)
            {
                this.toolStrip1.Visible = false;
            }
            try
            {
                ElectricSys = FamilyLibDatabase.GetSqliteDB(SubjectType.Electric, cmdData.Application.Application.VersionNumber);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                // Returning here skips the next line, so MainCategory stays 0 and the equipment
                // keys are used.
                return;
            }
            MainCategory = (int)equipType;
        }

        /// <summary>
        /// ok click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // The shared insert type is read first, so the saved line type and LayoutType match
            // the mode chosen on the toolstrip.
            m_intType = CmdPlaceParent.m_insertType;
            // Called before the selection check; UserSettingWrite itself writes nothing when no
            // type is selected.
            UserSettingWrite(MainCategory);
            LayoutType = CmdPlaceParent.m_insertType;
            if (lsbFamilyType.SelectedItem == null)
            {
                // btnOk's DialogResult is OK in the designer, so it must be reset to None here to
                // keep the dialog open after the message.
                this.DialogResult = DialogResult.None;
                MessageBox.Show("没有选择正确的族", "鸿业提示！");
                return;
            }
            // The symbol comes from curFamily plus the selected type name, not from the family
            // list's current item.
            m_equipSym = GetFamilySymbol(lsbFamilyType.SelectedItem.ToString());
            this.DialogResult = DialogResult.OK;

        }
        /// <summary>
        /// cancel click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (lsbFamilyType.SelectedItem != null && lsbFamilyType.SelectedItem.ToString() != "")
            {
                GetFamilyTypeParameter();

                WelviVio.HVAC.ParameterDisplayForm fromsedit = new WelviVio.HVAC.ParameterDisplayForm();
                fromsedit.Show();
            }
            else
            {
                MessageBox.Show("请选择族类型", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void DlgLampLayoutForm_Load(object sender, System.EventArgs e)
        {
            this.rdoSubject = "无";

            //设置ImageList当前大小
            ilvEquipCatagorys.ThumbnailSize = new Size(45, 45);
            //使用缩放图渲染器画Item（将大图片变小）
            WelviVio.Controls.ImgListView.ImageListView.ImageListViewRenderer renderer = new WelviVio.Controls.ImgListView.ImageListViewRenderers.ZoomingRenderer(0.50f);
            // Thumbnails of 45x45 are drawn by a zooming renderer at a factor of 0.50.
            ilvEquipCatagorys.SetRenderer(renderer);

            // Category images are written as PNG files to this folder, and the file paths become
            // the image list items.
            string path = AssistFunc.GetAppRootPath() + "\\UserWork\\";

            try
            {
                // Each child category is listed once, but only when it holds families, so item
                // positions need not match child order.
                List<DbCategory> dcs = c.GetAllChildren(false);
                if (dcs.Count > 0)
                {
                    foreach (DbCategory dc in dcs)
                    {
                        Image imgDc = dc.Image;
                        var filePath = path + dc.Name + ".png";
                        if (imgDc != null)
                        {
                            // The image file is written only when the category has an image, yet
                            // its path is still added, so the item can point to a file that was
                            // not written.
                            imgDc.Save(filePath);
                        }
                        var fms = dc.GetAllFamilies(true);
                        if (fms.Count > 0)
                        {
                            ilvEquipCatagorys.Items.Add(filePath);
                        }
                    }
                }
                else
                {
                    // With no child categories, the root category itself is the only candidate.
                    Image imgDc = c.Image;
                    var filePath = path + c.Name + ".png";
                    if (imgDc != null)
                    {
                        imgDc.Save(filePath);
                    }
                    var fms = c.GetAllFamilies(true);
                    if (fms.Count > 0)
                    {
                        ilvEquipCatagorys.Items.Add(filePath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure stops the load here, before sorting, restoring and toolstrip setup.
                MessageBox.Show("找不到该类型族实例");
                return;
            }
            // Sorting happens before the restore, so the saved category index refers to a position
            // in the sorted list.
            ilvEquipCatagorys.Sort();


            // Checking None raises its CheckedChanged handler, which sets the toolstrip modes and
            // subType before any category is loaded.
            rdoSelectTypeNone.Checked = true;
            // The saved choice is restored first; initParameterSetting then restores the placement
            // mode into m_intType and the shared insert type.
            initFamilyTypeCB(this.MainCategory);
            initParameterSetting(this.MainCategory);
            // For any category above 0 the toolstrip is cleared with mode 0; for category 0 the
            // restored mode is used.
            if (MainCategory > 0)
            {
                CmdPlaceParent.ClearToolStrip(toolStrip1, 0);
            }
            else
            {
                CmdPlaceParent.ClearToolStrip(toolStrip1, m_intType);
            }
        }
        /// <summary>
        /// Restores the last choice. Example: the setting "2|1|0|3" selects category item 1, checks
        /// Wall if it is enabled, then selects family 0 and type 3. For a selector with no branch,
        /// name keeps its earlier value, and any parse or index failure is swallowed by the empty
        /// catch, leaving whatever was already set.
        /// </summary>
        private void initFamilyTypeCB(int SelectLayoutType)
        {
            if (SelectLayoutType == 0)
            {
                name = userSetting.GetValue("laysetting", "equipment").Split('|');
            }
            else if (SelectLayoutType == 1)
            {
                name = userSetting.GetValue("laysetting", "equipmentswitch").Split('|');
            }
            else if (SelectLayoutType == 2)
            {
                name = userSetting.GetValue("laysetting", "equipmentsocket").Split('|');
            }
            else if (SelectLayoutType == 4)
            {
                name = userSetting.GetValue("laysetting", "equipmentswitchbox").Split('|');
            }
            else if (SelectLayoutType == 5)
            {
                name = userSetting.GetValue("laysetting", "equipmentswitchboxes").Split('|');
            }
            else if (SelectLayoutType == 6)
            {
                name = userSetting.GetValue("laysetting", "equipmenttransformer").Split('|');
            }
            else if (SelectLayoutType == 7)
            {
                name = userSetting.GetValue("laysetting", "equipmentfire").Split('|');
            }
            else if (SelectLayoutType == 8)
            {
                name = userSetting.GetValue("laysetting", "equipmentfireDetector").Split('|');
            }
            else if (SelectLayoutType == 9)
            {
                name = userSetting.GetValue("laysetting", "equipmentSecurity").Split('|');
            }
            else if (SelectLayoutType == 10)
            {
                name = userSetting.GetValue("laysetting", "equipmentMonitorProbe").Split('|');
            }
            try
            {
                // An index beyond the image list throws here, and then nothing further is
                // restored.
                m_catagoryIndex = Convert.ToInt32(name[1]);
                ilvEquipCatagorys.Items[m_catagoryIndex].Selected = true;

                var strKeyName = ilvEquipCatagorys.Items.ElementAt(m_catagoryIndex).Text;

                // The order matters: the lookup fills the buckets and enables the radio buttons,
                // then setSubjce fills the family list from the currently checked button.
                GetFamilySubjectCategory(strKeyName);
                setSubjce();
                if (name[0].ToString() == "0")
                {
                    // Checking a radio button raises its CheckedChanged handler, which refills the
                    // family and type lists for that host.
                    if (this.rdoSelectTypeNone.Enabled == true)
                    {
                        rdoSelectTypeNone.Checked = true;
                        selectSubject = SelectSubject.SelectTypeNone;
                    }
                }
                else if (name[0].ToString() == "1")
                {
                    if (rdoSelectTypePlace.Enabled == true)
                    {
                        rdoSelectTypePlace.Checked = true;
                        selectSubject = SelectSubject.SelectTypePlace;
                    }
                }
                else if (name[0].ToString() == "2")
                {
                    if (rdoSelectTypeWall.Enabled == true)
                    {
                        rdoSelectTypeWall.Checked = true;
                        selectSubject = SelectSubject.SelectTypeWall;
                    }
                }
                else if (name[0].ToString() == "3")
                {
                    if (rdoSelectTypeCeiling.Enabled == true)
                    {
                        rdoSelectTypeCeiling.Checked = true;
                        selectSubject = SelectSubject.SelectTypeCeiling;
                    }
                }
                // An index beyond the list falls back to the first family; on an empty list that
                // assignment throws and the catch ends the restore.
                int selIndex = Convert.ToInt32(name[2]);
                if (selIndex < lsbFamilyName.Items.Count)
                {
                    lsbFamilyName.SelectedIndex = selIndex;
                    curFamily = (DbFamily)lsbFamilyName.SelectedItem;

                }
                else
                {
                    lsbFamilyName.SelectedIndex = 0;
                }
                // Refreshes the types for the restored family, which also selects the first type
                // before the saved type index is applied.
                ResetListFamilyTypes();
                int selTypeIndex = Convert.ToInt32(name[3]);
                // The saved type index is used only when it is below the count of types; otherwise
                // the first type is selected.
                if (selTypeIndex < lsbFamilyType.Items.Count)
                {
                    lsbFamilyType.SelectedIndex = selTypeIndex;
                }
                else
                {
                    lsbFamilyType.SelectedIndex = 0;
                }
            }
            catch (Exception)
            {

            }

        }
        /// <summary>
        /// Returns true only when the family's type table exists, has the install-host column and
        /// its first row's trimmed value equals subject; a missing table, column or row gives
        /// false.
        /// </summary>
        private bool GetFamilyHasChild(DbFamily f, string subject)
        {
            DataTable dt = f.Database.TypeTable.DataTable(f);
            if (dt != null && dt.Columns.Contains(INSTALLARSUBJECT))
            {
                try
                {
                    if (dt.Rows[0][INSTALLARSUBJECT].ToString().Trim() == subject)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Looks up the category by the item's text. In lamp mode each family goes into the bucket
        /// named by its first type row's install-host value; a family without that column or with
        /// another value goes into no bucket. In non-lamp mode every family goes into None. If the
        /// key is not found, the buckets stay empty and the radio buttons are left as they were.
        /// </summary>
        public void GetFamilySubjectCategory(string KeyName)
        {
            listDbFamily.Clear();
            // This local shadows the field c, so the root category is not changed.
            var c = ElectricSys.CategoryTable[KeyName];
            if (c != null)
            {
                List<DbFamily> dfs = c.GetAllFamilies(true);
                List<DbFamily> dfSubjectNone = new List<DbFamily>();
                List<DbFamily> dfSubjectCeiling = new List<DbFamily>();
                List<DbFamily> dfSubjectWall = new List<DbFamily>();
                List<DbFamily> dfSubjectPlace = new List<DbFamily>();
                if (isLamp)
                {
                    foreach (DbFamily df in dfs)
                    {
                        DataTable dt = df.Database.TypeTable.DataTable(df);
                        if (dt != null && dt.Columns.Contains(INSTALLARSUBJECT))
                        {
                            try
                            {
                                if (dt.Rows[0][INSTALLARSUBJECT].ToString().Trim() == SubjectNoneStr)
                                {
                                    dfSubjectNone.Add(df);
                                }
                                else if (dt.Rows[0][INSTALLARSUBJECT].ToString().Trim() == SubjectWallStr)
                                {
                                    dfSubjectWall.Add(df);
                                }
                                else if (dt.Rows[0][INSTALLARSUBJECT].ToString().Trim() == SubjectPlaceStr)
                                {
                                    dfSubjectPlace.Add(df);
                                }
                                else if (dt.Rows[0][INSTALLARSUBJECT].ToString().Trim() == SubjectCeilingStr)
                                {
                                    dfSubjectCeiling.Add(df);
                                }
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                    }
                }
                else
                {
                    dfSubjectNone.AddRange(dfs);
                }
                // setSubjce depends on this fixed order: None, Wall, Place, Ceiling.
                listDbFamily.Add(dfSubjectNone);
                listDbFamily.Add(dfSubjectWall);
                listDbFamily.Add(dfSubjectPlace);
                listDbFamily.Add(dfSubjectCeiling);

                // Each radio button is enabled only when its bucket holds at least one family.
                if (dfSubjectNone.Count == 0)
                {
                    rdoSelectTypeNone.Enabled = false;
                }
                else
                {
                    rdoSelectTypeNone.Enabled = true;
                }
                if (dfSubjectWall.Count == 0)
                {
                    rdoSelectTypeWall.Enabled = false;
                }
                else
                {
                    rdoSelectTypeWall.Enabled = true;
                }
                if (dfSubjectPlace.Count == 0)
                {
                    rdoSelectTypePlace.Enabled = false;
                }
                else
                {
                    rdoSelectTypePlace.Enabled = true;
                }
                if (dfSubjectCeiling.Count == 0)
                {
                    rdoSelectTypeCeiling.Enabled = false;
                }
                else
                {
                    rdoSelectTypeCeiling.Enabled = true;
                }
                if (isLamp)
                {
                    // In lamp mode the remembered host is re-checked when possible; otherwise None
                    // is checked.
                    SetDefaultValue();
                }
                else
                {
                    rdoSelectTypeNone.Checked = true;
                }
            }
        }
        /// <summary>
        /// Checks the remembered host if its button is enabled; otherwise checks the first enabled
        /// button in the order None, Ceiling, Place, Wall. If no button is enabled, nothing is
        /// checked.
        /// </summary>
        public void SetDefaultValue()
        {
            if (selectSubject == SelectSubject.SelectTypeNone && rdoSelectTypeNone.Enabled)
            {
                rdoSelectTypeNone.Checked = true;
            }
            else if (selectSubject == SelectSubject.SelectTypePlace && rdoSelectTypePlace.Enabled)
            {
                rdoSelectTypePlace.Checked = true;
            }
            else if (selectSubject == SelectSubject.SelectTypeWall && rdoSelectTypeWall.Enabled)
            {
                rdoSelectTypeWall.Checked = true;
            }
            else if (selectSubject == SelectSubject.SelectTypeCeiling && rdoSelectTypeCeiling.Enabled)
            {
                rdoSelectTypeCeiling.Checked = true;
            }
            else
            {
                if (this.rdoSelectTypeNone.Enabled)
                {
                    this.rdoSelectTypeNone.Checked = true;
                }
                else
                {
                    if (this.rdoSelectTypeCeiling.Enabled)
                    {
                        this.rdoSelectTypeCeiling.Checked = true;
                    }
                    else
                    {
                        if (this.rdoSelectTypePlace.Enabled)
                        {
                            this.rdoSelectTypePlace.Checked = true;
                        }
                        else
                        {
                            if (this.rdoSelectTypeWall.Enabled)
                            {
                                this.rdoSelectTypeWall.Checked = true;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Clears the type list and the preview, shows the selected family's image scaled to
        /// 120x110, lists its symbol names and selects the first one; with no family selected both
        /// stay empty.
        /// </summary>
        private void ResetListFamilyTypes()
        {
            this.lsbFamilyType.Items.Clear();
            this.picBoxpreview.Image = null;
            if (lsbFamilyName.SelectedItem != null)
            {
                DbFamily df = (DbFamily)this.lsbFamilyName.SelectedItem;
                this.picBoxpreview.Image = Assist.AssistFunc.ResizeImage((Bitmap)df.Image, 120, 110);
                if (df == null)
                {
                    MessageBox.Show("获取族文件失败");
                    return;
                }
                List<string> l = df.Symbols;
                if (l.Count > 0)
                {
                    for (int i = 0; i < l.Count; i++)
                    {
                        lsbFamilyType.Items.Add(l[i]);
                    }
                    if (lsbFamilyType.Items.Count > 0)
                    {
                        lsbFamilyType.SelectedIndex = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Depth-first search that returns tn itself when its text matches. Otherwise it tests each
        /// direct child before descending into it and returns the first match, or null when no node
        /// matches or tn is null.
        /// </summary>
        public static TreeNode GetSelectedNode(TreeNode tn, string name)
        {
            TreeNode tnnode = null;

            if (tn != null)
            {
                if (tn.Text == name)
                {
                    return tn;
                }
                foreach (TreeNode t in tn.Nodes)
                {
                    if (t.Text == name)
                    {
                        tnnode = t;
                        break;
                    }
                    else
                    {
                        tnnode = GetSelectedNode(t, name);
                        if (tnnode != null)
                        {
                            break;
                        }
                    }
                }
            }
            return tnnode;
        }
        /// <summary>
        /// Returns the first leaf reached by always descending into the first child; a node without
        /// children is returned itself, and a null input gives null.
        /// </summary>
        public static TreeNode GetFirstNode(TreeNode tn)
        {
            TreeNode tnnode = null;

            if (tn != null)
            {
                if (tn.Nodes == null || tn.Nodes.Count < 1)
                {
                    tnnode = tn;
                }
                else
                {
                    foreach (TreeNode t in tn.Nodes)
                    {
                        tnnode = GetFirstNode(t);
                        if (tnnode != null)
                        {
                            break;
                        }
                    }
                }
            }

            return tnnode;
        }
        /// <summary>
        /// Reads the saved placement mode for the category and publishes it to the shared insert
        /// type. A category with no case leaves m_intType unchanged but still publishes it; a
        /// missing or non-numeric value throws and skips publishing.
        /// </summary>
        private void initParameterSetting(int MainCategory)
        {
            try
            {
                switch (MainCategory)
                {
                    case 0:
                        m_intType = Convert.ToInt32(userSetting.GetValue("equipment", "lineType"));
                        break;

                    case 1:
                        m_intType = Convert.ToInt32(userSetting.GetValue("equipment", "lineTypeswitch"));
                        break;

                    case 2:
                        m_intType = Convert.ToInt32(userSetting.GetValue("equipment", "lineTypesocket"));
                        break;

                    case 4:
                        m_intType = Convert.ToInt32(userSetting.GetValue("equipment", "lineTypeswitchbox"));
                        break;

                    case 5:
                        m_intType = Convert.ToInt32(userSetting.GetValue("equipment", "lineTypeswitchboxes"));
                        break;

                    case 6:
                        m_intType = Convert.ToInt32(userSetting.GetValue("equipment", "lineTypetransformer"));
                        break;

                    case 7:
                        m_intType = Convert.ToInt32(userSetting.GetValue("equipment", "lineTypefire"));
                        break;

                    case 8:
                        m_intType = Convert.ToInt32(userSetting.GetValue("equipment", "lineTypefireDetector"));
                        break;

                    case 9:
                        m_intType = Convert.ToInt32(userSetting.GetValue("equipment", "lineTypeSecurity"));
                        break;

                    case 10:
                        m_intType = Convert.ToInt32(userSetting.GetValue("equipment", "lineTypeMonitorProbe"));
                        break;
                }

                CmdPlaceParent.m_insertType = m_intType;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Saves the choice as "subject|category|family|type" plus the line type, under keys picked
        /// by the category. Example: subject value 1, category 2, family 0 and type 1 give
        /// "1|2|0|1". Nothing is written when no type is selected, for a category with no case, or
        /// when any step throws.
        /// </summary>
        private void UserSettingWrite(int SelectLayoutType)
        {
            try
            {
                String strSetting = "";
                // Returns early only when the stored index is beyond the item count.
                if (ilvEquipCatagorys.Items.Count < m_catagoryIndex)
                {
                    return;
                }
                var strKeyName = ilvEquipCatagorys.Items.ElementAt(m_catagoryIndex).Text;

                if (lsbFamilyType.SelectedItem != null && lsbFamilyType.SelectedItem.ToString() != "")
                {
                    switch (SelectLayoutType)
                    {
                        case 0:
                            strSetting = (int)subType + "|" + m_catagoryIndex + "|" + lsbFamilyName.SelectedIndex.ToString() +
                                    "|" + lsbFamilyType.SelectedIndex.ToString();
                            userSetting.WriteValue("laysetting", "equipment", strSetting);
                            userSetting.WriteValue("equipment", "lineType", m_intType.ToString());
                            break;

                        case 1:
                            strSetting = (int)subType + "|" + m_catagoryIndex + "|" + lsbFamilyName.SelectedIndex.ToString() +
                                 "|" + lsbFamilyType.SelectedIndex.ToString();
                            userSetting.WriteValue("laysetting", "equipmentswitch", strSetting);
                            userSetting.WriteValue("equipment", "lineTypeswitch", m_intType.ToString());
                            break;

                        case 2:
                            strSetting = (int)subType + "|" + m_catagoryIndex + "|" + lsbFamilyName.SelectedIndex.ToString() +
                                 "|" + lsbFamilyType.SelectedIndex.ToString();
                            userSetting.WriteValue("laysetting", "equipmentsocket", strSetting);
                            userSetting.WriteValue("equipment", "lineTypesocket", m_intType.ToString());
                            break;

                        case 4:
                            strSetting = (int)subType + "|" + m_catagoryIndex + "|" + lsbFamilyName.SelectedIndex.ToString() +
                                 "|" + lsbFamilyType.SelectedIndex.ToString();
                            userSetting.WriteValue("laysetting", "equipmentswitchbox", strSetting);
                            userSetting.WriteValue("equipment", "lineTypeswitchbox", m_intType.ToString());
                            break;

                        case 5:
                            strSetting = (int)subType + "|" + m_catagoryIndex + "|" + lsbFamilyName.SelectedIndex.ToString() +
                                 "|" + lsbFamilyType.SelectedIndex.ToString();
                            userSetting.WriteValue("laysetting", "equipmentswitchboxes", strSetting);
                            userSetting.WriteValue("equipment", "lineTypeswitchboxes", m_intType.ToString());
                            break;

                        case 6:
                            strSetting = (int)subType + "|" + m_catagoryIndex + "|" + lsbFamilyName.SelectedIndex.ToString() +
                                 "|" + lsbFamilyType.SelectedIndex.ToString();
                            userSetting.WriteValue("laysetting", "equipmenttransformer", strSetting);
                            userSetting.WriteValue("equipment", "lineTypetransformer", m_intType.ToString());
                            break;

                        case 7:
                            strSetting = (int)subType + "|" + m_catagoryIndex + "|" + lsbFamilyName.SelectedIndex.ToString() +
                                 "|" + lsbFamilyType.SelectedIndex.ToString();
                            userSetting.WriteValue("laysetting", "equipmentfire", strSetting);
                            userSetting.WriteValue("equipment", "lineTypefire", m_intType.ToString());
                            break;

                        case 8:
                            strSetting = (int)subType + "|" + m_catagoryIndex + "|" + lsbFamilyName.SelectedIndex.ToString() +
                                 "|" + lsbFamilyType.SelectedIndex.ToString();
                            userSetting.WriteValue("laysetting", "equipmentfireDetector", strSetting);
                            userSetting.WriteValue("equipment", "lineTypefireDetector", m_intType.ToString());
                            break;

                        case 9:
                            strSetting = (int)subType + "|" + m_catagoryIndex + "|" + lsbFamilyName.SelectedIndex.ToString() +
                                 "|" + lsbFamilyType.SelectedIndex.ToString();
                            userSetting.WriteValue("laysetting", "equipmentSecurity", strSetting);
                            userSetting.WriteValue("equipment", "lineTypeSecurity", m_intType.ToString());
                            break;

                        case 10:
                            strSetting = (int)subType + "|" + m_catagoryIndex + "|" + lsbFamilyName.SelectedIndex.ToString() +
                                 "|" + lsbFamilyType.SelectedIndex.ToString();
                            userSetting.WriteValue("laysetting", "equipmentMonitorProbe", strSetting);
                            userSetting.WriteValue("equipment", "lineTypeMonitorProbe", m_intType.ToString());
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Uses curFamily rather than the list's selected item; curFamily is set by setSubjce, by a
        /// change of the family list's selection or a click on it and by the restore step. Returns
        /// null when the type is not in the library.
        /// </summary>
        private FamilySymbol GetFamilySymbol(string typeName)
        {
            // Looks up the type by curFamily and the type name.
            var fs = ElectricSys.TypeTable[curFamily, typeName];
            if (fs == null)
            {
                return null;
            }
            // Category 4 creates the symbol with CreateQuickly; every other category uses Create.
            if (MainCategory == 4)
            {
                return fs.CreateQuickly(doc);
            }
            else
            {
                return fs.Create(doc);
            }
        }
        /// <summary>
        /// Returns the type's parameters, or an empty list when the family has no type with that
        /// name.
        /// </summary>
        public List<DbParameter> GetSymbolParameter(DbFamily family, string typeName)
        {
            var fs = ElectricSys.TypeTable[family, typeName];
            List<DbParameter> l = new List<DbParameter>();
            if (fs != null)
            {
                l = fs.Params;
            }
            return l;
        }
        /// <summary>
        /// Builds hyPropertys from the selected type's parameters, keeping only those with a
        /// definition and a non-blank value; each kept value is shown as "value unit". With no type
        /// selected, hyPropertys keeps its earlier contents.
        /// </summary>
        private void GetFamilyTypeParameter()
        {
            DbFamily df = (DbFamily)lsbFamilyName.SelectedItem;
            string strType = "";
            if (lsbFamilyType.SelectedItem != null)
            {
                strType = lsbFamilyType.SelectedItem.ToString();
                List<DbParameter> l = new List<DbParameter>();
                l = GetSymbolParameter(df, strType);
                hyPropertys = new HYPropertys();
                int n = l.Count;
                HYProperty[] hyp = new HYProperty[n];
                // iIndex advances only for kept parameters, so the slot of a skipped parameter is
                // reused by the next one.
                int iIndex = 0;
                foreach (var param in l)
                {
                    hyp[iIndex] = new HYProperty();
                    if (param != null && param.ParamDefinition != null && param.Value != null && "" != param.Value.ToString().Trim())
                    {
                        hyp[iIndex].Name = param.ParamDefinition.Name;
                        hyp[iIndex].Description = param.ParamDefinition.Name;
                        hyp[iIndex].Value = param.Value + " " + param.ParamDefinition.Unit;
                        hyp[iIndex].Category = "参数";
                        hyPropertys.Add(hyp[iIndex]);
                        iIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the selected type's parameters in a modal dialog.
        /// </summary>
        private void lsbFamilyType_DoubleClick(object sender, EventArgs e)
        {
            if (lsbFamilyType.SelectedItem != null && lsbFamilyType.SelectedItem.ToString() != "")
            {
                GetFamilyTypeParameter();

                WelviVio.HVAC.ParameterDisplayForm fromsedit = new WelviVio.HVAC.ParameterDisplayForm(hyPropertys);
                fromsedit.ShowDialog();
            }
            else
            {
                MessageBox.Show("请选择族类型", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void ilvEquipCatagorys_ItemClick(object sender, WelviVio.Controls.ImgListView.ItemClickEventArgs e)
        {
            // The clicked item's index is what UserSettingWrite later saves as the category index.
            m_catagoryIndex = e.Item.Index;
            var curCategoryText = e.Item.Text;

            // The current host is captured before the lookup, because the lookup may disable
            // buttons and SetDefaultValue decides from this value.
            if (this.rdoSelectTypeNone.Checked == true)
            {
                this.selectSubject = SelectSubject.SelectTypeNone;
            }
            else if (this.rdoSelectTypeCeiling.Checked == true)
            {
                this.selectSubject = SelectSubject.SelectTypeCeiling;
            }
            else if (this.rdoSelectTypePlace.Checked == true)
            {
                this.selectSubject = SelectSubject.SelectTypePlace;
            }
            else if (this.rdoSelectTypeWall.Checked == true)
            {
                this.selectSubject = SelectSubject.SelectTypeWall;
            }

            GetFamilySubjectCategory(curCategoryText);
            // Called explicitly because re-checking a button that is already checked raises no
            // CheckedChanged, so its handler would not refill the lists.
            setSubjce();
            ResetListFamilyTypes();
        }
        /// <summary>
        /// Fills the family list from the bucket of the checked radio button and selects the first
        /// family. When no button is checked or no buckets exist, the list is cleared and curFamily
        /// keeps its old value.
        /// </summary>
        public void setSubjce()
        {
            this.lsbFamilyName.Items.Clear();
            List<DbFamily> df = new List<DbFamily>();
            if (this.listDbFamily.Count > 0)
            {
                if (rdoSelectTypeNone.Checked == true)
                {
                    df = this.listDbFamily[0];
                }
                else if (rdoSelectTypeWall.Checked == true)
                {
                    df = this.listDbFamily[1];
                }
                else if (rdoSelectTypePlace.Checked == true)
                {
                    df = this.listDbFamily[2];
                }
                else if (rdoSelectTypeCeiling.Checked == true)
                {
                    df = this.listDbFamily[3];
                }
            }
            foreach (DbFamily f in df)
            {
                lsbFamilyName.Items.Add(f);
            }
            if (lsbFamilyName.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which also refreshes the type
                // list.
                lsbFamilyName.SelectedIndex = 0;
                curFamily = (DbFamily)lsbFamilyName.SelectedItem;
            }
        }

        /// <summary>
        /// IndexFromPoint returns -1 for a click below the last item; the types are refreshed only
        /// for a click on an item.
        /// </summary>
        private void lsbFamilyName_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.lsbFamilyName.SelectedItem != null)
            {
                curFamily = (DbFamily)this.lsbFamilyName.SelectedItem;
                int index = ((ListBox)sender).IndexFromPoint(e.X, e.Y);
                if (index != -1)
                {
                    ResetListFamilyTypes();
                }
            }
        }

        /// <summary>
        /// For lamps the None host offers four placement modes; otherwise only "Any" is offered.
        /// Then the family and type lists are refilled and subType is set.
        /// </summary>
        private void rdoSelectTypeNone_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoSelectTypeNone.Checked == true)
            {
                if (this.isLamp == true)
                {
                    this.ResetSelectType(new List<string>() { "Any", "Arc", "Rect", "Line" });
                }
                else
                {
                    this.ResetSelectType(new List<string>() { "Any" });
                }
                setSubjce();
                ResetListFamilyTypes();
                subType = Subject.None;
            }
        }

        /// <summary>
        /// A face host offers only the "Any" mode.
        /// </summary>
        private void rdoSelectTypePlace_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoSelectTypePlace.Checked == true)
            {
                this.ResetSelectType(new List<string>() { "Any" });
                setSubjce();
                ResetListFamilyTypes();
                subType = Subject.Place;
            }
        }

        /// <summary>
        /// A wall host offers only the "Any" mode.
        /// </summary>
        private void rdoSelectTypeWall_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoSelectTypeWall.Checked == true)
            {
                this.ResetSelectType(new List<string>() { "Any" });
                setSubjce();
                ResetListFamilyTypes();
                subType = Subject.Wall;
            }
        }

        /// <summary>
        /// Works as the None handler does: four modes for lamps, only "Any" otherwise.
        /// </summary>
        private void rdoSelectTypeCeiling_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoSelectTypeCeiling.Checked == true)
            {
                if (this.isLamp == true)
                {
                    this.ResetSelectType(new List<string>() { "Any", "Arc", "Rect", "Line" });
                }
                else
                {
                    this.ResetSelectType(new List<string>() { "Any" });
                }
                setSubjce();
                ResetListFamilyTypes();
                subType = Subject.Ceiling;
            }
        }
        /// <summary>
        /// Keeps the current insert type while it is one of the offered modes (an index below their
        /// count), else resets it to 0. Example: type 1 with only "Any" (count 1) is reset to 0;
        /// type 2 with the four lamp modes is kept.
        /// </summary>
        public void ResetSelectType(List<string> layType)
        {
            // The shared insert type is read into m_intType so it can be compared with the count
            // of offered modes.
            m_intType = CmdPlaceParent.m_insertType;
            if (m_intType >= layType.Count)
            {
                CmdPlaceParent.SelectToolStrip(toolStrip1, layType, 0);
                CmdPlaceParent.ClearToolStrip(toolStrip1, 0);
                CmdPlaceParent.m_insertType = 0;
            }
            else
            {
                CmdPlaceParent.SelectToolStrip(toolStrip1, layType, 0);
                CmdPlaceParent.ClearToolStrip(toolStrip1, m_intType);
            }
        }

        /// <summary>
        /// Updates the tooltip, curFamily and the type list, so that a family chosen with the keys
        /// is used as one chosen with the mouse.
        /// </summary>
        private void lsbFamilyName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Updates the tooltip, curFamily and the type list, so a family chosen with the keys
            // is used just as one chosen with the mouse.
            if (lsbFamilyName.SelectedItem != null)
            {
                toolTip2.SetToolTip(lsbFamilyName, lsbFamilyName.SelectedItem.ToString());
                curFamily = (DbFamily)lsbFamilyName.SelectedItem;
                ResetListFamilyTypes();
            }
        }

        /// <summary>
        /// Shows the full type name as a tooltip, since the list may be too narrow to show it.
        /// </summary>
        private void lsbFamilyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lsbFamilyType.SelectedItem != null)
            {
                toolTip2.SetToolTip(lsbFamilyType, lsbFamilyType.SelectedItem.ToString());
            }
        }

    }
}
