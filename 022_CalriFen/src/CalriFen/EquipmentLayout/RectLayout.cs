/*
 * Places equipment in a grid inside a rectangle given by two picked corners. A modeless dialog
 * drives the work, and the user can repeat it until a pick is cancelled. CalInsertPosition picks
 * the corners and copies the dialog's counts, margin, angles, stagger mode and wiring mode into
 * static fields. When the subject type is 3, it also looks for a ceiling over the corners.
 * CreateEquipment then opens a transaction and dispatches on DislocationMode to one of three
 * insert methods. Each insert method un-rotates the corner diagonal with Rotate, computes grid
 * points, and groups them by wiring mode. It passes each group to InsertLights and TransformLights
 * inside a sub-transaction.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

#endregion



namespace CalriFen.EquipmentLayout
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
	public class RectLayout : EquipmentLayoutBase
	{
        /// <summary>
        /// Corners picked in CalInsertPosition and read by CreateEquipment for the same pass.
        /// </summary>
        XYZ FirstPoint, SecondPoint;
        DlgRectLayoutForm rectLayoutForm;
        public int selectType = 0;//电气设备样式选择
        public int selectTypeIndex = 0;
        /// <summary>
        /// Assigned only when selectType is 3, so for other subject types it stays null and that
        /// null is passed on to InsertLights.
        /// </summary>
        CeilingAndFloor ceiling;
        /// <summary>
        /// These statics are written on every pass from the dialog and then read by the insert
        /// methods. Being static, they are shared by all instances of the class.
        /// </summary>
        public static int Row;
        public static int column;
        /// <summary>
        /// Edge margin expressed in grid spacings; 0.5 leaves half a spacing between the rectangle
        /// edge and the outer row or column.
        /// </summary>
        public static double marginRatio;
        /// <summary>
        /// Both angles are stored in radians. RectAngle is the rectangle's drawing rotation; Angle
        /// is the equipment rotation handed to InsertLights.
        /// </summary>
        public static double RectAngle;
        public static double Angle;
        /// <summary>
        /// 0 is a plain grid, 1 staggers alternate rows and 2 staggers alternate columns. If no
        /// radio button is checked, the previous value is kept.
        /// </summary>
        public static int DislocationMode;
        /// <summary>
        /// 0 places without wiring, 1 wires each row as one group and 2 wires each column as one
        /// group.
        /// </summary>
        public static int ConnectLineMode = 0;
        public static int LineType;
        public static String LineName;
        public RectLayout(ExternalCommandData cmdData, FamilySymbol colSym,Subject subType,int selectTypeIndex)
            : base(cmdData, colSym)
        {
            // The subject type is kept as its integer value; the value 3 triggers the ceiling
            // lookup.
            selectType = (int)subType;
            rectLayoutForm = new DlgRectLayoutForm(cmdData,selectType);
            rectLayoutForm.Show(WelviVio.Revit.Electric.Common.WindowHelper.HWndRevit);
            WelviVio.Revit.Electric.Common.WindowHelper.SendMessageToWndRevit();
            this.selectTypeIndex = selectTypeIndex;
            // The whole pick-and-place loop runs inside the constructor, which returns only after
            // a cancel or an error ends it.
            this.LayOut();
        }
        protected override int LayOut()
        {
            this.CalInsertPosition();
            return 0;
        }

        public void CalInsertPosition()
        {
            while (true)
            {
                // This transaction spans only the picks and the ceiling lookup; equipment is
                // created later in CreateEquipment's own transaction.
                Transaction trans = new Transaction(m_UIdoc.Document, "selectpt");
                trans.Start();
                try
                {
                    FirstPoint = m_uiapp.ActiveUIDocument.Selection.PickPoint("请点取第一个角点");
                    // Cancelling either pick lands in the OperationCanceledException handler,
                    // which closes the dialog and ends the loop.
                    SecondPoint = m_uiapp.ActiveUIDocument.Selection.PickPoint("请点取第二个角点");
                    Row = Convert.ToInt32(rectLayoutForm.nudRowNum.Value);
                    column = Convert.ToInt32(rectLayoutForm.nudColNum.Value);
                    marginRatio = Convert.ToDouble(rectLayoutForm.nudMarginRate.Value);
                    // The dialog holds degrees, and both angles are converted to radians for
                    // Rotate and the insert helpers.
                    RectAngle = Assist.AssistFunc.AngleToRadian(Convert.ToDouble(rectLayoutForm.nudDrawAngle.Value));
                    Angle = Assist.AssistFunc.AngleToRadian(Convert.ToDouble(rectLayoutForm.nudEquipAngle.Value));
                    if (rectLayoutForm.rbNoMiss.Checked == true)
                    {
                        DislocationMode = 0;
                    }
                    else if (rectLayoutForm.rbRowMiss.Checked == true)
                    {
                        DislocationMode = 1;
                    }
                    else if (rectLayoutForm.rbColMiss.Checked == true)
                    {
                        DislocationMode = 2;
                    }
                    if (rectLayoutForm.rbNoLine.Checked == true)
                    {
                        ConnectLineMode = 0;
                    }
                    else if (rectLayoutForm.rbRowLine.Checked == true)
                    {
                        ConnectLineMode = 1;
                    }
                    else if (rectLayoutForm.rbColLine1.Checked == true)
                    {
                        ConnectLineMode = 2;
                    }
                    LineType = rectLayoutForm.cmbWireType.SelectedIndex;
                    LineName = rectLayoutForm.cmbWireType.SelectedItem.ToString();


                    // Index 0 forces the elevation to 0. Otherwise the offset text is parsed, and
                    // a parse failure leaves the previous static value in place.
                    if (selectTypeIndex == 0)
                    {
                        DlgRectLayoutForm.elevations = 0.0;
                    }
                    else
                    {
                        try
                        {
                            DlgRectLayoutForm.elevations = Convert.ToDouble(rectLayoutForm.tbLevelOffet.Text);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (this.selectType == 3)
                    {
                        // Searches for a ceiling using the two picked corners. When none is found,
                        // the transaction is rolled back, the dialog is closed and the command
                        // ends.
                        this.ceiling = CmdPlaceParent.FilterCeiling(m_UIdoc.Document, FirstPoint, SecondPoint);
                        if (this.ceiling == null)
                        {
                            trans.RollBack();
                            rectLayoutForm.Close();
                            break;
                        }
                    }
                    trans.Commit();
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    trans.Commit();
                    rectLayoutForm.Close();
                    break;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "鸿业提示！");
                    trans.RollBack();
                    rectLayoutForm.Close();
                    break;
                }
                // Runs after the pick transaction has been committed, once per pass, so every
                // rectangle is placed in its own transaction.
                this.CreateEquipment();




            }
        }

        /// <summary>
        /// Wraps one grid placement in a transaction. It commits when the selected insert method
        /// returns true and rolls back when it returns false or throws. Exceptions are swallowed,
        /// so the caller's loop continues either way, and the return value is always 0.
        /// </summary>
        public int CreateEquipment()
        {
            Transaction trans = new Transaction(m_document, "temp");
            trans.Start();
            try
            {
                Boolean Result = false;
                // A DislocationMode outside 0 to 2 calls no insert method, leaving Result false
                // and the empty transaction rolled back.
                if (RectLayout.DislocationMode == 0)
                {
                    Result = this.InsertEquipmentByNoMiss(this.FirstPoint, this.SecondPoint, this.ceiling, this.familySymbol);
                }
                else if (RectLayout.DislocationMode == 1)
                {
                    Result = this.InsertEquipmentByRowMiss(this.FirstPoint, this.SecondPoint, this.ceiling, this.familySymbol);
                }
                else if (RectLayout.DislocationMode == 2)
                {
                    Result = this.InsertEquipmentByColMiss(this.FirstPoint, this.SecondPoint, this.ceiling, this.familySymbol);
                }
                if (Result)
                {
                    trans.Commit();
                }
                else
                {
                    trans.RollBack();
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                trans.Commit();
                return 0;
            }
            catch (Exception)
            {
                trans.RollBack();
                return 0;
            }

            return 0;
        }
        /// <summary>
        /// Rotates vect by angle radians about axis using the Rodrigues matrix R = a·aᵀ + cos θ (I
        /// − a·aᵀ) + sin θ [a]×, which presumes a unit-length axis. With the Z axis used here, x' =
        /// x cos θ − y sin θ, y' = x sin θ + y cos θ and z is unchanged. For example, (1,0,0)
        /// rotated by π/2 gives (0,1,0).
        /// </summary>
        public XYZ Rotate(XYZ vect, XYZ axis, Double angle)
        {
            double u = axis.X;
            double v = axis.Y;
            double w = axis.Z;
            double[,] mat1;
            double[,] mat2;
            double[,] mat3;
            double[,] mat4;
            // Outer product a·aᵀ: the part of the vector along the axis, which rotation leaves
            // unchanged.
            double[,] matRotation = {
                {u*u,  u*v,  u*w},
                {v*u,  v*v,  v*w},
                {w*u,  w*v,  w*w}
            };
            mat1 = matRotation;

            // Cross-product matrix [a]×; multiplying by it gives axis × vect.
            double[,] matRotation1 = {
                {0.0, -w,   v},
                {w,  0.0, -u},
                {-v,   u, 0.0}
            };

            mat2 = matRotation1;

            // I − a·aᵀ projects onto the plane perpendicular to the axis; this part is scaled by
            // cos θ.
            double[,] matRotation2 = {
                 {1- mat1[0, 0],   - mat1[0, 1],   - mat1[0, 2]},
                 { - mat1[1, 0], 1 - mat1[1, 1],   - mat1[1, 2]},
                 { - mat1[2, 0],   - mat1[2, 1], 1 - mat1[2, 2]}
            };
            mat3 = matRotation2;

            // Sum of the three parts weighted by 1, cos θ and sin θ gives the full rotation
            // matrix, which is then applied to vect.
            double[,] matRotation3 = {
                {mat1[0, 0] + Math.Cos(angle) * mat3[0, 0] + Math.Sin(angle) * mat2[0, 0],
                mat1[0, 1] + Math.Cos(angle) * mat3[0, 1] + Math.Sin(angle) * mat2[0, 1],
                mat1[0, 2] + Math.Cos(angle) * mat3[0, 2] + Math.Sin(angle) * mat2[0, 2]},

                {mat1[1, 0] + Math.Cos(angle) * mat3[1, 0] + Math.Sin(angle) * mat2[1, 0],
                mat1[1, 1] + Math.Cos(angle) * mat3[1, 1] + Math.Sin(angle) * mat2[1, 1],
                mat1[1, 2] + Math.Cos(angle) * mat3[1, 2] + Math.Sin(angle) * mat2[1, 2]},

                { mat1[2, 0] + Math.Cos(angle) * mat3[2, 0] + Math.Sin(angle) * mat2[2, 0],
                mat1[2, 1] + Math.Cos(angle) * mat3[2, 1] + Math.Sin(angle) * mat2[2, 1],
                mat1[2, 2] + Math.Cos(angle) * mat3[2, 2] + Math.Sin(angle) * mat2[2, 2]}
            };
            mat4 = matRotation3;

            XYZ vNew = new XYZ(mat4[0, 0] * vect.X + mat4[0, 1] * (vect.Y) + mat4[0, 2] * (vect.Z),
                mat4[1, 0] * (vect.X) + mat4[1, 1] * (vect.Y) + mat4[1, 2] * (vect.Z),
                mat4[2, 0] * (vect.X) + mat4[2, 1] * (vect.Y) + mat4[2, 2] * (vect.Z));
            return vNew;
        }
        /// <summary>
        /// 选择天花板
        /// </summary>
        /// <returns></returns>
        private CeilingAndFloor SelectCeiling()
        {
            CeilingAndFloor ceiling = null;
            try
            {
            Assist.CeilingFilter filter = new Assist.CeilingFilter();
            Reference reference = this.m_UIdoc.Selection.PickObject(ObjectType.Element, filter, "请选择天花板对象");
            if (reference != null)
            {
                // The as cast yields null when the picked element is not a CeilingAndFloor, and
                // cancelling the pick also returns null.
                ceiling = m_document.GetElement(reference) as CeilingAndFloor;
            }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
            return ceiling;
        }
        private bool InsertEquipmentByNoMiss(XYZ pt1, XYZ pt2, CeilingAndFloor ceiling, FamilySymbol colSym)
        {
            XYZ vect12 = pt2.Subtract(pt1);
            double len = vect12.GetLength();
            // Rotating the unit diagonal by −RectAngle and rebuilding pt2 at the same distance
            // puts the rectangle into an axis-aligned frame about pt1. The side lengths can then
            // be read as X and Y differences.
            XYZ dir = Rotate(vect12.Divide(len), new XYZ(0, 0, 1), -RectAngle);
            pt2 = pt1.Add(dir.Multiply(len));
            double xWidth = Math.Abs(pt1.X - pt2.X);
            double yWidth = Math.Abs(pt1.Y - pt2.Y);
            // n items with a margin of m spacings at each edge span n − 1 + 2m spacings. For
            // example, with a side of 10, Row 3 and m 0.5, yTrans is 10/3 and the rows sit at
            // 1.67, 5 and 8.33 above the lower edge.
            double yTrans = yWidth / (RectLayout.Row + RectLayout.marginRatio * 2 - 1);
            double xTrans = xWidth / (RectLayout.column + RectLayout.marginRatio * 2 - 1);
            // The grid starts at the lower-left corner of the axis-aligned rectangle plus one
            // margin in each direction.
            double x = Math.Min(pt1.X, pt2.X) + xTrans * RectLayout.marginRatio;
            double y = Math.Min(pt1.Y, pt2.Y) + yTrans * RectLayout.marginRatio;
            double z = pt1.Z;
            List<XYZ> pointlist = new List<XYZ>();
            // In mode 0, every point goes to a single InsertLights call with wiring off. Modes 1
            // and 2 make one wired call per row or per column.
            if (ConnectLineMode == 0)
            {
                for (int i = 0; i < Row; i++)
                {
                    for (int j = 0; j < column; j++)
                    {
                        double yTemp = y + yTrans * i;
                        double xTemp = x + xTrans * j;
                        pointlist.Add(new XYZ(xTemp, yTemp, z));
                    }
                }
                // Unit-height vertical line through pt1, passed to TransformLights along with
                // RectAngle.
                Line GuideLine = m_uiapp.Application.Create.NewLineBound(pt1, new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                // Each group is placed inside a sub-transaction nested in CreateEquipment's
                // transaction, so a later rollback there removes it as well.
                SubTransaction subTransAction = new SubTransaction(m_document);
                subTransAction.Start();
                // The wire type is read straight from the dialog's combo box here, not from the
                // static LineName field.
                TransformLights(InsertLights(pointlist, false, DlgRectLayoutForm.elevations, ceiling, rectLayoutForm.cmbWireType.SelectedItem.ToString(), Angle), GuideLine, RectAngle);
                subTransAction.Commit();
            }
            else if (ConnectLineMode == 1)
            {
                for (int i = 0; i < Row; i++)
                {
                    pointlist.Clear();
                    for (int j = 0; j < column; j++)
                    {
                        double yTemp = y + yTrans * i;
                        double xTemp = x + xTrans * j;
                        pointlist.Add(new XYZ(xTemp, yTemp, z));
                    }
                    Line GuideLine = m_uiapp.Application.Create.NewLineBound(pt1, new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                    SubTransaction subTransAction = new SubTransaction(m_document);
                    subTransAction.Start();
                    TransformLights(InsertLights(pointlist, true, DlgRectLayoutForm.elevations, ceiling, rectLayoutForm.cmbWireType.SelectedItem.ToString(), Angle), GuideLine, RectAngle);
                    subTransAction.Commit();
                }
            }
            else if (ConnectLineMode == 2)
            {
                for (int j = 0; j < column; j++)
                {
                    pointlist.Clear();
                    for (int i = 0; i < Row; i++)
                    {
                        double xTemp = x + xTrans * j;
                        double yTemp = y + yTrans * i;
                        pointlist.Add(new XYZ(xTemp, yTemp, z));
                    }
                    Line GuideLine = m_uiapp.Application.Create.NewLineBound(pt1, new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                    SubTransaction subTransAction = new SubTransaction(m_document);
                    subTransAction.Start();
                    TransformLights(InsertLights(pointlist, true, DlgRectLayoutForm.elevations, ceiling, rectLayoutForm.cmbWireType.SelectedItem.ToString(), Angle), GuideLine, RectAngle);
                    subTransAction.Commit();
                }
            }
            return true;
        }
        private bool InsertEquipmentByRowMiss(XYZ pt1, XYZ pt2, CeilingAndFloor ceiling, FamilySymbol colSym)
        {
            XYZ vect12 = pt2.Subtract(pt1);
            double len = vect12.GetLength();
            XYZ dir = Rotate(vect12.Divide(len), new XYZ(0.0, 0.0, 1.0), -(RectAngle));
            pt2 = pt1.Add(dir.Multiply(len));
            double xWidth = Math.Abs(pt1.X - pt2.X);
            double yWidth = Math.Abs(pt1.Y - pt2.Y);
            double yTrans = yWidth / (RectLayout.Row + RectLayout.marginRatio * 2 - 1);
            double xTrans = xWidth / (RectLayout.column + RectLayout.marginRatio * 2 - 1);
            double x = Math.Min(pt1.X, pt2.X) + xTrans * RectLayout.marginRatio;
            double y = Math.Min(pt1.Y, pt2.Y) + yTrans * RectLayout.marginRatio;
            double z = pt1.Z;
            List<XYZ> pointlist = new List<XYZ>();
            if (ConnectLineMode == 0)
            {
                for (int i = 0; i < Row; i++)
                {
                    for (int j = 0; j < column; j++)
                    {
                        // Rows where IsOdd reports false keep the plain grid. The other rows shift
                        // half a spacing in X and drop their last column so the shifted row stays
                        // inside the rectangle. For example, with 4 columns, a shifted row holds
                        // points at 0.5, 1.5 and 2.5 spacings.
                        if (Assist.AssistFunc.IsOdd(i) == false)
                        {
                            double yTemp = y + yTrans * i;
                            double xTemp = x + xTrans * j;
                            pointlist.Add(new XYZ(xTemp, yTemp, z));
                        }
                        else
                        {
                            double yTemp = y + yTrans * i;
                            double xTemp = x + xTrans * (j + 0.5);
                            if (j != column - 1)
                            {
                                pointlist.Add(new XYZ(xTemp, yTemp, z));
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                }
                Line GuideLine = m_uiapp.Application.Create.NewLineBound(pt1, new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                SubTransaction subTransAction = new SubTransaction(m_document);
                subTransAction.Start();
                TransformLights(InsertLights(pointlist, false, DlgRectLayoutForm.elevations, ceiling, rectLayoutForm.cmbWireType.SelectedItem.ToString(), Angle), GuideLine, RectAngle);
                subTransAction.Commit();
            }
            else if (ConnectLineMode == 1)
            {
                // Each row, shifted or not, is cleared and wired as its own group.
                for (int i = 0; i < Row; i++)
                {
                    pointlist.Clear();
                    for (int j = 0; j < column; j++)
                    {
                        if (Assist.AssistFunc.IsOdd(i) == false)
                        {

                            double yTemp = y + yTrans * i;
                            double xTemp = x + xTrans * j;
                            pointlist.Add(new XYZ(xTemp, yTemp, z));

                        }
                        else
                        {
                            double yTemp = y + yTrans * i;
                            double xTemp = x + xTrans * (j + 0.5);
                            if (j != column - 1)
                            {
                                pointlist.Add(new XYZ(xTemp, yTemp, z));
                            }
                        }
                    }
                    Line GuideLine = m_uiapp.Application.Create.NewLineBound(pt1, new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                    SubTransaction subTransAction = new SubTransaction(m_document);
                    subTransAction.Start();
                    TransformLights(InsertLights(pointlist, true, DlgRectLayoutForm.elevations, ceiling, rectLayoutForm.cmbWireType.SelectedItem.ToString(), Angle), GuideLine, RectAngle);
                    subTransAction.Commit();

                }
            }
            else if (ConnectLineMode == 2)
            {
                // Within each column, the unshifted points and the half-step points to their right
                // go into separate lists. Each list is wired as its own run, so the two never
                // join. The last column contributes no shifted points.
                List<XYZ> pointlist2 = new List<XYZ>();
                for (int j = 0; j < column; j++)
                {
                    pointlist.Clear();
                    pointlist2.Clear();
                    for (int i = 0; i < Row;i++)
                    {
                        if (Assist.AssistFunc.IsOdd(i) == false)
                        {

                            double xTemp = x + xTrans * j;
                            double yTemp = y + yTrans * i;
                            pointlist.Add(new XYZ(xTemp, yTemp, z));
                        }
                        else
                        {
                            double xTemp = x + xTrans *( j + 0.5);
                            double yTemp = y + yTrans * i;
                            if (j != column-1)
                            {
                                pointlist2.Add(new XYZ(xTemp, yTemp, z));
                            }                            
                        }
                    }
                    Line GuideLine = m_uiapp.Application.Create.NewLineBound(pt1, new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                    SubTransaction subTransAction = new SubTransaction(m_document);
                    subTransAction.Start();
                    TransformLights(InsertLights(pointlist, true, DlgRectLayoutForm.elevations, ceiling, rectLayoutForm.cmbWireType.SelectedItem.ToString(), Angle), GuideLine, RectAngle);
                    TransformLights(InsertLights(pointlist2, true, DlgRectLayoutForm.elevations, ceiling, rectLayoutForm.cmbWireType.SelectedItem.ToString(), Angle), GuideLine, RectAngle);
                    subTransAction.Commit();
                }
            }
            return true;
        }
        private bool InsertEquipmentByColMiss(XYZ pt1, XYZ pt2, CeilingAndFloor ceiling, FamilySymbol colSym)
        {
            XYZ vect12 = pt2.Subtract(pt1);
            double len = vect12.GetLength();
            XYZ dir = Rotate(vect12.Divide(len), new XYZ(0.0, 0.0, 1.0), -(RectAngle));
            pt2 = pt1.Add(dir.Multiply(len));
            double xWidth = Math.Abs(pt1.X - pt2.X);
            double yWidth = Math.Abs(pt1.Y - pt2.Y);
            double yTrans = yWidth / (RectLayout.Row + RectLayout.marginRatio * 2 - 1);
            double xTrans = xWidth / (RectLayout.column + RectLayout.marginRatio * 2 - 1);
            double x = Math.Min(pt1.X, pt2.X) + xTrans * RectLayout.marginRatio;
            double y = Math.Min(pt1.Y, pt2.Y) + yTrans * RectLayout.marginRatio;
            double z = pt1.Z;
            List<XYZ> pointlist = new List<XYZ>();
            if (ConnectLineMode == 0)
            {
                for (int i = 0; i < Row; i++)
                {
                    for (int j = 0; j < column; j++)
                    {
                        // Mirror of the row stagger: columns where IsOdd reports false keep the
                        // plain grid. The other columns shift half a spacing in Y and drop their
                        // last row.
                        if (Assist.AssistFunc.IsOdd(j) == false)
                        {
                            double yTemp = y + yTrans * i;
                            double xTemp = x + xTrans * j;
                            pointlist.Add(new XYZ(xTemp, yTemp, z));
                        }
                        else
                        {
                            double yTemp = y + yTrans * (i + 0.5);
                            double xTemp = x + xTrans * j;
                            if (i != Row - 1)
                            {
                                pointlist.Add(new XYZ(xTemp, yTemp, z));
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                }
                Line GuideLine = m_uiapp.Application.Create.NewLineBound(pt1, new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                SubTransaction subTransAction = new SubTransaction(m_document);
                subTransAction.Start();
                TransformLights(InsertLights(pointlist, false, DlgRectLayoutForm.elevations, ceiling, rectLayoutForm.cmbWireType.SelectedItem.ToString(), Angle), GuideLine, RectAngle);
                subTransAction.Commit();
            }
            else if (ConnectLineMode == 1)
            {
                // Within each row, points from unshifted columns and points from shifted columns
                // are split into two lists. Each list is wired separately because their Y values
                // differ by half a spacing. The last row contributes no shifted points.
                List<XYZ> pointlist2 = new List<XYZ>();
                for (int i = 0; i < Row; i++)
                {
                    pointlist.Clear();
                    pointlist2.Clear();
                    for (int j = 0; j < column; j++)
                    {
                        if (Assist.AssistFunc.IsOdd(j) == false)
                        {
                            double yTemp = y + yTrans * i;
                            double xTemp = x + xTrans * j;
                            pointlist.Add(new XYZ(xTemp, yTemp, z));
                        }
                        else
                        {
                            double yTemp = y + yTrans * (i + 0.5);
                            double xTemp = x + xTrans * j;
                            if (i != Row - 1)
                            {
                                pointlist2.Add(new XYZ(xTemp, yTemp, z));
                            }
                        }
                    }
                    Line GuideLine = m_uiapp.Application.Create.NewLineBound(pt1, new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                    SubTransaction subTransAction = new SubTransaction(m_document);
                    subTransAction.Start();
                    TransformLights(InsertLights(pointlist, true, DlgRectLayoutForm.elevations, ceiling, rectLayoutForm.cmbWireType.SelectedItem.ToString(), Angle), GuideLine, RectAngle);
                    TransformLights(InsertLights(pointlist2, true, DlgRectLayoutForm.elevations, ceiling, rectLayoutForm.cmbWireType.SelectedItem.ToString(), Angle), GuideLine, RectAngle);
                    subTransAction.Commit();
                }
            }
            else if (ConnectLineMode == 2)
            {
                // Every point in a column shares the same shift, so each column is wired as one
                // group. Shifted columns hold one point fewer than the rest.
                for (int j = 0; j < column; j++)
                {
                    pointlist.Clear();
                    for (int i = 0; i < Row; i++)
                    {
                        if (Assist.AssistFunc.IsOdd(j) == false)
                        {
                            double xTemp = x + xTrans * j;
                            double yTemp = y + yTrans * i;
                            pointlist.Add(new XYZ(xTemp, yTemp, z));
                        }
                        else
                        {
                            double xTemp = x + xTrans * j;
                            double yTemp = y + yTrans * (i+0.5);
                            if (i != Row - 1)
                            {
                                pointlist.Add(new XYZ(xTemp, yTemp, z));
                            }
                        }
                    }
                    Line GuideLine = m_uiapp.Application.Create.NewLineBound(pt1, new XYZ(pt1.X, pt1.Y, pt1.Z + 1));
                    SubTransaction subTransAction = new SubTransaction(m_document);
                    subTransAction.Start();
                    TransformLights(InsertLights(pointlist, true, DlgRectLayoutForm.elevations, ceiling, rectLayoutForm.cmbWireType.SelectedItem.ToString(), Angle), GuideLine, RectAngle);
                    subTransAction.Commit();
                }
            }
            return true;
        }
    }
}
