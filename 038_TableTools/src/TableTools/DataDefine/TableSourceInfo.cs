/*
 * Holds a name, a sheet index, and a start and end row number. A new instance starts with an empty
 * name, sheet 0, BadyStartRowNumber 0 and BadyEndRowNumber 10. The copy constructor copies all
 * four values, and IsNull reports an instance as empty purely by its name.
 */
namespace TableTools.DataDefine
{
    public class TableSourceInfo
    {
        #region 变量

        private string m_Name = "";
        private int m_SheetIndex = 0;
        private int m_BadyStartRowNumber = 0;
        /// <summary>
        /// Neither the setters nor the constructors check that the start row is at most the end
        /// row, or that any value is non-negative.
        /// </summary>
        private int m_BadyEndRowNumber = 10;

        #endregion

        #region 属性获取

        public string Name
        {
            set
            {
                m_Name = value;
            }
            get
            {
                return m_Name;
            }
        }

        public int SheetIndex
        {
            set
            {
                m_SheetIndex = value;
            }
            get
            {
                return m_SheetIndex;
            }
        }

        public int BadyStartRowNumber
        {
            set
            {
                m_BadyStartRowNumber = value;
            }
            get
            {
                return m_BadyStartRowNumber;
            }
        }

        public int BadyEndRowNumber
        {
            set
            {
                m_BadyEndRowNumber = value;
            }
            get
            {
                return m_BadyEndRowNumber;
            }
        }

        #endregion
        #region Method

        public TableSourceInfo()
        {
        }
        
        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="info"></param>
        public TableSourceInfo(TableSourceInfo info)
        {
            // All four fields are strings or ints, so the copy shares no mutable state with info.
            m_Name = info.m_Name;
            m_SheetIndex = info.m_SheetIndex;
            m_BadyStartRowNumber = info.m_BadyStartRowNumber;
            m_BadyEndRowNumber = info.m_BadyEndRowNumber;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="sheetIndex"></param>
        /// <param name="badyStartRowNumber"></param>
        /// <param name="badyEndRowNumber"></param>
        public TableSourceInfo(string name, int sheetIndex, int badyStartRowNumber, int badyEndRowNumber)
        {
            m_Name = name;
            m_SheetIndex = sheetIndex;
            m_BadyStartRowNumber = badyStartRowNumber;
            m_BadyEndRowNumber = badyEndRowNumber;
        }

        /// <summary>
        /// 是否是空类型
        /// </summary>
        /// <returns></returns>
        public bool IsNull()
        {
            // Only the name is tested: an instance with row numbers set but an empty name still
            // counts as null. A null name throws here.
            if(m_Name.CompareTo("") == 0)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
