using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 定义喷淋管径: opens FrmDefinePipes, which does its work and keeps its settings itself.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdDefinePipes : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            FrmDefinePipes frm = new FrmDefinePipes();
            return frm.ShowDialog() == DialogResult.Yes ? Result.Succeeded : Result.Cancelled;
        }
    }
}
