/*
 * A Windows Forms dialog for setting up pipe tags: which items a tag shows (nominal diameter,
 * elevation, system type, outer diameter) and how tags are placed (single pick, multi-select with
 * a leader, or automatic on pipes of the same kind). On Load it reads the "PipeTag" settings
 * through HYTagOperate and restores the controls from them. The four content check boxes are
 * encoded as a "styleN" string by GetMarkStyle and decoded by SetMarkStyle, so the two must stay
 * in step. Clicking Mark fills the public result fields, writes the settings back, saves them and
 * closes the dialog with DialogResult.Yes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WelviVio.DataModel;
using WelviVio.LIB;

namespace WelviVio.HVAC
{
    public partial class FrmPipeMark : Form
    {
        /// <summary>
        /// 水管标注
        /// </summary>
        public FrmPipeMark()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent; this default background is restored on ckbDrawSlash
            // whenever the slash option is disabled.
            this.color = this.ckbType.BackColor;
            this.Icon = Resources.WelviVioIcon;
            this.pipeTag = new HYTagOperate();
        }

        /// <summary>
        /// Public results set by btnMark_Click; markDistance is assigned only in auto mode and
        /// isHaveSlash only in multi-select mode, so otherwise they keep their earlier values.
        /// </summary>
        public string markContent = "";
        public string markStyle = "";
        public double markDistance;
        public bool isHaveSlash;
        private Color color;
        /// <summary>
        /// Filled from settings on Load and not changed anywhere else in this form.
        /// </summary>
        public double pipeTagDis;
        public double multiplyTagDis;
        private HYTagOperate pipeTag;

        private void FrmPipeMark_Load(object sender, EventArgs e)
        {
            pipeTagDis = Convert.ToDouble(pipeTag.GetNodeValue("PipeTag", "pipeTagDis"));
            multiplyTagDis = Convert.ToDouble(pipeTag.GetNodeValue("PipeTag", "multiplyDis"));

            // These locals hide the public fields of the same names, so loading leaves the fields
            // markContent and markStyle unchanged.
            string markContent = pipeTag.GetNodeValue("PipeTag", "markContent");
            string markType = pipeTag.GetNodeValue("PipeTag", "type");
            string markStyle = pipeTag.GetNodeValue("PipeTag", "style");

            // Setting the check boxes fires ckbType_CheckedChanged for each one that changes; an
            // unknown string leaves all four unchecked, because no event fires and the
            // at-least-one rule never runs.
            SetMarkStyle(markContent);

            // rbtnAuto and rbtnMultiply also fire radioCheckedChanged when set here, which
            // additionally sets the slash box background; rbtnSignle has no handler, hence the
            // explicit ReadOnly and Enabled lines.
            switch (markStyle)
            {
                case "single":
                    this.rbtnSignle.Checked = true;
                    this.rbtnAuto.Checked = false;
                    this.rbtnMultiply.Checked = false;
                    this.txtAutoDis.ReadOnly = true;
                    this.ckbDrawSlash.Enabled = false;
                    break;

                case "auto":
                    this.rbtnSignle.Checked = false;
                    this.rbtnAuto.Checked = true;
                    this.rbtnMultiply.Checked = false;
                    this.txtAutoDis.ReadOnly = false;
                    this.ckbDrawSlash.Enabled = false;
                    break;

                case "multiply":
                    this.rbtnSignle.Checked = false;
                    this.rbtnAuto.Checked = false;
                    this.rbtnMultiply.Checked = true;
                    this.txtAutoDis.ReadOnly = true;
                    this.ckbDrawSlash.Enabled = true;
                    break;

                default:
                    this.rbtnSignle.Checked = true;
                    this.rbtnAuto.Checked = false;
                    this.rbtnMultiply.Checked = false;
                    this.txtAutoDis.ReadOnly = true;
                    this.ckbDrawSlash.Enabled = false;
                    break;
            }

            // Whatever text is stored is restored regardless of mode; it only becomes editable in
            // auto mode.
            this.txtAutoDis.Text = pipeTag.GetNodeValue("PipeTag", "distance");
            // Any value other than "Yes" leaves the box in its designer state, unchecked.
            if (pipeTag.GetNodeValue("PipeTag", "isSlash") == "Yes")
            {
                this.ckbDrawSlash.Checked = true;
            }
        }

        #region 标注方式单选事件
        /// <summary>
        /// Shared by rbtnAuto and rbtnMultiply; it ignores the sender and reads all three buttons,
        /// so the result depends only on which one is checked now. Leaving Auto or Multiply for
        /// Single still reaches here through the event of the button losing its check.
        /// </summary>
        private void radioCheckedChanged(object sender, EventArgs e)
        {
            if (rbtnSignle.Checked)
            {
                this.txtAutoDis.ReadOnly = true;
                this.ckbDrawSlash.Enabled = false;
                this.ckbDrawSlash.BackColor = color;
            }
            else if(rbtnMultiply.Checked)
            {
                this.txtAutoDis.ReadOnly = true;
                this.ckbDrawSlash.Enabled = true;
                this.ckbDrawSlash.BackColor = Color.White;
            }
            else if(rbtnAuto.Checked)
            {
                this.txtAutoDis.ReadOnly = false;
                this.ckbDrawSlash.Enabled = false;
                this.ckbDrawSlash.BackColor = color;
            }
        }
        #endregion

        #region 标注取消按钮事件
        /// <summary>
        /// btnCancle also carries DialogResult.Cancel, so the caller sees Cancel.
        /// </summary>
        private void btnCancle_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 标注按钮事件
        private void btnMark_Click(object sender, EventArgs e)
        {
            // If no radio button is checked, markStyle keeps its previous value.
            if (rbtnSignle.Checked)
                this.markStyle = "single";
            else if (rbtnAuto.Checked)
                this.markStyle = "auto";
            else if (rbtnMultiply.Checked)
                this.markStyle = "multiply";

            switch (markStyle)
            {
                case "auto":
                    // Empty or non-numeric text shows a warning here and returns, before anything
                    // is saved.
                    double autoDis;
                    // Parsing uses the current culture; the early return leaves DialogResult
                    // unset, so the dialog stays open for correction.
                    if (!double.TryParse(this.txtAutoDis.Text, out autoDis))
                    {
                        MessageBox.Show("请输入有效的标注间距。", "提示");
                        return;
                    }
                    markDistance = autoDis;
                    break;

                case "multiply":
                    if (ckbDrawSlash.Checked)
                    {
                        isHaveSlash = true;
                    }
                    else
                    {
                        isHaveSlash = false;
                    }
                    break;

                default:
                    break;
            }

            markContent = GetMarkStyle();

            pipeTag.SetNodeValue("PipeTag", "markContent",markContent);
            // The raw text is saved in every mode, so an edited value survives even when Auto was
            // not used.
            pipeTag.SetNodeValue("PipeTag", "distance",this.txtAutoDis.Text);
            if (rbtnSignle.Checked)
                pipeTag.SetNodeValue("PipeTag", "style", "single");
            else if (rbtnAuto.Checked)
                pipeTag.SetNodeValue("PipeTag", "style", "auto");
            else if (rbtnMultiply.Checked)
                pipeTag.SetNodeValue("PipeTag", "style", "multiply");

            if (this.ckbDrawSlash.Checked)
                pipeTag.SetNodeValue("PipeTag", "isSlash", "Yes");
            else
                pipeTag.SetNodeValue("PipeTag", "isSlash", "No");

            // Settings are saved before DialogResult is set; assigning DialogResult.Yes is what
            // closes the modal dialog.
            pipeTag.SaveXml();
            this.DialogResult = DialogResult.Yes;
        }
        #endregion

        #region 获取并设置标注样式

        /// <summary>
        /// Branch order matters. Example: type and elevation checked, nothing else. style1 fails on
        /// elevation, style2 fails on diameter, style21 fails on outer diameter, and style3
        /// matches. If diameter and outer diameter were both checked, the earlier diameter branches
        /// would win. With no box checked the result is the empty string. The digit follows the
        /// type/elevation combination, and a trailing 1 means outer diameter instead of nominal
        /// diameter.
        /// </summary>
        private string GetMarkStyle()
        {
            string markStyle = "";

            bool isDiameterCk = this.ckbDiameter.Checked;
            bool isTypeCk = this.ckbType.Checked;
            bool isOffSetCk = this.ckbOffSet.Checked;
            bool isInsideDiaThisCk = this.ckbInsideDia.Checked;

            if (isTypeCk && !isDiameterCk && !isOffSetCk && !isInsideDiaThisCk)
            {
                markStyle = "style1";
            }
            else if (isTypeCk && isDiameterCk && !isOffSetCk)
            {
                markStyle = "style2";
            }
            else if (isTypeCk && isInsideDiaThisCk && !isOffSetCk)
            {
                markStyle = "style21";
            }
            else if (isTypeCk && !isDiameterCk && isOffSetCk && !isInsideDiaThisCk)
            {
                markStyle = "style3";
            }
            else if (isTypeCk && isDiameterCk && isOffSetCk)
            {
                markStyle = "style4";
            }
            else if (isTypeCk && isInsideDiaThisCk && isOffSetCk)
            {
                markStyle = "style41";
            }
            else if (!isTypeCk && isDiameterCk && !isOffSetCk)
            {
                markStyle = "style5";
            }
            else if (!isTypeCk && isInsideDiaThisCk && !isOffSetCk)
            {
                markStyle = "style51";
            }
            else if (!isTypeCk && isDiameterCk && isOffSetCk)
            {
                markStyle = "style6";
            }
            else if (!isTypeCk && isInsideDiaThisCk && isOffSetCk)
            {
                markStyle = "style61";
            }
            else if (!isTypeCk && !isDiameterCk && isOffSetCk && !isInsideDiaThisCk)
            {
                markStyle = "style7";
            }

            return markStyle;
        }

        /// <summary>
        /// Each of the eleven strings sets a box combination that GetMarkStyle maps back to the
        /// same string; for instance style41 gives type, elevation and outer diameter, which
        /// reaches the style41 branch.
        /// </summary>
        private void SetMarkStyle(string markStyle)
        {
            switch (markStyle)
            {
                case "style1":
                    this.ckbDiameter.Checked = false;
                    this.ckbType.Checked = true;
                    this.ckbOffSet.Checked = false;
                    this.ckbInsideDia.Checked = false;
                    break;

                case "style2":
                    this.ckbDiameter.Checked = true;
                    this.ckbType.Checked = true;
                    this.ckbOffSet.Checked = false;
                    this.ckbInsideDia.Checked = false;
                    break;

                case "style21":
                    this.ckbDiameter.Checked = false;
                    this.ckbType.Checked = true;
                    this.ckbOffSet.Checked = false;
                    this.ckbInsideDia.Checked = true;
                    break;

                case "style3":
                    this.ckbDiameter.Checked = false;
                    this.ckbType.Checked = true;
                    this.ckbOffSet.Checked = true;
                    this.ckbInsideDia.Checked = false;
                    break;

                case "style4":
                    this.ckbDiameter.Checked = true;
                    this.ckbType.Checked = true;
                    this.ckbOffSet.Checked = true;
                    this.ckbInsideDia.Checked = false;
                    break;

                case "style41":
                    this.ckbDiameter.Checked = false;
                    this.ckbType.Checked = true;
                    this.ckbOffSet.Checked = true;
                    this.ckbInsideDia.Checked = true;
                    break;

                case "style5":
                    this.ckbDiameter.Checked = true;
                    this.ckbType.Checked = false;
                    this.ckbOffSet.Checked = false;
                    this.ckbInsideDia.Checked = false;
                    break;

                case "style51":
                    this.ckbDiameter.Checked = false;
                    this.ckbType.Checked = false;
                    this.ckbOffSet.Checked = false;
                    this.ckbInsideDia.Checked = true;
                    break;

                case "style6":
                    this.ckbDiameter.Checked = true;
                    this.ckbType.Checked = false;
                    this.ckbOffSet.Checked = true;
                    this.ckbInsideDia.Checked = false;
                    break;

                case "style61":
                    this.ckbDiameter.Checked = false;
                    this.ckbType.Checked = false;
                    this.ckbOffSet.Checked = true;
                    this.ckbInsideDia.Checked = true;
                    break;

                case "style7":
                    this.ckbDiameter.Checked = false;
                    this.ckbType.Checked = false;
                    this.ckbOffSet.Checked = true;
                    this.ckbInsideDia.Checked = false;
                    break;

                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Shared by all four content boxes. Setting Checked inside it raises the event again, so
        /// the handler re-enters until no rule applies. Example: only nominal diameter is checked
        /// and the user clears it; all four are now off, so the first rule re-checks system type,
        /// not the box the user cleared.
        /// </summary>
        private void ckbType_CheckedChanged(object sender, EventArgs e)
        {
            //设置两复选框之间关系
            SetSelectDiameter();

            //至少选择一项
            if (!ckbOffSet.Checked && !ckbDiameter.Checked && !ckbInsideDia.Checked)
            {
                // When all four are off, this rule runs first, so system type is the box that gets
                // restored.
                ckbType.Checked = true;
            }
            if (!ckbType.Checked && !ckbDiameter.Checked && !ckbInsideDia.Checked)
            {
                ckbOffSet.Checked = true;
            }
            if (!ckbOffSet.Checked && !ckbType.Checked && !ckbInsideDia.Checked)
            {
                ckbDiameter.Checked = true;
            }
            if (!ckbOffSet.Checked && !ckbType.Checked && !ckbDiameter.Checked)
            {
                ckbInsideDia.Checked = true;
            }
        }

        /// <summary>
        /// Keeps nominal diameter and outer diameter exclusive: checking either disables the other,
        /// and clearing it enables the other again.
        /// </summary>
        private void SetSelectDiameter()
        {
            if (ckbDiameter.Checked)
            {
                ckbInsideDia.Enabled = false;
            }
            else
            {
                ckbInsideDia.Enabled = true;
            }
            if (ckbInsideDia.Checked)
            {
                ckbDiameter.Enabled = false;
            }
            else
            {
                ckbDiameter.Enabled = true;
            }
        }
    }
}
