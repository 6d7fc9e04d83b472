using System;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Assist
{
    /// <summary>
    /// 命令基类: keeps what a command is handed and runs the derived command's HYExcute. The
    /// derived command starts its own transactions.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public abstract class HYCommandManual : IExternalCommand
    {
        protected UIApplication m_uiApp;
        protected UIDocument m_uiDoc;
        protected Document m_doc;
        protected Application m_app;
        protected ExternalCommandData m_cmdData;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            m_uiApp = commandData.Application;
            m_app = m_uiApp.Application;
            m_uiDoc = m_uiApp.ActiveUIDocument;
            m_doc = m_uiDoc.Document;
            try
            {
                return Run(commandData, ref message, elements);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Cancelled;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
        }

        protected virtual Result Run(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return HYExcute(commandData, ref message, elements);
        }

        /// <summary>
        /// The derived command's work; the base's own work is none, and it succeeds.
        /// </summary>
        protected virtual Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// 自动事务命令基类: the derived command runs inside one transaction that the base opens,
    /// committed when it succeeds and rolled back otherwise.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public abstract class HYCommandAuto : HYCommandManual
    {
        protected override Result Run(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // A command of TransactionMode.Automatic already runs inside the host's transaction.
            if (m_doc.IsModifiable)
            {
                return HYExcute(commandData, ref message, elements);
            }
            Transaction tran = new Transaction(m_doc, GetType().Name);
            tran.Start();
            Result result = Result.Failed;
            try
            {
                result = HYExcute(commandData, ref message, elements);
            }
            finally
            {
                if (result == Result.Succeeded)
                {
                    tran.Commit();
                }
                else
                {
                    tran.RollBack();
                }
            }
            return result;
        }
    }
}
