using Autodesk.Revit.DB;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 风管标高: an item of the duct dialog's level list.
    /// </summary>
    public class DuctLevel
    {
        public ElementId LevelId { get; set; }
        public string LevelName { get; set; }
    }
}
