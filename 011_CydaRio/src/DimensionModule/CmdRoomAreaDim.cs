/*
 * Revit external command with manual transaction and regeneration modes whose execute override
 * hands its arguments straight to the base HYCommandAuto implementation and returns that result.
 */
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;

namespace CydaRio.DimensionModule
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class CmdRoomAreaDim : global::Assist.HYCommandAuto
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {	
            return base.HYExcute(cmdData, ref message, elements);
        }
    }
}
