/*
 * Defines five Revit external commands, and each one runs a single drawing or legend operation
 * inside a transaction that it opens on the active document. Each Execute starts a named
 * transaction, builds a SystemDiagramManager or LegendManager from the command data, and calls one
 * of its methods. It then commits and returns Succeeded. On any exception it copies the message
 * into msg for Revit to show, rolls back the transaction if it is still open, and returns Failed.
 * The elevation command also stores the main window handle of the Revit process in a static field
 * before it does its work.
 */
using System;

using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.Attributes;

using SolneRio;
using SystemDiagram;
using SystemDiagram.Utils;
using Assist;
using HYTools;

namespace SystemDiagram
{
    /// <summary>
    /// 创建系统图
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdSystemDiagram : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Declared outside the try so the catch block can reach it and roll back; it stays
            // null if the failure happens before the transaction is created.
            Transaction trans = null;
            try
            {
                // Throwing here sends control to the catch, where trans is still null, so no
                // rollback is tried.
                if (cmdData == null)
                {
                    throw new ArgumentNullException("commandData");
                }
                Document doc = cmdData.Application.ActiveUIDocument.Document;

                //创建事务
                trans = new Transaction(doc);
                // With TransactionMode.Manual, Revit opens no transaction for the command, so the
                // manager calls below can change the model only because this one is started first.
                trans.Start("system diagram");

                //创建系统图
                SystemDiagramManager SDManager = new SystemDiagramManager(cmdData);
                // Everything the manager changes belongs to this one transaction, so a failure
                // part way through undoes all of it.
                SDManager.DrawingSystemDiagram();

                trans.Commit();
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // Revit shows msg to the user when the command returns Failed.
                msg = ex.Message;

                //撤销事务
                if (trans!=null && trans.HasStarted() && !trans.HasEnded())
                {
                    trans.RollBack();
                }

                return Result.Failed;
            }
        } 
    } //end CmdSystemDiagram


    /// <summary>
    /// 当某一个管道系统选中时，选择对应的施工图系统图
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdLegendMapping : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            Transaction trans = null;
            try
            {
                if (cmdData == null)
                {
                    throw new ArgumentNullException("ShowLenged");
                }
                Document doc = cmdData.Application.ActiveUIDocument.Document;

                //创建事务
                trans = new Transaction(doc);
                trans.Start("show lenged");

                //查看对应图集
                LegendManager legendManager = new LegendManager(cmdData);
                // Works through the same open transaction, so any element changes from the mapping
                // are committed or rolled back with it.
                legendManager.MappingWidthFamily2ndLegend();

                trans.Commit();
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                msg = ex.Message;

                //撤销事务
                if (trans != null && trans.HasStarted() && !trans.HasEnded())
                {
                    trans.RollBack();
                }

                return Result.Failed;
            }
        }
    } //end CmdLegendMapping


    /// <summary>
    /// 管理图例
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdLegendManage : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            Transaction trans = null;
            try
            {
                if (cmdData == null)
                {
                    throw new ArgumentNullException("legend manage");
                }
                Document doc = cmdData.Application.ActiveUIDocument.Document;

                //创建事务
                trans = new Transaction(doc);
                trans.Start("legend manage");

                //启动图例管理
                LegendManager legendManager = new LegendManager(cmdData);
                // Runs inside the "legend manage" transaction, so legend edits made here are
                // undone if it throws.
                legendManager.LegendManage();

                trans.Commit();
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                msg = ex.Message;

                //撤销事务
                if (trans != null && trans.HasStarted() && !trans.HasEnded())
                {
                    trans.RollBack();
                }

                return Result.Failed;
            }
        }
    } //end CmdLegendManage


    /// <summary>
    /// 标记管径标注
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdLabelPipeDiameter : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            Transaction trans = null;
            try
            {
                if (cmdData == null)
                {
                    throw new ArgumentNullException("commandData");
                }
                Document doc = cmdData.Application.ActiveUIDocument.Document;

                //创建事务
                trans = new Transaction(doc);
                trans.Start("label pipe diameter");

                //标注管径
                SystemDiagramManager SDManager = new SystemDiagramManager(cmdData);
                // Pipe diameter labels are added under the "label pipe diameter" transaction and
                // are discarded together if an exception occurs.
                SDManager.LabelPipeDiameter();

                trans.Commit();
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                msg = ex.Message;

                //撤销事务
                if (trans != null && trans.HasStarted() && !trans.HasEnded())
                {
                    trans.RollBack();
                }

                return Result.Failed;
            }
        }
    } //end CmdLabelPipeDiameter


    /// <summary>
    /// 标记管道标高
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdLabelPipeElevation : IExternalCommand
    {
        /// <summary>
        /// Static, so the handle is shared by every run of this command for as long as the add-in
        /// stays loaded.
        /// </summary>
        public static WindowHandle _hWndRevit = null; //Revit窗口句柄
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            // Only the first run reads the handle; later runs reuse the cached wrapper. This step
            // sits outside the try, so a failure here is not turned into Result.Failed.
            if (_hWndRevit == null)
            {
                System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                IntPtr hWndRevit = currentProcess.MainWindowHandle;
                _hWndRevit = new WindowHandle(hWndRevit);
            }

            Transaction trans = null;
            try
            {
                if (cmdData == null)
                {
                    throw new ArgumentNullException("commandData");
                }
                Document doc = cmdData.Application.ActiveUIDocument.Document;

                //创建事务
                trans = new Transaction(doc);
                trans.Start("label pipe elevation");

                //标注管道标高
                SystemDiagramManager SDManager = new SystemDiagramManager(cmdData);
                // Same pattern as the diameter command: the elevation labels live or die with this
                // transaction.
                SDManager.LabelPipeElevation();

                trans.Commit();
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                msg = ex.Message;

                //撤销事务
                if (trans != null && trans.HasStarted() && !trans.HasEnded())
                {
                    trans.RollBack();
                }

                return Result.Failed;
            }
        }
    } //end CmdLabelPipeElevation
} // end SystemDiagram
