/*
 * Shows a wall type's layers for editing their thicknesses and asks for a new type name. The grid
 * has one row per WallThicknessInfos, in list order. OK checks the name and every row, then writes
 * the parsed thicknesses back into that same list, and the caller afterwards reads
 * NewWallTypeName.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace CydaRio.WallModule
{
    /// <summary>
    /// 编辑墙厚对话框: the new type's name (not one of the existing types') and each layer's
    /// thickness in millimetres, written back into the layer list it is given.
    /// </summary>
    public class EditWallThicknessForm : Form
    {
        private TextBox textName = new TextBox();
        private DataGridView gridLayers = new DataGridView();
        /// <summary>
        /// This holds the caller's list reference, so the widths written in OK are seen by the
        /// caller.
        /// </summary>
        private List<WallThicknessInfos> m_Infos;
        private List<string> m_AllWallNames;

        public EditWallThicknessForm(WallKind kind, string wallTypeName, List<WallThicknessInfos> infos, List<string> allWallNames)
        {
            m_Infos = infos;
            m_AllWallNames = allWallNames;
            Text = "编辑墙厚";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(300, 260);
            Label label = new Label();
            label.Text = "新类型名";
            label.SetBounds(10, 13, 70, 20);
            textName.SetBounds(80, 10, 210, 22);
            // The suggested name is the old one with " 2" appended, e.g. "Wall A 2".
            textName.Text = wallTypeName + " 2";
            gridLayers.SetBounds(10, 40, 280, 170);
            // Since rows cannot be added or deleted, row i stays matched to m_Infos[i], which OK
            // relies on when it writes widths back.
            gridLayers.AllowUserToAddRows = false;
            gridLayers.AllowUserToDeleteRows = false;
            gridLayers.Columns.Add("Name", "功能");
            gridLayers.Columns.Add("Width", "厚度(mm)");
            gridLayers.Columns[0].ReadOnly = true;
            foreach (WallThicknessInfos info in infos)
            {
                gridLayers.Rows.Add(info.m_Name, info.m_Width);
            }
            Button buttonOK = new Button();
            buttonOK.Text = "确定";
            buttonOK.SetBounds(130, 222, 75, 28);
            // This button has no DialogResult of its own. Only OK() sets one, so a failed check
            // leaves the dialog open.
            buttonOK.Click += (sender, e) => OK();
            Button buttonCancel = new Button();
            buttonCancel.Text = "取消";
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.SetBounds(215, 222, 75, 28);
            Controls.AddRange(new Control[] { label, textName, gridLayers, buttonOK, buttonCancel });
            CancelButton = buttonCancel;
        }

        public string NewWallTypeName
        {
            get { return textName.Text; }
        }

        /// <summary>
        /// A new name and positive thicknesses close the window with OK, after the thicknesses are
        /// written into the layer list; otherwise it stays open with a message.
        /// </summary>
        public void OK()
        {
            // Emptiness is tested on the trimmed text, while the existence check uses the text as
            // typed.
            if (textName.Text.Trim() == "" || m_AllWallNames.Contains(textName.Text))
            {
                MessageBox.Show("新类型名为空或已存在");
                return;
            }
            List<double> widths = new List<double>();
            foreach (DataGridViewRow row in gridLayers.Rows)
            {
                double width;
                // An empty cell converts to an empty string and fails to parse. Text such as
                // "12.5" passes, while "0" or "-3" is rejected.
                if (!double.TryParse(System.Convert.ToString(row.Cells[1].Value), out width) || width <= 0)
                {
                    MessageBox.Show("厚度须为正数");
                    return;
                }
                widths.Add(width);
            }
            // Widths are written only after every row has passed, so a rejected row leaves the
            // list unchanged.
            for (int i = 0; i < widths.Count; i++)
            {
                m_Infos[i].m_Width = widths[i];
            }
            DialogResult = DialogResult.OK;
        }
    }
}
