/*
 * Runs an edge-alignment command on two ducts in Revit. The user picks an edge on a base duct and
 * then on a duct to align. Each duct goes into one list and its picked point into another, in the
 * same order. HYDuctAlignment.DuctAlignmentEdge receives both lists inside a single manual
 * transaction. The finally block rolls back whatever the transaction left open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Exceptions;

using WelviVio.HVAC;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 风管边线对齐
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class DuctAlignmentEdge : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Declared outside the try block so that finally can still reach it and roll back a
            // transaction left open by an exception or a cancelled pick.
            Transaction ts = null;
            try
            {
                #region 获取初始数据
                if (commandData == null)
                {
                    throw new ArgumentNullException("commandData");
                }
                UIApplication uiApp = commandData.Application;
                UIDocument uiDoc = uiApp.ActiveUIDocument;
                Document doc = uiDoc.Document;
                Selection sel = uiDoc.Selection;
                Reference ref0 = null;

                // Empties the current selection set before the interactive picks.
                sel.Elements.Clear();

                string transactionname = "风管边线对齐";
                ts = new Transaction(doc, transactionname);
                ts.Start();
                #endregion

                #region 获取风管对齐对象

                IList<Duct> ListDuct = new List<Duct>();
                IList<XYZ> ListXYZ = new List<XYZ>();
                ISelectionFilter selFilter = new DuctSelectionFilter();

                // Picks are taken while the transaction is already started. Index 0 of both lists
                // is the base duct and its clicked edge point, and index 1 is the duct to align.
                ref0 = sel.PickObject(ObjectType.Edge, selFilter, "选择基准风管");
                ListDuct.Add(doc.GetElement(ref0) as Duct);
                ListXYZ.Add(ref0.GlobalPoint);
                
                ref0 = sel.PickObject(ObjectType.Edge, selFilter, "选择对齐风管");
                ListDuct.Add(doc.GetElement(ref0) as Duct);
                ListXYZ.Add(ref0.GlobalPoint);

                #endregion

                #region 风管对齐执行
                HYDuctAlignment IDA = new HYDuctAlignment();
                // A false result only shows a message box, and the transaction is still committed
                // below.
                bool IsDA = IDA.DuctAlignmentEdge(ListDuct, ListXYZ);
                if (IsDA == false)
                {
                    MessageBox.Show("操作失败", "Contoso提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                #endregion

                ts.Commit();

                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)   //捕捉--取消操作
            {
                // Pressing Esc during either pick ends here and reports success. The started
                // transaction is then rolled back in finally, so the model is unchanged.
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                #region 捕捉--其他异常

                message = ex.Message;
                return Result.Failed;
                #endregion
            }
            finally
            {
                // After Commit the status is no longer Started, so only exception paths trigger
                // the rollback.
                if (ts != null && ts.GetStatus() == TransactionStatus.Started)
                {
                    ts.RollBack();
                }
            }

        }//Execute
    }
}
