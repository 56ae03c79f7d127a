/*
 * Serializable holder for a cluster's server name, port number and UPN string.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Clusters
{
    [Serializable]
    public class ClusterConfig
    {
        public string Server { get; set; }

        public int Port { get; set; }

        public string UPN { get; set; }
    }
}
