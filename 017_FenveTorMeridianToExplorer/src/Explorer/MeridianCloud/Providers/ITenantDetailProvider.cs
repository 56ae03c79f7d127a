/*
 * Supplies the current tenant's ID and its authentication token.
 */
using System;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers
{
    public interface ITenantDetailProvider
    {
        Guid TenantId { get; }

        string AuthToken { get; }
    }
}
