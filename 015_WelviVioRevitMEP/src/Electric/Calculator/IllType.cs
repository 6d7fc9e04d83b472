/*
 * Declares three calculator enums for interpolation range, calculation versus check mode, and
 * use-factor basis, with explicit integer codes.
 */
using Autodesk.Revit.Attributes;

namespace WelviVio.Revit.MEP.Electric.Calculator
{
    /// <summary>
    /// 数据库插值类型
    /// </summary>
    public enum InterpolationType
    {
        eIn = 0,
        eMaxOut = 1,
        eMinOut = 2
    }
    
    /// <summary>
    /// 照度计算类型
    /// </summary>
    public enum IllCalType
    {
        eIllCal = 0,
        eIllCheck = 1

    }
    public enum UseFactorType
    {
        RCR = 0,
        RI = 1
    }

}
