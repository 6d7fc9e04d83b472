using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 风管标注: opens FrmMarkDuctTag, which does its work and keeps its settings itself.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdMarkDuctTag : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            FrmMarkDuctTag frm = new FrmMarkDuctTag();
            return frm.ShowDialog() == DialogResult.Yes ? Result.Succeeded : Result.Cancelled;
        }
    }
}
