/*
 * Places a straight run of electrical equipment instances and lets the user repeat the run until a
 * point pick is cancelled. The constructor shows a modeless dialog and then calls LayOut, which
 * hands control to CalInsertPosition. Each pass of that loop opens a transaction and picks a start
 * point. It then reads the cabinet width and thickness from the family symbol and places the
 * number of instances set in the dialog. Instances step along +X by the width, or along −Y by the
 * thickness. Each one is named with a prefix plus a running number and can be tagged.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using WelviVio.Revit.Electric.Common;

#endregion
namespace CalriFen.EquipmentLayout
{
    public class CmdVolumeArrange : EquipmentLayoutBase
    {
        /// <summary>
        /// Start point picked on each pass; every instance and tag position in that pass is an
        /// offset from it.
        /// </summary>
        XYZ FirstPoint;
        public double elevation;
        public int selectType = 0;//电气设备样式选择
        private DlgVolumeArrange volumeArrange;

        public CmdVolumeArrange(Autodesk.Revit.UI.ExternalCommandData cmdData, FamilySymbol colSym, int selectType)
            : base(cmdData, colSym)
        {
            this.m_UIdoc = cmdData.Application.ActiveUIDocument;
            this.m_uiapp = cmdData.Application;
            volumeArrange = new DlgVolumeArrange();
            // The dialog stays open and modeless while points are picked, and its count,
            // direction, numbering and tag options are read again on every pass.
            volumeArrange.Show(WelviVio.Revit.Electric.Common.WindowHelper.HWndRevit);
            WelviVio.Revit.Electric.Common.WindowHelper.SendMessageToWndRevit();
            this.selectType = selectType;
            // The whole placement loop runs inside the constructor, so construction returns only
            // after the user cancels a pick or an error ends the loop.
            this.LayOut();
        }
        protected override int LayOut()
        {
            return this.CalInsertPosition();
        }

        public int CalInsertPosition()
        {
            while (true)
            {
                // A fresh transaction per pass makes each batch of placed instances its own
                // commit.
                Transaction trans = new Transaction(m_UIdoc.Document, "temp");
                trans.Start();
                try
                {
                    FirstPoint = m_uiapp.ActiveUIDocument.Selection.PickPoint("请点取第一个点");


                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    // Cancelling the pick commits the transaction, which holds no changes yet,
                    // closes the dialog and ends the loop.
                    trans.Commit();
                    volumeArrange.Close();
                    break;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "鸿业提示");
                    trans.RollBack();
                    volumeArrange.Close();
                    break;
                }
                List<XYZ> pointlist = new List<XYZ>();
                double width = 0;
                double height = 0;
                try
                {
                    // Both lengths come back in Revit internal units. If either lookup throws, a
                    // message is shown, the transaction is rolled back, and the values left unread
                    // stay 0.
                    width = familySymbol.get_Parameter("配电柜宽度").AsDouble();
                    height = familySymbol.get_Parameter("配电柜厚度").AsDouble();
                }
                catch (Exception)
                {
                    TaskDialog.Show("鸿业提示", "获取不到族的属性");
                    if (trans.GetStatus() == TransactionStatus.Started)
                    {
                        trans.RollBack();
                    }
                }
                // Running offset from FirstPoint. For example, with a width of 2 and three
                // horizontal instances, the X offsets are 0, 2 and 4.
                double flag = 0;
                int num = Convert.ToInt32(volumeArrange.txtStartNum.Value);
                for (int i = 0; i < volumeArrange.txtNum.Value; i++)
                {
                    // Any direction text other than the horizontal entry places the run downward
                    // along −Y, spaced by the thickness.
                    if (volumeArrange.cmbDirection.SelectedItem.ToString().Trim() == "水平")
                    {

                        XYZ pointTemp = new XYZ(FirstPoint.X + flag, FirstPoint.Y, FirstPoint.Z);
                        flag += width;
                        FamilyInstance equipmentTemp = NewFamilyInstances<XYZ>(pointTemp,null,0,0);

                        // The panel name is the dialog prefix followed by the current number, so
                        // prefix "AP" with num 3 gives "AP3".
                        equipmentTemp.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NAME).Set(volumeArrange.txtHeadNum.Text + num.ToString());
                        if (volumeArrange.ckbDisplayNum.Checked)
                        {
                            try
                            {
                                // flag has already been advanced, so flag − width/2 is half a
                                // width past this instance's point. For example, with i = 1 and
                                // width 2, the instance is at X+2 and the tag at X+3. Tag failures
                                // are swallowed so placement continues.
                                m_UIdoc.Document.Create.NewTag(m_UIdoc.Document.ActiveView, equipmentTemp, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, new XYZ(FirstPoint.X + flag - width / 2, FirstPoint.Y, FirstPoint.Z));
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                    else
                    {
                        XYZ pointTemp = new XYZ(FirstPoint.X, FirstPoint.Y - flag, FirstPoint.Z);
                        flag += height;
                        FamilyInstance equipmentTemp = NewFamilyInstances<XYZ>(pointTemp,null,0,0);
                        equipmentTemp.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NAME).Set(volumeArrange.txtHeadNum.Text + num.ToString());
                        if (volumeArrange.ckbDisplayNum.Checked)
                        {
                            try
                            {
                                // −flag + height equals the Y of the instance just placed, so the
                                // tag sits at that instance's Y, shifted half a width along X.
                                m_UIdoc.Document.Create.NewTag(m_UIdoc.Document.ActiveView, equipmentTemp, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, new XYZ(FirstPoint.X + width / 2, FirstPoint.Y - flag + height, FirstPoint.Z));
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                    // Index 0 of the arrangement style counts up from the start number; any other
                    // index counts down. For example, start 5 with count 3 gives 5, 6, 7 or 5, 4,
                    // 3.
                    if (volumeArrange.cmbArrangementStyle.SelectedIndex == 0)
                    {
                        num += 1;
                    }
                    else
                    {
                        num -= 1;
                    }
                }
                // Commits this pass's instances before looping back to pick the next start point.
                trans.Commit();
            }
            return 0;
        }

    }
}
