/*
 * Runs SQL text against an Access database file through the ACE OLE DB provider, using one static
 * connection string. Each call opens its own connection and closes it before returning. GetDataSet
 * fills a new DataSet under the given table name, and ExecuteSQL runs a statement that returns no
 * rows.
 */
using System.Data.OleDb;
using System.Data;

namespace WelviVio.HVAC
{
    public class DataAccess
    {
        /// <summary>
        /// Built once, when the class is first used, by joining WinFormTools.hyDataPath() directly
        /// to the file name with no separator added.
        /// </summary>
        private static string strCon = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source="
            + WinFormTools.hyDataPath() + @"LoadParam.mdb;Persist Security Info=True;";

        public static DataSet GetDataSet(string sqlStr, string tableName)
        {
            OleDbConnection conn = new OleDbConnection(strCon);            
            DataSet ds = new DataSet();
            conn.Open();
            OleDbDataAdapter cmd = new OleDbDataAdapter(sqlStr, conn);
            cmd.Fill(ds, tableName);
            conn.Close();
            return ds;

        }

        public static int ExecuteSQL(string sqlStr)
        {
            using (OleDbConnection cn = new OleDbConnection(strCon))
            {
                OleDbCommand ocmd = new OleDbCommand();
                ocmd.Connection = cn;
                ocmd.CommandText = sqlStr;
                cn.Open();
                ocmd.ExecuteNonQuery();
                cn.Close();
                // Returns 1 whenever ExecuteNonQuery completes; the affected-row count is dropped.
                return 1;
            }
        }
    }
}
