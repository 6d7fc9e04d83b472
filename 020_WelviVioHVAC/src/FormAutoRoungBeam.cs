/*
 * Modal dialog that collects the settings for routing around a beam: a rise or drop height, and
 * either a clearance width or an angle. The caller passes feet, and the constructor turns them
 * into whole millimetres for the initial values. The public fields are overwritten only when OK is
 * clicked. After Cancel, offSet and width keep their converted initial values, isAngle stays false
 * and angle stays π/4.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 自动避让窗体：确定后 offSet 为升降高度（毫米），isAngle 为 true 时按角度 angle（弧度）避让，
    /// 否则按避让宽度 width（毫米）
    /// </summary>
    public class FormAutoRoungBeam : Form
    {
        public double offSet;

        public bool isAngle;

        public double width;

        /// <summary>
        /// 45° in radians, which matches the angle box's initial value of 45.
        /// </summary>
        public double angle = Math.PI / 4;

        /// <param name="flagWidth">避让宽度初值（英尺）</param>
        /// <param name="height">被避让构件的高度（英尺），升降高度初值</param>
        public FormAutoRoungBeam(double flagWidth, double height)
        {
            // 304.8 mm per foot; for example, flagWidth 0.5 gives 152.4, which rounds to 152.
            width = Math.Round(flagWidth * 304.8);
            offSet = Math.Round(height * 304.8);
            Text = "自动避让";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(260, 170);
            Label offSetLabel = new Label { Text = "升降高度(mm)", Location = new Point(12, 15), AutoSize = true };
            // NumericUpDown throws when Value is assigned outside Minimum..Maximum, so the initial
            // height must lie within ±10000 mm (about ±32.8 ft) and the width within 0..100000 mm.
            NumericUpDown offSetBox = new NumericUpDown { Minimum = -10000, Maximum = 10000, Value = (decimal)offSet, Location = new Point(130, 12), Width = 110 };
            RadioButton byWidth = new RadioButton { Text = "宽度(mm)", Location = new Point(12, 48), Checked = true, AutoSize = true };
            NumericUpDown widthBox = new NumericUpDown { Minimum = 0, Maximum = 100000, Value = (decimal)width, Location = new Point(130, 47), Width = 110 };
            RadioButton byAngle = new RadioButton { Text = "角度(°)", Location = new Point(12, 83), AutoSize = true };
            NumericUpDown angleBox = new NumericUpDown { Minimum = 1, Maximum = 90, Value = 45, Location = new Point(130, 82), Width = 110 };
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(40, 128) };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(145, 128) };
            // The fields are copied only in this handler, before the button's DialogResult closes
            // the form; degrees become radians, so 30 gives about 0.5236.
            ok.Click += (sender, e) =>
            {
                offSet = (double)offSetBox.Value;
                width = (double)widthBox.Value;
                isAngle = byAngle.Checked;
                angle = (double)angleBox.Value * Math.PI / 180.0;
            };
            Controls.AddRange(new Control[] { offSetLabel, offSetBox, byWidth, widthBox, byAngle, angleBox, ok, cancel });
            // Enter triggers OK and Esc triggers Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
