/*
 * Declares a WCF contract for filtered, sorted, paged searches of documents and of object tags
 * within a repository scope, driven by a list of waterfall filter expressions.
 */
using System.Collections.Generic;
using System.ServiceModel;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions.Extensions.WaterFallSearch;

namespace FenveTor.ExplorerServer.Services.Extensions.WaterFallSearch
{
    /// <summary>
    /// With no Namespace or Name set, WCF uses the interface name and its default namespace for
    /// this contract.
    /// </summary>
    [ServiceContract]
    public interface IWaterfallSearchService
    {
        /// <summary>
        /// Both operations take identical parameters and differ only in the collection type they
        /// return.
        /// </summary>
        [OperationContract]
        DocumentCollection FindDocuments(string repositoryName, string scopeID, List<WaterFallExpression> filterCollection, string collectionID, List<string> requestedPropertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        [OperationContract]
        ObjectTagCollection FindObjectTags(string repositoryName, string scopeID, List<WaterFallExpression> filterCollection, string collectionID, List<string> requestedPropertyNames, SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);
    }
}
