using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using SolneRio.DataManager;
using ComboBox = System.Windows.Forms.ComboBox;

namespace CalriFen.Dimension
{
    /// <summary>
    /// 设备标注：the modeless window of the equipment tagging commands, where the tag style (a tag
    /// family of the tag types given) is chosen while the user picks.
    /// </summary>
    public class DlgEquipmentDim : Form
    {
        public ComboBox cbxFamily;

        public DlgEquipmentDim(UIApplication uiApp, List<string> tagTypes, string title)
        {
            Text = title;
            Width = 260;
            Height = 110;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            Controls.Add(new Label { Text = "标记样式", Left = 10, Top = 13, Width = 60 });
            cbxFamily = new ComboBox { Left = 75, Top = 10, Width = 160, DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (DbFamily family in TagFamilyLibrary.GetTagFamilies(uiApp, tagTypes))
            {
                cbxFamily.Items.Add(family);
            }
            if (cbxFamily.Items.Count > 0)
            {
                cbxFamily.SelectedIndex = 0;
            }
            Controls.Add(cbxFamily);
        }

        public DbFamily SelectDbFamily
        {
            get { return cbxFamily.SelectedItem as DbFamily; }
        }
    }
}
