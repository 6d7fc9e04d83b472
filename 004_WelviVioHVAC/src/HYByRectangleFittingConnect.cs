/*
 * Lets the user drag a selection rectangle over ducts again and again, and joins the ducts caught
 * each time with a fitting chosen by their count: two, three or four. Each round runs in its own
 * transaction, which is started before the pick and committed after regeneration, so each
 * connection is a separate undo step. The loop ends only when the pick is cancelled. That raises
 * OperationCanceledException and returns Succeeded, and the finally block then commits the
 * transaction the cancelled round left open.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio.Revit;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    #region 实现功能:连接多风管-框选连接
    /// <summary>
    /// 实现功能:连接多风管-框选连接
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class HYByRectangleFittingConnect : IExternalCommand
    {
        /// <summary>
        /// 实现功能:连接多风管-框选连接
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Transaction trans = null;
            try
            {
                if (null == commandData)
                {
                    throw new ArgumentNullException("commandData", "is null");
                }

                UIApplication uiApp = commandData.Application;
                UIDocument uiDoc = uiApp.ActiveUIDocument;
                Document doc = uiDoc.Document;
                Autodesk.Revit.UI.Selection.Selection sel = uiDoc.Selection;

                IList<Element> eles = new List<Element>();
                IList<Duct> ducts = new List<Duct>();
                ISelectionFilter ductFilter = new DuctSelectionFilter();
                HYDuctConnect hy1 = new HYDuctConnect();

                string transactionName = "框选连接";
                // Repeats until the rectangle pick throws on cancel; only an exception leaves this
                // loop.
                while (true)
                {
                    ducts.Clear();
                    ((ElementSet)sel.Elements).Clear();
                    // The transaction is started before the pick, so on cancel the finally block
                    // finds it Started and commits it, though it holds no change from that round.
                    trans = new Transaction(doc, transactionName);
                    trans.Start();
                    eles = sel.PickElementsByRectangle(ductFilter, "请选择风管");
                    foreach (Element ele in eles)
                    {
                        if (null != ele)
                        {
                            ducts.Add(ele as Duct);
                        }
                    }

                    // With two ducts the && chain short-circuits: an elbow is tried first, a
                    // transition only if the elbow returns false, and the LHW fitting only if both
                    // fail. The failure message appears only when all three return false.
                    if (2 == ducts.Count)
                    {
                        if (!hy1.NewElbowFitting(ducts) && !hy1.NewTransitionFitting(ducts) && !hy1.NewLHWFitting(ducts))
                        {
                            MessageBox.Show("连接失败", "云帆提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else if (3 == ducts.Count)
                    {
                        if (!hy1.NewTeeFitting(ducts))
                        {
                            MessageBox.Show("连接失败", "云帆提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else if (4 == ducts.Count)
                    {
                        if (!hy1.NewCrossFitting(ducts))
                        {
                            MessageBox.Show("连接失败", "云帆提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        // Any count other than two, three or four lands here, including zero or
                        // one duct caught by the rectangle.
                        MessageBox.Show("请选择不多于四个风管", "云帆提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    // Regeneration and commit run on every round, also after a failed connection
                    // or a wrong count.
                    doc.Regenerate();
                    trans.Commit();
                }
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
                // Runs on every exit: a Started transaction is committed, one in Error is rolled
                // back, and any other status is left as it is.
                TransactionStatus status = new TransactionStatus();
                status = trans.GetStatus();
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
    #endregion
}
