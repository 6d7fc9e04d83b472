using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using Autodesk.Revit.DB;
using HYTools;
using Autodesk.Revit.UI;

namespace SolsaTo
{
    internal class ShowDlgApp : IExternalApplication
    {
        internal static ShowDlgApp ThisApp;
        public DlgOpeningDetect mDod;
        public DlgCheckOpening mDco;
        public DlgCreateOpening mDlgCreate;
        public BraleZa.DlgModelView mDmv;
        public static WindowHandle _hWndRevit;

        #region DllImport

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        #endregion

        //外部应用程序关闭事件
        public Result OnShutdown(UIControlledApplication application)
        {
            // Idling is unhooked only inside this branch, so it stays attached when the detect
            // dialog was never opened or is already disposed.
            if (mDod != null && !mDod.IsDisposed)
            {
                mDod.Dispose();
                mDod = null;
                mDco = null;
                mDlgCreate = null;
                application.Idling -= IdlingHandler;
            }

            return Result.Succeeded;
        }

        //外部应用程序启动事件
        public Result OnStartup(UIControlledApplication application)
        {
            mDco = null;
            mDlgCreate = null;
            mDod = null;
            // The static reference gives commands a way to reach the one application instance the
            // host created.
            ThisApp = this;
            return Result.Succeeded;
        }

        /// <summary>
        ///     打开开洞与检测窗口
        /// </summary>
        /// <param name="ol"></param>
        /// <param name="app"></param>
        /// <param name="server"></param>
        /// <param name="isLinkModel"></param>
        /// <param name="fileName"></param>
        public void ShowDlgOpeningDetect(List<WelviVio.Revit.MEP.Opening.DbOpeningBase> ol, UIApplication app, bool server,
            bool isLinkModel, string fileName)
        {
            // Only one dialog is tracked as open, and only through mDod; the check and create
            // dialogs test mDod as well, so any of the three can be opened again while mDco or
            // mDlgCreate is still showing.
            if (mDod == null || mDod.IsDisposed)
            {
                // The host's main window handle is looked up once and cached in a static field, so
                // every later dialog is parented to the same window.
                if (_hWndRevit == null)
                {
                    Process rvtProcess = Process.GetCurrentProcess();
                    IntPtr pWnd = rvtProcess.MainWindowHandle;
                    _hWndRevit = new WindowHandle(pWnd);
                }

                // The detect dialog becomes the active one, and mDco and mDlgCreate are cleared
                // just below, so IdlingHandler reads requests only from this dialog.
                mDod = DlgOpeningDetect.GetInstance(ol, app, server, isLinkModel, fileName);

                //Here, we're making win a child window of Revit
                mDod.Show(_hWndRevit);

                //SendMessage:向指定的窗体发送消息，其中第二个参数（即第二个为7的参数）
                //对应于需要发送的消息代码，你可以在MSDN上查到的消息的代码表，比如窗体激活的消息代码是6，窗体重绘的消息代码是7等。

                int WM_ACTIVATE = 0x0007;
                // The message is sent with both parameters zero to the host's main window, right
                // after the dialog is shown as its child.
                SendMessage(_hWndRevit.Handle, WM_ACTIVATE, IntPtr.Zero, IntPtr.Zero);

                //When trying to call Revit API directly in the parent window's event handler,
                //Revit would throw the “Access Violation;" exception. Basically, this error
                //means that your code (in Revit’s address space) is trying to illegally access
                //non-Revit program running in another memory space.

                //We attach the event handler here. By doing so, the modeless window is under
                //the control of Revit so it's safe to call Revit API directly.

                app.Idling += IdlingHandler;

                // Only one dialog feeds IdlingHandler; clearing the other two keeps its mDod then
                // mDco order from reading a stale dialog.
                mDco = null;
                mDlgCreate = null;
            }
        }

        /// <summary>
        ///     关闭开洞与检测窗口
        /// </summary>
        public void CloseDlgOpeningDetect()
        {
            if (mDod != null && !mDod.IsDisposed)
            {
                mDod.Close();
            }
        }

        /// <summary>
        ///     打开检查质量窗口
        /// </summary>
        /// <param name="app"></param>
        /// <param name="server"></param>
        /// <param name="fileName"></param>
        public void ShowDlgCheckOpening(UIApplication app, bool server, string fileName)
        {
            // Gated on mDod, not mDco: the quality-check dialog opens only while the detect dialog
            // is absent or disposed.
            if (mDod == null || mDod.IsDisposed)
            {
                if (_hWndRevit == null)
                {
                    Process rvtProcess = Process.GetCurrentProcess();
                    IntPtr pWnd = rvtProcess.MainWindowHandle;
                    _hWndRevit = new WindowHandle(pWnd);
                }

                // The document is taken from the UI application's active document, so the dialog
                // works on whatever document is active when it opens.
                mDco = DlgCheckOpening.GetInstance(app.ActiveUIDocument.Application.ActiveUIDocument, server, fileName);

                //Here, we're making win a child window of Revit
                mDco.Show(_hWndRevit);

                //SendMessage:向指定的窗体发送消息，其中第二个参数（即第二个为7的参数）
                //对应于需要发送的消息代码，你可以在MSDN上查到的消息的代码表，比如窗体激活的消息代码是6，窗体重绘的消息代码是7等。

                int WM_ACTIVATE = 0x0007;
                SendMessage(_hWndRevit.Handle, WM_ACTIVATE, IntPtr.Zero, IntPtr.Zero);

                //When trying to call Revit API directly in the parent window's event handler,
                //Revit would throw the “Access Violation;" exception. Basically, this error
                //means that your code (in Revit’s address space) is trying to illegally access
                //non-Revit program running in another memory space.

                //We attach the event handler here. By doing so, the modeless window is under
                //the control of Revit so it's safe to call Revit API directly.

                app.Idling += IdlingHandler;

                // Clearing mDod lets IdlingHandler fall through to mDco, because it checks mDod
                // first.
                mDod = null;
                mDlgCreate = null;
            }
        }

