namespace FenveTor.ExplorerServer.Data.Oracle.Common
{
    using System;
    using global::Oracle.DataAccess.Types;

    /// <summary>
    /// Re-write the oracle own type, custom type mapping
    /// </summary>
    [OracleCustomTypeMappingAttribute("GLOBALIDTABLETYPE")]
    public class GlobalIDsFactory : IOracleArrayTypeFactory
    {
        /// <summary>
        /// Each element of a GLOBALIDTABLETYPE array is materialised as a .NET string, so the ids
        /// arrive as strings rather than numbers.
        /// </summary>
        public Array CreateArray(int numElems)
        {
            return new string[numElems];
        }

        public Array CreateStatusArray(int numElems)
        {
            return null;
        }
    }
}
