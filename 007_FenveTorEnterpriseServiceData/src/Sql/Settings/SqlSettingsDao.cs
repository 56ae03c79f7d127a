using System.Data.OracleClient;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Data.Supports;
using FenveTor.EnterpriseService.Data.Supports.Expressions;
using FenveTor.EnterpriseService.Data.Sql.Supports;

namespace FenveTor.EnterpriseService.Data.Sql.Settings
{
    /// <summary>
    /// Store Identity data to Sql server.
    /// </summary>
    public class SqlSettingsDao : DbSettingsDao
    {
        /// <summary>
        /// Initializes a new instance of the SqlSettingsDao class.
        /// </summary>
        /// <param name="facade">The facade.</param>
        public SqlSettingsDao(SqlDaoFacade facade)
            : base(facade)
        {
        }
    }
}
