/*
 * Oracle settings data access, with all behaviour coming from DbSettingsDao.
 */
using FenveTor.EnterpriseService.Data.Settings;

namespace FenveTor.EnterpriseService.Data.Oracle.Settings
{
	public class OracleSettingsDao : DbSettingsDao
	{
		public OracleSettingsDao( OracleDaoFacade facade ) : base( facade )
		{
		}
	}
}
