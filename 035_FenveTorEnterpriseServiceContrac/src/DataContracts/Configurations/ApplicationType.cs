using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Configurations
{
    /// <summary>
    /// Describes the application types on the ECM application system
    /// </summary>
    [Serializable]
    public enum ApplicationType
    {
        /// <summary>
        /// WCF service applicaiton (standalone)
        /// </summary>
        Wcf,
        /// <summary>
        /// Hyperion service application
        /// </summary>
        Hyperion, 
        /// <summary>
        /// WCF service application attached to a cluster
        /// </summary>
        WcfCluster,
        // Names other parts use for the same applications.
        Enterprise = Wcf,
        EnterpriseWcfServer = Wcf,
        ClientAccess = Hyperion,
        Explorer = Hyperion,
        ClusterService = WcfCluster,
        MetadataManagement,
        OnlinePortal,
        ECMEdmUIPortal
    }
}
