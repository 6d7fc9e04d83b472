/*
 * Declares a struct that carries both a duct system type and a pipe system type, and an enum of
 * element kinds that includes Unknown.
 */
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

namespace WelviVio.Revit
{
    public struct HYPipingSystemType
    {
        public DuctSystemType ductSystemType;
        public PipeSystemType pipeSystemType;
    }

    public enum ElementType
    {
        Duct,
        Pipe,
        FamilyInstance,
        FlexDuct,
        FlexPipe,
        Unknown,
        Equiment,
        AirTerminal,
        Sprinklers,
        Wire
    }
}
