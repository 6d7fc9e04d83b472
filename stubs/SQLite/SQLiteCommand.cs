// Stand-in for System.Data.SQLite (System.Data.SQLite.SQLiteCommand, SQLiteParameter): commands and
// parameters of Microsoft.Data.Sqlite under System.Data.SQLite's names.
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Data.Sqlite;

namespace System.Data.SQLite
{
    public class SQLiteCommand : SqliteCommand
    {
        private SQLiteTransaction transaction;

        public new SQLiteTransaction Transaction
        {
            get { return transaction; }
            set
            {
                transaction = value;
                base.Transaction = value == null ? null : (SqliteTransaction)value.Inner;
            }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { Transaction = (SQLiteTransaction)value; }
        }

        /// <summary>
        /// System.Data.SQLite types each column by its declared type (bit as Boolean, datetime as
        /// DateTime, ...), as the SqlClient stand-in's reader does over the same engine.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new SqlDataReader(this);
        }
    }

    public class SQLiteParameter : SqliteParameter
    {
        public SQLiteParameter(string parameterName, DbType dbType)
        {
            ParameterName = parameterName;
            DbType = dbType;
        }
    }
}
