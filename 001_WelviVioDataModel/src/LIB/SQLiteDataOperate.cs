using System.Data;
using System.IO;
using Microsoft.Data.Sqlite;

namespace WelviVio.LIB
{
    /// <summary>
    /// SQLite数据操作: runs queries and commands on the SQLite database file set as data source.
    /// </summary>
    public static class SQLiteDataOperate
    {
        private static string dataSource;

        /// <summary>
        /// 设置数据源: the database file, its path in this system's separators (SQLite opens it as
        /// given).
        /// </summary>
        public static void SetDataSource(string path)
        {
            dataSource = path.Replace('\\', Path.DirectorySeparatorChar);
        }

        private static SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection("Data Source=" + dataSource);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// 执行查询，返回结果表
        /// </summary>
        public static DataTable ExecQuery(string sql)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                DataTable table = new DataTable();
                table.Load(reader);
                return table;
            }
        }

        /// <summary>
        /// 执行命令; true when it changed at least one row.
        /// </summary>
        public static bool ExecuteCommand(string sql)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                return command.ExecuteNonQuery() > 0;
            }
        }
    }
}
