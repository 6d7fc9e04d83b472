/*
 * Revit external command that joins two picked ducts with a fitting built from a family symbol
 * chosen in a form. When the form's flag is 1, the user places the symbol directly. Otherwise a
 * loop repeatedly takes two duct picks and calls HYDuctConnect.NewLHWFitting, with each pass in
 * its own transaction. The loop ends only by exception: a cancelled pick returns Succeeded, any
 * other error returns Failed with its message.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Mechanical;
using WelviVio.HVAC;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    /// <summary>
    /// Manual mode is required because the command starts and commits its own transactions.
    /// </summary>
    [Transaction(TransactionMode.Manual )]
    [Regeneration(RegenerationOption.Manual )]
    public class HYLHWFittingConnect : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Declared outside the try so the finally block can reach whatever transaction the
            // loop last started.
            Transaction trans = null;
            try
            {
                if (commandData == null)
                {
                    throw new System.ArgumentNullException("commandData", "is null");
                }
                UIApplication uiApp = commandData.Application;
                UIDocument uiDoc = uiApp.ActiveUIDocument;
                Document doc = uiDoc.Document;
                Selection sel = uiDoc.Selection;
                Reference FirRef = null;
                IList<Duct> ducts = new List<Duct>();
                ISelectionFilter filter = new DuctSelectionFilter();
                HYDuctConnect clsHYDuctConnect = new HYDuctConnect();
                ILayForm frmLayType = new ILayForm(doc);
                FamilySymbol familySymbol = frmLayType.LayDuctFittingFormShow(doc, "风管弯头");
                // A null symbol means the form gave no choice, so the command stops before placing
                // anything.
                if (familySymbol == null)
                    return Result.Cancelled;
                string strTransName = "来回弯";
                if (frmLayType.ductFittingFlag == 1)
                {
                    uiDoc.PromptForFamilyInstancePlacement(familySymbol);
                }
                else
                {
                    // There is no break, so the loop ends only when the user cancels a pick or an
                    // exception is thrown.
                    while (true)
                {
                    trans = new Transaction(doc, strTransName);
                    trans.Start();
                    ducts.Clear();
                    // Clearing the selection keeps earlier picks from carrying into this pass.
                    sel.Elements.Clear();
                    FirRef = sel.PickObject(ObjectType.Element, filter, "选择第一个风管");
                    ducts.Add(doc.GetElement(FirRef) as Duct);
                    FirRef = sel.PickObject(ObjectType.Element, filter, "选择第二个风管");
                    ducts.Add(doc.GetElement(FirRef) as Duct);
                    IList<FamilyInstance> fitting = clsHYDuctConnect.NewLHWFitting(ducts, true, familySymbol);
                    // A failed connection is only reported; the transaction is still committed
                    // below.
                    if (fitting == null)
                        MessageBox.Show("连接失败", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        doc.Regenerate();
                    trans.Commit();
                }
                }
                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Succeeded;
            }
            catch (System.Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
            finally
            {
                TransactionStatus status = TransactionStatus.Uninitialized;
                if (trans != null)
                {
                    status = trans.GetStatus();
                    // Cancelling a pick leaves the current transaction Started, so it is committed
                    // here; an Error state is rolled back instead.
                    if (status == TransactionStatus.Started)
                    {
                        trans.Commit();
                    }
                    else if (status == TransactionStatus.Error)
                    {
                        trans.RollBack();
                    }
                }

            }
        }
    }
}
