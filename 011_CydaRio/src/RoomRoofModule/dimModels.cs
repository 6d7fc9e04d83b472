using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CydaRio.Assist;

namespace CydaRio.RoomRoofModule
{
    /// <summary>
    /// Separate from CydaRio.AxisModule.DimType, which has the same name but different members.
    /// </summary>
    public enum DimType
    {
        Struct,
        ArchStruct,
        Arch
    }

    public enum SelectType
    {
        Single,
        Multi,
        All
    }
}
