using System;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.DataModel;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 绘制辅助线: opens FrmDrawBoostLine (which keeps the boost line settings), then draws the
    /// boost lines with its sizes: rectangular in a picked box without an angle, along a picked base
    /// line with one; straight lines or arcs across.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdDrawBoostLine : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            FrmDrawBoostLine frm = new FrmDrawBoostLine();
            return frm.ShowDialog() == DialogResult.Yes ? Draw(commandData, frm, ref message) : Result.Cancelled;
        }

        /// <summary>
        /// What the window's 绘制 starts, in one transaction; the user's Esc draws nothing.
        /// </summary>
        public Result Draw(ExternalCommandData commandData, FrmDrawBoostLine frm, ref string message)
        {
            Transaction tran = new Transaction(commandData.Application.ActiveUIDocument.Document, "绘制辅助线");
            tran.Start();
            try
            {
                AuxiliaryLineOperate op = new AuxiliaryLineOperate(commandData);
                if (frm.beSelect == 0)
                {
                    if (frm.beStyle == 0)
                        op.DrawRectangleLine(frm.xSide, frm.ySide, frm.xDis, frm.yDis);
                    else
                        op.DrawRectangleArc(frm.xSide, frm.ySide, frm.xDis, frm.yDis);
                }
                else
                {
                    if (frm.beStyle == 0)
                        op.DrawDiamondLine(frm.xSide, frm.ySide, frm.xDis, frm.yDis);
                    else
                        op.DrawDiamondArc(frm.xSide, frm.ySide, frm.xDis, frm.yDis);
                }
                tran.Commit();
                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                tran.RollBack();
                return Result.Cancelled;
            }
            catch (Exception ex)
            {
                tran.RollBack();
                message = ex.Message;
                return Result.Failed;
            }
        }
    }
}
