/*
 * Builds a fixed dialog with a drop-down of the 导线根数标记 tag families and a wire-count text box
 * preset to 3. The caller reads txtWireNum and DbTag after OK. The count is plain text that this
 * dialog does not check, so parsing it is left to the caller.
 */
using System.Windows.Forms;
using Autodesk.Revit.UI;
using SolneRio.DataManager;
using ComboBox = System.Windows.Forms.ComboBox;
using TextBox = System.Windows.Forms.TextBox;

namespace CalriFen.Dimension
{
    /// <summary>
    /// 导线根数标注：the count tag style and the number of wires to write on the picked wires.
    /// </summary>
    public class DlgWireAmountDimensions : Form
    {
        public ComboBox cbxTag;
        public TextBox txtWireNum;

        public DlgWireAmountDimensions(UIApplication uiApp)
        {
            Text = "导线根数标注";
            Width = 280;
            Height = 170;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.Add(new Label { Text = "标记样式", Left = 10, Top = 13, Width = 60 });
            cbxTag = new ComboBox { Left = 80, Top = 10, Width = 170, DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (DbFamily family in TagFamilyLibrary.GetTagFamilies(uiApp, new[] { "导线根数标记" }))
            {
                cbxTag.Items.Add(family);
            }
            // This guard avoids the exception that SelectedIndex = 0 would raise on an empty list.
            if (cbxTag.Items.Count > 0)
            {
                cbxTag.SelectedIndex = 0;
            }
            Controls.Add(new Label { Text = "导线根数", Left = 10, Top = 43, Width = 60 });
            txtWireNum = new TextBox { Left = 80, Top = 40, Width = 170, Text = "3" };
            Button ok = new Button { Text = "确定", Left = 80, Top = 80, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "取消", Left = 170, Top = 80, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { cbxTag, txtWireNum, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// DbTag is null when no family was found, because SelectedItem is then null and the
        /// as-cast passes null through.
        /// </summary>
        public DbFamily DbTag
        {
            get { return cbxTag.SelectedItem as DbFamily; }
        }
    }
}
