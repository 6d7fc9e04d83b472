/*
 * Runs a Revit external command that only opens DWGExportSetForm as a modal dialog, without
 * reading the active document. A cancellation exception still returns Succeeded. Any other
 * exception, including the one thrown for a null commandData, copies its message out and returns
 * Failed.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 自定义到处CAD设置项
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class DWGExportSet : IExternalCommand
    {
        /// <summary>
        /// 主控程序
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            try
            {
                if (commandData == null)
                {
                    throw new ArgumentNullException();//如果commandData为空,抛出一个异常
                }
                DWGExportSetForm form = new DWGExportSetForm();
                // ShowDialog blocks until the form closes, and its result is ignored, so closing
                // the form any way reports success.
                form.ShowDialog();
                return Result.Succeeded;//操作成功
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;//操作失败
            }
        }
    }
}
