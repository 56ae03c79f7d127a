using FenveTor.EnterpriseService.Data.Packages;

namespace FenveTor.EnterpriseService.Data.Oracle.Packages
{
    /// <summary>
    /// Oracle form of <see cref="DbPackageReferenceRowDao"/>; the base builds all of its SQL.
    /// </summary>
    public class OraclePackageReferenceRowDao : DbPackageReferenceRowDao
    {
        public OraclePackageReferenceRowDao(OracleDaoFacade facade) : base(facade)
        {
        }
    }
}
