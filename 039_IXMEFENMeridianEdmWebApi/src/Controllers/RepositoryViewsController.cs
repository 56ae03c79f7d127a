/*
 * Serves the repository-views endpoints: listing views, listing documents or assets in a view,
 * listing a view's property definitions, and listing the values of one property. The list actions
 * share one pattern: the page-parameter validator turns offset and limit into integers, filter
 * parts are read from a request that may be null, and the property-expression validator turns the
 * filter expression into values by property id. The results are forwarded to the repository-view
 * facade. A non-empty saved-search id takes priority over the query and expression. For property
 * definitions, the navigation type is either fixed or chosen from web configuration.
 */
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Web.Api.Configuration;
using IXMEFEN.MeridianEdm.Web.Api.Models.Requests;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;
using IXMEFEN.MeridianEdm.Web.Api.Services;
using System.Web.Http;

namespace IXMEFEN.MeridianEdm.Web.Api.Controllers
{
    /// <summary>
    /// Every route below is relative to this prefix. For example, GET repository-views/v1/documents
    /// reaches GetDocuments with viewId "v1".
    /// </summary>
    [RoutePrefix("repository-views")]
    public class RepositoryViewsController : ApiController
    {
        private readonly IPageParameterValidator _validator;
        private readonly IRepositoryViewFacade _facade;
        private readonly IPropertyExpressionValidator _propertyExpressionValidator;
        private readonly IWebConfig _config;

        public RepositoryViewsController(IPageParameterValidator validator, IPropertyExpressionValidator propertyExpressionValidator, IRepositoryViewFacade facade, IWebConfig webConfig)
        {
            _validator = validator;
            _propertyExpressionValidator = propertyExpressionValidator;
            _facade = facade;
            _config = webConfig;
        }

        [HttpGet]
        [Route("")]
        public IHttpActionResult GetViews()
        {
            var response = _facade.GetViews();

            return Ok(response);
        }

        [HttpGet]
        [Route("{viewId}/documents")]
        public IHttpActionResult GetDocuments(string viewId, [FromUri] GetRepositoryViewItemsRequest request)
        {
            int offset = _validator.ValidateOffset(request?.Page?.Offset);
            int limit = _validator.ValidateLimit(request?.Page?.Limit);
            string savedSearchId = request?.Filter?.SavedSearch;
            string query = request?.Filter?.Query;
            string sort = request?.Sort;
            // Here the requested fields come from Filter.Fields, whereas the related-documents
            // endpoint reads them from the request's top-level Field.
            string[] fields = request?.Filter?.Fields;
            // The expression is validated before the branch below, so it is processed even when a
            // saved search is used and the result is then not passed on.
            var propertyValuesById = _propertyExpressionValidator.ValidateExpression(request?.Filter?.Expression);

            GetRepositoryViewItemsResponse response;
            // A non-empty saved-search id selects the saved-search lookup, which takes no query or
            // expression. Null or "" falls through to the query-and-expression lookup.
            if (!string.IsNullOrEmpty(savedSearchId))
            {
                response = _facade.GetDocumentsFromSavedSearch(viewId, savedSearchId, offset, limit, sort, fields);
            }
            else
            {
                response = _facade.GetDocuments(viewId, query, offset, limit, sort, propertyValuesById, fields);
            }

            return Ok(response);
        }

        /// <summary>
        /// Unlike GetDocuments, this action runs the SetMeridianUserAccount filter.
        /// </summary>
        [HttpGet]
        [Route("{viewId}/assets")]
        [Filters.SetMeridianUserAccount]
        public IHttpActionResult GetAssets(string viewId, [FromUri] GetRepositoryViewItemsRequest request)
        {
            int offset = _validator.ValidateOffset(request?.Page?.Offset);
            int limit = _validator.ValidateLimit(request?.Page?.Limit);
            string savedSearchId = request?.Filter?.SavedSearch;
            string query = request?.Filter?.Query;
            string sort = request?.Sort;
            var propertyValuesById = _propertyExpressionValidator.ValidateExpression(request?.Filter?.Expression);

            GetRepositoryViewItemsResponse response;
            // This uses the same saved-search priority as GetDocuments, but neither asset call
            // takes a fields list.
            if (!string.IsNullOrEmpty(savedSearchId))
            {
                response = _facade.GetAssetsFromSavedSearch(viewId, savedSearchId, offset, limit, sort);
            }
            else
            {
                response = _facade.GetAssets(viewId, query, offset, limit, sort, propertyValuesById);
            }

            return Ok(response);
        }

        [HttpGet]
        [Route("{viewId}/view-properties")]
        public IHttpActionResult GetViewProperties(string viewId)
        {
            // This endpoint always asks for AdvancedPropertySearch definitions, whatever the
            // configuration says.
            var response = _facade.GetAllPropertyDefinitions(viewId, ViewNavigationType.AdvancedPropertySearch);

            return Ok(response);
        }

        [HttpGet]
        [Route("{viewId}/navigation-view-properties")]
        public IHttpActionResult GetNavigationViewProperties(string viewId)
        {
            // A true config flag gives AdvancedPropertySearch, the same as view-properties. A
            // false flag gives FileNavigation.
            var viewType = _config.UseAdvancedSearchProperties ? ViewNavigationType.AdvancedPropertySearch : ViewNavigationType.FileNavigation;

            var response = _facade.GetAllPropertyDefinitions(viewId, viewType);

            return Ok(response);
        }

        [HttpGet]
        [Route("{viewId}/asset-properties/{propertyId}")]
        public IHttpActionResult GetPropertyValuesForAssetProperty(string viewId, string propertyId, [FromUri] GetPropertyValuesRequest request)
        {
            int offset = _validator.ValidateOffset(request?.Page?.Offset);
            int limit = _validator.ValidateLimit(request?.Page?.Limit);
            string query = request?.Filter?.Query;
            var propertyValuesById = _propertyExpressionValidator.ValidateExpression(request?.Filter?.Expression);

            // ItemType.Asset is the only difference from the document-property action below.
            // Query, expression and paging are handled identically.
            var response = _facade.GetPropertyValues(viewId, propertyId, query, ItemType.Asset, propertyValuesById, offset, limit);

            return Ok(response);
        }

        [HttpGet]
        [Route("{viewId}/document-properties/{propertyId}")]
        public IHttpActionResult GetPropertyValuesForDocumentProperty(string viewId, string propertyId, [FromUri] GetPropertyValuesRequest request)
        {
            int offset = _validator.ValidateOffset(request?.Page?.Offset);
            int limit = _validator.ValidateLimit(request?.Page?.Limit);
            string query = request?.Filter?.Query;
            var propertyValuesById = _propertyExpressionValidator.ValidateExpression(request?.Filter?.Expression);

            // This mirrors the asset-property action, with ItemType.Document passed instead.
            var response = _facade.GetPropertyValues(viewId, propertyId, query, ItemType.Document, propertyValuesById, offset, limit);

            return Ok(response);
        }
    }
}
