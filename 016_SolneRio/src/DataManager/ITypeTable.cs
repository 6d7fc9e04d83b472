using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using Autodesk.Revit.DB;
using System.Data.Common;

namespace SolneRio.DataManager
{
    /// <summary>
    /// Each family has its own type table whose columns are the family's parameters, so it must
    /// exist before rows are added or columns are changed.
    /// </summary>
    public interface ITypeTable
    {
        /// <summary>
        /// 添加类型数据
        /// </summary>
        /// <param name="typeTable"></param>
        /// <param name="family"></param>
        /// <param name="tr"></param>
        /// <returns></returns>
        bool Add(DataTable typeTable, DbFamily family, DbTransaction tr);
        /// <summary>
        /// 指定的族类型对象
        /// </summary>
        DbFamilySymbol this[DbFamily family, String name] { get; }
        /// <summary>
        /// 查询族的所有类型名称
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        List<string> this[DbFamily family] { get; }
        /// <summary>
        /// 删除类型
        /// </summary>
        /// <param name="typeId"></param>
        /// <param name="family"></param>
        /// <returns></returns>
        bool Remove(int typeId, DbFamily family);

        /// <summary>
        /// 返回族 的类型表
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        DataTable DataTable(DbFamily family);
        

        /// <summary>
        /// 更新类型数据表
        /// </summary>
        /// <param name="typeTable"></param>
        /// <param name="family"></param>
        void Update(DataTable typeTable, DbFamily family);

        /// <summary>
        /// 由SQL查询语句查询类型表
        /// </summary>
        /// <param name="SQL"></param>
        DataTable SelectTypes(String SQL);

        /// <summary>
        ///  为类型创建空表
        /// </summary>
        /// <param name="family"></param>
        /// <param name="tr"></param>
        /// <returns></returns>
        bool Create(DbFamily family, DbTransaction tr);

        /// <summary>
        /// 为类型创建表
        /// </summary>
        /// <param name="family"></param>
        /// <param name="dt"></param>
        /// <param name="tr"></param>
        /// <returns></returns>
        bool Create(DbFamily family, DataTable dt, DbTransaction tr);

        /// <summary>
        /// 删除类型表
        /// </summary>
        /// <param name="family"></param>
        /// <param name="tr"></param>
        /// <returns></returns>
        bool Drop(DbFamily family, DbTransaction tr);

        /// <summary>
        /// 为数据表添加列
        /// </summary>
        /// <param name="family"></param>
        /// <param name="paramDefs"></param>
        /// <param name="tr"></param>
        void AddColumns(DbFamily family, List<DbParamDefinition> paramDefs, DbTransaction tr);

        /// <summary>
        /// 创建族类型
        /// </summary>
        /// <param name="family"></param>
        /// <param name="name"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        FamilySymbol CreateFamilySymbol(DbFamily family, string name, Document doc);

        /// <summary>
        /// 创建族类型
        /// </summary>
        /// <param name="family"></param>
        /// <param name="name"></param>
        /// <param name="doc"></param>
        /// <param name="host"></param>
        /// <returns></returns>
        FamilySymbol CreateFamilySymbol(DbFamily family, string name, Document doc, ref int host);
    }    
}
