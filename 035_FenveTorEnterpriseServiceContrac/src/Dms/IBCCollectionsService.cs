using System.Collections.Generic;
using System.Xml.Serialization;
using System.ServiceModel;
using System.Collections.ObjectModel;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
	/// <summary>
	/// The namespace casing is part of the contract identity, so clients must match it exactly.
	/// </summary>
	[ServiceContract(Namespace = "http://ECM-Vendor.example/enterpriseServices", Name = "BCCollectionsService")]
    [EnterpriseService("BCCollectionsService")]
	public interface IBCCollectionsService
	{
		#region GetAllCollections
		/// <summary>
		/// Defaults of page 0 and int.MaxValue return everything in one page; a large page size
		/// with a non-zero index can overflow an index times size offset.
		/// </summary>
		[OperationContract]
		Collection<CydetorCollection> GetAllCollections(string repositoryName, int pageIndex = 0, int pageSize = int.MaxValue);
		#endregion

		#region Test - GetPackagesForDocument
		/// <summary>
		/// Get a collecton of packages that have the given document revision
		/// as an entry.   
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="meridianDocumentID"></param>
		/// <param name="pageIndex"></param>
		/// <param name="pageSize"></param>
		/// <returns></returns>
		[OperationContract]
		Collection<CydetorCollection> GetPackagesForDocument(string repositoryName, string meridianDocumentID, int pageIndex = 0, int pageSize = int.MaxValue);
        #endregion

		#region GetCollecions
		/// <summary>
		/// Retrieve a pageable collection of Packages.
		/// </summary>
		/// <param name="repositoryName"></param>
		/// <param name="typeFilter"></param>
		/// <param name="containsFilter"></param>
		/// <param name="documentRevisionID"></param>
		/// <param name="tagRevisionID"></param>
		/// <param name="filters"></param>
		/// <param name="orderBy"></param>
		/// <param name="orderDesc"></param>
		/// <param name="pageIndex"></param>
		/// <param name="pageSize"></param>
		/// <returns></returns>
		[OperationContract]
		Collection<CydetorCollection> GetCollections(string repositoryName, StaticCollectionType typeFilter, string containsFilter, string documentRevisionID, string tagRevisionID, List<StaticCollectionFilter> filters, StaticCollectionProperty orderBy, bool orderDesc, int pageIndex, int pageSize);
		#endregion

		#region CreateOrUpdateCollection
	    /// <summary>
	    /// Create a Collection or Package
	    /// </summary>
	    /// <param name="repositoryName"></param>
	    /// <param name="collData"></param>
	    /// <returns></returns>
		[OperationContract]
		CydetorCollection CreateOrUpdateCollection(string repositoryName, CydetorCollection collData);
		#endregion

		#region GetCollectionByID
		/// <summary>
		/// Lookup is by the integer ID within the named repository; the same ID in another
		/// repository is a different collection.
		/// </summary>
		[OperationContract]
		CydetorCollection GetCollectionByID(string repositoryName, int collectionID);
		#endregion

		#region GetCollectionByName
	    /// <summary>
	    /// Use this for online/offline support where the GUID is not known ahead of time.
	    /// A combination of names must map to a unique GUID.   
	    /// </summary>
	    /// <param name="repositoryName"></param>
	    /// <param name="name"></param>
	    /// <returns></returns>
		[OperationContract]
		CydetorCollection GetCollectionByName(string repositoryName, string name);
		#endregion

        #region GetPackageByName
        /// <summary>
        /// Counterpart of GetCollectionByName for packages; both look up by name rather than ID.
        /// </summary>
        [OperationContract]
        CydetorCollection GetPackageByName(string repositoryName, string name);
        #endregion

        #region GetCollectionDocuments
        /// <summary>
        /// propertyNames selects which properties are filled on each returned entry.
        /// </summary>
        [OperationContract]
		List<CydetorCollectionEntry> GetCollectionDocuments(string repositoryName, int collectionID, List<string> propertyNames);
		#endregion

		#region AddDocumentToCollection
		/// <summary>
		/// options defaults to an empty string, so callers that do not need options can omit it;
		/// returns an int for the added entry.
		/// </summary>
		[OperationContract]
		int AddDocumentToCollection(string repositoryName, int collectionID, string meridianDocumentID, string options = "");
		#endregion

		#region RemoveDocumentFromCollection
		[OperationContract]
		void RemoveDocumentFromCollection(string repositoryName, int collectionID, string meridianDocumentID);
		#endregion
	}
}
