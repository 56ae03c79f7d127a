// Stand-in for Oracle.DataAccess (the unmanaged Oracle client): the character write of OracleClob that the vault-to-Explorer import (017) uses.
using System.Text;

namespace Oracle.DataAccess.Types
{
    public partial class OracleClob
    {
        /// <summary>Writes characters as UTF-16, as the CLOB stores them.</summary>
        public void Write(char[] buffer, int offset, int count)
        {
            var bytes = Encoding.Unicode.GetBytes(buffer, offset, count);
            Write(bytes, 0, bytes.Length);
        }
    }
}
