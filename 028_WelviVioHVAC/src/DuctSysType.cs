using Autodesk.Revit.DB;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 风管系统类型: an item of the duct dialog's system type list.
    /// </summary>
    public class DuctSysType
    {
        public ElementId SysTypeId { get; set; }
        public string SysTypeName { get; set; }
    }
}
