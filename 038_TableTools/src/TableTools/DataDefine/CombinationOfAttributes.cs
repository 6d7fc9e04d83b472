/*
 * Holds one category name together with a list of attribute names and a parallel list of
 * delimiters. Both constructors that take input copy the list elements into this instance's own
 * lists, so later edits to the source lists do not show up here. SetAttributes2ndDelimiter
 * replaces the attributes and accepts a delimiter list that is either as long as the attributes or
 * one shorter. When it is one shorter, a single space is appended as the last delimiter.
 */
using System.Collections.Generic;

namespace TableTools.DataDefine
{
    /// <summary>
    /// 属性组合
    /// </summary>
    public class CombinationOfAttributes
    {
        public string CategoryName
        {
            get
            {
                return m_CategoryName;
            }
        }

        /// <summary>
        /// Returns the stored list itself rather than a copy, so a caller that adds or removes
        /// names changes this object; the same holds for Delimiter.
        /// </summary>
        public List<string> AttributesName
        {
            get
            {
                return m_AttributesName;
            }
        }

        public List<string> Delimiter
        {
            get
            {
                return m_Delimiter;
            }
        }

        #region 变量

        /// <summary>
        /// 图元类别全名
        /// </summary>
        private string m_CategoryName = "";
        /// <summary>
        /// 属性名称
        /// </summary>
        private List<string> m_AttributesName = new List<string>();
        /// <summary>
        /// 分隔符
        /// </summary>
        private List<string> m_Delimiter = new List<string>();

        #endregion

        #region Method

        public CombinationOfAttributes()
        {
        }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="comb"></param>
        public CombinationOfAttributes(CombinationOfAttributes comb)
        {
            // Copies element by element into this instance's own lists, so the two objects do not
            // share list instances afterwards.
            m_CategoryName = comb.m_CategoryName;
            m_AttributesName.Clear();
            m_AttributesName.AddRange(comb.m_AttributesName);
            m_Delimiter.Clear();
            m_Delimiter.AddRange(comb.m_Delimiter);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="categoryName"></param>
        /// <param name="attributesName"></param>
        /// <param name="delimiter"></param>
        public CombinationOfAttributes(string categoryName, List<string> attributesName, List<string> delimiter)
        {
            m_CategoryName = categoryName;
            m_AttributesName.Clear();
            m_AttributesName.AddRange(attributesName);
            m_Delimiter.Clear();
            m_Delimiter.AddRange(delimiter);
        }

        /// <summary>
        /// 设置属性和分隔符(分隔符数量少一个时，自动补充)
        /// </summary>
        /// <param name="Attributes"></param>
        /// <param name="delimiter"></param>
        public bool SetAttributes2ndDelimiter(List<string> Attributes, List<string> delimiter)
        {
            // The attributes are replaced before the delimiter count is checked, so on a false
            // return the new attributes are kept while the old delimiters stay.
            m_AttributesName.Clear();
            m_AttributesName.AddRange(Attributes);
            // Example: 3 attributes with 2 delimiters takes this branch and stores 3 delimiters,
            // the last one " ". 3 attributes with 3 delimiters takes the next branch, and 3 with 1
            // returns false.
            if(delimiter.Count == m_AttributesName.Count - 1)
            {
                m_Delimiter.Clear();
                m_Delimiter.AddRange(delimiter);
                m_Delimiter.Add(" ");
                return true;
            }
            else if(delimiter.Count == m_AttributesName.Count)
            {
                m_Delimiter.Clear();
                m_Delimiter.AddRange(delimiter);
                return true;
            }
            else
            {
                return false;
            }   
        }

        #endregion
    }
}
