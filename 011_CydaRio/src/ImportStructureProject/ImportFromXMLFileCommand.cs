/*
 * Revit external command that imports from an XML file without first asking which source to use.
 * It hands ImportFromXMLFile an empty file name and returns its result.
 */
#region Namespaces
using System;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using System.Windows.Forms;
#endregion

namespace CydaRio.ImportStructureProject
{
	[Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
	[Autodesk.Revit.Attributes.Regeneration(RegenerationOption.Manual)]
    public class ImportFromXMLFileCommand : IExternalCommand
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
                // This command only ever passes the empty string, while StructureImport passes the
                // name chosen in its dialog.
                Result rs = impor.ImportFromXMLFile("", ref msg);
                if (rs != Result.Succeeded)
                    return rs;
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // Exceptions, including the one for a null cmdData, end as Result.Failed with
                // their text in msg.
                msg = ex.Message;
                return Result.Failed;
            }
        }
    }
}
