/*
 * Asks for the distance between a radiator and a window edge in millimetres, prefilling it from
 * the saved HVAC user setting when the form loads. On OK, a value that parses is copied into
 * layWindowParameter.Distance for the caller and the text is saved back. Cancel closes the form
 * without changing either of them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    public partial class LayRadiatorWindowForms : Form
    {
        #region 变量

        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 获取距离窗的距离
        /// </summary>
        public  WelviVio.LIB.LayWindowParameter layWindowParameter = new WelviVio.LIB.LayWindowParameter();


        /// <summary>
        /// 用户设置
        /// </summary>
        WelviVio.DataModel.HVACUserSetting userSettingS = new WelviVio.DataModel.HVACUserSetting();

        #endregion 变量

        #region 构造函数
        public LayRadiatorWindowForms()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="userSetting"></param>
        public LayRadiatorWindowForms(WelviVio.DataModel.UserSetting userSetting)
        {
            InitializeComponent();
        }

        #endregion 构造函数

        /// <summary>
        /// 加载默认配置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayRadiatorWindowForms_Load(object sender, EventArgs e)
        {
            LaySettingInit();
        }

        private void LaySettingWrite()
        {
            userSettingS.WriteRadiatorText(hytbDistance.Text.Trim());
        }

        /// <summary>
        /// 配置默认值
        /// </summary>
        private void LaySettingInit()
        {
            // Replaces the designer default of 1000 with the saved text each time the form loads.
            hytbDistance.Text = userSettingS.GetRadiatorText();
        }
        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            double distance;
            // Text that does not parse as a double, an empty box included, shows a message and
            // returns before Distance or the setting is changed.
            if (!double.TryParse(hytbDistance.Text.Trim(), out distance))
            {
                MessageBox.Show("参数必须为数字");
                return;
            }
            layWindowParameter.Distance = distance;

            // Saves the trimmed text rather than the parsed number, so the next load shows exactly
            // what was typed.
            LaySettingWrite();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
