using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.ExplorerServer.Data.DataTransferObjects;

namespace FenveTor.ExplorerServer.Business.ObjectTags
{
    /// <summary>
    /// Manager that performs all read operations on ObjectTags.
    /// </summary>
    public interface IObjectTagManager
    {
        /// <summary>
        /// The GetObjectTags method retrieves ObjectTag items from the repository.
        /// </summary>
        /// <param name="filter">Filters are statements that are returned in the SQL WHERE clause and return any resulting rows
        /// that satisfy the statement. The parameter can be null.</param>
        /// <param name="includeHistory">Keyword, used in a filter, to look in object tags history.</param>
        /// <param name="searchKey">full text search condition on key words</param>
        /// <param name="propertyNames">List of properties to be additionally returned with ObjectTag data. Properties must belong
        /// only to ObjectTag business type. If null, only standard properties are returned.</param>
        /// <param name="sortDefinition">The SortDefinition establishes the initial sort for the ObjectTagCollection. Can be null.</param>
        /// <param name="pageIndex">The pageIndex tells the application which page of object tags you want to retrieve.</param>
        /// <param name="pageSize">The pageSize parameter tells the application how many object tags to return.</param>
        /// <param name="calculateRowCount">A flag determining of the total number of records will be (TRUE) or will not be (FALSE) retrieved</param>
        /// <returns>A collection of ObjectTagObject instances of the requested size (-pageSize) starting on the selected page (- pageIndex).</returns>
        ObjectTagCollection GetObjectTags(Expression filter, bool includeHistory, string searchKey, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>
        /// Get single object tag item.
        /// </summary>
        /// <param name="filter">Filter selecting object tags. Combined with tagId and revisionId parameters. Can be null.</param>
        /// <param name="itemID">Selected object tag itemId.</param>
        /// <param name="revisionID">Selected object tag revisionId. If null, current object tag revision is returned.</param>
        /// <param name="propertyNames">List of property keys to fetch. If null, only standard properties are returned.</param>
        ObjectTag GetObjectTag(Expression filter, string itemID, string revisionID, List<string> propertyNames);

        /// <summary>
        /// Get the master copy of a Objecttag.
        /// </summary>
        /// <param name="filter">Filter selecting Objecttag. Combined with itemId and revisionId parameters. Can be null.</param>
        /// <param name="revisionID">Selected Objecttag revisionId. If null, current Objecttag revision is returned.</param>
        /// <param name="propertyNames">List of property keys to fetch. If null, only standard properties are returned.</param>
        ObjectTag GetObjectTagMasterCopy(Expression filter, string revisionID, List<string> propertyNames);

        /// <summary>
        /// Get the projects using a given Objecttag
        /// </summary>
        /// <param name="filter">Filter selecting documents. Combined with itemId and revisionId parameters/</param>
        ObjectTagCollection GetObjectTagProjectCopies(Expression filter, string revisionID, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex,
            int pageSize, bool calculateRowCount);

        /// <summary>
        /// Get all references and secondary references for specified document/tag revision.
        /// </summary>
        /// <param name="filter">Optional filter expression or null.</param>
        /// <param name="objectTagID">Document/Tag id.</param>
        /// <param name="revisionID">Document/Tag revision id or null for current revision.</param>
        /// <param name="referenceTypes">Reference types to load. If null all reference types are fetched.</param>
        /// <param name="direction">Reference direction to load.</param>
        /// <param name="propertyNames">Additional properties on reference object.</param>
        /// <param name="sortDefinition">Sort order for returned collection.</param>
        /// <param name="pageIndex">Page index.</param>
        /// <param name="pageSize">Page size.</param>
        ObjectTagReferenceCollection GetObjectTagReferences(Expression filter, string objectTagID, string revisionID, List<ObjectTagReferenceType> referenceTypes,
            ReferenceDirection direction, List<string> propertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize);

        /// <summary>
        /// Gets distinct property values by used property name for object tag items based on provided filter. Output is sorted in case insensitive way.
        /// </summary>
        /// <param name="filter">ObjectTags query filter. Null will fetch all items without any filter.</param>
        /// <param name="property">Property to distinct and fetch its values</param>
        /// <param name="sortOrder">Sort order of returned list. Default is by property name is case insensitive way.</param>
        /// <param name="pageIndex">Page index.</param>
        /// <param name="pageSize">Page size.</param>
        /// <param name="calculateRowCount">Flag determines, whether total distinct values is calculated and returned as well.</param>
        /// <returns>Collection of property values selected by arguments.</returns>
        PropertyValueCollection GetDistinctObjectTagPropertyValues(Expression filter, DbPropertyDefinition property,
            SortOrder sortOrder, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>
        /// Purges the object tag and all revisions.
        /// </summary>
        /// <param name="tagID">ID of tag to purge</param>
        void PurgeObjectTag(string tagID);

        /// <summary>
        /// When the source system no longer claim the Revision as being under_change
        /// but we still have it on disk in Revision Under Change mode as a viewer in explorer
        /// we need to switch it back to not under change status and then delete its under change copy
        /// </summary>
        void RevokeUnderChangeRevision(string objectTagId);

        /// <summary>
        /// Retrieves a specific DocumentRevision object from the database.
        /// </summary>
        ObjectTag GetObjectTagRevision(Expression filter, string objectTagID, string revisionID, List<string> propertyNames);

        /// <summary>
        /// Save property values for the object tag
        /// </summary>
        /// <param name="documentIDs">The list of object tag IDs to save the property value for</param>
        /// <param name="values">Property values to save</param>
        /// <param name="onItemProcessed">Item processed callback</param>
        void SavePropertyValues(List<int> documentIDs, List<Property> values, System.Action<string> onItemProcessed = null);
    }
}
