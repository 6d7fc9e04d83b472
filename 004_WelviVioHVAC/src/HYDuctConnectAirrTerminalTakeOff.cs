/*
 * Runs a repeatable Revit command that connects one picked duct to one picked air terminal through
 * HYDuctConnect.DuctConnectAirTerminalTakeOff. Each round opens its own transaction and asks for
 * the duct, then the terminal. It checks the terminal's vertical position against the duct's first
 * connector, connects or explains the refusal, then regenerates and commits. Rounds repeat until
 * the user cancels a pick.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit;
using WelviVio.Revit;



namespace WelviVio.HVAC
{
    /// <summary>
    /// 连接风管与风口，风口为下送风风口
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class HYDuctConnectAirrTerminalTakeOff : IExternalCommand
    {
        #region IExternalCommand 成员

        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            // Refers to the current round's transaction so the finally block can close whichever
            // one was open when the loop was left.
            Transaction ts = null;
            try
            {
                if (null == commandData)
                {
                    throw new ArgumentNullException("commandData", "is null");
                }

                UIApplication uiApp = commandData.Application;
                UIDocument uiDoc = uiApp.ActiveUIDocument;
                Document theDoc = uiDoc.Document;
                Selection sel = uiDoc.Selection;
                Reference reference = null;
                Duct theDuct = null;
                ISelectionFilter ductSelectionFilter = new DuctSelectionFilter();
                ISelectionFilter ductTerminalSelectionFilter = new DuctTerminalSelectionFilter();

                HYDuctConnect dcM = new HYDuctConnect();

                String transactionName = "风管连接风口";

                while (true)
                {
                    // Clears any leftover selection so each round begins with the two prompts.
                    sel.Elements.Clear();

                    // One transaction per round; each finished round is committed at its end, so a
                    // later failure does not undo it.
                    ts = new Transaction(theDoc, transactionName);
                    ts.Start();

                    // Duct first, then terminal; cancelling either pick throws
                    // OperationCanceledException and ends the loop.
                    reference = sel.PickObject(ObjectType.Element, ductSelectionFilter, "选择一个风管");
                    theDuct = theDoc.GetElement(reference) as Duct;

                    reference = sel.PickObject(ObjectType.Element, ductTerminalSelectionFilter, "选择一个风口");
                    FamilyInstance theDuctTerminal = theDoc.GetElement(reference) as FamilyInstance;

                    //连接前判断风管的位置和风口的位置,不允许立管情况下的连接
                    ConnectHelper cH = new ConnectHelper();
                    // The duct's first connector is the reference point for the position check.
                    Connector ductMainConnector = cH.GetDuctConnector(theDuct)[0];

                    bool canConnect = true;
                    int relativePosition = 0;
                    Connector ductTerminalConnector = cH.GetHYElementConnector(theDuctTerminal);
                    relativePosition = ConnectHelper.CheckPositionBetweenElement(ductTerminalConnector, ductMainConnector);
                    // Only results 1 and 2 refuse the connection; 0 or any other value goes on to
                    // the connect call.
                    if (relativePosition == 1 || relativePosition == 2)
                    {
                        canConnect = false;
                    }

                    if (canConnect)
                    {
                        // A false result is reported, but the round is still committed and the
                        // loop carries on.
                        if (!dcM.DuctConnectAirTerminalTakeOff(theDuct, theDuctTerminal))
                        {
                            MessageBox.Show("连接失败", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    else
                    {
                        if (relativePosition == 1)
                        {
                            MessageBox.Show("不能完成连接，可能原因是，风口应该处于风管的下方", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else if (relativePosition == 2)
                        {
                            MessageBox.Show("不能完成连接，可能原因是，风口应该处于风管的上方", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBox.Show("不能完成连接，可能原因是，风口和风管上下位置不正确", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    // Manual regeneration mode leaves regeneration to the command, so the model is
                    // regenerated before the commit.
                    theDoc.Regenerate();
                    ts.Commit();
                }
            }
            //用户取消选择不算异常
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // The transaction opened for the cancelled round is committed by the finally block
                // below.
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            catch (System.Exception ex)
            {
                // An error anywhere in a round ends the command as Failed; rounds already
                // committed stay in the model.
                message = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }
            finally
            {
                // Commits a transaction left started, rolls back one in error state, and does
                // nothing when the round was already committed.
                TransactionStatus theTS = TransactionStatus.Uninitialized;
                theTS = ts.GetStatus();
                if (theTS == TransactionStatus.Started)
                {
                    ts.Commit();
                }
                else if (theTS == TransactionStatus.Error)
                {
                    ts.RollBack();
                }
            }

            #endregion
        }
    }
}
