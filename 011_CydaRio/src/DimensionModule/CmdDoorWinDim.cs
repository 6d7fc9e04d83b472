/*
 * Revit external command that builds a DimensionCreator from the base class's m_uiApp and returns
 * whatever its DoorWinDim method reports. Any exception thrown while building or running it is
 * turned into a Failed result, with the exception text added to the message.
 */
using System;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CydaRio.DimensionModule
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class CmdDoorWinDim : global::Assist.HYCommandAuto
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            try
            {
                DimensionCreator _dc = new DimensionCreator(m_uiApp);

                return _dc.DoorWinDim(ref message);
            }
            catch (Exception ex)
            {
                // The exception text is appended rather than assigned, so any text DoorWinDim
                // already put into message is kept.
                message += ex.ToString();
                return Autodesk.Revit.UI.Result.Failed;
            }
        }
    }
}
