/*
 * Declares the WCF contract for a service that records usage analytics: logons, logoffs, view and
 * scope changes and named events, each tagged with a user number and the calling Application. It
 * also has calls that read tenant and installation identifiers, set and query opt-in, and reload
 * configuration.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Contracts
{
	[ServiceContract(Namespace = "http://fenvetor.com/enterpriseservices")]
	[EnterpriseService("AnalyticsService")]
	public interface IAnalyticsService
	{
		[OperationContract]
		void TrackUserLogon(int userBcid, Application application);

		[OperationContract]
		void TrackUserLogoff(int userBcid, Application application);

		[OperationContract]
		void TrackChangeNavigationView(int userBcid, Application application, string viewName);

		[OperationContract]
		void TrackChangeScope(int userBcid, Application application, string scopeName);

		[OperationContract]
		void TrackChangeExplorerView(int userBcid, Application application, string viewId);

		[OperationContract]
		void TrackEvent(int userBcid, string eventName, Application application, Dictionary<string, string> properties);

		[OperationContract]
		string GetTenantId();

		[OperationContract]
		string GetInstallationId();

		[OperationContract]
		void UpdateOptIn(bool enable, EnterpriseUser user);

		[OperationContract]
		bool? OptInConfirmed();

		[OperationContract]
		void RefreshConfiguration();
	}

	[Serializable]
	public enum Application
	{
		/// <summary>
		/// Meridian below reuses this value, so the two names compare equal and a receiver cannot
		/// tell them apart.
		/// </summary>
		PowerUser,
		PowerWeb,
		Explorer,
		// Name the vault-hosted analytics component (036) starts with: the vault's desktop client.
		Meridian = PowerUser
	}
}
