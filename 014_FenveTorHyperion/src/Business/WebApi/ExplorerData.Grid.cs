using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.LocalDtos;

namespace FenveTor.Hyperion.Business.WebApi
{
    public partial class ExplorerData : ExplorerClientJsonServiceBase
    {
        /// <summary>
        /// One page of the view's grid rows, as records, totalCount (all matching rows) and
        /// success: the areas of an area view (LoadAreaRows), else the documents or object tags
        /// (LoadDocTagRows). The filters (client form) are ANDed; waterfall blocks, when given,
        /// alone filter documents and object tags, and collectionID limits them to a collection
        /// (areas are not in collections, nor searched by waterfall). optimizationIdentity names
        /// the client's grid query.
        /// </summary>
        public dynamic LoadGridRows(string viewID, string optimizationIdentity, string expressionfilter, string columnFilters,
                                    string fullTextFilter, string scopePrecondition, List<WaterFallBlock> WFExpressions, string collectionID,
                                    string queryString, string sort, string dir, int start, int limit)
        {
            var view = LayoutFacade.GetServerViewLayout(viewID, true);
            if (view.Mode == BusinessObjectCategory.Area)
            {
                return LoadAreaRows(view, optimizationIdentity, expressionfilter, columnFilters, fullTextFilter, scopePrecondition,
                                    queryString, sort, dir, start, limit);
            }

            return LoadDocTagRows(view, optimizationIdentity, expressionfilter, columnFilters, fullTextFilter, scopePrecondition,
                                  WFExpressions, collectionID, sort, dir, start, limit);
        }
    }
}
