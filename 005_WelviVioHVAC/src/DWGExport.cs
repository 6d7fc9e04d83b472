/*
 * Runs a Revit external command that exports the active document's current view. Where
 * ACSUtility.IsInatallACS90 reports true, the exported file goes to ACSUtility.StartACS; otherwise
 * it opens DWGExportForm for the user. A cancellation counts as success, and any other exception
 * becomes a failed result carrying its message.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 导出DWG文件
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class DWGExport : IExternalCommand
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
                UIApplication uiApp = commandData.Application;
                UIDocument uiDoc = uiApp.ActiveUIDocument;
                Document doc = uiDoc.Document;

                // The form is built before the branch, so both paths use the same instance, even
                // when the dialog is never shown.
                DWGExportForm form = new DWGExportForm(doc);

                string errMsg = string.Empty;

                if (ACSUtility.IsInatallACS90(out errMsg))
                {
                    string filePath = form.ExportCurrentView(null);

                    // The || short-circuits: an empty path skips StartACS, so errMsg then still
                    // holds whatever IsInatallACS90 wrote into it.
                    if (string.IsNullOrEmpty(filePath) || !ACSUtility.StartACS(filePath, out errMsg, null))
                    {
                        MessageBox.Show("自动启动ACS异常, 错误信息为 ：" + errMsg, "软件提示");
                    }
                    else
                    {
                        MessageBox.Show("导出成功！\n请转到新打开的ACS软件窗口查看结果。", "软件提示");
                    }
                }
                else
                {
                    form.ShowDialog();
                }
                return Result.Succeeded;//操作成功
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // A cancel returns Succeeded and leaves message untouched.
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
