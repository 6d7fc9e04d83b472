using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.LorlaRen
{
    /// <summary>
    /// 保温层厚度计算: shows the window that works out the insulation each exterior wall type needs
    /// and sets it on the types.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdSetInsulationLayer : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            FrmSetInsulationLayer form = new FrmSetInsulationLayer(commandData.Application.ActiveUIDocument);
            form.ShowDialog();
            return Result.Succeeded;
        }
    }
}
