namespace CydaRio.ColumnModule.Utils
{
    /// <summary>
    /// 导入格式
    /// </summary>
    public enum ImportFormat
    {
        /// <summary>
        /// dwg 文件
        /// </summary>
        DWG,
        /// <summary>
        /// Members take implicit values from 0 in declaration order, so inserting a member before
        /// an existing one changes the stored number of every member after it.
        /// </summary>
        IMAGE,
        /// <summary>
        /// 暂时不用
        /// </summary>
        GBXML,
        /// <summary>
        /// Inventor暂时不用
        /// </summary>
        Inventor,
    }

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
