// Stand-in for the unmanaged Oracle client (ODP.NET, Oracle.DataAccess.Client), which is not served for .NET Framework.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Oracle.DataAccess.Client
{
    public enum OracleDbType
    {
        BFile = 101, Blob = 102, Byte = 103, Char = 104, Clob = 105, Date = 106, Decimal = 107, Double = 108,
        Long = 109, LongRaw = 110, Int16 = 111, Int32 = 112, Int64 = 113, IntervalDS = 114, IntervalYM = 115,
        NClob = 116, NChar = 117, NVarchar2 = 119, Raw = 120, RefCursor = 121, Single = 122, TimeStamp = 123,
        TimeStampLTZ = 124, TimeStampTZ = 125, Varchar2 = 126, XmlType = 127, Array = 128, Object = 129,
        Ref = 130, BinaryDouble = 132, BinaryFloat = 133
    }

    public enum OracleCollectionType { None = 0, PLSQLAssociativeArray = 1 }

    /// <summary>
    /// There is no Oracle client on this machine: a connection can be described but never opened.
    /// </summary>
    public partial class OracleConnection : DbConnection, ICloneable
    {
        private string _connectionString;
        private ConnectionState _state = ConnectionState.Closed;

        public OracleConnection() { }
        public OracleConnection(string connectionString) { _connectionString = connectionString; }

        public override string ConnectionString { get { return _connectionString; } set { _connectionString = value; } }
        public override string Database { get { return string.Empty; } }
        /// <summary>
        /// DataSource always gives an empty string here, whereas the real connection reports the
        /// data source named in its connection string.
        /// </summary>
        public override string DataSource { get { return string.Empty; } }
        public override string ServerVersion { get { return string.Empty; } }
        public override ConnectionState State { get { return _state; } }

        public override void Open()
        {
            // Open always throws here, so State never leaves Closed and every step below that
            // needs an open connection fails, whereas the real client connects to the server at
            // this point.
            throw new InvalidOperationException("The Oracle client (Oracle.DataAccess) is not installed on this machine.");
        }

        public override void Close() { _state = ConnectionState.Closed; }
        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
        public new OracleTransaction BeginTransaction() { return (OracleTransaction)BeginDbTransaction(IsolationLevel.ReadCommitted); }
        public new OracleTransaction BeginTransaction(IsolationLevel isolationLevel) { return (OracleTransaction)BeginDbTransaction(isolationLevel); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // Open always throws, so this check fails on every call and no transaction is ever
            // created here, while the real client starts one on an open connection.
            if (_state != ConnectionState.Open) throw new InvalidOperationException("Connection must be open.");
            return new OracleTransaction(this, isolationLevel);
        }
        public new OracleCommand CreateCommand() { return new OracleCommand(null, this); }
        protected override DbCommand CreateDbCommand() { return CreateCommand(); }
        public object Clone() { return new OracleConnection(_connectionString); }
    }

    public partial class OracleTransaction : DbTransaction
    {
        private readonly OracleConnection _connection;
        private readonly IsolationLevel _isolationLevel;
        internal OracleTransaction(OracleConnection connection, IsolationLevel isolationLevel) { _connection = connection; _isolationLevel = isolationLevel; }
        public new OracleConnection Connection { get { return _connection; } }
        protected override DbConnection DbConnection { get { return _connection; } }
        public override IsolationLevel IsolationLevel { get { return _isolationLevel; } }
        /// <summary>
        /// Commit and Rollback do nothing here, whereas the real transaction commits or rolls back
        /// the work on the server.
        /// </summary>
        public override void Commit() { }
        public override void Rollback() { }
    }

    public partial class OracleCommand : DbCommand, ICloneable
    {
        private readonly OracleParameterCollection _parameters = new OracleParameterCollection();

        public OracleCommand() { }
        public OracleCommand(string commandText) { CommandText = commandText; }
        public OracleCommand(string commandText, OracleConnection connection) { CommandText = commandText; Connection = connection; }
        public OracleCommand(string commandText, OracleConnection connection, OracleTransaction transaction) : this(commandText, connection) { Transaction = transaction; }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public bool BindByName { get; set; }
        public int ArrayBindCount { get; set; }
        public int InitialLONGFetchSize { get; set; }
        public new OracleConnection Connection { get; set; }
        public new OracleTransaction Transaction { get; set; }
        public new OracleParameterCollection Parameters { get { return _parameters; } }

        protected override DbConnection DbConnection { get { return Connection; } set { Connection = (OracleConnection)value; } }
        protected override DbTransaction DbTransaction { get { return Transaction; } set { Transaction = (OracleTransaction)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return _parameters; } }

        private void EnsureOpen()
        {
            // No connection here is ever open, so every execute call throws at this check and the
            // returns after it (0, null, an empty reader) are never reached, whereas the real
            // command runs the statement on the server.
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("Connection must be open.");
        }

        public override void Cancel() { }
        public override int ExecuteNonQuery() { EnsureOpen(); return 0; }
        public override object ExecuteScalar() { EnsureOpen(); return null; }
        public new OracleDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }
        public new OracleDataReader ExecuteReader(CommandBehavior behavior) { EnsureOpen(); return new OracleDataReader(new DataTable().CreateDataReader()); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return ExecuteReader(behavior); }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new OracleParameter(); }
        public new OracleParameter CreateParameter() { return new OracleParameter(); }
        public object Clone()
        {
            var c = new OracleCommand(CommandText, Connection, Transaction) { CommandType = CommandType, CommandTimeout = CommandTimeout, BindByName = BindByName };
            foreach (OracleParameter p in _parameters) c.Parameters.Add((OracleParameter)p.Clone());
            return c;
        }
    }

    public partial class OracleParameter : DbParameter, ICloneable
    {
        private OracleDbType _oracleDbType = OracleDbType.Varchar2;
        private DbType _dbType = DbType.String;

        public OracleParameter() { }
        /// <summary>
        /// The real parameter infers its Oracle type from the value, but this one keeps the
        /// defaults Varchar2 and String whatever value is given.
        /// </summary>
        public OracleParameter(string parameterName, object value) { ParameterName = parameterName; Value = value; }
        public OracleParameter(string parameterName, OracleDbType type) { ParameterName = parameterName; OracleDbType = type; }
        public OracleParameter(string parameterName, OracleDbType type, ParameterDirection direction) : this(parameterName, type) { Direction = direction; }
        public OracleParameter(string parameterName, OracleDbType type, int size) : this(parameterName, type) { Size = size; }
        public OracleParameter(string parameterName, DbType type) { ParameterName = parameterName; DbType = type; }

        public override DbType DbType { get { return _dbType; } set { _dbType = value; } }
        /// <summary>
        /// OracleDbType and DbType are separate fields here, so setting one leaves the other
        /// unchanged, whereas the real parameter keeps the two in step.
        /// </summary>
        public OracleDbType OracleDbType { get { return _oracleDbType; } set { _oracleDbType = value; } }
        public OracleCollectionType CollectionType { get; set; }
        public string UdtTypeName { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }
        public override void ResetDbType() { _dbType = DbType.String; }
        public object Clone() { return MemberwiseClone(); }
    }

    public partial class OracleParameterCollection : DbParameterCollection
    {
        private readonly List<OracleParameter> _items = new List<OracleParameter>();

        public OracleParameter Add(OracleParameter parameter) { _items.Add(parameter); return parameter; }
        public override int Add(object value) { _items.Add((OracleParameter)value); return _items.Count - 1; }
        public OracleParameter Add(string name, OracleDbType type) { return Add(new OracleParameter(name, type)); }
        public OracleParameter Add(string name, OracleDbType type, ParameterDirection direction) { return Add(new OracleParameter(name, type, direction)); }
        public OracleParameter Add(string name, object value) { return Add(new OracleParameter(name, value)); }
        public OracleParameter Add(string name, DbType type) { return Add(new OracleParameter(name, type)); }
        public OracleParameter AddWithValue(string name, object value) { return Add(new OracleParameter(name, value)); }
        public new OracleParameter this[int index] { get { return _items[index]; } set { _items[index] = value; } }
        public new OracleParameter this[string name] { get { return _items[IndexOf(name)]; } set { _items[IndexOf(name)] = value; } }

        public override void AddRange(Array values) { foreach (object v in values) Add(v); }
        public override void Clear() { _items.Clear(); }
        public override bool Contains(object value) { return _items.Contains(value as OracleParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((System.Collections.ICollection)_items).CopyTo(array, index); }
        public override int Count { get { return _items.Count; } }
        public override System.Collections.IEnumerator GetEnumerator() { return _items.GetEnumerator(); }
        protected override DbParameter GetParameter(int index) { return _items[index]; }
        protected override DbParameter GetParameter(string parameterName) { return _items[IndexOf(parameterName)]; }
        public override int IndexOf(object value) { return _items.IndexOf(value as OracleParameter); }
        public override int IndexOf(string parameterName) { return _items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase)); }
        public override void Insert(int index, object value) { _items.Insert(index, (OracleParameter)value); }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }
        public override void Remove(object value) { _items.Remove(value as OracleParameter); }
        public override void RemoveAt(int index) { _items.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { _items.RemoveAt(IndexOf(parameterName)); }
        protected override void SetParameter(int index, DbParameter value) { _items[index] = (OracleParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { _items[IndexOf(parameterName)] = (OracleParameter)value; }
        public override object SyncRoot { get { return _items; } }
    }

    /// <summary>
    /// Reads rows of an in-memory result.
    /// </summary>
    public partial class OracleDataReader : DbDataReader
    {
        private readonly DbDataReader _inner;
        internal OracleDataReader(DbDataReader inner) { _inner = inner; }

        /// <summary>
        /// The LOB is copied from the in-memory row with a null connection, whereas the real reader
        /// returns a LOB bound to its own connection.
        /// </summary>
        public Oracle.DataAccess.Types.OracleBlob GetOracleBlob(int i) { return new Oracle.DataAccess.Types.OracleBlob(null, (byte[])_inner.GetValue(i)); }
        public Oracle.DataAccess.Types.OracleClob GetOracleClob(int i) { return new Oracle.DataAccess.Types.OracleClob(null, _inner.GetString(i)); }

        public override object this[int ordinal] { get { return _inner[ordinal]; } }
        public override object this[string name] { get { return _inner[name]; } }
        public override int Depth { get { return _inner.Depth; } }
        public override int FieldCount { get { return _inner.FieldCount; } }
        public override bool HasRows { get { return _inner.HasRows; } }
        public override bool IsClosed { get { return _inner.IsClosed; } }
        public override int RecordsAffected { get { return _inner.RecordsAffected; } }
        public override bool GetBoolean(int ordinal) { return _inner.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return _inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return _inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return _inner.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return _inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return _inner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return _inner.GetDouble(ordinal); }
        public override System.Collections.IEnumerator GetEnumerator() { return _inner.GetEnumerator(); }
        public override Type GetFieldType(int ordinal) { return _inner.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return _inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return _inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return _inner.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return _inner.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return _inner.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return _inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return _inner.GetOrdinal(name); }
        public override string GetString(int ordinal) { return _inner.GetString(ordinal); }
        public override object GetValue(int ordinal) { return _inner.GetValue(ordinal); }
        public override int GetValues(object[] values) { return _inner.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return _inner.IsDBNull(ordinal); }
        public override bool NextResult() { return _inner.NextResult(); }
        public override bool Read() { return _inner.Read(); }
        public override void Close() { _inner.Close(); }
    }
}
