/*
 * Creates a family's type table in an SQLite library, named by the family's Guid, with an INTEGER
 * PRIMARY KEY AUTOINCREMENT column first. Everything else is inherited from SqlServerTypeTable.
 * Both Create overloads build the DDL as a string and run it in the caller's transaction.
 */
using System.Data;
using System.Data.Common;

namespace SolneRio.DataManager
{
    /// <summary>
    /// SQLite 类型表：与 SQL Server 类型表相同，只是建表用 SQLite 的自增主键。
    /// </summary>
    class SqliteTypeTable : SqlServerTypeTable, ITypeTable
    {
        private FamilyLibDatabase mDatabase;

        public SqliteTypeTable(FamilyLibDatabase db)
            : base(db)
        {
            mDatabase = db;
        }

        /// <summary>
        /// 按族的类型参数和自定义参数建空类型表
        /// </summary>
        public new bool Create(DbFamily family, DbTransaction tr)
        {
            // The table starts with the autoincrement TypeId and a unique, non-null 规格名 column for
            // the type name. The closing parenthesis is appended when the command runs.
            string createCommand = string.Format("create table [{0}] ([TypeId] integer PRIMARY KEY AUTOINCREMENT,[规格名] varchar(50) NOT NULL unique", family.Guid.ToString());
            foreach (DbParamDefinition def in family.ParamDefinitionList)
            {
                // Only custom and type parameters get a column, each varchar(100) named by the
                // trimmed parameter name. Other definitions get no column.
                if (def.ParamDefinitionType == ParamDefinitionType.CustomParam || def.ParamDefinitionType == ParamDefinitionType.TypeParam)
                {
                    createCommand += string.Format(",[{0}] varchar(100)", def.Name.Trim());
                }
            }
            mDatabase.ExecuteCommand(createCommand + ")", tr);
            return true;
        }

        /// <summary>
        /// 按数据表的列建类型表，第一列为自增主键
        /// </summary>
        public new bool Create(DbFamily family, DataTable dt, DbTransaction tr)
        {
            // The first DataTable column becomes the autoincrement key whatever its name or type,
            // and every later column becomes varchar(100). For example, columns Id, Name and Width
            // give ([Id] integer PRIMARY KEY AUTOINCREMENT,[Name] varchar(100),[Width]
            // varchar(100)). At least one column is needed.
            string createCommand = string.Format("create table [{0}] ([{1}] integer PRIMARY KEY AUTOINCREMENT", family.Guid.ToString(), dt.Columns[0].ColumnName.Trim());
            for (int i = 1; i < dt.Columns.Count; i++)
            {
                createCommand += string.Format(",[{0}] varchar(100)", dt.Columns[i].ColumnName.Trim());
            }
            mDatabase.ExecuteCommand(createCommand + ")", tr);
            return true;
        }
    }
}
