using FenveTor.EnterpriseService.Data.Packages;

namespace FenveTor.EnterpriseService.Data.Oracle.Packages
{
    /// <summary>
    /// Oracle form of <see cref="DbImportProfileMappingDao"/>; the base builds all of its SQL.
    /// </summary>
    public class OracleImportProfileMappingDao : DbImportProfileMappingDao
    {
        public OracleImportProfileMappingDao(OracleDaoFacade facade) : base(facade)
        {
        }
    }
}
