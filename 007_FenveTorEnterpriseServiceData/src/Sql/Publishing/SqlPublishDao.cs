/*
 * SQL Server binding of the publishing DAO: saving runs the shared SaveConfiguration, whose SQL is
 * written to work on every provider.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Data.Publishing;

namespace FenveTor.EnterpriseService.Data.Sql.Publishing
{
    /// <summary>
    /// Sql publishing configuration DAO.
    /// </summary>
    public class SqlPublishDao : DbPublishDao
    {
        public SqlPublishDao(SqlDaoFacade facade) : base(facade)
        {
        }

        protected override void SaveCore(PublishingConfiguration pc)
        {
            SaveConfiguration(pc);
        }
    }
}
