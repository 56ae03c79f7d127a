using FenveTor.EnterpriseService.Data.Packages;

namespace FenveTor.EnterpriseService.Data.Sql.Packages
{
    /// <summary>
    /// SQL Server form of <see cref="DbImportProfilePermissionDao"/>; the base builds all of its SQL.
    /// </summary>
    public class SqlImportProfilePermissionDao : DbImportProfilePermissionDao
    {
        public SqlImportProfilePermissionDao(SqlDaoFacade facade) : base(facade)
        {
        }
    }
}
