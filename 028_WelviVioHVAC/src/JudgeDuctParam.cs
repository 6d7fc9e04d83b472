using Autodesk.Revit.DB;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 风管参数: the values the duct dialog shows, to tell what the user changed.
    /// </summary>
    public class JudgeDuctParam
    {
        public ElementId DuctSysType { get; set; }
        public double WidthorDiam { get; set; }
        public double Height { get; set; }
        public ElementId StartLevel { get; set; }
        public double Offset { get; set; }
    }
}
