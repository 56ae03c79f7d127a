using System.Collections.ObjectModel;
using FenveTor.Publisher;

namespace FenveTor.EnterpriseService.Dms.Meridian.Publishing
{
    /// <summary>
    /// Marks a publishing adapter that works on a vault.
    /// </summary>
    public interface IMeridianSupport
    {
    }

    /// <summary>
    /// Gives the entities that a work item's entity is related to (its linked documents).
    /// </summary>
    public interface IEntityRelatationProvider
    {
        Collection<DmsEntity> GetEntityRelations(PublishWorkItem workItem);
    }
}
