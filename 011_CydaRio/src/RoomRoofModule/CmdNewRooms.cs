/*
 * Creates a room in every plan circuit of the active view's level that has no room yet. Rooms are
 * numbered from 101 upward in the order the plan topology lists its circuits. Each room is first
 * created unplaced in the view's phase and named "Room N" with number N, and is then placed into
 * its circuit.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using CydaRio.Assist;
using Autodesk.Revit.DB.Architecture;
using Assist;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;

namespace CydaRio.RoomRoofModule
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdNewRooms : HYCommandAuto
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            //1 获得当前文档对象
            Document m_doc = cmdData.Application.ActiveUIDocument.Document;

            //2 获得当前视图标高
            try
            {
                Level lvl = AssistFunc.GetCurrentViewLevel(m_doc);

                //2.1 获得当前视图起始阶段
                Phase phase = AssistFunc.GetCurrentViewPhase(m_doc);

                //3 获得当前平面视图拓扑
                PlanCircuit CurPlanCircuit = null;

                PlanTopology curPlanTopology = m_doc.get_PlanTopology(lvl);

                //4 横向循环生成房间
                int i = 101;
                // Numbering starts at 101 on every run and rises only for circuits that actually
                // receive a room, so already occupied circuits use up no numbers.
                foreach (PlanCircuit planCircuit in curPlanTopology.Circuits)
                {
                    if (null != planCircuit && !planCircuit.IsRoomLocated)
                    {

                        // The room is created unplaced first, so its name and number are set
                        // before NewRoom(room, circuit) puts it into the circuit.
                        Room m_Room = m_doc.Create.NewRoom(phase);

                        string roomNumber = "Room " + i.ToString();

                        m_Room.Name = roomNumber;

                        m_Room.Number = Convert.ToString(i);

                        CurPlanCircuit = planCircuit;

                        m_doc.Create.NewRoom(m_Room, CurPlanCircuit);

                        i++;
                    }
                }

                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // A cancellation counts as success, and any other error fails the command with its
                // message.
                return Result.Succeeded;

            }

            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }

        }
    }
}
