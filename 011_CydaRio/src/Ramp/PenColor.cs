namespace CydaRio.Ramp
{
    /// <summary>
    /// PenColor
    /// </summary>
    public enum PenColor : uint
    {
        /// <summary>
        /// 红色
        /// </summary>
        PC_Red = 0,
        /// <summary>
        /// 蓝色
        /// </summary>
        PC_Blue = 1,
        /// <summary>
        /// 绿色
        /// </summary>
        PC_Green = 2,
        /// <summary>
        /// 白色
        /// </summary>
        PC_White = 3,
        /// <summary>
        /// 灰色
        /// </summary>
        PC_Gray = 4,
        /// <summary>
        /// 黄色
        /// </summary>
        PC_Yellow = 5,
        /// <summary>
        /// 黑色
        /// </summary>
        PC_Black = 6,
    }
}
