/*
 * Holds one unit setting as plain data: a Revit unit type, display unit type and unit symbol, plus
 * the shown unit text and precision kept as strings. The DisplayName and Description attributes
 * give a PropertyGrid the caption and help text it shows for each property. Each property reads
 * and writes its own backing field with no checks or conversion.
 */
using System.ComponentModel;
using Autodesk.Revit.DB;

namespace WelviVio.Plumbing
{
    /// <summary>
    /// 定义类，类型名称在PropertyGrid中显示，字段名称描述在ProperityGrid下面的文本框中显示
    /// </summary>
    class ClassUnitTypeStruct
    {
        /// <summary>
        /// 类型字段。
        /// </summary>
        private UnitType unitTypeName;
       
        /// <summary>
        /// 种类字段。
        /// </summary>
        private DisplayUnitType displayUnitTypeName;

        /// <summary>
        /// 单位符号字段。
        /// </summary>
        private UnitSymbolType unitSymbolTypeName;
        
        /// <summary>
        /// 显示单位字段。
        /// </summary>
        private string unit;
        
        /// <summary>
        /// 精度字段。
        /// </summary>
        private string accuracy;
        
        /// <summary>
        /// 类型属性,在PropertyGrid中显示的属性名称，在属性栏显示
        /// </summary>
        [DisplayName("单位类型"), Description("单位类型")]
        public UnitType UnitTypeName
        {
            get { return unitTypeName; }
            // The value is stored as given, with no check that it fits DisplayUnitTypeName or
            // UnitSymbolTypeName.
            set { unitTypeName = value; }
        }
        
        /// <summary>
        /// 种类属性。
        /// </summary>
        [DisplayName("单位读法"), Description("单位读法")]
        public DisplayUnitType DisplayUnitTypeName
        {
            get { return displayUnitTypeName; }
            set { displayUnitTypeName = value; }
        }
        
        /// <summary>
        /// 单位符号属性。
        /// </summary>
        [DisplayName("单位表示"), Description("单位表示")]
        public UnitSymbolType UnitSymbolTypeName
        {
            get { return unitSymbolTypeName; }
            set { unitSymbolTypeName = value; }
        }
        
        /// <summary>
        /// 显示单位属性。
        /// </summary>
        [DisplayName("显示的单位"), Description("显示的单位")]
        public string Unit
        {
            get { return unit; }
            // Unit is free text, not derived from the enum properties above, and may be null.
            set { unit = value; }
        }
        
        /// <summary>
        /// 精度属性。
        /// </summary>
        [DisplayName("精度"), Description("精度")]
        public string Accuracy
        {
            get { return accuracy; }
            // Precision is kept as a string, so no numeric range is checked here.
            set { accuracy = value; }
        }
    }
}
