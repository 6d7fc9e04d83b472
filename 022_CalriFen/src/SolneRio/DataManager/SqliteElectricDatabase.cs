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
            m_connectionString = new SqliteConnectionStringBuilder { DataSource = fileName.Replace('\\', '/') }.ToString();
        }

        /// <summary>
        /// 查询：the rows of the select, or null when it fails.
        /// </summary>
        public DataTable ExecQuery(string sql)
        {
            try
            {
                using (SqliteConnection connection = new SqliteConnection(m_connectionString))
                {
                    connection.Open();
                    using (SqliteCommand command = new SqliteCommand(sql, connection))
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        DataTable table = new DataTable();
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            table.Columns.Add(reader.GetName(i), typeof(object));
                        }
                        while (reader.Read())
                        {
                            object[] values = new object[reader.FieldCount];
                            reader.GetValues(values);
                            table.Rows.Add(values);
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
