/*
 * Exposes the records of a DTable through the IDataReader interface by keeping a record cursor
 * that Read moves forward one step at a time. GetValue reads the field of the current record and
 * turns null into DBNull. Every typed getter, IsDBNull and the indexers go through GetValue. Field
 * names, CLR types and sizes come from the table's columns, and GetSchemaTable reports them. A
 * successful Read must come before any value is read.
 */
using System;
using System.Data;
using System.Linq;

namespace FenveTor.MeridianToExplorer.Common.DataObjects.Reader
{
    /// <summary>
    /// Forward-only reader over the records of a DTable, for bulk copies into the database. The
    /// field names are the table's column names; missing values are given as DBNull.
    /// </summary>
    public class BCDataReader : IDataReader
    {
        private readonly DTable _table;
        /// <summary>
        /// Starts before the first record, so the first Read moves to record 0. With 3 records,
        /// Read returns true three times and false on the fourth call.
        /// </summary>
        private int _row = -1;

        public BCDataReader(DTable table)
        {
            _table = table ?? throw new ArgumentNullException(nameof(table));
        }

        public DTable Table => _table;

        public int FieldCount => _table.Columns.Count;

        public object this[int i] => GetValue(i);

        public object this[string name] => GetValue(GetOrdinal(name));

        public int Depth => 0;

        public bool IsClosed { get; private set; }

        public int RecordsAffected => -1;

        public bool Read()
        {
            // Once closed, Read returns false and leaves the cursor where it is.
            if (IsClosed) return false;
            _row++;
            return _row < _table.RowCount;
        }

        public bool NextResult() => false;

        public void Close() => IsClosed = true;

        public void Dispose() => Close();

        public string GetName(int i) => _table.Columns[i].ColumnName;

        public int GetOrdinal(string name)
        {
            // Names match ignoring case, and the first matching column wins when two names differ
            // only in case. An unknown name throws instead of returning -1; TryGetOrdinal is the
            // form that returns a flag.
            var index = _table.Columns.Select(c => c.ColumnName).ToList().FindIndex(n => n.EqualsCi(name));
            if (index < 0) throw new IndexOutOfRangeException(name);
            return index;
        }

        /// <summary>The ordinal of the field of that name; false when there is none.</summary>
        public bool TryGetOrdinal(string name, out int ordinal)
        {
            ordinal = _table.Columns.Select(c => c.ColumnName).ToList().FindIndex(n => n.EqualsCi(name));
            return ordinal >= 0;
        }

        public Type GetFieldType(int i) => _table.Columns[i].DataType.ToClrDataType();

        public string GetDataTypeName(int i) => GetFieldType(i).Name;

        public object GetValue(int i)
        {
            var values = _table.DataRecords[_row].Values;
            // A record with fewer values than the table has columns yields DBNull past its end.
            // For example, with 5 columns and a record of 3 values, GetValue(4) returns DBNull.
            var value = i < values.Count ? values[i] : null;
            return value.IsNullOrDbNull() ? DBNull.Value : value;
        }

        public int GetValues(object[] values)
        {
            // Fills no more than the array holds and no more than FieldCount, and returns how many
            // slots were filled.
            var count = Math.Min(values.Length, FieldCount);
            for (var i = 0; i < count; i++) values[i] = GetValue(i);
            return count;
        }

        public bool IsDBNull(int i) => GetValue(i) is DBNull;

        public bool GetBoolean(int i) => Convert.ToBoolean(GetValue(i));
        public byte GetByte(int i) => Convert.ToByte(GetValue(i));
        public char GetChar(int i) => Convert.ToChar(GetValue(i));
        public DateTime GetDateTime(int i) => Convert.ToDateTime(GetValue(i));
        public decimal GetDecimal(int i) => Convert.ToDecimal(GetValue(i));
        public double GetDouble(int i) => Convert.ToDouble(GetValue(i));
        public float GetFloat(int i) => Convert.ToSingle(GetValue(i));
        /// <summary>
        /// A field that already holds a Guid is returned as is; any other value is parsed from its
        /// text form.
        /// </summary>
        public Guid GetGuid(int i) => GetValue(i) is Guid g ? g : Guid.Parse(GetString(i));
        public short GetInt16(int i) => Convert.ToInt16(GetValue(i));
        public int GetInt32(int i) => Convert.ToInt32(GetValue(i));
        public long GetInt64(int i) => Convert.ToInt64(GetValue(i));
        public string GetString(int i) => Convert.ToString(GetValue(i));

        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            var bytes = (byte[])GetValue(i);
            // With a null buffer, only the field's full length is returned, so the caller can size
            // its buffer.
            if (buffer == null) return bytes.Length;
            // Copies whichever is smaller: the bytes left after fieldOffset or the requested
            // length. For example, 10 bytes at offset 4 with length 8 copies 6 bytes.
            var count = (int)Math.Min(length, bytes.Length - fieldOffset);
            Array.Copy(bytes, fieldOffset, buffer, bufferoffset, count);
            return count;
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            var chars = GetString(i).ToCharArray();
            if (buffer == null) return chars.Length;
            // Uses the same rule as GetBytes, applied to the characters of the field's string
            // form.
            var count = (int)Math.Min(length, chars.Length - fieldoffset);
            Array.Copy(chars, fieldoffset, buffer, bufferoffset, count);
            return count;
        }

        public IDataReader GetData(int i) => throw new NotSupportedException();

        public DataTable GetSchemaTable()
        {
            var schema = new DataTable("SchemaTable");
            schema.Columns.Add("ColumnName", typeof(string));
            schema.Columns.Add("ColumnOrdinal", typeof(int));
            schema.Columns.Add("DataType", typeof(Type));
            schema.Columns.Add("ColumnSize", typeof(int));
            for (var i = 0; i < FieldCount; i++)
            {
                // ColumnSize is taken from the column's Length.
                schema.Rows.Add(GetName(i), i, GetFieldType(i), _table.Columns[i].Length);
            }
            return schema;
        }
    }
}
