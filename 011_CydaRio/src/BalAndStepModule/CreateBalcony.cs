/*
 * Runs an interactive Revit command that builds balconies on the active view's level. A
 * non-blocking options form stays open while the user picks three points in a loop: the first two
 * set the edge against the building, and the third sets the side the balcony projects to. For each
 * accepted set of picks, one transaction creates a rectangular floor and either three parapet
 * walls or one front wall. A second transaction then groups the new elements. Sizes are read from
 * the form's fields on every pass, so edits made between picks apply to the next balcony, and
 * Rotate supplies the vector rotation used to find the projection side.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

using CydaRio.Assist;
using CydaRioKernel;
using CydaRio.LeadToLeader;

namespace CydaRio.BalAndStepModule
{
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    [JournalingAttribute(JournalingMode.NoCommandData)]
    public class CreateBalcony : global::Assist.HYCommandManual
    {
        /// <summary>
        /// Main Revit window handle, stored in a static field on the first run and reused on later
        /// runs, because it is only filled while null.
        /// </summary>
        public static HYTools.WindowHandle _hWndRevit = null;
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(System.IntPtr hwnd, int wMsg, System.IntPtr wParam, System.IntPtr lParam);
        protected override Result HYExcute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Autodesk.Revit.UI.UIApplication UiApp = commandData.Application;
            Autodesk.Revit.UI.UIDocument UiDoc = UiApp.ActiveUIDocument;
            Autodesk.Revit.DB.Document doc = UiDoc.Document;
            if (_hWndRevit == null)
            {
                Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                IntPtr hWndRevit = currentProcess.MainWindowHandle;

                _hWndRevit = new HYTools.WindowHandle(hWndRevit);
            }
            Autodesk.Revit.DB.View doView = doc.ActiveView;
            Level level = doView.GenLevel;
            // The static wall-type and floor-type lists are filled from the document before the
            // form is constructed.
            IListDate.WallTypeList = Helper.GetSystemFamilyElementList<WallType>(doc);
            IListDate.FloorTypeList = Helper.GetSystemFamilyElementList<FloorType>(doc);


            Autodesk.Revit.Creation.Application creApp = UiApp.Application.Create;

            // Show rather than ShowDialog lets the command go straight on to the picking loop
            // while the form stays open, and every pass reads the form's current values.
            CreateBalconyForm createBalconyForm = new CreateBalconyForm(doc);
            createBalconyForm.Show(_hWndRevit);

            int wmClose = 0x00000007;
            SendMessage(_hWndRevit.Handle, wmClose, IntPtr.Zero, IntPtr.Zero);

            Autodesk.Revit.DB.WallType wallType = null;

            // The loop has only one exit: the catch around the three PickPoint calls. Revit throws
            // when the user cancels a pick, and that path rolls back the open transaction, closes
            // the form and ends the command as Succeeded.
            while (true)
            {
                ElementSet baconyEles = new ElementSet();

                XYZ pt1 = null;
                XYZ pt2 = null;
                XYZ pt3 = null;
                Line ln0 = null;
                // The transaction opens before picking so that every path through a pass (cancel,
                // failed check or failed build) ends in RollBack or Commit on it.
                Transaction trans = new Transaction(doc, "createBancony");
                trans.Start();
                try
                {
                    pt1 = UiDoc.Selection.PickPoint("请选择第一个点");
                    pt2 = UiDoc.Selection.PickPoint("请选择第二个点");
                    pt3 = UiDoc.Selection.PickPoint("请选择第三个点确定方向");
                }
                catch (Exception)
                {
                    trans.RollBack();
                    createBalconyForm.Close();
                    return Result.Succeeded;
                }

                // The form's values are in Revit internal feet and are converted to millimetres
                // for these limits. For example, an extension of 1.5 ft is about 457 mm and is
                // rejected, while 1.7 ft (about 518 mm) passes. A rejected pass rolls back and the
                // loop asks for three new points.
                if (global::Assist.AssistFunc.feetToMM(createBalconyForm.wallHeight) < 100.0)
                {
                    MessageBox.Show("栏板高度最低为“100”");
                    trans.RollBack();
                }
                else if (global::Assist.AssistFunc.feetToMM(createBalconyForm.outDistince) < 500.0)
                {
                    MessageBox.Show("伸出距离最少为“500”");
                    trans.RollBack();
                }
                else
                {
                    try
                    {
                        // A bound line through the first two points throws when they coincide;
                        // that case shows a message and restarts the loop with nothing created.
                        ln0 = creApp.NewLine(pt1, pt2, true);
                    }
                    catch (Exception)
                    {
                        TaskDialog.Show("revit", "伸出距离不能为零");
                        trans.RollBack();
                        continue;
                    }

                    wallType = Helper.GetSelectType<Autodesk.Revit.DB.WallType>(doc, createBalconyForm.wallTypestr) as Autodesk.Revit.DB.WallType;
                    Autodesk.Revit.DB.CurveArray baconyCa = new Autodesk.Revit.DB.CurveArray();


                    // Everything is built at the level elevation plus the form's levelElevation
                    // offset, and half the wall type's width is later used to pull wall
                    // centrelines inside the floor outline.
                    double ecZ = level.Elevation;
                    double wallZ = ecZ + createBalconyForm.levelElevation;
                    double wallCenterDis = wallType.Width / 2;

                    if (pt1 != null && pt2 != null)
                    {
                        #region 创建第一道墙
                        // Any exception while creating walls or the floor rolls back the whole
                        // transaction, so a balcony is either built completely or not at all.
                        try
                        {
                            // The picked points are flattened to the build height so that the side
                            // test and the floor outline work in one horizontal plane.
                            XYZ ptt1 = new XYZ(pt1.X, pt1.Y, wallZ);
                            XYZ ptt2 = new XYZ(pt2.X, pt2.Y, wallZ);
                            XYZ ptt3 = new XYZ(pt3.X, pt3.Y, wallZ);

                            XYZ v0 = ptt1 - ptt2;
                            XYZ v1 = ptt3 - ptt2;


                            if (createBalconyForm.outDistince > 0 && createBalconyForm.wallHeight > 0)
                            {
                                Line ln1 = creApp.NewLine(ptt2, ptt3, true);
                                double angl = v0.AngleTo(v1);
                                XYZ vect1 = Rotate(v0, new XYZ(0, 0, 1), angl);

                                XYZ pt33 = ptt2 + vect1.Normalize() * ln1.Length;

                                XYZ pt44 = null;
                                XYZ pt55 = null;
                                XYZ pt66 = null;
                                XYZ pt77 = null;
                                XYZ pt88 = null;
                                XYZ pt99 = null;
                                XYZ vectMove = null;
                                // Decides which side of the pt1–pt2 edge the third point lies on.
                                // AngleTo gives the unsigned angle from v0 to v1, and Rotate turns
                                // v0 counterclockwise about +Z by that angle; landing on ptt3
                                // means ptt3 is counterclockwise of v0. Example: ptt1 (0,0) and
                                // ptt2 (1,0) give v0 (-1,0). With ptt3 (1,-1), pt33 equals ptt3,
                                // so (1,0) is turned by -π/2 to (0,-1). With ptt3 (1,1), pt33 is
                                // (1,-1), so (1,0) is turned by +π/2 to (0,1). In both cases
                                // vectMove points toward the third point.
                                if (!pt33.IsAlmostEqualTo(ptt3))
                                {
                                    vectMove = Rotate(ptt2 - ptt1, new XYZ(0, 0, 1), Math.PI / 2);
                                }
                                else
                                {
                                    vectMove = Rotate(ptt2 - ptt1, new XYZ(0, 0, 1), -Math.PI / 2);
                                }

                                // pt44 and pt55 push the two edge points out by the full extension
                                // and become the floor's far corners.
                                pt44 = ptt2 + vectMove.Normalize() * createBalconyForm.outDistince;
                                pt55 = ptt1 + vectMove.Normalize() * createBalconyForm.outDistince;
                                // pt66 and pt77 move the edge ends half a wall width inward along
                                // the pt1-to-pt2 direction, and pt88 and pt99 carry them out by
                                // the extension less half a width. This places the wall centreline
                                // rectangle half a width inside the floor outline. Example: width
                                // 0.6 ft and extension 5 ft give side walls 0.3 ft in from each
                                // end and a front wall 4.7 ft out.
                                pt66 = new XYZ(pt1.X + (wallCenterDis * ln0.Direction.X), pt1.Y + (wallCenterDis * ln0.Direction.Y), wallZ);
                                pt77 = new XYZ(pt2.X - (wallCenterDis * ln0.Direction.X), pt2.Y - (wallCenterDis * ln0.Direction.Y), wallZ);
                                pt88 = pt77 + vectMove.Normalize() * (createBalconyForm.outDistince - wallCenterDis);
                                pt99 = pt66 + vectMove.Normalize() * (createBalconyForm.outDistince - wallCenterDis);
                                Line ln2 = creApp.NewLine(pt77, pt88, true);
                                Line ln3 = creApp.NewLine(pt88, pt99, true);
                                Line ln4 = creApp.NewLine(pt99, pt66, true);

                                // For the "凸阳台" type, walls run along both sides (ln2, ln4) and
                                // the front (ln3); any other type value gets only the front wall
                                // on ln3. Each wall goes into baconyEles so it can be grouped.
                                if (createBalconyForm.BalconyType == "凸阳台")
                                {
                                    Autodesk.Revit.DB.Wall balconyWall1 = global::Assist.RevitVersionFuncs.NewWall(doc, ln2, wallType, level, createBalconyForm.wallHeight, createBalconyForm.levelElevation, true, true);
                                    Autodesk.Revit.DB.Wall balconyWall2 = global::Assist.RevitVersionFuncs.NewWall(doc, ln3, wallType, level, createBalconyForm.wallHeight, createBalconyForm.levelElevation, true, true);
                                    Autodesk.Revit.DB.Wall balconyWall3 = global::Assist.RevitVersionFuncs.NewWall(doc, ln4, wallType, level, createBalconyForm.wallHeight, createBalconyForm.levelElevation, true, true);
                                    baconyEles.Insert(balconyWall1);
                                    baconyEles.Insert(balconyWall2);
                                    baconyEles.Insert(balconyWall3);
                                }
                                else
                                {
                                    Autodesk.Revit.DB.Wall balconyWall4 = global::Assist.RevitVersionFuncs.NewWall(doc, ln3, wallType, level, createBalconyForm.wallHeight, createBalconyForm.levelElevation, true, true);
                                    baconyEles.Insert(balconyWall4);
                                }
                                ////创建过道
                                Line ln5 = creApp.NewLineBound(ptt1, ptt2);
                                Line ln6 = creApp.NewLineBound(ptt2, pt44);
                                Line ln7 = creApp.NewLineBound(pt44, pt55);
                                Line ln8 = creApp.NewLineBound(pt55, ptt1);
                                // Appended in order so the profile runs ptt1, ptt2, pt44, pt55 and
                                // back to ptt1; NewFloor needs a closed, continuous loop.
                                baconyCa.Append(ln5);
                                baconyCa.Append(ln6);
                                baconyCa.Append(ln7);
                                baconyCa.Append(ln8);
                            }
                            #endregion

                            #region 创建过道
                            Autodesk.Revit.DB.FloorType floorType = Helper.GetSelectType<Autodesk.Revit.DB.FloorType>(doc, createBalconyForm.floorType) as Autodesk.Revit.DB.FloorType;
                            Autodesk.Revit.DB.Floor baconyFloor = doc.Create.NewFloor(baconyCa, floorType, level, true);
                            baconyEles.Insert(baconyFloor);
                            #endregion

                            trans.Commit();
                        }
                        catch (Exception)
                        {
                            trans.RollBack();
                        }

                        // Grouping runs in its own transaction after the build; if it fails, only
                        // the grouping is rolled back and the walls and floor remain ungrouped.
                        Autodesk.Revit.DB.Transaction trans1 = new Autodesk.Revit.DB.Transaction(doc, "makegroup");
                        trans1.Start();
                        try
                        {
                            global::Assist.RevitVersionFuncs.NewGroup(doc, baconyEles);
                            trans1.Commit();
                        }
                        catch (Exception)
                        {
                            trans1.RollBack();
                        }
                    }
                    else
                    {

                        TaskDialog.Show("revit", "伸出距离不能为零");
                        if (trans.GetStatus() == TransactionStatus.Started) trans.RollBack();

                    }
                }
            }
        }
        /// <summary>
        /// Rotates vect by angle radians about axis using Rodrigues' formula in matrix form: the
        /// axis outer product a, plus cos(angle) times (identity minus a), plus sin(angle) times
        /// the cross-product matrix b. The axis must have unit length for the result to be a pure
        /// rotation. Example: Rotate((1,0,0), (0,0,1), π/2) gives fina rows (0,-1,0), (1,0,0) and
        /// (0,0,1), so the result is (0,1,0), a counterclockwise turn seen from +Z.
        /// </summary>
        public Autodesk.Revit.DB.XYZ Rotate(Autodesk.Revit.DB.XYZ vect, Autodesk.Revit.DB.XYZ axis, double angle)
        {
            double AxisX = axis.X;
            double AxisY = axis.Y;
            double AxisZ = axis.Z;

            double[,] a = new double[3, 3]
            {
                {AxisX*AxisX,AxisX*AxisY,AxisX*AxisZ },
                {AxisY*AxisX,AxisY*AxisY,AxisY*AxisZ },
                {AxisZ*AxisX,AxisZ*AxisY,AxisZ*AxisZ },
            };
            double[,] b = new double[3, 3]
            {
                    {0,-AxisZ,AxisY },
                    {AxisZ,0,-AxisX },
                    {-AxisY,AxisX,0 },
                };
            double[,] ide = new double[3, 3]
            {
                { 1 - a[0, 0], -a[0, 1], -a[0, 2]},
                { -a[1, 0], 1 - a[1,1], -a[1, 2]},
                { -a[2, 0], -a[2, 1], 1 - a[2, 2] },
            };

            double[,] fina = new double[3, 3]
            {
                { a[0,0]+ Math.Cos(angle)*ide[0,0]+Math.Sin(angle)*b[0, 0],a[0,1]+ Math.Cos(angle)*ide[0,1]+Math.Sin(angle)*b[0, 1],a[0,2]+ Math.Cos(angle)*ide[0,2]+Math.Sin(angle)*b[0, 2]},
                { a[1,0]+ Math.Cos(angle)*ide[1,0]+Math.Sin(angle)*b[1, 0], a[1,1]+Math.Cos(angle)*ide[1, 1]+Math.Sin(angle)*b[1,1], a[1,2]+Math.Cos(angle)*ide[1, 2]+Math.Sin(angle)*b[1, 2]},
                { a[2,0]+ Math.Cos(angle)*ide[2,0]+Math.Sin(angle)*b[2, 0], a[2,1]+Math.Cos(angle)*ide[2, 1]+Math.Sin(angle)*b[2,1], a[2,2]+Math.Cos(angle)*ide[2, 2]+Math.Sin(angle)*b[2, 2]},
            };

            return new Autodesk.Revit.DB.XYZ(fina[0, 0] * vect.X + fina[0, 1] * vect.Y + fina[0, 2] * vect.Z,
                                          fina[1, 0] * vect.X + fina[1, 1] * vect.Y + fina[1, 2] * vect.Z,
                                          fina[2, 0] * vect.X + fina[2, 1] * vect.Y + fina[2, 2] * vect.Z);
        }
    }
}
