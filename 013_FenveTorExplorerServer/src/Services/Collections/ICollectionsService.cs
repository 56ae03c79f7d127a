/*
 * Declares a WCF service contract for static collections and packages within a named repository.
 * Collections are read for the current user, by ID or name, or through a filtered, sorted and
 * paged query. Packages are read by name or ID and moved through states. Per-item export results,
 * a manifest and final URLs are written back for them. Items enter and leave a collection as lists
 * of revision IDs for a BusinessObjectCategory.
 */
namespace FenveTor.ExplorerServer.Services.Collections
{
	using System;
	using System.Collections.Generic;
	using System.ServiceModel;
	using FenveTor.Explorer.Common.BusinessObjects;
	using FenveTor.Explorer.Common.BusinessObjects.Collections;
	using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
	using FenveTor.EnterpriseService.Contracts.Dms;

	/// <summary>
	/// Defines actions for managing <c>custom collections</c>.
	/// </summary>
	[ServiceContract(Namespace = "http://ecm.example/enterpriseservices", Name = "CYDETORCollectionsService")]
	public interface ICollectionsService
	{
		/// <summary>
		/// Default parameter values are a C# compile-time feature. So loadCounters here, and dc
		/// below, default only for callers compiling against this interface.
		/// </summary>
		[OperationContract]
		StaticCollectionCollection GetCollectionsForCurrentUser(string repositoryName, bool loadCounters = false);

		[OperationContract]
		StaticCollection GetCollectionByID(string repositoryName, int collectionID);

		/// <summary>
		/// The caller passes the property names wanted for each entry. dc is optional and null by
		/// default.
		/// </summary>
		[OperationContract]
		List<StaticCollectionEntry> GetCollectionDocuments(string repositoryName, int collectionID, List<string> propertyNames, DocumentCollection dc = null);

		[OperationContract]
		StaticCollection GetCollectionByName(string repositoryName, string name);

		[OperationContract]
		StaticCollection GetPackageByName(string repositoryName, string name);

		[OperationContract]
		StaticCollection GetPackage(string repositoryName, int packageID);

		/// <summary>
		/// Paging is by pageIndex and pageSize, and orderBy with orderDesc sets the sort. The
		/// filter parameters mirror those of GetDistinctValues below.
		/// </summary>
		[OperationContract]
		StaticCollectionCollection GetCollections(
			string repositoryName,
			StaticCollectionType typeFilter,
			string containsFilter,
			string documentRevisionID,
			string tagRevisionID,
			List<StaticCollectionFilter> filters,
			StaticCollectionProperty orderBy,
			bool orderDesc,
			int pageIndex,
			int pageSize);

		[OperationContract]
		PropertyValueCollection GetDistinctValues(
			string repositoryName,
			string containsFilter,
			StaticCollectionProperty property,
			string documentRevisionID,
			string tagRevisionID,
			List<StaticCollectionFilter> filters,
			int pageIndex,
			int pageSize);

		[OperationContract]
		StaticCollection CreateOrUpdateCollections(
			string repositoryName,
			int collectionID,
			string name,
			StaticCollectionType type,
			bool shared,
			string description,
			string recipient,
			int includeContent,
			string jobName,
			string note,
			int projectID,
			string projectName,
			int options);

		[OperationContract]
		void DeleteCollection(string repositoryName, int collectionID);

		/// <summary>
		/// Returns a list of IDs and, through the out parameter, a separate outOfScope list.
		/// includeDrawingReferences and options are passed along with the revision IDs.
		/// </summary>
		[OperationContract]
		List<int> AddToCollectionByRevisionID(
			string repositoryName,
			int collectionID,
			BusinessObjectCategory category,
			List<int> revisionIDs,
			bool includeDrawingReferences,
			string options,
			out List<int> outOfScope);

		[OperationContract]
		void RemoveFromCollectionByRevisionID(string repositoryName, int collectionID, BusinessObjectCategory category, List<int> revisionIDs);

		[OperationContract]
		byte[] GetPackageManifest(string repositoryName, int collectionID);

		[OperationContract]
		ExportPackageDashboardDataSet GetExportPackageDashboardData(string repositoryName, DateTime fromDate);

		/// <summary>
		/// Takes the target state, the requesting user ID and a comment, and returns a
		/// StaticCollectionStatus.
		/// </summary>
		[OperationContract]
		StaticCollectionStatus UpdatePackageState(
			string repositoryName,
			int packageID,
			StaticCollectionStatus state,
			int requestUserID,
			string comment);

		/// <summary>
		/// The package item is identified by category and document global ID rather than by
		/// revision ID. lastExported is nullable, so a call can carry no export time.
		/// </summary>
		[OperationContract]
		void UpdatePackageItem(
			string repositoryName,
			int packageID,
			BusinessObjectCategory category,
			string documentGlobalID,
			bool processed,
			bool failed,
			string comments,
			DateTime? lastExported);
		
		[OperationContract]
		List<StaticCollectionEntry> GetPackageDocumentEntries(string repositoryName, int packageID, List<string> propertyNames);

		/// <summary>
		/// The manifest is written as a file name plus raw bytes, the same byte[] form that
		/// GetPackageManifest returns.
		/// </summary>
		[OperationContract]
		void UpdatePackageManifest(string repositoryName, int packageID, string manifestFileName, byte[] manifestContent);

		[OperationContract]
		void UpdatePackageFinalURLs(string repositoryName, int packageID, List<string> FinalURLs);
	}
}
