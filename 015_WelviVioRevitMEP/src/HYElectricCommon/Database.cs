using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace HYElectricCommon
{
    /// <summary>
    /// 打开 SQLite 数据库：the connection string the callers give ("Data Source=文件;..."); its
    /// file becomes the database that Database runs on.
    /// </summary>
    public static class SqLiteHelper
    {
        public static void SqlLiteDatabase(string connStr)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connStr };
            Database.FileName = ((string)builder["Data Source"]).Replace('\\', '/');
        }
    }

    /// <summary>
    /// 执行 SQL：a select gives its rows, any other statement gives an empty table; null when it fails.
    /// </summary>
    public static class Database
    {
        public static string FileName { get; set; }

        public static DataTable ExecQuery(string sql)
        {
            try
            {
                using (SqliteConnection connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = FileName, Mode = SqliteOpenMode.ReadWrite }.ToString()))
                using (SqliteCommand command = new SqliteCommand(sql, connection))
                {
                    connection.Open();
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        DataTable table = new DataTable();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            table.Columns.Add(reader.GetName(i), typeof(object));
                        }
                        while (reader.Read())
                        {
                            object[] row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            table.Rows.Add(row);
                        }
                        return table;
                    }
                }
            }
            catch (SqliteException)
            {
                return null;
            }
        }
    }
}
