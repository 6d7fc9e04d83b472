/*
 * Shows a modal dialog and, on OK, hands the dialog's m_dDist to an EquipmentModifyer as
 * dButtWidth, then runs ButtressMoveSwitch; Cancel or any other result ends the command with
 * Succeeded.
 */
using System;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using System.Windows.Forms;
using Assist;

namespace CalriFen.EquipmentPlace
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdMoveSwitchs : HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref String message, ElementSet elements)
        {
            using (dlgMoveSwitch moveddm = new dlgMoveSwitch())
            {
                System.Windows.Forms.DialogResult dr = moveddm.ShowDialog();
                if (dr == System.Windows.Forms.DialogResult.Cancel)
                    return Result.Succeeded;
                else if (dr == System.Windows.Forms.DialogResult.OK)
                {
                    EquipmentModifyer em = new EquipmentModifyer(m_uiApp);
                    // dButtWidth has to be set before ButtressMoveSwitch runs, because every
                    // target position it computes is offset by this value.
                    em.dButtWidth = moveddm.m_dDist;
                    em.ButtressMoveSwitch();
                } 
                
            }
         
            return Result.Succeeded;
        }
    }

}
