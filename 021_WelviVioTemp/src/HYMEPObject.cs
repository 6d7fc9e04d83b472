/*
 * Declares a three-value pipe size status, two delegate types for highlighting an element or a
 * branch, and an interface exposing a Revit connector manager for MEP models.
 */
using WelviVio.LIB;

namespace WelviVio.Temp
{
    /*
     * \brief 枚举 尺寸状态。
     */
    public enum PipeSizeStatus
    {
        Unknown = 0,
        Suitable = 1,
        Unsuitable = 2
    };

    public delegate void HighLightElementHandler(object sender, ElementEventArgs e);
    public delegate void HighLightBranchHandler(object sender, BranchEventArgs e);


    /*
     * \brief MEP 模型接口。
     */
    public interface IRevitMEPModel
    {
        Autodesk.Revit.DB.ConnectorManager ConnectorManager { get;}
    }

}
