using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.Explorer.Common.Meridian;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianProxy.Supports;
using Utils = FenveTor.MeridianProxy.Supports.Utils;

namespace FenveTor.MeridianProxy.Explorer
{
public partial class ExplorerFeedback
{
/// <summary>
/// Reads the Forge ID of the document, the URN under which the Forge viewer shows it. Empty when
/// the object does not exist or is no document; the read-only transaction is rolled back.
/// </summary>
public string GetForgeURL(MeridianClientContext clientContext, string amObjectID)
{
    string forgeURL = string.Empty;

    StaMethod.StaInvoke(() =>
    {
        using (var repository = Utils.CreateMeridianTransaction(clientContext))
        {
            if (repository.FSObjectExists(amObjectID))
            {
                var doc = repository.GetFSObject(amObjectID) as BCDocument;
                if (doc != null)
                {
                    forgeURL = doc.ForgeID;
                }
            }

            repository.Rollback();
        }
    });

    return forgeURL;
}
}
}
