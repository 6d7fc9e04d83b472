/*
 * Chooses whether a form is shown modal or modeless.
 */
namespace WelviVio.Revit.MEP.Public
{
    public enum EnumFormMode
    {
        // 有模式形式
        Mode,
        // 无模式形式
        Non_mode
    }
}
