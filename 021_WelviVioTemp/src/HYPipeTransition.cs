/*
 * Defines a HYPipeFitting subclass for reducers whose constructor sets the fitting's Name to a
 * fixed label.
 */
using WelviVio.LIB;
using Autodesk.Revit.DB;

namespace WelviVio.Temp
{
    /// <summary>
    /// 变径
    /// </summary>
    public class HYPipeTransition : HYPipeFitting
    {
        public HYPipeTransition()
        {
            base.Name = "变径";
        }
        public override void CalCoefficient()
        {
            
        }
    }
}
