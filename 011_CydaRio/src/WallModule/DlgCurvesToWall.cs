using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace CydaRio.WallModule
{
    /// <summary>
    /// 线生墙对话框 (modeless): as the axis dialog, with the line styles whose lines the pick takes.
    /// "选择" ends the running pick with Esc (SendESC) so that the command picks a line whose style
    /// is then checked (PickBotton).
    /// </summary>
    public class DlgCurvesToWall : DlgAxisToWall
    {
        private CheckedListBox listStyles = new CheckedListBox();
        private bool m_PickBotton;

        [DllImport("user32.dll", EntryPoint = "keybd_event")]
        public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        public DlgCurvesToWall(Autodesk.Revit.UI.ExternalCommandData cmdData) : base(cmdData, "线生墙")
        {
            listStyles.CheckOnClick = true;
            listStyles.SetBounds(10, m_Bottom, 240, 100);
            Category lines = cmdData.Application.ActiveUIDocument.Document.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
            foreach (Category style in lines.SubCategories)
            {
                listStyles.Items.Add(style.Name);
            }
            Button buttonSelect = new Button();
            buttonSelect.Text = "选择";
            buttonSelect.SetBounds(10, m_Bottom + 110, 75, 28);
            buttonSelect.Click += (sender, e) =>
            {
                m_PickBotton = true;
                SendESC = true;
                keybd_event(0x1B, 0, 0, 0);
                keybd_event(0x1B, 0, 2, 0);
            };
            Controls.AddRange(new Control[] { listStyles, buttonSelect });
            ClientSize = new System.Drawing.Size(260, m_Bottom + 148);
        }

        /// <summary>
        /// True when the running pick was ended by this dialog rather than by the user.
        /// </summary>
        public bool SendESC { get; set; }

        /// <summary>
        /// True once "选择" was pressed: the next pick samples a line's style.
        /// </summary>
        public bool PickBotton
        {
            get { return m_PickBotton; }
        }

        /// <summary>
        /// The checked line styles' names (none checked: every line is taken).
        /// </summary>
        public List<string> LayerStyleName()
        {
            return listStyles.CheckedItems.Cast<string>().ToList();
        }

        /// <summary>
        /// Checks the style (adding it to the list when it is not there).
        /// </summary>
        public void SetLayerStyle(string lineStyleName)
        {
            int index = listStyles.Items.IndexOf(lineStyleName);
            if (index < 0)
            {
                index = listStyles.Items.Add(lineStyleName);
            }
            listStyles.SetItemChecked(index, true);
        }
    }
}
