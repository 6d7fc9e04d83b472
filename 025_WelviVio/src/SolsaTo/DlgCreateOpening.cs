using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace SolsaTo
{
    /// <summary>
    /// 开洞: stays beside the program while the create command has the user pick opening tags, and
    /// says where the openings' data is kept.
    /// </summary>
    public class DlgCreateOpening : Form
    {
        public static DlgCreateOpening GetInstance(UIDocument uidoc, bool server, string fileName)
        {
            return new DlgCreateOpening(server, fileName);
        }

        private DlgCreateOpening(bool server, string fileName)
        {
            Text = "开洞";
            Width = 360;
            Height = 110;
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Text = "选择需要开洞的开洞标记，按 Esc 结束。\n数据: " + (server ? "协同数据库" : fileName)
            });
        }
    }
}
