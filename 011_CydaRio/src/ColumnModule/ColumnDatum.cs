using Autodesk.Revit.DB;

namespace CydaRio.ColumnModule
{
    /// <summary>
    /// 布置柱子的参数: symbol, levels, offsets (mm in the dialog, feet once converted), angle in
    /// degrees and the follow-the-grid flag, as ColumnCreator.InsertColumn reads them.
    /// </summary>
    public class ColumnDatum
    {
        public Level level = null;                      // 插入标高
        public FamilySymbol colSym = null;              // 柱子族类型
        public double xOffset = 0.0;                    // 偏心距
        public double yOffset = 0.0;                    // 偏心距
        public double angle = 0.0;                      // 转角(度)
        public bool autoRotate = false;                 // 是否随轴网自动调整转角
        public ElementId idTopLevel = null;             // 柱子顶部对应的标高

        public ColumnDatum()
        {
            InitDatum();
        }

        /// <summary>
        /// 恢复缺省值
        /// </summary>
        public void InitDatum()
        {
            level = null;
            colSym = null;
            xOffset = 0.0;
            yOffset = 0.0;
            angle = 0.0;
            autoRotate = false;
            idTopLevel = null;
        }

        /// <summary>
        /// 单位转换: true turns the offsets from millimetres into feet, false back.
        /// </summary>
        public void ConvertUnit(bool toFeet)
        {
            if (toFeet)
            {
                xOffset = global::Assist.AssistFunc.mmToFeet(xOffset);
                yOffset = global::Assist.AssistFunc.mmToFeet(yOffset);
            }
            else
            {
                xOffset = global::Assist.AssistFunc.feetToMM(xOffset);
                yOffset = global::Assist.AssistFunc.feetToMM(yOffset);
            }
        }
    }
}
