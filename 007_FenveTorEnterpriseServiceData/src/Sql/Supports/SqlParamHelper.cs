using System.Data.SqlClient;

namespace FenveTor.EnterpriseService.Data.Sql.Supports
{
    /// <summary>
    /// Static helper for creating SqlParameter instances.
    /// This removes the need to instantiate a new SqlParameter with the new keyword,
    /// it also make that instantiation easier to refactor.
    /// </summary>
    public static class SqlParamHelper
    {
        /// <summary>
        /// Creates and instance of a SqlParameter.
        /// </summary>
        /// <param name="name">The name of the parameter in the Sql statement.</param>
        /// <param name="value">The value.</param>
        /// <returns> </returns>
        public static SqlParameter Parameter(string name, object value)
        {
            // The SqlDbType is inferred from the runtime type of value, so the CLR type passed
            // decides how the database receives it.
            return new SqlParameter(name, value);
        }
    }
}
