/*
 * Lets the user join pairs of pipes one pair at a time until Esc is pressed. All the joins happen
 * inside one outer transaction, and each pair gets its own sub-transaction, so a failed pair is
 * rolled back while earlier joins are kept. For each pair, HYPipeConnect supplies a connection
 * style and a base direction. The command rejects pairs whose plan projections are parallel or
 * collinear, and pipes whose connectors are all in use. It then bridges a large height gap with a
 * sloped pipe plus a vertical pipe, or joins the pipes with an elbow, tee or cross chosen by the
 * style string.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.Exceptions;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]


    public class HYConnectSlop : IExternalCommand
    {

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Declared outside the try so the finally block can reach it; it is still null if an
            // exception is thrown before it is created, which is why the finally checks for null.
            Transaction trans = null;

            try
            {
                // A null argument becomes an exception that the outer general catch turns into
                // Result.Failed with this message.
                if (commandData == null)
                {
                    throw new System.ArgumentNullException("commandData", "is null");
                }

                // get the UIDocument & document & selections
                UIApplication uiApp = commandData.Application;
                UIDocument uiDoc = uiApp.ActiveUIDocument;
                Document doc = uiDoc.Document;
                Selection sel = uiDoc.Selection;
                // get the selected element
                IList<Pipe> pipeArry = new List<Pipe>();

                ISelectionFilter pipefilter = new PipeSelectionFilter();
                HYPipeConnect pipeConn = new HYPipeConnect();
                IList<Element> eleSel = new List<Element>();
                string transName = "带坡度连接";

                // Counts passes of the loop; from the second pass on, the selection and lists are
                // cleared, so a fresh rectangle pick is always needed.
                int i = 0;
                // 创建事务
                trans = new Transaction(doc, transName);
               

                // Started once and kept open across every pass; each pair's sub-transaction nests
                // inside it.
                trans.Start();

                string prompt = "请框选两条要连接的水管……";
                // Nothing breaks out of this loop; it ends only through the cancellation exception
                // raised when Esc is pressed at the pick.
                while (true)
                {
                   
                    // 产生一个事项
                    SubTransaction subTrans = new SubTransaction(doc);
                    IList<Pipe> pipeSel = new List<Pipe>();

                    try
                    {
                       

                        // 选择水管

                        if (i !=0)
                        {
                            
                            sel.Elements.Clear();
                            eleSel.Clear();
                            pipeArry.Clear();
                        }
                        i++;

                        // Only on the first pass can the selection be non-empty: pipes the user
                        // selected before running the command are used directly, and eleSel stays
                        // empty, so the loop below adds nothing more.
                        if (!sel.Elements.IsEmpty)
                        {
                            foreach (var item in sel.Elements)
                            {
                                if (item is Pipe)
                                { 
                                    pipeSel.Add(item as Pipe);
                                }
                            }
                        }
                        else
                        {
                            eleSel = sel.PickElementsByRectangle(pipefilter, prompt);
                        }

                        foreach (var item in eleSel)
                        {
                            if (item is Pipe)
                            {
                                pipeSel.Add(item as Pipe);
                            }
                        }

                        bool isSlop = false;
                        // Exactly two pipes are required; with any other count nothing is created
                        // or shown and the loop moves on to the next pick.
                        if (pipeSel.Count == 2)
                        {
                            XYZ dirBase = null;
                            // 获取带坡度管道连接样式
                            string slopStyle = pipeConn.GetSlopConnStyle(pipeSel, ref dirBase);
                            // GetSlopConnStyle fills dirBase through the ref argument; a null
                            // direction is treated the same as a parallel or collinear layout.
                            if (slopStyle == "平行" || slopStyle == "直线" || dirBase == null)
                            {
                                MessageBox.Show("选择水管投影平面直线\n平行或在一条直线上\n不能连接！", "鸿业提示");
                                continue;
                            }

                            //如果水管已连接则提示错误
                            if (CheckIsConnector(pipeSel[0])||CheckIsConnector(pipeSel[1]))
                            {
                                MessageBox.Show("水管已连接，不能连接！", "鸿业提示");
                                continue;                           
                            }

                            // 计算水管相交的端点
                            XYZ pntOne = pipeConn.OnPipeIntersectionPoint(pipeSel[0], dirBase);
                            XYZ pntTwo = pipeConn.OnPipeIntersectionPoint(pipeSel[1], dirBase);

                            // 最大管径2倍的偏移值
                            double dialimt = 2 * pipeConn.GetMaxDiameter(pipeSel);
                            // 事物开始
                            subTrans.Start();
                            IList<Autodesk.Revit.DB.Connector> SlopPipeArry = new List<Autodesk.Revit.DB.Connector> ();
                            
                            // 如果高差过大
                            if (System.Math.Abs(pntTwo.Z - pntOne.Z) > dialimt)
                            { 
                                // 创建一根中间坡度管
                                SlopPipeArry = pipeConn.CreatSlopPipe(pipeSel);
                                // 创建垂直管
                                Pipe verticalPipe = pipeConn.CreatVertailPipe(pipeSel, dirBase);

                                // Each list pairs the shared vertical pipe, placed first, with a
                                // new pipe made at the break point of one original pipe; the same
                                // vertical pipe appears in both lists.
                                IList<Pipe> oneTwoPipe = new List<Pipe>();
                                oneTwoPipe.Add(verticalPipe);
                                // 在原水管打断点新建一根水管
                                oneTwoPipe.Add(pipeConn.GetNewPipe(pipeSel[0], pntOne));

                                IList<Pipe> threeFourPipe = new List<Pipe>();
                                threeFourPipe.Add(verticalPipe);
                                // 在原水管打断点新建一根水管
                                threeFourPipe.Add(pipeConn.GetNewPipe(pipeSel[1], pntTwo));

                                // 创建连接件
                                isSlop = pipeConn.NewBeatchFitting(ref oneTwoPipe);
                                // 连接新管段
                                pipeConn.CreatConnPipe(SlopPipeArry, oneTwoPipe);
                                // The second pair is attempted only if the first fitting
                                // succeeded, so isSlop ends up as the result of the last fitting
                                // attempted.
                                if (isSlop)
                                {
                                    isSlop = pipeConn.NewBeatchFitting(ref threeFourPipe);
                                    pipeConn.CreatConnPipe(SlopPipeArry, threeFourPipe);
                                }
                            }
                            else
                            {
                                // 获取基础管
                                int numBase = GetBasePipe(pntOne, pntTwo);

                                // A style other than these three leaves isSlop false, so the pair
                                // is reported as failed and rolled back.
                                switch (slopStyle)
                                {
                                    // 弯头连接
                                    case "弯头":
                                        // 设置降坡管数组为调整后的坡度管道数组
                                        pipeArry = pipeConn.GetSlopElbowPipe(pipeSel, numBase);
                                        // 创建管之间的连接件
                                        SlopPipeArry = pipeConn.CreatSlopPipe(pipeArry);

                                        // 创建新的连接件
                                        isSlop = pipeConn.NewElbowFitting(pipeArry);
                                        // 创建新的管段
                                        pipeConn.CreatConnPipe(SlopPipeArry, pipeArry);

                                        break;

                                    // 三通连接
                                    case "三通":
                                        // 设置降坡管数组为调整后的坡度管道数组
                                        pipeArry = pipeConn.GetSlopTeePipe(pipeSel);
                                        // 创建管之间的连接件
                                        SlopPipeArry = pipeConn.CreatSlopPipe(pipeArry);

                                        // 创建新的连接件
                                        isSlop = pipeConn.NewTeeFitting(ref pipeArry);
                                        // 创建新的管段
                                        pipeConn.CreatConnPipe(SlopPipeArry, pipeArry);

                                        break;
                                    // 四通连接
                                    case "四通":
                                        // 设置降坡管数组为调整后的坡度管道数组
                                        pipeArry = pipeConn.GetSlopFourPipe(pipeSel, numBase);
                                        // 创建管之间的连接件
                                        SlopPipeArry = pipeConn.CreatSlopPipe(pipeArry);

                                        // 创建新的连接件
                                        isSlop = pipeConn.NewCrossFitting(ref pipeArry);
                                        // 创建新的管段
                                        pipeConn.CreatConnPipe(SlopPipeArry, pipeArry);
                                        break;
                                    default:
                                        break;
                                }
                            }
                            // On failure the sub-transaction is left in the Started state, and the
                            // finally block rolls it back.
                            if (!isSlop)
                            {
                                MessageBox.Show("连接失败", "鸿业提示", MessageBoxButtons.OK,
                                     MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                // Regenerating before the commit makes the new pipes and fittings
                                // update in the model.
                                doc.Regenerate();
                            }
                            if (isSlop)
                                subTrans.Commit();
                        }
                    }
                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                        // Esc at the pick is the way to end the loop: a success, so the pairs
                        // joined so far are kept.
                        return Result.Succeeded;
                    }
                    catch (System.Exception EX)
                    {
                        // Other errors are shown and the loop continues with the next pick; the
                        // finally block discards that pair's changes.
                        MessageBox.Show(EX.Message, "鸿业提示", MessageBoxButtons.OK,
                         MessageBoxIcon.Error);
                    }
                    finally
                    { 
                        // A sub-transaction still open here was left by an exception or a failed
                        // join and is rolled back, as one in the error state is, so the failed
                        // pair's partial changes are thrown away.
                        if (subTrans!=null)
                        {
                            TransactionStatus eTransStatus = TransactionStatus.Started;
                            eTransStatus = subTrans.GetStatus();
                            if (eTransStatus == TransactionStatus.Started)
                            {
                                subTrans.RollBack();
                            }
                            else if (eTransStatus == TransactionStatus.Error)
                            {
                                subTrans.RollBack();
                            }
                        }
                    }
                }             
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // Only cancellations raised outside the per-pass try reach this catch, since those
                // raised at the pick inside the loop return Succeeded there.
                return Result.Cancelled;
            }
            catch (System.Exception ex)
            {
                // The outer finally still runs, so the outer transaction may still be committed.
                message = ex.Message;
                return Result.Failed;
            }
            finally
            {
                // The outer transaction is normally still Started here, so committing it keeps
                // every pair whose sub-transaction was committed.
                if (trans != null)
                {
                    TransactionStatus eTransStatus = TransactionStatus.Started;
                    eTransStatus = trans.GetStatus();
                    if (eTransStatus == TransactionStatus.Started)
                    {
                        trans.Commit();
                    }
                    else if (eTransStatus == TransactionStatus.Error)
                    {
                        trans.RollBack();
                    }
                }
            }
        }

        /// <summary>
        /// 获取基础管道
        /// </summary>
        /// <param name="pntOne">水管一端点</param>
        /// <param name="pntTwo">水管二端点</param>
        /// <returns>基础管道编号</returns>
        private int GetBasePipe(XYZ pntOne, XYZ pntTwo)
        {
            // With equal heights the else branch runs, so for example Z 2.0 and 2.0 give 1, while
            // Z 2.0 and 2.5 give 0.
            int basePipe = 0;
            if(pntOne.Z<pntTwo.Z)
            {
                basePipe = 0;
            }
            else
            {
                basePipe = 1;
            }
            return basePipe;
        }

        /// <summary>
        /// 检测水管是否连接
        /// </summary>
        /// <param name="pipe">管道</param>
        /// <returns>true 或 false</returns>
        private bool CheckIsConnector(Autodesk.Revit.DB.Plumbing.Pipe pipe)
        {
            // Counts the connected connectors and compares the count with the total. For example,
            // a pipe with two connectors and one connected gives 1 versus 2, so the result is
            // false. A pipe with no connectors gives 0 equal to 0, so the result is true.
            bool isConn = false;

            ConnectorSetIterator conIt = pipe.ConnectorManager.Connectors.ForwardIterator();

            int connTotal = pipe.ConnectorManager.Connectors.Size;
            int connHasValues = 0;

            while (conIt.MoveNext())
            {
                Connector conn = (Connector)conIt.Current;
                if (conn.IsConnected)
                {
                    connHasValues++;
                }
            }

            if (connHasValues == connTotal)
            {
                isConn = true;
            }

            return isConn;
        }
    
    }
}
