/*
 * Runs the door placement command from a ceiling or floor plan view. A dialog loop lets the user
 * choose a door type, a tag option and a placement mode. Each OK round creates the chosen symbol
 * in the document, renames the type from its size, optionally loads a tag family, then calls the
 * ImpDoorWinInsert method for the chosen mode. The loop repeats until the dialog returns anything
 * other than OK, and any exception shows its message and ends the command through base.HYExcute.
 */
using System;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Assist;
using CalriFen.Task;
using System.Windows.Forms;

namespace CydaRio.DoorWinModule
{
    /// <summary>
    /// Manual transaction mode means the command opens its own Transactions, which is why the type
    /// renaming below is wrapped in one.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdDoorInsert : HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            try
            {

                // Only ceiling and floor plan views pass; any other active view shows a notice and
                // ends the command before the dialog is ever shown.
                if (ViewType.CeilingPlan != m_doc.ActiveView.ViewType && ViewType.FloorPlan != m_doc.ActiveView.ViewType)
                {
                    MessageBox.Show("请在平面视图中运行。", "明达提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    return base.HYExcute(cmdData, ref message, elements);
                }
                
                // 在这里决定门窗的类型
                using (DlgDoorWinInsert dlg = new DlgDoorWinInsert(cmdData.Application, true))
                {
                    try
                    {
                    // The same dialog object is shown again after each placement, and any result
                    // other than OK, such as cancel, breaks out of the loop.
                    while (true)
                    {
                        DialogResult dr = dlg.ShowDialog();
                        if (dr == DialogResult.OK)
                        {
                            // A fresh ImpDoorWinInsert is built each round from the dialog's
                            // m_datum, so tag settings assigned below apply to this round only.
                            ImpDoorWinInsert impdr = new ImpDoorWinInsert(m_uiApp, dlg.m_datum);

                            // 将已经载入的族符号,在当前文档中创建
                            FamilySymbol fs = dlg.m_datum.m_symbol.Create(m_doc);

                            // 将名称修改为 门窗高/门窗宽
                            using (Transaction transds = new Transaction(m_doc, "Tag"))
                            {
                            transds.Start();
                            Autodesk.Revit.DB.Parameter pp = fs.get_Parameter(BuiltInParameter.SYMBOL_NAME_PARAM);
                            // The width is passed through feetToMM, divided by 100 and rounded
                            // with Math.Round's default to-even midpoint rule: a converted 900
                            // gives 9, while 850 gives 8.5, which rounds to 8.
                            double widthStr = Math.Round(((((fs.get_Parameter(BuiltInParameter.DOOR_WIDTH)).AsDouble()).feetToMM()) / 100), 0);
                            double heightStr = Math.Round(((((fs.get_Parameter(BuiltInParameter.DOOR_HEIGHT)).AsDouble()).feetToMM()) / 100), 0);
                            string widthStr1 = widthStr.ToString();
                            // Values under 10 get a leading zero so each part has at least two
                            // characters, so 9 becomes 09; values of 10 or more are left as they
                            // are.
                            if (widthStr1.Length < 2)
                            {
                                widthStr1 = "0" + widthStr1;
                            }
                            string heightStr1 = heightStr.ToString();
                            if (heightStr1.Length < 2)
                            {
                                heightStr1 = "0" + heightStr1;
                            }
                            // The type name is M, then height, then width: height 21 and width 09
                            // give M2109.
                            pp.Set("M" + heightStr1.ToString() + widthStr1.ToString());
                            transds.Commit();
                            }

                            // 加载的标签
                            if (dlg.AddTag)
                            {
                                // Only the first symbol of the loaded tag family is kept; if the
                                // family has no symbols, fms stays null and is still handed to the
                                // placer.
                                Family fm = dlg.TagDbFamily.Load(m_doc);
                                FamilySymbolSetIterator famiter = fm.Symbols.ForwardIterator();
                                FamilySymbol fms = null;
                                famiter.Reset();
                                while (famiter.MoveNext())
                                {
                                    fms = famiter.Current as FamilySymbol;
                                    break;
                                }

                                impdr.AddTag = true;
                                impdr.TagFamilysymbol = fms;
                                impdr.FirstTagString = dlg.FirstTagString;
                                impdr.SecondTagString = dlg.SecondTagString;
                            }
                            // One placement method runs per round, chosen by the dialog's
                            // m_nInsertType; a value matching none of these branches places
                            // nothing and the dialog reopens.
                            if (dlg.m_nInsertType == InsertType.eByPickPoint)
                            {
                                impdr.PickPtInsert(
                                   BuiltInCategory.OST_Doors,
                                    fs,
                                   dlg.cbxHeight.Text);
                            }
                            else if (dlg.m_nInsertType == InsertType.eByEqual)
                            {
                                impdr.EqualInsert(
                                   BuiltInCategory.OST_Doors,
                                   fs,
                                   Convert.ToDouble(dlg.cbxHeight.Text), ref message);


                            }

                            else if (dlg.m_nInsertType == InsertType.eByButtress)
                            {
                                impdr.ButtressInsert(
                                   BuiltInCategory.OST_Doors,
                                    fs,
                                   Convert.ToDouble(dlg.cbxHeight.Text), ref message);

                            }

                            else if (dlg.m_nInsertType == InsertType.eByOrder)
                            {
                                impdr.OrderInsert(
                                   BuiltInCategory.OST_Doors,
                                    fs,
                                   Convert.ToDouble(dlg.cbxHeight.Text), ref message);
                            }
                            else if (dlg.m_nInsertType == InsertType.eByFullWall)
                            {
                                // Full-wall placement is given neither the category, the symbol
                                // nor the height by this command.
                                impdr.FullWallInsert(ref message);

                            }
                            // 轴线等分插门
                            else if (dlg.m_nInsertType == InsertType.eByGridLineEqual)
                            {
                                impdr.GridLineEqualInsert(
                                   BuiltInCategory.OST_Doors,
                                    fs,
                                   Convert.ToDouble(dlg.cbxHeight.Text),
                                   ref message);
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    }
                    catch (Exception ex)
                    {
                        // A failure in any round stops the whole loop; the message is shown and
                        // the command returns just below.
                        MessageBox.Show(ex.Message);
                    }

                    return base.HYExcute(cmdData, ref message, elements);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return base.HYExcute(cmdData, ref message, elements);
            }
        }
    }
}
