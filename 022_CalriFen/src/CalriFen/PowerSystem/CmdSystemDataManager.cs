/*
 * Revit external command that opens the electric system management dialog for the active document.
 * It fails only when the dialog reports a construction failure. Every other outcome, including
 * cancel, returns Succeeded, so any work happens inside the dialog itself.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CalriFen.PowerSystem
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdSystemDataManager : global::Assist.HYCommandAuto
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            // 获取当前视图、文档等通用对象信息。
            UIDocument uiDoc = cmdData.Application.ActiveUIDocument;
            Document doc = uiDoc.Document;
            View view = uiDoc.Document.ActiveView;

            Autodesk.Revit.UI.Selection.Selection selection = uiDoc.Selection;
            // The using block disposes the dialog on each return path, including the early Failed
            // return.
            using (DlgElectricSysManage f = new DlgElectricSysManage(uiDoc, cmdData))
            {
                // 如果构造失败则退出整个操作
                if ((int)f.Result == -1)
                {
                    return Result.Failed;
                }

                // The result of the modal ShowDialog call is stored back on the form before the
                // Cancel check reads it.
                f.DialogResult = f.ShowDialog();

                // Cancel and every other dialog result both end as Succeeded.
                if (f.DialogResult == System.Windows.Forms.DialogResult.Cancel)
                {
                    return Result.Succeeded;
                }
            }
            return Result.Succeeded;
        }
    }
}
