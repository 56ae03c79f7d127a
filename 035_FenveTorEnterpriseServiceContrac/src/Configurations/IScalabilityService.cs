/*
 * Declares the WCF operations for cluster configurations: listing, registering and unregistering
 * them, pinging a cluster service with a handshake token and database settings, and running a
 * queued job.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Clusters;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using System.Collections.Generic;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Contracts.Configurations
{
	[ServiceContract(Namespace = "http://FenveTor.com/enterpriseServices", Name = "ESScalabilityService")]
	[EnterpriseService("ESScalabilityService")]
	public interface IScalabilityService
	{
		[OperationContract]
		List<ClusterConfig> GetClusterConfigs();

		[OperationContract]
		bool RegisterClusterConfig(ClusterConfig clusterConfig);

		[OperationContract]
		bool UnregisterClusterConfig(ClusterConfig clusterConfig);

		[OperationContract]
		PingResponse PingClusterService(string handshakeToken, DbConnectionConfig dbSpec);

		/// <summary>
		/// The return type is void, but the operation is not marked one-way, so the caller still
		/// waits for the service's reply.
		/// </summary>
		[OperationContract]
		void ExecuteJobOnCluster(TaskToken queueToken);
	}
}
