/*
 * Contract for querying repository views: list the views, search documents or assets in a view by
 * query string and expression, run saved searches, fetch related items or a single asset, and read
 * property definitions and values. Paged calls take offset and limit; most also take a sort
 * string.
 */
using System.Collections.Generic;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    public interface IRepositoryViewFacade
    {
        List<GetRepositoryViewResponse> GetViews();

        GetRepositoryViewItemsResponse GetDocuments(string viewId, string queryString, int offset, int limit, string sort, IDictionary<string, ExpressionValue> expression, string[] fields = null);

        GetRepositoryViewItemsResponse GetAssets(string viewId, string queryString, int offset, int limit, string sort, IDictionary<string, ExpressionValue> expression);

        GetRepositoryViewItemsResponse GetDocumentsFromSavedSearch(string viewId, string savedSearch, int offset, int limit, string sort, string[] fields = null);

        GetRepositoryViewItemsResponse GetAssetsFromSavedSearch(string viewId, string savedSearch, int offset, int limit, string sort);

        /// <summary>
        /// Related documents of an asset; of the two related-item calls, only this one accepts
        /// search expressions and a fields array.
        /// </summary>
        GetRepositoryViewRelatedItemsResponse GetRelatedDocuments(string assetId, int offset, int limit, string sort, IDictionary <string, ExpressionValue> searchExpressions=null, string[] fields = null);

        GetRepositoryViewRelatedItemsResponse GetRelatedAssets(string documentId, int offset, int limit, string sort);

        GetItemResponse GetAssetById(string assetId, string viewId, string[] fields = null);

        GetPropertiesResponse GetAllPropertyDefinitions(string viewId, ViewNavigationType viewNavigationType);

        /// <summary>
        /// Unlike the item queries, this one takes the item kind as an ItemType argument.
        /// </summary>
        GetPropertyValuesResponse GetPropertyValues(string viewId, string propertyName, string queryString, ItemType mode, IDictionary<string, ExpressionValue> expression, int offset, int limit);
    }
}
