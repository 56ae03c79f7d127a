using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
namespace FenveTor.Explorer.Common.Meridian
{
    public partial interface IExplorerFeedback
    {
        /// <summary>
        /// Gets the Forge ID (the URN the Forge viewer loads) of the object; empty when the object
        /// does not exist or has none.
        /// </summary>
        string GetForgeURL(MeridianClientContext clientContext, string amObjectID);
    }
}
