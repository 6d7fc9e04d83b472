using System;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.DataModel;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 风管标注: opens FrmMarkDuctTag (which keeps its settings), then tags the ducts the user picks
    /// with the window's mode, style, content and distances.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdMarkDuctTag : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            FrmMarkDuctTag frm = new FrmMarkDuctTag();
            return frm.ShowDialog() == DialogResult.Yes ? Mark(commandData, frm, ref message) : Result.Cancelled;
        }

        /// <summary>
        /// What the window's 标注 starts: one tagging pass a transaction, until the user presses Esc.
        /// </summary>
        public Result Mark(ExternalCommandData commandData, FrmMarkDuctTag frm, ref string message)
        {
            Document doc = commandData.Application.ActiveUIDocument.Document;
            HYTagOperate tagOperate = new HYTagOperate(commandData);
            Transaction tran = null;
            try
            {
                while (true)
                {
                    tran = new Transaction(doc, "风管标注");
                    tran.Start();
                    tagOperate.MarkDuct(frm.markContentList, frm.markStyle, frm.markMode == "Auto", frm.tagDis, frm.autoDistance);
                    tran.Commit();
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                tran.RollBack();
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                tran.RollBack();
                message = ex.Message;
                return Result.Failed;
            }
        }
    }
}
