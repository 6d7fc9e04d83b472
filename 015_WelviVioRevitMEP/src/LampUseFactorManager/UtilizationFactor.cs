/*
 * Reads lamp utilization-factor tables from a SQLite file named by a connection string.
 * GetEidByLampName turns a lamp name into a table ID, and GetRcr_Ri and GetFactorList then use
 * that ID to learn the index type and to load the rows. Each public method runs one parameterized
 * query through Query, which opens and closes its own connection.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.Sqlite;

namespace LampUseFactorManager
{
    /// <summary>
    /// 利用系数表的一行：顶棚、墙面、地面反射比(%)，室空比或室形指数，利用系数。
    /// </summary>
    public class DataGroup
    {
        public double CeiRef { get; set; }
        public double WallRef { get; set; }
        public double GroupRef { get; set; }
        public double Rcr_ri { get; set; }
        public double Value { get; set; }
    }

    /// <summary>
    /// 灯具利用系数表：电气族库里的 [UtilizationFactor]（ID，表名 LampName，Rcr_Ri："0" 按室空比，
    /// "1" 按室形指数）和它的行 [UtilizationFactorData]（FactorID 指向表的 ID）。
    /// </summary>
    public static class UtilizationFactor
    {
        public static List<DataGroup> GetFactorList(DatabaseType dbType, string connStr, ref int id)
        {
            List<DataGroup> list = new List<DataGroup>();
            foreach (DataRow row in Query(connStr, "select [CeiRef], [WallRef], [GroupRef], [Rcr_ri], [Value] from [UtilizationFactorData] where [FactorID] = @p0", id).Rows)
            {
                list.Add(new DataGroup { CeiRef = System.Convert.ToDouble(row[0]), WallRef = System.Convert.ToDouble(row[1]), GroupRef = System.Convert.ToDouble(row[2]), Rcr_ri = System.Convert.ToDouble(row[3]), Value = System.Convert.ToDouble(row[4]) });
            }
            return list;
        }

        public static string GetRcr_Ri(DatabaseType dbType, string connStr, ref int id)
        {
            DataTable table = Query(connStr, "select [Rcr_Ri] from [UtilizationFactor] where [ID] = @p0", id);
            // Returns the stored flag as text, or null when no table has that ID.
            return table.Rows.Count > 0 ? table.Rows[0][0].ToString() : null;
        }

        public static int GetEidByLampName(DatabaseType dbType, string connStr, string lampName)
        {
            DataTable table = Query(connStr, "select [ID] from [UtilizationFactor] where [LampName] = @p0", lampName);
            // -1 marks an unknown lamp name; when several tables share a name, the first row
            // returned wins.
            return table.Rows.Count > 0 ? System.Convert.ToInt32(table.Rows[0][0]) : -1;
        }

        private static DataTable Query(string connStr, string sql, object value)
        {
            // Backslashes become forward slashes, so Data Source=C:\Lib\E.db opens C:/Lib/E.db.
            // Columns are typed object, so cells keep the provider's own types and callers convert
            // them.
            using (SqliteConnection connection = new SqliteConnection(connStr.Replace('\\', '/')))
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@p0", value);
                connection.Open();
                DataTable table = new DataTable();
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++) table.Columns.Add(reader.GetName(i), typeof(object));
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        table.Rows.Add(row);
                    }
                }
                return table;
            }
        }
    }
}
