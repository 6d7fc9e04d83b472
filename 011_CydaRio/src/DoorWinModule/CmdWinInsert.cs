/*
 * Runs the window placement command through a dialog loop that lets the user choose a window type,
 * a tag option and a placement mode. Each OK round creates the chosen symbol in the document,
 * renames the type from its size with a C prefix, optionally loads a tag family and calls the
 * ImpDoorWinInsert method for that mode. The loop ends when the dialog returns anything but OK,
 * and any exception shows its message and ends the command through base.HYExcute.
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
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdWinInsert : HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            try
            {

                // 在这里决定门窗的类型
                using (DlgDoorWinInsert dlg = new DlgDoorWinInsert(cmdData.Application, false))
                {
                    try
                    {
                    // The same dialog object is shown again after each placement, so several
                    // placements can be made in one run of the command.
                    while (true)
                    {
                        DialogResult dr = dlg.ShowDialog();
                        if (dr == DialogResult.OK)
                        {
                            // A new ImpDoorWinInsert is made each round, so tag settings assigned
                            // below never carry into the next round.
                            ImpDoorWinInsert impdr = new ImpDoorWinInsert(m_uiApp, dlg.m_datum);

                            // 将已经载入的族符号,在当前文档中创建
                            FamilySymbol fs = dlg.m_datum.m_symbol.Create(m_doc);

                            // 将名称修改为 门窗高/门窗宽
                            using (Transaction transds = new Transaction(m_doc, "Tag"))
                            {
                            transds.Start();
                            Autodesk.Revit.DB.Parameter pp = fs.get_Parameter(BuiltInParameter.SYMBOL_NAME_PARAM);
                            // Size is read from the type's DOOR_WIDTH and DOOR_HEIGHT parameters,
                            // passed through feetToMM, divided by 100 and rounded to even on a
                            // midpoint: a converted 1500 gives 15, and 1250 gives 12.5, which
                            // rounds to 12.
                            double widthStr = Math.Round(((((fs.get_Parameter(BuiltInParameter.DOOR_WIDTH)).AsDouble()).feetToMM()) / 100), 0);
                            double heightStr = Math.Round(((((fs.get_Parameter(BuiltInParameter.DOOR_HEIGHT)).AsDouble()).feetToMM()) / 100), 0);
                            string widthStr1 = widthStr.ToString();
                            // Values under 10 are padded to two digits, so 6 becomes 06, while
                            // three-digit values pass unchanged.
                            if (widthStr1.Length < 2)
                            {
                                widthStr1 = "0" + widthStr1;
                            }
                            string heightStr1 = heightStr.ToString();
                            if (heightStr1.Length < 2)
                            {
                                heightStr1 = "0" + heightStr1;
                            }
                            // Height comes before width after the C, so height 15 and width 06
                            // name the type C1506.
                            pp.Set("C" + heightStr1.ToString() + widthStr1.ToString());
                            transds.Commit();
                            }

                            // 加载的标签
                            if (dlg.AddTag)
                            {
                                // The first symbol of the loaded tag family is taken; if the
                                // family has none, a null TagFamilysymbol is handed to the placer.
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

                            // m_nInsertType selects one placement; an unmatched value places
                            // nothing and the dialog reopens.
                            if (dlg.m_nInsertType == InsertType.eByPickPoint)
                            {
                                impdr.PickPtInsert(
                                   BuiltInCategory.OST_Windows,
                                    fs,
                                   dlg.cbxHeight.Text);
                            }
                            else if (dlg.m_nInsertType == InsertType.eByEqual)
                            {
                                impdr.EqualInsert(
                                   BuiltInCategory.OST_Windows,
                                   fs,
                                   Convert.ToDouble(dlg.cbxHeight.Text), ref message);


                            }

                            else if (dlg.m_nInsertType == InsertType.eByButtress)
                            {
                                impdr.ButtressInsert(
                                   BuiltInCategory.OST_Windows,
                                    fs,
                                   Convert.ToDouble(dlg.cbxHeight.Text), ref message);

                            }

                            else if (dlg.m_nInsertType == InsertType.eByOrder)
                            {
                                impdr.OrderInsert(
                                   BuiltInCategory.OST_Windows,
                                    fs,
                                   Convert.ToDouble(dlg.cbxHeight.Text), ref message);
                            }
                            else if (dlg.m_nInsertType == InsertType.eByFullWall)
                            {
                                impdr.FullWallInsert(ref message);

                            }
                            // 轴线等分插窗
                            else if (dlg.m_nInsertType == InsertType.eByGridLineEqual)
                            {
                                impdr.GridLineEqualInsert(
                                   BuiltInCategory.OST_Windows,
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

                    // This return is reached only when the dialog is closed with a result other
                    // than OK.
                    return base.HYExcute(cmdData, ref message, elements);
                    }
                    catch (Exception ex)
                    {
                        // An exception in any round cancels all remaining rounds, shows its
                        // message and returns.
                        MessageBox.Show(ex.Message);
                        return base.HYExcute(cmdData, ref message, elements);
                    }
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
