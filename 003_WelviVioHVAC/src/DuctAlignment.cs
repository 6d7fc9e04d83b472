/*
 * Runs a Revit duct alignment command. A dialog asks for the alignment mode, and the command then
 * passes its command data, message and element set to a separate command for that mode. The
 * centre-line command opens a transaction and has the user pick a base duct and then a duct to
 * align. It passes both ducts to HYDuctAlignment and commits. When the user cancels a pick, it
 * ends quietly. Any other exception goes into the message, and an unfinished transaction is rolled
 * back.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using HYDuctAlignmentClass;
using System.Windows.Forms;
namespace WelviVio.HVAC
{
    /***********************************************************
     *********风管对齐命令::提供选择多Yi种对齐方式的***********
     ***********************************************************/
    [Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class DuctAlignment:IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            //设置对齐方式窗体
            AlignmentForm form = new AlignmentForm();
            // If the dialog is closed without OK, none of the mode commands runs, and the command
            // still returns Succeeded.
            DialogResult dlg=form.ShowDialog();
            // The "Middle" default is only a starting value, because on OK it is replaced by the
            // form's choice. A value that matches none of the five strings runs nothing.
            string strType = "Middle";
            if (dlg == DialogResult.OK)
            {
                strType = form.alignmentType;
                //中线对齐
                if ("Middle" ==  strType)
                {
                    DuctAlignmentCenterLine center = new DuctAlignmentCenterLine();
                    // The result of the nested Execute is discarded. Any message it writes still
                    // reaches Revit through the shared ref parameter.
                    center.Execute(commandData, ref message, elements);
                }
                //边线对齐
                else if ("Edge" == strType)
                {
                    DuctAlignmentEdge edg = new DuctAlignmentEdge();
                    edg.Execute(commandData, ref message, elements);
                }
                //顶部对齐
                else if ("Top" == strType)
                {
                    DuctAlignmentTop top = new DuctAlignmentTop();
                    top.Execute(commandData, ref message, elements);
                }
                //底部对齐
                else if ("Bottom" == strType)
                {
                    DuctAlignmentBottom bottom = new DuctAlignmentBottom();
                    bottom.Execute(commandData, ref message, elements);
                }
                else if ("Reference" == strType)
                {
                    DuctAlignmentWall wall = new DuctAlignmentWall();
                    wall.Execute(commandData, ref message, elements);
                }
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
   /************************************************
 * 风管对齐--中线对齐
 * 说明 ：基于revit的风管,给两个风管中线对齐
 ***************************************************/
    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class DuctAlignmentCenterLine : IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            // The transaction is declared outside the try so that the finally block can inspect it
            // and roll it back.
            Transaction ts = null;
            try
            {
                if (commandData == null)
                {
                    throw new System.ArgumentNullException("commandData");
                }
                //定义基本变量
                UIApplication uiApp = commandData.Application;
                UIDocument uiDoc = uiApp.ActiveUIDocument;
                Document doc = uiDoc.Document;
                Selection selection = uiDoc.Selection;
                Reference refer = null;
                //初始化
                selection.Elements.Clear();


                //开始事务
                string strName = "风管中线对齐";
                ts = new Transaction(doc, strName);
                // The transaction starts before the picks, so cancelling a pick leaves it in the
                // Started state, and the finally block undoes it.
                ts.Start();
                //用来存储选择的风管
                System.Collections.Generic.IList<Duct> allSelDucts = new System.Collections.Generic.List<Duct>();
                //选择过滤--限制选择风管
                DuctSelectionFilter selectionFilter = new DuctSelectionFilter();
                //选择第一根风管
                refer = selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, selectionFilter, "选择基准风管");
                // The cast with as gives null for an element that is not a Duct. List order
                // matters: index 0 is the base duct and index 1 is the duct to align.
                allSelDucts.Add(doc.GetElement(refer) as Duct);
                //选择第二根风管
                refer = selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, selectionFilter, "选择对齐风管");
                allSelDucts.Add(doc.GetElement(refer) as Duct);
                HYDuctAlignment ductAlignment = new HYDuctAlignment();
                // A false result only shows a notice. The transaction is still committed
                // afterwards.
                if (!ductAlignment.DuctAlignmentCentLine(allSelDucts))
                {
                    System.Windows.Forms.MessageBox.Show("操作失败", "恒远提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                }
                ts.Commit();
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // Pressing Esc during a pick raises this exception, which is reported as success
                // rather than failure.
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }
            finally
            {
                // After a successful Commit the status is no longer Started, so this rollback only
                // runs when an exception was thrown mid-transaction.
                if (ts != null && ts.GetStatus() == TransactionStatus.Started)
                {
                    ts.RollBack();
                }
            }

        }
    }
}
