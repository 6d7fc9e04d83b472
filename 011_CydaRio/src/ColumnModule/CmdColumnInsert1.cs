/*
 * Places columns by reopening a modal settings dialog after every placement round until the user
 * cancels. Each round copies the dialog settings into one ColumnDatum that persists across rounds,
 * resolves the level of the active view and converts units. It then builds a fresh ColumnCreator
 * and runs its create method for the chosen mode inside a temporary transaction. That transaction
 * is committed on Succeeded and rolled back on Cancelled or Failed, and then the dialog is shown
 * again. An exception ends the command with a message box and Failed.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Selection;
using DataDefine = CydaRio.ColumnModule.DataDefine;
using CydaRio.Assist;

namespace CydaRio.ColumnModule
{
    [TransactionAttribute(TransactionMode.Manual), 
    RegenerationAttribute(RegenerationOption.Manual)]
    public class CmdColumnInsert1 : global::Assist.HYCommandManual
    {
        protected override Autodesk.Revit.UI.Result HYExcute(Autodesk.Revit.UI.ExternalCommandData cmdData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            try
            {
                ColumnDatum columnData = new ColumnDatum();
                int insertType = 0;
                using (DlgColumnInsert frmColumnInsert = new DlgColumnInsert(m_uiApp))
                {
                    while (true)
                    {
                        // The same dialog instance is shown modally each round, so its fields keep
                        // the values from the previous round.
                        DialogResult ret = frmColumnInsert.ShowDialog();

                        if (ret == DialogResult.Cancel)
                        {
                            return Autodesk.Revit.UI.Result.Succeeded;
                        }

                        // A result other than OK or Cancel leaves columnData holding the previous
                        // round's settings, while the insert type is still read again.
                        if (ret == DialogResult.OK)
                        {
                            columnData.colSym = frmColumnInsert.m_colSym;
                            columnData.xOffset = frmColumnInsert.m_xOffset;
                            columnData.yOffset = frmColumnInsert.m_yOffset;
                            columnData.angle = frmColumnInsert.m_angle;
                            columnData.autoRotate = frmColumnInsert.m_autoRotate;
                            columnData.idTopLevel = frmColumnInsert.m_idTopLevel;
                        }

                       insertType = frmColumnInsert.m_insertType;

                        // The level is resolved every round; a null level ends the command with
                        // Failed and shows no message.
                        columnData.level = global::Assist.AssistFunc.GetCurrentViewLevel(m_doc);
                        if (columnData.level == null)
                        {
                            return Autodesk.Revit.UI.Result.Failed;
                        }

                        columnData.ConvertUnit(true);

                        Transaction trans = new Autodesk.Revit.DB.Transaction(m_doc, "temp");   
                        trans.Start();

                        Autodesk.Revit.UI.Result result = Autodesk.Revit.UI.Result.Succeeded;
                        ColumnCreator colCreator = new ColumnCreator(m_uiApp, columnData);
                        if (insertType == 0)
                        {
                            // Mode 0 passes a newly built dialog to the creator rather than
                            // frmColumnInsert. A mode other than 0, 1 or 2 leaves result as
                            // Succeeded, so the empty transaction is committed.
                            result = colCreator.CreatePointColumn(new DlgColumnInsert(m_uiApp));
                        }
                        else if (insertType == 1)
                        {
                            result = colCreator.CreateAxisColumn();
                        }
                        else if (insertType == 2)
                        {
                            result = colCreator.CreateRectColumn();
                        }
                        if (result == Autodesk.Revit.UI.Result.Succeeded)
                        {
                            trans.Commit();
                        }
                        else if (result == Autodesk.Revit.UI.Result.Cancelled)
                        {
                            trans.RollBack();
                        }
                        else if (result == Autodesk.Revit.UI.Result.Failed)
                        {
                            trans.RollBack();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return Autodesk.Revit.UI.Result.Failed;
            }
        }

        /// <summary>
        /// Gathers the same settings as one round of HYExcute in a single modal pass: it resets
        /// data, copies the dialog fields on OK, sets the active view level and converts units. It
        /// returns false on Cancel or when the active view has no level. It returns true otherwise,
        /// including when the dialog closes with some other result, in which case data holds only
        /// what InitDatum set.
        /// </summary>
        private bool GetColumnDatum(Document doc, ref ColumnDatum data)
        {
            data.InitDatum();

            using (DlgColumnInsert frmColumnInsert = new DlgColumnInsert(m_uiApp))
            {
                DialogResult ret = frmColumnInsert.ShowDialog();

                if (ret == DialogResult.Cancel)
                {
                    return false;
                }
                else if (ret == DialogResult.OK)
                {
                    data.colSym = frmColumnInsert.m_colSym;
                    data.xOffset = frmColumnInsert.m_xOffset;
                    data.yOffset = frmColumnInsert.m_yOffset;
                    data.angle = frmColumnInsert.m_angle;
                    data.autoRotate = frmColumnInsert.m_autoRotate;
                    data.idTopLevel = frmColumnInsert.m_idTopLevel;
                }
            }

            data.level = global::Assist.AssistFunc.GetCurrentViewLevel(doc);
            if (data.level == null)
            {
                return false;
            }

            data.ConvertUnit(true);
            return true;
        }
        
    }
}
