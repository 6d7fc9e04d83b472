/*
 * Lets the user pick grid lines again and again and builds walls along them, while a modeless
 * dialog supplies the wall type, level and offset. Each pass of an endless loop opens its own
 * transaction and keeps only plain Grid elements from the pick. It then splits their curves
 * against one another, asks LoopSearcher for the enclosing loop and the remaining edge curves, and
 * creates outer walls on the loop and inner walls on the edges before committing. The loop ends
 * only when picking is cancelled, which returns Succeeded and closes the dialog, or when picking
 * throws, which returns Failed with the exception text.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using HYTools;
using Autodesk.Revit.UI.Selection;
using Assist;
using CydaRio.Assist;
using CydaRio.WallModule.SearchExternalLoop;

namespace CydaRio.WallModule
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdWallCreateByAxis : HYCommandManual
    {
        /// <summary>
        /// Static, so the main window handle is captured on the first run and reused by every later
        /// run in the same process.
        /// </summary>
        public static WindowHandle _hWndRevit = null;

        public WallData m_data;

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(System.IntPtr hwnd, int wMsg, System.IntPtr wParam, System.IntPtr lParam);
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            m_data = new WallData();

            if (_hWndRevit == null)
            {
                System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                System.IntPtr pMainWinowHandle = currentProcess.MainWindowHandle;
                _hWndRevit = new WindowHandle(pMainWinowHandle);
            }

            DlgAxisToWall axisToWall = new DlgAxisToWall(cmdData);
            // Show with an owner opens the dialog modelessly, so it stays open and GetWallData can
            // read it while the user picks in the view.
            axisToWall.Show(_hWndRevit);

            int WM_QUIT = 0x07;
            SendMessage(_hWndRevit.Handle, WM_QUIT, System.IntPtr.Zero, System.IntPtr.Zero);

            // Each iteration is one pick-and-build cycle with its own transaction; a cycle that
            // succeeds commits and goes straight on to the next pick.
            while (true)
            {
                // 开启事物
                Transaction transaction = new Transaction(m_doc, "axis to wall");
                transaction.Start();

                // 过滤器
                AxisFilter axisFilter = new AxisFilter();

                // 轴网元素
                var arAxis = new List<Element>();
                try
                {
                    // 选择轴网
                    var sels = m_uiDoc.Selection.PickObjects(
                        ObjectType.Element, axisFilter, "请选择轴网：");

                    foreach (var sel in sels)
                    {
                        arAxis.Add(m_doc.GetElement(sel));
                    }
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    // Cancelling the pick is the normal way out: nothing from this cycle is kept,
                    // earlier cycles stay committed, and the dialog is closed.
                    transaction.RollBack();
                    axisToWall.Close();
                    return Result.Succeeded;
                }
                catch (System.Exception ex)
                {
                    message = ex.Message;
                    transaction.RollBack();
                    return Result.Failed;
                }

                // Drops MultiSegmentGrid and anything else that is not exactly a Grid, so the
                // later cast to Grid meets only grids.
                DisconnectMultiSegmentGrid(cmdData.Application.ActiveUIDocument.Document, ref arAxis);

                global::Assist.AssistFunc.CompressArray(arAxis);

                // 外墙生成参数
                axisToWall.GetWallData(ref m_data);

                // The settings were just read again from the dialog, so edits made between picks
                // apply to the next batch; here the grid curves are collected so they can be split
                // against each other.
                List<Curve> curvetemp = new List<Curve>();
                foreach (Element elem in arAxis)
                {
                    Grid axis = elem as Grid;
                    curvetemp.Add(axis.Curve);
                }

                List<Curve> curveList = new List<Curve>();
                foreach (Curve c in curvetemp)
                {
                    // Each curve goes to FormatCurve together with every collected curve, and all
                    // the pieces it returns are gathered into one list for the loop search.
                    List<Curve> split = WallCreatorByCurve.FormatCurve(c, curvetemp, m_doc);
                    curveList.AddRange(split);
                }

                LoopSearcher searcher = new LoopSearcher(cmdData);

                var edgeCurveList = new List<Curve>();
                // The returned list becomes the outer-wall loop, while edgeCurveList is filled
                // through ref with the curves used for inner walls.
                List<Curve> wholeCurveLoopList = searcher.GetEdgeLoopsByEdgeList(curveList, ref edgeCurveList);

                WallCreatorByCurve creator = new WallCreatorByCurve(m_uiApp, m_doc);
                List<Wall> retrunWallList = creator.CreateWallByCurve(wholeCurveLoopList, m_data.OutType, m_data.IdOutLevel, m_data.OutOffset);
                // Inner walls use their own type and level and are always placed with offset 0,
                // whereas outer walls take OutOffset.
                List<Wall> retrunWallInList = creator.CreateWallByCurve(edgeCurveList, m_data.InType, m_data.IdInLevel, 0);

                // The warning shows only when neither set produced a wall; the transaction is
                // still committed afterwards.
                if (retrunWallList.Count == 0 && retrunWallInList.Count == 0)
                {
                    MessageBox.Show("所选区域无法生成墙体！");
                }

                m_doc.Regenerate();

                transaction.Commit();
            }
        }

        private void DisconnectMultiSegmentGrid(Autodesk.Revit.DB.Document doc, ref List<Element> arAxis)
        {
            List<Element> result = new List<Element>();
            for (int i = 0; i < arAxis.Count; i++)
            {
                Element ele = arAxis[i];
                // The type comparison is exact, so a subclass of Grid matches neither branch and
                // only elements whose runtime type is exactly Grid are kept.
                if (ele.GetType() == typeof(MultiSegmentGrid))
                {
                    continue;
                }
                else if (ele.GetType() == typeof(Grid))
                {
                    result.Add(ele);
                }
            }
            // The caller's list is refilled in place, so the list passed by ref is the same object
            // before and after the call.
            arAxis.Clear();
            arAxis.AddRange(result);
        }
    }
}
