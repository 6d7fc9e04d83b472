/*
 * Lets the user choose, for rectangular and round ducts, which fitting family to use for each
 * fitting kind, and loads the chosen families into the Revit document. On Load, each combo box is
 * first filled from HVACDataReader.GetFamilyArray using a category string, and only then are the
 * saved choices from HVACUserSetting put into the boxes' Text. Because the items are already
 * present, setting Text can select the matching item. FamilyLoad later reads that SelectedItem. OK
 * first writes the boxes' text back to the user setting, then loads each selected family into doc
 * while advancing the progress bar, and only then closes the dialog.
 */
using WelviVio.DataModel;
using WelviVio.LIB;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace WelviVio.HVAC
{
    public partial class DuctFittingSetForm : Form
    {
        /// <summary>
        /// Built once from doc in the constructor; it supplies the item lists for every box and
        /// performs each family load.
        /// </summary>
        private HVACDataReader hvacDb;
        /// <summary>
        /// The same document passed to the reader; FamilyLoad hands it to every load call.
        /// </summary>
        private Autodesk.Revit.DB.Document doc;

        #region 构造函数        
        public DuctFittingSetForm(Autodesk.Revit.DB.Document doc)
        {
            InitializeComponent();
            this.Icon = Resources.WelviVioIcon;
            this.doc = doc;

            hvacDb = new HVACDataReader(doc);
        }
        #endregion 构造函数

        #region 窗体事件
        void DuctFittingSetForm_Load(object sender, EventArgs e)
        {
            // Hidden until OK starts loading, since it only reports load progress.
            progressBar1.Visible = false;
            //设置ComboBox数据源
            GetFamilyInstance();
            //设置从文件中读取的值
            initParameterSetting();
        }
        #endregion 窗体事件

        #region 方法
        /// <summary>
        /// Each box gets its display and value members before its items are added. The rectangular
        /// and round round-to-square boxes query the same category string, so they list the same
        /// families.
        /// </summary>
        private void GetFamilyInstance()
        {
            initComboBoxItem(hycmbElbowRect);
            this.hycmbElbowRect.Items.AddRange(hvacDb.GetFamilyArray("矩形弯头"));
            initComboBoxItem(hycmbTeeRect);
            this.hycmbTeeRect.Items.AddRange(hvacDb.GetFamilyArray("矩形三通"));
            initComboBoxItem(hycmbCrossRect);
            this.hycmbCrossRect.Items.AddRange(hvacDb.GetFamilyArray("矩形四通"));
            initComboBoxItem(hycmbTransRect);
            this.hycmbTransRect.Items.AddRange(hvacDb.GetFamilyArray("矩形变径"));
            initComboBoxItem(hycmbTakeOffRect);
            this.hycmbTakeOffRect.Items.AddRange(hvacDb.GetFamilyArray("矩形接头"));
            initComboBoxItem(hycmbTydfRect);
            this.hycmbTydfRect.Items.AddRange(hvacDb.GetFamilyArray("风管天圆地方"));

            initComboBoxItem(hycmbElbowRound);
            this.hycmbElbowRound.Items.AddRange(hvacDb.GetFamilyArray("圆形弯头"));
            initComboBoxItem(hycmbTeeRound);
            this.hycmbTeeRound.Items.AddRange(hvacDb.GetFamilyArray("圆形三通"));
            initComboBoxItem(hycmbCrossRound);
            this.hycmbCrossRound.Items.AddRange(hvacDb.GetFamilyArray("圆形四通"));
            initComboBoxItem(hycmbTransRound);
            this.hycmbTransRound.Items.AddRange(hvacDb.GetFamilyArray("圆形变径"));
            initComboBoxItem(hycmbTydfRound);
            this.hycmbTydfRound.Items.AddRange(hvacDb.GetFamilyArray("风管天圆地方"));
        }
        private void initComboBoxItem(ComboBox cb)
        {
            // Items are shown by their Name property, so restoring a saved choice only selects an
            // item when the saved text equals that Name exactly.
            cb.DisplayMember = "Name";
            cb.ValueMember = "Value";
        }
        /// <summary>
        /// Shared by initParameterSetting on Load and UserSettingWrite on OK, so the dialog reads
        /// and writes through one settings object.
        /// </summary>
        private HVACUserSetting userSetting = new HVACUserSetting();
        /// <summary>
        /// Any exception, whether from reading the settings or from a null RectFitting or
        /// RoundFitting, is swallowed. The boxes not yet assigned keep their current text and the
        /// dialog still opens.
        /// </summary>
        private void initParameterSetting()
        {
            try
            {
                DuctFittingSet ducetFittingSet = userSetting.GetDuctFittingSetText();

                #region 矩形
                // Assigning Text selects the item whose display text matches. A saved name with no
                // matching family leaves the text shown but SelectedItem null, so that box is
                // skipped at load time.
                this.hycmbElbowRect.Text = ducetFittingSet.RectFitting.Elbow;
                this.hycmbTeeRect.Text = ducetFittingSet.RectFitting.Tee;
                this.hycmbCrossRect.Text = ducetFittingSet.RectFitting.Cross;
                this.hycmbTakeOffRect.Text = ducetFittingSet.RectFitting.TakeOff;
                this.hycmbTransRect.Text = ducetFittingSet.RectFitting.Transition;
                this.hycmbTydfRect.Text = ducetFittingSet.RectFitting.TYDF;
                #endregion 矩形

                #region 圆形
                this.hycmbElbowRound.Text = ducetFittingSet.RoundFitting.Elbow;
                this.hycmbTeeRound.Text = ducetFittingSet.RoundFitting.Tee;
                this.hycmbCrossRound.Text = ducetFittingSet.RoundFitting.Cross;
                this.hycmbTransRound.Text = ducetFittingSet.RoundFitting.Transition;
                this.hycmbTydfRound.Text = ducetFittingSet.RoundFitting.TYDF;

                #endregion 圆形
            }
            catch (Exception)
            {
            }
        }
        private void UserSettingWrite()
        {
            try
            {
                // RectFitting and RoundFitting are written into directly. If anything throws
                // before the write call, the empty catch means nothing is saved, and OK still goes
                // on to load families.
                DuctFittingSet ducetFittingSet = new DuctFittingSet();

                #region 矩形
                // The box Text is saved, not the selected item, so typed text that matches no
                // family is stored as well.
                ducetFittingSet.RectFitting.Elbow = this.hycmbElbowRect.Text;
                ducetFittingSet.RectFitting.Tee = this.hycmbTeeRect.Text;
                ducetFittingSet.RectFitting.Cross = this.hycmbCrossRect.Text;
                ducetFittingSet.RectFitting.TakeOff = this.hycmbTakeOffRect.Text;
                ducetFittingSet.RectFitting.Transition = this.hycmbTransRect.Text;
                ducetFittingSet.RectFitting.TYDF = this.hycmbTydfRect.Text;
                #endregion 矩形

                #region 圆形
                ducetFittingSet.RoundFitting.Elbow = this.hycmbElbowRound.Text;
                ducetFittingSet.RoundFitting.Tee = this.hycmbTeeRound.Text;
                ducetFittingSet.RoundFitting.Cross = this.hycmbCrossRound.Text;
                ducetFittingSet.RoundFitting.Transition = this.hycmbTransRound.Text;
                ducetFittingSet.RoundFitting.TYDF = this.hycmbTydfRound.Text;

                #endregion 圆形

                userSetting.WriteDuctFittingSetText(ducetFittingSet);
            }
            catch (Exception)
            {
            }
        }
        #endregion 方法

        #region 控件事件
        void hybtnOK_Click(object sender, EventArgs e)
        {
            // Settings are saved before loading, so the choices persist even if a load fails.
            // Setting DialogResult last closes the modal dialog only after every load has run.
            UserSettingWrite();
            FamilyLoad();
            this.DialogResult = DialogResult.OK;
           
        }
        /// <summary>
        /// Loads the family of each box's selected DBFamilyListItem. A box whose text matched no
        /// item has a null SelectedItem, and its load is skipped.
        /// </summary>
        private void FamilyLoad()
        {
            this.progressBar1.Visible = true;
            this.progressBar1.Value = 0;
            DBFamilyListItem listItem = this.hycmbElbowRect.SelectedItem as DBFamilyListItem;
            if (listItem != null) hvacDb.FamilyLoad(listItem.Family as SolneRio.DataManager.DbFamily, doc);
            // Each of the eleven boxes adds 9, so the last box ends at 99 and is set to 100
            // instead. For example, after the fifth box the bar shows 45.
            this.progressBar1.Value = 9;
            listItem = this.hycmbTeeRect.SelectedItem as DBFamilyListItem;
            if (listItem != null) hvacDb.FamilyLoad(listItem.Family as SolneRio.DataManager.DbFamily, doc);
            this.progressBar1.Value = 18;
            listItem = this.hycmbCrossRect.SelectedItem as DBFamilyListItem;
            if (listItem != null) hvacDb.FamilyLoad(listItem.Family as SolneRio.DataManager.DbFamily, doc);
            this.progressBar1.Value = 27;
            // Rectangular loads run Elbow, Tee, Cross, Transition, TakeOff and then
            // round-to-square, which is not the order the boxes were filled in.
            listItem = this.hycmbTransRect.SelectedItem as DBFamilyListItem;
            if (listItem != null) hvacDb.FamilyLoad(listItem.Family as SolneRio.DataManager.DbFamily, doc);
            this.progressBar1.Value = 36;
            listItem = this.hycmbTakeOffRect.SelectedItem as DBFamilyListItem;
            if (listItem != null) hvacDb.FamilyLoad(listItem.Family as SolneRio.DataManager.DbFamily,doc);
            this.progressBar1.Value = 45;
            listItem = this.hycmbTydfRect.SelectedItem as DBFamilyListItem;
            if (listItem != null) hvacDb.FamilyLoad(listItem.Family as SolneRio.DataManager.DbFamily,doc);
            this.progressBar1.Value = 54;

            // The round tab has no take-off box, so only five round loads follow the six
            // rectangular ones.
            listItem = this.hycmbElbowRound.SelectedItem as DBFamilyListItem;
            if (listItem != null) hvacDb.FamilyLoad(listItem.Family as SolneRio.DataManager.DbFamily,doc);
            this.progressBar1.Value = 63;
            listItem = this.hycmbTeeRound.SelectedItem as DBFamilyListItem;
            if (listItem != null) hvacDb.FamilyLoad(listItem.Family as SolneRio.DataManager.DbFamily,doc);
            this.progressBar1.Value = 72;
            listItem = this.hycmbCrossRound.SelectedItem as DBFamilyListItem;
            if (listItem != null) hvacDb.FamilyLoad(listItem.Family as SolneRio.DataManager.DbFamily,doc);
            this.progressBar1.Value = 81;
            listItem = this.hycmbTransRound.SelectedItem as DBFamilyListItem;
            if (listItem != null) hvacDb.FamilyLoad(listItem.Family as SolneRio.DataManager.DbFamily,doc);
            this.progressBar1.Value = 90;
            listItem = this.hycmbTydfRound.SelectedItem as DBFamilyListItem;
            if (listItem != null) hvacDb.FamilyLoad(listItem.Family as SolneRio.DataManager.DbFamily, doc);
            this.progressBar1.Value = 100;
        }
        void hybtnCancel_Click(object sender, EventArgs e)
        {
            // The designer already gives this button a Cancel DialogResult and makes it the form's
            // CancelButton. Setting the same value here changes nothing and closes the dialog
            // without saving or loading.
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion 控件事件
    }
}
