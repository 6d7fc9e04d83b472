using Autodesk.Revit.Attributes;

namespace WelviVio.Revit.MEP.Electric.Calculator
{
    /// <summary>
    /// 房间计算状态
    /// </summary>
    public enum RoomCalState
    {
        /// <summary>
        /// A room stays eDefault until its calculation has been stored.
        /// </summary>
        eDefault = 0,
        eCaled = 1
    }

    /// <summary>
    /// 数据库插值类型
    /// </summary>
    public enum InterpolationType
    {
        /// <summary>
        /// Tells whether a lookup value lies inside the table range or beyond its upper or lower
        /// end.
        /// </summary>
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
    public enum CheckedState
    {
        /// <summary>
        /// eUnknown covers rooms not yet checked.
        /// </summary>
        eUnknown = 0,
        eMeet = 1,
        eNoMeet = 2
    }

    public enum UseFactorType
    {
        RCR = 0,
        RI = 1
    }

}
