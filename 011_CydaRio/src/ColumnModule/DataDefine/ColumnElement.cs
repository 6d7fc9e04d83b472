using Autodesk.Revit.DB;

namespace CydaRio.ColumnModule.DataDefine
{
    /// <summary>
    /// 结构柱的实例
    /// </summary>
    public class ColumnElement
    {
        /// <summary>
        /// 结构柱的插入点
        /// </summary>
        private XYZ m_Position;
        /// <summary>
        /// 底部标高
        /// </summary>
        private double m_BottomElevation;
        /// <summary>
        /// 高度
        /// </summary>
        private double m_Height;
        /// <summary>
        /// 族名称
        /// </summary>
        private string m_ColumnFamilyName;
        /// <summary>
        /// 族类型名称
        /// </summary>
        private string m_ColumnSymbolName;
        /// <summary>
        /// 旋转角度
        /// </summary>
        private double m_Rotate;


        /// <summary>
        /// 结构柱的插入点
        /// </summary>
        public XYZ Position
        {
            get { return m_Position; }
        }
        /// <summary>
        /// 底部标高
        /// </summary>
        public double BottomElevation
        {
            get { return m_BottomElevation; }
        }
        /// <summary>
        /// 高度
        /// </summary>
        public double Height
        {
            get { return m_Height; }
        }
        /// <summary>
        /// 族名称
        /// </summary>
        public string ColumnFamilyName
        {
            // The importer matches this name case-insensitively against loaded column families.
            get { return m_ColumnFamilyName; }
        }
        /// <summary>
        /// 族类型名称
        /// </summary>
        public string ColumnSymbolName
        {
            // Must equal a type name inside the family named above, or the symbol lookup returns
            // null.
            get { return m_ColumnSymbolName; }
        }
        /// <summary>
        /// 旋转角度
        /// </summary>
        public double Rotate
        {
            get { return m_Rotate; }
        }

        /// <summary>
        /// 结构柱的实例
        /// </summary>
        /// <param name="position">结构柱的插入点</param>
        /// <param name="bottomElevation">底部标高</param>
        /// <param name="height">高度</param>
        /// <param name="rotate">旋转角度</param>
        /// <param name="columnFamilyName">族名称</param>
        /// <param name="columnSymbolName">族类型名称</param>
        public ColumnElement(
            XYZ position,
            double bottomElevation,
            double height,
            double rotate,
            string columnFamilyName,
            string columnSymbolName)
        {
            // Values are stored as given, with no checks, and there are no setters, so an instance
            // never changes after construction. Null position or names are accepted here.
            m_Position = position;
            m_BottomElevation = bottomElevation;
            m_Height = height;
            m_Rotate = rotate;
            m_ColumnFamilyName = columnFamilyName;
            m_ColumnSymbolName = columnSymbolName;
        }
    }
}
