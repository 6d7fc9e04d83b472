/*
 * Joins a duct to an air terminal with an elbow, repeating until the user cancels a pick. Each
 * round picks one duct and one terminal, takes the duct's first connector and the terminal's
 * connector, and asks a helper to classify where they sit relative to each other. Codes 1 and 2
 * stop the connection with a message saying which side the terminal should be on; any other code
 * goes on to the elbow call. Each round runs in its own transaction, which is committed after
 * regeneration whether or not the connection was made.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;
using WelviVio.Revit;

namespace WelviVio.HVAC
{
    #region 实现功能:风管连接风口-斜接
    /// <summary>
    /// 实现功能:风管连接风口-斜接
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class HYDuctConnectAirrTerminalElbow : IExternalCommand
    {
        /// <summary>
        /// 实现功能:风管连接风口-斜接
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
                Reference reference = null;
                Duct duct = null;
                ISelectionFilter ductFilter = new DuctSelectionFilter();
                ISelectionFilter ductTerminalFilter = new DuctTerminalSelectionFilter();

                HYDuctConnect hy1 = new HYDuctConnect();

                string transactionName = "风管连接风口";
                while (true)
                {
                    ((ElementSet)sel.Elements).Clear();
                    // Started before the picks, so a cancelled pick leaves it Started for the
                    // finally block to commit.
                    trans = new Transaction(doc, transactionName);
                    trans.Start();
                    reference = sel.PickObject(ObjectType.Element, ductFilter, "选择一个风管");
                    duct = doc.GetElement(reference) as Duct;
                    reference = sel.PickObject(ObjectType.Element, ductTerminalFilter, "选择一个风口");
                    FamilyInstance ductterminal = doc.GetElement(reference) as FamilyInstance;

                    WelviVio.Revit.ConnectHelper helper = new WelviVio.Revit.ConnectHelper();

                    // Only the first connector the helper returns for the duct is used in the
                    // position check.
                    Connector ductConnector = helper.GetDuctConnector(duct)[0];
                    bool isUpDown = true;
                    int CheckUD = 0;
                    Connector terminalConnector = helper.GetHYElementConnector(ductterminal);
                    // According to the messages below, code 1 means the terminal should lie below
                    // the duct and code 2 means it should lie above. Every other value is taken as
                    // a usable position.
                    CheckUD = WelviVio.Revit.ConnectHelper.CheckPositionBetweenElement(terminalConnector, ductConnector);
                    if (1 == CheckUD || 2 == CheckUD)
                    {
                        isUpDown = false;
                    }

                    if (isUpDown)
                    {
                        // A false result means no elbow was made; the user is asked to check the
                        // positions and the loop moves to the next round.
                        if (!hy1.DuctConnectAirTerminalElbow(duct, ductterminal, 0)) 
                        {
                            MessageBox.Show("请检查风管和风口位置", "连接失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (1 == CheckUD)
                    {
                        MessageBox.Show("不能完成连接，可能原因是，风口应该处于风管的下方", "云帆提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else if (2 == CheckUD)
                    {
                        MessageBox.Show("不能完成连接，可能原因是，风口应该处于风管的上方", "云帆提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show("不能完成连接，可能原因是，风口和风管上下位置不正确", "云帆提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                   
                    // Regeneration and commit happen every round, also after a refused or failed
                    // connection.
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
                // Runs on any exit. It commits a Started transaction, such as one left open by a
                // cancelled pick, and rolls back one in Error.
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
