/*
 * Oracle form of the layer translation DAO; it passes the Oracle facade to the base and adds
 * nothing else.
 */
using FenveTor.EnterpriseService.Data.LayerTranslation;

namespace FenveTor.EnterpriseService.Data.Oracle.LayerTranslation
{
    public class OracleLayerTranslationDao : DbLayerTranslationDao
    {
        public OracleLayerTranslationDao(OracleDaoFacade facade) : base(facade)
        {
        }
    }
}
