/*
 * Maps DbCategory objects to rows of CategoryTable, using the shared ExecQuery and ExecuteCommand
 * helpers with @p-numbered parameters. Guids are stored as strings and parsed back in Read, which
 * also binds this database to each category it returns. Categories form a tree through ParentId,
 * so a lookup by parent gives one level of children.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace SolneRio.DataManager
{
    /// <summary>
    /// 族库分类表(CategoryTable)访问类；只用通用 SQL，SQL Server 库也用它。
    /// </summary>
    public class SqliteCategoryTable : ICategoryTable
    {
        /// <summary>
        /// This is the shared select prefix; each query appends its own where clause to it.
        /// </summary>
        private const string Columns = "select [GUID],[CategoryName],[ParentId],[Limit],[Version],[Description],[KeyName] from [CategoryTable]";

        private FamilyLibDatabase mDatabase;

        public SqliteCategoryTable(FamilyLibDatabase db)
        {
            mDatabase = db;
        }

        /// <summary>
        /// 保存分类（父节点为其 ParentId）及其参数
        /// </summary>
        public bool Add(DbCategory category, List<DbParamDefinition> cpdl)
        {
            // The category's own ParentId is used here. Its parameter definitions are then saved
            // through CategoryParamTable, outside any transaction of this method.
            Insert(category.ParentId, category);
            mDatabase.CategoryParamTable.Add(category, cpdl);
            return true;
        }

        /// <summary>
        /// 保存分类到数据库
        /// </summary>
        public bool Add(Parent parent, DbCategory category)
        {
            // Unlike the other Add, this one first sets the category's ParentId to the given
            // parent's Guid, so the object and the row agree.
            category.SetParentId(parent.Guid);
            return Insert(parent.Guid, category);
        }

        private bool Insert(Guid parentId, DbCategory category)
        {
            mDatabase.ExecuteCommand("insert into [CategoryTable]([GUID],[CategoryName],[ParentId],[Limit],[Version],[Description],[KeyName]) values (@p0,@p1,@p2,@p3,@p4,@p5,@p6)",
                null, category.Guid.ToString(), category.Name, parentId.ToString(), category.Limit, category.Version, category.Description, category.KeyName);
            // After the insert, the category is bound to this database, just as Read binds the
            // categories it returns.
            category.SetDatabase(mDatabase);
            return true;
        }

        public bool Remove(DbCategory category)
        {
            // Returns false when no row had that GUID.
            return mDatabase.ExecuteCommand("delete from [CategoryTable] where [GUID]=@p0", null, category.Guid.ToString()) > 0;
        }

        public bool Update(DbCategory category)
        {
            // The GUID is the last argument, @p6, because it sits in the where clause after the
            // six set values.
            return mDatabase.ExecuteCommand("update [CategoryTable] set [CategoryName]=@p0,[ParentId]=@p1,[Limit]=@p2,[Version]=@p3,[Description]=@p4,[KeyName]=@p5 where [GUID]=@p6",
                null, category.Name, category.ParentId.ToString(), category.Limit, category.Version, category.Description, category.KeyName, category.Guid.ToString()) > 0;
        }

        /// <summary>
        /// 父节点下的子分类
        /// </summary>
        public List<DbCategory> this[Parent parent]
        {
            get { return Read(mDatabase.ExecQuery(Columns + " where [ParentId]=@p0", parent.Guid.ToString())); }
        }

        public List<DbCategory> GetAll()
        {
            return Read(mDatabase.ExecQuery(Columns));
        }

        /// <summary>
        /// 指定 ID 的分类，没有时为 null
        /// </summary>
        public DbCategory this[Guid id]
        {
            get
            {
                List<DbCategory> list = Read(mDatabase.ExecQuery(Columns + " where [GUID]=@p0", id.ToString()));
                // The GUID is treated as unique, and only the first row is returned.
                return list.Count > 0 ? list[0] : null;
            }
        }

        /// <summary>
        /// 指定名称的第一个分类，没有时为 null
        /// </summary>
        public DbCategory this[string name]
        {
            get
            {
                List<DbCategory> list = Read(mDatabase.ExecQuery(Columns + " where [CategoryName]=@p0", name));
                // Names need not be unique; the first row in database order wins.
                return list.Count > 0 ? list[0] : null;
            }
        }

        private List<DbCategory> Read(DataTable dt)
        {
            List<DbCategory> list = new List<DbCategory>();
            foreach (DataRow row in dt.Rows)
            {
                // The name is trimmed, and new Guid throws on GUID text that is not valid.
                // Convert.ToBoolean maps a stored integer 0 to false and any other number to true.
                DbCategory category = new DbCategory(row["CategoryName"].ToString().Trim(), new Guid(row["ParentId"].ToString()));
                category.SetId(new Guid(row["GUID"].ToString()));
                category.Limit = Convert.ToBoolean(row["Limit"]);
                category.Version = row["Version"].ToString();
                category.Description = row["Description"].ToString();
                category.KeyName = row["KeyName"].ToString();
                category.SetDatabase(mDatabase);
                list.Add(category);
            }
            return list;
        }
    }
}
