/*
 * Runs a Revit external command that shows the FrmDTerminalMark form and then calls
 * HYTagOperate.MarkTerminalTag with the form's isHaveFlow value, each call inside its own manual
 * transaction. A do-while loop driven by the last DialogResult shows the form while that value is
 * OK and repeats the tagging step while it is Yes. Exceptions leave the loop, and a finally block
 * settles any transaction still open.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;
using System.Windows.Forms;
using WelviVio;
using WelviVio.DataModel;
using System.Security.Cryptography;

namespace WelviVio.HVAC
{
    [Transaction(TransactionMode.Manual)]
    public class CreatDuctTerminalTag : IExternalCommand
    {
        /// <summary>
        /// Returns Succeeded on normal exit and on OperationCanceledException; any other exception
        /// gives Failed, with the exception text in message.
        /// </summary>
        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            Transaction tran = null;
            DialogResult userResult;
            try
            {
                if (commandData == null)
                {
                    throw new ArgumentNullException();
                }

                UIApplication uiApp = commandData.Application;
                UIDocument uiDoc = uiApp.ActiveUIDocument;
                Document doc = uiDoc.Document;
                Autodesk.Revit.DB.View uView = uiDoc.ActiveView;
                Selection choices = uiDoc.Selection;

                FrmDTerminalMark frm = new FrmDTerminalMark();
                // Starting at OK makes the first pass show the form.
                userResult = DialogResult.OK;

                do
                {
                    if (userResult == DialogResult.OK)
                    {
                        userResult = frm.ShowDialog();
                    }
                    if (userResult == DialogResult.Yes)
                    {
                        // Each Yes pass opens a new transaction, and earlier passes have already
                        // committed theirs, so the finally block only ever inspects the latest
                        // one.
                        tran = new Transaction(doc);
                        tran.Start("风口标注");

                        HYTagOperate tagOperate = new HYTagOperate(commandData);
                        tagOperate.MarkTerminalTag(frm.isHaveFlow);
                        // Holding the result at Yes makes later passes skip the form and tag again
                        // straight away; once Yes is reached, the loop can end only through an
                        // exception.
                        userResult = DialogResult.Yes;

                        doc.Regenerate();
                        tran.Commit();
                    }

                } while (userResult != DialogResult.Cancel);

                frm.Close();
                return Result.Succeeded;

            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
            finally
            {
                if (tran != null)
                {
                    // Started means an exception escaped between Start and Commit, and that pass's
                    // changes are still committed; Error rolls them back.
                    TransactionStatus staus = new TransactionStatus();
                    staus = tran.GetStatus();
                    if (staus == TransactionStatus.Started)
                        tran.Commit();
                    else if (staus == TransactionStatus.Error)
                        tran.RollBack();
                }
            }
        }
    }
}
