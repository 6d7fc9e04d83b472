// Stand-in for System.Data.SQLite (System.Data.SQLite.SQLiteTransaction): a transaction of
// Microsoft.Data.Sqlite under System.Data.SQLite's name.
using System.Data.Common;

namespace System.Data.SQLite
{
    public class SQLiteTransaction : DbTransaction
    {
        private readonly SQLiteConnection connection;

        internal SQLiteTransaction(SQLiteConnection connection, DbTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        internal DbTransaction Inner { get; private set; }

        protected override DbConnection DbConnection { get { return connection; } }

        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        public override void Commit() { Inner.Commit(); }

        public override void Rollback() { Inner.Rollback(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
