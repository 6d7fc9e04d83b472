// Stand-in for Access through OLE DB (System.Data.OleDb.OleDbCommand, OleDbDataAdapter): runs the
// command text on the SQLite database that OleDbConnection's stand-in opens; the adapter fills a
// table of the data set with the query's columns and rows.
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : IDisposable
    {
        public OleDbCommand() { }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        internal SqliteCommand Build()
        {
            // Throws on a closed connection even when called from Fill, whereas
            // OleDbDataAdapter.Fill opens a closed connection itself and closes it afterwards.
            if (Connection == null || Connection.Inner == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteNonQuery requires an open and available Connection.");
            SqliteCommand command = Connection.Inner.CreateCommand();
            command.CommandText = CommandText;
            return command;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = Build())
                return command.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand command = Build())
                return command.ExecuteScalar();
        }

        public void Dispose() { }
    }

    public sealed class OleDbDataAdapter
    {
        private readonly OleDbCommand m_select;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            m_select = new OleDbCommand(selectCommandText, selectConnection);
        }

        public int Fill(DataSet dataSet)
        {
            return Fill(dataSet, "Table");
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            DataTable table = dataSet.Tables[srcTable] ?? dataSet.Tables.Add(srcTable);
            using (SqliteCommand command = m_select.Build())
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    if (!table.Columns.Contains(reader.GetName(i)))
                        table.Columns.Add(reader.GetName(i), typeof(object));
                }
                int count = 0;
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    table.Rows.Add(values);
                    count++;
                }
                return count;
            }
        }
    }
}
