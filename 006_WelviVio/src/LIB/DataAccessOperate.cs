/*
 * Holds one process-wide OLE DB connection to an Access file and runs SQL text against it through
 * static helpers. SetDataSource must run first: it builds the connection string for the given
 * file, closes any previous connection and opens a new one, and every other helper uses that
 * shared connection. The helpers handle failure differently: GetDataset, GetDataTable and Query
 * catch errors and return null or false, while NewCommand and GetSingle let exceptions reach the
 * caller.
 */
using System;
using System.Data.OleDb;
using System.Data;

namespace WelviVio.LIB
{
    public class DataAccessOperate
    {
        // Access数据文件路径
        private static string m_configFile = string.Empty;
        /// <summary>
        /// 数据库
        /// </summary>
        private static string m_DataSource = string.Empty;

        /// <summary>
        /// 连接字符串
        /// </summary>
        private static string m_ConnectionString = string.Empty;

        /// <summary>
        /// 连接接口
        /// </summary>
        private static OleDbConnection m_Connection = null;

        /// <summary>
        /// Access数据文件路径
        /// </summary>
        public static string ConfigFile
        {
            get { return m_configFile; }
            set { m_configFile = value; }
        }

        /// <summary>
        /// 数据库
        /// </summary>
        public static string DataSource
        {
            get { return m_DataSource; }
        }

        /// <summary>
        /// 连接字符串
        /// </summary>
        static string ConnectionString
        {
            get { return m_ConnectionString; }
        }

        /// <summary>
        /// 连接接口
        /// </summary>
        static OleDbConnection Connection
        {
            get { return m_Connection; }
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~DataAccessOperate()
        {
            // Runs when any instance is finalized and closes the static connection that all
            // callers share.
            if (m_Connection != null)
            {
                m_Connection.Close();
            }
        }

        /// <summary>
        /// 设置数据库
        /// </summary>
        /// <param name="dataSource"></param>
        public static void SetDataSource(string dataSource)
        {
            // Reconnecting is skipped only when the same path is already open; after a failed open
            // the state is not Open, so a second call with that path tries again.
            if (dataSource == m_DataSource && m_Connection != null && m_Connection.State == System.Data.ConnectionState.Open)
                return;
            m_DataSource = dataSource;
            // 根据系统位数判断, 连接字符串不同
            if (Environment.Is64BitOperatingSystem)
            {
                m_ConnectionString = string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};Persist Security Info=False"
                    , dataSource);
            }
            else
            {
                m_ConnectionString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Persist Security Info=False", dataSource);
            }
            

            if (m_Connection != null)
            {
                if (m_Connection.State != System.Data.ConnectionState.Closed)
                    m_Connection.Close();
            }
            m_Connection = new OleDbConnection(m_ConnectionString);
            try
            {
                m_Connection.Open();
            }
            catch (Exception ex)
            {
                // By this point m_DataSource and m_Connection already refer to the new, unopened
                // connection, so the other helpers fail against it until a later call succeeds.
                throw ex;
            }
        }

        public static OleDbCommand NewCommand() 
        {
            // Throws NullReferenceException if SetDataSource has never run, because the connection
            // is still null.
            return Connection.CreateCommand();
        }

        /// <summary>
        /// 获得数据集
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <returns></returns>
        public static DataSet GetDataset(string sqlStr)
        {
            DataSet ds = new DataSet();
            try
            {
                OleDbDataAdapter da = new OleDbDataAdapter(sqlStr, Connection);
                da.Fill(ds);
                return ds;
            }
            catch (Exception)
            {
                return null;
            }
            
        }

        /// <summary>
        /// 获得数据集表
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <returns></returns>
        public static DataTable GetDataTable(string sqlStr)
        {
            DataSet ds = new DataSet();
            try
            {
                OleDbDataAdapter da = new OleDbDataAdapter(sqlStr, Connection);
                da.Fill(ds);
                if (ds.Tables.Count > 0)
                {
                    return ds.Tables[0];
                }
                // Null here means the query filled no tables; null from the catch means it failed,
                // and callers cannot tell the two apart.
                return null;
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <returns>true 成功，false 失败</returns>
        public static bool Query(string sqlStr)
        {
            // Execution errors, including a null or closed connection, are caught and returned as
            // false.
            OleDbCommand da = new OleDbCommand(sqlStr, Connection);
            try
            {
                da.ExecuteNonQuery();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 返回表中的第一行第一列（可用来检测是否有指定的记录是否存在）
        /// </summary>
        /// <param name="sqlStr"></param>
        /// <returns></returns>
        public static object GetSingle(string sqlStr)
        {
            OleDbCommand cmd = new OleDbCommand(sqlStr, Connection);
            try
            {
                object returnValue = cmd.ExecuteScalar();
                // A missing first row (null) and a database NULL (DBNull) both come back as null,
                // so one null check tests whether a record exists.
                if (object.Equals(returnValue, null) || object.Equals(returnValue, System.DBNull.Value))
                {
                    return null;
                }
                else
                {
                    return returnValue;
                }
            }
            catch (OleDbException e)
            {
                // Only OleDbException is rewrapped, keeping its message but not its type or error
                // list; other exceptions, such as one from a null connection, pass through
                // unchanged.
                throw new Exception(e.Message);
            }
        }
    }
}
