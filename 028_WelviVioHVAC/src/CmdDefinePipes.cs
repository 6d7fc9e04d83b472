using System;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.DataModel;
using WelviVio.Revit;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 定义喷淋管径: opens FrmDefinePipes (which keeps the levels' tables); after 选管线 the user picks
    /// the main pipe, and every pipe of its branches takes the diameter of the table for the
    /// sprinklers it feeds, at most the window's largest diameter.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdDefinePipes : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            FrmDefinePipes frm = new FrmDefinePipes();
            return frm.ShowDialog() == DialogResult.Yes ? ChangeDiameter(commandData, frm, ref message) : Result.Cancelled;
        }

        /// <summary>
        /// What the window's 选管线 starts: the pick, the branches' search and the sizing in a
        /// transaction; the user's Esc changes nothing.
        /// </summary>
        public Result ChangeDiameter(ExternalCommandData commandData, FrmDefinePipes frm, ref string message)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            SearchBranch searchBranch = new SearchBranch(uiDoc);
            try
            {
                searchBranch.PickFirstElement(new PipeFilter(), "请选择主管");
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Cancelled;
            }
            searchBranch.DoSearch();
            Transaction tran = new Transaction(uiDoc.Document, "定义喷淋管径");
            tran.Start();
            new SprinklerCalOperate().ChangeDiameter(searchBranch.GetListRoot(), frm.listPtNum, frm.maxDiameter);
            tran.Commit();
            return Result.Succeeded;
        }
    }
}
