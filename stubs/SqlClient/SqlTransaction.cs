// Stand-in for SQL Server's client (System.Data.SqlClient.SqlTransaction): a transaction of the
// SQLite database that SqlConnection's stand-in opens.
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlTransaction : IDbTransaction
    {
        private readonly SqlConnection connection;
        private readonly SqliteTransaction inner;

        internal SqlTransaction(SqlConnection connection, SqliteTransaction inner)
        {
            this.connection = connection;
            this.inner = inner;
        }

        public SqlConnection Connection { get { return connection; } }

        IDbConnection IDbTransaction.Connection { get { return null; } }

        public IsolationLevel IsolationLevel { get { return inner.IsolationLevel; } }

        public void Commit() { inner.Commit(); }

        public void Rollback() { inner.Rollback(); }

        public void Dispose() { inner.Dispose(); }
    }
}
