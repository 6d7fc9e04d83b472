/*
 * A modal dialog with a location-line list, a check box and OK/Cancel buttons. After ShowDialog
 * returns OK, the caller reads the two properties, which report the controls' state at that
 * moment.
 */
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace CydaRio.WallModule.EditOutWall
{
    /// <summary>
    /// 外墙偏移对话框: the line that the outer walls' location is to follow (the walls keep their
    /// place on the drawn line), and whether only picked walls change.
    /// </summary>
    public class OutWallOffsetForm : Form
    {
        private ComboBox comboRefLine = new ComboBox();
        private CheckBox checkSelectOutWall = new CheckBox();

        public OutWallOffsetForm()
        {
            Text = "外墙偏移";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(260, 110);
            Label label = new Label();
            label.Text = "定位线";
            label.SetBounds(10, 13, 60, 20);
            // DropDownList lets the user only choose a listed item, so SelectedIndex stays a valid
            // index once it is set below.
            comboRefLine.DropDownStyle = ComboBoxStyle.DropDownList;
            comboRefLine.SetBounds(70, 10, 180, 22);
            // The items are in the order of the WallLocationLine values, from WallCenterline (0)
            // to CoreInterior (5), which the cast in TheWallRefLineType relies on.
            comboRefLine.Items.AddRange(new object[] { "墙中心线", "核心层中心线", "面层面: 外部", "面层面: 内部", "核心面: 外部", "核心面: 内部" });
            // Starts on index 2, the exterior finish face.
            comboRefLine.SelectedIndex = (int)WallLocationLine.FinishFaceExterior;
            checkSelectOutWall.Text = "选择外墙";
            checkSelectOutWall.SetBounds(10, 42, 240, 22);
            Button buttonOK = new Button();
            buttonOK.Text = "确定";
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.SetBounds(90, 74, 75, 28);
            Button buttonCancel = new Button();
            buttonCancel.Text = "取消";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.SetBounds(175, 74, 75, 28);
            Controls.AddRange(new Control[] { label, comboRefLine, checkSelectOutWall, buttonOK, buttonCancel });
            // Enter presses OK and Esc presses Cancel, each closing the dialog with its button's
            // DialogResult.
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// The location line chosen (its index is the parameter's value).
        /// </summary>
        public WallLocationLine TheWallRefLineType
        {
            // For example, picking "核心面: 外部" (index 4) gives WallLocationLine.CoreExterior.
            get { return (WallLocationLine)comboRefLine.SelectedIndex; }
        }

        public bool SelectOutWall
        {
            get { return checkSelectOutWall.Checked; }
        }
    }
}
