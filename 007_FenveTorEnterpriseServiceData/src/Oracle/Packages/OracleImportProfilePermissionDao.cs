using FenveTor.EnterpriseService.Data.Packages;

namespace FenveTor.EnterpriseService.Data.Oracle.Packages
{
    /// <summary>
    /// Oracle form of <see cref="DbImportProfilePermissionDao"/>; the base builds all of its SQL.
    /// </summary>
    public class OracleImportProfilePermissionDao : DbImportProfilePermissionDao
    {
        public OracleImportProfilePermissionDao(OracleDaoFacade facade) : base(facade)
        {
        }
    }
}
