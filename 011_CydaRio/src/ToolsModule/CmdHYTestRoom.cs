/*
 * Test commands. CmdHYTestRoom takes the level and phase of the current view and asks Revit for
 * that level's plan topology. It places a new room in every non-null plan circuit, naming and
 * numbering the rooms in sequence from 101. CmdHYTest does nothing and reports success.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

using Environment = System.Environment;
using Autodesk.Revit.DB.Architecture;
using Assist;

namespace CydaRio.ToolsModule
{
    [Transaction(TransactionMode.Automatic)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdHYTestRoom : HYCommandAuto
	{
	    override protected Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
	    {
	        Document doc = cmdData.Application.ActiveUIDocument.Document;
	        try
	        {
	            Level lvl = AssistFunc.GetCurrentViewLevel(doc);
	            Phase phase = AssistFunc.GetCurrentViewPhase(doc);

	            PlanCircuit planCircuit = null;
	            PlanTopology planTopology = doc.get_PlanTopology(lvl);
	            // for each plan circuit, create a new room in it
	            int ii = 101;
	            // Example: three circuits give "Room 101", "Room 102" and "Room 103", numbered
	            // 101, 102 and 103; a null circuit uses no number.
	            foreach (PlanCircuit curCircuit in planTopology.Circuits)
	            {
	                if (null != curCircuit)
	                {
	                    // The room is created unplaced in the phase, named and numbered, and only
	                    // then placed into the circuit by the second NewRoom overload.
	                    Room newRoom = doc.Create.NewRoom(phase);
	                    string newName = "Room " + ii.ToString();
	                    newRoom.Name = newName;
	                    newRoom.Number = System.Convert.ToString(ii);
	                    planCircuit = curCircuit;
	                    doc.Create.NewRoom(newRoom, planCircuit);
	                    ii++;
	                }
	            }
	            return Result.Succeeded;
	        }
	        catch (Autodesk.Revit.Exceptions.OperationCanceledException oce)
	        {
	            return Result.Succeeded;
	        }
	        catch (System.Exception ex)
	        {
	            // Any other error fails the command and passes its text back through message.
	            message = ex.Message;
	            return Result.Failed;
	        }
	    }
	}
	
    [Transaction(TransactionMode.Automatic)]
    [Regeneration(RegenerationOption.Manual)]
	public class CmdHYTest : HYCommandAuto
	{
	    override protected Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
	    {
	        return Result.Succeeded;
	    }
	}

}
