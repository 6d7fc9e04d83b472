/*
 * Duct accessory whose constructor sets its display name and whose coefficient override has an
 * empty body, so it computes no coefficient of its own.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
namespace WelviVio.Temp
{
    /// <summary>
    /// 风管附件
    /// </summary>
    public class HYDuctAccessory : HYAccessory, IHYXmlSerial
    {
        protected HYDuctSpecification m_Section;
        public HYDuctAccessory()
        {
            Name = "风管阀件";
        }
        public override void CalCoefficient()
        {
            
        }

    }
}
