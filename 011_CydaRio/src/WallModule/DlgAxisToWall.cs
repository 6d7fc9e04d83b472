/*
 * The constructor gathers every wall type and level in the document and lays out five labelled
 * rows 30 px apart. It preselects the first wall type and the current view's level. GetWallData
 * copies the controls' current values into the caller's WallData, so each call sees any edits made
 * meanwhile. The protected constructor lets a derived window use its own title and place more
 * controls from m_Bottom down.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace CydaRio.WallModule
{
    /// <summary>
    /// 轴网生墙对话框 (modeless): the outer walls' type, level and offset (mm) and the inner walls'
    /// type and level, read by the command at every pick round.
    /// </summary>
    public class DlgAxisToWall : Form
    {
        private ComboBox comboOutType = new ComboBox();
        private ComboBox comboOutLevel = new ComboBox();
        private TextBox textOutOffset = new TextBox();
        private ComboBox comboInType = new ComboBox();
        private ComboBox comboInLevel = new ComboBox();
        /// <summary>
        /// This is the y coordinate just below the last row, where a derived window can continue
        /// its layout.
        /// </summary>
        protected int m_Bottom;

        public DlgAxisToWall(Autodesk.Revit.UI.ExternalCommandData cmdData) : this(cmdData, "轴网生墙")
        {
        }

        protected DlgAxisToWall(Autodesk.Revit.UI.ExternalCommandData cmdData, string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            Document doc = cmdData.Application.ActiveUIDocument.Document;
            WallType[] wallTypes = new FilteredElementCollector(doc).OfClass(typeof(WallType)).Cast<WallType>().ToArray();
            Level[] levels = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().ToArray();
            Level viewLevel = global::Assist.AssistFunc.GetCurrentViewLevel(doc);
            // With five rows starting at 10 and 30 px apart, top ends at 160, which becomes the
            // client height.
            int top = 10;
            foreach (var row in new[] {
                new { Label = "外墙类型", Box = (Control)comboOutType }, new { Label = "外墙标高", Box = (Control)comboOutLevel },
                new { Label = "外墙偏移(mm)", Box = (Control)textOutOffset }, new { Label = "内墙类型", Box = (Control)comboInType },
                new { Label = "内墙标高", Box = (Control)comboInLevel } })
            {
                Label label = new Label();
                label.Text = row.Label;
                label.SetBounds(10, top + 3, 90, 20);
                row.Box.SetBounds(100, top, 150, 22);
                Controls.AddRange(new Control[] { label, row.Box });
                top += 30;
            }
            foreach (ComboBox combo in new[] { comboOutType, comboInType })
            {
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
                combo.DisplayMember = "Name";
                combo.Items.AddRange(wallTypes);
                // With no wall types in the document, the index is -1 and the box stays empty, so
                // the chosen type reads as null.
                combo.SelectedIndex = wallTypes.Length > 0 ? 0 : -1;
            }
            foreach (ComboBox combo in new[] { comboOutLevel, comboInLevel })
            {
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
                combo.DisplayMember = "Name";
                combo.Items.AddRange(levels);
                // FindIndex returns -1 when the view has no level or no level matches, which
                // leaves no level selected.
                combo.SelectedIndex = Array.FindIndex(levels, level => viewLevel != null && level.Id == viewLevel.Id);
            }
            textOutOffset.Text = "0";
            m_Bottom = top;
            ClientSize = new System.Drawing.Size(260, top);
        }

        /// <summary>
        /// 外墙生成参数: the chosen types and levels (no level chosen: null) and the offset in feet.
        /// </summary>
        public void GetWallData(ref WallData data)
        {
            data.OutType = comboOutType.SelectedItem as WallType;
            data.IdOutLevel = (comboOutLevel.SelectedItem as Level)?.Id;
            double offset = 0;
            // A failed parse leaves offset at 0, so empty or non-numeric text means no offset;
            // parsing follows the current culture.
            double.TryParse(textOutOffset.Text, out offset);
            // The offset is entered in mm and stored in feet: 300 becomes about 0.984 ft.
            data.OutOffset = global::Assist.AssistFunc.mmToFeet(offset);
            data.InType = comboInType.SelectedItem as WallType;
            data.IdInLevel = (comboInLevel.SelectedItem as Level)?.Id;
        }
    }
}
