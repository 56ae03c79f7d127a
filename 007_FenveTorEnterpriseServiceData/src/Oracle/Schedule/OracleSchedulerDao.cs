/*
 * Oracle scheduler data access, with all behaviour coming from DbSchedulerDao.
 */
using FenveTor.EnterpriseService.Data.Schedule;

namespace FenveTor.EnterpriseService.Data.Oracle.Schedule
{
	public class OracleSchedulerDao : DbSchedulerDao
	{
		public OracleSchedulerDao( OracleDaoFacade facade ) : base( facade )
		{
		}
	}
}
