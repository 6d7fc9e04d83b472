/*
 * Runs a repeatable Revit command that connects one duct to a pair of air terminals through
 * HYDuctConnect.DuctConnectAirTerminalCross. Each round opens its own transaction and asks for a
 * duct, then two terminals. It checks both terminals' vertical position against the duct's first
 * connector, then either connects or explains why it cannot. Rounds repeat until the user cancels
 * a pick, which ends the command as a success.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit;
using WelviVio.Revit;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 连接风管和风口，风口为上下双向送风风口
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class HYDuctConnectAirrTerminalCross : IExternalCommand
    {
        #region IExternalCommand 成员

        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            // Holds the current round's transaction so the finally block can close whichever one
            // was open when the loop was left.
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

                HYDuctConnect dcr = new HYDuctConnect();

                String transactionName = "风管连接风口";

                while (true)
                {
                    sel.Elements.Clear();

                    // A fresh transaction per round, committed at the round's end, so each
                    // finished connection is kept even if a later round fails.
                    ts = new Transaction(theDoc, transactionName);
                    ts.Start();

                    // Picks come in fixed order: duct, first terminal, second terminal; cancelling
                    // any of them throws OperationCanceledException, the only normal way out of
                    // the loop.
                    reference = sel.PickObject(ObjectType.Element, ductSelectionFilter, "选择一个风管");
                    theDuct = theDoc.GetElement(reference) as Duct;

                    reference = sel.PickObject(ObjectType.Element, ductTerminalSelectionFilter, "选择一个风口");
                    FamilyInstance theDuctTerminal1 = theDoc.GetElement(reference) as FamilyInstance;

                    reference = sel.PickObject(ObjectType.Element, ductTerminalSelectionFilter, "选择另一个风口");
                    FamilyInstance theDuctTerminal2 = theDoc.GetElement(reference) as FamilyInstance;

                    //连接前判断风管的位置和风口的位置,不允许立管情况下的连接
                    ConnectHelper connectHelper = new ConnectHelper();
                    // The duct's first connector is the reference point for both position checks.
                    Connector ductMainConnector = connectHelper.GetDuctConnector(theDuct)[0];
                    bool canConnect = true;
                    int relativePosition1 = 0;
                    int relativePosition2 = 0;
                    Connector ductTerminalConnector1 = connectHelper.GetHYElementConnector(theDuctTerminal1);
                    relativePosition1 = ConnectHelper.CheckPositionBetweenElement(ductTerminalConnector1, ductMainConnector);

                    Connector ductTerminalConnector2 = connectHelper.GetHYElementConnector(theDuctTerminal2);
                    relativePosition2 = ConnectHelper.CheckPositionBetweenElement(ductTerminalConnector2, ductMainConnector);
                    // Either terminal reporting 1 or 2 blocks the connection; any other value,
                    // including 0, lets it through.
                    if (relativePosition1 == 1 || relativePosition1 == 2 ||
                            relativePosition2 == 1 || relativePosition2 == 2)
                    {
                        canConnect = false;
                    }

                    if (canConnect)
                    {
                        // A false result only shows a message, which points the user at whether
                        // the line between the two terminals is perpendicular to the duct; the
                        // round is still committed.
                        if (!dcr.DuctConnectAirTerminalCross(theDuct, theDuctTerminal1, theDuctTerminal2))
                        {
                            MessageBox.Show("连接失败，请检查两风口之间的连线是否与风管垂直", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    else
                    {
                        // The message depends on the first terminal's result alone; if the first
                        // gives 0 and the second gives 2, the general wrong-position message is
                        // shown.
                        if (relativePosition1 == 1)
                        {
                            MessageBox.Show("不能完成连接，可能原因是，风口应该处于风管的下方", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                        }
                        else if (relativePosition1 == 2)
                        {
                            MessageBox.Show("不能完成连接，可能原因是，风口应该处于风管的上方", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBox.Show("不能完成连接，可能原因是，风口和风管上下位置不正确", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }

                    // Manual regeneration mode leaves regeneration to the command, so it is done
                    // before each commit.
                    theDoc.Regenerate();
                    ts.Commit();
                }
            }
            //用户取消选择不算异常
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // The finally block still commits the transaction opened for the cancelled round.
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            catch (System.Exception ex)
            {
                // Any other error ends the whole command as Failed with its message; rounds
                // already committed stay in the model.
                message = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }
            finally
            {
                // Commits a transaction still started when the loop was left, rolls back one in
                // error state, and leaves a committed one alone.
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
