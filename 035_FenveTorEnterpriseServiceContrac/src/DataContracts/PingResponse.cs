/*
 * Groups the answer to a ping: the service account, server clock and machine name, primary-service
 * details, process model, client token, database configuration state and a SignalR URL. It is
 * marked Serializable but has no data-contract attributes.
 */
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
    [Serializable]
    public class PingResponse
    {
        public string ESProcessOwnerAccount { get; set; }
        public DateTime ServerTime { get; set; }
        public string MachineName { get; set; }
        public bool IsPrimaryES { get; set; }
        public string PrimaryES { get; set; }
        public ExecProcessModel ServerProcessModel { get; set; }
        public string ClientToken { get; set; }
        public bool DatabaseConfigured { get; set; }
        public DbConnectionConfig DatabaseState { get; set; }
        public string SignalRUrl { get; set; }
    }
}
