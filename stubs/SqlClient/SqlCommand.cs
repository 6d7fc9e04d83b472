// Stand-in for SQL Server's client (System.Data.SqlClient.SqlCommand, SqlParameterCollection,
// SqlParameter): runs the command text on the SQLite database that SqlConnection's stand-in opens,
// with its parameters bound by name.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlCommand : DbCommand
    {
        private readonly SqlParameterCollection parameters = new SqlParameterCollection();

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
            // CommandType is never handed on, so the text always runs as SQL, where SqlClient
            // would call a stored procedure of that name.
            CommandType = CommandType.Text;
        }

        public override string CommandText { get; set; }

        public override CommandType CommandType { get; set; }

        /// <summary>
        /// The timeout defaults to 0 and is never handed on, where SqlClient defaults to 30
        /// seconds.
        /// </summary>
        public override int CommandTimeout { get; set; }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new SqlConnection Connection { get; set; }

        public new SqlTransaction Transaction { get; set; }

        public new SqlParameterCollection Parameters { get { return parameters; } }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (SqlConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        protected override DbTransaction DbTransaction
        {
            get { return Transaction; }
            set { Transaction = (SqlTransaction)value; }
        }

        protected override DbParameter CreateDbParameter() { return new SqlParameter(); }

        public override void Prepare() { }

        public override void Cancel() { }

        private SqliteCommand Build()
        {
            if (Connection == null || Connection.Inner == null || Connection.Inner.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteNonQuery requires an open and available Connection.");
            SqliteCommand command = Connection.Inner.CreateCommand();
            command.CommandText = CommandText;
            command.Transaction = Transaction == null ? null : Transaction.Inner;
            // Only name and value are bound: DbType, Size and Direction are ignored, so output
            // parameters get nothing back, and a null Value binds as NULL where SqlClient reports
            // the parameter as not supplied.
            foreach (SqlParameter parameter in parameters.Items)
                command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value ?? DBNull.Value);
            return command;
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand command = Build())
                return command.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            using (SqliteCommand command = Build())
                return command.ExecuteScalar();
        }

        public new SqlDataReader ExecuteReader()
        {
            return new SqlDataReader(Build());
        }

        /// <summary>
        /// The behavior flags are ignored, unlike SqlClient, which honours CloseConnection,
        /// SingleRow and the rest.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader();
        }
    }

    public sealed class SqlParameterCollection : DbParameterCollection
    {
        internal readonly List<SqlParameter> Items = new List<SqlParameter>();

        public SqlParameter AddWithValue(string parameterName, object value)
        {
            SqlParameter parameter = new SqlParameter { ParameterName = parameterName, Value = value };
            Items.Add(parameter);
            return parameter;
        }

        public SqlParameter Add(SqlParameter value)
        {
            Items.Add(value);
            return value;
        }

        public override int Add(object value) { Items.Add((SqlParameter)value); return Items.Count - 1; }
        public override void AddRange(Array values) { foreach (object value in values) Add(value); }
        public override void Clear() { Items.Clear(); }
        public override bool Contains(object value) { return Items.Contains((SqlParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)Items).CopyTo(array, index); }
        public override int Count { get { return Items.Count; } }
        public override IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
        public override int IndexOf(object value) { return Items.IndexOf((SqlParameter)value); }
        public override int IndexOf(string parameterName) { return Items.FindIndex(p => p.ParameterName == parameterName); }
        public override void Insert(int index, object value) { Items.Insert(index, (SqlParameter)value); }
        public override void Remove(object value) { Items.Remove((SqlParameter)value); }
        public override void RemoveAt(int index) { Items.RemoveAt(index); }
        /// <summary>
        /// An unknown name throws ArgumentOutOfRangeException here, where SqlClient throws
        /// IndexOutOfRangeException.
        /// </summary>
        public override void RemoveAt(string parameterName) { Items.RemoveAt(IndexOf(parameterName)); }
        public override object SyncRoot { get { return ((ICollection)Items).SyncRoot; } }
        protected override DbParameter GetParameter(int index) { return Items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return Items[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { Items[index] = (SqlParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { Items[IndexOf(parameterName)] = (SqlParameter)value; }
    }

    public sealed class SqlParameter : DbParameter
    {
        public SqlParameter() { }

        public SqlParameter(string parameterName, DbType dbType)
        {
            ParameterName = parameterName;
            DbType = dbType;
        }

        public override string ParameterName { get; set; }

        public override object Value { get; set; }

        public override DbType DbType { get; set; }

        public override ParameterDirection Direction { get; set; }

        public override bool IsNullable { get; set; }

        public override int Size { get; set; }

        public override string SourceColumn { get; set; }

        public override bool SourceColumnNullMapping { get; set; }

        public override void ResetDbType() { DbType = DbType.String; }
    }
}
