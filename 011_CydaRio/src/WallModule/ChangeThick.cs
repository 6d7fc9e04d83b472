/*
 * Lets the user pick a wall and opens a thickness dialog for it, prefilled with the width of its
 * insulation layer in millimetres. A transaction is started before the pick. It is committed once
 * the dialog is shown or when the pick is cancelled, and rolled back on any other exception, which
 * returns Failed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Diagnostics;
using WelviVio.LorlaRen;

namespace CydaRio.WallModule
{
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public class ChangeThick : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            Transaction transaction = new Transaction(cmdData.Application.ActiveUIDocument.Document, this.ToString());
            transaction.Start();

            try
            {
                double newThick = 0;

                //过滤墙体
                Wall1Filter wallFilter = new Wall1Filter();
                Reference pickRef = cmdData.Application.ActiveUIDocument.Selection.PickObject(ObjectType.Element, wallFilter, "请选择要改变保温层厚度的墙体：");
                Wall wall = cmdData.Application.ActiveUIDocument.Document.GetElement(pickRef) as Wall;
                WallType wallType = wall.WallType;//get wall type
                  CompoundStructure cs = wallType.GetCompoundStructure();
                IList<CompoundStructureLayer> layers = cs.GetLayers();//CompoundStructure layers
                  foreach (CompoundStructureLayer csl in layers)
                {
                    // With several insulation layers the last one's width is kept; with none the
                    // dialog receives 0.
                    if (csl.Function == MaterialFunctionAssignment.Insulation)
                    {
                        // Layer widths are stored in feet, and 304.8 converts them to millimetres;
                        // e.g. 0.1 ft becomes 30.48 mm.
                        newThick = csl.Width*304.8;
                    }
                }
                // The Revit main window handle becomes the dialog's owner.
                IntPtr ptr = Process.GetCurrentProcess().MainWindowHandle;
                DlgChangeWallThick dlg = new DlgChangeWallThick(cmdData, ref message, elements, wall);
                dlg.m_dNewThick = newThick;
                // Show is modeless and returns at once, so the commit below runs while the dialog
                // is still open, and later changes made from the dialog fall outside this
                // transaction.
                dlg.Show(Control.FromHandle(ptr));

                transaction.Commit();
            }
            catch(Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                transaction.Commit();
                return Result.Cancelled;
            }
            catch (Exception ex)
            {
                transaction.RollBack();
                message = ex.Message;
                return Result.Failed;
            }
            return Result.Succeeded;

        }

    }
}
