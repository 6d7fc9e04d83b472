// Stand-in for SQL Server's client (System.Data.SqlClient.SqlCommand, SqlParameterCollection,
// SqlParameter): runs the command text on the SQLite database that SqlConnection's stand-in opens,
// with its parameters bound by name.
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlCommand : IDisposable
    {
        private readonly SqlParameterCollection parameters = new SqlParameterCollection();

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
            CommandType = CommandType.Text;
        }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; }

        public SqlConnection Connection { get; set; }

        public SqlParameterCollection Parameters { get { return parameters; } }

        private SqliteCommand Prepare()
        {
            if (Connection == null || Connection.Inner == null || Connection.Inner.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteNonQuery requires an open and available Connection.");
            SqliteCommand command = Connection.Inner.CreateCommand();
            command.CommandText = CommandText;
            foreach (SqlParameter parameter in parameters.Items)
                command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value ?? DBNull.Value);
            return command;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Prepare())
                return command.ExecuteNonQuery();
        }

        public SqlDataReader ExecuteReader()
        {
            return new SqlDataReader(Prepare());
        }

        public void Dispose() { }
    }

    public sealed class SqlParameterCollection
    {
        internal readonly List<SqlParameter> Items = new List<SqlParameter>();

        public SqlParameter AddWithValue(string parameterName, object value)
        {
            SqlParameter parameter = new SqlParameter { ParameterName = parameterName, Value = value };
            Items.Add(parameter);
            return parameter;
        }
    }

    public sealed class SqlParameter
    {
        public string ParameterName { get; set; }

        public object Value { get; set; }
    }
}
