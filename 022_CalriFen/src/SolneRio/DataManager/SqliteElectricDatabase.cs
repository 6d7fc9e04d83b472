/*
 * Runs caller-given SQL against one SQLite file. Each call opens its own connection and disposes
 * it before returning, so nothing is shared between calls except the connection string.
 */
using System.Data;
using Microsoft.Data.Sqlite;

namespace SolneRio.DataManager
{
    /// <summary>
    /// 电气数据库（照度计算的灯具、利用系数、反射比表）：one SQLite file, queried by the SQL the
    /// callers give.
    /// </summary>
    public class SqliteElectricDatabase
    {
        private readonly string m_connectionString;

        public SqliteElectricDatabase(string fileName)
        {
            // Backslashes become forward slashes before the path goes into the connection string;
            // for example a\b.db becomes a/b.db.
            m_connectionString = new SqliteConnectionStringBuilder { DataSource = fileName.Replace('\\', '/') }.ToString();
        }

        /// <summary>
        /// 查询：the rows of the select, or null when it fails; values go in as @p0, @p1...
        /// </summary>
        public DataTable ExecQuery(string sql, params object[] values)
        {
            try
            {
                using (SqliteConnection connection = new SqliteConnection(m_connectionString))
                using (SqliteCommand command = new SqliteCommand(sql, connection))
                {
                    // Values are bound by position, values[0] as @p0 and values[1] as @p1, so the
                    // SQL must name its parameters that way. With no values, nothing is bound.
                    for (int i = 0; i < values.Length; i++)
                    {
                        command.Parameters.AddWithValue("@p" + i, values[i]);
                    }
                    connection.Open();
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        DataTable table = new DataTable();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            // Every column is typed object, so each cell keeps whatever type the
                            // reader returns. A select that matches no rows still gives a table
                            // with its columns and zero rows.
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
                // Only SQLite errors become null, so callers must test for null before reading
                // rows; any other exception still propagates.
                return null;
            }
        }

        /// <summary>
        /// 执行：the rows the insert, update or delete changed.
        /// </summary>
        public int ExecuteCommand(string sql)
        {
            // Nothing is caught here, so a failing statement throws its exception to the caller.
            using (SqliteConnection connection = new SqliteConnection(m_connectionString))
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                connection.Open();
                return command.ExecuteNonQuery();
            }
        }
    }
}
