/*
 * Holds a subject name and GUID in fields inherited from Parent, and returns the name as its text
 * so lists show it directly.
 */
using System;

namespace SolneRio.DataManager
{
    /// <summary>
    /// 专业体系
    /// </summary>
    public class DbSubject : Parent
    {
        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="id"></param>
        public DbSubject(string name, Guid id)
        {
            this.mName = name;
            this.mGuid = id;
        }
        #endregion

        #region Public Method
        public override string ToString()
        {
            return this.mName;
        }
        #endregion
    }
}
