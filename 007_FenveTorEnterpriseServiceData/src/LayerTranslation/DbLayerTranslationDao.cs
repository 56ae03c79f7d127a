using FenveTor.EnterpriseService.Data.Abstract;

namespace FenveTor.EnterpriseService.Data.LayerTranslation
{
    /// <summary>
    /// Layer translation tables, rules and their repositories. Nothing in the program reads them
    /// through this DAO yet; it keeps their tables in place (its schema script).
    /// </summary>
    public abstract class DbLayerTranslationDao : DbBaseDao
    {
        protected DbLayerTranslationDao(DaoFacade facade) : base(facade)
        {
        }
    }
}
