/*
 * A duct fitting whose only change is its display name; its coefficient step is empty.
 */
namespace WelviVio.Temp
{
    /// <summary>
    /// 变径
    /// </summary>
   public class HYDuctTransition : HYDuctFitting
   {
       public HYDuctTransition()
       {
           this.Name = "变径";
       }
       public override void CalCoefficient()
       {
       }
   }
}
