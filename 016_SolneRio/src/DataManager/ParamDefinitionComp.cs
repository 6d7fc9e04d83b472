/*
 * Compares parameter definitions by their Order values, so sorting a list puts the smallest
 * SetOrder value first.
 */
using System;
using System.Collections.Generic;

namespace SolneRio.DataManager
{
    /// <summary>
    /// 参数排序比较器
    /// </summary>
    public class ParamDefinitionComp : IComparer<DbParamDefinition>
    {
        #region IComparer<DbParamDefinition> 成员

        public int Compare(DbParamDefinition x, DbParamDefinition y)
        {
            return x.Order.CompareTo(y.Order);
        }

        #endregion
    }
}
