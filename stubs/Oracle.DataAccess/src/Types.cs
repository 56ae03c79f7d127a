// Stand-in for the unmanaged Oracle client's types (ODP.NET, Oracle.DataAccess.Types), which is not served for .NET Framework.
using System;
using System.IO;
using Oracle.DataAccess.Client;

namespace Oracle.DataAccess.Types
{
    public interface INullable { bool IsNull { get; } }

    public interface IOracleArrayTypeFactory
    {
        Array CreateArray(int numElems);
        Array CreateStatusArray(int numElems);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class OracleCustomTypeMappingAttribute : Attribute
    {
        public OracleCustomTypeMappingAttribute(string udtTypeName) { UdtTypeName = udtTypeName; }
        public string UdtTypeName { get; private set; }
    }

    /// <summary>
    /// A large binary object held in memory.
    /// </summary>
    public partial class OracleBlob : MemoryStream, INullable, ICloneable
    {
        /// <summary>
        /// The data lives only in this in-memory stream, and IsNull is always false, whereas the
        /// real type refers to a LOB on the server and reports true for a null one.
        /// </summary>
        public OracleBlob(OracleConnection connection) { Connection = connection; }
        internal OracleBlob(OracleConnection connection, byte[] data) : this(connection) { if (data != null) { Write(data, 0, data.Length); Position = 0; } }
        public OracleConnection Connection { get; private set; }
        public bool IsNull { get { return false; } }
        public byte[] Value { get { return ToArray(); } }
        public object Clone() { return new OracleBlob(Connection, ToArray()); }
    }

    /// <summary>
    /// A large character object held in memory.
    /// </summary>
    public partial class OracleClob : MemoryStream, INullable, ICloneable
    {
        public OracleClob(OracleConnection connection) { Connection = connection; }
        internal OracleClob(OracleConnection connection, string data) : this(connection) { if (data != null) { byte[] b = System.Text.Encoding.Unicode.GetBytes(data); Write(b, 0, b.Length); Position = 0; } }
        public OracleConnection Connection { get; private set; }
        public bool IsNull { get { return false; } }
        public string Value { get { return System.Text.Encoding.Unicode.GetString(ToArray()); } }
        public object Clone() { return new OracleClob(Connection, Value); }
    }
}
