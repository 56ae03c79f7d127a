/*
 * Runs waterfall searches over documents and object tags by building a base filter expression and
 * handing the search to WaterfallSearchManager. Each find method asks SystemManager for its
 * category's precondition filter, extends that filter with the collection restriction, then passes
 * it on with the caller's waterfall expressions, properties, sort and paging arguments.
 */
using System.Collections.Generic;
using FenveTor.ExplorerServer.Business;
using FenveTor.ExplorerServer.Services.Core;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions.Extensions.WaterFallSearch;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
namespace FenveTor.ExplorerServer.Services.Extensions.WaterFallSearch
{
    public class WaterfallSearchService : ServiceBase, IWaterfallSearchService
    {
        public WaterfallSearchService(ServiceFacade sf, BusinessFacade facade, BusinessManagers bl, Logging.ILogger logger, bool requiresRepository)
            : base(sf, facade, bl, logger, requiresRepository)
        {
        }


        /// <summary>
        /// Returns one page of documents, and a row count only when calculateRowCount is set,
        /// matching both the combined base filter and the waterfall expressions.
        /// </summary>
        public virtual DocumentCollection FindDocuments(string repositoryName, string preconditionID, List<WaterFallExpression> filterCollection, string collectionID, List<string> requestedPropertyNames, SortDefinition sortDefinition,
            int pageIndex, int pageSize, bool calculateRowCount)
        {
            var preconditionFilterxpression = SystemManager.AppendPreConditionFilter(BusinessObjectCategory.Document, preconditionID, null, true);
            // The collection filter is appended to the precondition filter, so the manager gets a
            // single expression holding both restrictions.
            preconditionFilterxpression = SystemManager.AppendCollectionFilter(collectionID, preconditionFilterxpression);
            return WaterfallSearchManager.FindDocuments(preconditionFilterxpression, filterCollection, requestedPropertyNames, sortDefinition, pageIndex, pageSize, calculateRowCount);
        }

        /// <summary>
        /// Same flow as FindDocuments, but the precondition filter is built for the ObjectTag
        /// category.
        /// </summary>
        public virtual ObjectTagCollection FindObjectTags(string repositoryName, string preconditionID, List<WaterFallExpression> filterCollection, string collectionID, List<string> requestedPropertyNames, SortDefinition sortDefinition,
            int pageIndex, int pageSize, bool calculateRowCount)
        {
            var preconditionFilterxpression = SystemManager.AppendPreConditionFilter(BusinessObjectCategory.ObjectTag, preconditionID, null, true);
            preconditionFilterxpression = SystemManager.AppendCollectionFilter(collectionID, preconditionFilterxpression);
            return WaterfallSearchManager.FindObjectTags(preconditionFilterxpression, filterCollection, requestedPropertyNames, sortDefinition, pageIndex, pageSize, calculateRowCount);
        }
    }
}
