/*
 * Declares the WCF operations clients call to claim, hand over and release product licenses,
 * report usage and registered licenses, edit site details and the license server name, and link
 * restricted user groups to license codes.
 */
using System.Collections.Generic;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts.Licensing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;

namespace FenveTor.EnterpriseService.Contracts.Configurations
{
	/// <summary>
	/// Namespace and Name set the contract identity that clients and generated proxies bind to, so
	/// changing either breaks existing callers.
	/// </summary>
	[ServiceContract(Namespace = "http://FenveTor.com/enterpriseServices", Name = "LicensingService")]
	[EnterpriseService("LicensingService")]
	public interface ILicensingService
	{
		[OperationContract]
		LicenseDetails ClaimLicense(string productCode, string userName, bool permanent);

		[OperationContract]
		LicenseDetails ClaimReservedLicense(string productCode, string userName);

		[OperationContract]
		void ReleaseLicensesForUser(string userName, bool releasePermanentLicenses);

		[OperationContract]
		void LogoutUser(string accountName);
		
		[OperationContract]
		bool ChangeLicenseUserLS(string productCode, string oldUser, string newUser);

		[OperationContract]
		List<RequiredLicense> EnsurePermanentLicensesAreClaimed();

		[OperationContract]
		List<LicenseUsage> GetLicensesUsage();

		[OperationContract]
		LicensingSiteInfo GetSiteInfo();

		[OperationContract]
		void UpdateSiteInfo(string registeredOrganization, uint country, string state, string city);

		[OperationContract]
		List<RegisteredLicense> GetRegisteredLicenses();

		/// <summary>
		/// WCF sends the out list back in the reply next to the returned list, so one call yields
		/// two lists.
		/// </summary>
		[OperationContract]
		List<string> GetLicenseRestrictedGroups(out List<string> LicList);

		[OperationContract]
		List<string> GetLicenseCodesForRestrictedGroup(string userGroup);

		[OperationContract]
		bool SetLicenseCodesForRestrictedGroup(string userGroup, List<string> licCodes);

		[OperationContract]
		string GetLicenseServerName();

		[OperationContract]
		void SetLicenseServerName(string licenseServerName);

		[OperationContract]
		void ClearLicenseServerName();

		/// <summary>
		/// The false default applies only to code compiled against this interface; WCF still sends
		/// the flag with every request, and proxies generated from metadata don't keep the default.
		/// </summary>
		[OperationContract]
		List<LicenseDetails> CheckLicensesForPublishJob(PublishingConfiguration configuration, bool throwExceptionWhenNotFound = false);

		[OperationContract]
		LicenseRegistrationResult ParseLicenseText(string licenseText);

		[OperationContract]
		void RegisterLicense(List<RegisteredLicense> licenseCodes, string siteID);
	}
}
