/*
 * Revit external command that asks the user for the import source and then imports from it. A
 * DlgSynergyType dialog is loaded with settings stored under the key "StructureImport" and shown
 * modally. On OK, the settings are saved back under the same key. SynergyType 0 then imports the
 * chosen XML file and 1 imports from the database, each through a new Importer.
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
    #region Command


    [Autodesk.Revit.Attributes.Transaction(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(RegenerationOption.Manual)]
    public class StructureImport : IExternalCommand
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

                DlgSynergyType dlgSynergy = new DlgSynergyType(1);
                dlgSynergy.ReadDlgData("StructureImport");
                // Closing the dialog any way other than OK skips the import and still returns
                // Succeeded.
                if (dlgSynergy.ShowDialog() == DialogResult.OK)
                {
                    dlgSynergy.SaveDlgData("StructureImport");
                    // A SynergyType other than 0 or 1 imports nothing and also returns Succeeded.
                    if (dlgSynergy.SynergyType == 0)
                    {
                        Importer impor = new Importer(cmdData);
                        Result rs = impor.ImportFromXMLFile(dlgSynergy.FileName, ref msg);
                        if (rs != Result.Succeeded)
                            return rs;
                    }
                    else if (dlgSynergy.SynergyType == 1)
                    {
                        Importer impor = new Importer(cmdData);
                        Result rs = impor.ImportFromDatabase(ref msg);
                        if (rs != Result.Succeeded)
                            return rs;
                    }
                }
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // Exceptions from the dialog or the importer end here with their text in msg.
                msg = ex.Message;
                return Result.Failed;
            }
        }
    }
    #endregion
}
