/*
 * Revit command that opens AutoSaveForm and applies the user's choices to the already-running
 * AutoSaveApp. It scans the loaded external applications for that instance, because the timer and
 * backup cap live there, and fails with a message when none is found. On OK it pushes the on/off
 * flag, the interval in milliseconds and the file count. The form itself writes the settings file
 * while closing. Any exception is reported through msg with Result.Failed.
 */
using System;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Selection;

namespace HYTools
{
    [TransactionAttribute(TransactionMode.Automatic)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public class CmdAutoSave : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            try
            {
                if (null == cmdData)
                {
                    throw new ArgumentNullException("commandData");
                }

                AutoSaveApp app = null;
                ExternalApplicationArray applications = cmdData.Application.LoadedApplications;
                for (int ii = 0; ii < applications.Size; ii++)
                {

                    IExternalApplication extApp = applications[ii];
                    try
                    {
                        // Casting any other loaded application throws InvalidCastException, which
                        // the catch below swallows so the scan moves on to the next entry.
                        AutoSaveApp tmp = (AutoSaveApp)extApp;
                        if (null != tmp)
                        {
                            app = tmp;
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        string stemp = ex.Message;
                    }
                }

                if (null == app)
                {
                    msg = "未加载TestBIMApp";
                    return Autodesk.Revit.UI.Result.Failed;

                }

                AutoSaveForm autoSaveMdg = new AutoSaveForm();

                // Settings are applied only on OK; Cancel leaves the running timer and cap
                // unchanged.
                if (autoSaveMdg.ShowDialog() == DialogResult.OK)
                {
                    app.SetAutoSaveMark(autoSaveMdg.AutoSave);
                    app.SetTimerInterval(autoSaveMdg.Interval);
                    app.SetFileCount(autoSaveMdg.FileCount);

                }


                return Autodesk.Revit.UI.Result.Succeeded;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }

        } 
    }
}
