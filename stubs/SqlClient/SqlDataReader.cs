// Stand-in for SQL Server's client (System.Data.SqlClient.SqlDataReader): reads the rows of a SQLite
// query and gives each column the .NET type that SQL Server gives its declared type (int -> Int32,
// float -> Double, datetime -> DateTime, bit -> Boolean, char/text types -> String), where SQLite
// itself only knows integers, reals and text. A column with no declared type (an expression such as
// max(Id)) keeps the type of its value.
using System.Collections;
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public sealed class SqlDataReader : DbDataReader
    {
        private readonly SqliteCommand command;
        private readonly SqliteDataReader inner;

        internal SqlDataReader(SqliteCommand command)
        {
            this.command = command;
            inner = command.ExecuteReader();
        }

        private Type SqlServerType(int ordinal)
        {
            string declared = (inner.GetDataTypeName(ordinal) ?? "").ToLowerInvariant();
            int bracket = declared.IndexOf('(');
            if (bracket >= 0) declared = declared.Substring(0, bracket).Trim();
            switch (declared)
            {
                // smallint and tinyint give Int32 here, where SqlClient gives Int16 and Byte.
                case "int": case "integer": case "smallint": case "tinyint": return typeof(int);
                case "bigint": return typeof(long);
                // real gives Double here, where SqlClient gives Single.
                case "float": case "real": return typeof(double);
                case "decimal": case "numeric": case "money": return typeof(decimal);
                case "bit": return typeof(bool);
                case "datetime": case "date": return typeof(DateTime);
                case "char": case "nchar": case "varchar": case "nvarchar": case "text": case "ntext": return typeof(string);
                // Any other declared type, such as uniqueidentifier, gets the provider's type
                // rather than SqlClient's, which is Guid for uniqueidentifier.
                default: return inner.GetFieldType(ordinal);
            }
        }

        public override object GetValue(int ordinal)
        {
            object value = inner.GetValue(ordinal);
            if (value is DBNull) return value;
            Type type = SqlServerType(ordinal);
            if (type == typeof(DateTime) && value is string) return DateTime.Parse((string)value);
            return Convert.ChangeType(value, type, Globalization.CultureInfo.InvariantCulture);
        }

        public override DataTable GetSchemaTable()
        {
            // The schema has only ColumnName, ColumnOrdinal and DataType; SqlClient's also
            // describes size, nullability, keys and more.
            DataTable schema = new DataTable("SchemaTable");
            schema.Columns.Add("ColumnName", typeof(string));
            schema.Columns.Add("ColumnOrdinal", typeof(int));
            schema.Columns.Add("DataType", typeof(Type));
            for (int i = 0; i < inner.FieldCount; i++)
                schema.Rows.Add(inner.GetName(i), i, SqlServerType(i));
            return schema;
        }

        public override Type GetFieldType(int ordinal) { return SqlServerType(ordinal); }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int Depth { get { return inner.Depth; } }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override bool Read() { return inner.Read(); }
        public override bool NextResult() { return inner.NextResult(); }
        public override string GetName(int ordinal) { return inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
        public override bool GetBoolean(int ordinal) { return (bool)GetValue(ordinal); }
        public override byte GetByte(int ordinal) { return inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override DateTime GetDateTime(int ordinal) { return (DateTime)GetValue(ordinal); }
        /// <summary>
        /// These getters skip the declared-type mapping and let the provider convert, so GetDouble
        /// on an int column succeeds, where SqlClient throws InvalidCastException.
        /// </summary>
        public override decimal GetDecimal(int ordinal) { return inner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return inner.GetDouble(ordinal); }
        public override float GetFloat(int ordinal) { return inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return inner.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return inner.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return inner.GetInt64(ordinal); }
        public override string GetString(int ordinal) { return inner.GetString(ordinal); }
        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++) values[i] = GetValue(i);
            return count;
        }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
                command.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
