/*
 * Names a header key and optionally attaches attribute combinations, one per category name.
 * KeyType derives the kind from this state: an empty name gives HT_NULL, a name with no
 * combinations gives HT_SINGLE, and anything else gives HT_COMPOSITE. Lookup and removal by
 * category both scan the list in order and act on the first entry whose CategoryName compares
 * equal. The copy constructor and the list constructor copy the list but share the
 * CombinationOfAttributes objects, whereas the CombinationOfAttributes setter stores the caller's
 * list itself.
 */
using System.Collections.Generic;

namespace TableTools.DataDefine
{
    /// <summary>
    /// 标题栏表头单元Key
    /// </summary>
    public class TableHeadCellKey
    {
        /// <summary>
        /// Key类型
        /// </summary>
        public enum _Tag_KeyType
        {
            /// <summary>
            /// The numeric values are what KeyType returns.
            /// </summary>
            HT_NULL = -1,
            HT_SINGLE = 0,
            HT_COMPOSITE = 1,
        }

        #region 变量

        /// <summary>
        /// Key文档名
        /// </summary>
        private string m_KeyName = "";
        /// <summary>
        /// 所属种类的属性名
        /// </summary>
        private List<CombinationOfAttributes> m_CombinationOfAttributes = new List<CombinationOfAttributes>();
        #endregion

        #region Method

        public TableHeadCellKey()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="keyName"></param>
        public TableHeadCellKey(string keyName)
        {
            m_KeyName = keyName;
        }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="key"></param>
        public TableHeadCellKey(TableHeadCellKey key)
        {
            m_KeyName = key.m_KeyName;
            m_CombinationOfAttributes.Clear();
            // Shallow copy: this is a new list, but its entries are the same
            // CombinationOfAttributes instances as in the source key.
            m_CombinationOfAttributes.AddRange(key.m_CombinationOfAttributes);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="combinationOfAttributes"></param>
        public TableHeadCellKey(string keyName, List<CombinationOfAttributes> combinationOfAttributes)
        {
            m_KeyName = keyName;
            m_CombinationOfAttributes.Clear();
            m_CombinationOfAttributes.AddRange(combinationOfAttributes);
        }

        /// <summary>
        /// 获取Key类型
        /// </summary>
        /// <returns></returns>
        public _Tag_KeyType KeyType()
        {
            // The name is checked first, so a key with an empty name counts as HT_NULL even when
            // it has combinations. string.CompareTo uses a culture-sensitive comparison.
            if(m_KeyName.CompareTo("") == 0)
            {
                return _Tag_KeyType.HT_NULL;
            }
            if(m_CombinationOfAttributes.Count == 0)
            {
                return _Tag_KeyType.HT_SINGLE;
            }
            return _Tag_KeyType.HT_COMPOSITE;
        }

        /// <summary>
        /// Key是否是空
        /// </summary>
        /// <returns></returns>
        public bool IsNull()
        {
            if(this.KeyType() == _Tag_KeyType.HT_NULL)
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// 查找并获取指定图元类型的属性名以及分隔符
        /// </summary>
        /// <param name="categoryName"></param>
        /// <param name="attributes"></param>
        /// <param name="delimiters"></param>
        /// <returns></returns>
        public bool FindAttributes2ndDelimitersByCategory(string categoryName, ref List<string> attributes, ref List<string> delimiters)
        {
            // Linear scan; if two entries share a category name, only the first is ever found.
            for(int i = 0; i < m_CombinationOfAttributes.Count; i++)
            {
                CombinationOfAttributes combAttri = m_CombinationOfAttributes[i];
                if(combAttri.CategoryName.CompareTo(categoryName) == 0)
                {
                    // Hands back the combination's own lists, not copies, so changes the caller
                    // makes to them alter this key. On a false return the ref arguments keep
                    // whatever the caller passed in.
                    attributes = combAttri.AttributesName;
                    delimiters = combAttri.Delimiter;

                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// 删除指定图元以及属性名以及分隔符
        /// </summary>
        /// <param name="categoryName"></param>
        public void RemoveAttributesByCategory(string categoryName)
        {
            // Returning right after RemoveAt removes only the first match, and the loop never runs
            // on with shifted indices.
            for(int i = 0; i < m_CombinationOfAttributes.Count; i++)
            {
                CombinationOfAttributes combAttri = m_CombinationOfAttributes[i];
                if(combAttri.CategoryName.CompareTo(categoryName) == 0)
                {
                    m_CombinationOfAttributes.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// KeyName
        /// </summary>
        public string KeyName
        {
            set
            {
                m_KeyName = value;
            }
            get
            {
                return m_KeyName;
            }
        }

        /// <summary>
        /// CombinationOfAttributes
        /// </summary>
        public List<CombinationOfAttributes> CombinationOfAttributes
        {
            // Unlike the constructors, this setter stores the given list reference, so the caller
            // and this key share one list from then on.
            set
            {
                m_CombinationOfAttributes = value;
            }
            get
            {
                return m_CombinationOfAttributes;
            }
        }

        #endregion
    }
}
