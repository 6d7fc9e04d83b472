/*
 * Loads stored auxiliary-line settings into the text boxes and radio buttons when the form loads,
 * and lets the user edit spacing, margins, angle mode and line or arc style. On Draw, the inputs
 * are saved as whole millimetres, then the public fields are filled with the same inputs in feet
 * and the dialog returns Yes for the caller to read. The two CheckedChanged handlers keep beSelect
 * and beStyle in step with the radio buttons, including when loading checks them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using WelviVio.Controls;
using System.Resources;

using WelviVio.LIB;
using WelviVio.DataModel;

namespace WelviVio.HVAC
{
    public partial class FrmDrawBoostLine : Form
    {
        #region 类构造函数（1）
        //类构造函数
        //初始化组件
        public FrmDrawBoostLine()
        {
            InitializeComponent();

            this.Icon = Resources.WelviVioIcon;

            //创建辅助线数据操作对象
            //获取相应的数据记录
            aulo = new AuxiliaryLineOperate();
        }
        #endregion

        #region 窗体加载事件（2）
        //窗口加载
        Color color = Color.Red;
        private void FrmDrawBoostLine_Load(object sender, EventArgs e)
        {
            color = this.btnCancle.BackColor;
            // The settings object is created in the constructor. Checking radio buttons during
            // loading raises CheckedChanged, so beSelect and beStyle already match the stored
            // settings before Draw is clicked.
            InitialPanelInfo();
        }
        #endregion

        #region 窗体事件（3）
        //用于绘制辅助线的数据
        public double xSide;
        /// <summary>
        /// The caller reads these after DialogResult.Yes. The four distances are in feet. beSelect
        /// is 0 for no angle and 1 for angle; beStyle is 0 for line and 1 for arc.
        /// </summary>
        public double ySide;
        public double xDis;
        public double yDis;
        public int beSelect;
        public int beStyle;

        //绘制辅助线事件
        //界面事件
        private void btnDraw_Click(object sender, EventArgs e)
        {
            // Saving runs first and keeps whole millimetres, not feet. Text that is not a number
            // throws here, so DialogResult is not set and the dialog stays open.
            SavePanelInfo();
            // 304.8 mm is one foot, so 1000 mm gives about 3.281 ft. The saved value is rounded
            // but this one is not: 1200.6 is stored as 1201 while the field gets 1200.6 / 304.8.
            xSide = (Convert.ToDouble(this.txtXSide.Text)) / 304.8;
            ySide = (Convert.ToDouble(this.txtYSide.Text)) / 304.8;
            xDis = (Convert.ToDouble(this.txtXDis.Text)) / 304.8;
            yDis = (Convert.ToDouble(this.txtYDis.Text)) / 304.8;
            // Setting DialogResult closes a modally shown form.
            this.DialogResult = DialogResult.Yes;
        }

        //绘制辅助线事件
        //界面取消事件
        private void btnCancle_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region 自定义函数（4）
        //创建辅助线数据操作对象
        //获取相应的数据记录
        AuxiliaryLineOperate aulo = null;
        //加载界面显示的数据（1）
        private void InitialPanelInfo()
        {
            //获取界面信息
            Dictionary<string, int> boostSetting = aulo.GetBoostSetting();
            foreach (KeyValuePair<string, int> kvp in boostSetting)
            {
                   // Unknown keys are ignored. A missing key leaves that control as designed; with
                   // no radio checked, beSelect or beStyle stays 0.
                   switch (kvp.Key)
                {
                    case "xDis":
                        this.txtXDis.Text = kvp.Value.ToString();
                        break;
                    case "yDis":
                        this.txtYDis.Text = kvp.Value.ToString();
                        break;
                    case "xSide":
                        this.txtXSide.Text = kvp.Value.ToString();
                        break;
                    case "ySide":
                        this.txtYSide.Text = kvp.Value.ToString();
                        break;
                    case "beSelect":
                        int intResult = Convert.ToInt32(kvp.Value);
                        // Any nonzero stored value selects the angled option.
                        if (intResult == 0)
                            this.rdoNAngle.Checked = true;
                        else
                            this.rdoHAngle.Checked = true;
                        break;
                    case "beStyle":
                        int style = Convert.ToInt32(kvp.Value);
                        if (style == 0)
                            this.rdoLine.Checked = true;
                        else
                            this.rdoArc.Checked = true;
                        break;
                }
            }

        }
        //保存界面设置记录（1）
        private void SavePanelInfo()
        {
            Dictionary<string, int> boostSetting = new Dictionary<string, int>();
            // Convert.ToInt32 rounds halves to even, so 1200.5 is stored as 1200 and 1201.5 as
            // 1202.
            boostSetting.Add("xDis", Convert.ToInt32(Convert.ToDouble(this.txtXDis.Text)));
            boostSetting.Add("yDis", Convert.ToInt32(Convert.ToDouble(this.txtYDis.Text)));
            boostSetting.Add("xSide", Convert.ToInt32(Convert.ToDouble(this.txtXSide.Text)));
            boostSetting.Add("ySide", Convert.ToInt32(Convert.ToDouble(this.txtYSide.Text)));
            // These come from the fields the radio handlers keep, not from the buttons directly.
            boostSetting.Add("beSelect", this.beSelect);
            boostSetting.Add("beStyle", this.beStyle);
            aulo.SaveBoostSetting(boostSetting);
        }

        #endregion
        #region 界面事件（5）
        //绘制角度或无角度辅助线
        //无角度（H=0）
        //有角度（H=1）
        private void rdoHAngle_CheckedChanged(object sender, EventArgs e)
        {
            // Both angle buttons share this handler, so it also runs for the button being
            // unchecked; whichever is checked sets the value.
            if (this.rdoHAngle.Checked == true)
            {
                this.beSelect = 1;
                this.rdoNAngle.Checked = false;
            }
            if (this.rdoNAngle.Checked == true)
            {
                this.beSelect = 0;
                this.rdoHAngle.Checked = false;
            }
        }

        //选择绘制线和弧
        //选择绘制弧线（arc=1）
        //选择绘制直线（line=0）
        private void rdoLine_CheckedChanged(object sender, EventArgs e)
        {
            // Both style buttons share this handler in the same way, so beStyle follows whichever
            // button ends up checked.
            if (this.rdoLine.Checked == true)
            {
                this.beStyle =0;
                this.rdoArc.Checked = false;
            }
            if (this.rdoArc.Checked == true)
            {
                this.beStyle = 1;
                this.rdoLine.Checked = false;
            }
        }
        #endregion
    }
}
