/*
 * Lets the user edit one or more ducts selected in Revit together. The second constructor takes
 * the command data and duct list; Load sets uiDoc, fills the combo boxes and text boxes from the
 * first duct, then copies the shown values into startParam. The user ticks the boxes for the
 * fields to change and presses Modify. Modify checks the text, then writes every ticked value to
 * each duct inside one transaction. The reselect button closes the form with DialogResult.Retry,
 * and Modify ends with DialogResult.OK unless a validation check returns first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using WelviVio.Revit;


namespace WelviVio.HVAC
{
    public partial class FrmDuct : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sets up only the designer controls; the Load handler reads cmmData, which only the other
        /// constructor assigns.
        /// </summary>
        public FrmDuct()
        {
            InitializeComponent();
        }

        #region  窗体声明变量

        /// <summary>
        /// Source of the active UIDocument, which is read once in FrmDuct_Load.
        /// </summary>
        private ExternalCommandData cmmData;
        /// <summary>
        /// Assigned in FrmDuct_Load; every read and every write of ducts goes through
        /// uiDoc.Document, so it must be set before Modify runs.
        /// </summary>
        private UIDocument uiDoc;

        /// <summary>
        /// Replaced by the caller's list in the constructor; ReadDuctParaInfo indexes element 0, so
        /// an empty list throws there and only an error message is shown.
        /// </summary>
        private List<Duct> listDuct = new List<Duct>();
        /// <summary>
        /// Filled by FrmDuct_Load with the system type, sizes, level and offset as they are first
        /// displayed.
        /// </summary>
        JudgeDuctParam startParam = new JudgeDuctParam();
        JudgeDuctParam judgeParam = new JudgeDuctParam();
        #endregion

        /// <summary>
        /// The list reference is stored as given, so the form edits the caller's own Duct objects.
        /// </summary>
        public FrmDuct(ExternalCommandData commandData, List<Duct> iDuctList)
        {
            InitializeComponent();
            cmmData = commandData;//获取cmmData
            listDuct = iDuctList;
        }

        /// <summary>
        /// Order matters: uiDoc must be set before ReadDuctParaInfo reads the document, and
        /// InitialParamInfo must come last because it parses the text boxes ReadDuctParaInfo fills.
        /// </summary>
        private void FrmDuct_Load(object sender, EventArgs e)
        {
            try
            {
                uiDoc = cmmData.Application.ActiveUIDocument;//获取UIDocument对象
                // Puts the number of selected ducts into the window title.
                Text = "风管编辑-共选择" + listDuct.Count + "条风管";              
                ReadDuctParaInfo();
                InitialParamInfo(startParam);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void InitialParamInfo(JudgeDuctParam judgeDParam)
        {
            judgeDParam.DuctSysType = (ElementId)this.cmbDuctSysType.SelectedValue;
            judgeDParam.WidthorDiam = Convert.ToDouble(this.txtWidthorDiameter.Text.Trim());
            judgeDParam.Height = Convert.ToDouble(this.txtHeight.Text.Trim());
            judgeDParam.StartLevel = (ElementId)this.cmbLevel.SelectedValue;
            judgeDParam.Offset = Convert.ToDouble(this.txtOffsetLevel.Text);
        }
        #region  读取风管属性信息
        /// <summary>
        /// The first duct serves as the template for every field. If one step throws, the steps
        /// after it are skipped and a message is shown, so some controls may stay empty.
        /// </summary>
        private void ReadDuctParaInfo()
        {
            try
            {
                //用第一段风管信息初始化数据
                BindDSysType(uiDoc.Document, listDuct[0]);
                BindLevel(uiDoc.Document, listDuct[0]);
                ReadSectionType(listDuct[0]);
                ReadParaInfo(listDuct[0]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Binds every MechanicalSystemType in the document to the combo box and preselects the one
        /// whose name matches the element the duct's parameter refers to. j keeps the index of the
        /// last match, or 0 if none matches. Example: for types A, B, C with the duct on B, j
        /// becomes 1.
        /// </summary>
        private void BindDSysType(Document doc, Duct duct)
        {
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            List<Element> elements = new List<Element>();
            elements = collector.OfClass(typeof(MechanicalSystemType)).ToList();
            Parameter para = duct.get_Parameter((BuiltInParameter)(-1140333));
            List<DuctSysType> dst = new List<DuctSysType>();
            int i = 0;
            int j = 0;
            foreach (Element e in elements)
            {
                DuctSysType dt = new DuctSysType();
                dt.SysTypeId = e.Id;
                dt.SysTypeName = e.Name;
                dst.Add(dt);
                // The duct's referenced element is looked up again for each type, and only names
                // are compared, not ids.
                if (e.Name == doc.GetElementById(para.AsElementId()).Name)
                {
                    j = i;

                }
                i++;
            }
            cmbDuctSysType.DataSource = dst;
            cmbDuctSysType.ValueMember = "SysTypeId";
            cmbDuctSysType.DisplayMember = "SysTypeName";
            cmbDuctSysType.SelectedIndex = j; ;
        }
        /// <summary>
        /// Follows the same pattern for levels: each Level becomes a DuctLevel entry, and the entry
        /// whose name equals the duct's reference level name is preselected, with 0 used when none
        /// matches.
        /// </summary>
        private void BindLevel(Document doc, Duct duct)
        {
            FilteredElementCollector collector = new FilteredElementCollector(doc);

            ICollection<Element> eles = collector.OfClass(typeof(Level)).ToElements();
            int i = 0;
            int j = 0;
            List<DuctLevel> dl = new List<DuctLevel>();
            foreach (Element ele in eles)
            {
                Level level = ele as Level;
                DuctLevel dt = new DuctLevel();
                dt.LevelId = level.Id;
                dt.LevelName = level.Name;
                dl.Add(dt);
                if (level != null)
                {
                    if (level.Name == duct.ReferenceLevel.Name)
                    {
                        j = i;
                    }
                    i++;
                }
            }
            cmbLevel.DataSource = dl;
            cmbLevel.DisplayMember = "LevelName";
            cmbLevel.ValueMember = "LevelId";
            cmbLevel.SelectedIndex = j;
        }
        /// <summary>
        /// Each value is converted from Revit's internal units to its display unit and cut to 2
        /// places by CutOffEfficacious. The offset is read in millimetres and divided by 1000 to
        /// match the metre label. Example: 1500 mm shows as 1.5.
        /// </summary>
        private void ReadParaInfo(Duct duct)
        {
            Parameter para = null;
            para = duct.get_Parameter((BuiltInParameter)(-1114132));
            string s = Convert.ToString(UnitConvert.CovertFromAPI(DisplayUnitType.DUT_MILLIMETERS, para.AsDouble()) / 1000);
            this.txtOffsetLevel.Text = LIB.StringTools.CutOffEfficacious(s, 2);
            para = duct.get_Parameter((BuiltInParameter)(-1013405));
            this.txtFlux.Text = LIB.StringTools.CutOffEfficacious(Convert.ToString(UnitConvert.CovertFromAPI(DisplayUnitType.DUT_CUBIC_METERS_PER_HOUR, para.AsDouble())), 2);
            para = duct.get_Parameter((BuiltInParameter)(-1114107));
            this.txtSpeed.Text = LIB.StringTools.CutOffEfficacious(Convert.ToString(UnitConvert.CovertFromAPI(DisplayUnitType.DUT_METERS_PER_SECOND, para.AsDouble())), 2);
            para = duct.get_Parameter((BuiltInParameter)(-1114116));
            this.txtAttrition.Text = LIB.StringTools.CutOffEfficacious(Convert.ToString(UnitConvert.CovertFromAPI(DisplayUnitType.DUT_PASCALS_PER_METER, para.AsDouble())), 2);
            para = duct.get_Parameter((BuiltInParameter)(-1114108));
            this.txtResistance.Text = LIB.StringTools.CutOffEfficacious(Convert.ToString(UnitConvert.CovertFromAPI(DisplayUnitType.DUT_PASCALS, para.AsDouble())), 2);
        }
        /// <summary>
        /// Visits every connector, so the shape of the last connector decides the final text. A
        /// round shape puts the diameter in both size boxes and locks height; oval and rectangular
        /// shapes read width and height separately.
        /// </summary>
        private void ReadSectionType(Duct duct)
        {
            Parameter para = null;
            foreach (Connector con in duct.ConnectorManager.Connectors)
            {
                if (con.Shape == ConnectorSharp.Oval)
                {
                    this.txtSectionType.Text = "椭圆形风管";
                    // para is null here; BindWidthandHeight reassigns only its own copy.
                    BindWidthandHeight(duct, para);
                }
                else if (con.Shape == ConnectorSharp.Rect)
                {
                    this.txtSectionType.Text = "矩形风管";
                    BindWidthandHeight(duct, para);
                }
                else if (con.Shape == ConnectorSharp.Round)
                {
                    this.txtSectionType.Text = "圆形风管";
                    para = duct.get_Parameter((BuiltInParameter)(-1114103));
                    this.txtWidthorDiameter.Text = Convert.ToString(UnitConvert.CovertFromAPI(DisplayUnitType.DUT_MILLIMETERS, para.AsDouble()));
                    this.txtHeight.Text = this.txtWidthorDiameter.Text;
                    this.txtHeight.Enabled = false;
                    this.ckbHeight.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Re-enables the height controls, because an earlier round duct may have disabled them.
        /// </summary>
        private void BindWidthandHeight(Duct duct, Parameter para)
        {
            if (!this.ckbHeight.Enabled)
            {
                this.ckbHeight.Enabled = true;
            }
            if (!this.txtHeight.Enabled)
            {
                this.txtHeight.Enabled = true;
            }
            para = duct.get_Parameter((BuiltInParameter)(-1114101));
            this.txtWidthorDiameter.Text = Convert.ToString(UnitConvert.CovertFromAPI(DisplayUnitType.DUT_MILLIMETERS, para.AsDouble()));
            para = duct.get_Parameter((BuiltInParameter)(-1114102));
            this.txtHeight.Text = Convert.ToString(UnitConvert.CovertFromAPI(DisplayUnitType.DUT_MILLIMETERS, para.AsDouble()));
        }
        #endregion


        #region  退出窗体
        private void btnExit_Click(object sender, EventArgs e)
        {
            Dispose();
        }
        #endregion


        #region  重新选择风管
        /// <summary>
        /// Setting DialogResult on a modal form closes it, so the code that showed the form
        /// receives Retry.
        /// </summary>
        private void btnReSelect_Click(object sender, EventArgs e)
        {
            try
            {                
                DialogResult = DialogResult.Retry;               
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion


        #region  修改选中的多条风管的参数信息

        /// <summary>
        /// Width and height are checked even when their boxes are unticked; for round ducts the
        /// height box mirrors the diameter. The pattern needs a first digit from 1 to 9, so "120"
        /// passes and "0" or "012" fail. A digit string too long for Int32 makes Convert.ToInt32
        /// throw, and the outer catch reports it.
        /// </summary>
        private void btnModify_Click(object sender, EventArgs e)
        {
            try
            {
                if (!JudgeCheckInfo())
                {
                    MessageBox.Show("请勾选需修改的参数！", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                String width = this.txtWidthorDiameter.Text;
                if (!System.Text.RegularExpressions.Regex.IsMatch(width, @"^[1-9]+\d*$"))
                {
                    MessageBox.Show("宽度或直径必须是正整数！", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (Convert.ToInt32(width) > 100000)
                {
                    MessageBox.Show("请确认输入正确的风管宽度！", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                String height = this.txtHeight.Text;
                if (!System.Text.RegularExpressions.Regex.IsMatch(height, @"^[1-9]+\d*$"))
                {
                    MessageBox.Show("高度必须是正整数！", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (Convert.ToInt32(height) > 100000)
                {
                    MessageBox.Show("请确认输入正确的风管高度！", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                String offset = this.txtOffsetLevel.Text;
                if (!System.Text.RegularExpressions.Regex.IsMatch(offset, @"^[+-]?\d*[.]?\d*$"))
                {
                    MessageBox.Show("偏移量必须是数字！", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }         
                // All duct writes share one transaction. It is committed even when
                // JudgeModifyParaInfo returns false, so any Set calls that succeeded are kept.
                Transaction trans = new Transaction(uiDoc.Document, "修改风管");
                trans.Start();
                try
                {
                if (JudgeModifyParaInfo(listDuct, width, height, offset))
                {
                    MessageBox.Show("修改成功！", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Regenerate runs while the transaction is still open, before Commit.
                    uiDoc.Document.Regenerate();
                }
                else
                {
                    MessageBox.Show("修改失败！", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                trans.Commit();
                }
                catch
                {
                    // Rolls back only a transaction that is still open, then rethrows so the outer
                    // catch shows the message.
                    if (trans.GetStatus() == TransactionStatus.Started)
                    {
                        trans.RollBack();
                    }
                    throw;
                }
                finally
                {
                    trans.Dispose();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Reached after the success or failure message and after a caught exception, but not
            // after an early validation return, which keeps the form open.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// ckbSectionType is not checked here; the designer creates it disabled.
        /// </summary>
        private bool JudgeCheckInfo()
        {
            if (this.ckbDuctSysType.Checked || this.ckbHeight.Checked || this.ckbLevel.Checked || this.ckbOffsetLevel.Checked || this.ckbWidthorDiameter.Checked)
            {
                return true;
            }
            return false;                    
        }

        /// <summary>
        /// Applies each ticked field to every duct and records each Parameter.Set result. Size
        /// writes repeat once for each connector. Example: two rectangular ducts with two
        /// connectors each, width and level ticked, give 2×(2+1) = 6 results. Returns true only if
        /// at least one Set ran and none returned false.
        /// </summary>
        private bool JudgeModifyParaInfo(List<Duct> listDuct, String width, String height, String offset)
        {
            Parameter para = null;
            List<Boolean> listMessage = new List<bool>();
            foreach (Duct item in listDuct)
            {
                //对选中的风管进行修改             
                if (this.ckbDuctSysType.Checked)
                {
                    para = item.get_Parameter((BuiltInParameter)(-1140333));
                    listMessage.Add(para.Set((ElementId)this.cmbDuctSysType.SelectedValue));
                }
                //根据风管的族类型和风管尺寸确定他的具体类型
                HYRevitTools.SetSystemSimple(uiDoc.Document, item);
                foreach (Connector con in item.ConnectorManager.Connectors)
                {
                    if (con.Shape == ConnectorSharp.Oval)
                    {
                        ModifyWidthHeightInfo(ref para, listMessage, item, width, height);
                    }
                    else if (con.Shape == ConnectorSharp.Rect)
                    {
                        ModifyWidthHeightInfo(ref para, listMessage, item, width, height);
                    }
                    else if (con.Shape == ConnectorSharp.Round)
                    {
                        if (this.ckbWidthorDiameter.Checked)
                        {
                            para = item.get_Parameter((BuiltInParameter)(-1114103));
                            listMessage.Add(para.Set(UnitConvert.CovertToAPI(Convert.ToDouble(this.txtWidthorDiameter.Text), DisplayUnitType.DUT_MILLIMETERS)));
                        }
                    }
                }

                if (this.ckbLevel.Checked)
                {
                    para = item.get_Parameter((BuiltInParameter)(-1114000));
                    listMessage.Add(para.Set((ElementId)this.cmbLevel.SelectedValue));
                }
                if (this.ckbOffsetLevel.Checked)
                {
                    para = item.get_Parameter((BuiltInParameter)(-1114132));
                    // The offset is entered in metres, so it is multiplied by 1000 before
                    // conversion. Example: 1.5 becomes 1500 mm.
                    listMessage.Add(para.Set(UnitConvert.CovertToAPI(Convert.ToDouble(offset) * 1000, DisplayUnitType.DUT_MILLIMETERS)));
                }
            }
            // Empty when nothing applicable was ticked, such as only height ticked for round
            // ducts.
            if (listMessage.Count == 0)
            {
                return false;
            }
            foreach (bool item in listMessage)
            {
                if (item == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// para is passed by ref, so the caller's variable ends up holding the last parameter
        /// written.
        /// </summary>
        private void ModifyWidthHeightInfo(ref Parameter para, IList<Boolean> listMsg, Duct item, String width, String height)
        {
            if (this.ckbWidthorDiameter.Checked)
            {
                para = item.get_Parameter((BuiltInParameter)(-1114101));
                listMsg.Add(para.Set(UnitConvert.CovertToAPI(Convert.ToDouble(width), DisplayUnitType.DUT_MILLIMETERS)));
            }
            if (this.ckbHeight.Checked)
            {
                para = item.get_Parameter((BuiltInParameter)(-1114102));
                listMsg.Add(para.Set(UnitConvert.CovertToAPI(Convert.ToDouble(height), DisplayUnitType.DUT_MILLIMETERS)));
            }
        }
        #endregion


        #region 只允许输入正整数
        /// <summary>
        /// Only warns; focus still leaves the box, and btnModify_Click repeats the check before any
        /// write.
        /// </summary>
        private void txtWidthorDiameter_Leave(object sender, EventArgs e)
        {
            String str = this.txtWidthorDiameter.Text;
            if (!System.Text.RegularExpressions.Regex.IsMatch(str, @"^[1-9]+\d*$"))
            {
                MessageBox.Show("宽度或直径必须是正整数！", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
        }
        private void txtHeight_Leave(object sender, EventArgs e)
        {
            String str = this.txtHeight.Text;
            if (!System.Text.RegularExpressions.Regex.IsMatch(str, @"^[1-9]+\d*$"))
            {
                MessageBox.Show("高度必须是正整数！", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
        }
        /// <summary>
        /// Unlike the pattern in btnModify_Click, this one needs at least one digit before the
        /// optional decimal point.
        /// </summary>
        private void txtOffsetLevel_Leave(object sender, EventArgs e)
        {
            String str = this.txtOffsetLevel.Text;
            if (!System.Text.RegularExpressions.Regex.IsMatch(str, "^[+-]?[0-9]+\\d*[.]?\\d*$"))
            {
                MessageBox.Show("偏移量必须是数字！", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
        }
        #endregion
    }
}
