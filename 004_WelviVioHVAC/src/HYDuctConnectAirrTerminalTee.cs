/*
 * Runs a repeatable Revit command that connects one picked duct to one picked air terminal through
 * HYDuctConnect.DuctConnectAirTerminalTee. Each round opens its own transaction and asks for the
 * duct, then the terminal. It checks the terminal's vertical position against the duct's first
 * connector, connects or shows why it cannot, then regenerates and commits. The loop ends only
 * when the user cancels a pick.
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
    /// 连接风管和风口,风口为中送风
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class HYDuctConnectAirrTerminalTee : IExternalCommand
    {
        #region IExternalCommand 成员

        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            // Tracks the transaction of the round in progress; the finally block closes it
            // according to its status.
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

                HYDuctConnect dc = new HYDuctConnect();

                String transactionName = "风管连接风口";

                while (true)
                {
                    // Empties the selection before the prompts of each round.
                    sel.Elements.Clear();

                    // Each round has its own transaction, so every completed connection is
                    // committed before the next prompts appear.
                    ts = new Transaction(theDoc, transactionName);
                    ts.Start();

                    // The duct is picked before the terminal; cancelling either raises
                    // OperationCanceledException, which ends the command as a success.
                    reference = sel.PickObject(ObjectType.Element, ductSelectionFilter, "选择一个风管");
                    theDuct = theDoc.GetElement(reference) as Duct;

                    reference = sel.PickObject(ObjectType.Element, ductTerminalSelectionFilter, "选择一个风口");
                    FamilyInstance theDuctTerminal = theDoc.GetElement(reference) as FamilyInstance;

                    //连接前判断风管的位置和风口的位置,不允许立管情况下的连接
                    ConnectHelper cH = new ConnectHelper();
                    // The vertical check compares the terminal with the duct's first connector.
                    Connector ductMainConnector = cH.GetDuctConnector(theDuct)[0];
                    bool canConnect = true;
                    int relativePosition = 0;
                    Connector ductTerminalConnector = cH.GetHYElementConnector(theDuctTerminal);
                    relativePosition = ConnectHelper.CheckPositionBetweenElement(ductTerminalConnector, ductMainConnector);
                    // A result of 1 or 2 blocks the connection; every other value lets the connect
                    // call run.
                    if (relativePosition == 1 || relativePosition == 2)
                    {
                        canConnect = false;
                    }

                    if (canConnect)
                    {
                        // When the connection fails the user is told, yet the round is still
                        // committed and the next round starts.
                        if (!dc.DuctConnectAirTerminalTee(theDuct, theDuctTerminal))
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

                    // Regeneration is the command's job under manual regeneration mode, so it runs
                    // before the commit.
                    theDoc.Regenerate();
                    ts.Commit();
                }
            }
            //用户取消选择不算异常
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // After a cancel the finally block commits the transaction that was opened for
                // that round.
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            catch (System.Exception ex)
            {
                // Any other error returns Failed with its message; earlier rounds remain
                // committed.
                message = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }
            finally
            {
                // A transaction still started is committed, one in error state is rolled back, and
                // a committed one is left as it is.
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
