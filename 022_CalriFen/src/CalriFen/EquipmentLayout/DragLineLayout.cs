/*
 * Lays out equipment along lines the user draws by picking two points. Constructing the object
 * shows a modeless options form and immediately runs the pick loop, so the constructor returns
 * only when the loop ends. Each pass picks two points inside a transaction, reads an elevation,
 * finds a ceiling for one subject type, computes insertion points in one of three spacing modes,
 * works out a rotation angle and hands everything to InsertLights. The elevation and auto-angle
 * flag are static on the form class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;

using Assist;
using AssistFunc = Assist.AssistFunc;
using WelviVio.Revit.Electric.Common;

namespace CalriFen.EquipmentLayout
{
    public class DragLineLayout : EquipmentLayoutBase
    {
        private XYZ FirstPoint;
        private XYZ SecondPoint;
        private List<XYZ> Positions;

        DlgDragLineLayoutForm dragLineLayoutForm;
        /// <summary>
        /// Holds the subject as an integer; the value 3 triggers the ceiling lookup.
        /// </summary>
        public int selectType;   
        /// <summary>
        /// Zero forces the elevation to 0; any other value reads it from the form's offset box.
        /// </summary>
        public int selectTypeIndex;

        /// <summary>
        /// Set only for subject type 3; otherwise it stays null and is passed to InsertLights as
        /// null.
        /// </summary>
        Autodesk.Revit.DB.CeilingAndFloor ceiling;

        public DragLineLayout(ExternalCommandData cmdData, FamilySymbol colSym,Subject subType,int selectTypeIndex)
            : base(cmdData, colSym)
        {
            selectType = (int)subType;
            dragLineLayoutForm = new DlgDragLineLayoutForm(selectType, cmdData.Application.ActiveUIDocument.Document);
            dragLineLayoutForm.Show(WindowHelper.HWndRevit);            
            WindowHelper.SendMessageToWndRevit();
            this.selectTypeIndex = selectTypeIndex;
            LayOut();
            
        }

        protected override int LayOut()
        {
            return CalInsertPosition();
        }

        /// <summary>
        /// Returns 1 on every exit, because the loop has no other way out. Esc during a pick
        /// commits the just-started transaction, in which nothing has been changed yet, and closes
        /// the form.
        /// </summary>
        public int CalInsertPosition()
        {
            Transaction trans = null;
            while (true)
            {
                try
                {                    
                    trans = new Transaction(m_UIdoc.Document, "selectpt");
                    trans.Start();
                        FirstPoint = m_uiapp.ActiveUIDocument.Selection.PickPoint("请点取第一个点");
                        SecondPoint = m_uiapp.ActiveUIDocument.Selection.PickPoint("请点取第二个点");
                        if (selectTypeIndex == 0)
                            DlgDragLineLayoutForm.elevator = 0;
                        else
                        {
                            try
                            {
                                // Unparsable text is ignored, so the elevation from the previous
                                // pass is kept.
                                DlgDragLineLayoutForm.elevator = Convert.ToDouble(dragLineLayoutForm.tbLevelOffet.Text);
                            }
                            catch (Exception){}
                        }  
                        if (selectType == 3)
                        {
                            // If no ceiling is found between the two points, the pass is rolled
                            // back and the command ends.
                            ceiling = CmdPlaceParent.FilterCeiling(m_UIdoc.Document, FirstPoint, SecondPoint);
                            if (ceiling == null)
                           {
                               trans.RollBack();
                               dragLineLayoutForm.Close();
                               return 1;
                           }
                        }
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    trans.Commit();
                    dragLineLayoutForm.Close();
                    return 1;

                }  
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "鸿业提示！");
                    trans.RollBack();
                    
                    dragLineLayoutForm.Close();
                    return 1;
                }
                LineInsertEquipment(FirstPoint,SecondPoint);
                trans.Commit();
            }
           
        }

       

        /// <summary>
        /// Builds the point list from the mode chosen on the form. Distances use the picked
        /// coordinates directly, while the form's spacing values in millimetres are converted with
        /// mmToFeet.
        /// </summary>
        public int LineInsertEquipment(XYZ pt1, XYZ pt2)
        {
            List<XYZ> points = new List<XYZ>();
            if (dragLineLayoutForm.ckbNumArrangement.Checked)
            {
                XYZ layoutDirection2 = pt2 - pt1;
                double length2 = layoutDirection2.GetLength();
                // Count mode places n items with end margins of r steps each, so the line holds
                // n−1+2r steps. For length 10, n=3 and r=0.5, the step is 10/3 and points fall at
                // 1.67, 5 and 8.33. A non-positive divisor is clamped to 1.
                double equNumber = Convert.ToDouble(dragLineLayoutForm.nudNum.Value - 1 + dragLineLayoutForm.nudDistinceRatio.Value * 2);
                if (equNumber <= 0)
                    equNumber = 1;
                double differance2 = length2 / equNumber;
                double dis2 = 0;
                dis2 += differance2 * Convert.ToDouble(dragLineLayoutForm.nudDistinceRatio.Value);
                for (int index = 0; index < dragLineLayoutForm.nudNum.Value; index++)
                {
                    points.Add(pt1 + (layoutDirection2.Normalize() * dis2));
                    dis2 += differance2;
                }
                
            }
            //中心布置
            else if (dragLineLayoutForm.rdoMiddle.Checked)
            {
                XYZ layoutDirection3 = pt2 - pt1;
                double length3 = layoutDirection3.GetLength();
                double equSpaceValue = AssistFunc.mmToFeet(Convert.ToDouble(dragLineLayoutForm.nudLeftEv.Value));
                double distinceValue = AssistFunc.mmToFeet(Convert.ToDouble(dragLineLayoutForm.nudDistince.Value));
                double dis3 = 0;
                // Centre mode needs a line longer than one spacing; otherwise nothing is placed
                // and InsertLights is not called.
                if (length3 > distinceValue)
                {
                    dis3 = equSpaceValue;
                    double number = (length3 - equSpaceValue) / distinceValue;
                    // The loop runs while the index is below a fractional count, which is the
                    // ceiling of that count. For example, length 10.6, first offset 1 and spacing
                    // 3 give 3.2, so points land at 1, 4, 7 and 10.
                    for (int index = 0; index < number; index++)
                    {
                        points.Add(pt1 + (layoutDirection3.Normalize() * dis3));
                        dis3 += distinceValue;
                    }
                }
                else
                {
                    return 0;
                }
            }
            //均分布
            else
            {
                XYZ layoutDirection = pt2 - pt1;
                double length = layoutDirection.GetLength();
                double distinceValue = AssistFunc.mmToFeet(Convert.ToDouble(dragLineLayoutForm.nudDistince.Value));
                double dis = 0;
                if (length > distinceValue)
                {
                    // Uniform mode places floor(length/spacing) points, with the leftover split
                    // evenly at both ends. Length 10 and spacing 3 give 3 points at 2, 5 and 8. A
                    // line no longer than one spacing yields an empty list that still goes to
                    // InsertLights.
                    int number = (int)(length / distinceValue);
                    int n = number - 1;
                    double NewdistinceValue = (length - n * distinceValue) / 2;
                    dis = NewdistinceValue;
                    for (int index = 0; index < number; index++)
                    {
                        points.Add(pt1 + (layoutDirection.Normalize() * dis));
                        dis += distinceValue;
                    }
                }
            }

            // Without auto-angle, the form's value in degrees is converted to radians, so 90
            // becomes π/2.
            double angle = 0;
            if (DlgDragLineLayoutForm.Ischeck)
            {
                XYZ refeValue = new XYZ(1, 0, 0);
                XYZ lineDirection = pt2 - pt1;
                // AngleTo is unsigned, and the quadrant checks below give it a sign. Direction
                // (1,−1) becomes −π/4, (−1,−1) becomes −3π/4, and (1,1) stays π/4.
                angle = refeValue.AngleTo(lineDirection);
                Autodesk.Revit.DB.Line line = m_uiapp.Application.Create.NewLineBound(pt1, pt2);
                XYZ direction = line.Direction;
                if (direction.X >= 0 && direction.Y >= 0 || (direction.X < 0 && direction.Y < 0))
                {
                    if (angle >= 0 && angle < Math.PI / 2)
                    {
                        angle = refeValue.AngleTo(lineDirection);
                    }
                    else
                    {
                        angle = -refeValue.AngleTo(lineDirection);
                    }
                }
                // The two conditions cover disjoint sign patterns, so at most one of these blocks
                // changes the angle.
                if((direction.X >= 0 && direction.Y < 0 ) || ( direction.X < 0 && direction.Y >= 0))
                {
                    if (angle >= 0 && angle < Math.PI / 2)
                    {
                        angle = -refeValue.AngleTo(lineDirection);
                    }
                    else
                    {
                        angle = refeValue.AngleTo(lineDirection);
                    }
                }
            }
            else angle = Convert.ToDouble(dragLineLayoutForm.nudAngle.Value) * Math.PI / 180;
            
            // 获取布置图中设备的记录的设备类型的参数对
            Dictionary<string, string> dicType = new Dictionary<string, string>();
            //开始布置
            
            if (dragLineLayoutForm.ckbCheckLine.Checked)
            {
                // The two calls differ only in the flag taken from ckbCheckLine.
                InsertLights(points,true, DlgDragLineLayoutForm.elevator, ceiling, dragLineLayoutForm.cmbWireType.SelectedItem.ToString(), angle);
            }
            else
            {
                InsertLights(points, false, DlgDragLineLayoutForm.elevator, ceiling, dragLineLayoutForm.cmbWireType.SelectedItem.ToString(), angle);
            }
            return 0;



        }

        

    }
}
