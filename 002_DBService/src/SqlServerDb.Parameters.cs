/*
 * Builds commands on the class's connection, conn, binding each value as a named parameter. The
 * text of values never goes into the SQL string. ExecuteCommand runs a non-query; ExecQuery reads
 * the result into a DataTable.
 */
using System.Data;
using System.Data.SqlClient;

namespace DBService
{
    /// <summary>
    /// Commands whose values go as parameters @p0, @p1, ... in the order given.
    /// </summary>
    public partial class SqlServerDb
    {
        private SqlCommand CreateCommand(string sql, object[] values)
        {
            SqlCommand command = new SqlCommand(sql, conn);
            for (int i = 0; i < values.Length; i++)
            {
                // The position of a value sets its name: ExecuteCommand("DELETE FROM t WHERE a=@p0
                // AND b=@p1", "x", 5) binds @p0 to "x" and @p1 to 5.
                command.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return command;
        }

        public int ExecuteCommand(string sql, params object[] values)
        {
            using (SqlCommand command = CreateCommand(sql, values))
            {
                // Returns ExecuteNonQuery's count of affected rows.
                return command.ExecuteNonQuery();
            }
        }

        public DataTable ExecQuery(string sql, params object[] values)
        {
            using (SqlCommand command = CreateCommand(sql, values))
            using (IDataReader reader = command.ExecuteReader())
            {
                // The table is filled before the using blocks dispose the reader and the command.
                return DataReaderToDataTable(reader);
            }
        }
    }
}
