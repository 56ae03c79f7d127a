namespace FenveTor.ExplorerServer.Data.Oracle.Common
{
    using System.Data.Common;

    using FenveTor.ExplorerServer.Data.Common;
    using FenveTor.ExplorerServer.Data.Core;
    using FenveTor.Logging;
    using global::Oracle.DataAccess.Client;
    using global::Oracle.DataAccess.Types;


    /// <summary>
    /// Extension methods for Oracle objects.
    /// </summary>
    public static class OracleExtensions
    {
        /// <summary>
        /// Extension method to add a parameter with a value to an Oracle parameter collection.
        /// </summary>
        public static OracleParameter AddWithValue(this OracleParameterCollection opc, string name, object parameterValue)
        {
            // Oracle binds by position unless BindByName is set, so the order of Add calls must
            // match the placeholders in the command text.
            return opc.Add(name, parameterValue);
        }
    }

    /// <summary>
    /// Oracle-specific implementation of <see cref="IDbValidator"/>.
    /// </summary>
    public sealed class OracleValidator : DbValidator
    {
    }
}
