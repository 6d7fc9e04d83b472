/*
 * Revit commands that align one duct to a reference. The top and bottom commands share
 * DuctAlignmentHeight.Execute, which differs only by the top flag; the wall command works the same
 * way with a wall as reference. Each command opens a transaction, has the user pick the elements,
 * and calls HYDuctAlignment. It commits even when alignment reports failure, after showing "操作失败".
 * Cancelling a pick returns Succeeded. A finally block rolls back whatever transaction was never
 * committed.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 风管对齐--顶部对齐
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class DuctAlignmentTop : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // true selects top alignment, so the duct tops end level.
            return DuctAlignmentHeight.Execute(commandData, ref message, true);
        }
    }

    /// <summary>
    /// 风管对齐--底部对齐
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class DuctAlignmentBottom : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // false selects bottom alignment.
            return DuctAlignmentHeight.Execute(commandData, ref message, false);
        }
    }

    /// <summary>
    /// 顶部、底部对齐共用：选基准风管和对齐风管，竖向移动对齐风管
    /// </summary>
    internal static class DuctAlignmentHeight
    {
        /// <summary>
        /// Shared body of the top and bottom commands; top picks which face is matched.
        /// </summary>
        public static Result Execute(ExternalCommandData commandData, ref string message, bool top)
        {
            Transaction ts = null;
            try
            {
                UIDocument uiDoc = commandData.Application.ActiveUIDocument;
                Document doc = uiDoc.Document;
                Selection selection = uiDoc.Selection;
                ts = new Transaction(doc, top ? "风管顶部对齐" : "风管底部对齐");
                // The transaction is started before the picks, so a cancelled pick leaves it in
                // Started state for the finally block to roll back.
                ts.Start();
                IList<Duct> allSelDucts = new List<Duct>();
                DuctSelectionFilter selectionFilter = new DuctSelectionFilter();
                // Order matters: the first pick is the base duct that stays put, the second is the
                // one moved. A pick that is not a Duct becomes null, which DuctAlignmentHeight
                // rejects by returning false.
                allSelDucts.Add(doc.GetElement(selection.PickObject(ObjectType.Element, selectionFilter, "选择基准风管")) as Duct);
                allSelDucts.Add(doc.GetElement(selection.PickObject(ObjectType.Element, selectionFilter, "选择对齐风管")) as Duct);
                if (!new HYDuctAlignment().DuctAlignmentHeight(allSelDucts, top))
                {
                    System.Windows.Forms.MessageBox.Show("操作失败", "恒远提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                ts.Commit();
                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // Pressing Esc during a pick lands here; it is reported as success with nothing
                // changed, since finally rolls back.
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
            finally
            {
                // After a commit the status is no longer Started, so this only undoes work left
                // open by an exception or cancel.
                if (ts != null && ts.GetStatus() == TransactionStatus.Started)
                {
                    ts.RollBack();
                }
            }
        }
    }

    /// <summary>
    /// 风管对齐--参照墙对齐：选墙，再选风管，风管边线贴墙面
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class DuctAlignmentWall : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Transaction ts = null;
            try
            {
                UIDocument uiDoc = commandData.Application.ActiveUIDocument;
                Document doc = uiDoc.Document;
                Selection selection = uiDoc.Selection;
                ts = new Transaction(doc, "风管参照对齐");
                ts.Start();
                // This pick has no selection filter, so any element can be chosen; a non-wall
                // becomes null here.
                Wall wall = doc.GetElement(selection.PickObject(ObjectType.Element, "选择参照墙")) as Wall;
                Duct duct = doc.GetElement(selection.PickObject(ObjectType.Element, new DuctSelectionFilter(), "选择对齐风管")) as Duct;
                // Short-circuiting on a null wall shows the failure message without calling
                // DuctAlignmentWall.
                if (wall == null || !new HYDuctAlignment().DuctAlignmentWall(wall, duct))
                {
                    System.Windows.Forms.MessageBox.Show("操作失败", "恒远提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                ts.Commit();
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
                if (ts != null && ts.GetStatus() == TransactionStatus.Started)
                {
                    ts.RollBack();
                }
            }
        }
    }
}
