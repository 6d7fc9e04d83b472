/*
 * Windows Forms dialog that collects settings for placing columns in a Revit document: a column
 * family and size from the architecture family-library database, a top level, X/Y eccentric
 * offsets, and a rotation angle with optional grid-based auto-rotation, plus one of three insert
 * modes. The constructor fills the family list, builds the size list for that family and lists the
 * levels. It then restores the last choices from ColumnPlace.dat in the temp folder, or only the
 * family from the project config file when that file is absent. On OK the control values are
 * copied into the public m_ fields for the caller and written back to the temp file in the fixed
 * eight-line order that ReadColumnData expects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

using Assist;
using SolneRio;
using SolneRio.DataManager;

namespace CydaRio.ColumnModule
{
    public partial class DlgColumnInsert : Form
    {
        private Autodesk.Revit.UI.UIApplication m_application;
        private Autodesk.Revit.DB.Document m_docment;
        /// <summary>
        /// Family-library database for the running Revit version; when it is null the family list
        /// stays empty and GetFamilySymbol returns null.
        /// </summary>
        private FamilyLibDatabase archDB;
        /// <summary>
        /// Index of the size restored by ReadColumnData, reapplied by the constructor after its
        /// second ResetCmbColType resets the size list to index 0; stays 0 when the saved size is
        /// not found or no temp file exists.
        /// </summary>
        private int columnTypeIndex = 0;

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Set by GetSelectedColumnType: 1 for width/depth parameters, 2 for diameter, 3 when a
        /// parameter name contains the word for height; 0 until then.
        /// </summary>
        public int m_nColType = 0;                    // 柱子类型
        /// <summary>
        /// Filled by btnOK_Click and RefreshColumnData through GetFamilySymbol; null when the
        /// database is unavailable.
        /// </summary>
        public Autodesk.Revit.DB.FamilySymbol m_colSym = null;
        public double m_xOffset = 0.0;                  // 偏心距
        public double m_yOffset = 0.0;                  // 偏心距
        public double m_angle = 0.0;                    // 转角
        public bool m_autoRotate = false;               // 是否随轴网自动调整转角
        public Autodesk.Revit.DB.ElementId m_idTopLevel = null;    // 柱子顶部对应的标高
        public int m_insertType = 0;                  // 0表示点取点插入，1表示选择轴线插入，2表示轴网插入

        /// <summary>
        /// Order matters: the controls must exist before the combos are filled, and the family and
        /// level lists must be filled before ReadColumnData selects entries in them by name.
        /// </summary>
        public DlgColumnInsert(UIApplication app)
            : base()
        {
            try
            {
                this.m_application = app;
                this.m_docment = app.ActiveUIDocument.Document;
                this.archDB = FamilyLibDatabase.GetSqliteDB(SubjectType.Architecture, m_application.Application.VersionNumber);

                this.InitializeComponent();
                this.InitComboColFamily();
                this.ResetCmbColType();

                // 只显示当前标高(或已选标高)以上的标高
                Level level = AssistFunc.GetCurrentViewLevel(this.m_docment);
                IList<Element> levels = ElementFiltering.FindSpecialElements(this.m_docment, typeof(Level), BuiltInCategory.OST_Levels);

                foreach (Element e in levels)
                {
                    Level lvHead = e as Level;

                    // With no current view level every level is listed; with a single level in the
                    // document that level is listed even though it is not above itself. Example:
                    // current level at 10 and levels at 0, 10 and 20 gives only the level at 20.
                    if (level != null)
                    {
                        // 标高列表，只列出比当前标高高的或在建筑总标高，以便放置顶部标高
                        if (level.Elevation < lvHead.Elevation || levels.Count == 1)
                            this.cmbTopLevel.Items.Add(e.Name);
                    }
                    else
                        this.cmbTopLevel.Items.Add(e.Name);
                }

                if (cmbTopLevel.Items.Count > 0)
                    cmbTopLevel.SelectedIndex = 0;

                // ReadColumnData returns true on both of its paths, so the size list is always
                // rebuilt once more here and the restored size index is reapplied.
                if (ReadColumnData())
                {
                    ResetCmbColType();
                    if (cmbColType.Items.Count > 0)
                        cmbColType.SelectedIndex = columnTypeIndex;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /******************************************************************/
        /*  启用插入方式按钮                                              */
        /******************************************************************/
        public void EnableInsertTypes(bool bEnable)
        {
            // Locks or unlocks all three insert-mode buttons together; m_insertType is left
            // unchanged.
            this.tsbPick.Enabled = bEnable;
            this.tsbAxis.Enabled = bEnable;
            this.tsbRect.Enabled = bEnable;
        }

        /******************************************************************/
        /*  初始化柱子combo框                                             */
        /******************************************************************/
        public void InitComboColFamily()
        {
            // The list is cleared before the database check, so a missing database leaves it
            // empty.
            cmbColFamily.Items.Clear();

            if (this.archDB == null)
            {
                return;
            }

            try
            {
                // Families come from the database category keyed by the word for column; any
                // failure is swallowed by the empty catch, keeping whatever was added so far.
                DbCategory category = archDB.CategoryTable["柱"];
                List<DbFamily> _Families = category.GetAllFamilies(false);

                foreach (DbFamily fam in _Families)
                {
                    this.cmbColFamily.Items.Add(fam);
                }

                // Selecting from code raises SelectedIndexChanged (empty handler) but not
                // SelectionChangeCommitted, so callers run ResetCmbColType themselves.
                if (this.cmbColFamily.Items.Count > 0)
                    this.cmbColFamily.SelectedIndex = 0;
            }
            catch
            {
            }
        }

        /******************************************************************/
        /*  响应“确定”按钮                                               */
        /******************************************************************/
        private void btnOK_Click(object sender, EventArgs e)
        {
            // btnOK carries DialogResult.OK, so the form closes after this handler. The family,
            // size and level combos all need a selection, otherwise SelectedItem is null and
            // ToString throws.
            String familyName = cmbColFamily.SelectedItem.ToString();
            String typeName = cmbColType.SelectedItem.ToString();

            m_colSym = GetFamilySymbol();
            m_xOffset = (textBoxXoff.Text == "") ? 0.0 : Convert.ToDouble(textBoxXoff.Text);
            m_yOffset = (textBoxYoff.Text == "") ? 0.0 : Convert.ToDouble(textBoxYoff.Text);
            m_angle = (textBoxAngle.Text == "") ? 0.0 : Convert.ToDouble(textBoxAngle.Text);
            m_autoRotate = checkBoxAutoRotate.Checked;
            // The combo holds names only, so the level element is looked up again by name to get
            // its Id.
            m_idTopLevel = global::Assist.AssistFunc.GetLevelByName(m_docment, cmbTopLevel.SelectedItem.ToString()).Id;

            SaveColumnData();
        }

        /******************************************************************/
        /*  获取当前选择的柱子族类型                                      */
        /******************************************************************/
        private FamilySymbol GetFamilySymbol()
        {
            // Without the database no symbol can be built, and m_colSym receives null.
            if (this.archDB == null)
            {
                return null;
            }

            var families = this.archDB.FamilyTable;
            var symbols = this.archDB.TypeTable;

            DbFamily family = (DbFamily)this.cmbColFamily.SelectedItem;
            String typeName = this.cmbColType.SelectedItem.ToString();
            // The size is found in the database type table by family plus size name; Create is
            // then called with the active document to obtain the Revit FamilySymbol.
            DbFamilySymbol dbSymbol = archDB.TypeTable[family, typeName];

            return dbSymbol.Create(m_docment);
        }

        /******************************************************************/
        /*  切换柱子族                                                    */
        /******************************************************************/
        private void cmbColFamily_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Runs only for user selections; it rebuilds the size list and preview for the new
            // family.
            this.ResetCmbColType();

            if (cmbColType.Items.Count <= 0)
            {
                // ResetCmbColType has already disabled OK; it stays disabled until a family that
                // has sizes is chosen.
                System.Windows.Forms.MessageBox.Show("所选柱子在族库中应至少有一种规格（尺寸）可供选择，请检查族库中相关柱子！");
                this.btnOK.Enabled = false;
            }
            else
            {
                this.GetSelectedColumnType();
                // A size with a height parameter (type 3) disables the top-level choice; any other
                // type enables it again.
                this.cmbTopLevel.Enabled = (m_nColType != 3);
            }
        }

        /******************************************************************/
        /*  重置柱子规格（尺寸）列表                                      */
        /******************************************************************/
        private void ResetCmbColType()
        {
            // OK is disabled first and re-enabled only after a size is selected, so it cannot be
            // clicked with an empty size list. With no family selected, the old sizes stay and OK
            // stays disabled.
            this.btnOK.Enabled = false;

            if (this.cmbColFamily.SelectedItem != null)
            {
                if (this.cmbColType.Items.Count > 0)
                    this.cmbColType.Items.Clear();

                DbFamily family = (DbFamily)this.cmbColFamily.SelectedItem;
                this.pbPreview.Image = AssistFunc.ResizeImage((Bitmap)family.Image, pbPreview.Width, pbPreview.Height);

                List<String> typeNames = family.Symbols;

                if (typeNames.Count > 0)
                {
                    for (int i = 0; i < typeNames.Count; i++)
                    {
                        this.cmbColType.Items.Add(typeNames[i]);
                    }

                    if (this.cmbColType.Items.Count > 0)
                    {
                        this.cmbColType.SelectedIndex = 0;
                        this.btnOK.Enabled = true;
                    }
                }
            }
        }

        /******************************************************************/
        /*  是否随轴网自动调整转角                                        */
        /******************************************************************/
        private void checkBoxAutoRotate_CheckedChanged(object sender, EventArgs e)
        {
            // This flips the box instead of copying Checked. The angle box starts enabled while
            // the box is unchecked, and every change of Checked, including the one ReadColumnData
            // makes, toggles it. As a result the angle box is enabled exactly while auto-rotate is
            // off.
            this.textBoxAngle.Enabled = !(this.textBoxAngle.Enabled);
        }

        /******************************************************************/
        /*  提示清除                                                      */
        /******************************************************************/
        private void radioBtnPtIns_MouseLeave(object sender, EventArgs e)
        {
            // Each of these three handlers casts sender to RadioButton and hides the tooltip for
            // it, so they can only be attached to RadioButton events.
            this.toolTip.Hide((System.Windows.Forms.RadioButton)sender);
        }

        private void radioBtnAxisIns_MouseLeave(object sender, EventArgs e)
        {
            this.toolTip.Hide((System.Windows.Forms.RadioButton)sender);
        }

        private void radioBtnRectIns_MouseLeave(object sender, EventArgs e)
        {
            this.toolTip.Hide((System.Windows.Forms.RadioButton)sender);
        }

        private void btnLoadFamily_Click(object sender, EventArgs e)
        {
            // The dialog is hidden while the family loads and always shown again; the lists are
            // rebuilt only when loading succeeds.
            this.Hide();

            if (AssistFunc.LoadStandardFamily(this.m_application))
            {
                this.InitComboColFamily();
                this.ResetCmbColType();
            }

            this.Show();
        }

        /******************************************************************/
        /*  新建族参数类型                                                */
        /******************************************************************/
        private void btnNewType_Click(object sender, EventArgs e)
        {
        }

        private int GetSelectedColumnType()
        {
            // Returns 0 without touching m_nColType when the family, the database or the matching
            // database size is missing; otherwise it updates m_nColType and returns it.
            DbFamily family = (DbFamily)this.cmbColFamily.SelectedItem;

            if (family == null)
            {
                return 0;
            }

            if (this.archDB == null)
            {
                return 0;
            }

            string typeName = this.cmbColType.SelectedItem.ToString();
            DbFamilySymbol dbSymbol = archDB.TypeTable[family, typeName];

            if (dbSymbol == null)
            {
                return 0;
            }

            List<DbParameter> _Params = dbSymbol.Params;

            string paramName;
            // Parameters are checked in order and later matches overwrite earlier ones: width,
            // depth, height gives 1, 1, 3 and ends at 3, while height then diameter ends at 2.
            // When nothing matches, m_nColType keeps its previous value.
            foreach (DbParameter p in _Params)
            {
                paramName = p.ParamDefinition.Name;

                if (paramName == "宽度" || paramName == "深度" 
                    || paramName == "Width" || paramName == "Depth")
                    m_nColType = 1;
                if (paramName == "直径" || paramName == "Diameter")
                    m_nColType = 2;
                if (paramName.Contains("高度"))
                    m_nColType = 3;
            }

            return m_nColType;
        }

        /******************************************************************/
        /*  新建族类型检测                                                */
        /******************************************************************/
        private bool NewTypeExist(string newTypeName)
        {
            // Compares each size's display text with the culture-sensitive CompareTo and returns
            // true at the first equal name.
            for (int i = 0; i < this.cmbColType.Items.Count; i++)
            {
                string item = this.cmbColType.GetItemText(this.cmbColType.Items[i]);

                if (item.CompareTo(newTypeName) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        private void cmbColFamily_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only the digits 0-9 and backspace get through; every other key, including minus and the
        /// decimal point, is swallowed by setting Handled. The Y and angle handlers below apply the
        /// same rule.
        /// </summary>
        private void textBoxXoff_KeyPress(object sender, KeyPressEventArgs e)
        {
            /* 屏蔽非法按键 */
            if (e.KeyChar != '\b')                                      //这是允许输入退格键
            {
                if ((e.KeyChar < '0') || (e.KeyChar > '9'))             //这是允许输入0-9数字
                {
                    e.Handled = true;
                }
            }
        }

        private void textBoxYoff_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\b')                                      //这是允许输入退格键
            {
                if ((e.KeyChar < '0') || (e.KeyChar > '9'))             //这是允许输入0-9数字
                {
                    e.Handled = true;
                }
            }
        }

        private void textBoxAngle_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\b')                                      //这是允许输入退格键
            {
                if ((e.KeyChar < '0') || (e.KeyChar > '9'))             //这是允许输入0-9数字
                {
                    e.Handled = true;
                }
            }
        }

        private void SaveColumnData()
        {
            // The file lives in the user's temp folder and is overwritten on each OK
            // (FileMode.Create); its lines must stay in the order that ReadColumnData reads them.
            string path = Path.GetTempPath();
            string fileName = path + "ColumnPlace.dat";

            FileStream fs = new FileStream(fileName, FileMode.Create);
            StreamWriter sw = new StreamWriter(fs);

            // Order: insert mode, family, size, top level, X, Y, angle, auto-rotate flag as
            // True/False.
            sw.WriteLine(this.m_insertType.ToString());
            sw.WriteLine(this.cmbColFamily.SelectedItem.ToString());
            sw.WriteLine(this.cmbColType.SelectedItem.ToString());
            sw.WriteLine(this.cmbTopLevel.SelectedItem.ToString());
            sw.WriteLine(this.textBoxXoff.Text);
            sw.WriteLine(this.textBoxYoff.Text);
            sw.WriteLine(this.textBoxAngle.Text);
            sw.WriteLine(this.checkBoxAutoRotate.Checked.ToString());

            sw.Flush();
            sw.Close();
            fs.Close();
        }

        private bool ReadDataByProjectSetting()
        {
            // Only the family is restored here, from the column-style key of the global section in
            // the project config file; the value is trimmed before matching.
            FileInfo projConfigFile = FileUtil.GetProjConfigFile(m_docment);
            string strColFamily = FileUtil.GetDataFromConfigFile(projConfigFile.FullName, "全局配置", "柱样式").Trim();
            // FindString picks the first item that starts with the text, ignoring case; with no
            // match the first family is chosen. The method always returns true.
            if (cmbColFamily.FindString(strColFamily) >= 0)
                cmbColFamily.SelectedIndex = cmbColFamily.FindString(strColFamily);
            else if (cmbColFamily.Items.Count > 0)
                cmbColFamily.SelectedIndex = 0;

            return true;
        }

        private bool ReadColumnData()
        {
            string path = Path.GetTempPath();
            string fileName = path + "ColumnPlace.dat";

            // With no temp file yet, only the family is restored, from the project setting.
            if (!System.IO.File.Exists(fileName))
                return ReadDataByProjectSetting();

            FileStream fs = new FileStream(fileName, FileMode.Open);
            StreamReader sr = new StreamReader(fs);

            sr.BaseStream.Seek(0, SeekOrigin.Begin);

            string str = sr.ReadLine();
            // A value other than 0, 1 or 2 is kept in m_insertType, but the buttons stay as the
            // designer set them, with pick checked.
            this.m_insertType = Convert.ToInt32(str);           // 获取插入方式
            if(this.m_insertType == 0)
            {
                tsbPick.Checked = true;
                tsbAxis.Checked = false;
                tsbRect.Checked = false;
            }
            else if(this.m_insertType == 1)
            {
                tsbPick.Checked = false;
                tsbAxis.Checked = true;
                tsbRect.Checked = false;
            }
            else if(this.m_insertType == 2)
            {
                tsbPick.Checked = false;
                tsbAxis.Checked = false;
                tsbRect.Checked = true;
            }

            str = sr.ReadLine();
            // Setting SelectedIndex from code does not raise SelectionChangeCommitted, so the size
            // list is rebuilt here for the restored family before the saved size is searched.
            if (this.cmbColFamily.FindString(str) >= 0)
                this.cmbColFamily.SelectedIndex = cmbColFamily.FindString(str);
            else if (this.cmbColFamily.Items.Count > 0)
                this.cmbColFamily.SelectedIndex = 0;
            this.ResetCmbColType();

            // Searched in the size list of the restored family.
            str = sr.ReadLine();
            // This is a prefix match: a saved "C1" selects the first size that starts with C1,
            // which may be "C10" if that is listed first.
            if (this.cmbColType.FindString(str) >= 0)
            {
                this.cmbColType.SelectedIndex = cmbColType.FindString(str);
                this.columnTypeIndex = this.cmbColType.FindString(str);
            }
            else if (this.cmbColType.Items.Count > 0)
                this.cmbColType.SelectedIndex = 0;

            str = sr.ReadLine();
            if (this.cmbTopLevel.FindString(str) >= 0)
                this.cmbTopLevel.SelectedIndex = this.cmbTopLevel.FindString(str);
            else if (this.cmbTopLevel.Items.Count > 0)
                this.cmbTopLevel.SelectedIndex = 0;

            // The offset and angle texts are copied back as they are; they are converted only when
            // OK or RefreshColumnData runs.
            str = sr.ReadLine();
            this.textBoxXoff.Text = str;
            str = sr.ReadLine();
            this.textBoxYoff.Text = str;
            str = sr.ReadLine();
            this.textBoxAngle.Text = str;
            str = sr.ReadLine();
            // Convert.ToBoolean reads the True/False text written by SaveColumnData; setting
            // Checked to true raises CheckedChanged and disables the angle box.
            this.checkBoxAutoRotate.Checked = Convert.ToBoolean(str);

            sr.Close();
            fs.Close();
            return true;
        }

        public void RefreshColumnData()
        {
            // Performs the same reads as btnOK_Click but writes no temp file, so a caller can pick
            // up the current control values; the same selection preconditions apply.
            String familyName = cmbColFamily.SelectedItem.ToString();
            String typeName = cmbColType.SelectedItem.ToString();

            m_colSym = GetFamilySymbol();

            m_xOffset = (textBoxXoff.Text == "") ? 0.0 : Convert.ToDouble(textBoxXoff.Text);
            m_yOffset = (textBoxYoff.Text == "") ? 0.0 : Convert.ToDouble(textBoxYoff.Text);
            m_angle = (textBoxAngle.Text == "") ? 0.0 : Convert.ToDouble(textBoxAngle.Text);
            m_autoRotate = checkBoxAutoRotate.Checked;
            m_idTopLevel = global::Assist.AssistFunc.GetLevelByName(m_docment, cmbTopLevel.SelectedItem.ToString()).Id;
        }

        private void DlgColumnInsert_MouseLeave(object sender, EventArgs e)
        {
        }

        private void tsbPick_Click(object sender, EventArgs e)
        {
            // The three buttons form one exclusive choice: each handler sets the mode and checks
            // only its own button.
            this.m_insertType = 0;
            this.tsbPick.Checked = true;
            this.tsbAxis.Checked = false;
            this.tsbRect.Checked = false;
        }

        private void tsbAxis_Click(object sender, EventArgs e)
        {
            this.m_insertType = 1;
            this.tsbPick.Checked = false;
            this.tsbAxis.Checked = true;
            this.tsbRect.Checked = false;
        }

        private void tsbRect_Click(object sender, EventArgs e)
        {
            this.m_insertType = 2;
            this.tsbPick.Checked = false;
            this.tsbAxis.Checked = false;
            this.tsbRect.Checked = true;
        }

        private void DlgColumnInsert_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
    }
}
