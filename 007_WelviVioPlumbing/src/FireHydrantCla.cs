/*
 * Lets the user rectangle-select fire-system mechanical equipment in Revit and passes the picked
 * elements to a calculation dialog. The command opens a transaction, repeats the selection until
 * at least one element passes FireSelectionFilter, shows FrmCalFireHydant modally, then commits.
 * Cancelling or any exception leaves the transaction uncommitted, and the finally block rolls it
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using Autodesk.Revit.UI.Selection;
using WelviVio.Plumbing;
using WelviVio.Revit.Plumbing;

namespace WelviVio.Plumbing
{
    /// <summary>
    /// Manual transaction mode means the command must start and commit its own transaction.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class FireHydrantCla : IExternalCommand
    {
        #region IExternalCommand 成员

        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            // Declared outside the try so the finally block can roll it back when anything throws
            // before commit.
            Transaction tran = null;
            try
            {
                // 获得UI文件
                UIApplication uiApp = commandData.Application;
                // 获得应用程序
                Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
                // 获得Document
                Document doc = uiApp.ActiveUIDocument.Document;
                //获取UIDocument
                UIDocument uiDoc = uiApp.ActiveUIDocument;

                Autodesk.Revit.DB.View activeView = doc.ActiveView;
                Selection sel = uiDoc.Selection;
                tran = new Transaction(doc, "消火栓计算");
                tran.Start();


                IList<Element> collec = new List<Element>();
                ISelectionFilter selFilter = new FireSelectionFilter();
                // Repeats until the pick returns at least one element; pressing Escape throws
                // OperationCanceledException, which ends the loop through the cancel handler.
                while (true)
                {
                    collec = sel.PickElementsByRectangle(selFilter, "请框选要计算的消火栓");


                    if (collec.Count > 0)
                    {
                        //计算各个构件的信息
                        Form frm = new FrmCalFireHydant(collec, doc);
                        // The dialog is modal, so the commit below runs only after it closes.
                        frm.ShowDialog();
                        break;

                    }
                    MessageBox.Show("请框选要计算的消火栓！", "星河提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                tran.Commit();
                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // Cancelling counts as success, but the transaction is still rolled back in
                // finally.
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "星河提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return Result.Failed;
            }
            finally
            {
                // After a successful commit the status is Committed, so only cancelled or failed
                // runs are rolled back.
                if (tran != null && tran.GetStatus() != TransactionStatus.Committed)
                {
                    tran.RollBack();
                }
            }
        }

        #endregion
    }

    public class FireSelectionFilter : Autodesk.Revit.UI.Selection.ISelectionFilter
    {
        #region ISelectionFilter 成员

        public bool AllowElement(Element elem)
        {
            if (elem.Category == null)
            {
                return false;
            }
            BuiltInCategory elemCategoryId = (BuiltInCategory)elem.Category.Id.IntegerValue;
            Parameter systemParam = elem.get_Parameter(BuiltInParameter.RBS_SYSTEM_CLASSIFICATION_PARAM);
            // AsString is null-checked first because an unset parameter would otherwise make
            // Contains throw.
            if (elemCategoryId == BuiltInCategory.OST_MechanicalEquipment && systemParam != null && systemParam.AsString() != null && systemParam.AsString().Contains("消防系统"))
            {
                return true;
            }

            return false;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            // Faces, edges and other sub-element references are never pickable, only whole
            // elements.
            return false;
        }

        #endregion
    }
}
