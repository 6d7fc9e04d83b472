using System.Data;
using System.Data.SQLite;

namespace WelviVio.LIB
{
    /// <summary>
    /// SQLite数据操作: runs queries and commands on the SQLite database file set as data source.
    /// </summary>
    public static class SQLiteDataOperate
    {
        private static string dataSource;

        /// <summary>
        /// 设置数据源 (the database file)
        /// </summary>
        public static void SetDataSource(string path)
        {
            dataSource = path;
        }

        private static SQLiteConnection Open()
        {
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + dataSource);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// 执行查询，返回结果表
        /// </summary>
        public static DataTable ExecQuery(string sql)
        {
            using (SQLiteConnection connection = Open())
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, connection))
            {
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        /// <summary>
        /// 执行命令; true when it changed at least one row.
        /// </summary>
        public static bool ExecuteCommand(string sql)
        {
            using (SQLiteConnection connection = Open())
            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                return command.ExecuteNonQuery() > 0;
            }
        }
    }
}
