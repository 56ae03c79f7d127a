/*
 * Declares WCF operations that export a package, list package jobs, start a package finalize task
 * and test a package target address with credentials. Export and finalize return a TaskToken
 * instead of a result, so callers follow that work through the token.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
	/// <summary>
	/// Name sets the wire contract name apart from the interface name.
	/// </summary>
	[ServiceContract(Namespace = "http://ECM-Vendor.example/enterpriseServices", Name = "BCPackageManagerService")]
    [EnterpriseService("BCPackageManagerService")]
	public interface IBCDataPackageService
	{
		#region ExportDataPackage
		/// <summary>
		/// The default values apply only at a C# call site compiled against this interface: a
		/// caller that omits them sends Current, -1 and null.
		/// </summary>
		[OperationContract]
		TaskToken ExportDataPackage(string repositoryName, int packageID, StaticCollectionStatus status = StaticCollectionStatus.Current, int userID = -1, string taskDescription = null);
		#endregion

		#region GetAllDataPackageJobs
		[OperationContract]
		IList<PublishingConfiguration> GetAllDataPackageJobs();
		#endregion

		#region StartPackageFinalizeTask
		[OperationContract]
		TaskToken StartPackageFinalizeTask(FinalizeDataPackagesTaskInput taskInput);
		#endregion

		#region TestPackageUri
		[OperationContract]
		void TestPackageUri(string targeturi, string userName, string password);
        #endregion
	}
}
