/*
 * Builds a fixed dialog with the 空间标记 tag families in a drop-down, a tag text box preset to <默认>,
 * and two radio buttons that choose the picking mode. The caller reads the public controls after
 * the dialog returns OK from 标注. AcceptButton and CancelButton map Enter to 标注 and Esc to 退出.
 */
using System.Windows.Forms;
using Autodesk.Revit.UI;
using SolneRio.DataManager;
using ComboBox = System.Windows.Forms.ComboBox;
using TextBox = System.Windows.Forms.TextBox;

namespace CalriFen.Dimension
{
    /// <summary>
    /// 空间标记：the tag style and text, and whether spaces are picked one by one or together.
    /// </summary>
    public class DlgSpaceTagInsert : Form
    {
        public ComboBox cbxSymbol;
        public TextBox tbxTag;
        public RadioButton rbSingle;
        public RadioButton rbSelection;

        public DlgSpaceTagInsert(UIApplication uiApp)
        {
            Text = "空间标记";
            Width = 280;
            Height = 200;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.Add(new Label { Text = "标记样式", Left = 10, Top = 13, Width = 60 });
            cbxSymbol = new ComboBox { Left = 80, Top = 10, Width = 170, DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (DbFamily family in TagFamilyLibrary.GetTagFamilies(uiApp, new[] { "空间标记" }))
            {
                cbxSymbol.Items.Add(family);
            }
            // Setting SelectedIndex to 0 on an empty list would throw, so when no family is found
            // the combo stays empty and SelectedItem is null.
            if (cbxSymbol.Items.Count > 0)
            {
                cbxSymbol.SelectedIndex = 0;
            }
            Controls.Add(new Label { Text = "标记文字", Left = 10, Top = 43, Width = 60 });
            tbxTag = new TextBox { Left = 80, Top = 40, Width = 170, Text = "<默认>" };
            // Both radio buttons sit directly on the form, so they form one exclusive group, and
            // 逐个选择 is the default.
            rbSingle = new RadioButton { Text = "逐个选择", Left = 80, Top = 70, Checked = true };
            rbSelection = new RadioButton { Text = "框选", Left = 180, Top = 70, Width = 70 };
            Button ok = new Button { Text = "标注", Left = 80, Top = 105, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "退出", Left = 170, Top = 105, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { cbxSymbol, tbxTag, rbSingle, rbSelection, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
