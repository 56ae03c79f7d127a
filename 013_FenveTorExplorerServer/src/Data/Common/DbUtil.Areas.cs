/*
 * Builds area page and row-count SQL by handing every argument unchanged to the folder builders,
 * so a provider that changes its folder paging also changes area paging unless it overrides these
 * virtual methods too.
 */
namespace FenveTor.ExplorerServer.Data.Common
{
    /// <summary>
    /// Area queries page and count like folder queries unless a provider says otherwise.
    /// </summary>
    public abstract partial class DbUtil
    {
        protected virtual string BuildAreaCommandTextCore(string selectQueryCommandText, string orderByCommandText, string whereClauseCommandText, string sourceTables, int pageIndex, int pageSize)
        {
            return this.BuildFolderCommandTextCore(selectQueryCommandText, orderByCommandText, whereClauseCommandText, sourceTables, pageIndex, pageSize);
        }

        /// <summary>
        /// The count receives a from clause where the page query receives source tables, and passes
        /// it on in the same position.
        /// </summary>
        protected virtual string BuildAreaRowCountCommandTextCore(string selectQueryCommandText, string orderByCommandText, string whereClauseCommandText, string fromClauseCommandText, int pageIndex, int pageSize)
        {
            return this.BuildFolderRowCountCommandTextCore(selectQueryCommandText, orderByCommandText, whereClauseCommandText, fromClauseCommandText, pageIndex, pageSize);
        }
    }
}
