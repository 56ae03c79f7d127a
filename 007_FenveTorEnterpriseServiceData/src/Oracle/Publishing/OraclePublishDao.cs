/*
 * Oracle publishing DAO whose save step simply hands the configuration to the base's
 * SaveConfiguration.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Data.Publishing;

namespace FenveTor.EnterpriseService.Data.Oracle.Publishing
{
    /// <summary>
    /// Oracle publishing configuration DAO.
    /// </summary>
    public class OraclePublishDao : DbPublishDao
    {
        public OraclePublishDao(OracleDaoFacade facade) : base(facade)
        {
        }

        protected override void SaveCore(PublishingConfiguration pc)
        {
            SaveConfiguration(pc);
        }
    }
}
