using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 绘制辅助线: opens FrmDrawBoostLine, which keeps the boost line settings and gives their sizes in feet.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdDrawBoostLine : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            FrmDrawBoostLine frm = new FrmDrawBoostLine();
            return frm.ShowDialog() == DialogResult.Yes ? Result.Succeeded : Result.Cancelled;
        }
    }
}
