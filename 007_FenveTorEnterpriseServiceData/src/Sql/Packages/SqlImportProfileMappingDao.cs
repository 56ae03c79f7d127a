using FenveTor.EnterpriseService.Data.Packages;

namespace FenveTor.EnterpriseService.Data.Sql.Packages
{
    /// <summary>
    /// SQL Server form of <see cref="DbImportProfileMappingDao"/>; the base builds all of its SQL.
    /// </summary>
    public class SqlImportProfileMappingDao : DbImportProfileMappingDao
    {
        public SqlImportProfileMappingDao(SqlDaoFacade facade) : base(facade)
        {
        }
    }
}
