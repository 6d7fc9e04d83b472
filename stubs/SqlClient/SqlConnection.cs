// Stand-in for SQL Server's client (System.Data.SqlClient.SqlConnection): SQL Server can't run here,
// so the "server" is this machine and its databases are SQLite files, run by Microsoft.Data.Sqlite.
// A database named in the connection string is the file Data/<Database>.db of the install tree (the
// parent of the folder holding this assembly); when that file is missing it is created from the
// schema script Data/<Database>.sql shipped there, as the server's setup would. Compiled into WelviVio.dll, where
// it takes the place of the framework's SqlClient types.
using System;
using System.Data.Common;
using System.IO;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection : DbConnection
    {
        private static readonly string[] thisMachine = { "localhost", ".", "(local)", "127.0.0.1", Environment.MachineName };

        internal SqliteConnection Inner;

        public SqlConnection()
        {
            ConnectionString = "";
        }

        public SqlConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get; set; }

        public override string Database { get { return Value("Database", "Initial Catalog"); } }

        public override string DataSource { get { return Value("Server", "Data Source"); } }

        /// <summary>
        /// Gives an empty string when the connection is closed, where SqlClient throws
        /// InvalidOperationException.
        /// </summary>
        public override string ServerVersion { get { return Inner == null ? "" : Inner.ServerVersion; } }

        public override ConnectionState State { get { return Inner == null ? ConnectionState.Closed : Inner.State; } }

        /// <summary>
        /// SqlClient requires an open connection here and keeps the connection's other settings;
        /// this stub closes, rebuilds the string from server and database alone, and opens again.
        /// </summary>
        public override void ChangeDatabase(string databaseName)
        {
            Close();
            ConnectionString = "Server=" + DataSource + ";Database=" + databaseName;
            Open();
        }

        public static string DataFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(typeof(SqlConnection).Assembly.Location)), "Data"); }
        }

        private string Value(params string[] keys)
        {
            foreach (string part in ConnectionString.Split(';'))
            {
                int equals = part.IndexOf('=');
                if (equals < 0) continue;
                string key = part.Substring(0, equals).Trim();
                foreach (string wanted in keys)
                {
                    if (string.Equals(key, wanted, StringComparison.OrdinalIgnoreCase)) return part.Substring(equals + 1).Trim();
                }
            }
            return "";
        }

        /// <summary>
        /// SqlClient reaches a SQL Server and throws SqlException when it cannot; this stub accepts
        /// only the local names above, opens a SQLite file, and throws InvalidOperationException
        /// otherwise.
        /// </summary>
        public override void Open()
        {
            string server = Value("Server", "Data Source");
            if (Array.FindIndex(thisMachine, name => string.Equals(name, server, StringComparison.OrdinalIgnoreCase)) < 0)
                throw new InvalidOperationException("A network-related error occurred: server '" + server + "' was not found.");
            string dbFile = Path.Combine(DataFolder, Database + ".db");
            string schemaFile = Path.Combine(DataFolder, Database + ".sql");
            bool create = !File.Exists(dbFile);
            if (create && !File.Exists(schemaFile))
                throw new InvalidOperationException("Cannot open database \"" + Database + "\" requested by the login.");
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

        public new SqlTransaction BeginTransaction()
        {
            return new SqlTransaction(this, Inner.BeginTransaction());
        }

        public override void Close()
        {
            if (Inner != null) Inner.Close();
        }

        public new SqlCommand CreateCommand()
        {
            return new SqlCommand(null, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return BeginTransaction();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Inner != null) Inner.Dispose();
            Inner = null;
            base.Dispose(disposing);
        }
    }
}
