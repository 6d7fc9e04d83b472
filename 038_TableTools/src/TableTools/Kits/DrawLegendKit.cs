namespace TableTools.Kits
{
    /// <summary>
    /// 图例绘制：图例取族的哪个视向
    /// </summary>
    public class DrawLegendKit
    {
        public enum ViewSectionType
        {
            /// <summary>
            /// Values are explicit, so reordering the members does not change their numbers.
            /// </summary>
            VST_Top = 0,    //俯视
            VST_Bottom = 1, //仰视
            VST_Front = 2,  //前视
            VST_Back = 3,   //后视
            VST_Left = 4,   //左视
            VST_Right = 5   //右视
        }
    }
}
