/*
 * Runs the graph paper directory command. It shows a form, then either draws the chosen table into
 * a new Revit drafting view at a picked point or exports it to Excel through the form's export
 * kit. Execute is the entry point, and the form's IsDrawingToRevit flag picks between Drawing and
 * Export. Both wrap their work in one Revit transaction that is rolled back on any exception.
 */
using System;
using System.Windows.Forms;

using Autodesk;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;

using TableTools.Kits;

namespace TableTools.Designer
{
    class GraphPaperDirectoryDesigner
    {
        #region 外部参数
        ExternalCommandData m_Revit = null;
        #endregion

        public GraphPaperDirectoryDesigner(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        /// <summary>
        /// Returns Succeeded when the dialog closes with anything but OK, because nothing in the
        /// document is changed in that case.
        /// </summary>
        public Autodesk.Revit.UI.Result Execute(ref string message)
        {
            Autodesk.Revit.UI.Result ret = Result.Succeeded;
            using (TableTools.Forms.GraphPaperDirectoryForm form
                    = new TableTools.Forms.GraphPaperDirectoryForm(m_Revit))
            {
                DialogResult dr = form.ShowDialog();
                if (dr == System.Windows.Forms.DialogResult.OK)
                {
                    bool isDrawing = form.IsDrawingToRevit;
                    if (isDrawing)
                    {
                        ret = Drawing(ref message, form.TheTableInfos);
                    }
                    else
                    {
                        ret = Export(ref message, form.TheTableInfos, form.ExportKit);
                    }
                }
            }

            return ret;
        }

        Autodesk.Revit.UI.Result Drawing(ref string message, DataDefine.TableInfos tableInfos)
        {
            ViewControler viewCtrl = new ViewControler(m_Revit, ViewControler.TableViewType.TVT_GRAPHPAPERDIRECTORY);
            // If the drafting view cannot be created, Failed is returned before the user is
            // prompted for a point.
            bool isOk = viewCtrl.CreateDraftingView();
            if (!isOk)
            {
                return Result.Failed;
            }
            XYZ ptStart = null;
            try
            {
                // PickPoint throws when the user cancels, for example with Esc, so any exception
                // here is reported as Cancelled rather than Failed.
                ptStart = m_Revit.Application.ActiveUIDocument.Selection.PickPoint("点选表格放置的左上角点");
            }
            catch (Exception)
            {
                return Result.Cancelled;
            }
           
            TableDrawingToRevitKit tableDraw = new TableDrawingToRevitKit(m_Revit, tableInfos, ptStart);
            // Drawing changes the document, so it must run inside an open transaction; on any
            // exception the transaction is rolled back so no partial table remains.
            Transaction ts = new Transaction(m_Revit.Application.ActiveUIDocument.Document);
            ts.Start("Drawing table");
            try
            {
                tableDraw.Drawing();
                ts.Commit();
            }
            catch
            {
                if (null != ts)
                {
                    ts.RollBack();
                }

                return Result.Failed;
            }

            return Result.Succeeded;
        }

        Autodesk.Revit.UI.Result Export(ref string message, DataDefine.TableInfos tableInfos, TableExportKit exportKit)
        {
            // Export is also wrapped in a transaction, and any exception from ExportToExcel rolls
            // it back and yields Failed.
            Transaction ts = new Transaction(m_Revit.Application.ActiveUIDocument.Document);
            ts.Start("Export table");
            try
            {
                exportKit.ExportToExcel();
                ts.Commit();
            }
            catch
            {
                if (null != ts)
                {
                    ts.RollBack();
                }
                return Result.Failed;
            }

            return Result.Succeeded;
        }
    }
}
