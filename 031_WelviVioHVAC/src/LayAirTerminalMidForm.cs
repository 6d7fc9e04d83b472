/*
 * Collects the parameters for laying items out centred, either by row/column counts with four edge
 * margins or by row and column spacing, and returns them through the public layMidParameter. The
 * name given to the constructor sets both the window title and the settings section in
 * xmlbootname. That section is where the eight values are read on Load and written on OK, so each
 * kind of item keeps its own remembered values. On Load, LaySettingInit fills the boxes from the
 * stored settings and parses them into layMidParameter. On OK, btnOk_Click rejects blank fields,
 * records the active tab as Type, reparses every field, saves them and closes with
 * DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using WelviVio.DataModel;
using WelviVio.LIB;

namespace WelviVio.HVAC
{
    public partial class LayAirTerminalMidForm : Form
    {
        /// <summary>
        /// Settings store shared by LaySettingInit and LaySettingWrite; both use the section chosen
        /// by xmlbootname.
        /// </summary>
        UserSetting userSettingS = new UserSetting();
        public LayMidParameter layMidParameter = new LayMidParameter();
        /// <summary>
        /// Default section, kept when the constructor's name matches none of the four cases in
        /// initXmlboot.
        /// </summary>
        string xmlbootname = "ductlaymid";//用于区分是风口，风盘还是喷头
        /// <summary>
        /// Both constructors do the same work; the settings are only read later, in the Load
        /// handler, after initXmlboot has chosen the section.
        /// </summary>
        public LayAirTerminalMidForm(HVACUserSetting userSetting, string name)
        {
            InitializeComponent();
            initlbText(name);
            initXmlboot(name);
        }
        public LayAirTerminalMidForm(UserSetting userSetting, string name)
        {
            InitializeComponent();
            initlbText(name);
            initXmlboot( name);
        }
        private void initlbText(string name)
        {
            this.Text = name + "居中布置";
    } 
        /// <summary>
        /// Maps the item name to its settings section, e.g. "风盘" gives "coillaymid"; any other name
        /// leaves the current value.
        /// </summary>
        private void initXmlboot(string name)
        {
            if (name=="风口")
            {
                xmlbootname = "ductlaymid";
            }
            else if (name=="风盘")
            {
                xmlbootname = "coillaymid";
            }
            else if (name == "喷头")
            {
                xmlbootname = "pipelaymid";
            }
            else if(name=="器具")
            {
                xmlbootname = "PlumbingFixturelaymid";
            }
        }
        private void btnOk_Click(object sender, EventArgs e)
        {

            // All eight fields are checked whatever tab is active, so the hidden tab's fields must
            // be filled too.
            if (hytbRowCount.Text.Trim() == "" || hytbColCount.Text.Trim() == "" || hytbTopDistance.Text.Trim() == "" || hytbBottomDistance.Text.Trim() == ""
                || hytbLeftDistance.Text.Trim() == "" || hytbRightDistance.Text.Trim() == ""
                || hytbRow.Text.Trim() == "" || hytbCol.Text.Trim() == "")
            {
                MessageBox.Show("所有参数均不能为空", "星禾提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Type 0 means by rows and columns, 1 means by spacing; if neither tab name matches,
            // Type keeps its previous value.
            if (tabControl1.SelectedTab.Name == "tpGrid")
            {
                //按行列
                layMidParameter.Type = 0;
            }else if (tabControl1.SelectedTab.Name == "tpDistance") {
                //按间距
                layMidParameter.Type = 1;
            }
            // Both tabs' values are parsed into layMidParameter; on a FormatException the message
            // is shown, nothing is saved and the dialog stays open.
            try
            {
                layMidParameter.RowCount = Convert.ToInt32(hytbRowCount.Text.Trim());
                layMidParameter.ColCount = Convert.ToInt32(hytbColCount.Text.Trim());
                layMidParameter.TopDistance = Convert.ToDouble(hytbTopDistance.Text.Trim());
                layMidParameter.BottomDistance = Convert.ToDouble(hytbBottomDistance.Text.Trim());
                layMidParameter.LeftDistance = Convert.ToDouble(hytbLeftDistance.Text.Trim());
                layMidParameter.RightDistance = Convert.ToDouble(hytbRightDistance.Text.Trim());
                layMidParameter.RowDistance = double.Parse(hytbRow.Text.Trim());
                layMidParameter.ColDistance = double.Parse(hytbCol.Text.Trim());
            }
            catch (FormatException)
            {
                MessageBox.Show("参数必须为数字", "星禾提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Saving only happens after every field has parsed.
            LaySettingWrite();
            // Setting DialogResult closes the modal dialog, after which the caller reads
            // layMidParameter.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        #region 方法
        private void LayAirTerminalAreaForm_Load(object sender, EventArgs e)
        {
            LaySettingInit();
        }
        /// <summary>
        /// Runs on Load, copying the stored text into the boxes and then parsing it, so
        /// layMidParameter already holds the stored values even if the user cancels.
        /// </summary>
        void LaySettingInit()
        {
            ////保存设置用
            hytbRowCount.Text = userSettingS.GetValue(xmlbootname, "rowcount");
            hytbColCount.Text= userSettingS.GetValue(xmlbootname, "colcount");
            hytbTopDistance.Text = userSettingS.GetValue(xmlbootname, "topdistance");
            hytbBottomDistance.Text = userSettingS.GetValue(xmlbootname, "bottomdistance");
            hytbLeftDistance.Text = userSettingS.GetValue(xmlbootname, "leftdistance");
            hytbRightDistance.Text = userSettingS.GetValue(xmlbootname, "rightdistance");
            hytbRow.Text = userSettingS.GetValue(xmlbootname, "rowdistance");
            hytbCol.Text = userSettingS.GetValue(xmlbootname, "coldistance");

            layMidParameter.TopDistance = Convert.ToDouble(hytbTopDistance.Text.Trim());
            layMidParameter.BottomDistance = Convert.ToDouble(hytbBottomDistance.Text.Trim());
            layMidParameter.LeftDistance = Convert.ToDouble(hytbLeftDistance.Text.Trim());
            layMidParameter.RightDistance = Convert.ToDouble(hytbRightDistance.Text.Trim());
            layMidParameter.RowCount = Convert.ToInt32(hytbRowCount.Text.Trim());
            layMidParameter.ColCount = Convert.ToInt32(hytbColCount.Text.Trim());
            layMidParameter.RowDistance = double.Parse(hytbRow.Text.Trim());
            layMidParameter.ColDistance = double.Parse(hytbCol.Text.Trim());
        }

        /// <summary>
        /// Writes the trimmed text under the same keys LaySettingInit reads, so the next time the
        /// form opens for the same item name it shows these values.
        /// </summary>
        void LaySettingWrite()
        {
            userSettingS.WriteValue(xmlbootname, "rowcount", hytbRowCount.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "colcount", hytbColCount.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "topdistance", hytbTopDistance.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "bottomdistance", hytbBottomDistance.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "leftdistance", hytbLeftDistance.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "rightdistance", hytbRightDistance.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "rowdistance", hytbRow.Text.Trim());
            userSettingS.WriteValue(xmlbootname, "coldistance", hytbCol.Text.Trim());
        }
        #endregion
    }
}
