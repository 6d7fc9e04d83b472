/*
 * Asks for a pipe rise or drop height in millimetres and an angle in degrees. The OK button's
 * Click handler copies both values into public fields, turning the angle into radians, before the
 * dialog closes with OK. If the dialog is cancelled, both fields keep their defaults of 300 mm and
 * 60°.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Point = System.Drawing.Point;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 水管升降窗体：确定后 offSet 为升降高度（毫米，负值为下降），angle 为升降角度（弧度）
    /// </summary>
    public class PipeRoundBeamForm : System.Windows.Forms.Form
    {
        public double offSet = 300;

        /// <summary>
        /// Default is 60° in radians, about 1.047, the same as the angle box's starting value.
        /// </summary>
        public double angle = 60.0 * Math.PI / 180.0;

        /// <param name="centerPoints">升降起点、终点（在水管中心线上）</param>
        public PipeRoundBeamForm(IList<XYZ> centerPoints)
        {
            Text = "水管升降";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(240, 130);
            Label offSetLabel = new Label { Text = "升降高度(mm)", Location = new Point(12, 15), AutoSize = true };
            // Allows −10000 to 10000 mm; it starts from the offSet default, so negative entries
            // mean a drop.
            NumericUpDown offSetBox = new NumericUpDown { Minimum = -10000, Maximum = 10000, Value = (decimal)offSet, Location = new Point(120, 12), Width = 100 };
            Label angleLabel = new Label { Text = "角度(°)", Location = new Point(12, 50), AutoSize = true };
            // Whole degrees from 1 to 90, since DecimalPlaces is left at 0.
            NumericUpDown angleBox = new NumericUpDown { Minimum = 1, Maximum = 90, Value = 60, Location = new Point(120, 47), Width = 100 };
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(30, 92) };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(130, 92) };
            ok.Click += (sender, e) =>
            {
                offSet = (double)offSetBox.Value;
                // Degrees to radians; for example, 45 becomes 45 × π / 180 ≈ 0.785.
                angle = (double)angleBox.Value * Math.PI / 180.0;
            };
            Controls.AddRange(new Control[] { offSetLabel, offSetBox, angleLabel, angleBox, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
