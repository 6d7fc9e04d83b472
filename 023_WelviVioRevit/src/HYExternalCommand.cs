/*
 * Base classes for Revit external commands: they store the command context and turn the subclass's
 * outcome into the value Revit receives. Execute caches the application, document and selection
 * and then calls the abstract HYExecute, so Doc, Sel, UiApp, App and UiDoc are filled only from
 * that point on. HYExternalCommand wraps HYExecute in one transaction that is committed only on
 * Succeeded and rolled back otherwise. HYNoTranExternalCommand opens no transaction and leaves
 * that to the subclass. In both, an exception becomes Failed with its message, and a user cancel
 * becomes Cancelled.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;

namespace WelviVio.Revit
{
    /// <summary>
    /// 扩展
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public abstract class HYExternalCommand : IExternalCommand
    {
        /// <summary>
        /// Copies of the arguments Revit passed to Execute, exposed to subclasses.
        /// </summary>
        public ExternalCommandData commandData;
        public ElementSet elements;
        private UIApplication uiApp; // 用于获得revit应用程序
        private Application app; // 用于获得Revit应用程序服务
        private UIDocument uiDoc; //用于获得当前活动文档
        private Document doc; // 用于获得当前文档
        private Selection sel; // 用于进行选择

        // 返回信息
        public string message = "";
        // 事务名称
        private string TranName = "MyTransaction";
        /// <summary>
        /// 用于存放Command命令中的Revit文档
        /// </summary>
        public Document Doc
        {
            get
            {
                return this.doc;
            }
        }

        /// <summary>
        /// 进行选择
        /// </summary>
        public Selection Sel
        {
            get
            {
                return this.sel;
            }
        }

        /// <summary>
        /// 从上层获得Revit应用程序对象
        /// </summary>
        public UIApplication UiApp
        {
            get { return this.uiApp; }
        }

        /// <summary>
        ///  从上层获得Revit应用程序服务对象
        /// </summary>
        public Application App
        {
            get { return this.app; }
        }

        /// <summary>
        /// 从上层获得当前活动文档
        /// </summary>
        public UIDocument UiDoc
        {
            get { return this.uiDoc; }
        }

        /// <summary>
        /// 开始执行
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // 初始化参数
            this.commandData = commandData;
            this.elements = elements;
            // These assignments run before the try. A failure here, such as ActiveUIDocument being
            // null when no document is open, propagates to Revit instead of becoming Failed.
            this.uiApp = commandData.Application;
            this.app = this.UiApp.Application;
            this.uiDoc = this.UiApp.ActiveUIDocument;
            this.doc = this.UiDoc.Document;
            this.sel = this.uiDoc.Selection;

            Result result = Result.Failed;

            // 开始事务
            Autodesk.Revit.DB.Transaction tran = new Transaction(this.Doc, TranName);
            // Manual transaction mode on the class lets the command start its own transaction. It
            // is opened before HYExecute so the subclass can change the model directly.
            tran.Start();

            try
            {
                // TranName is passed by reference so the subclass can rename the undo entry. If
                // the subclass leaves it null or empty, the name given at construction stays.
                result = this.HYExecute(ref TranName);
                if (!string.IsNullOrEmpty(TranName))
                {
                    tran.SetName(TranName);
                }
                // Subclasses report through this.message, and it is copied into Revit's ref
                // parameter, which Revit shows when the command fails.
                message = this.message;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException opEx)
            {
                // Returns Cancelled, but the finally block runs first with result still Failed, so
                // the transaction is rolled back.
                return Result.Cancelled;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                result = Result.Failed;
            }
            finally
            {
                //提交事务
                if (result == Result.Succeeded)
                {
                    // Only Succeeded commits. Failed or Cancelled from HYExecute rolls back
                    // everything it changed.
                    tran.Commit();
                }
                else
                {
                    tran.RollBack();
                }
                // Runs after the commit or rollback on every path. It has no body and is not
                // virtual, so a subclass can only hide it.
                TailProcess();
            }
            return result;
        }

        public void TailProcess()
        {
        }

        /// <summary>
        /// 抽象方法
        /// </summary>
        /// <param name="TranName">事务名称</param>
        /// <returns>返回Result</returns>
        public abstract Result HYExecute(ref string TranName);

    }

    /// <summary>
    /// Revit 通用扩展类(不开启事务)
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public abstract class HYNoTranExternalCommand : IExternalCommand
    {
        public ExternalCommandData commandData;
        public ElementSet elements;
        private UIApplication uiApp; // 用于获得revit应用程序
        private Application app; // 用于获得Revit应用程序服务
        private UIDocument uiDoc; //用于获得当前活动文档
        private Document doc; // 用于获得当前文档
        private Selection sel; // 用于进行选择

        // 返回信息
        public string message = "";

        /// <summary>
        /// 用于存放Command命令中的Revit文档
        /// </summary>
        public Document Doc
        {
            get
            {
                return this.doc;
            }
        }

        /// <summary>
        /// 进行选择
        /// </summary>
        public Selection Sel
        {
            get
            {
                return this.sel;
            }
        }

        /// <summary>
        /// 从上层获得Revit应用程序对象
        /// </summary>
        public UIApplication UiApp
        {
            get { return this.uiApp; }
        }

        /// <summary>
        ///  从上层获得Revit应用程序服务对象
        /// </summary>
        public Application App
        {
            get { return this.app; }
        }

        /// <summary>
        /// 从上层获得当前活动文档
        /// </summary>
        public UIDocument UiDoc
        {
            get { return this.uiDoc; }
        }

        /// <summary>
        /// 开始执行
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // 初始化参数
            this.commandData = commandData;
            this.elements = elements;
            this.uiApp = commandData.Application;
            this.app = this.UiApp.Application;
            this.uiDoc = this.UiApp.ActiveUIDocument;
            this.doc = this.UiDoc.Document;
            this.sel = this.uiDoc.Selection;

            Result result = Result.Failed;

            try
            {
                // No transaction is open here, so HYExecute must start and finish its own before
                // it changes the model.
                result = this.HYExecute();
                message = this.message;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException opEx)
            {
                // Nothing is rolled back here, so any transaction the subclass already committed
                // stays committed.
                return Result.Cancelled;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                result = Result.Failed;
            }
            finally
            {
                TailProcess();
            }
            return result;
        }

        public void TailProcess()
        {
        }

        /// <summary>
        /// 抽象方法
        /// </summary>
        /// <returns>返回Result</returns>
        public abstract Result HYExecute();

    }
}
