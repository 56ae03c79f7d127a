using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings
{
    /// <summary>
    /// Expresses the direction of the request to reset the cache of in memory stored 
    /// objects, in a normal WCF-Hyperion architecture
    /// </summary>
    [Serializable]
    public enum ResetCacheRequestDirection
    {
        /// <summary>
        /// Signal the chosen surrogate dd service to ask the Hyperion service
        /// to reset the in-memory cache
        /// </summary>
        SurrogatesToHyperion,
        /// <summary>
        /// Signa the Hyperion service to where to reset the in-memory cache
        /// </summary>
        HyperionToWcf,
        // Names other parts use.
        WebToService = HyperionToWcf,
        Local,
        ToPrimaryES,
        InboundOnly,
        Publisher,
        SystemSettingsChanged
    }
}
