// Stand-in for Access through OLE DB (System.Data.OleDb.OleDbConnection): the Jet/ACE providers
// can't run here, so an Access file named as the Data Source (X.mdb) is the SQLite database X.db
// beside it, run by Microsoft.Data.Sqlite; when that file is missing it is created from the schema
// script X.sql shipped there. Compiled into WelviVio.dll, where it takes the place of the
// framework's OleDb types.
using System;
using System.IO;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection Inner;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State { get { return Inner == null ? ConnectionState.Closed : Inner.State; } }

        private string DataSource
        {
            get
            {
                foreach (string part in ConnectionString.Split(';'))
                {
                    int equals = part.IndexOf('=');
                    if (equals > 0 && string.Equals(part.Substring(0, equals).Trim(), "Data Source", StringComparison.OrdinalIgnoreCase))
                        return part.Substring(equals + 1).Trim().Replace('\\', Path.DirectorySeparatorChar);
                }
                return "";
            }
        }

        public void Open()
        {
            string dbFile = Path.ChangeExtension(DataSource, ".db");
            string schemaFile = Path.ChangeExtension(DataSource, ".sql");
            bool create = !File.Exists(dbFile);
            if (create && !File.Exists(schemaFile))
                throw new OleDbException("Could not find file '" + DataSource + "'.");
            Inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = dbFile, Pooling = false }.ToString());
            Inner.Open();
            if (create)
            {
                using (SqliteCommand setup = Inner.CreateCommand())
                {
                    setup.CommandText = File.ReadAllText(schemaFile);
                    setup.ExecuteNonQuery();
                }
            }
        }

        public void Close()
        {
            if (Inner != null) Inner.Close();
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(null, this);
        }

        public void Dispose()
        {
            if (Inner != null) Inner.Dispose();
            Inner = null;
        }
    }

    public sealed class OleDbException : Exception
    {
        public OleDbException(string message) : base(message) { }
    }
}
