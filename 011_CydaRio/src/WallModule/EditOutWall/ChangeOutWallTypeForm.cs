/*
 * Lets the user choose one of the active document's wall types and set a flag, in a fixed modal
 * dialog whose OK and Cancel buttons close it through their DialogResult. The caller reads
 * SelectWallType and SelectOutWall once it closes, and Enter and Esc act as the two buttons.
 */
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace CydaRio.WallModule.EditOutWall
{
    /// <summary>
    /// 更改外墙类型对话框: the wall type the outer walls get, and whether only picked walls change.
    /// </summary>
    public class ChangeOutWallTypeForm : Form
    {
        private ComboBox comboWallType = new ComboBox();
        private CheckBox checkSelectOutWall = new CheckBox();

        public ChangeOutWallTypeForm(Autodesk.Revit.UI.ExternalCommandData cmdData)
        {
            Text = "更改外墙类型";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(260, 110);
            Label label = new Label();
            label.Text = "墙类型";
            label.SetBounds(10, 13, 60, 20);
            comboWallType.DropDownStyle = ComboBoxStyle.DropDownList;
            // DisplayMember makes each WallType item show its Name rather than its ToString text.
            comboWallType.DisplayMember = "Name";
            comboWallType.SetBounds(70, 10, 180, 22);
            // Every WallType the collector finds is listed in collector order, and the first one
            // becomes the default below.
            comboWallType.Items.AddRange(new FilteredElementCollector(cmdData.Application.ActiveUIDocument.Document)
                .OfClass(typeof(WallType)).Cast<WallType>().ToArray());
            // With no wall types in the document nothing is selected, so SelectWallType returns
            // null.
            comboWallType.SelectedIndex = comboWallType.Items.Count > 0 ? 0 : -1;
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
            Controls.AddRange(new Control[] { label, comboWallType, checkSelectOutWall, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        public WallType SelectWallType
        {
            // The as cast yields null when no item is selected.
            get { return comboWallType.SelectedItem as WallType; }
        }

        /// <summary>
        /// True: only the outer walls among the walls picked are changed.
        /// </summary>
        public bool SelectOutWall
        {
            get { return checkSelectOutWall.Checked; }
        }
    }
}
