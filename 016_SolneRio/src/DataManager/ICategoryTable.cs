/*
 * Category storage: add with parameter definitions or under a parent, remove, update, and look up
 * by parent, id, name or all at once.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace SolneRio.DataManager
{
    public interface ICategoryTable
    {
        bool Add(DbCategory category, List<DbParamDefinition> cpdl);

        // 保存分类到数据库
        bool Add(Parent parent, DbCategory category);

        bool Remove(DbCategory category);

        bool Update(DbCategory category);

        List<DbCategory> this[Parent parent] { get; }
        List<DbCategory> GetAll( );
        DbCategory this[Guid id] { get; }

        DbCategory this[String name] { get; }
        
        
    }
}
