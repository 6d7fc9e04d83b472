using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace CalriFen.Dimension
{
    /// <summary>
    /// 引线标注：the equipment tagging window with the choice to draw a leader to the tag.
    /// </summary>
    public class DlgLeadEquipmentDim : DlgEquipmentDim
    {
        public CheckBox chkLeadDim;

        public DlgLeadEquipmentDim(UIApplication uiApp, List<string> tagTypes, string title)
            : base(uiApp, tagTypes, title)
        {
            Height = 140;
            chkLeadDim = new CheckBox { Text = "引线标注", Left = 75, Top = 40, Checked = true };
            Controls.Add(chkLeadDim);
        }
    }
}
