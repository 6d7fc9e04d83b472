/*
 * Shows the door and window detailed statement dialog and, on OK, either draws the configured
 * table into a new drafting view of the active Revit document or exports it to Excel. The form
 * supplies the table data, the output choice and a ready export kit. Drawing needs three steps in
 * order: a created drafting view, then a picked upper-left point, then a transaction around the
 * drawing.
 */
using System;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

using TableTools.Forms;
using TableTools.Kits;
using System.Windows.Forms;
using SolneRio.DataManager;
using TableTools.DataDefine;

namespace TableTools.Designer
{
    internal class DoorWindowDetailedStatementDesigner
    {
        private ExternalCommandData m_Revit;

        public DoorWindowDetailedStatementDesigner(ExternalCommandData cmdData)
        {
            this.m_Revit = cmdData;
        }

        /// <summary>
        /// Closing the dialog with anything other than OK falls through to Succeeded, so a
        /// dismissed dialog is not reported as a cancel.
        /// </summary>
        public Result Execute(ref string message)
        {
            using (DoorWindowDetailedStatementForm form = new DoorWindowDetailedStatementForm(this.m_Revit))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (form.IsDrawingToRevit)
                    {
                        // 布置门窗表
                        return this.Drawing(ref message, form.TheTableInfos);
                    }
                    else
                    {
                        // 出表到 Excel
                        return this.Export(ref message, form.TheTableInfos, form.ExportKit);
                    }
                }
            }

            return Result.Succeeded;
        }

        private Result Drawing(ref string message, TableInfos tableInfos)
        {
            // 创建空视图
            ViewControler viewControler = new ViewControler(this.m_Revit, ViewControler.TableViewType.TVT_DOORWINDOWDETAILEDSTATEMENT);
            // If the drafting view cannot be created, nothing else runs and no point is requested.
            if (!viewControler.CreateDraftingView())
            {
                return Result.Failed;
            }

            // 图素放置定位
            XYZ pickPoint = null;
            try
            {
                // Revit throws when the user aborts point picking, for example with Esc, and every
                // exception here is treated as the user cancelling.
                pickPoint = this.m_Revit.Application.ActiveUIDocument.Selection.PickPoint("点选表格放置的左上角点");
            }
            catch (System.Exception)
            {
                return Result.Cancelled;
            }

            // 生成表
            TableDrawingToRevitKit drawingKit = new TableDrawingToRevitKit(this.m_Revit, tableInfos, pickPoint);
            // 添加事务
            Transaction t = new Transaction(this.m_Revit.Application.ActiveUIDocument.Document);
            t.Start("Drawing table");
            try
            {
                // Any exception from drawing rolls back the whole transaction, so no partial table
                // elements stay in the document.
                drawingKit.Drawing();
                t.Commit();
            }
            catch
            {
                if (t != null)
                    t.RollBack();

                return Result.Failed;
            }

            return Result.Succeeded;
        }

        private Result Export(ref string message, TableInfos tableInfos, TableExportKit exportKit)
        {
            // 添加事务
            Transaction t = new Transaction(this.m_Revit.Application.ActiveUIDocument.Document);
            t.Start("Export table");
            try
            {
                // The Excel export also runs inside a Revit transaction, and any thrown error
                // rolls it back and reports Failed.
                exportKit.ExportToExcel();
                t.Commit();
            }
            catch
            {
                if (t != null)
                    t.RollBack();

                return Result.Failed;
            }

            return Result.Succeeded;
        }
    }
}
