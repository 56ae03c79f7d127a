using FenveTor.EnterpriseService.Data.Schedule;
using FenveTor.EnterpriseService.Data.Supports;
using FenveTor.EnterpriseService.Data.Supports.Expressions;
using FenveTor.EnterpriseService.Data.Supports.Expressions.SQL;

namespace FenveTor.EnterpriseService.Data.Sql.Schedule
{
    /// <summary>
    /// Support for Schedule using Sql server.
    /// </summary>
    public sealed class SqlSchedulerDao : DbSchedulerDao
    {
        /// <summary>
        /// Initializes a new instance of the SqlSchedulerDao class.
        /// </summary>
        /// <param name="facade">The facade that holds the connection.</param>
        public SqlSchedulerDao(SqlDaoFacade facade)
            : base(facade)
        {

        }
    }
}