        /// <summary>
        ///     关闭检查质量窗口
        /// </summary>
        public void CloseDlgCheckOpening()
        {
            if (mDco != null && !mDco.IsDisposed)
            {
                mDco.Close();
            }
        }

        /// <summary>
        ///     打开开洞创建窗口
        /// </summary>
        /// <param name="app"></param>
        /// <param name="server"></param>
        /// <param name="fileName"></param>
        public void ShowDlgCreateOpening(UIApplication app, bool server, string fileName)
        {
            // Gated on mDod like the check dialog, so an open detect dialog blocks this one too.
            if (mDod == null || mDod.IsDisposed)
            {
                if (_hWndRevit == null)
                {
                    Process rvtProcess = Process.GetCurrentProcess();
                    IntPtr pWnd = rvtProcess.MainWindowHandle;
                    _hWndRevit = new WindowHandle(pWnd);
                }

                mDlgCreate = DlgCreateOpening.GetInstance(app.ActiveUIDocument.Application.ActiveUIDocument, server,
                    fileName);

                //Here, we're making win a child window of Revit
                mDlgCreate.Show(_hWndRevit);

                //SendMessage:向指定的窗体发送消息，其中第二个参数（即第二个为7的参数）
                //对应于需要发送的消息代码，你可以在MSDN上查到的消息的代码表，比如窗体激活的消息代码是6，窗体重绘的消息代码是7等。

                int WM_ACTIVATE = 0x0007;
                SendMessage(_hWndRevit.Handle, WM_ACTIVATE, IntPtr.Zero, IntPtr.Zero);

                //When trying to call Revit API directly in the parent window's event handler,
                //Revit would throw the “Access Violation;" exception. Basically, this error
                //means that your code (in Revit’s address space) is trying to illegally access
                //non-Revit program running in another memory space.

                //We attach the event handler here. By doing so, the modeless window is under
                //the control of Revit so it's safe to call Revit API directly.

                app.Idling += IdlingHandler;

                // IdlingHandler never reads mDlgCreate, so requests raised by this dialog are not
                // carried out here.
                mDod = null;
                mDco = null;
            }
        }

        /// <summary>
        ///     关闭开洞创建窗口
        /// </summary>
        public void CloseDlgCreateOpening()
        {
            if (mDlgCreate != null && !mDlgCreate.IsDisposed)
            {
                mDlgCreate.Close();
            }
        }

        /// <summary>
        ///     打开模型浏览器
        /// </summary>
        /// <param name="app"></param>
        public void ShowDlgModelView(UIApplication app)
        {
            if (mDmv == null || mDmv.IsDisposed)
            {
                if (_hWndRevit == null)
                {
                    Process rvtProcess = Process.GetCurrentProcess();
                    IntPtr pWnd = rvtProcess.MainWindowHandle;
                    _hWndRevit = new WindowHandle(pWnd);
                }

                mDmv = BraleZa.DlgModelView.GetInstance(app);
                mDmv.Show(_hWndRevit);
                app.Idling += IdlingHandler;
            }
        }

        /// <summary>
        ///     注册系统空闲事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void IdlingHandler(object sender, Autodesk.Revit.UI.Events.IdlingEventArgs args)
        {
            // This runs on every host idle tick while attached; each pass takes at most one
            // pending request and then resets it to None.
            UIApplication uiapp = sender as UIApplication;
            RequestId Act = RequestId.None;
            var OpiningList = new BindingList<WelviVio.Revit.MEP.Opening.DbOpeningBase>();
            Request request;
            //Handle this event only when the parent window (DlgOpeningDetect) calls for external event.
            if (mDod != null)
            {
                request = mDod.Request;
                // Take both reads and clears the request, so each request made by a dialog runs
                // once even though Idling fires repeatedly.
                Act = request.Take();
                OpiningList = mDod.OpiningList;
            }
            else if (mDco != null)
            {
                request = mDco.Request;
                Act = request.Take();
                OpiningList = mDco.OpiningList;
            }

            if (Act == RequestId.ClearTag)
            {
                RequestHandler.ClearTag(uiapp);
                // Only ClearTag detaches the handler; the other requests leave it attached for
                // later requests.
                uiapp.Idling -= IdlingHandler;
            }
            else if (Act == RequestId.AddTag)
            {
                RequestHandler.AddTag(uiapp, OpiningList);
            }
            else if (Act == RequestId.ChangeOpeningStyle)
            {
                // These three branches read mDod directly, so they assume the request came from
                // the detect dialog.
                RequestHandler.ChangeTag(uiapp, mDod.OpeningToChange);
            }
            else if (Act == RequestId.NewTag)
            {
                mDod.NewTag.AddOpeningTag(uiapp.ActiveUIDocument.Document,
                    WelviVio.Revit.MEP.Opening.TagStyle.PositionAndSize);
            }
            else if (Act == RequestId.DelTag)
            {
                mDod.DelOpening.RemoveOpeningTag(uiapp.ActiveUIDocument.Document);
            }

            // The model browser's requests are its own: taken whatever the opening dialogs hold.
            if (mDmv != null && mDmv.Request.Take() == RequestId.SetVisible)
            {
                RequestHandler.SetVisible(uiapp, mDmv.es, mDmv.vis);
            }
        }
    }
}
