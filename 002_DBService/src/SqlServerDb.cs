/*
 * Wraps one SqlConnection per instance and runs SQL text on it. Connection settings are read from
 * Data\Config.xml under the application root into static fields, and Default formats them into a
 * connection string. The constructor opens the connection at once, so every instance is open from
 * creation until Close. ExecQuery copies each reader into a DataTable through
 * DataReaderToDataTable, so callers get rows that stay readable after the reader is gone.
 * TestConnect checks a set of settings on its own static connection.
 */
using System;
using System.Data.SqlClient;
using Assist;
using XmlUtils = WelviVio.Revit.MEP.Opening.XmlUtils;

namespace DBService
{
    public partial class SqlServerDb : SolneRio.DataManager.IDatabase
    {
        /// <summary>
        /// These static settings are shared by all instances and overwritten by each
        /// GetConnectionParam call.
        /// </summary>
        private static string server = "";
        private static string port = "";
        private static string dbName = "";
        private static string uid = "";
        private static string pwd = "";
        /// <summary>
        /// Computed once, when the type is first used.
        /// </summary>
        private static string fName = AssistFunc.GetAppRootPath() + "\\Data\\Config.xml";
        public static void GetConnectionParam(string fileName)
        {
            // Each setting is the value attribute of the element with the given name in the config
            // file.
            server = XmlUtils.GetDataFromConfigFile(fileName, "Server", "value");
            port = XmlUtils.GetDataFromConfigFile(fileName, "Port", "value");
            dbName = XmlUtils.GetDataFromConfigFile(fileName, "DbName", "value");
            uid = XmlUtils.GetDataFromConfigFile(fileName, "Uid", "value");
            pwd = XmlUtils.GetDataFromConfigFile(fileName, "Pwd", "value");
        }
        /// <summary>
        /// Created without a connection string; Open assigns one before opening.
        /// </summary>
        public SqlConnection conn = new SqlConnection();

        public SqlConnection Connection
        {
            get { return conn; }
            set { conn = value; }
        }
        private string cString;

        private string ConnectionString
        {
            get { return cString; }
            set { cString = value; }
        }

        public SqlServerDb(string cs)
        {
            // Refreshes the static settings, but the connection uses only cs. Because Open runs
            // here, a failed connection makes the constructor throw.
            GetConnectionParam(fName);
            cString = cs;
            Open();
        }
        public static SqlServerDb Default
        {
            get
            {
                // Every read rereads the file and opens a new connection, so each caller owns the
                // instance it gets and must close it. Any failure is replaced by a fixed-message
                // exception, which hides the original one.
                try
                {
                    GetConnectionParam(fName);
                    string cs = string.Format("Server ={0};Database ={1}; Uid ={2}; Pwd ={3};", server, dbName, uid,pwd);
                    return new SqlServerDb(cs);
                }
                catch
                {
                    throw new Exception("服务器连接异常,请运行服务器连接配置设置服务器。");
                }
            }
        }

        public void Open()
        {
            try
            {
                // Any error from setting the string or opening is replaced by one fixed-message
                // exception.
                conn.ConnectionString = ConnectionString;
                conn.Open();
            }
            catch
            {
                throw new Exception("连接失败，请检查数据库服务器是否正常运行。");
            }
        }


        public System.Data.IDbTransaction StartTransaction()
        {
            // The connection must already be open, and commands meant to run inside the
            // transaction must use the ExecuteCommand overload that takes it.
            return conn.BeginTransaction();
        }

        public int ExecuteCommand(string sql)
        {
            try
            {
                // The initial text is replaced at once by sql, so only sql runs; the return value
                // is the affected-row count.
                SqlCommand myCommand = new SqlCommand("set names utf8", conn);
                myCommand.CommandText = sql;
                return myCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void ExecuteCommand(string sql, System.Data.IDbTransaction tr)
        {
            try
            {
                SqlCommand myCommand = new SqlCommand("set names utf8", conn);
                myCommand.CommandText = sql;
                // SqlClient requires a command on a connection with a pending local transaction to
                // carry that transaction, and tr must be a SqlTransaction for the cast.
                myCommand.Transaction = (SqlTransaction)tr;
                myCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public System.Data.DataTable ExecQuery(string sqlStr)
        {
            try
            {
                System.Data.DataTable dataTable = new System.Data.DataTable();
                using (SqlCommand myCommand = new SqlCommand("set names utf8", conn))
                {
                    myCommand.CommandText = sqlStr;
                    myCommand.CommandType = System.Data.CommandType.Text;
                    // A reader left open blocks further commands on this connection unless
                    // multiple active result sets are enabled, so it is disposed once its rows are
                    // copied.
                    System.Data.IDataReader myReader = myCommand.ExecuteReader();
                    dataTable = DataReaderToDataTable(myReader);
                    myReader.Dispose();
                    return dataTable;
                    
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
       

        public System.Data.DataTable DataReaderToDataTable(System.Data.IDataReader dataReader)
        {
            System.Data.DataTable datatable = new System.Data.DataTable();
            System.Data.DataTable schemaTable = dataReader.GetSchemaTable();
            try
            {
                // Adds one column per schema row, typed by resolving the schema's type name such
                // as System.Int32; the loop runs from 1 and indexes i - 1, so it covers every
                // schema row.
                for (int i = 1; i <= schemaTable.Rows.Count; i++)
                {
                    datatable.Columns.Add(schemaTable.Rows[i - 1]["ColumnName"].ToString(), Type.GetType(schemaTable.Rows[i - 1]["DataType"].ToString()));
                }
                while (dataReader.Read())
                {
                    System.Data.DataRow newRow = datatable.NewRow();
                    for (int i = 0; i < schemaTable.Rows.Count; i++)
                    {
                        // Values are copied by ordinal, so DBNull stays DBNull in the table.
                        newRow[i] = dataReader[i];
                    }
                    datatable.Rows.Add(newRow);
                    newRow = null;
                }
                schemaTable = null;
                return datatable;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// One connection object shared by every TestConnect call.
        /// </summary>
        private static SqlConnection tConn = new SqlConnection();
        /// <summary>
        /// Returns true only if a connection with these settings opens; any exception, including a
        /// failed open, returns false.
        /// </summary>
        public static bool TestConnect(string ser, string dbn, string una, string pas)
        {
            try
            {
                
                string cs = string.Format("Server ={0};Database ={1}; Uid ={2}; Pwd ={3};", ser, dbn, una,pas);
                tConn.ConnectionString = cs;
                tConn.Open();
                tConn.Close();
                tConn.Dispose();
                return true;
            }
            catch
            {
                return false;
            }
        }


        public void Close()
        {
            // Closes the connection but keeps the object, so Open can reopen it.
            conn.Close();
        }

    }
}
