/*
 * Contract keyed by vault id: open a BCRepository, check the connection, or get the vault
 * definition when access is allowed.
 */
using FenveTor.IxvoRa.Meridian.Server;
using IXMEFEN.MeridianEdm.Domain.Models;

namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    public interface IEdmConnectionFactory
    {
       BCRepository Open(string vaultId);
       
       void CheckConnection(string vaultId);

       MeridianVaultDefinition GetIfHasAccess(string vaultId);
    }
}
