// Stand-in for SQL Server's client (System.Data.SqlClient.SqlConnection): SQL Server can't run here,
// so the "server" is this machine and its databases are SQLite files, run by Microsoft.Data.Sqlite.
// A database named in the connection string is the file Data/<Database>.db of the install tree (the
// parent of the folder holding this assembly); when that file is missing it is created from the
// schema script Data/<Database>.sql shipped there, as the server's setup would. Compiled into WelviVio.dll, where
// it takes the place of the framework's SqlClient types.
using System;
using System.IO;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection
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

        public string ConnectionString { get; set; }

        private string Database { get { return Value("Database", "Initial Catalog"); } }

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

        public void Open()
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

        public SqlTransaction BeginTransaction()
        {
            return new SqlTransaction(this, Inner.BeginTransaction());
        }

        public void Close()
        {
            if (Inner != null) Inner.Close();
        }

        public void Dispose()
        {
            if (Inner != null) Inner.Dispose();
            Inner = null;
        }
    }
}
