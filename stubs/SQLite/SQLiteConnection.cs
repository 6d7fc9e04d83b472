// Stand-in for System.Data.SQLite (System.Data.SQLite.SQLiteConnection): the SQLite provider that
// 016's family library names, handing on to Microsoft.Data.Sqlite, the SQLite provider of the build
// (one SQLite engine in the process). Compiled into WelviVio.dll.
using System.Data;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SQLite
{
    public class SQLiteConnection : SqliteConnection
    {
        public SQLiteConnection(string connectionString)
            : base(connectionString)
        {
        }

        public new SQLiteCommand CreateCommand()
        {
            return new SQLiteCommand { Connection = this };
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        /// <summary>Transactions are System.Data.SQLite's, holding the provider's.</summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new SQLiteTransaction(this, base.BeginDbTransaction(isolationLevel));
        }
    }
}
