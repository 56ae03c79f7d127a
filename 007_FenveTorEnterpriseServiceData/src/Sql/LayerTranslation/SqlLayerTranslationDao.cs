/*
 * SQL Server binding of the layer translation DAO; it only passes its facade to the base class.
 */
using FenveTor.EnterpriseService.Data.LayerTranslation;

namespace FenveTor.EnterpriseService.Data.Sql.LayerTranslation
{
    public class SqlLayerTranslationDao : DbLayerTranslationDao
    {
        public SqlLayerTranslationDao(SqlDaoFacade facade) : base(facade)
        {
        }
    }
}
