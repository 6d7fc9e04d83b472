using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// Revit 常用操作
    /// </summary>
    public partial class HYRevitTools
    {
        /// <summary>
        /// 设置系统简称: the element's system abbreviation follows the system type it now has.
        /// </summary>
        public static void SetSystemSimple(Document doc, Element elem)
        {
            Parameter typePara = elem.get_Parameter(BuiltInParameter.RBS_DUCT_SYSTEM_TYPE_PARAM) ?? elem.get_Parameter(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM);
            MEPSystemType systemType = typePara == null ? null : doc.GetElement(typePara.AsElementId()) as MEPSystemType;
            Parameter simplePara = elem.get_Parameter(BuiltInParameter.RBS_SYSTEM_ABBREVIATION_PARAM);
            if (systemType != null && simplePara != null)
            {
                simplePara.Set(systemType.Abbreviation);
            }
        }
    }
}
