using FenveTor.EnterpriseService.Data.Packages;

namespace FenveTor.EnterpriseService.Data.Sql.Packages
{
    /// <summary>
    /// SQL Server form of <see cref="DbPackageReferenceRowDao"/>; the base builds all of its SQL.
    /// </summary>
    public class SqlPackageReferenceRowDao : DbPackageReferenceRowDao
    {
        public SqlPackageReferenceRowDao(SqlDaoFacade facade) : base(facade)
        {
        }
    }
}
