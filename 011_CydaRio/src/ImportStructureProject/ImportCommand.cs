/*
 * Revit external command that runs the database import in one step. It builds an Importer from the
 * command data and returns whatever ImportFromDatabase reports. Any exception, including the
 * null-argument check, becomes Result.Failed with the exception text in msg.
 */
#region Namespaces
using System;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using System.Windows.Forms;
using Assist;
#endregion

namespace CydaRio.ImportStructureProject
{
	[Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
	[Autodesk.Revit.Attributes.Regeneration(RegenerationOption.Manual)]
    public class ImportCommand : IExternalCommand
    {
        public Result Execute(
          ExternalCommandData cmdData,
          ref string msg,
          ElementSet elems)
        {
            try
            {
                if (null == cmdData)
                    throw new ArgumentNullException("commandData");
                Importer impor = new Importer(cmdData);
                Result rs = impor.ImportFromDatabase(ref msg);
                // Any non-success status from the importer is returned to Revit unchanged.
                if (rs != Result.Succeeded)
                    return rs;
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return Result.Failed;
            }
        }
    }
}
