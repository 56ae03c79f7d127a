/*
 * Keeps the settings for one cluster server and checks whether that server answers. Get is the
 * only way to build an instance. The private constructor stores the ClusterConfig, and every other
 * member reads its Server, Port and UPN. CheckAvailability first needs PersistanceHelper to be
 * ready. It then opens a channel through GetServiceClientContract and pings the scalability
 * service with the current config DB spec.
 */
using System;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Clusters;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.Logging;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace FenveTor.EnterpriseService.ServerUtility.Supports
{
	public class Clusters
	{
		#region [ Properties ]

		/// <summary>
		/// Each call builds a new instance, so nothing is cached or shared between callers.
		/// </summary>
		public static Clusters Get(ClusterConfig config)
		{
			return new Clusters(config);
		}

		public ClusterConfig ClusterConfig { get; private set; }

		#endregion //--- end of Properties ---

		#region [ Constructors & Factory ]

		private Clusters(ClusterConfig config)
		{
			ClusterConfig = config;
		}

		#endregion //--- end of Constructors & Factory ---

		#region [ Methods ]

        public ServiceClientWrapper<TServiceContractInterface> GetServiceClientContract<TServiceContractInterface>() where TServiceContractInterface : class
        {
			// A new channel is created on every call, and the wrapper is disposable.
			// CheckAvailability disposes it with a using block.
			return DiscoveryFactory.CreateChannel<TServiceContractInterface>(ClusterConfig.Server, ClusterConfig.Port, ClusterConfig.UPN, null, 20);
        }


		public bool CheckAvailability()
		{
			PingResponse pingResponse = null;

			// This precondition throws instead of returning false, so callers can tell a missing
			// persistence setup from an unreachable server.
			if (!PersistanceHelper.IsReady)
				throw new InvalidOperationException("Primary Meridian ES server is not configured.");

			try
			{
				var clientDbSpec = PersistanceHelper.GetCurrentConfigDBSpec();
				using (var channel = this.GetServiceClientContract<IScalabilityService>())
				{
					var message = String.Format("Beltatra LLC. {0}", DateTime.UtcNow.ToLongTimeString());
					pingResponse = channel.Client.PingClusterService(message, clientDbSpec);
					// The server counts as available only when a response arrives with a non-blank
					// ClientToken. A null response or a blank token falls through to return false.
					if ((pingResponse != null) && (!String.IsNullOrWhiteSpace(pingResponse.ClientToken)))
						return true;
				}
			}
			catch (Exception ex)
			{
                Logging.BCEvents.Log.WriteLog(ex, LogCategory.ApplicationUtility, LogPriority.High);
				// The exception is rethrown after logging, so a failed connection reaches the
				// caller as an exception, not as false.
				throw ;
			}

			return false;
		}

		#endregion //--- end of Methods ---
	}
}
