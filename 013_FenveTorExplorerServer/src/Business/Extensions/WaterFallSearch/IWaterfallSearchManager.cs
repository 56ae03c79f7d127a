using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Expressions.Extensions.WaterFallSearch;

namespace FenveTor.ExplorerServer.Business.Extensions.WaterFallSearch
{
    /// <summary>
    /// Extension with water fall search capabilities
    /// </summary>
    public interface IWaterfallSearchManager
    {
        /// <summary>
        /// The FindDocuments method retrieves filtered list of  Document items from the repository using provided waterfall filter collection.
        /// </summary>
        /// <param name="filter">Document filter - supports document search criterion</param>
        /// <param name="filterCollection">List of waterfall filters.</param>
        /// <param name="requestedPropertyNames">The requested meta-data property names.</param>
        /// <param name="sortDefinition">The sort definition (1st level).</param>
        /// <param name="pageIndex">The page index.</param>
        /// <param name="pageSize">The page size.</param>
        /// <param name="calculateRowCount">if set to <c>true</c> [calculate row count].</param>
        DocumentCollection FindDocuments(Expression filter, List<WaterFallExpression> filterCollection, List<string> requestedPropertyNames,
            SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

        /// <summary>
        /// The FindObjectTags method retrieves filtered list of  ObjectTag items from the repository using provided waterfall filter collection.
        /// </summary>
        /// <param name="filter">ObjectTag filter - supports document search criterion</param>
        /// <param name="filterCollection">List of waterfall filters.</param>
        /// <param name="requestedPropertyNames">The requested meta-data property names.</param>
        /// <param name="sortDefinition">The sort definition (1st level).</param>
        /// <param name="pageIndex">The page index.</param>
        /// <param name="pageSize">The page size.</param>
        /// <param name="calculateRowCount">if set to <c>true</c> [calculate row count].</param>
        ObjectTagCollection FindObjectTags(Expression filter, List<WaterFallExpression> filterCollection, List<string> requestedPropertyNames,
            SortDefinition sortDefinition, int pageIndex, int pageSize, bool calculateRowCount);

    }
}
