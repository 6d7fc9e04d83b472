/*
 * Base class for one discipline's family library: derived classes open the shared dbCon and supply
 * the table accessor objects. The static factories choose the library name from the discipline,
 * GetSqliteDB for a local file under the install folder and GetSqlServerDB for a server database
 * named by library and version. Every query and command in this class is built by NewCommand,
 * which binds values by position as @p0, @p1 and so on. StartTransaction hands out the transaction
 * that table classes then pass back into ExecuteCommand.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;

namespace SolneRio.DataManager
{
    /// <summary>
    /// 族库数据库基类：一个专业一个库（SQLite 文件或 SQL Server 库），提供各表的访问类、
    /// SQL 执行和事务。SQLite 库按程序版本放在安装目录的 Data\FamilyLib\版本\ 下，一个专业一个文件。
    /// </summary>
    public abstract class FamilyLibDatabase : IDatabase
    {
        #region 专业库文件名

        public const string ArchDbFileName = "ArchFamilyLib";
        public const string ElectricDbFileName = "ElectricFamilyLib";
        public const string PlumbingDbFileName = "PlumbingFamilyLib";
        public const string HvacDbFileName = "HvacFamilyLib";
        public const string SystemDbFileName = "SystemFamilyLib";

        #endregion

        /// <summary>
        /// 库名：SQLite 为文件全名，SQL Server 为库名
        /// </summary>
        protected string mName;

        /// <summary>
        /// 已打开的数据库连接
        /// </summary>
        public DbConnection dbCon;

        public string Name
        {
            get { return mName; }
        }

        public abstract string ConnStr { get; }
        public abstract ISubjectTable SubjectTable { get; }
        public abstract ICategoryTable CategoryTable { get; }
        public abstract ICategoryParamTable CategoryParamTable { get; }
        public abstract IFamilyTable FamilyTable { get; }
        public abstract IFamilyParamTable FamilyParamTable { get; }
        public abstract ITypeTable TypeTable { get; }
        public abstract IFamilyFileTable FamilyFileTable { get; }

        /// <summary>
        /// 打开指定专业、指定程序版本的本地族库；库文件不存在时返回 null
        /// </summary>
        public static FamilyLibDatabase GetSqliteDB(SubjectType type, string version)
        {
            string fileName = GetSqliteFileName(type, version);
            // The existence check makes a missing file return null instead of being handed to the
            // provider to open.
            if (!File.Exists(fileName))
            {
                return null;
            }
            return new SqliteDatabase(fileName);
        }

        /// <summary>
        /// 连接服务器上指定专业、指定程序版本的族库
        /// </summary>
        public static FamilyLibDatabase GetSqlServerDB(SubjectType type, string version, ConnectData cd)
        {
            // For SubjectType.Electric and version "21", the server database name is
            // ElectricFamilyLib21.
            return new SqlServerDatabase(GetDbFileName(type) + version, cd);
        }

        /// <summary>
        /// 本地族库文件全名：安装目录\Data\FamilyLib\版本\专业库名.db（程序集在安装目录下一级）
        /// </summary>
        public static string GetSqliteFileName(SubjectType type, string version)
        {
            // Two GetDirectoryName calls climb from the assembly file to its parent folder. An
            // assembly at D:\App\Bin\X.dll with version 21 gives
            // D:\App\Data\FamilyLib\21\ElectricFamilyLib.db for Electric.
            string dir = Path.GetDirectoryName(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            return Path.Combine(Path.Combine(Path.Combine(Path.Combine(dir, "Data"), "FamilyLib"), version), GetDbFileName(type) + ".db");
        }

        private static string GetDbFileName(SubjectType type)
        {
            // Plumbing and sprinkler share one file, and System and TableTools share another. Any
            // discipline not listed uses the architecture library.
            switch (type)
            {
                case SubjectType.Electric: return ElectricDbFileName;
                case SubjectType.Plumbing:
                case SubjectType.SPrinklerSys: return PlumbingDbFileName;
                case SubjectType.HVAC: return HvacDbFileName;
                case SubjectType.System:
                case SubjectType.TableTools: return SystemDbFileName;
                default: return ArchDbFileName;
            }
        }

        /// <summary>
        /// 执行查询，返回结果表
        /// </summary>
        public DataTable ExecQuery(string sqlStr)
        {
            return ExecQuery(sqlStr, new object[0]);
        }

        /// <summary>
        /// 执行带参数（@p0、@p1…）的查询
        /// </summary>
        public DataTable ExecQuery(string sqlStr, params object[] values)
        {
            // Only the command and the reader are disposed; dbCon stays open because the database
            // object owns it.
            using (DbCommand cmd = NewCommand(sqlStr, null, values))
            using (DbDataReader reader = cmd.ExecuteReader())
            {
                DataTable dt = new DataTable();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // Columns take the provider's field types, so a blob comes back as byte[],
                    // which is how the family file table casts it.
                    dt.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                }
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    dt.Rows.Add(row);
                }
                return dt;
            }
        }

        /// <summary>
        /// 执行命令，返回影响的行数
        /// </summary>
        public int ExecuteCommand(string commandStr)
        {
            return ExecuteCommand(commandStr, null);
        }

        /// <summary>
        /// 在事务中执行命令
        /// </summary>
        public int ExecuteCommand(string commandStr, DbTransaction tr)
        {
            return ExecuteCommand(commandStr, tr, new object[0]);
        }

        /// <summary>
        /// 在事务中执行带参数（@p0、@p1…）的命令
        /// </summary>
        public int ExecuteCommand(string commandStr, DbTransaction tr, params object[] values)
        {
            using (DbCommand cmd = NewCommand(commandStr, tr, values))
            {
                // The affected-row count lets callers treat 0 as no match.
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 开始事务
        /// </summary>
        public DbTransaction StartTransaction()
        {
            // Commands join this transaction only when it is passed to ExecuteCommand; the caller
            // must commit or roll it back.
            return dbCon.BeginTransaction();
        }

        private DbCommand NewCommand(string commandStr, DbTransaction tr, object[] values)
        {
            DbCommand cmd = dbCon.CreateCommand();
            cmd.CommandText = commandStr;
            cmd.Transaction = tr;
            // Placeholders are numbered by argument position, values[0] to @p0 and values[1] to
            // @p1. A null value is sent as DBNull so that it is stored as SQL NULL.
            for (int i = 0; i < values.Length; i++)
            {
                System.Data.Common.DbParameter param = cmd.CreateParameter();
                param.ParameterName = "@p" + i;
                param.Value = values[i] ?? DBNull.Value;
                cmd.Parameters.Add(param);
            }
            return cmd;
        }
    }
}
