/*
 * Supplies a SQL Server-specific DbValidator that adds nothing to the base validation.
 */
using FenveTor.ExplorerServer.Data.Common;
using FenveTor.ExplorerServer.Data.Core;

namespace FenveTor.ExplorerServer.Data.Sql.Common
{
    public sealed class SqlValidator : DbValidator
    {
        #region Constructors
        public SqlValidator() { }
        #endregion
    }
}
