namespace CalriFen.Calculate
{
     /// <summary>
     /// Selects which room index, RCR or RI, the illuminance calculation uses.
     /// </summary>
     public enum UseFactorType  //对应照度计算中还要计算的两个值 RCR或者利用系数
    {
        RCR,
        RI
    }
     /// <summary>
     /// Tells whether a lookup value fell inside the table range or above or below it.
     /// </summary>
     public enum InterpolationType   // 插值结果
     {
         /// <summary>
         /// 介于中间 
         /// </summary>
         eIn,
         /// <summary>
         /// 大于最大
         /// </summary>
         eMaxOut,
         /// <summary>
         /// 小于最小
         /// </summary>
         eMinOut
     }
    /// <summary>
    /// 采光系数 参数类型
    /// </summary>
    public enum WhatValue
    {
        eCeilRefValue,
        eWallRefValue,
        eFloorRefValue,
        eRCR_RIValue
    }

     /// <summary>
    /// 房间类型
    /// </summary>
    enum ROOMTYPE
    {
        eRect,//矩形
        ePoly,//多边形
        eArc,//圆形
        eBow,//弓形
        eSector//扇形
    }
}
